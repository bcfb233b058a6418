/*
 * Static helpers in the System.Collections.Generic namespace. Two methods generate 32-character
 * hex-digit IDs. The rest are extension methods that read typed values out of a Dictionary<string,
 * object>, in three groups: nullable getters that return null for a missing key, GetOrDefault
 * overloads that return the given default, and throwing getters that require the key. Present
 * values go through Convert or a cast, so a value of the wrong type still throws.
 */
using System;
using System.Security.Cryptography;
using System.Text;
using System.Text.RegularExpressions;
using CodeStage.AntiCheat.ObscuredTypes;
using UnityEngine;

namespace System.Collections.Generic
{
    public static class LTUtil
    {
        /// <summary>
        /// Number of characters GeneratePsuedoGuid emits.
        /// </summary>
        private static readonly int ANON_PASSWORD_SIZE;

        /// <summary>
        /// The sixteen lowercase hex digits, indexed by a nibble or by a byte modulo 16.
        /// </summary>
        private static readonly char[] ANON_PASSWORD_CHARS;

        static LTUtil()
        {
            ANON_PASSWORD_SIZE = 32;
            char[] array = new char[16];
            array[0] = '0';
            array[1] = '1';
            array[2] = '2';
            array[3] = '3';
            array[4] = '4';
            array[5] = '5';
            array[6] = '6';
            array[7] = '7';
            array[8] = '8';
            array[9] = '9';
            array[10] = 'a';
            array[11] = 'b';
            array[12] = 'c';
            array[13] = 'd';
            array[14] = 'e';
            array[15] = 'f';
            ANON_PASSWORD_CHARS = array;
        }

        /// <summary>
        /// Hashes the device identifier joined with the current tick count using MD5, so calls at
        /// different ticks give different IDs. The 16 digest bytes become 32 characters.
        /// </summary>
        public static string GenerateDeviceAndTimeHashGuid()
        {
            string s = SystemInfo.deviceUniqueIdentifier + DateTime.Now.Ticks;
            byte[] hash = new MD5CryptoServiceProvider().ComputeHash(Encoding.UTF8.GetBytes(s));
            StringBuilder stringBuilder = new StringBuilder(hash.Length * 2);
            foreach (byte b in hash)
            {
                // Each byte writes its low nibble before its high one, so byte 0x3A yields "a3"
                // rather than "3a".
                int high = b >> 4;
                int low = b & 0xF;
                stringBuilder.Append(ANON_PASSWORD_CHARS[low]);
                stringBuilder.Append(ANON_PASSWORD_CHARS[high]);
            }
            return stringBuilder.ToString();
        }

        /// <summary>
        /// Draws 32 bytes from the cryptographic generator and maps each to one hex digit by modulo
        /// 16. Since 256 is a multiple of 16, every digit is equally likely. Byte 200 gives 200 %
        /// 16 = 8, so the character is '8'.
        /// </summary>
        public static string GeneratePsuedoGuid()
        {
            StringBuilder stringBuilder = new StringBuilder();
            byte[] randomBytes = new byte[ANON_PASSWORD_SIZE];
            new RNGCryptoServiceProvider().GetBytes(randomBytes);
            for (int i = 0; i < ANON_PASSWORD_SIZE; i++)
            {
                stringBuilder.Append(ANON_PASSWORD_CHARS[randomBytes[i] % ANON_PASSWORD_CHARS.Length]);
            }
            return stringBuilder.ToString();
        }

        /// <summary>
        /// Returns null for a missing key or a null value, and returns the stored dictionary itself
        /// when it is one. An empty List&lt;object&gt; is accepted as an empty dictionary,
        /// mirroring GetList, which accepts an empty dictionary as an empty list. Anything else
        /// throws InvalidCastException naming the actual type.
        /// </summary>
        public static Dictionary<string, object> GetDictionary(this Dictionary<string, object> dict, string key)
        {
            object value;
            if (!dict.TryGetValue(key, out value))
            {
                return null;
            }
            if (value == null)
            {
                return null;
            }
            if (value is Dictionary<string, object>)
            {
                return value as Dictionary<string, object>;
            }
            if (value is List<object> && ((List<object>)value).Count == 0)
            {
                return new Dictionary<string, object>();
            }
            throw new InvalidCastException("GetDictionary(\"" + key + "\") -- Type is actually: " + value.GetType().Name);
        }

