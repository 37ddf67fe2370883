using System;
using System.Globalization;
using System.Linq;
using UnityEngine;

/// <summary>
/// Plays the host's part, as the engine's scene would: makes the scene, then for each input line
/// `frames [axis=value]... [button]...` feeds the input, steps the frames and prints what the
/// screen would show.
/// </summary>
public static class Program
{
	private static readonly string[] STATE_NAMES = { "CHAR_SELECT", "INSTRUCTIONS", "PRE_GAME", "PLAYING", "POST_GAME" };

	public static void Main(string[] args)
	{
		// A fixed seed, so that the same input gives the same round
		UnityEngine.Random.InitState(1);

		// The level's only geometry: one wall at the field's centre
		GameObject wall = new GameObject("Wall");
		wall.tag = "Wall";
		wall.AddComponent<BoxCollider>().size = new Vector3(200, 100, 1);
		wall.transform.localPosition = new Vector3(Locations.HALF_WIDTH, Locations.HALF_HEIGHT, 0);

		GameManager gameManager = new GameObject("GameManager").AddComponent<GameManager>();
		for (int i = 0; i < args.Length && i < DataManager.MAX_NUM_PLAYERS; i++)
		{
			gameManager.dataManager.PlayerAnimals[i] = args[i];
		}

		string line;
		while ((line = Console.ReadLine()) != null)
		{
			string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
			if (words.Length == 0) continue;

			foreach (string word in words.Skip(1))
			{
				string[] pair = word.Split('=');
				if (pair.Length == 2) Input.SetAxis(pair[0], float.Parse(pair[1], CultureInfo.InvariantCulture));
				else Input.PressButton(word);
			}
			Scene.Step(int.Parse(words[0]));
			PrintScreen(gameManager.dataManager);
		}
	}

	private static void PrintScreen(DataManager dataManager)
	{
		Console.WriteLine("t=" + Time.time.ToString("F2", CultureInfo.InvariantCulture) + " " + STATE_NAMES[dataManager.GameState]);
		foreach (Player player in UnityEngine.Object.FindObjectsOfType<Player>())
		{
			Console.WriteLine("  player " + (player.playerID + 1) + " at " + player.transform.position
							  + " clip " + ChildComponent<tk2dSpriteAnimator>(player.transform).clipName
							  + (player.foodIAmHolding != null ? ", carrying food" : "")
							  + (ObjectUtil.GetChildByName(player.transform, "StunStars").renderer.enabled ? ", stunned" : ""));
		}
		foreach (Baby baby in UnityEngine.Object.FindObjectsOfType<Baby>())
		{
			Console.WriteLine("  baby " + (baby.babyID + 1) + " eaten " + baby.numFoodsEaten
							  + " meter " + (ObjectUtil.GetChildByName(baby.transform, "FoodMeter").GetComponent<tk2dSprite>().spriteName ?? "empty"));
		}
		foreach (Food food in UnityEngine.Object.FindObjectsOfType<Food>())
		{
			Console.WriteLine("  food at " + food.transform.position + " clip " + food.GetComponent<tk2dSpriteAnimator>().clipName
							  + " carrier " + (food.playerOwner != null ? "player " + (food.playerOwner.playerID + 1) : "none"));
		}
		Console.Out.Flush();
	}

	private static T ChildComponent<T>(Transform parent) where T : Component
	{
		foreach (Transform child in parent)
		{
			T component = child.GetComponent<T>();
			if (component != null) return component;
		}
		return null;
	}
}
