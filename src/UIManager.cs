/*
 * Opens popups by instantiating a prefab path under TitleCanvas with a fixed name, so others find
 * them by path. It also opens the result popup with the score and removes the open stage's
 * GuardLayer.
 */
using UnityEngine;

public class UIManager : MonoBehaviour {

	public void OnClearPop() {
		float score = GameObject.Find("Manager").GetComponent<MainManager>().GetScore();
		OpenPop("Prefabs/UI/ResultPop", "ResultPop").GetComponent<ResultPopScript>().Init(score);
	}

	public void DestroyGuardLayer() {
		GameObject guard = GameObject.Find("TitleCanvas/Stage/GuardLayer");
		if (null != guard) {
			Destroy(guard);
		}
	}

	public void OnConfig() {
		OpenPop("Prefabs/UI/ConfigPop", "ConfigPop");
	}

	public GameObject OpenPop(string path, string popName) {
		GameObject prefab = Instantiate(Resources.Load<GameObject>(path),
			Vector3.zero,
			Quaternion.identity) as GameObject;
		prefab.transform.SetParent(GameObject.Find("TitleCanvas").transform, false);
		prefab.name = popName;
		return prefab;
	}
}
