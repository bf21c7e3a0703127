/*
 * Clearing stops the character's physics; dying also takes one life and opens the death popup with
 * the elapsed-time score.
 */
using UnityEngine;

public class CharaScript : MonoBehaviour {

	public void Clear() {
		GetComponent<Rigidbody2D>().simulated = false;
	}

	public void Dead() {
		Clear();
		GameData.Instance.LifePoint -= 1;
		float score = GameObject.Find("Manager").GetComponent<MainManager>().GetScore();
		GameObject.Find("UI").GetComponent<UIManager>().OpenPop("Prefabs/UI/DeadPop", "DeadPop").GetComponent<DeadPopScript>().Init(score);
	}
}
