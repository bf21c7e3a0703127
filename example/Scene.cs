/*
 * What Unity's editor makes and its player loads: the scene, and the prefabs, sprites and clips
 * that the scripts load, with just the objects and components that the scripts look up or bind.
 */
using System;
using System.IO;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;

public static class Scene
{
	/// <summary>
	/// Resources and prefab builders come before any scene object, so that a script's Awake, which
	/// runs the moment the script is added, can already load them.
	/// </summary>
	public static void Load()
	{
		// Register names each clip after the last part of its path, such as decision1, and the
		// sound log prints that name.
		foreach (string se in new[] { "decision1", "cancel2", "countdown", "result2", "highscore", "poppo" }) Resources.Register("Sounds/SE/" + se, new AudioClip());
		foreach (string bgm in new[] { "field_on", "stop" }) Resources.Register("Sounds/BGM/" + bgm, new AudioClip());
		for (int i = 1; i <= 3; i++) Resources.Register("Sprites/UI/TutorialAtlas/tutorial_" + i, new Sprite { rect = new Rect(0, 0, 600, 800) });

		// Prefab registers only a builder: nothing joins the scene until a script instantiates the
		// path, and each instantiation builds a new tree.
		Prefab("Prefabs/UI/TitlePop", g => {
			// The Start button begins disabled.
			Node("Start", g, typeof(Image), typeof(Button)).GetComponent<Button>().enabled = false;
			Node("Twitter", g, typeof(SNSScript));
		}, typeof(TitleScript));
		Prefab("Prefabs/Common/PREFAB_FADE_IN", null, typeof(DestroyPrefabScript));
		Prefab("Prefabs/Common/PREFAB_FADE_OUT", null, typeof(DestroyPrefabScript));
		Prefab("Prefabs/UI/CreditPop", null, typeof(CreditScript), typeof(Animator));
		Prefab("Prefabs/Game/CharaTopScreen", null, typeof(Image));
		Prefab("Prefabs/Game/RedBullet", g => g.GetComponent<Image>().color = Color.red, typeof(Rigidbody2D), typeof(Image));
		Prefab("Prefabs/Game/GreenBullet", g => g.GetComponent<Image>().color = Color.green, typeof(Rigidbody2D), typeof(Image));
		Prefab("Prefabs/UI/TutorialPop", g => {
			GameObject contents = Node("Contents", g), arrow = Node("Arrow", g), pager = Node("Pager", g);
			Node("Prev", arrow);
			Node("Next", arrow);
			for (int i = 1; i <= 3; i++) Node(i.ToString(), pager, typeof(Image));
			// The tutorial script gets three pages and the arrow, pager, text and image objects as
			// its fields.
			Set(g, "maxPage", 3, "_arrowObj", arrow, "_pagerObj", pager,
				"_textObj", Node("Text", contents, typeof(Text)), "_imageObj", Node("Image", contents, typeof(Image)));
			Node("Close", contents, typeof(Button));
		}, typeof(TutorialScript), typeof(Animator));
		Prefab("Prefabs/UI/SelectPop", g => {
			// SelectManager parses these button names, 1 and 2, as stage numbers.
			Node("1", g, typeof(Button), typeof(StageSelectBtnScript));
			Node("2", g, typeof(Button), typeof(StageSelectBtnScript));
		});
		Prefab("Prefabs/UI/ConfigPop", g => {
			GameObject contents = Node("Contents", g);
			Node("Btn", Node("BGM", contents), typeof(Text));
			Node("Btn", Node("SE", contents), typeof(Text));
			Set(g, "_backTitleObj", Node("BackTitle", contents, typeof(Image), typeof(Button)));
		}, typeof(ConfigScript), typeof(Animator));
		Prefab("Prefabs/UI/ResultPop", g => {
			Set(g, "_scoreObj", Node("Score", g, typeof(Text)), "_retryObj", Node("Retry", g, typeof(Button), typeof(Image)), "_highScore", Node("HighScore", g));
			// HighScore starts inactive, and Find skips inactive objects, so only the _highScore
			// reference reaches it.
			g.transform.Find("HighScore").gameObject.SetActive(false);
		}, typeof(ResultPopScript));
		Prefab("Prefabs/UI/DeadPop", g => Set(g, "_retryObj", Node("Retry", g, typeof(Button), typeof(Image))), typeof(DeadPopScript));
		Prefab("Prefabs/Stage/Stage1", g => {
			Stage(g);
			Set(Node("FadeBlock", g, typeof(Image), typeof(BoxCollider2D), typeof(FadeBlockScript)), "showSec", 2f);
			GameObject target = Node("HiddenBlock", g, typeof(Image));
			// The hidden block starts inactive and is handed to the sensor as its target.
			target.SetActive(false);
			// The sensor's collider is a trigger, so the host's hit command sends it
			// OnTriggerEnter2D instead of OnCollisionEnter2D.
			Set(Node("Sencer", g, typeof(BoxCollider2D), typeof(SencerBlockScript)), "_targetObj", target).GetComponent<BoxCollider2D>().isTrigger = true;
			Set(Node("DropBullet", g, typeof(DropBulletScript)), "offsetX", 300f, "bulletInitPosition", new Vector3(0, 900, 0));
		}, typeof(ShakeScript));
		Prefab("Prefabs/Stage/Stage2", g => {
			Stage(g);
			Set(Node("RotateBlock", g, typeof(Animator), typeof(RotateBlockScript)), "speed", 2f);
			Set(Node("SlideBlock", g, typeof(Animator), typeof(SlideBlockScript)), "animNo", 2);
			Set(Node("ShotLeft", g, typeof(ShotBulletScript)), "fieldObj", g);
			Set(Node("ShotRight", g, typeof(ShotBulletScript)), "dire", "right", "bulletInitPosition", new Vector3(-500, 0, 0));
		});

		// SelectManager looks up MainManager on its own object, so both go on Manager; uiObj
		// points at the root UI object with the UIManager.
		Set(Node("Manager", null, typeof(MainManager), typeof(SelectManager)), "uiObj", Node("UI", null, typeof(UIManager)));
		// OpenPop parents popups and stages here, giving the paths TitleCanvas/Stage and
		// TitleCanvas/SelectPop that scripts and the host look up.
		GameObject canvas = Node("TitleCanvas", null, typeof(CanvasScaler), typeof(CanvasScreenAutoFix));
		Node("DropContainer", canvas);
		Node("Splash", canvas, typeof(SplashScript));
		Node("AdfurikunUtility", null, typeof(AdfurikunManager));
		Node("AdfurikunMovieManager", null, typeof(AdfurikunMovieManager));
	}

