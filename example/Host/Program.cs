using System;
using UnityEngine;

// Plays the game from its first scene with scripted input, as a player would.
Scenes.RegisterAll();
Engine.Load("LoadingStart");
Engine.Run(1f);
Engine.Quit();
Console.WriteLine("Data folder: " + Application.persistentDataPath);
