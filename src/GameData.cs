/*
 * Holds settings and progress in a lazily created shared instance. GetTutorialDic parses the
 * Data/TutorialData JSON text resource into pages keyed by page number.
 */
using System.Collections.Generic;
using UnityEngine;
using LitJson;

public class GameData {
	private static GameData _instance;

	public static GameData Instance {
		get {
			if (null == _instance) {
				_instance = new GameData();
			}
			return _instance;
		}
	}

	public bool IsBGM = true;
	public bool IsSE = true;
	public bool IsTutorial = false;
	public int LifePoint = 3;
	public float HighScore = 0f;

	public Dictionary<int, TutorialData.Param> GetTutorialDic() {
		TutorialData data = JsonMapper.ToObject<TutorialData>(Resources.Load<TextAsset>("Data/TutorialData").text);
		Dictionary<int, TutorialData.Param> dic = new Dictionary<int, TutorialData.Param>();
		foreach (TutorialData.Param param in data.param) {
			// A page number that appears twice makes Add throw, so the JSON must give each page
			// once.
			dic.Add(param.page, param);
		}
		return dic;
	}
}
