/*
 * Stage button that passes its own GameObject to the scene's SelectManager when tapped, so the
 * manager can tell which button was chosen.
 */
using UnityEngine;

public class StageSelectBtnScript : MonoBehaviour {

	[SerializeField]
	private SelectManager _sm;

	private void Awake () {
		_sm = GameObject.Find("Manager").GetComponent<SelectManager>();
	}

	public void OnTap() {
		_sm.OnSelect(gameObject);
	}
}
