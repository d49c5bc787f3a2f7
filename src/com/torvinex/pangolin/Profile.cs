namespace com.torvinex.pangolin
{
	/// <summary>
	/// The player: their id on the server, name and highscore, and their crew through Alliance.
	/// </summary>
	public class Profile
	{
		public Profile(string serverClide, string name, int highscore)
		{
			ServerClide = serverClide;
			Name = name;
			Highscore = highscore;
		}

		public string ServerClide { get; }

		public string Name { get; }

		public int Highscore { get; }

		public AllianceClient Alliance { get; set; }
	}

	public class ProfileUtil
	{
		public EventBus CurrentProfileBus { get; } = new EventBus();
	}
}
