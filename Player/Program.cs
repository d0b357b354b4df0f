// The start program: it plays the engine's part. It loads scene 0 ("Intro") and reads commands, one a line:
//   tap NAME | tap X Y | drag X1 Y1 X2 Y2 | key NAME | wait S | show NAME | pause | resume | quit
// and prints the game's log lines as they come.
using System;
using System.Globalization;
using UnityEngine;

static class Program
{
	static void Main()
	{
		Scenes.Register();
		Host.Start("Intro");
		string line;
		while (!Host.quit && (line = Console.ReadLine()) != null)
		{
			string[] w = line.Trim().Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
			if (w.Length == 0) continue;
			string rest = line.Trim().Substring(w[0].Length).Trim();
			float[] n = Array.ConvertAll(w, s => { float f; return float.TryParse(s, NumberStyles.Float, CultureInfo.InvariantCulture, out f) ? f : float.NaN; });
			switch (w[0])
			{
				case "tap":
					if (w.Length == 3 && !float.IsNaN(n[1]) && !float.IsNaN(n[2])) Host.Tap(n[1], n[2]);
					else if (!Host.Tap(rest)) Console.WriteLine("no active object " + rest);
					break;
				case "drag":
					if (w.Length == 5 && Array.FindIndex(n, 1, float.IsNaN) < 0) Host.Drag(n[1], n[2], n[3], n[4]);
					break;
				case "key": if (!Host.Key(rest)) Console.WriteLine("no key " + rest); break;
				case "wait": Host.Run(w.Length > 1 && !float.IsNaN(n[1]) ? n[1] : 0); break;
				case "show": Console.Write(Host.Show(rest)); break;
				case "pause": Host.Pause(true); break;
				case "resume": Host.Pause(false); break;
				case "quit": Host.quit = true; break;
				default: Console.WriteLine("commands: tap NAME | tap X Y | drag X1 Y1 X2 Y2 | key NAME | wait S | show NAME | pause | resume | quit"); break;
			}
		}
		PlayerPrefs.Save();
	}
}
