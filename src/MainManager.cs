/*
 * Opens the chosen stage's prefab under the canvas as Stage, after destroying any open stage, and
 * scores as seconds since that opening.
 */
using UnityEngine;

public class MainManager : MonoBehaviour {
	public GameObject uiObj;

	public int stageNo = 1;

	private float _startTime;

	public void InitGameStart() {
		DestroyStage();
		uiObj.GetComponent<UIManager>().OpenPop("Prefabs/Stage/Stage" + stageNo.ToString(), "Stage");
		_startTime = Time.time;
	}

	public void OnSelect() {
		DestroyStage();
		uiObj.GetComponent<UIManager>().OpenPop("Prefabs/UI/SelectPop", "SelectPop");
	}

	public float GetScore() {
		// For example, a stage opened at 2.0 s and a call at 5.5 s give 3.5.
		return Time.time - _startTime;
	}

	private void DestroyStage() {
		GameObject stage = GameObject.Find("TitleCanvas/Stage");
		if (null != stage) {
			Destroy(stage);
		}
	}
}