        /// <summary>
        /// Shorthand for GetList&lt;Dictionary&lt;string, object&gt;&gt;.
        /// </summary>
        public static List<Dictionary<string, object>> GetList(this Dictionary<string, object> dict, string key)
        {
            return GetList<Dictionary<string, object>>(dict, key);
        }

        public static List<T> GetList<T>(this Dictionary<string, object> dict, string key)
        {
            object value;
            if (!dict.TryGetValue(key, out value))
            {
                return null;
            }
            if (value == null)
            {
                return null;
            }
            // A list that is already a List<T> is returned as is, so changes to it show in the
            // dictionary. A List<object> is copied into a new List<T>, casting each element, and
            // an element that cannot be cast throws InvalidCastException.
            if (value is List<T>)
            {
                return (List<T>)value;
            }
            if (value is List<object>)
            {
                List<object> list = (List<object>)value;
                List<T> typed = new List<T>(list.Count);
                foreach (object item in list)
                {
                    typed.Add((T)item);
                }
                return typed;
            }
            if (value is Dictionary<string, object> && ((Dictionary<string, object>)value).Count == 0)
            {
                return new List<T>();
            }
            throw new InvalidCastException("GetList(\"" + key + "\") -- Type is actually: " + value.GetType().Name);
        }

        /// <summary>
        /// A missing key gives null. A key present with a null value goes through Convert instead
        /// and gives false; likewise the numeric nullable getters below give 0.
        /// </summary>
        public static bool? GetNullableBoolean(this Dictionary<string, object> dict, string key)
        {
            object value;
            if (!dict.TryGetValue(key, out value))
            {
                return null;
            }
            return (bool?)Convert.ToBoolean(value);
        }

        public static double? GetNullableDouble(this Dictionary<string, object> dict, string key)
        {
            object value;
            if (!dict.TryGetValue(key, out value))
            {
                return null;
            }
            return (double?)Convert.ToDouble(value);
        }

        public static int? GetNullableInt32(this Dictionary<string, object> dict, string key)
        {
            object value;
            if (!dict.TryGetValue(key, out value))
            {
                return null;
            }
            return (int?)Convert.ToInt32(value);
        }

        public static long? GetNullableInt64(this Dictionary<string, object> dict, string key)
        {
            object value;
            if (!dict.TryGetValue(key, out value))
            {
                return null;
            }
            return (long?)Convert.ToInt64(value);
        }

        public static float? GetNullableSingle(this Dictionary<string, object> dict, string key)
        {
            object value;
            if (!dict.TryGetValue(key, out value))
            {
                return null;
            }
            return (float?)Convert.ToSingle(value);
        }

        public static uint? GetNullableUInt32(this Dictionary<string, object> dict, string key)
        {
            object value;
            if (!dict.TryGetValue(key, out value))
            {
                return null;
            }
            // A boxed long cannot be unboxed straight to uint, so it is unboxed as long and then
            // narrowed by a cast. Other types go through Convert.ToUInt32.
            if (value is long)
            {
                return (uint?)(long)value;
            }
            return (uint?)Convert.ToUInt32(value);
        }

        /// <summary>
        /// Each GetOrDefault overload returns the default only when the key is missing; a present
        /// value, even null, is converted. The overload is chosen by the default's type: 5 selects
        /// int, 5L selects long and 5f selects float.
        /// </summary>
        public static bool GetOrDefault(this Dictionary<string, object> dict, string key, bool defaultValue)
        {
            object value;
            if (!dict.TryGetValue(key, out value))
            {
                return defaultValue;
            }
            return Convert.ToBoolean(value);
        }

        public static double GetOrDefault(this Dictionary<string, object> dict, string key, double defaultValue)
        {
            object value;
            if (!dict.TryGetValue(key, out value))
            {
                return defaultValue;
            }
            return Convert.ToDouble(value);
        }

