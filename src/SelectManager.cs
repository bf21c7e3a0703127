/*
 * Shares its object with MainManager; a stage button, named by its stage number, sets the stage,
 * closes the selection popup and starts the game.
 */
using UnityEngine;

public class SelectManager : MonoBehaviour {

	public void StartTutorial() {
		MainManager mm = GetComponent<MainManager>();
		mm.OnSelect();
		mm.uiObj.GetComponent<UIManager>().OpenPop("Prefabs/UI/TutorialPop", "TutorialPop");
	}

	public void OnSelect(GameObject btn) {
		SoundManager.Instance.PlaySE("decision1", 1.0f);
		MainManager mm = GetComponent<MainManager>();
		mm.stageNo = int.Parse(btn.name);
		Destroy(GameObject.Find("TitleCanvas/SelectPop"));
		mm.InitGameStart();
	}
}
