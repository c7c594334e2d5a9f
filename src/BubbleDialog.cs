/*
 * Drives a single speech-bubble UI. Awake stores the instance in a static field and hides it, and
 * every static call (show, setFocus, setText, setCost, close) acts on that one instance. show
 * reparents and places the bubble, and runs the previous close callback when a different one
 * replaces it. setText and setCost build the message into str, then either apply it at once or run
 * a timed coroutine that fades text, coin, button and arrow in sequence. While that coroutine
 * runs, bLock makes further text calls return false.
 */
using System;
using System.Collections;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class BubbleDialog : MonoBehaviour {
	/// <summary>
	/// Holds the last instance to run Awake; the static members throw NullReferenceException if
	/// none has woken yet.
	/// </summary>
	static BubbleDialog singleton = null;

	[Header("References")]
	public Image but;
	public Text text;
	public Image coin;
	public Image arrow;
	public Image bg;
	public Image tab;

	Action actionClose = null;
	RectTransform rect;
	Canvas canvas;
	ObjScale2 butScale;
	ObjScale2 arrowScale;
	string str;
	bool bArrow, bCoin;
	bool bLock = false;
	Color whiteAlpha = new Color(1,1,1,0);
	/// <summary>
	/// True only while the animated coroutine is running, from its start until 1.25 seconds later
	/// or until close.
	/// </summary>
	public static bool wasLock{
		get{
			return singleton.bLock;
		}
	}
	void Awake(){
		singleton = this;
		rect = GetComponent<RectTransform>();
		canvas = GetComponent<Canvas>();
		butScale = but.GetComponent<ObjScale2>();
		arrowScale = arrow.GetComponent<ObjScale2>();
		gameObject.SetActive(false);
	}

	public static void show(Vector3 pos, Transform parent, Action actionClose){
		// A different delegate makes the old one run first, so its owner learns it lost the
		// bubble; passing the same delegate again keeps it without calling it.
		if(singleton.actionClose != null && singleton.actionClose != actionClose){
			singleton.actionClose();
		}
		singleton.actionClose = actionClose;

		singleton.gameObject.SetActive(true);
		// Rotation is reset before reparenting, and position is set in world space after
		// SetParent, so the bubble lands at pos whatever the parent's transform is.
		singleton.transform.rotation = Quaternion.identity;
		singleton.transform.SetParent(parent);
		singleton.transform.position = pos;
	}

	public static void setFocus(bool bFocus){
		singleton.tab.color = singleton.bg.color = bFocus ? Color.white : Color.gray;

		singleton.canvas.sortingLayerName = bFocus ? "overLayer" : "Default";

	}

	/// <summary>
	/// DOKill(false) leaves tweens at their current values rather than completing them; clearing
	/// bLock lets the next text call through.
	/// </summary>
	public static void close(){
		singleton.rect.DOKill(false);
		singleton.but.DOKill(false);
		singleton.text.DOKill(false);
		singleton.arrow.DOKill(false);
		singleton.StopAllCoroutines();
		singleton.bLock = false;
		singleton.gameObject.SetActive(false);
	}

	public static bool setText(string str, bool bBut = false, bool bArrow = false){
		return singleton.showText(str, bBut, bArrow, false);
	}

	public static bool setTextAnim(string str, bool bBut, bool bArrow){
		return singleton.showText(str, bBut, bArrow, true);
	}

	bool showText(string str, bool bBut, bool bArrow, bool bAnim){
		if(bLock)
			return false; //se esta fazendo a animacao ignora o proximo comando

		this.str = str;
		this.bArrow = bArrow;
			
		but.gameObject.SetActive(bBut);
		arrow.gameObject.SetActive(bArrow);
		// Resets the button pulse to t=0 so a new message does not keep a half-finished scale.
		butScale.stop();

		bCoin = false;
		coin.gameObject.SetActive(false);
		if(bAnim){
			StartCoroutine(setTextAnim());
		}else{
			setTextStatic();
		}
		return true;
	}

	public static bool setCost(string str, int cost, bool bPay){
		return singleton.showCost(str, cost, bPay, false);
	}

	public static bool setCostAnim(string str, int cost, bool bPay){
		return singleton.showCost(str, cost, bPay, true);
	}

	bool showCost(string str, int cost, bool bPay, bool bAnim){
		if(bLock)
			return false; //se esta fazendo a animacao ignora o proximo comando

		// bPay picks yellow or red for the amount; for example, ("Door", 5, true) gives "Door:
		// <color=#FF0>5x</color>" followed by four spaces.
		this.str = str + ": <color=" + (bPay ? "#FF0>" : "#F00>") + cost +"x</color>    ";
		bArrow = false;
		bCoin = true; //sempre mostra a moeda

		but.gameObject.SetActive(true);
		arrow.gameObject.SetActive(false);
		coin.gameObject.SetActive(true);
		if(bAnim){
			StartCoroutine(setTextAnim());
		}else{
			setTextStatic();
		}
		return true;
	}

	/// <summary>
	/// All four elements are set to opaque white, including hidden ones, so a later animated call
	/// starts from a known colour.
	/// </summary>
	void setTextStatic() {
		text.text = str;
			
		text.color = coin.color = arrow.color = but.color = Color.white;
		butScale.play();
		setBG(false);
	}
	
	/// <summary>
	/// Timeline: 0–0.5 s old text fades out while the background resizes over 1 s; at 0.5 s the new
	/// text is set and fades in with the coin; at 1.0 s the button and arrow fade in; the lock
	/// clears at 1.25 s.
	/// </summary>
	IEnumerator setTextAnim() {
		bLock = true;

		text.color = Color.white;
		// Coin, arrow and button start transparent so that only the ones this message uses fade
		// back in.
		coin.color = arrow.color = but.color = whiteAlpha;
		butScale.stop();
		
		text.DOFade(0, 0.5f).SetEase(Ease.InSine);
		setBG();
		
		yield return new WaitForSeconds(0.5f);
		
		text.text = str;
		text.DOFade(1, 0.5f).SetEase(Ease.OutSine);

		if (bCoin) {
			coin.DOFade(1, 0.5f).SetEase(Ease.OutSine);
		}
		
		yield return new WaitForSeconds(0.5f);

		but.DOFade(1, 0.25f).SetEase(Ease.OutSine);
		butScale.play();
		if (bArrow){
			arrow.DOFade(1, 0.25f).SetEase(Ease.OutSine);
			arrowScale.play();
		}

		yield return new WaitForSeconds(0.25f);
		bLock = false;
	}

	void setBG(bool bAnim = true) {
		// Measures str with the text's own settings. Width is clamped to at least 100 and the
		// bubble gets 24 units of padding, so a 60x30 text becomes 100x30 with a 124x54 bubble.
		TextGenerationSettings settings = text.GetGenerationSettings(Vector2.one);
		Vector2 v = new Vector2(text.cachedTextGenerator.GetPreferredWidth(str, settings), text.cachedTextGenerator.GetPreferredHeight(str, settings));
		if(v.x < 100) v.x = 100;
		text.GetComponent<RectTransform>().sizeDelta = v;

		if(bAnim){
			rect.DOSizeDelta(v + Vector2.one * 24, 1f).SetEase(Ease.InOutBack);
		}else{
			rect.sizeDelta = v + Vector2.one * 24;
		}
	}
}
