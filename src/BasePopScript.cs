/*
 * Popup base: opening plays a sound; OnClose plays another and sets the Animator's status flag;
 * FinishAnimation destroys the popup.
 */
using UnityEngine;

public class BasePopScript : MonoBehaviour {

	protected virtual void Start() {
		SoundManager.Instance.PlaySE("decision1", 1.0f);
	}

	public virtual void OnClose() {
		SoundManager.Instance.PlaySE("cancel2", 1.0f);
		GetComponent<Animator>().SetBool("status", true);
	}

	public virtual void FinishAnimation() {
		Destroy(gameObject);
	}
}
