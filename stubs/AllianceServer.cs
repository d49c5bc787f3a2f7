// Stand-in for the game's alliance (crew) server, which is not part of this code: an in-memory
// server that the game's alliance client calls in-process. It works on the crews it loads from a
// JSON file and answers an error code for what it refuses.
using System;
using System.IO;
using System.Linq;
using System.Text.Json.Nodes;

namespace Stubs
{
	public class AllianceServerException : Exception
	{
		public AllianceServerException(int code, string message) : base(message)
		{
			Code = code;
		}

		public int Code { get; }
	}

	public class AllianceServer
	{
		public const int EmptyName = 400, UnknownAlliance = 404, AlreadyInAlliance = 409, NotInAlliance = 410;

		private readonly JsonArray alliances;

		/// <param name="crewsFile">The starting crews; by default crews.json beside this program.</param>
		public AllianceServer(string crewsFile = null)
		{
			alliances = JsonNode.Parse(File.ReadAllText(crewsFile ?? Path.Combine(AppContext.BaseDirectory, "crews.json"))).AsArray();
		}

		public JsonNode Mine(string clide) => Of(clide)?.DeepClone();

		public JsonNode Find(string term) =>
			List(alliances.Where(a => ((string)a["data"]["name"]).Contains(term, StringComparison.OrdinalIgnoreCase)));

		/// <summary>The five crews with the most members.</summary>
		public JsonNode Recommended() => List(alliances.OrderByDescending(a => a["members"].AsArray().Count).Take(5));

		public JsonNode Get(int id) => Alliance(id).DeepClone();

		/// <summary>The members, best highscore first.</summary>
		public JsonNode Members(int id) => List(Alliance(id)["members"].AsArray().OrderByDescending(m => (int)m["customData"]["highscore"]));

		/// <summary>Makes a crew of data with member as its owner.</summary>
		public JsonNode Create(string clide, JsonNode member, JsonNode data)
		{
			if (string.IsNullOrWhiteSpace((string)data["name"]))
			{
				throw new AllianceServerException(EmptyName, "A crew needs a name");
			}
			CheckFree(clide);
			member["role"] = "Owner";
			var alliance = new JsonObject
			{
				["id"] = alliances.Select(a => (int)a["id"]).DefaultIfEmpty().Max() + 1,
				["data"] = data,
				["members"] = new JsonArray(member)
			};
			alliances.Add(alliance);
			return alliance.DeepClone();
		}

		public JsonNode Join(string clide, JsonNode member, int id)
		{
			CheckFree(clide);
			var alliance = Alliance(id);
			member["role"] = "Member";
			alliance["members"].AsArray().Add(member);
			return alliance.DeepClone();
		}

		/// <summary>Takes the player out of the crew; a crew that nobody is left in is gone.</summary>
		public JsonNode Leave(string clide)
		{
			var alliance = Of(clide) ?? throw new AllianceServerException(NotInAlliance, "Not in a crew");
			var members = alliance["members"].AsArray();
			members.Remove(members.First(m => (string)m["clide"] == clide));
			if (members.Count == 0)
			{
				alliances.Remove(alliance);
			}
			return null;
		}

		private void CheckFree(string clide)
		{
			if (Of(clide) != null)
			{
				throw new AllianceServerException(AlreadyInAlliance, "Already in a crew");
			}
		}

		private JsonNode Of(string clide) =>
			alliances.FirstOrDefault(a => a["members"].AsArray().Any(m => (string)m["clide"] == clide));

		private JsonNode Alliance(int id) =>
			alliances.FirstOrDefault(a => (int)a["id"] == id) ?? throw new AllianceServerException(UnknownAlliance, "No such crew");

		private static JsonArray List(System.Collections.Generic.IEnumerable<JsonNode> nodes) => new JsonArray(nodes.Select(n => n.DeepClone()).ToArray());
	}
}
