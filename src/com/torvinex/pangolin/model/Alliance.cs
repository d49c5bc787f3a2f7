/*
 * Crew and member models, read from the server's JSON through AllianceClient's camelCase options.
 */
using System.Collections.Generic;
using com.torvinex.alliances;
using com.torvinex.alliances.model;

namespace com.torvinex.pangolin.model
{
	/// <summary>
	/// A crew as the server knows it.
	/// </summary>
	public class Alliance : IAlliance
	{
		public int Id { get; set; }

		public AllianceDataTO Data { get; set; }

		public List<AllianceMember> Members { get; set; }

		/// <summary>
		/// Throws when Members is null.
		/// </summary>
		public int MemberCount => Members.Count;

		public PangolinAllianceDataTO CustomData => Data.customData;
	}

	public class AllianceMember
	{
		/// <summary>
		/// Compared with Profile.ServerClide to find the player's own entry among the members.
		/// </summary>
		public string Clide { get; set; }

		public string Name { get; set; }

		public AllianceRole Role { get; set; }

		public PangolinAllianceMemberDataTO CustomData { get; set; }
	}
}