	/// <summary>
	/// Parts common to both stages: the host's hit command uses Chara, and
	/// UIManager.DestroyGuardLayer removes GuardLayer.
	/// </summary>
	static void Stage(GameObject g)
	{
		Node("Chara", g, typeof(Rigidbody2D), typeof(BoxCollider2D), typeof(CharaScript));
		Node("GuardLayer", g, typeof(GraphicCast));
		Node("RedBlock", g, typeof(Image), typeof(BoxCollider2D), typeof(RedBlockScript)).GetComponent<Image>().color = Color.red;
		Node("Goal", g, typeof(Image), typeof(BoxCollider2D), typeof(GoalBlockScript));
	}

	/// <summary>
	/// The registered prefab is a GameObject holding only this builder, outside the scene; the root
	/// it builds takes the path's last part as its name.
	/// </summary>
	static void Prefab(string path, Action<GameObject> children, params Type[] components) => Resources.Register(path, () => {
		GameObject g = Node(Path.GetFileName(path), null, components);
		children?.Invoke(g);
		return g;
	});

	static GameObject Node(string name, GameObject parent, params Type[] components)
	{
		GameObject g = new GameObject(name);
		// A new object starts as a root; SetParent with false moves it under the parent and keeps
		// its zero local position.
		if (null != parent) g.transform.SetParent(parent.transform, false);
		// Components go on in the listed order, each Awake running as it is added, so an Awake
		// sees only the components listed before its own.
		foreach (Type t in components) g.AddComponent(t);
		return g;
	}

	// Sets [SerializeField] fields by name, as Unity's loader does, on whichever script has them.
	static GameObject Set(GameObject g, params object[] fields)
	{
		// Values come in pairs, name then value; a name no script on g declares is passed over,
		// and every script declaring it gets the value.
		for (int i = 0; i < fields.Length; i += 2) {
			foreach (MonoBehaviour m in g.GetComponents<MonoBehaviour>()) {
				m.GetType().GetField((string)fields[i], BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)?.SetValue(m, fields[i + 1]);
			}
		}
		// Returning g lets a call chain on, as with the sensor's collider.
		return g;
	}
}
