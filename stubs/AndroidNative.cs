// Stand-in for the Android native dialogs plug-in: no device shows the popup. It keeps the rate-us popup
// that is up, and the host presses one of its three buttons.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public enum AndroidDialogResult { RATED, REMIND, DECLINED }

public class CEvent
{
	public object dispatcher;
	public object data;
}

public class AndroidRateUsPopUp
{
	// The popup that is up, none when none is.
	public static AndroidRateUsPopUp current;
	List<(string eventName, Action<CEvent> handler)> listeners = new List<(string, Action<CEvent>)>();

	public static AndroidRateUsPopUp Create(string title, string message, string url, string rate, string later, string decline)
	{
		return current = new AndroidRateUsPopUp();
	}

	public void addEventListener(string eventName, Action<CEvent> handler)
	{
		listeners.Add((eventName, handler));
	}

	public void removeEventListener(string eventName, Action<CEvent> handler)
	{
		listeners.Remove((eventName, handler));
	}

	// The host presses the button of this result: the popup closes and "complete" is dispatched.
	public void Press(AndroidDialogResult result)
	{
		current = null;
		foreach (var listener in listeners.Where(l => l.eventName == "complete").ToList())
			listener.handler(new CEvent { dispatcher = this, data = result });
	}
}

public static class AndroidMessage
{
	public static void Create(string title, string message, string ok)
	{
		Debug.Log(title + ": " + message);
	}
}
