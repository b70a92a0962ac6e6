/*
 * Converts between key/value dictionaries, as a JSON parser produces, and JSON text fragments.
 * Each Deserialize method looks up one key and converts its value, falling back to the caller's
 * default when the dictionary, key or entry is missing and logging parse failures through
 * Debug.LogException. Each Serialize method returns one "key":value pair, optionally followed by a
 * comma, or an empty string when it writes nothing, leaving braces and the final comma to the
 * caller. Numbers and booleans are written as quoted strings, the form the Deserialize methods
 * parse back.
 */
using UnityEngine;
using System.Collections.Generic;
using System;
using ElvaLia;

namespace ElvaLia
{
    public class JsonUtils
    {
        #region "Deserialization"

        /// <summary>
        /// If the key exists but its value is null or not a string, the result is null rather than
        /// defaultValue.
        /// </summary>
        public static string DeserializeStringParam(string key, Dictionary<string, object> dict, string defaultValue="")
        {
            string result = defaultValue;
            if (dict != null && !string.IsNullOrEmpty(key) && dict.ContainsKey(key))
            {
                result = dict[key] as string;
                
            }

            return result;
        }

        /// <summary>
        /// Expects the value as a string; a non-string value turns into null and makes int.Parse
        /// throw, as do text like 4.2 and numbers outside the int range, and each of these logs and
        /// returns defaultValue. Example: "42" gives 42.
        /// </summary>
        public static int DeserializeIntParam(string key, Dictionary<string, object> dict, int defaultValue = 0)
        {
            int result = defaultValue;
            if (dict != null && !string.IsNullOrEmpty(key) && dict.ContainsKey(key))
            {
                try
                {
                    result = int.Parse(dict[key] as string);
                }
                catch(Exception e)
                {
                    Debug.LogException(e);
                    result = defaultValue;
                }
            }

            return result;
        }

        /// <summary>
        /// float.Parse uses the current culture, so text written by SerializeFloatParam parses back
        /// only with the same culture's decimal separator.
        /// </summary>
        public static float DeserializeFloatParam(string key, Dictionary<string, object> dict, float defaultValue = 0f)
        {
            float result = defaultValue;
            if (dict != null && !string.IsNullOrEmpty(key) && dict.ContainsKey(key))
            {
                try
                {
                    result = float.Parse(dict[key] as string);
                }
                catch(Exception e)
                {
                    Debug.LogException(e);
                    result = defaultValue;
                }
                
            }

            return result;
        }

        /// <summary>
        /// bool.Parse ignores case, so the True and False text that SerializeBoolParam writes
        /// parses back; any other text logs and returns defaultValue.
        /// </summary>
        public static bool DeserializeBoolParam(string key, Dictionary<string, object> dict, bool defaultValue = false)
        {
            bool result = defaultValue;
            if (dict != null && !string.IsNullOrEmpty(key) && dict.ContainsKey(key))
            {
                try
                {
                    result = bool.Parse( dict[key] as string);
                }
                catch(Exception e)
                {
                    Debug.LogException(e);
                    result = defaultValue;
                }
                
            }

            return result;
        }

        /// <summary>
        /// Appends into defaultValue when one is given, so the caller's list is modified, not
        /// copied. The entry must be a List&lt;object&gt; or the loop throws; each item is handed
        /// to the deserializer instance as a dictionary, and null results are left out.
        /// </summary>
        public static List<T> DeserializeListParam<T>(string key, Dictionary<string, object> dict, T deserializer, List<T> defaultValue = null)
            where T : ISerializableObject<T>, new()
        {
            List<T> result = defaultValue;
            if (dict != null && !string.IsNullOrEmpty(key) && dict.ContainsKey(key))
            {
                List<object> listToDeserialize = dict[key] as List<object>;
                if (result == null)
                {
                    result = new List<T>();
                }
                foreach (object element in listToDeserialize)
                {
                    T obj = deserializer.Deserialize(element as Dictionary<string, object>);
                    if (obj != null)
                    {
                        result.Add(obj);
                    }
                }
            }

            return result;
        }


