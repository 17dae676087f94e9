/*
 * Runs the Twitter linking flow on a scene built in code, where TwitterScreen creates the connect,
 * linked, warning and oops views and wires them into TwitterAuth. EnterPin taps Get PIN, takes the
 * PIN from the engine log, types it or a changed one, and confirms. The tests then check the four
 * stored Twitter keys, the nickname shown, and the tweet the GameOver report writes to tweets.txt.
 */
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;
using static Scenes;

public class TwitterTests : GameTest
{
	/// <summary>
	/// These are the four PlayerPrefs keys that a linked account fills and a reset clears; the
	/// tests check them after Launch, so they see what was stored.
	/// </summary>
	static readonly string[] keys = { GLOBAL.PLAYER_PREFS_TWITTER_USER_ID, GLOBAL.PLAYER_PREFS_TWITTER_USER_SCREEN_NAME, GLOBAL.PLAYER_PREFS_TWITTER_USER_TOKEN, GLOBAL.PLAYER_PREFS_TWITTER_USER_TOKEN_SECRET };

	/// <summary>Twitter: TwitterAuth with its views (connect with Step2, linked, reset warning, oops) and the menu.</summary>
	static void TwitterScreen()
	{
		GameObject menu = Obj("SubMenuController");
		Sound(menu);
		Add<SubMenuController>(menu, s => { s.ButtonMenu = Button("ButtonMenu", -25f, -45f); s.FadeOutObject = Fader(); });
		GameObject connect = Obj("ViewConnect"), step2 = Obj("Step2", 0f, 0f, connect), linked = Obj("ViewAuthenticated"), warning = Obj("ViewWarning"), oops = Obj("ViewOops");
		GameObject getPin = Button("ButtonTwitterGetPIN", 0f, 20f, connect, 30f, 6f);
		Button("TwitterPINTextfield", 0f, 0f, step2, 30f, 6f);
		TextMesh pin = Label("TwitterPIN", 0f, 0f, step2);
		Button("ButtonTwitterPINOK", 0f, -10f, step2);
		TextMesh nickname = Label("TwitterNickname", 0f, 10f, linked);
		Button("ButtonResetTwitter", 0f, -10f, linked);
		Button("ButtonOK", -10f, -20f, warning); Button("ButtonCancel", 10f, -20f, warning);
		Button("ButtonOopsOK", 0f, -20f, oops);
		GameObject auth = Obj("TwitterAuth");
		Sound(auth);
		// TwitterAuth gets every view and control through its fields; the views are plain objects
		// found by name, and Step2 sits inside the connect view.
		Add<TwitterAuth>(auth, t =>
		{
			t.subMenuController = menu; t.viewConnect = connect; t.viewAuthenticated = linked; t.viewWarning = warning; t.viewOops = oops;
			t.ButtonTwitterGetPIN = getPin; t.Step2 = step2; t.TwitterNickname = nickname; t.TwitterPIN = pin;
		});
	}

	static void OpenTwitter()
	{
		Engine.AddScene("Twitter", TwitterScreen);
		Engine.Load("Twitter");
		Engine.Step();
	}

	/// <summary>Get PIN, read the PIN the authorization page printed, type it (or a wrong one) and OK.</summary>
	static void EnterPin(bool right)
	{
		OpenTwitter();
		Tap("ButtonTwitterGetPIN");
		Engine.Step(2);
		// The PIN is the last space-separated word of the latest log line containing "PIN ".
		string pin = Engine.Log.Last(l => l.Contains("PIN ")).Split(' ').Last();
		Tap("TwitterPINTextfield");
		// A wrong PIN adds 1 and wraps within seven digits, so 0001234 becomes 0001235 and 9999999
		// becomes 0000000.
		string typed = right ? pin : ((int.Parse(pin) + 1) % 10000000).ToString("D7");
		Engine.Type(typed);
		Engine.Step();
		Assert.Equal(typed, Find<TextMesh>("TwitterPIN").text);
		Tap("ButtonTwitterPINOK");
		Engine.Step(2);
	}

	[Fact]
	public void TheTypedPinLinksTheAccountAndResetForgetsIt()
	{
		EnterPin(true);
		// The authorization page is opened exactly once.
		Assert.Single(Engine.OpenedUrls);
		Assert.NotEmpty(Find<TextMesh>("TwitterNickname").text);
		Assert.Equal(PlayerPrefs.GetString(GLOBAL.PLAYER_PREFS_TWITTER_USER_SCREEN_NAME), Find<TextMesh>("TwitterNickname").text);
		Launch();
		Assert.All(keys, k => Assert.NotEmpty(PlayerPrefs.GetString(k)));
		OpenTwitter();
		Tap("ButtonResetTwitter");
		// Confirming the reset warning brings the connect view back.
		Tap("ButtonOK");
		Assert.NotNull(GameObject.Find("ButtonTwitterGetPIN"));
		Launch();
		Assert.All(keys, k => Assert.Empty(PlayerPrefs.GetString(k)));
		Assert.Empty(Engine.Errors);
	}

	[Fact]
	public void AWrongPinShowsOopsAndLinksNothing()
	{
		EnterPin(false);
		Assert.NotNull(GameObject.Find("ButtonOopsOK"));
		Assert.Null(GameObject.Find("TwitterNickname"));
		Assert.All(keys, k => Assert.Empty(PlayerPrefs.GetString(k)));
		Assert.Empty(Engine.Errors);
	}

	[Fact]
	public void TheReportsTwitterButtonPostsTheScoreTweet()
	{
		EnterPin(true);
		Launch();
		GLOBAL.POINTS = 12345;
		SaveGame.SetInt("PERK_AIMSHOT_UNLOCKED", 1);
		Engine.Load("GameOver");
		Engine.Step();
		Tap("ButtonTwitter");
		Engine.Step(2);

		string line = File.ReadAllLines(Path.Combine(data, "tweets.txt")).Single();
		// The tweet line starts with @ and the stored screen name, followed by the score in the
		// report's 12.345 format.
		Assert.StartsWith("@" + PlayerPrefs.GetString(GLOBAL.PLAYER_PREFS_TWITTER_USER_SCREEN_NAME) + ": I've achieved 12.345 points ", line);
		Assert.NotNull(GameObject.Find("LabelTwitterSuccess"));
		Assert.Null(GameObject.Find("ButtonTwitter"));
		Assert.Empty(Engine.Errors);
	}
}
