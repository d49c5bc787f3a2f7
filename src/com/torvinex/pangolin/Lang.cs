using System;
using System.Collections.Generic;
using System.IO;
using System.Text.Json;

namespace com.torvinex.pangolin
{
	/// <summary>
	/// Translations from Data/lang-en.json; a key it lacks gives the fallback text.
	/// </summary>
	public static class Lang
	{
		private static readonly Dictionary<string, string> texts = JsonSerializer.Deserialize<Dictionary<string, string>>(
			File.ReadAllText(Path.Combine(AppContext.BaseDirectory, "Data", "lang-en.json")));

		public static string Tran(string key) => Tran(key, key);

		public static string Tran(string key, string fallback) => texts.TryGetValue(key, out var text) ? text : fallback;

		/// <summary>Fills the [param] placeholder with value.</summary>
		public static string Tran(string key, string param, string value, string fallback) => Tran(key, fallback).Replace("[" + param + "]", value);
	}
}
