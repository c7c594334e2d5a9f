using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>
/// A level-select button: shows _on when SaveMaster has its level open, off otherwise, and loads
/// the level when clicked.
/// </summary>
public class ButtonLevel : MonoBehaviour
{
	public int id;
	public Image image;
	public Sprite _on, off;

	bool isOpen { get { return id <= SaveMaster.countUnlockedLevel(); } }

	void Start()
	{
		GetComponent<Button>().onClick.AddListener(load);
	}

	void Update()
	{
		image.sprite = isOpen ? _on : off;
	}

	void load()
	{
		if (!isOpen) return;
		SaveMaster.currentLevel = id;
		SceneManager.LoadScene(SaveMaster.getLevelName(id));
	}
}
