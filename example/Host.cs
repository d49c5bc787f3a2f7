/*
 * The host's part, played here in Unity's place: it loads the project's prefabs, puts the App on a
 * GameObject as the first scene would, runs frames, and reads typed lines from standard input as a
 * player's taps and typing on the topmost dialog, printing after each what is on screen. Two more
 * commands call the camera zoom and the store settings as the game's code would.
 * Arguments: [crews file] [player id] [player name] [highscore].
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text;
using com.torvinex.pangolin;
using com.torvinex.pangolin.config;
using Stubs;
using UnityEngine;
using UnityEngine.UI;

public static class Host
{
	private const string Help = "click [N] LABEL | type FIELD TEXT | end FIELD | zoom POSITION DISTANCE DURATION DELAY | store PRODUCT\n";

	public static void Main(string[] args)
	{
		Start(new AllianceServer(args.ElementAtOrDefault(0)), args.ElementAtOrDefault(1) ?? "player-1",
			args.ElementAtOrDefault(2) ?? "Player", int.Parse(args.ElementAtOrDefault(3) ?? "0"));
		Console.Write(Help + Screen());
		for (string line; (line = Console.ReadLine()) != null;)
		{
			Console.Write(Do(line));
		}
	}

	/// <summary>Starts the App anew, as the first scene, and runs its first frames.</summary>
	public static App Start(AllianceServer server, string clide, string playerName, int highscore)
	{
		if (App.Instance)
		{
			UnityEngine.Object.Destroy(App.Instance.gameObject);
		}
		UIPrefabs.Register();
		var app = new GameObject("App").AddComponent<App>();
		app.server = server;
		app.serverClide = clide;
		app.playerName = playerName;
		app.highscore = highscore;
		Frames();
		return app;
	}

	/// <summary>Carries out one typed line and answers what it prints.</summary>
	public static string Do(string line)
	{
		var words = line.Trim().Split(' ', 2);
		var rest = words.ElementAtOrDefault(1) ?? "";
		switch (words[0])
		{
			case "click":
				var count = rest.Split(' ', 2);
				var nth = count.Length == 2 && int.TryParse(count[0], out var n) ? n : 1;
				rest = nth > 1 || count[0] == "1" ? count[1] : rest;
				var button = OnTop<Button>().Where(b => LabelOf(b) == rest).ElementAtOrDefault(nth - 1);
				if (button == null)
				{
					return "no button [" + rest + "]\n";
				}
				button.onClick.Invoke();
				break;
			case "type":
				var parts = rest.Split(' ', 2);
				var typed = Field(parts[0]);
				if (typed == null)
				{
					return "no field " + parts[0] + "\n";
				}
				typed.text = parts.ElementAtOrDefault(1) ?? "";
				break;
			case "end":
				var ended = Field(rest);
				if (ended == null)
				{
					return "no field " + rest + "\n";
				}
				ended.onEndEdit.Invoke(ended.text);
				break;
			case "zoom":
				return Zoom(rest.Split(' ').Select(word => float.Parse(word, CultureInfo.InvariantCulture)).ToArray());
			case "store":
				return Store(rest);
			default:
				return Help;
		}
		Frames();
		return Screen();
	}

	/// <summary>Every dialog's texts, fields, buttons and logos, the transition overlay's too.</summary>
	public static string Screen()
	{
		var screen = new StringBuilder();
		Draw(App.Instance.RootUI.transform, "", screen);
		return screen.AppendLine().ToString();
	}

	private static void Draw(Transform node, string indent, StringBuilder screen)
	{
		var item = node.gameObject;
		if (!item.activeSelf || item.name == "Label")
		{
			return;
		}
		var line = item.GetComponent<BaseDialog>() ? "== " + item.name
			: item.GetComponent<Button>() is Button button ? "[" + LabelOf(button) + "]"
			: item.GetComponent<InputField>() is InputField field ? item.name + ": " + field.text + "_"
			: item.GetComponent<Image>()?.sprite is Sprite sprite ? "<" + sprite.name + ">"
			: item.GetComponent<Text>() is Text text && text.text != "" ? text.text : null;
		if (line != null)
		{
			screen.Append(indent).AppendLine(line);
		}
		foreach (Transform child in node)
		{
			Draw(child, line != null ? indent + "  " : indent, screen);
		}
	}

	/// <summary>A logo button is known by its logo, any other by its label.</summary>
	private static string LabelOf(Button button) => button.GetComponent<Image>()?.sprite?.name ?? button.GetComponentInChildren<Text>()?.text;

	private static InputField Field(string name) => OnTop<InputField>().FirstOrDefault(field => field.gameObject.name == name);

	/// <summary>The visible T of the topmost dialog, the only one that a tap reaches.</summary>
	private static IEnumerable<T> OnTop<T>() where T : Component =>
		App.Instance.RootUI.GetComponentsInChildren<BaseDialog>().Last().GetComponentsInChildren<T>().Where(c => c.gameObject.activeInHierarchy);

	private static void Frames()
	{
		for (var frame = 0; frame < 5; frame++)
		{
			Engine.RunFrame(0.1f);
		}
	}

	/// <summary>Zooms a camera of orthographic size 10 in on a runner, printing each change.</summary>
	private static string Zoom(float[] values)
	{
		var camera = new GameObject("Camera").AddComponent<Camera>();
		camera.orthographicSize = 10;
		var session = new GameSessionModel { ActiveVehicle = new VehicleModel { Runner = new RunnerModel { Position = values[0], Distance = values[1] } } };
		new ZoomCameraController(session, camera, values[2], values[3]);
		var output = new StringBuilder();
		string last = null;
		for (var frame = 0; frame * 0.1f < values[2] + values[3] + 0.1f; frame++)
		{
			var state = FormattableString.Invariant($"position {Format(camera.transform.position)} rotation {Format(camera.transform.eulerAngles)} size {camera.orthographicSize:0.##}");
			if (state != last)
			{
				output.AppendLine(FormattableString.Invariant($"{frame * 0.1f:0.0}s {state}"));
			}
			last = state;
			Engine.RunFrame(0.1f);
		}
		UnityEngine.Object.Destroy(camera.gameObject);
		return output.ToString();
	}

	private static string Format(Vector3 v) => FormattableString.Invariant($"({v.x:0.##}, {v.y:0.##}, {v.z:0.##})");

	private static string Store(string product)
	{
		IIapPlatform platform = new IapPlatform();
		return $"sku {platform.GetPlatformSku(new InAppPurchaseSkuTemplate { googlePlaySku = product })}\nstore {platform.GetStoreId()}\n"
			+ $"key {platform.GetStorePublicKey()}\ntype {platform.GetStoreType()}\n";
	}
}