        /// <summary>
        /// Non-string items are skipped, so the result can be shorter than the source list.
        /// </summary>
        public static List<string> DeserializeStringListParam(string key, Dictionary<string, object> dict,  List<string> defaultValue = null)
        {
            List<string> result = defaultValue;
            if (dict != null && !string.IsNullOrEmpty(key) && dict.ContainsKey(key))
            {
                List<object> listToDeserialize = dict[key] as List<object>;
                if (result == null)
                {
                    result = new List<string>();
                }
                foreach (object element in listToDeserialize)
                {
                    string currentElement = element as string;
                    if(currentElement!=null)
                    {
                        result.Add(currentElement);
                    }
                    
                }
            }

            return result;
        }

        /// <summary>
        /// Items that fail to parse are logged and stored as false, keeping the result as long as
        /// the source. Example: ["true", "x"] gives [true, false].
        /// </summary>
        public static List<bool> DeserializeBoolListParam(string key, Dictionary<string, object> dict,  List<bool> defaultValue = null)
        {
            List<bool> result = defaultValue;
            if (dict != null && !string.IsNullOrEmpty(key) && dict.ContainsKey(key))
            {
                List<object> listToDeserialize = dict[key] as List<object>;
                if (result == null)
                {
                    result = new List<bool>();
                }
                foreach (object element in listToDeserialize)
                {
                    bool bResult = false;
                    try
                    {
                        bResult = bool.Parse(element as string);
                    }
                    catch(Exception e)
                    {
                        Debug.LogException(e);
                    }
                    result.Add(bResult);

                }
            }

            return result;
        }

        /// <summary>
        /// Unlike the bool and float lists, items that fail to parse are logged and dropped, so
        /// positions can shift. Example: ["1", "x", "3"] gives [1, 3].
        /// </summary>
        public static List<int> DeserializeIntListParam(string key, Dictionary<string, object> dict,  List<int> defaultValue = null)
        {
            List<int> result = defaultValue;
            if (dict != null && !string.IsNullOrEmpty(key) && dict.ContainsKey(key))
            {
                List<object> listToDeserialize = dict[key] as List<object>;
                if (result == null)
                {
                    result = new List<int>();
                }
                foreach (object element in listToDeserialize)
                {
                    int iResult = 0;
                    try
                    {
                        iResult = int.Parse(element as string);
                        result.Add(iResult);
                    }
                    catch (Exception e)
                    {
                        Debug.LogException(e);
                        
                    }
                   
                }
            }

            return result;
        }

        /// <summary>
        /// Failed items are logged and stored as 0, keeping positions aligned with the source.
        /// </summary>
        public static List<float> DeserializeFloatListParam(string key, Dictionary<string, object> dict,  List<float> defaultValue = null)
        {
            List<float> result = defaultValue;
            if (dict != null && !string.IsNullOrEmpty(key) && dict.ContainsKey(key))
            {
                List<object> listToDeserialize = dict[key] as List<object>;
                if (result == null)
                {
                    result = new List<float>();
                }
                foreach (object element in listToDeserialize)
                {
                    float fResult = 0;
                    try
                    {
                        fResult = float.Parse(element as string);
                    }
                    catch(Exception e)
                    {
                        Debug.LogException(e);
                    }
                    result.Add(fResult);
                  
                }
            }

            return result;
        }

        /// <summary>
        /// A fresh T does the deserializing when no serializer is passed. The entry must be a
        /// nested dictionary; when the key is absent, defaultValue is returned untouched.
        /// </summary>
        public static T DeserializeSerializableParam<T>(string key, Dictionary<string, object> dict, T serializer, T defaultValue= default(T))
            where T : ISerializableObject<T>, new()
        {
            T result = defaultValue;

            if (serializer == null)
            {
                serializer = new T();
            }

            
            if(dict!=null && !string.IsNullOrEmpty(key) && dict.ContainsKey(key))
            {
                result = serializer.Deserialize(dict[key] as Dictionary<string, object>);
            }
            return result;
        }

