namespace com.torvinex.pangolin.events
{
	/// <summary>Raised on the profile bus when the player has created a crew.</summary>
	public class AllianceCreated
	{
	}

	/// <summary>Raised on the profile bus when the player has joined a crew.</summary>
	public class AllianceJoined
	{
	}

	/// <summary>Raised on the profile bus when the player has left their crew.</summary>
	public class AllianceLeft
	{
	}
}
