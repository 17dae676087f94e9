/*
 * Runs a local high-score server inside the test process and checks the game against it. THEList
 * pages the server's scores, marks the player's row and empties when a load fails. GameOver
 * uploads the round's score, and a request with a wrong hash is refused. HighscoreStandIn starts
 * and stops the server on one free loopback port and talks to it directly. The game's own requests
 * reach that port through http_proxy, which a module initializer sets before any test runs.
 */
using System;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Net.Sockets;
using System.Runtime.CompilerServices;
using System.Security.Cryptography;
using System.Text;
using System.Xml.Linq;
using Microsoft.AspNetCore.Builder;
using UnityEngine;
using Xunit;
using static Scenes;

/// <summary>
/// The high-score stand-in in the test process, on a free loopback port. http_proxy points at that
/// port before any WWW exists (HttpClient reads it once), so the game's fixed addresses reach it.
/// </summary>
static class HighscoreStandIn
{
	const string Secret = "LEADERBOARD_SECRET_PLACEHOLDER";
	/// <summary>
	/// The port is picked once, when the class is first touched, and Restart reuses it. This keeps
	/// the proxy address set at module load pointing at the live server.
	/// </summary>
	static readonly int port = FreePort();
	/// <summary>
	/// With UseProxy off, the tests' own requests go straight to the port instead of through
	/// http_proxy.
	/// </summary>
	static readonly HttpClient http = new HttpClient(new HttpClientHandler { UseProxy = false });
	static WebApplication app;

	[ModuleInitializer]
	internal static void PointTheProxy() => Environment.SetEnvironmentVariable("http_proxy", "http://127.0.0.1:" + port);

	static int FreePort()
	{
		// Port 0 lets the system pick a free port. The listener is stopped at once so the server
		// can bind that port.
		var l = new TcpListener(IPAddress.Loopback, 0);
		l.Start();
		try { return ((IPEndPoint)l.LocalEndpoint).Port; } finally { l.Stop(); }
	}

	/// <summary>A fresh, empty stand-in.</summary>
	public static void Restart() { Stop(); app = HighscoreServer.Start(port, Secret); }

	public static void Stop()
	{
		if (app == null) return;
		// Each step is waited on so the port is released before Restart binds it again. After
		// Stop, the game's requests fail, and the list test relies on that.
		app.StopAsync().Wait();
		app.DisposeAsync().AsTask().Wait();
		app = null;
	}

	static string Get(string query) => "http://127.0.0.1:" + port + "/highscores/" + query;

	/// <summary>add.php with the correct hash unless one is given.</summary>
	public static HttpStatusCode Add(string name, string id, int score, string hash = null)
	{
		// The hash is the lowercase hex MD5 of name, score, id and the secret, joined in that
		// order. Passing a hash skips this step, so a wrong hash can be sent on purpose.
		hash ??= Convert.ToHexString(MD5.HashData(Encoding.UTF8.GetBytes(name + score + id + Secret))).ToLowerInvariant();
		// Only the name is escaped. The status code is returned so that a refusal can be checked.
		return http.GetAsync(Get("add.php?name=" + Uri.EscapeDataString(name) + "&id=" + id + "&score=" + score + "&hash=" + hash)).Result.StatusCode;
	}

	public static XElement Page(string id, int page) => XElement.Parse(http.GetStringAsync(Get("xml.php?id=" + id + "&page=" + page)).Result);
}

public class HighscoreTests : GameTest
{
	/// <summary>THEList: THEListInterface with its table, the four row prefabs, paging, buttons and the "my" labels.</summary>
	static void TheList()
	{
		GameObject Row(string name) { GameObject p = Engine.Prefab(name); p.AddComponent<TextMesh>(); return p; }
		GameObject list = Obj("THEListInterface");
		Sound(list);
		Add<THEListInterface>(list, t =>
		{
			t.HighscoreTable = Obj("HighscoreTable");
			t.objTextElementLeft = Row("Left"); t.objTextElementRight = Row("Right");
			t.objTextElementLeftOrange = Row("LeftOrange"); t.objTextElementRightOrange = Row("RightOrange");
			t.Paging = Label("Paging", 0f, -40f); t.LoadingText = Label("LoadingText", 0f, 40f);
			t.ButtonMenu = Button("ButtonMenu", -30f, -45f); t.ButtonLeft = Button("ButtonLeft", -10f, -45f);
			t.ButtonRight = Button("ButtonRight", 10f, -45f); t.ButtonPersonal = Button("ButtonPersonal", 30f, -45f);
			t.objMyRank = Label("MyRank", -32f, -36f); t.objMyName = Label("MyName", -24f, -36f); t.objMyScore = Label("MyScore", 32f, -36f);
			t.FadeOutObject = Fader();
		});
	}

