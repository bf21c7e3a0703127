/*
 * Settings popup that shows and toggles the BGM and SE flags stored on GameData, labelling each
 * button "ON" or "OFF" to match. Start brings the labels in line with the stored flags.
 * OnToggleClick flips one flag and its label, and for BGM it also starts or stops playback.
 * OnTitle opens a new TitlePop under TitleCanvas and then closes this popup through the base
 * class.
 */
using UnityEngine;
using UnityEngine.UI;
using UniRx;

public class ConfigScript : BasePopScript {
	[SerializeField]
	private GameObject TopPopObj;

	[SerializeField]
	private GameObject _backTitleObj;

	protected override void Start() {
		base.Start();
		if (GameData.Instance.IsBGM) {
			transform.Find("Contents/BGM/Btn").gameObject.GetComponent<Text>().text = "ON";
		} else {
			transform.Find("Contents/BGM/Btn").gameObject.GetComponent<Text>().text = "OFF";
		}
		if (GameData.Instance.IsSE) {
			transform.Find("Contents/SE/Btn").gameObject.GetComponent<Text>().text = "ON";
		} else {
			transform.Find("Contents/SE/Btn").gameObject.GetComponent<Text>().text = "OFF";
		}

		// When a TitlePop already exists, the back-to-title button is grayed out and disabled, so
		// OnTitle cannot add a second title popup on top of it.
		if (null != GameObject.Find("TitlePop")) {
			_backTitleObj.GetComponent<Image>().color = Color.gray;
			_backTitleObj.GetComponent<Button>().interactable = false;
		}
	}

	/// <summary>
	/// kind must be exactly "BGM" or "SE" (case-sensitive); any other value only plays the click
	/// sound. Turning SE on or off changes only the flag and the label, with no call to
	/// SoundManager.
	/// </summary>
	public void OnToggleClick(string kind) {
		SoundManager.Instance.PlaySE("decision1", 1.0f);
		if (kind.Equals("BGM")) {
			if (!GameData.Instance.IsBGM) {
				GameData.Instance.IsBGM = true;
				SoundManager.Instance.PlayBGM("stop", 0f);
				transform.Find("Contents/BGM/Btn").gameObject.GetComponent<Text>().text = "ON";
			} else {
				GameData.Instance.IsBGM = false;
				SoundManager.Instance.StopBGM();
				transform.Find("Contents/BGM/Btn").gameObject.GetComponent<Text>().text = "OFF";
			}
		} else if (kind.Equals("SE")) {
			if (!GameData.Instance.IsSE) {
				GameData.Instance.IsSE = true;
				transform.Find("Contents/SE/Btn").gameObject.GetComponent<Text>().text = "ON";
			} else {
				GameData.Instance.IsSE = false;
				transform.Find("Contents/SE/Btn").gameObject.GetComponent<Text>().text = "OFF";
			}
		}
	}

	public override void OnClose() {
		base.OnClose();
	}

	public override void FinishAnimation() {
		base.FinishAnimation();
	}

	public void OnTitle() {
		GameObject prefabTop = Instantiate(Resources.Load<GameObject>("Prefabs/UI/TitlePop"),
										   Vector3.zero,
										   Quaternion.identity) as GameObject;
		// Passing false keeps the prefab's own local layout instead of preserving its world
		// position under the canvas.
		prefabTop.transform.SetParent(GameObject.Find("TitleCanvas").transform, false);
		prefabTop.name = "TitlePop";
		OnClose();
	}
}
