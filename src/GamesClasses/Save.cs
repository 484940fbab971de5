/*
 * Stores a class-typed object in PlayerPrefs by binary-serializing it and saving the bytes as a
 * Base64 string under the given key. GetData reverses this, so both calls must use the same key
 * and type.
 */
using System;
using System.Runtime.Serialization.Formatters.Binary;
using System.IO;
using UnityEngine;

namespace GamesClasses{
	public static class Save {
		
		public static void SaveData<T>(System.Object item, string prefsName) where T : class {
			BinaryFormatter formatter = new BinaryFormatter();
			MemoryStream memoryStream = new MemoryStream();
			formatter.Serialize(memoryStream, item as T);
			PlayerPrefs.SetString(prefsName, Convert.ToBase64String(memoryStream.GetBuffer()));
		}
		
		public static T GetData<T>(string prefsName) where T : class {
			// A missing key returns null instead of throwing, so callers can read null as "nothing
			// saved yet".
			if(!PlayerPrefs.HasKey(prefsName))
			{	
				return null;
			}
			
			string serializedData = PlayerPrefs.GetString(prefsName);
			BinaryFormatter formatter = new BinaryFormatter();
			MemoryStream memoryStream = new MemoryStream(Convert.FromBase64String(serializedData));
			return formatter.Deserialize(memoryStream) as T;
		}
		
	}
}
