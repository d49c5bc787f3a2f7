using com.torvinex.pangolin.model;

namespace com.torvinex.alliances.model
{
	/// <summary>
	/// What a crew is made of, as sent to the server when it is created.
	/// </summary>
	public class AllianceDataTO
	{
		public string name;

		public string description;

		public PangolinAllianceDataTO customData;
	}
}
