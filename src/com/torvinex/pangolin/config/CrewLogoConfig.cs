namespace com.torvinex.pangolin.config
{
	/// <summary>
	/// A crew logo: its id, kept in a crew's custom data, and its sprite's resource path.
	/// </summary>
	public class CrewLogoConfig
	{
		public string id;

		public string sprite;
	}
}
