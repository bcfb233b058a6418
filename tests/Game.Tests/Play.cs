// Starts the game as the host does, in a fresh process state: the game's static fields back at their
// start values, its own PlayerPrefs file, and the screen (standard output) and the logs (standard error)
// captured. Typed lines drive it as on the host.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Runtime.CompilerServices;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public abstract class Play : IDisposable
{
	static Dictionary<FieldInfo, object> s_Start;
	readonly TextWriter m_Out = Console.Out, m_Error = Console.Error;
	protected readonly StringWriter Output = new StringWriter(), Log = new StringWriter();
	protected readonly string Prefs = Path.Combine(Path.GetTempPath(), "game-tests", Guid.NewGuid().ToString("N"), "PlayerPrefs.txt");

	// The daily reward is due at a first start; most tests start on a day it was already taken.
	protected Play(bool dailyRewardDue = false)
	{
		Directory.CreateDirectory(Path.GetDirectoryName(Prefs));
		if (!dailyRewardDue) File.WriteAllText(Prefs, "string\tdailyRewardPreDayString\t" + DateTime.Now + "\n");
		Environment.SetEnvironmentVariable("PLAYERPREFS_FILE", Prefs);
		Console.SetOut(Output);
		Console.SetError(Log);
		Boot();
	}

	// Starts the program (again), on the same PlayerPrefs file, as a player's restart does.
	protected void Boot()
	{
		RestoreStatics();
		GameHost.Boot();
		Do("wait 1");
	}

	protected void Do(params string[] lines)
	{
		foreach (string line in lines) GameHost.Execute(line);
	}

	protected string Screen { get { return string.Join("\n", UICamera.Screen()); } }

	protected static T Open<T>(string dialog) where T : Component
	{
		return SVUIManager.Instance.OpenDialogByName(dialog).GetComponent<T>();
	}

	protected string Saved(string key)
	{
		PlayerPrefs.Save();
		foreach (string line in File.ReadAllLines(Prefs))
			if (line.Split('\t')[1] == key) return line.Split('\t')[2];
		return null;
	}

	public void Dispose()
	{
		Console.SetOut(m_Out);
		Console.SetError(m_Error);
	}

	static void RestoreStatics()
	{
		if (s_Start == null)
		{
			s_Start = new Dictionary<FieldInfo, object>();
			foreach (Type t in typeof(GameHost).Assembly.GetTypes())
			{
				if (t.ContainsGenericParameters) continue;
				RuntimeHelpers.RunClassConstructor(t.TypeHandle);
				foreach (FieldInfo f in t.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
					if (!f.IsLiteral) s_Start[f] = Copy(f.GetValue(null));
			}
		}
		foreach (var start in s_Start)
		{
			object value = Copy(start.Value);
			if (!start.Key.IsInitOnly) start.Key.SetValue(null, value);
			else if (value is Array) Array.Copy((Array)value, (Array)start.Key.GetValue(null), ((Array)value).Length);
			else if (value is IList)
			{
				IList list = (IList)start.Key.GetValue(null);
				list.Clear();
				foreach (object item in (IList)value) list.Add(item);
			}
			else if (value is IDictionary)
			{
				IDictionary map = (IDictionary)start.Key.GetValue(null);
				map.Clear();
				foreach (DictionaryEntry e in (IDictionary)value) map.Add(e.Key, e.Value);
			}
		}
	}

	static object Copy(object value)
	{
		if (value is Array) return ((Array)value).Clone();
		if (value is IList && value.GetType().IsGenericType) return Activator.CreateInstance(value.GetType(), value);
		if (value is IDictionary && value.GetType().IsGenericType)
		{
			IDictionary copy = (IDictionary)Activator.CreateInstance(value.GetType());
			foreach (DictionaryEntry e in (IDictionary)value) copy.Add(e.Key, e.Value);
			return copy;
		}
		return value;
	}
}
