/*
 * Lazily created singleton that stores values through ES2. Each value is first turned into
 * BinaryFormatter bytes by ObjectToByteArray and read back with ByteArrayToObject. Room-scoped
 * overloads derive the key from a room ID and a property name. TryToLocateAndroidSaveGame copies
 * an existing save file into the persistent data path when none is there yet.
 */
using System;
using System.IO;
using UnityEngine;
using VellaDor.Utils;

namespace VellaDor.Zombie
{
    public class SaveGame : ISaveGame
    {
        private static SaveGame _instance;
        public void Save<T>(T data, string identifier)
        {
            ES2.Save(data.ObjectToByteArray(), identifier);
        }

        public bool Exists(string identifier)
        {
            return ES2.Exists(identifier);
        }

        public T Load<T>(string identifier)
        {
            if (ES2.Exists(identifier))
                return ES2.LoadArray<byte>(identifier).ByteArrayToObject<T>();

            // A missing key yields default(T): null for reference types, and false or 0 for bool
            // and numeric types.
            return default(T);
        }

        public T Load<T>(int roomID, string property)
        {
            // The key is a plain concatenation with no separator, e.g. room 3 and property "Level"
            // give "data.alley?tag=ROOM_3Level".
            return Load<T>("data.alley?tag=ROOM_" + roomID + property);
        }

        public void Save<T>(T data, int roomID, string property)
        {
            Save<T>(data, "data.alley?tag=ROOM_" + roomID + property);
        }

        public static SaveGame Instance
        {
            get
            {
                if (_instance == null)
                {
                    _instance = new SaveGame();
                }
                return _instance;
            }
        }

        public void TryToLocateAndroidSaveGame()
        {
            string defaultPersistentPath = Application.persistentDataPath + "/data.alley";
            // Runs only when the persistent file is absent, so File.Copy never has to overwrite.
            // The internal path is tried before the external one, and a source equal to the
            // destination is skipped.
            if (!File.Exists(defaultPersistentPath))
            {
                try
                {
                    string otherInternalPath = AndroidFilePaths.GetInternalSavePath() + "/data.alley";
                    string externalPath = AndroidFilePaths.GetExternalSavePath() + "/data.alley";

                    if (File.Exists(otherInternalPath) && otherInternalPath != defaultPersistentPath)
                    {
                        File.Copy(otherInternalPath, defaultPersistentPath);
                        Debug.Log("Copied save file from internal to persistent path: " + otherInternalPath + " -> " + defaultPersistentPath);
                    }
                    else if (File.Exists(externalPath) && externalPath != defaultPersistentPath)
                    {
                        File.Copy(externalPath, defaultPersistentPath);
                        Debug.Log("Copied save file from external to persistent path: " + externalPath + " -> " + defaultPersistentPath);
                    }
                }
                catch (Exception e)
                {
                    // Any failure, the path lookups included, is logged and swallowed, and the
                    // persistent path is left as it was.
                    Debug.Log("Error locating save game: " + e.Message);
                }
            }
        }

        [PostConstruct]
        public void Init()
        {

        }

		public void Settings()
		{
		}
	}
}
