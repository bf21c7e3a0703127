/*
 * Hazard block. A collision from the object named exactly "Chara" calls Dead on its CharaScript;
 * collisions from any other object, including ones named "Bullet", are ignored.
 */
using UnityEngine;

public class RedBlockScript : MonoBehaviour {
	[SerializeField]
	private MainManager _mn;

	// Use this for initialization
	private void Awake () {
		_mn = GameObject.Find("Manager").GetComponent<MainManager>();
	}
	
	private void Start () {
	}

	void OnCollisionEnter2D(Collision2D col) {
		if (col.gameObject.name.Equals("Chara")) {
			Debug.Log("ITAI");
			col.gameObject.GetComponent<CharaScript>().Dead();
		}
	}
}
