/*
 * Interpolates this transform between p1 and p2 as valor rises at 1/tempo per second. aplicar
 * picks whether position, rotation and scale follow. setValor also pushes the same value to every
 * TransformKeys in setValues, so one driver moves several objects in step. When valor reaches
 * valorDesativacao it is clamped, the component disables itself and onFinish fires.
 */
using UnityEngine;
using UnityEngine.Events;

public class TransformKeys : MonoBehaviour {
	public Transform p1, p2;
	public AnimationCurve curva = AnimationCurve.Linear(0, 0, 1, 1);
	public float tempo = 1;
	public float valorDesativacao = 1f;
	public TransformKeys[] setValues;
	public UnityEvent onFinish;	
	public TipoTransform aplicar = new TipoTransform(true, true, false);

	[HideInInspector][SerializeField]
	private float valor;
	[HideInInspector]
	public bool revertido;

	[System.Serializable]
	public struct TipoTransform{
		public bool posicao;
		public bool rotacao;
		public bool escala;
		
		public TipoTransform(bool p, bool r, bool e){
			posicao = p;
			rotacao = r;
			escala = e;
		}
	}

	public void play(){
		valor = 0;
		enabled = true;
	}

	/// <summary>
	/// Restarts only when idle, so a running animation is not reset to zero.
	/// </summary>
	public void playOnDisabled(){
		if(!enabled){
			valor = 0;
			enabled = true;
		}
	}

	void Update(){
		// With tempo 2, valor reaches 1 after two seconds.
		valor += Time.deltaTime/tempo;

		// onFinish runs before the final setValor in this frame, so listeners see the pose from
		// the previous frame.
		if(valorDesativacao > 0 &&  valor >= valorDesativacao){
			valor = valorDesativacao;
			enabled = false;
			onFinish.Invoke();
		}
		setValor(valor);
	}

	public float getValor(){
		return valor;
	}

	public void setValor(float valor){
		this.valor = valor;

		if(aplicar.posicao){
			transform.position = Vector3.Lerp(p1.position, p2.position, curva.Evaluate(valor));
		}
		if(aplicar.rotacao){
			transform.rotation = Quaternion.Lerp(p1.rotation, p2.rotation, curva.Evaluate(valor));
		}
		if(aplicar.escala){
			transform.localScale = Vector3.Lerp(p1.localScale, p2.localScale, curva.Evaluate(valor));
		}
		// Followers get the raw valor and apply their own curves and flags.
		foreach(TransformKeys key in setValues){
			key.setValor(valor);
		}
	}
}