	static TextMesh[] Rows() => GameObject.Find("HighscoreTable").GetComponentsInChildren<TextMesh>();

	static void AssertPage(string paging, int rows, bool mine)
	{
		Assert.Equal(paging, Find<TextMesh>("Paging").text);
		// The check counts three TextMeshes per row (rank, name and score), so 15 rows mean 45.
		Assert.Equal(rows * 3, Rows().Length);
		// The orange rows mark the player. On a page that holds them they read exactly "3.", "Me"
		// and "17500"; on other pages there are none.
		Assert.Equal(mine ? new[] { "3.", "Me", "17500" } : new string[0], Rows().Where(t => t.name.Contains("Orange")).Select(t => t.text));
		Assert.Equal("", Find<TextMesh>("LoadingText").text);
	}

	static void TapAndLoad(string button)
	{
		Tap(button);
		Engine.Run(0.3f);
	}

	[Fact]
	public void TheListPagesTheServersScoresMarksThePlayersRowAndEmptiesOnAFailedLoad()
	{
		HighscoreStandIn.Restart();
		// Nineteen scores of 1000 to 19000 plus the player's 17500 make 20 entries. That gives 15
		// rows on page 1 and 5 on page 2, with the player third behind P19 and P18.
		for (int i = 1; i <= 19; i++) HighscoreStandIn.Add("P" + i, "other" + i, 1000 * i);
		HighscoreStandIn.Add("Me", SystemInfo.deviceUniqueIdentifier, 17500);
		PlayerPrefs.SetString("PlayerName", "Me");
		Engine.AddScene("THEList", TheList);
		Engine.Load("THEList");
		Engine.MouseMove(30f, -45f); Engine.MouseUp(); // Personal, tapped as the list opens, loads page 1 again
		Engine.Run(0.3f);

		AssertPage("1 / 2", 15, true);
		Assert.Equal(new[] { "1.", "P19", "19000" }, Rows().Take(3).Select(t => t.text));
		Assert.Equal(new[] { "3.", "Me", "17500" }, new[] { "MyRank", "MyName", "MyScore" }.Select(n => Find<TextMesh>(n).text));
		// Left on the first page keeps the list on page 1.
		TapAndLoad("ButtonLeft");
		AssertPage("1 / 2", 15, true);
		TapAndLoad("ButtonRight");
		AssertPage("2 / 2", 5, false);
		// The last row of page 2 is the twentieth entry, the lowest score.
		Assert.Equal(new[] { "20.", "P1", "1000" }, Rows().TakeLast(3).Select(t => t.text));
		TapAndLoad("ButtonPersonal");
		AssertPage("1 / 2", 15, true);

		HighscoreStandIn.Stop();
		// With the server stopped, loading the next page fails. The table is emptied, the loading
		// text is cleared and no error is logged.
		TapAndLoad("ButtonRight");
		Assert.Empty(Rows());
		Assert.Equal("", Find<TextMesh>("LoadingText").text);
		Assert.Empty(Engine.Errors);
	}

	[Fact]
	public void TheReportUploadsTheRoundsScoreForTheServerToRankAndAWrongHashIsRefused()
	{
		HighscoreStandIn.Restart();
		HighscoreStandIn.Add("Top", "other", 20000);
		PlayerPrefs.SetString("PlayerName", "Ann Lee");
		GLOBAL.POINTS = 12345;
		Engine.Load("GameOver");
		Engine.Step(2);

		// The player's id returns a page whose settings carry the player's rank and score. The
		// second score row is the player, below Top's 20000.
		XElement list = HighscoreStandIn.Page(SystemInfo.deviceUniqueIdentifier, 1);
		XElement settings = list.Element("settings"), mine = list.Elements("score").ElementAt(1);
		Assert.Equal(("2", "12345", "1", "1"), ((string)settings.Attribute("rank"), (string)settings.Attribute("score"), (string)settings.Attribute("maxpages"), (string)settings.Attribute("pagerank")));
		Assert.Equal(("2", "Ann Lee", "12345"), ((string)mine.Attribute("rank"), (string)mine.Attribute("name"), (string)mine.Attribute("score")));
		// A hash of 32 zeros gets 403. The next line reads the page through another id and finds
		// the stored 12345 unchanged.
		Assert.Equal(HttpStatusCode.Forbidden, HighscoreStandIn.Add("Ann Lee", SystemInfo.deviceUniqueIdentifier, 99999, new string('0', 32)));
		Assert.Equal("12345", (string)HighscoreStandIn.Page("x", 1).Elements("score").ElementAt(1).Attribute("score"));
		Assert.Empty(Engine.Errors);
	}
}
