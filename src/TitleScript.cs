/*
 * Title screen. Start stops the music, adds a fade-in overlay, enables the Start button after 1.5
 * s, and caches the drop container, SelectManager and Twitter child. FinishAnimation starts a
 * coroutine that drops decorative character prefabs from above at random positions and tilts.
 * OnStart plays the countdown and field music, adds a fade-out overlay, and one second later
 * starts the tutorial through SelectManager, removes the overlay and destroys the title. Other
 * buttons open the credits popup, the store page or a reward movie.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UniRx;

public class TitleScript : MonoBehaviour {
	public GameObject dropContainer;

	private SelectManager _sm;

	private GameObject _twitterObj;

	void Start () {
		SoundManager.Instance.StopBGM();
		GameObject transparentPrefab = Instantiate(Resources.Load<GameObject>("Prefabs/Common/PREFAB_FADE_IN"),
			Vector3.zero,
			Quaternion.identity) as GameObject;
		transparentPrefab.transform.SetParent(GameObject.Find("TitleCanvas").transform, false);

		// The Start button stays disabled until this timer fires. The timer is not tied to this
		// object, so it still runs after the title is gone.
		Observable.Timer(System.TimeSpan.FromSeconds(1.5)).Subscribe(_ => {
			transform.FindChild("Start").gameObject.GetComponent<Button>().enabled = true;
		});

		dropContainer = GameObject.Find("DropContainer");


		_sm = GameObject.Find("Manager").GetComponent<SelectManager>();

		_twitterObj = gameObject.transform.Find("Twitter").gameObject;
	}

	public void FinishAnimation() {
		StartCoroutine("CoroutineDropPoppo", 2.0f);
	}

	public void PlaySE(string seName) {
		SoundManager.Instance.PlaySE(seName, 1.0f);
	}

	public void OnCredit() {
		GameObject prefabTop = Instantiate(Resources.Load<GameObject>("Prefabs/UI/CreditPop"),
			Vector3.zero,
			Quaternion.identity) as GameObject;
		prefabTop.transform.SetParent(GameObject.Find("TitleCanvas").transform, false);
	}

	public void OnGame() {
		Application.OpenURL("market://details?id=selvaVel.app.drop");
	}

	public void OnStart() {
		SoundManager.Instance.PlaySE("countdown", 1.0f);
		SoundManager.Instance.PlayBGM("field_on", 1.0f);

		var transparentPrefab = Instantiate(Resources.Load<GameObject>("Prefabs/Common/PREFAB_FADE_OUT"),
											 Vector3.zero,
											 Quaternion.identity) as GameObject;
		transparentPrefab.transform.SetParent(GameObject.Find("TitleCanvas").transform, false);

		// Starting the tutorial, removing the overlay and destroying the title are each scheduled
		// one second out, on three separate timers with no AddTo.
		Observable.Timer(System.TimeSpan.FromSeconds(1)).Subscribe(_ => {
			// フィールドへ遷移
			_sm.StartTutorial();
		});

		Observable.Timer(System.TimeSpan.FromSeconds(1)).Subscribe(_ => {
			Destroy(transparentPrefab);
		});

		Observable.Timer(System.TimeSpan.FromSeconds(1)).Subscribe(_ => {
			Destroy(gameObject);
		});
	}

	public void OnMovie() {
		GameObject.Find("AdfurikunMovieManager").GetComponent<AdfurikunMovieManager>().PlayAdfurikunMovieReward(0);
	}

	/// <summary>
	/// Every t seconds it spawns one prefab in the container at Y 1200, with X in -320..320 and a Z
	/// tilt in -45..45 degrees. dropCount reaches 20 on the 20th spawn, and stopping the coroutine
	/// by name ends the loop at its next yield, so 20 characters drop per run.
	/// </summary>
	IEnumerator CoroutineDropPoppo(float t) {
		int dropCount = 0;
		while (true) {
			yield return new WaitForSeconds(t);

			GameObject prefab = Instantiate(Resources.Load<GameObject>("Prefabs/Game/CharaTopScreen"), Vector3.zero, Quaternion.identity) as GameObject;
			prefab.transform.SetParent(dropContainer.transform, false);

			// X軸座標ランダム
			float x = UnityEngine.Random.Range(-320f, 320f);

			// 角度もランダム
			float z = UnityEngine.Random.Range(-45f, 45f);

			prefab.transform.localPosition = new Vector3(x, 1200f, 0f);
			// eulerAngles sets the world rotation, so the tilt is absolute rather than relative to
			// the container.
			prefab.transform.eulerAngles = new Vector3(0f, 0f, z);
			prefab.name = "DropPoppo";

			dropCount++;
			if (20 <= dropCount) {
				StopCoroutine("CoroutineDropPoppo");
			}
		}
	}
}
