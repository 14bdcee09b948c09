/*
 * Raise calls an event handler when it has subscribers and does nothing when it is null.
 */
using System;

public static class EventHandlerExtensions
{
	public static void Raise(this EventHandler handler, object sender, EventArgs e = null)
	{
		if (handler != null)
			handler(sender, e ?? EventArgs.Empty);
	}

	public static void Raise<T>(this EventHandler<T> handler, object sender, T e)
	{
		if (handler != null)
			handler(sender, e);
	}
}
