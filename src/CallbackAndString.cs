/*
 * Pairs a callback with a string and an optional integer; the callback's signature lets it receive
 * this object with a success flag.
 */
using System;

public class CallbackAndString
{
	public Action<bool, CallbackAndString> callback;
	public string casString;
	/// <summary>
	/// Only the three-argument constructor replaces the default -44231.
	/// </summary>
	public int casInteger = -44231;

	public CallbackAndString(Action<bool, CallbackAndString> callback, string casString)
	{
		this.callback = callback;
		this.casString = casString;
	}

	public CallbackAndString(Action<bool, CallbackAndString> callback, string casString, int casInteger)
	{
		this.callback = callback;
		this.casString = casString;
		this.casInteger = casInteger;
	}
}
