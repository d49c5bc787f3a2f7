namespace com.torvinex.pangolin.model
{
	/// <summary>
	/// This game's part of a crew's data: the id of its logo in game config.
	/// </summary>
	public class PangolinAllianceDataTO
	{
		public string logo;
	}

	/// <summary>
	/// This game's part of a crew member's data.
	/// </summary>
	public class PangolinAllianceMemberDataTO
	{
		public int highscore;
	}
}
