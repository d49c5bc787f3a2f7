using System;

namespace com.torvinex.pangolin
{
	public static class Logger
	{
		/// <summary>Writes an error on a channel, such as "Alliance", to standard error.</summary>
		public static void ErrorCh(string channel, params object[] message) => Console.Error.WriteLine("[" + channel + "] " + string.Join(" ", message));
	}
}
