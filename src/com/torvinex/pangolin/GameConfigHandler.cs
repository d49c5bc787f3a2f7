using System;
using System.IO;
using System.Text.Json;
using com.torvinex.pangolin.config;

namespace com.torvinex.pangolin
{
	/// <summary>
	/// The game config, read once from Data/game-config.json beside the program.
	/// </summary>
	public class GameConfigHandler
	{
		public static GameConfigHandler Instance { get; } = new GameConfigHandler();

		public GameConfigData Data { get; } = JsonSerializer.Deserialize<GameConfigData>(
			File.ReadAllText(Path.Combine(AppContext.BaseDirectory, "Data", "game-config.json")), new JsonSerializerOptions { IncludeFields = true });
	}

	public class GameConfigData
	{
		public CrewLogoConfig[] CrewLogos { get; set; }

		/// <summary>The logo with this id, or null.</summary>
		public CrewLogoConfig GetCrewLogoById(string id) => Array.Find(CrewLogos, logo => logo.id == id);
	}
}
