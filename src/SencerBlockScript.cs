/*
 * Trigger zone. When the object named exactly "Chara" enters, it activates _targetObj and
 * _showObj, skipping any that is unassigned. Nothing here deactivates them again.
 */
using UnityEngine;

public class SencerBlockScript : MonoBehaviour {

	[SerializeField]
	private MainManager _mm;

	[SerializeField]
	private GameObject _targetObj;

	[SerializeField]
	private GameObject _showObj;

	// Use this for initialization
	private void Awake () {
		_mm = GameObject.Find("Manager").GetComponent<MainManager>();
	}

	private void Start () {
	}

	void OnTriggerEnter2D(Collider2D col) {
		if (col.gameObject.name.Equals("Chara")) {
			Debug.Log("Sencer");

			if (null != _targetObj) {
				_targetObj.SetActive(true);
			}

			if (null != _showObj) {
				_showObj.SetActive(true);
			}
		}
	}
}
