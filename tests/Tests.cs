/*
 * Each test either builds engine objects directly and advances the stub engine by hand with
 * Engine.RunFrame, or starts a fresh AllianceServer and Host as one player and then drives the
 * screens with text commands such as "click" and "type", checking the screen text Host returns and
 * the crew name held in App.Instance's profile. The tests share the static server and
 * App.Instance, so the assembly attribute turns off parallel runs to stop one test's state from
 * leaking into another.
 */
using System.Text.Json.Nodes;
using com.torvinex.pangolin;
using com.torvinex.pangolin.config;
using Stubs;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class Tests
{
	/// <summary>
	/// Each Start replaces this server, and some tests call Join or Leave on it directly to change
	/// the server's state behind the open dialog.
	/// </summary>
	private static AllianceServer server;

	private static string Start(string clide, string name, int highscore)
	{
		server = new AllianceServer();
		Host.Start(server, clide, name, highscore);
		return Host.Screen();
	}

	/// <summary>
	/// Only the screen after the last command is returned; with no commands the result is the empty
	/// string.
	/// </summary>
	private static string Do(params string[] lines)
	{
		var screen = "";
		foreach (var line in lines)
		{
			screen = Host.Do(line);
		}
		return screen;
	}

	/// <summary>
	/// IndexOf gives -1 when the dialog header is missing, and Substring then throws, so a test
	/// fails here if the find dialog is not on screen.
	/// </summary>
	private static string FindDialog(string screen) => screen.Substring(screen.IndexOf("== FindAllianceDialog"));

	/// <summary>
	/// Null when the profile has no crew, through the null-conditional on MyAlliance.
	/// </summary>
	private static string MyCrew => App.Instance.Profile.Alliance.MyAlliance?.Data.name;

	/// <summary>
	/// A member record in the shape the server's Join takes, with a fixed highscore of 1.
	/// </summary>
	private static JsonNode Member(string clide) => new JsonObject { ["clide"] = clide, ["name"] = clide, ["customData"] = new JsonObject { ["highscore"] = 1 } };

	[Fact]
	public void ZoomMovesRollsAndShrinksTheCameraAfterTheDelay()
	{
		var camera = new GameObject("Camera").AddComponent<Camera>();
		camera.orthographicSize = 10;
		var session = new GameSessionModel { ActiveVehicle = new VehicleModel { Runner = new RunnerModel { Position = 5, Distance = 3 } } };
		new ZoomCameraController(session, camera, 1, 0.5f);
		// The first 0.25 s frame must still fall inside the delay, so position, roll and size keep
		// their start values.
		Engine.RunFrame(0.25f);
		Assert.Equal((0f, 0f, 10f), (camera.transform.position.x, camera.transform.eulerAngles.z, camera.orthographicSize));
		for (var frame = 0; frame < 20; frame++)
		{
			// Twenty 0.1 s frames bring the total to 2.25 s; the exact values asserted next hold
			// only if every tween has ended by then, since the stub tween clamps its progress to 1
			// and lands exactly on its end value.
			Engine.RunFrame(0.1f);
		}
		var (position, angles) = (camera.transform.position, camera.transform.eulerAngles);
		Assert.Equal((65f, 53f, -60f, -25f, 7.5f), (position.x, position.y, position.z, angles.z, camera.orthographicSize));
	}

	[Fact]
	public void TheSkuIsTheGooglePlayCode()
	{
		Assert.Equal("coins_100", new IapPlatform().GetPlatformSku(new InAppPurchaseSkuTemplate { googlePlaySku = "coins_100" }));
	}

	[Fact]
	public void TheNoCrewScreenListsRecommendedCrewsAndAPanelJoinsOne()
	{
		var screen = Start("player-1", "Tess", 900);
		Assert.Contains("== NotInAllianceDialog", screen);
		Assert.Contains("Dust Devils\n  Sand in every gear.\n  2 Members\n  <crew-logo-2>\n  [Join]", screen);
		screen = Do("click 2 Join");
		Assert.Equal("Dust Devils", MyCrew);
		Assert.Contains("== InAllianceDialog", screen);
		Assert.DoesNotContain("NotInAllianceDialog", screen);
	}

	[Fact]
	public void TheBusDropsADestroyedOwnersListenerAndHoldsBackOnesAddedWhileRaising()
	{
		var bus = new EventBus();
		var (owner, gone) = (new GameObject("owner"), new GameObject("gone"));
		var heard = "";
		bus.AddListener<string>(text => heard += "gone ", gone);
		// This listener adds another while the bus is raising, and the expected "first " proves
		// that the late listener is not called during this raise and that the listener owned by
		// the destroyed object is not called either.
		bus.AddListener<string>(text => { heard += text + " "; bus.AddListener<string>(late => heard += "late ", owner); }, owner);
		Object.Destroy(gone);
		bus.Raise("first");
		Assert.Equal("first ", heard);
	}

	[Fact]
	public void FindingByNameThenJoiningPutsThePlayerInThatCrew()
	{
		Start("player-1", "Tess", 900);
		var screen = FindDialog(Do("click Find crew", "type SearchTerm night", "click Search"));
		Assert.Contains("Night Riders", screen);
		Assert.Contains("Night Owls", screen);
		Assert.DoesNotContain("Dust Devils", screen);
		screen = Do("click 2 Join");
		Assert.Contains("Do you want to join crew Night Owls?", screen);
		Do("click No, don't join.");
		Assert.Null(MyCrew);
		screen = Do("click 2 Join", "click Yes! Join them!");
		Assert.Equal("Night Owls", MyCrew);
		Assert.DoesNotContain("FindAllianceDialog", screen);
		Assert.Contains("== InAllianceDialog", screen);
	}

	[Fact]
	public void AnEmptyTermKeepsTheResultsAndARefusedJoinShowsItsCode()
	{
		Start("player-1", "Tess", 900);
		Do("click Find crew", "type SearchTerm owls", "end SearchTerm");
		var screen = FindDialog(Do("type SearchTerm", "click Search"));
		Assert.Contains("Night Owls", screen);
		Assert.DoesNotContain("Night Riders", screen);
		// Putting player-1 into crew 2 on the server first makes the join from the dialog get
		// refused with code 409.
		server.Join("player-1", Member("player-1"), 2);
		screen = Do("click Join", "click Yes! Join them!");
		Assert.Contains("(409)", screen);
		Assert.Null(MyCrew);
	}

	[Fact]
	public void CreatingACrewShowsItInTheInCrewDialog()
	{
		Start("player-1", "Tess", 900);
		var screen = Do("click Create crew", "type Name Sky Pilots", "type Description High up.", "click crew-logo-4", "click Create");
		Assert.Contains("Well done! You've created your own crew", screen);
		Assert.Contains("== InAllianceDialog\n  Sky Pilots\n  High up.\n  1 Members\n  <crew-logo-4>", screen);
		Assert.DoesNotContain("CreateAllianceDialog", screen);
	}

	[Fact]
	public void ARefusedCreateShowsItsCodeAndKeepsTheDialog()
	{
		Start("player-1", "Tess", 900);
		// No name is typed, so the create is refused with 400 and the dialog stays on screen with
		// the description as typed.
		var screen = Do("click Create crew", "type Description No name.", "click Create");
		Assert.Contains("(400)", screen);
		Assert.Contains("Description: No name._", screen);
		Assert.Null(MyCrew);
	}

	[Fact]
	public void TheOwnCrewShowsRankedMembersAndOnlyYesLeaves()
	{
		var screen = Start("rider-3", "Cy", 3900);
		// The rows run from the highest score down (7100, 5200, 3900), each showing rank, name,
		// role and score, with "(you)" after the current player.
		Assert.Contains("1\n  Bo\n  Member\n  7100\n  2\n  Ana\n  Owner\n  5200\n  3\n  Cy\n  Member\n  3900\n  (you)", screen);
		screen = Do("click Leave crew");
		Assert.Contains("Are you sure you want to leave your crew?", screen);
		Do("click No, stay!");
		Assert.Equal("Night Riders", MyCrew);
		screen = Do("click Leave crew", "click Yes, leave!");
		Assert.Null(MyCrew);
		Assert.Contains("== NotInAllianceDialog", screen);
		// Removing every NotInAllianceDialog first leaves only a stand-alone InAllianceDialog
		// header for this check to catch.
		Assert.DoesNotContain("InAllianceDialog\n", screen.Replace("NotInAllianceDialog", ""));
	}

	[Fact]
	public void TheOwnerAppointsWhileOthersRemainAndLeavesWhenAlone()
	{
		var screen = Start("rider-1", "Ana", 5200);
		Assert.Contains("[Appoint new leader]", screen);
		Assert.DoesNotContain("[Leave crew]", screen);
		// A second Start replaces the server and the host's session in the middle of the test,
		// this time as the owner of a crew with no other members.
		screen = Start("owl-1", "Fay", 1800);
		Assert.Contains("[Leave crew]", screen);
		Assert.DoesNotContain("[Appoint new leader]", screen);
		// With owl-1 already removed on the server, the leave from the dialog gets code 410.
		server.Leave("owl-1");
		screen = Do("click Leave crew", "click Yes, leave!");
		Assert.Contains("There was a problem leaving your crew (410)", screen);
	}
}