        public static int GetOrDefault(this Dictionary<string, object> dict, string key, int defaultValue)
        {
            object value;
            if (!dict.TryGetValue(key, out value))
            {
                return defaultValue;
            }
            return Convert.ToInt32(value);
        }

        public static long GetOrDefault(this Dictionary<string, object> dict, string key, long defaultValue)
        {
            object value;
            if (!dict.TryGetValue(key, out value))
            {
                return defaultValue;
            }
            return Convert.ToInt64(value);
        }

        public static float GetOrDefault(this Dictionary<string, object> dict, string key, float defaultValue)
        {
            object value;
            if (!dict.TryGetValue(key, out value))
            {
                return defaultValue;
            }
            return Convert.ToSingle(value);
        }

        public static string GetOrDefault(this Dictionary<string, object> dict, string key, string defaultValue)
        {
            object value;
            if (!dict.TryGetValue(key, out value))
            {
                return defaultValue;
            }
            return Convert.ToString(value);
        }

        public static uint GetOrDefault(this Dictionary<string, object> dict, string key, uint defaultValue)
        {
            object value;
            if (!dict.TryGetValue(key, out value))
            {
                return defaultValue;
            }
            // Same long handling as GetNullableUInt32.
            if (value is long)
            {
                return (uint)(long)value;
            }
            return Convert.ToUInt32(value);
        }

        /// <summary>
        /// Accepts a boxed long or a string that long.TryParse accepts. "42" returns 42, "4x"
        /// throws naming the value, and a boxed int throws naming Int32 because only an exact long
        /// unboxes.
        /// </summary>
        public static long GetOrParseLongOrThrow(this Dictionary<string, object> dict, string key)
        {
            long result;
            if (!dict.ContainsKey(key))
            {
                throw new Exception("Expected argument " + key + " of type " + typeof(long).Name + " or string.");
            }
            object value = dict[key];
            try
            {
                result = (long)value;
            }
            catch (InvalidCastException)
            {
                try
                {
                    string str = (string)value;
                    long parsed = 0L;
                    if (long.TryParse(str, out parsed))
                    {
                        return parsed;
                    }
                    throw new Exception("Expected argument " + key + " to have type " + typeof(long).Name + " or a parsable string, but was neither. It was type: " + value.GetType().Name + " with value: " + value);
                }
                catch (InvalidCastException)
                {
                    throw new Exception("Expected argument " + key + " to have type " + typeof(long).Name + " or string, but had type " + value.GetType().Name);
                }
            }
            return result;
        }

        /// <summary>
        /// The key must exist, and its value must cast to T as unboxing allows, so a boxed int
        /// requested as long throws. The thrown Exception names both types.
        /// </summary>
        public static T GetOrThrow<T>(this Dictionary<string, object> dict, string key)
        {
            if (!dict.ContainsKey(key))
            {
                throw new Exception("Expected argument " + key + " of type " + typeof(T).Name);
            }
            T result;
            object value = dict[key];
            try
            {
                result = (T)value;
            }
            catch (InvalidCastException)
            {
                throw new Exception("Expected argument " + key + " to have type " + typeof(T).Name + " but had type " + value.GetType().Name);
            }
            return result;
        }

        /// <summary>
        /// Takes the last space-separated word of the operating system string and splits it on
        /// dots; if that word were "10.3.1", the result would be ["10", "3", "1"]. Any failure
        /// yields an empty array instead of throwing.
        /// </summary>
        public static string[] GetVersionNumbers()
        {
            string operatingSystem = SystemInfo.operatingSystem;
            Regex regex = new Regex(" ");
            string[] result = new string[0];
            string[] words;
            try
            {
                words = regex.Split(operatingSystem);
            }
            catch (Exception)
            {
                return result;
            }
            if (words.Length <= 0)
            {
                return result;
            }
            string input = words[words.Length - 1];
            try
            {
                return Regex.Split(input, "\\.");
            }
            catch (Exception)
            {
                return result;
            }
        }
    }
}
