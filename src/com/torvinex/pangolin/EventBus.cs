using System;
using System.Collections.Generic;
using UnityEngine;

namespace com.torvinex.pangolin
{
	/// <summary>
	/// Hands each raised event to the listeners of its type whose owner still exists.
	/// </summary>
	public class EventBus
	{
		private readonly List<(Type type, Delegate handler, GameObject owner)> listeners = new List<(Type, Delegate, GameObject)>();

		public void AddListener<T>(Action<T> handler, GameObject owner) => listeners.Add((typeof(T), handler, owner));

		public void Raise<T>(T raised)
		{
			listeners.RemoveAll(listener => !listener.owner);
			// A copy, so that listeners added by a handler wait for the next event.
			foreach (var listener in listeners.ToArray())
			{
				if (listener.type == typeof(T) && listener.owner)
				{
					((Action<T>)listener.handler)(raised);
				}
			}
		}
	}
}
