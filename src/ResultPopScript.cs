/*
 * Result popup. Start plays a sound, finds the MainManager and schedules an interstitial ad for
 * 1.5 s later. Init shows the score with two decimals, disables retry when LifePoint is zero or
 * below, and records a new high score. Retry, title and close all destroy the popup; retry and
 * title first reset the game through MainManager.
 */
using UnityEngine;
using UnityEngine.UI;
using UniRx;

public class ResultPopScript : MonoBehaviour {
	private MainManager _mm;

	[SerializeField]
	private GameObject _dummy;

	[SerializeField]
	private GameObject _scoreObj;

	[SerializeField]
	private GameObject _rankText;

	[SerializeField]
	private GameObject _retryObj;

	[SerializeField]
	private GameObject _highScore;

	void Start () {
		SoundManager.Instance.PlaySE("result2", 1.0f);

		_mm = GameObject.Find("Manager").GetComponent<MainManager>();
		// This timer has no AddTo, so it fires 1.5 s later even if the popup has already been
		// destroyed.
		Observable.Timer(System.TimeSpan.FromSeconds(1.5)).Subscribe(_ => {
			GameObject.Find("AdfurikunUtility").GetComponent<AdfurikunManager>().ShowAdfurikunIntersAd(0, string.Empty);
		});
	}

	public void Init(float score) {
		// "F2" rounds to two decimals, so 12.3456 is shown as "12.35".
		_scoreObj.GetComponent<Text>().text = score.ToString("F2");

		if (0 >= GameData.Instance.LifePoint) {
			_retryObj.GetComponent<Button>().interactable = false;
			_retryObj.GetComponent<Image>().color = Color.gray;
		}

		JudgeHighScore(score);
	}

	void JudgeHighScore(float score) {
		// Only a strictly higher stored score returns early. An equal score counts as a new high:
		// with HighScore 10.5 and score 10.5, the value is rewritten and the banner and sound
		// still play.
		if (GameData.Instance.HighScore > score) {
			return;
		}

		GameData.Instance.HighScore = score;

		// Both timers are tied to this component with AddTo, so they are cancelled if the popup is
		// destroyed within 1.5 s.
		Observable.Timer(System.TimeSpan.FromSeconds(1.5)).Subscribe(_ => {
			_highScore.SetActive(true);
		}).AddTo(this);

		Observable.Timer(System.TimeSpan.FromSeconds(1.5)).Subscribe(_ => {
			SoundManager.Instance.PlaySE("highscore", 1.0f);
		}).AddTo(this);
	}

	public void OnRetry() {
		_mm.InitGameStart();
		SoundManager.Instance.PlaySE("decision1", 1.0f);
		// Retry here also restarts the field music, which DeadPopScript's retry does not do.
		SoundManager.Instance.PlayBGM("field_on", 1.0f);
		DestroyObj();
	}

	public void OnTitle() {
		_mm.InitGameStart();
		GameObject prefabTop = Instantiate(Resources.Load<GameObject>("Prefabs/UI/TitlePop"),
										   Vector3.zero,
										   Quaternion.identity) as GameObject;
		prefabTop.transform.SetParent(GameObject.Find("TitleCanvas").transform, false);
		prefabTop.name = "TitlePop";
		OnClose();
	}

	public void OnClose() {
		SoundManager.Instance.PlaySE("cancel2", 1.0f);
		DestroyObj();
	}

	public void DestroyObj() {
		Destroy(gameObject);
	}
}