        #endregion
        #region "Serialization"

        /// <summary>
        /// Escapes backslashes and double quotes so a string value stays valid JSON.
        /// </summary>
        private static string EscapeString(string value)
        {
            // Backslashes are doubled before quotes are escaped, so the backslashes added for
            // quotes are not doubled again. The value must be non-null.
            return value.Replace("\\", "\\\\").Replace("\"", "\\\"");
        }

        /// <summary>
        /// Null or empty values write nothing, so the key is omitted and reading it back yields the
        /// default. Example: key name and value Bob give "name":"Bob", including the trailing
        /// comma.
        /// </summary>
        public static string SerializeStringParam(string key, string value, bool addCommaSeparator = true)
        {
            string result = string.Empty;
            if (!string.IsNullOrEmpty(key) && !string.IsNullOrEmpty(value))
            {
                result = "\"" + key + "\":\"" + EscapeString(value) + "\"";
            }
            if (!string.IsNullOrEmpty(result) && addCommaSeparator)
            {
                result += ",";
            }
            return result;
        }

        /// <summary>
        /// The number is quoted, so key hp with value 5 gives "hp":"5", which DeserializeIntParam
        /// reads back.
        /// </summary>
        public static string SerializeIntParam(string key, int value, bool addCommaSeparator = true)
        {
            string result = string.Empty;
            if (!string.IsNullOrEmpty(key))
            {
                result = "\"" + key + "\":\"" + value + "\"";
            }
            if (!string.IsNullOrEmpty(result) && addCommaSeparator)
            {
                result += ",";
            }
            return result;
        }

        /// <summary>
        /// The float's ToString uses the current culture, so under some cultures the quoted text
        /// holds a comma as decimal separator.
        /// </summary>
        public static string SerializeFloatParam(string key, float value, bool addCommaSeparator = true)
        {
            string result = string.Empty;
            if (!string.IsNullOrEmpty(key))
            {
                result = "\"" + key + "\":\"" + value + "\"";
            }
            if (!string.IsNullOrEmpty(result) && addCommaSeparator)
            {
                result += ",";
            }
            return result;
        }

        /// <summary>
        /// Writes the quoted True or False text that bool.ToString produces.
        /// </summary>
        public static string SerializeBoolParam(string key, bool value, bool addCommaSeparator = true)
        {
            string result = string.Empty;
            if (!string.IsNullOrEmpty(key))
            {
                result = "\"" + key + "\":\"" + value + "\"";
            }
            if (!string.IsNullOrEmpty(result) && addCommaSeparator)
            {
                result += ",";
            }
            return result;
        }



        /// <summary>
        /// The nested object's own Serialize output is inserted unquoted, so it must already be
        /// valid JSON.
        /// </summary>
        public static string SerializeSerializableParam<T>(string key, T value, bool addCommaSeparator = true) where T : ISerializableObject<T>
        {
            string result = string.Empty;
            if (!string.IsNullOrEmpty(key) && value!=null)
            {
                result = "\"" + key + "\":" + value.Serialize();
            }
            if (!string.IsNullOrEmpty(result) && addCommaSeparator)
            {
                result += ",";
            }
            return result;
        }

