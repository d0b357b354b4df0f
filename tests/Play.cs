using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Starts the game afresh for one test: a new engine state, PlayerPrefs in a temporary file, the game's statics as at
// program start, and the start program's scene table.
static class Play
{
	static Dictionary<FieldInfo, object> initial;

	public static void Fresh(string scene = "Intro")
	{
		Host.Reset();
		Host.echo = false;
		PlayerPrefs.Use(Path.Combine(Path.GetTempPath(), "prefs-" + Guid.NewGuid().ToString("N") + ".txt"));
		UnityEngine.Random.InitState(7);
		// A type initializer does not run twice, so the statics' first values are kept and put back each time.
		bool first = initial == null;
		if (first) initial = new Dictionary<FieldInfo, object>();
		foreach (Type t in typeof(TeleporterClass).Assembly.GetTypes())
		{
			if (t.ContainsGenericParameters) continue;
			foreach (FieldInfo f in t.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				if (f.IsLiteral || f.IsInitOnly) continue;
				else if (first) initial[f] = f.GetValue(null);
				else f.SetValue(null, initial[f]);
		}
		Scenes.Register();
		if (scene != null) Host.Start(scene);
	}
}
