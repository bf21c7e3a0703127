/*
 * Goal block. When the object named exactly "Chara" collides with it, it calls Clear on that
 * CharaScript. It then asks the UIManager on MainManager's uiObj to show the clear popup and
 * remove the guard layer.
 */
using UnityEngine;

public class GoalBlockScript : MonoBehaviour {
	[SerializeField]
	private MainManager _mm;

	// Use this for initialization
	private void Awake () {
		_mm = GameObject.Find("Manager").GetComponent<MainManager>();
	}

	private void Start () {
	}

	void OnCollisionEnter2D(Collision2D col) {
		if (col.gameObject.name.Equals("Chara")) {
			Debug.Log("CLEAR");
			col.gameObject.GetComponent<CharaScript>().Clear();
			_mm.uiObj.GetComponent<UIManager>().OnClearPop();
			_mm.uiObj.GetComponent<UIManager>().DestroyGuardLayer();
		}
	}
}
