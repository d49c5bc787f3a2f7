using com.torvinex.pangolin.model;

namespace com.torvinex.pangolin.ui.alliance
{
	/// <summary>
	/// A part of a crew panel that is handed the crew it shows.
	/// </summary>
	public interface IAllianceComponent
	{
		void SetupAlliance(Alliance alliance);
	}
}
