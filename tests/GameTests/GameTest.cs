using System;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Each test starts as a fresh launch: an empty data folder of its own, an empty engine, the game's
/// statics as the process starts, and the host's scene builders registered.
/// </summary>
public abstract class GameTest
{
	protected readonly string data = Path.Combine(Path.GetTempPath(), "gametests", Guid.NewGuid().ToString("N"));

	static readonly (FieldInfo field, object value)[] launchStatics = typeof(GLOBAL).GetFields(BindingFlags.Static | BindingFlags.Public)
		.Concat(typeof(STATS).GetFields(BindingFlags.Static | BindingFlags.Public)).Select(f => (f, f.GetValue(null))).ToArray();

	protected GameTest() => Launch();

	/// <summary>Starts the game process again on the same data folder.</summary>
	protected void Launch()
	{
		Engine.Reset(data);
		Engine.Quiet = true;
		foreach (var (field, value) in launchStatics) field.SetValue(null, value);
		SaveGame.DeleteAll();
		Controller.coordinates.Clear();
		Controller.coordinatesBlackHole.Clear();
		MissileControl.destroyMissiles.Clear();
		Scenes.RegisterAll();
	}

	protected static T Find<T>(string name) => GameObject.Find(name).GetComponent<T>();

	/// <summary>Taps the middle of the named object.</summary>
	protected static void Tap(string name)
	{
		Vector3 p = GameObject.Find(name).transform.position;
		Engine.Click(p.x, p.y);
	}
}
