using System;
using System.IO;
using System.Reflection;
using System.Reflection.Emit;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Starts the game afresh for one test: a new engine state, PlayerPrefs in a temporary file, the game's statics as at
// program start, and the start program's scene table.
static class Play
{
	public static void Fresh(string scene = "Intro")
	{
		Host.Reset();
		Host.echo = false;
		PlayerPrefs.Use(Path.Combine(Path.GetTempPath(), "prefs-" + Guid.NewGuid().ToString("N") + ".txt"));
		UnityEngine.Random.InitState(7);
		foreach (Type t in typeof(TeleporterClass).Assembly.GetTypes())
		{
			if (t.ContainsGenericParameters) continue;
			foreach (FieldInfo f in t.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				if (!f.IsLiteral && !f.IsInitOnly) f.SetValue(null, f.FieldType.IsValueType ? Activator.CreateInstance(f.FieldType) : null);
			if (t.TypeInitializer == null) continue;
			// ConstructorInfo.Invoke does not run a type initializer that has already run: call it from emitted code.
			DynamicMethod init = new DynamicMethod("init", null, Type.EmptyTypes, t.Module, true);
			ILGenerator il = init.GetILGenerator();
			il.Emit(OpCodes.Call, t.TypeInitializer);
			il.Emit(OpCodes.Ret);
			init.Invoke(null, null);
		}
		Scenes.Register();
		if (scene != null) Host.Start(scene);
	}
}
