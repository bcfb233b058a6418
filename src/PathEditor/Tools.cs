/*
 * String, file and object helpers for the path editor: parsing vectors, building child
 * GameObjects, splitting paths into directory and name, overwriting text files and picking random
 * colors.
 */
using System.IO;
using System.Text;
using UnityEngine;
namespace PathEditor
{
    public static class Tools
    {
        public static Vector3 StringToVector3(string str)
        {
            // Expects a wrapped form such as "(1, 2, 3)": the first and last characters are
            // dropped and the rest is split on commas. Input that is too short, has fewer than
            // three parts or fails to parse gives Vector3.zero; extra parts are ignored.
            if (str.Length > 2)
            {
                str = str.Substring(1, str.Length - 2);
                string[] datas = str.Split(',');
                if (datas.Length >= 3)
                {
                    try
                    {
                        return new Vector3(float.Parse(datas[0]), float.Parse(datas[1]), float.Parse(datas[2]));
                    }
                    catch (System.Exception _e)
                    {
                        Debug.LogError(_e.Message);
                    }
                }
            }
            return Vector3.zero;
        }
        public static GameObject CreateObject(string name, Vector3 localPos, Vector3 localEuler, GameObject parent)
        {
            // parent is dereferenced, so it must not be null. It is assigned before the local
            // values, so those are relative to it.
            return new GameObject(name)
            {
                transform = {
                    parent = parent.transform,
                    localPosition = localPos,
                    localEulerAngles = localEuler    
                }
            };
        }
        public static string GetFileDir(string path)
        {
            // Whichever separator comes last wins, so mixed separators work: "a/b\c.path" gives
            // "a/b".
            int pos = Mathf.Max(path.LastIndexOf('/'), path.LastIndexOf('\\'));
            if (pos == -1)
            {
                return string.Empty;
            }
            return path.Substring(0, pos);
        }
        public static string GetFileName(string path)
        {
            int pos = Mathf.Max(path.LastIndexOf('/'), path.LastIndexOf('\\'));
            if (pos == -1)
            {
                // With no separator the name starts at the first character.
                pos = 0;
            }
            else
            {
                pos++;
            }
            string name = path.Substring(pos);
            // Only the last dot is cut: "dir/a.b.path" gives "a.b", and a name without a dot is
            // returned whole.
            int dot = name.LastIndexOf('.');
            if (dot == -1)
            {
                dot = name.Length;
            }
            name = name.Substring(0, dot);
            return name;
        }


        public static void WriteToFile(string path, string context)
        {
            if (File.Exists(path))
            {
                // Deleting first means the append-mode writer starts on an empty file, so the file
                // is effectively overwritten. WriteLine adds a trailing newline, and Encoding.UTF8
                // writes a byte-order mark.
                File.Delete(path);
            }
            using (StreamWriter sw = new StreamWriter(path, true, Encoding.UTF8))
            {
                sw.WriteLine(context);
            }
        }
        public static Color RadomColor()
        {
            // The three-argument Color constructor sets alpha to 1.
            return new Color(Random.value, Random.value, Random.value);
        }
    }
}
