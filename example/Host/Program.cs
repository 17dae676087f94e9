using System;
using System.Linq;
using UnityEngine;

// The start: plays the game from its first scene with scripted mouse and keyboard input, as a player
// would: LoadingStart, Welcome (first launch: edit the name), MainMenu, Tutorial (before any finished
// game) or ItemMenu, one round of aiming and throwing until an enemy reaches the finish, the report.
string playerName = args.Length > 0 ? string.Join(" ", args) : "Discus Thrower";

void Tap(string name)
{
	Vector3 p = GameObject.Find(name).transform.position;
	Engine.Click(p.x, p.y);
	Engine.Run(0.3f);
}

Scenes.RegisterAll();
Engine.Load("LoadingStart");
Engine.Step(2);
if (Application.loadedLevelName == "Welcome")
{
	Tap("ButtonEditPlayerName");
	Engine.Type(playerName);
	Engine.Step();
	Console.WriteLine("Player name: " + GameObject.Find("PlayerName").GetComponent<TextMesh>().text);
	Tap("ButtonMenu");
	Engine.Run(1f);
}
Tap("ButtonPlay");
Engine.Run(1f);
if (Application.loadedLevelName == "Tutorial")
{
	for (int page = 1; page < 6; page++) Tap("ButtonRight");
	Engine.Run(0.5f);
	Tap("ButtonStart");
}
else
{
	Tap("ButtonStart");
}
Engine.Run(1f);

// The round: aim at the lowest enemy and throw a fully held disk, until an enemy reaches the finish.
string[] enemies = { "Enemy_StopStart(Clone)", "Enemy_Standard(Clone)", "Enemy_Rabbid(Clone)", "Enemy_LittleFriend(Clone)" };
for (int throws = 0; Application.loadedLevelName == "Game" && throws < 2000; throws++)
{
	GameObject target = enemies.Select(GameObject.Find).Where(g => g != null).OrderBy(g => g.transform.position.y).FirstOrDefault();
	if (target != null)
	{
		Engine.MouseMove(target.transform.position.x, target.transform.position.y);
		Engine.MouseDown();
		Engine.Step(8);
		Engine.MouseUp();
	}
	Engine.Run(0.5f);
}
Engine.Step(2);
if (Time.timeScale == 0f) Tap("ButtonOK");
Engine.Run(0.5f);
Engine.Quit();

Console.WriteLine("Report: score " + GameObject.Find("LabelHighscore").GetComponent<TextMesh>().text
	+ ", time " + GameObject.Find("LabelTime").GetComponent<TextMesh>().text
	+ ", kills " + GameObject.Find("LabelEnemyKill").GetComponent<TextMesh>().text);
SaveGame.Load();
Console.WriteLine("Saved: high score " + SaveGame.GetInt("HIGHSCORE") + ", games played " + SaveGame.GetInt("GAMESPLAYED"));
Console.WriteLine("Data folder: " + Application.persistentDataPath);
