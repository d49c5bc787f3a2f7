/*
 * Wraps the in-process alliance server so that each request runs as a coroutine and its answer
 * arrives one frame later. Every public Start method, and RefreshAlliance, hands a server call to
 * Request, which starts Answer on the CoroutineRunner. Answer deserializes the JSON reply into the
 * callback's type, or passes the code and message of an AllianceServerException to the error
 * callback. Create, join and leave replace MyAlliance before calling onSuccess and only then raise
 * their event on the bus, so bus listeners already see the new crew state.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Text.Json;
using System.Text.Json.Nodes;
using System.Text.Json.Serialization;
using com.torvinex.alliances.model;
using com.torvinex.pangolin.events;
using com.torvinex.pangolin.model;
using Stubs;

namespace com.torvinex.pangolin
{
	/// <summary>
	/// The player's side of the alliance server. Each answer comes on a later frame: success keeps
	/// MyAlliance current and tells the profile bus; failure hands the server's code and message to
	/// the error callback.
	/// </summary>
	public class AllianceClient
	{
		/// <summary>
		/// These options serialize fields, use camelCase names and write enums as strings, so that
		/// Clide, CustomData and Role match the server's "clide", "customData" and "role" keys and
		/// its "Owner" and "Member" strings.
		/// </summary>
		private static readonly JsonSerializerOptions Json = new JsonSerializerOptions
		{
			IncludeFields = true,
			PropertyNamingPolicy = JsonNamingPolicy.CamelCase,
			Converters = { new JsonStringEnumConverter() }
		};

		private readonly AllianceServer server;
		private readonly Profile profile;
		private readonly EventBus bus;
		private readonly CoroutineRunner runner;

		public AllianceClient(AllianceServer server, Profile profile, EventBus bus, CoroutineRunner runner)
		{
			this.server = server;
			this.profile = profile;
			this.bus = bus;
			this.runner = runner;
			// Read once, at construction; it is null when no crew on the server holds ServerClide,
			// because Mine answers null and From turns null into default.
			MyAlliance = From<Alliance>(server.Mine(profile.ServerClide));
		}

		public Alliance MyAlliance { get; private set; }

		/// <summary>
		/// Null when MyAlliance is null or when no member carries the player's ServerClide.
		/// </summary>
		public AllianceMember GetMyAllianceMember() => MyAlliance?.Members.FirstOrDefault(member => member.Clide == profile.ServerClide);

		public void StartCreateAlliance(AllianceDataTO data, Action<Alliance> onSuccess, Func<int, string, bool> onError)
		{
			// The player's member node is built from the profile at call time, and the server
			// stamps its role as Owner.
			Request(() => server.Create(profile.ServerClide, Me(), JsonSerializer.SerializeToNode(data, Json)), (Alliance alliance) =>
			{
				MyAlliance = alliance;
				onSuccess(alliance);
				bus.Raise(new AllianceCreated());
			}, onError);
		}

		public void StartFindAlliances(string term, Action<Alliance[]> onSuccess, Func<int, string, bool> onError)
		{
			Request(() => server.Find(term), onSuccess, onError);
		}

		public void StartFindRecommendedAlliances(Action<Alliance[]> onSuccess, Func<int, string, bool> onError)
		{
			Request(server.Recommended, onSuccess, onError);
		}

		public void StartJoinAlliance(Alliance alliance, Action onSuccess, Func<int, string, bool> onError)
		{
			Request(() => server.Join(profile.ServerClide, Me(), alliance.Id), (Alliance joined) =>
			{
				MyAlliance = joined;
				onSuccess();
				bus.Raise(new AllianceJoined());
			}, onError);
		}

		public void StartLeaveAlliance(Action onSuccess, Func<int, string, bool> onError)
		{
			// The server answers null for a leave, so the answer deserializes to default and the
			// lambda never reads it.
			Request(() => server.Leave(profile.ServerClide), (object none) =>
			{
				MyAlliance = null;
				onSuccess();
				bus.Raise(new AllianceLeft());
			}, onError);
		}

		public void StartGetAllianceMembers(Alliance alliance, Action<IList<AllianceMember>> onSuccess, Func<int, string, bool> onError)
		{
			// Deserializing into a List keeps the server's order, best highscore first.
			Request(() => server.Members(alliance.Id), (List<AllianceMember> members) => onSuccess(members), onError);
		}

		/// <summary>Brings alliance itself up to date with the server, then calls onRefreshed.</summary>
		public void RefreshAlliance(Alliance alliance, Action onRefreshed)
		{
			// Copies Data and Members onto the passed object instead of replacing it, so every
			// holder of that instance sees the new values; on error the failure is only logged and
			// onRefreshed is not called.
			Request(() => server.Get(alliance.Id), (Alliance fresh) =>
			{
				alliance.Data = fresh.Data;
				alliance.Members = fresh.Members;
				onRefreshed();
			}, (errorCode, message) =>
			{
				Logger.ErrorCh("Alliance", errorCode, message);
				return true;
			});
		}

		private JsonNode Me() => JsonSerializer.SerializeToNode(new AllianceMember
		{
			Clide = profile.ServerClide,
			Name = profile.Name,
			CustomData = new PangolinAllianceMemberDataTO { highscore = profile.Highscore }
		}, Json);

		/// <summary>
		/// A null node, as Mine or Leave can answer, gives default(T), which is null for reference
		/// types.
		/// </summary>
		private static T From<T>(JsonNode node) => node == null ? default : node.Deserialize<T>(Json);

		private void Request<T>(Func<JsonNode> call, Action<T> onSuccess, Func<int, string, bool> onError)
		{
			runner.StartCoroutine(Answer(call, onSuccess, onError));
		}

		/// <summary>
		/// Because of the yield, the server call itself runs on the next frame, not at the moment
		/// Request is called.
		/// </summary>
		private static IEnumerator Answer<T>(Func<JsonNode> call, Action<T> onSuccess, Func<int, string, bool> onError)
		{
			// The answer comes on the next frame, as from a server far away.
			yield return null;
			T answer;
			try
			{
				// Only the server call and the deserialization sit in the try, so an exception
				// thrown by onSuccess never reaches onError.
				answer = From<T>(call());
			}
			catch (AllianceServerException e)
			{
				onError(e.Code, e.Message);
				yield break;
			}
			onSuccess(answer);
		}
	}
}
