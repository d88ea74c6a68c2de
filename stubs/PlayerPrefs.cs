// Stand-in for PreviewLabs' PlayerPrefs: preferences kept in memory, read on first use from a file
// in Application.persistentDataPath, and written back to it by Flush.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using UnityEngine;

namespace PreviewLabs
{
	public static class PlayerPrefs
	{
		private static Dictionary<string, string> prefs;
		private static string loadedFrom;
		
		private static string fileName
		{
			get { return Path.Combine(Application.persistentDataPath, "PlayerPrefs.txt"); }
		}
		
		// The prefs of the current folder, read again when the folder is another.
		private static Dictionary<string, string> Prefs
		{
			get
			{
				if (loadedFrom != fileName)
				{
					loadedFrom = fileName;
					prefs = new Dictionary<string, string>();
					if (File.Exists(fileName))
					{
						foreach (string line in File.ReadAllLines(fileName))
						{
							string[] pair = line.Split('\t');
							prefs[pair[0]] = pair[1];
						}
					}
				}
				return prefs;
			}
		}
		
		private static T Get<T>(string key, T defaultValue)
		{
			string value;
			if (!Prefs.TryGetValue(key, out value))
			{
				return defaultValue;
			}
			return (T)Convert.ChangeType(value, typeof(T), CultureInfo.InvariantCulture);
		}
		
		private static void Set(string key, object value)
		{
			Prefs[key] = Convert.ToString(value, CultureInfo.InvariantCulture);
		}
		
		public static float GetFloat(string key, float defaultValue = 0f)
		{
			return Get(key, defaultValue);
		}
		
		public static void SetFloat(string key, float value)
		{
			Set(key, value);
		}
		
		public static bool GetBool(string key, bool defaultValue = false)
		{
			return Get(key, defaultValue);
		}
		
		public static void SetBool(string key, bool value)
		{
			Set(key, value);
		}
		
		public static int GetInt(string key, int defaultValue = 0)
		{
			return Get(key, defaultValue);
		}
		
		public static void SetInt(string key, int value)
		{
			Set(key, value);
		}
		
		public static void Flush()
		{
			Directory.CreateDirectory(Application.persistentDataPath);
			List<string> lines = new List<string>();
			foreach (KeyValuePair<string, string> pair in Prefs)
			{
				lines.Add(pair.Key + "\t" + pair.Value);
			}
			File.WriteAllLines(fileName, lines);
		}
	}
}
