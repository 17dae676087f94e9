using UnityEngine;

using System;
using System.Collections;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Formatters.Binary;
using System.IO;
using System.Collections.Generic;

public class SaveGame : ScriptableObject {
	 
    private static SaveGame _instance;
	
	private Hashtable saveData;
	
    private SaveGame()
    {
        _instance = this;
		saveData = new Hashtable();
    }

    private static SaveGame instance
    {
		get
		{
            if (_instance == null)
			{
				new SaveGame();
			}
			
			return _instance;
		}
   }
	public static void DeleteKey(string key)
	{
		instance.saveData.Remove (key);
	}
	
	public static void SetString(string key, string value)
	{
		if( instance.saveData[key] == null)
		{
			instance.saveData.Add (key, value);
		}
		else
		{
			instance.saveData[key] = value;
		}
	}
	
	public static void DeleteAll()
	{
		instance.saveData = new Hashtable();
	}

	public static void SetInt(string key, int value)
	{		
		if( instance.saveData[key] == null)
		{
			instance.saveData.Add (key, value);
		}
		else
		{
			instance.saveData[key] = value;
		}
	}
	
	public static void SetFloat(string key, float value)
	{
		if( instance.saveData[key] == null)
		{
			instance.saveData.Add (key, value);
		}
		else
		{
			instance.saveData[key] = value;
		}
	}
	
	public static void Load()
	{
		instance.saveData = (Hashtable)LoadFromFile("default.sav");
		if(instance.saveData == null)
			instance.saveData = new Hashtable();
	}
	
	public static void Save()
	{
		SaveToFile(instance.saveData, "default.sav");
	}
	
	public static string GetString(string key, string defaultValue = "")
	{
		if(instance.saveData[key] == null)
			return defaultValue;
		
		return (string)instance.saveData[key];
	}
	
	public static int GetInt(string key, int defaultValue = 0)
	{
		if(instance.saveData[key] == null)
			return defaultValue;
		
		return (int)instance.saveData[key];
	}
	
	public static float GetFloat(string key, float defaultValue = 0)
	{
		if(instance.saveData[key] == null)
			return defaultValue;
		
		return (float)instance.saveData[key];
	}
	
	public static string GetPath()
	{
		#if UNITY_STANDALONE
		
		string dataPath = Application.persistentDataPath;
	
		#else
		
		string dataPath = Application.persistentDataPath;
	
		#endif	
		
		return dataPath;
	}
	
	public static bool Exists(string filename)
	{	
		string dataPath = GetPath();
		
		return File.Exists(dataPath +"/"+filename);
	}
	
	public static void DeleteSaveFile( string filename, bool deleteSaveData = true )
	{
		if(Exists (filename))
		{
			string dataPath = GetPath();
			File.Delete(dataPath +"/"+filename);
			
			if(deleteSaveData)
			{		
				instance.saveData = new Hashtable();
			}
		}
	}
	
	public static void SaveToFile(object data, string filename)
	{
		string dataPath = GetPath();
		
		DirectoryInfo directory = new DirectoryInfo(dataPath);
		
		if (!directory.Exists) 
		{
			Debug.Log("Creating save directory");
			directory.Create();
		}
		
	
		Debug.Log("Saving data to: "+directory.FullName +"/"+  filename);
		Stream stream = new FileStream(directory.FullName +"/"+  filename, FileMode.Create, FileAccess.Write, FileShare.None);
		
		BinaryFormatter serializer = new BinaryFormatter();
		serializer.Serialize(stream, data);
		stream.Close();		
		
	}
	
	public static object LoadFromFile(string filename)
	{
		Debug.Log("Load From file "+filename);
		BinaryFormatter bf = new BinaryFormatter();
		bf.Binder = new SaveDataBinder();
		string dataPath = GetPath();
		DirectoryInfo directory = new DirectoryInfo(dataPath);
		if(!directory.Exists)
		{
			#if UNITY_EDITOR
			Debug.LogWarning("Save directory not found.");
			#endif
			return null;
			
		}
		FileInfo []files = directory.GetFiles("*.sav");
		string file = null;
		foreach (FileInfo ff  in  files)
		{
			if(ff.Name == filename)
			{
				file = ff.FullName;
				break;
			}
		}
		
		if(file == null)
		{
			Debug.LogWarning("Save file not found.");
			return null;
		}

		using (Stream dataFile = new FileStream(file, FileMode.Open, FileAccess.Read, FileShare.None))
		if (dataFile != null)
		{
			if(dataFile.Length > 0)
			{
				object res = bf.Deserialize(dataFile);
				dataFile.Close();
				Debug.Log("Load successful!");
				return res;
			}
			else
			{
				dataFile.Close();
				Debug.LogWarning("Stream.Length = 0!");
				return null;
			}
			
		}
		return null;
	}
	
	private sealed class SaveDataBinder : SerializationBinder
	{
		public override Type BindToType(string assemblyName, string typeName)
		{
			if (typeName == typeof(Hashtable).FullName) return typeof(Hashtable);
			if (typeName == typeof(string).FullName) return typeof(string);
			if (typeName == typeof(int).FullName) return typeof(int);
			if (typeName == typeof(float).FullName) return typeof(float);
			if (typeName == typeof(object[]).FullName) return typeof(object[]);
			
			throw new SerializationException("Unexpected type in save file: " + typeName);
		}
	}
	
}
