/*
 * Shows a message only by writing it to the Unity console.
 */
using UnityEngine;

public class SystemMessaging
{
	public static SystemMessaging Show = new SystemMessaging();

	public void RegularMessage(string message)
	{
		Debug.Log("Message: " + message);
	}
}
