/*
 * Splash screen that stops the BGM on start. FinishAnimation opens a TitlePop under TitleCanvas
 * and destroys the splash. PlaySE lets callers play a named sound effect at volume 1.0.
 */
using UnityEngine;

public class SplashScript : MonoBehaviour {

	void Start () {
		SoundManager.Instance.StopBGM();
	}

	public void FinishAnimation() {
		GameObject prefabTop = Instantiate(Resources.Load<GameObject>("Prefabs/UI/TitlePop"),
										   Vector3.zero,
										   Quaternion.identity) as GameObject;
		prefabTop.transform.SetParent(GameObject.Find("TitleCanvas").transform, false);
		prefabTop.name = "TitlePop";
		Destroy(gameObject);
	}

	public void PlaySE(string seName) {
		SoundManager.Instance.PlaySE(seName, 1.0f);
	}
}
