/*
 * Popup shown when the character dies. Init disables retry when no life points remain. Each button
 * hands control to the scene's MainManager and then destroys the popup. The manager is looked up
 * in Start, so the buttons must not fire before Start has run.
 */
using UnityEngine;
using UnityEngine.UI;
using UniRx;

public class DeadPopScript : MonoBehaviour {
	private MainManager _mm;

	[SerializeField]
	private GameObject _dummy;

	[SerializeField]
	private GameObject _retryObj;

	[SerializeField]
	private GameObject _highScore;

	void Start () {
		_mm = GameObject.Find("Manager").GetComponent<MainManager>();
	}

	/// <summary>
	/// score is not used here; only LifePoint matters. At zero or below, the retry button is grayed
	/// out and made non-interactable.
	/// </summary>
	public void Init(float score) {
		if (0 >= GameData.Instance.LifePoint) {
			_retryObj.GetComponent<Button>().interactable = false;
			_retryObj.GetComponent<Image>().color = Color.gray;
		}
	}

	public void OnRetry() {
		_mm.InitGameStart();
		DestroyObj();
	}
		
	public void OnBackSelect() {
		_mm.OnSelect();
		DestroyObj();
	}

	/// <summary>
	/// Resets the game through MainManager, opens a TitlePop under TitleCanvas, then closes with
	/// the cancel sound.
	/// </summary>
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
