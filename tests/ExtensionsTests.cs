/*
 * Checks the string ReplaceAt extension, and that the webplayer camera deactivates itself right
 * after start.
 */
using System;
using UnityEngine;
using Xunit;

public class ExtensionsTests
{
	[Fact]
	public void ReplaceAtCopiesAndThrowsOutsideTheString()
	{
		string s = "abc";
		Assert.Equal("aXc", s.ReplaceAt(1, 'X'));
		Assert.Equal("abc", s);
		// Index 3 equals the length of "abc", one past its last character.
		Assert.Throws<ArgumentOutOfRangeException>(() => s.ReplaceAt(3, 'X'));
		Assert.Throws<ArgumentOutOfRangeException>(() => s.ReplaceAt(-1, 'X'));
		Assert.Throws<ArgumentNullException>(() => ((string)null).ReplaceAt(0, 'X'));
	}

	[Fact]
	public void WebplayerCameraSwitchesItselfOff()
	{
		Play.Fresh();
		Host.Run(0.1f);
		Assert.Empty(Host.Active("webplayerCamera"));
		Assert.Null(GameObject.Find("webplayerCamera"));
	}
}
