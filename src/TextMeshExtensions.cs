using System.Collections.Generic;
using UnityEngine;

public static class TextMeshExtensions
{
	// A label's box holds lineLength characters on one line at the label's original character size.
	const int lineLength = 14;
	static Dictionary<TextMesh, float> originalSize = new Dictionary<TextMesh, float>();

	// Fits the label's text to its box. multiLine: the box has room for two lines, so a long text is broken onto
	// two; wordSpaces: the language puts spaces between words, so the break goes at the space nearest the middle
	// (otherwise, as for Japanese, in the middle of the text). The character size then shrinks until the longest
	// line fits the box's width.
	public static void AdjustFontSize(this TextMesh tm, bool multiLine, bool wordSpaces)
	{
		float size;
		if (!originalSize.TryGetValue(tm, out size))
		{
			size = tm.characterSize;
			originalSize[tm] = size;
		}
		string text = tm.text;
		if (multiLine && text.Length > lineLength && !text.Contains("\n"))
		{
			int cut = text.Length / 2;
			if (wordSpaces)
			{
				int before = text.LastIndexOf(' ', cut);
				int after = text.IndexOf(' ', cut);
				cut = before < 0 ? after : after < 0 || cut - before <= after - cut ? before : after;
			}
			if (cut > 0)
			{
				text = text.Substring(0, cut).TrimEnd() + "\n" + text.Substring(cut).TrimStart();
				tm.text = text;
			}
		}
		int longest = 0;
		foreach (string line in text.Split('\n'))
		{
			if (line.Length > longest)
			{
				longest = line.Length;
			}
		}
		tm.characterSize = longest > lineLength ? size * lineLength / longest : size;
	}
}