        /// <summary>
        /// The first element is serialized without a null check and must be non-null; later null
        /// elements are skipped. An empty list writes nothing rather than [].
        /// </summary>
        public static string SerializeListParam<T>(string key, List<T> valuesList, bool addCommaSeparator = true) where T : ISerializableObject<T>
        {
            string result = string.Empty;
            if (!string.IsNullOrEmpty(key) && valuesList != null && valuesList.Count>0)
            {
                result = "\"" + key + "\":[";
                result += valuesList[0].Serialize();
                for (int i = 1, len = valuesList.Count; i < len; ++i)
                {
                    T obj = valuesList[i];
                    if (obj != null)
                    {
                        result += "," + obj.Serialize();
                    }
                }
                result += "]";
            }
            if (!string.IsNullOrEmpty(result) && addCommaSeparator)
            {
                result += ",";
            }
            return result;
        }

        /// <summary>
        /// The first element is written even when empty and must not be null, while later null or
        /// empty strings are skipped. Example: ["", "x", ""] gives "key":["","x"].
        /// </summary>
        public static string SerializeStringListParam(string key, List<string> valuesList, bool addCommaSeparator = true)
        {
            string result = string.Empty;
            if (!string.IsNullOrEmpty(key) && valuesList != null && valuesList.Count>0)
            {

                result = "\"" + key + "\":[";

                result += "\"" + EscapeString(valuesList[0].ToString()) + "\"";
                for (int i = 1, len = valuesList.Count; i < len; ++i)
                {
                    string str = valuesList[i] ;
                    if (!string.IsNullOrEmpty(str))
                    {
                        result += ",\"" + EscapeString(str) + "\"";
                    }
                }
                result += "]";
            }
            if (!string.IsNullOrEmpty(result) && addCommaSeparator)
            {
                result += ",";
            }
            return result;
        }

        /// <summary>
        /// Each value is quoted, so [true, false] gives "key":["True","False"].
        /// </summary>
        public static string SerializeBoolListParam(string key, List<bool> valuesList, bool addCommaSeparator = true)
        {
            string result = string.Empty;
            if (!string.IsNullOrEmpty(key) && valuesList != null && valuesList.Count>0)
            {

                result = "\"" + key + "\":[";
                bool firstValue = valuesList[0];
                result += "\"" + firstValue.ToString() + "\"";
                for (int i = 1, len = valuesList.Count; i < len; ++i)
                {
                    bool value = valuesList[i];
                    result += ",\"" + value.ToString() + "\"";
                }
                result += "]";
            }
            if (!string.IsNullOrEmpty(result) && addCommaSeparator)
            {
                result += ",";
            }
            return result;
        }

        /// <summary>
        /// Quoted like the single int field: [1, 2] gives "key":["1","2"].
        /// </summary>
        public static string SerializeIntListParam(string key, List<int> valuesList, bool addCommaSeparator = true)
        {
            string result = string.Empty;
            if (!string.IsNullOrEmpty(key) && valuesList != null && valuesList.Count>0)
            {

                result = "\"" + key + "\":[";
                int firstValue = valuesList[0];
                result += "\"" + firstValue.ToString() + "\"";
                for (int i = 1, len = valuesList.Count; i < len; ++i)
                {
                    int value = valuesList[i];
                    result += ",\"" + value + "\"";
                }
                result += "]";
            }
            if (!string.IsNullOrEmpty(result) && addCommaSeparator)
            {
                result += ",";
            }
            return result;
        }

        /// <summary>
        /// Elements are written as quoted strings, like the single float field.
        /// </summary>
        public static string SerializeFloatListParam(string key, List<float> valuesList, bool addCommaSeparator = true)
        {
            string result = string.Empty;
            if (!string.IsNullOrEmpty(key) && valuesList != null && valuesList.Count>0)
            {

                result = "\"" + key + "\":[";
                
                result += "\"" + valuesList[0].ToString() + "\"";
                for (int i = 1,len = valuesList.Count; i < len; ++i)
                {
                    float value = valuesList[i];
                    result += ",\"" + value.ToString() + "\"";
                }
                result += "]";
            }
            if (!string.IsNullOrEmpty(result) && addCommaSeparator)
            {
                result += ",";
            }
            return result;
        }

        #endregion
    }
}
