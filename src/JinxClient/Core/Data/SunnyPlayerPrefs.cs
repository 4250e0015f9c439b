using System.IO;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using UnityEngine;

namespace PreviewLabs
{
    /// <summary>The game's save: one key-value store, a JSON file in persistentDataPath.</summary>
    public static class SunnyPlayerPrefs
    {
        private static string loadedFrom;
        private static JObject save;

        private static string FilePath => Path.Combine(Application.persistentDataPath, "SunnyPlayerPrefs.json");

        private static JObject Save
        {
            get
            {
                // loadedFrom starts null, so the first access reads the file. Later accesses reuse
                // the cached object until FilePath changes.
                if (loadedFrom != FilePath)
                {
                    // A missing file gives an empty save, and no file exists until the first
                    // Flush.
                    save = File.Exists(FilePath) ? JObject.Parse(File.ReadAllText(FilePath)) : new JObject();
                    loadedFrom = FilePath;
                }
                return save;
            }
        }

        public static T Get<T>(string key, T defaultValue = default)
        {
            JToken value = Save[key];
            // Only a missing key gives defaultValue; a stored JSON null still goes to ToObject.
            return value == null ? defaultValue : value.ToObject<T>();
        }

        public static void Set(string key, object value)
        {
            Save[key] = value == null ? JValue.CreateNull() : JToken.FromObject(value);
            // Every Set rewrites the whole file.
            Flush();
        }

        public static void DeleteKey(string key)
        {
            Save.Remove(key);
            Flush();
        }

        public static void SetBool(string key, bool value, bool isSave)
        {
            Set(key, value);
        }

        public static void DeleteAll()
        {
            Save.RemoveAll();
            Flush();
        }

        public static void Flush()
        {
            File.WriteAllText(FilePath, Save.ToString(Formatting.None));
        }

        /// <summary>The whole save as one JSON object: the text sent to the cloud.</summary>
        public static string GetSerializedOutput()
        {
            return Save.ToString(Formatting.None);
        }

        /// <summary>The save held in a cloud text: an empty text is an empty save; a text that is no JSON object throws.</summary>
        public static JObject ParseSerializedInput(string text)
        {
            return string.IsNullOrEmpty(text) ? new JObject() : JObject.Parse(text);
        }

        public static void SetSerializedInput(string text)
        {
            // The text is parsed before the save is cleared, so a text that throws leaves the
            // local save as it was.
            JObject input = ParseSerializedInput(text);
            // Clearing and then merging makes this a replace: keys that are not in the cloud text
            // are dropped.
            Save.RemoveAll();
            Save.Merge(input);
            Flush();
        }

        /// <summary>Undoes the escaping of the separators in the old ' ; ' save format.</summary>
        public static string DeEscapeNonSeperators(string text, string[] separators)
        {
            foreach (string separator in separators)
            {
                // With the separator ; the text a\;b becomes a;b. Separators are undone in the
                // given order.
                text = text.Replace("\\" + separator, separator);
            }
            return text;
        }
    }
}
