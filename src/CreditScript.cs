/*
 * Credits popup. Start plays a click sound. OnClose sets the Animator's "status" bool to start the
 * closing animation, and FinishAnimation destroys the popup.
 */
using UnityEngine;
using UnityEngine.UI;

public class CreditScript : MonoBehaviour {

	void Start () {
		SoundManager.Instance.PlaySE("decision1", 1.0f);
	}

	public void OnClose() {
		SoundManager.Instance.PlaySE("cancel2", 1.0f);
		GetComponent<Animator>().SetBool("status", true);
	}

	public void OnDetail() {
		SoundManager.Instance.PlaySE("decision1", 1.0f);
		Application.OpenURL(define.SYROREL_TWITTER_URL);
	}

	public void FinishAnimation() {
		Destroy(gameObject);
	}
}
