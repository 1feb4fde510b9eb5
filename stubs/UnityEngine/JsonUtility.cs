// Stand-in for the Unity engine's JSON serializer (UnityEngine.JsonUtility): FromJsonOverwrite only, parsed by System.Text.Json.
using System;
using System.Reflection;
using System.Text.Json;

namespace UnityEngine
{
    public static class JsonUtility
    {
        /// <summary>Sets the object's public and [SerializeField] fields from the JSON object's values of the same name; fields it does not name keep their values.</summary>
        public static void FromJsonOverwrite(string json, object objectToOverwrite)
        {
            using (JsonDocument doc = JsonDocument.Parse(json))
            {
                for (Type t = objectToOverwrite.GetType(); t != null; t = t.BaseType)
                {
                    foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    {
                        if ((f.IsPublic || f.IsDefined(typeof(SerializeField))) && doc.RootElement.TryGetProperty(f.Name, out JsonElement value))
                        {
                            f.SetValue(objectToOverwrite, value.Deserialize(f.FieldType));
                        }
                    }
                }
            }
        }
    }
}
