/*
 * End-to-end tests of the game scene. The constructor resets the engine and the GameData
 * singleton, sets a portrait resolution, sends console output into a writer, loads the scene and
 * runs one short tick. Each test then moves between screens by sending messages to named objects
 * under TitleCanvas and advancing time with Engine.Run. It checks component state and the captured
 * log of sounds, opened URLs and ad requests. Test parallelization is turned off because the
 * engine, the singleton and Console.Out are static state that every test shares.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Each test loads the scene as the host does and drives it by the loop and SendMessage.
public class GameTests
{
	/// <summary>
	/// Collects everything the game writes to the console. Printed empties it, so each assert sees
	/// only lines written since the last drain.
	/// </summary>
	readonly StringWriter output = new StringWriter();

	public GameTests()
	{
		Engine.Reset();
		// Sets the private static _instance to null, discarding the GameData object kept from an
		// earlier test, so values such as LifePoint, HighScore or the sound flags set there do not
		// reach this one.
		typeof(GameData).GetField("_instance", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, null);
		// A 1080x1920 screen gives the canvas scaler a matchWidthOrHeight of 1, which
		// CanvasFitsScreenAspect checks against a taller 1080x2400 screen that gives 0.
		Screen.SetResolution(1080, 1920, false);
		// Redirected before Scene.Load, so anything written while the scene loads is captured too.
		Console.SetOut(output);
		Scene.Load();
		Engine.Run(0.1f);
	}

	/// <summary>
	/// Returns the log gathered so far and clears the buffer. Calling it only to discard output is
	/// how a test starts from a clean log.
	/// </summary>
	string Printed() { string s = output.ToString(); output.GetStringBuilder().Clear(); return s; }
	/// <summary>
	/// Paths are relative to TitleCanvas. A null result is how tests confirm that a popup or stage
	/// was destroyed.
	/// </summary>
	static GameObject Find(string path) => GameObject.Find("TitleCanvas/" + path);
	static T Get<T>(string path) => Find(path).GetComponent<T>();
	static void Send(string path, string method, object arg = null) => Find(path).SendMessage(method, arg);
	/// <summary>
	/// Simulates Chara colliding with a stage block by sending the block a Collision2D built from
	/// Chara.
	/// </summary>
	static void Hit(string block) => Send("Stage/" + block, "OnCollisionEnter2D", new Collision2D(Find("Stage/Chara")));

	/// <summary>
	/// Finishing the splash animation removes the splash and brings up TitlePop; one tick lets that
	/// take effect.
	/// </summary>
	static void Title()
	{
		Send("Splash", "FinishAnimation");
		Engine.Run(0.1f);
	}

	/// <summary>
	/// Goes straight to stage selection through MainManager.OnSelect, skipping the title countdown,
	/// then taps the numbered entry.
	/// </summary>
	static void Stage(int no)
	{
		GameObject.Find("Manager").GetComponent<MainManager>().OnSelect();
		Send("SelectPop/" + no, "OnTap");
		Engine.Run(0.1f);
	}

	[Fact]
	public void SplashOpensTitle()
	{
		Send("Splash", "PlaySE", "poppo");
		Title();
		Assert.Contains("one shot poppo", Printed());
		Assert.Null(Find("Splash"));
		Assert.NotNull(Find("TitlePop"));
	}

	[Fact]
	public void TitleFadesInEnablesStartAndDropsTwentyPigeons()
	{
		Title();
		Assert.NotNull(Find("PREFAB_FADE_IN(Clone)"));
		// Between 1.3 s and 1.5 s after the title appears, the Start button switches from disabled
		// to enabled.
		Engine.Run(1.3f);
		Assert.False(Get<Button>("TitlePop/Start").enabled);
		Engine.Run(0.2f);
		Assert.True(Get<Button>("TitlePop/Start").enabled);
		Send("TitlePop", "FinishAnimation");
		// 2.1 s after the title animation ends, exactly one drop exists. After a further minute
		// there are 20 named DropPoppo.
		Engine.Run(2.1f);
		Assert.Single(Find("DropContainer").transform.Cast<Transform>());
		Engine.Run(60);
		Assert.Equal(20, Find("DropContainer").transform.Cast<Transform>().Count(t => t.name == "DropPoppo"));
	}

	[Fact]
	public void CreditOpensAccountPageAndCloses()
	{
		Title();
		Send("TitlePop", "OnCredit");
		Engine.Run(0.1f);
		Send("CreditPop(Clone)", "OnDetail");
		Send("CreditPop(Clone)", "OnClose");
		// Expected order: decision sound for opening, decision sound plus URL for OnDetail, cancel
		// sound for OnClose. Sound lines after the first carry a ♪ prefix, and the match begins
		// mid-line past the first one.
		Assert.Contains("one shot decision1 1\n♪ one shot decision1 1\nOpenURL https://twitter.com/syrorel\n♪ one shot cancel2", Printed());
		// OnClose only sets the animator's status flag; the popup stays until FinishAnimation
		// destroys it.
		Assert.True(Get<Animator>("CreditPop(Clone)").GetBool("status"));
		Send("CreditPop(Clone)", "FinishAnimation");
		Assert.Null(Find("CreditPop(Clone)"));
	}

	[Fact]
	public void OtherGameLinkOpensStorePage()
	{
		Title();
		Send("TitlePop", "OnGame");
		Assert.Contains("OpenURL market://details?id=selvaVel.app.drop", Printed());
	}

	[Fact]
	public void MovieRequestReachesAdService()
	{
		Title();
		Send("TitlePop", "OnMovie");
		Assert.Contains("Ad: reward movie 0 requested", Printed());
	}

	[Fact]
	public void StartCountsDownThenOpensSelectAndTutorial()
	{
		Title();
		Send("TitlePop", "OnStart");
		Assert.Contains("one shot countdown 1\n♪ play field_on loop 1", Printed());
		// SelectPop appears between 0.9 s and 1.1 s after Start, with the tutorial. TitlePop and
		// the fade-out prefab are already gone.
		Engine.Run(0.9f);
		Assert.Null(Find("SelectPop"));
		Engine.Run(0.2f);
		Assert.NotNull(Find("SelectPop"));
		Assert.NotNull(Find("TutorialPop"));
		Assert.Null(Find("TitlePop"));
		Assert.Null(Find("PREFAB_FADE_OUT(Clone)"));
	}

	// The tutorial's arrows and lit pager dot, as "<> 1--".
	static string Pager()
	{
		// Prev and Next arrows are shown as "<" and ">" when present. Each of the three pager dots
		// shows its number if its Image is white, otherwise "-". Page 2 with both arrows reads "<>
		// -2-".
		string t = "TutorialPop/";
		return (Find(t + "Arrow/Prev") ? "<" : "") + (Find(t + "Arrow/Next") ? ">" : "") + " "
			+ string.Concat(Enumerable.Range(1, 3).Select(i => Get<Image>(t + "Pager/" + i).color.Equals(Color.white) ? i.ToString() : "-"));
	}

	[Fact]
	public void TutorialPagesAndClosesOnceLastPageSeen()
	{
		// Starts the tutorial directly from SelectManager, without the title or the countdown.
		GameObject.Find("Manager").GetComponent<SelectManager>().StartTutorial();
		Engine.Run(0.1f);
		Assert.StartsWith("黒鳩さんが", Get<Text>("TutorialPop/Contents/Text").text);
		Assert.Equal("tutorial_1", Get<Image>("TutorialPop/Contents/Image").sprite.name);
		Assert.Equal("> 1--", Pager());
		Assert.Null(Find("TutorialPop/Contents/Close"));
		Send("TutorialPop", "OnArrow", "Next");
		// Two Next presses reach page 3. There the Next arrow disappears, Close appears and
		// IsTutorial is true.
		Send("TutorialPop", "OnArrow", "Next");
		Assert.StartsWith("ゴールに", Get<Text>("TutorialPop/Contents/Text").text);
		Assert.Equal("tutorial_3", Get<Image>("TutorialPop/Contents/Image").sprite.name);
		Assert.Equal("< --3", Pager());
		Assert.NotNull(Find("TutorialPop/Contents/Close"));
		Assert.True(GameData.Instance.IsTutorial);
		Send("TutorialPop", "OnClose");
		// Same two-step close as the other popups: the status flag first, then destruction on
		// FinishAnimation.
		Assert.True(Get<Animator>("TutorialPop").GetBool("status"));
		Send("TutorialPop", "FinishAnimation");
		Assert.Null(Find("TutorialPop"));
	}

	[Fact]
	public void NextAndPrevKeepPagerAndArrowsInStep()
	{
		GameObject.Find("Manager").GetComponent<SelectManager>().StartTutorial();
		Engine.Run(0.1f);
		Send("TutorialPop", "OnArrow", "Next");
		Assert.Equal("<> -2-", Pager());
		Assert.Null(Find("TutorialPop/Contents/Close"));
		Send("TutorialPop", "OnArrow", "Next");
		// Going back from page 3 keeps Close visible, so reaching the last page once is enough.
		Send("TutorialPop", "OnArrow", "Prev");
		Assert.Equal("<> -2-", Pager());
		Assert.NotNull(Find("TutorialPop/Contents/Close"));
		Send("TutorialPop", "OnArrow", "Prev");
		Assert.Equal("> 1--", Pager());
	}

	[Fact]
	public void StageSelectStartsChosenStage()
	{
		GameObject.Find("Manager").GetComponent<MainManager>().OnSelect();
		Send("SelectPop/2", "OnTap");
		Assert.Contains("one shot decision1", Printed());
		Assert.Null(Find("SelectPop"));
		// Tapping entry 2 removes the selection and builds a stage containing a RotateBlock, with
		// no tick needed.
		Assert.NotNull(Find("Stage/RotateBlock"));
	}

	[Fact]
	public void FadeBlockHidesAndShows()
	{
		Stage(1);
		// At 0.95 s the FadeBlock's image and collider are both off. Within 2 more seconds both
		// are back on.
		Engine.Run(0.95f);
		Assert.False(Get<Image>("Stage/FadeBlock").enabled);
		Assert.False(Get<BoxCollider2D>("Stage/FadeBlock").enabled);
		Engine.Run(2);
		Assert.True(Get<Image>("Stage/FadeBlock").enabled);
		Assert.True(Get<BoxCollider2D>("Stage/FadeBlock").enabled);
	}

	[Fact]
	public void RotateBlockTakesItsSpeed()
	{
		Stage(2);
		Assert.Equal(2, Get<Animator>("Stage/RotateBlock").speed);
	}

	[Fact]
	public void SlideBlockPlaysItsNumberedSlide()
	{
		Stage(2);
		// The animator's string form names its current state. Stage 2's SlideBlock runs the state
		// ending in 2.
		Assert.Contains("state=Anim_SlideBlock2", Get<Animator>("Stage/SlideBlock").ToString());
	}

	[Fact]
	public void SensorShowsTargetOnlyForChara()
	{
		Stage(1);
		// Uses transform.Find because GameObject.Find does not return inactive objects, and
		// HiddenBlock starts inactive.
		GameObject target = Find("Stage").transform.Find("HiddenBlock").gameObject;
		// A trigger from a collider other than Chara's leaves the target hidden.
		Send("Stage/Sencer", "OnTriggerEnter2D", Get<Collider2D>("Stage/FadeBlock"));
		Assert.False(target.activeSelf);
		Send("Stage/Sencer", "OnTriggerEnter2D", Get<Collider2D>("Stage/Chara"));
		Assert.True(target.activeSelf);
	}

	[Fact]
	public void DropBulletsFallAndExpire()
	{
		Stage(1);
		Engine.Run(1);
		Transform bullet = Find("Stage/DropBullet").transform.Find("Bullet");
		// A drop bullet spawns at y 900 with x within ±300, gravity scale 10 and scale 1.5. Six
		// seconds later it is destroyed.
		Assert.Equal(10, bullet.GetComponent<Rigidbody2D>().gravityScale);
		Assert.Equal(1.5f, bullet.localScale.x);
		Assert.Equal(900, bullet.localPosition.y);
		Assert.InRange(bullet.localPosition.x, -300, 300);
		Engine.Run(6);
		// Compares with null through Unity's overloaded equality, which reports destroyed objects
		// as null.
		Assert.True(bullet.gameObject == null);
	}

	[Fact]
	public void ShotBulletsFlyLeftAndRight()
	{
		Stage(2);
		Engine.Run(1);
		Transform left = Find("Stage/Bullet").transform, right = Find("Stage/ShotRight/Bullet").transform;
		// The left shooter's bullet gets a force of -30 on x. The right one starts at x -500 and
		// gets +20. Both are gone 2 seconds later.
		Assert.Equal(-30, left.GetComponent<Rigidbody2D>().force.x);
		Assert.Equal(20, right.GetComponent<Rigidbody2D>().force.x);
		Assert.Equal(-500, right.localPosition.x);
		Engine.Run(2);
		Assert.True(left.gameObject == null && right.gameObject == null);
	}

	static Color[] BulletColors() =>
		Tree(Find("Stage").transform).Where(t => t.name == "Bullet").Select(t => t.GetComponent<Image>().color).ToArray();
	/// <summary>
	/// Depth-first walk: Prepend places each child before its own descendants, so BulletColors sees
	/// every bullet at any depth.
	/// </summary>
	static IEnumerable<Transform> Tree(Transform t) => t.Cast<Transform>().SelectMany(c => Tree(c).Prepend(c));

	[Fact]
	public void BulletsAllRedAtZeroAndAllGreenAtHundredPercent()
	{
		Stage(1);
		Get<DropBulletScript>("Stage/DropBullet").greenPercent = 0;
		// With greenPercent 0, the three bullets present after 3 s are all red.
		Engine.Run(3);
		Assert.Equal(3, BulletColors().Count(c => c.Equals(Color.red)));
		// Loading stage 2 replaces stage 1, so only the two shot bullets are counted, and at 100
		// percent both are green.
		Stage(2);
		Get<ShotBulletScript>("Stage/ShotLeft").greenPercent = 100;
		Get<ShotBulletScript>("Stage/ShotRight").greenPercent = 100;
		Engine.Run(1.5f);
		Assert.Equal(new[] { Color.green, Color.green }, BulletColors());
	}

	[Fact]
	public void RedBlockTakesLifeAndOpensDeadPop()
	{
		Stage(1);
		Hit("RedBlock");
		// A red block stops Chara's physics and leaves LifePoint at 2. DeadPop appears after one
		// tick.
		Assert.False(Get<Rigidbody2D>("Stage/Chara").simulated);
		Assert.Equal(2, GameData.Instance.LifePoint);
		Engine.Run(0.1f);
		Assert.True(Get<Button>("DeadPop/Retry").interactable);
		Send("DeadPop", "OnRetry");
		Assert.Null(Find("DeadPop"));
		Assert.True(Get<Rigidbody2D>("Stage/Chara").simulated);
		Hit("RedBlock");
		Engine.Run(0.1f);
		// Back-to-select removes the stage. The select entry can then be tapped at once, with no
		// tick.
		Send("DeadPop", "OnBackSelect");
		Assert.Null(Find("Stage"));
		Send("SelectPop/1", "OnTap");
		Hit("RedBlock");
		Engine.Run(0.1f);
		Send("DeadPop", "OnTitle");
		Assert.Null(Find("DeadPop"));
		Assert.NotNull(Find("TitlePop"));
	}

	[Fact]
	public void GoalOpensResultWithScoreAndHighScore()
	{
		Stage(1);
		// The stage's own 0.1 s tick plus 0.4 s makes 0.5 s, matching the "0.50" score and the 0.5
		// high score.
		Engine.Run(0.4f);
		Hit("Goal");
		Assert.Null(Find("Stage/GuardLayer"));
		Assert.False(Get<Rigidbody2D>("Stage/Chara").simulated);
		Assert.Equal("0.50", Get<Text>("ResultPop/Score").text);
		Assert.Equal(0.5f, GameData.Instance.HighScore, 3);
		// The high-score mark, its sound and an interstitial ad request come 1.6 s after the goal.
		Engine.Run(1.6f);
		Assert.NotNull(Find("ResultPop/HighScore"));
		Assert.Contains("one shot highscore 1\nAd: interstitial 0 requested", Printed());
		// Retry restarts the field music and rebuilds the stage with its GuardLayer.
		Send("ResultPop", "OnRetry");
		Assert.Contains("play field_on", Printed());
		Assert.Null(Find("ResultPop"));
		Assert.NotNull(Find("Stage/GuardLayer"));
		Hit("Goal");
		Engine.Run(0.1f);
		Send("ResultPop", "OnTitle");
		Assert.Null(Find("ResultPop"));
		Assert.NotNull(Find("TitlePop"));
	}

	[Fact]
	public void LowerScoreLeavesHighScoreAlone()
	{
		// Set before the stage starts, so a goal at about 0.1 s scores lower and neither the mark
		// nor its sound appears.
		GameData.Instance.HighScore = 100;
		Stage(1);
		Hit("Goal");
		Engine.Run(2);
		Assert.Equal(100, GameData.Instance.HighScore);
		Assert.Null(Find("ResultPop/HighScore"));
		Assert.DoesNotContain("highscore", Printed());
	}

	[Fact]
	public void RetryOffAtNoLivesOnDeadAndResultPops()
	{
		// With one life, a red-block hit leaves none. Retry is then disabled and gray on DeadPop
		// and also on a ResultPop opened over it.
		GameData.Instance.LifePoint = 1;
		Stage(1);
		Hit("RedBlock");
		Assert.False(Get<Button>("DeadPop/Retry").interactable);
		Assert.Equal(Color.gray, Get<Image>("DeadPop/Retry").color);
		Hit("Goal");
		Assert.False(Get<Button>("ResultPop/Retry").interactable);
		Assert.Equal(Color.gray, Get<Image>("ResultPop/Retry").color);
	}

	[Fact]
	public void ConfigTogglesSoundAndGoesToTitle()
	{
		GameObject.Find("UI").GetComponent<UIManager>().OnConfig();
		Engine.Run(0.1f);
		Assert.Equal("ON", Get<Text>("ConfigPop/Contents/BGM/Btn").text);
		// Opened before reaching the title, BackTitle is usable. After returning to the title it
		// is disabled and gray.
		Assert.True(Get<Button>("ConfigPop/Contents/BackTitle").interactable);
		Send("ConfigPop", "OnToggleClick", "BGM");
		Send("ConfigPop", "OnToggleClick", "SE");
		Assert.False(GameData.Instance.IsBGM || GameData.Instance.IsSE);
		Assert.Equal("OFF", Get<Text>("ConfigPop/Contents/BGM/Btn").text);
		Assert.Equal("OFF", Get<Text>("ConfigPop/Contents/SE/Btn").text);
		Send("ConfigPop", "OnToggleClick", "SE");
		Assert.True(GameData.Instance.IsSE);
		Assert.Equal("ON", Get<Text>("ConfigPop/Contents/SE/Btn").text);
		Send("ConfigPop", "OnTitle");
		Assert.True(Get<Animator>("ConfigPop").GetBool("status"));
		Send("ConfigPop", "FinishAnimation");
		GameObject.Find("UI").GetComponent<UIManager>().OnConfig();
		Engine.Run(0.1f);
		// The BGM setting turned off earlier persists when the config is reopened.
		Assert.Equal("OFF", Get<Text>("ConfigPop/Contents/BGM/Btn").text);
		Assert.False(Get<Button>("ConfigPop/Contents/BackTitle").interactable);
		Assert.Equal(Color.gray, Get<Image>("ConfigPop/Contents/BackTitle").color);
	}

	[Fact]
	public void ShareFallsBackToWebIntentAndLine()
	{
		Title();
		Send("TitlePop/Twitter", "OnTwitter");
		// Twitter sharing opens a web intent URL.
		Assert.Contains("OpenURL http://twitter.com/intent/tweet?text=%E3%80%90", Printed());
		Send("TitlePop/Twitter", "OnLine");
		string line = Printed();
		// Without the LINE app, LINE sharing only logs a message and opens no URL.
		Assert.Contains("no LINE app", line);
		Assert.DoesNotContain("OpenURL", line);
	}

	[Fact]
	public void CanvasFitsScreenAspect()
	{
		Assert.Equal(1, GameObject.Find("TitleCanvas").GetComponent<CanvasScaler>().matchWidthOrHeight);
		Engine.Reset();
		Screen.SetResolution(1080, 2400, false);
		Scene.Load();
		Assert.Equal(0, GameObject.Find("TitleCanvas").GetComponent<CanvasScaler>().matchWidthOrHeight);
	}

	[Fact]
	public void AtlasSpriteSetByNameMissesAndNativeSize()
	{
		GameObject g = new GameObject("Image");
		g.AddComponent<Image>();
		// SetSprite returns true when the atlas holds the named sprite. Without the native-size
		// flag, sizeDelta stays 0.
		Assert.True(SetAtlasSprite.SetSprite(g, "UI/TutorialAtlas", "tutorial_2"));
		Assert.Equal("tutorial_2", g.GetComponent<Image>().sprite.name);
		Assert.Equal(0, g.GetComponent<RectTransform>().sizeDelta.x);
		// Returns false for a name missing from the atlas and for a missing atlas.
		Assert.False(SetAtlasSprite.SetSprite(g, "UI/TutorialAtlas", "tutorial_9"));
		Assert.False(SetAtlasSprite.SetSprite(g, "UI/NoAtlas", "tutorial_1"));
		Assert.True(SetAtlasSprite.SetSprite(g, "UI/TutorialAtlas", "tutorial_1", true));
		// With the native-size flag, the RectTransform takes the sprite's 600x800 size.
		Assert.Equal(new Vector2(600, 800), g.GetComponent<RectTransform>().sizeDelta);
	}

	[Fact]
	public void GuardLayerDrawsNoVertices()
	{
		Stage(1);
		Get<GraphicCast>("Stage/GuardLayer").Render();
		// Rendering the guard layer produces zero vertices.
		Assert.Equal(0, Get<GraphicCast>("Stage/GuardLayer").vertexCount);
	}

	[Fact]
	public void FadePrefabRemovesItself()
	{
		Title();
		// DestoryPrefab, under that name, destroys the fade prefab that receives it.
		Send("PREFAB_FADE_IN(Clone)", "DestoryPrefab");
		Assert.Null(Find("PREFAB_FADE_IN(Clone)"));
	}

	[Fact]
	public void ShakeMovesAndSettles()
	{
		Stage(1);
		Send("Stage", "Shake");
		Engine.Run(0.1f);
		// Shake moves the stage off the origin. After 2 seconds it stays put for the following
		// second.
		Assert.NotEqual(Vector3.zero, Find("Stage").transform.position);
		Engine.Run(2);
		Vector3 settled = Find("Stage").transform.position;
		Engine.Run(1);
		Assert.Equal(settled, Find("Stage").transform.position);
	}

	[Fact]
	public void SoundObeysSettings()
	{
		Title();
		GameData.Instance.IsBGM = false;
		GameData.Instance.IsSE = false;
		Printed();
		Send("TitlePop", "OnStart");
		// With both sound flags off, starting logs no ♪ line. Turning them back on restores the
		// countdown and the field music.
		Assert.DoesNotContain("♪", Printed());
		GameData.Instance.IsBGM = true;
		GameData.Instance.IsSE = true;
		Send("TitlePop", "OnStart");
		Assert.Contains("one shot countdown 1\n♪ play field_on loop 1", Printed());
	}
}
