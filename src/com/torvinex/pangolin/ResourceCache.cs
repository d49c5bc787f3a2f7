/*
 * Caches Resources.Load results by path, requested type and scope, so one path loaded as two types
 * gets two entries.
 */
using System.Collections.Generic;
using UnityEngine;

namespace com.torvinex.pangolin
{
	/// <summary>
	/// Loads from Resources once and keeps what it loaded.
	/// </summary>
	public static class ResourceCache
	{
		public enum Scope
		{
			Global,
			Scene
		}

		private static readonly Dictionary<(string, System.Type, Scope), Object> loaded = new Dictionary<(string, System.Type, Scope), Object>();

		public static T Load<T>(string path, Scope scope = Scope.Global) where T : Object
		{
			var key = (path, typeof(T), scope);
			// An entry that loaded null, or that Unity reports as destroyed, is loaded again and
			// overwritten.
			if (!loaded.TryGetValue(key, out var asset) || !asset)
			{
				loaded[key] = asset = Resources.Load<T>(path);
			}
			return (T)asset;
		}
	}
}
