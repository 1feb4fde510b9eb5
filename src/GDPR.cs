/*
 * Static list of consent callbacks that RunCallback fires with one shared result.
 */
using UnityEngine;
using System;

public class GDPR
{
	static Action<bool> Callbacks = null;

	public static void AddCallback(Action<bool> cb)
	{
		Callbacks += cb;
	}

	public static void RunCallback(bool result)
	{
		if (Callbacks != null)
		{
			// Each handler runs separately, so an exception in one is logged and the rest still
			// run.
			foreach (Action<bool> cb in Callbacks.GetInvocationList())
			{
				try
				{
					((Action<bool>)cb).Invoke(result);
				}
				catch (Exception e)
				{
					Debug.LogException(e);
				}
			}
		}
	}
}
