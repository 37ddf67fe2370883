using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// One test for each job of shared/JOBS.md, run through GameManager as the scene would, then the
/// rules the jobs rest on.
/// </summary>
public class GameTests
{
	private StringWriter output = new StringWriter();
	private GameManager gameManager;

	// The scene's GameManager with the animals chosen for slots 1.., after its first frame
	private void StartRound(params string[] animals)
	{
		Scene.Clear();
		UnityEngine.Random.InitState(1);
		Console.SetOut(output);
		gameManager = new GameObject("GameManager").AddComponent<GameManager>();
		for (int i = 0; i < animals.Length; i++)
		{
			gameManager.dataManager.PlayerAnimals[i] = animals[i];
		}
		Scene.Step(1);
	}

	private Player GetPlayer(int id)
	{
		return UnityEngine.Object.FindObjectsOfType<Player>().Single(p => p.playerID == id);
	}

	private Food SpawnedFood()
	{
		Food food;
		while ((food = UnityEngine.Object.FindObjectsOfType<Food>().FirstOrDefault(f => f.playerOwner == null)) == null)
		{
			Scene.Step(1);
		}
		return food;
	}

	// The sprite object that Initialize parents to a player or baby
	private Transform Animal(Component owner)
	{
		return owner.transform.Cast<Transform>().Single(t => t.GetComponent<tk2dSpriteAnimator>() != null);
	}

	private string Clip(Component owner)
	{
		return Animal(owner).GetComponent<tk2dSpriteAnimator>().clipName;
	}

	private int Count(string text)
	{
		return output.ToString().Split('\n').Count(line => line.Trim() == text);
	}

	private void TakeFood(Player player, Food food)
	{
		food.transform.localPosition = player.transform.localPosition;
		Scene.Step(1);
	}

	[Fact]
	public void StartRound_GivesEachChosenSlotAPlayerAndBabyAtItsBase()
	{
		// Slot 2 left empty, as when one pad has no player
		StartRound("Rabbit", "", "Rabbit", "Parrot");
		Scene.Step(1); // the new players' first Update

		Assert.Equal(GameStates.PLAYING, gameManager.dataManager.GameState);
		Assert.Equal(3, gameManager.dataManager.NumActivePlayers);
		Assert.Equal(new[] { 0, 2, 3 }, UnityEngine.Object.FindObjectsOfType<Player>().Select(p => p.playerID).OrderBy(id => id));
		foreach (Baby baby in UnityEngine.Object.FindObjectsOfType<Baby>())
		{
			Assert.Equal(Locations.PLAYER_BASES[baby.babyID].x, baby.transform.position.x);
			Assert.Equal(Locations.PLAYER_BASES[baby.babyID].y, baby.transform.position.y);
			Assert.Equal(gameManager.dataManager.PlayerAnimals[baby.babyID] + "Down", Clip(baby));
		}
		Player repeat = GetPlayer(2);
		Assert.Equal(80, repeat.transform.position.x, 1);
		Assert.Equal(80, repeat.transform.position.y, 1);
		Assert.Equal("RabbitDown", Clip(repeat));
		Assert.Equal(new Color(1.0f, 0.3f, 0.3f), Animal(repeat).GetComponent<tk2dSprite>().color);
		Assert.Equal("ParrotDown", Clip(GetPlayer(3)));
		Assert.Equal(new Color(1.0f, 1.0f, 1.0f), Animal(GetPlayer(3)).GetComponent<tk2dSprite>().color);

		// A baby for the empty slot falls back to the rabbit, as a player does
		GameObject spare = new GameObject("Baby2");
		new GameObject("FoodMeter").AddComponent<tk2dSprite>().transform.parent = spare.transform;
		Baby unchosen = spare.AddComponent<Baby>();
		unchosen.Initialize(1, 0);
		Assert.Equal("RabbitDown", Clip(unchosen));
	}

	[Fact]
	public void Move_FollowsTheStickUpToTheSpeedCap_AndBouncesOffTheEdge()
	{
		StartRound("Rabbit");
		Player player = GetPlayer(0);

		Input.SetAxis("L_XAxis_1", 1);
		Scene.Step(30);
		float x = player.transform.position.x;
		Scene.Step(10);
		Assert.InRange(player.transform.position.x - x, 50, 70); // uncapped it would near 137
		Assert.Equal("RabbitSide", Clip(player));
		Assert.Equal(-1, player.transform.localScale.x);
		Assert.Equal(30, Animal(player).GetComponent<tk2dSpriteAnimator>().ClipFps);

		Input.SetAxis("L_XAxis_1", -1);
		Scene.Step(120);
		Assert.InRange(player.transform.position.x, Locations.BOUNDS_LEFT, 10);
		Assert.Equal(1, player.transform.localScale.x);

		Input.SetAxis("L_XAxis_1", 0);
		Input.SetAxis("L_YAxis_1", -1);
		Scene.Step(5);
		Assert.Equal("RabbitUp", Clip(player));
	}

	[Fact]
	public void Dash_GoesAlongTheHeadingOrTheStick_OncePerCooldown()
	{
		StartRound("Rabbit");
		Player player = GetPlayer(0);
		float y = player.transform.position.y;

		Input.PressButton("A_1");
		Scene.Step(1);
		Assert.Equal("RabbitDownDash", Clip(player));
		Input.PressButton("A_1");
		Scene.Step(30);
		Assert.True(y - player.transform.position.y > 150);
		Assert.Equal(1, Count("[sound] Dash"));

		Scene.Step(10);
		Input.SetAxis("L_XAxis_1", 1);
		Input.PressButton("A_1");
		Scene.Step(2);
		Assert.Equal(2, Count("[sound] Dash"));
		Assert.Equal("RabbitSideDash", Clip(player));
	}

	[Fact]
	public void Food_AppearsAndIsCarriedByThePlayerTouchingIt()
	{
		StartRound("Rabbit");
		Player player = GetPlayer(0);
		Food food = SpawnedFood();

		Assert.Equal(1, Count("[sound] FoodAppear"));
		Assert.Contains(food.GetComponent<tk2dSpriteAnimator>().clipName, new[] { "Acorn", "Apple", "Carrot" });
		Assert.InRange(food.transform.position.x, Locations.BOUNDS_LEFT, Locations.BOUNDS_RIGHT);
		Assert.InRange(food.transform.position.y, Locations.BOUNDS_BOTTOM, Locations.BOUNDS_TOP);

		food.OnCreated(player.transform.position + new Vector3(40, 0, 0), 2);
		Scene.Step(1);
		Assert.Same(player, food.playerOwner);
		Assert.Same(food, player.foodIAmHolding);
		Assert.Same(player.transform, food.transform.parent);
		Assert.Equal("CarrotFull", food.GetComponent<tk2dSpriteAnimator>().clipName);
		Assert.Equal(1, Count("[sound] FoodPickup"));
	}

	[Fact]
	public void Dash_IntoACarrier_StunsItAndStealsItsFood()
	{
		StartRound("Rabbit", "Beaver");
		Player dasher = GetPlayer(0);
		Player carrier = GetPlayer(1);
		carrier.transform.localPosition = dasher.transform.localPosition + new Vector3(100, 0, 0);
		Food food = SpawnedFood();
		TakeFood(carrier, food);

		Input.SetAxis("L_XAxis_1", 1);
		Input.PressButton("A_1");
		Scene.Step(5);
		Assert.True(ObjectUtil.GetChildByName(carrier.transform, "StunStars").renderer.enabled);
		Assert.NotEqual(0, Animal(carrier).localEulerAngles.z);
		Assert.Equal(1, Count("[sound] PlayerStunned"));
		Assert.Same(dasher, food.playerOwner);
		Assert.Same(food, dasher.foodIAmHolding);
		Assert.Null(carrier.foodIAmHolding);

		float x = carrier.transform.position.x;
		Input.SetAxis("L_XAxis_2", 1);
		Scene.Step(10);
		Assert.Equal(x, carrier.transform.position.x, 1);

		Scene.Step(15); // the rabbit's 0.4 s stun is over
		Assert.False(ObjectUtil.GetChildByName(carrier.transform, "StunStars").renderer.enabled);
		Assert.Equal(0, Animal(carrier).localEulerAngles.z);
	}

	[Fact]
	public void FeedingTheBabySixFoods_FillsItsMeterAndWinsTheGame()
	{
		StartRound("Parrot", "Parrot");
		Player player = GetPlayer(1);
		Baby baby = player.myBaby;
		Transform meter = ObjectUtil.GetChildByName(baby.transform, "FoodMeter");

		for (int eaten = 1; eaten <= 6; eaten++)
		{
			Food food = SpawnedFood();
			player.transform.localPosition = new Vector3(500, 600, 0);
			TakeFood(player, food);
			player.transform.localPosition = baby.transform.localPosition;
			Scene.Step(1);
			Assert.Null(player.foodIAmHolding);
			Assert.Equal(eaten, Count("[sound] FoodEating"));

			Scene.Step(62);
			Assert.Equal(eaten, baby.numFoodsEaten);
			Assert.DoesNotContain(food, UnityEngine.Object.FindObjectsOfType<Food>());
			if (eaten < 6)
			{
				Assert.Equal("meter-" + eaten, meter.GetComponent<tk2dSprite>().spriteName);
				Assert.Equal(eaten, Count("[sound] FoodEaten"));
			}
			if (eaten == 5)
			{
				float y = meter.localPosition.y;
				Scene.Step(10);
				Assert.NotEqual(y, meter.localPosition.y);
			}
		}
		Assert.Equal(GameStates.POST_GAME, gameManager.dataManager.GameState);
		Assert.Equal(1, Count("Winner: Parrot, tint 1"));
		AudioSource playing = UnityEngine.Object.FindObjectsOfType<AudioSource>().Single(source => source.isPlaying);
		Assert.Equal("Victory", playing.clip.name);

		Input.SetAxis("L_XAxis_2", 1);
		Scene.Step(10);
		Assert.Equal(baby.transform.localPosition.x, player.transform.localPosition.x, 1);
	}

	[Fact]
	public void Wall_PushesOutWalkersOnTheNearSide_AndLetsParrotsOver()
	{
		StartRound("Rabbit", "Parrot");
		GameObject wall = new GameObject("Wall");
		wall.tag = "Wall";
		wall.AddComponent<BoxCollider>().size = new Vector3(200, 100, 1);
		wall.transform.localPosition = new Vector3(512, 384, 0);

		GetPlayer(0).transform.localPosition = new Vector3(400, 384, 0);
		GetPlayer(1).transform.localPosition = new Vector3(400, 384, 0);
		Scene.Step(1);
		Assert.Equal(412 - 30, GetPlayer(0).transform.position.x, 1);
		Assert.Equal(400, GetPlayer(1).transform.position.x, 1);
	}

	[Fact]
	public void Cloud_DriftsAcrossFromASide_AndIsRemovedPastTheBounds()
	{
		StartRound("Rabbit");
		Scene.Step(1);
		Cloud cloud = UnityEngine.Object.FindObjectsOfType<Cloud>().Single();
		float start = cloud.transform.position.x;
		Assert.True(start < -296 || start > 1296);
		Assert.Contains(cloud.GetComponent<tk2dSprite>().spriteName, new[] { "cloud1", "cloud2" });

		Scene.Step(1700);
		Assert.True(start < 0 ? cloud.transform.position.x >= 1300 : cloud.transform.position.x <= -300);
		Assert.DoesNotContain(cloud, UnityEngine.Object.FindObjectsOfType<Cloud>());
	}

	private class Traced : ExtendedMonoBehaviour
	{
		public Rigidbody CachedBody { get { return _cachedRigidBody; } }
		public void Say() { trace("hp", 3); }
	}

	[Fact]
	public void ExtendedMonoBehaviour_CachesItsPartsAndTracesItsArguments()
	{
		StartRound();
		GameObject traced = new GameObject("Traced");
		Rigidbody body = traced.AddComponent<Rigidbody>();
		Traced behaviour = traced.AddComponent<Traced>();
		behaviour.Say();
		Assert.Same(body, behaviour.CachedBody);
		Assert.Equal(1, Count("hp, 3"));
	}

	[Fact]
	public void AnimalFactory_FallsBackToRabbit_AndTintsPerAnimal()
	{
		Assert.Equal("Rabbit", AnimalFactory.GetAnimalBehavior("").ANIMAL_TYPE);
		Assert.Equal("Rabbit", AnimalFactory.GetAnimalBehavior("Dog").ANIMAL_TYPE);
		Assert.Equal("Hedgehog", AnimalFactory.GetAnimalBehavior("Hedgehog").ANIMAL_TYPE);

		Color red = new Color(1.0f, 0.3f, 0.3f), green = new Color(0.3f, 1.0f, 0.3f), blue = new Color(0.3f, 0.3f, 1.0f);
		var tints = new (string, Color[])[]
		{
			("Rabbit", new[] { red, blue, new Color(0.9f, 0.9f, 0.3f) }),
			("Beaver", new[] { red, green, blue }),
			("Hedgehog", new[] { red, green, blue }),
			("Parrot", new[] { new Color(1.0f, 0.1f, 0.1f), new Color(0.2f, 0.2f, 0.2f), new Color(0.0f, 1.0f, 0.0f) }),
		};
		Color white = new Color(1.0f, 1.0f, 1.0f);
		foreach ((string type, Color[] colors) in tints)
		{
			Assert.Equal(white, AnimalFactory.GetTint(type, 0));
			for (int tint = 1; tint <= 3; tint++) Assert.Equal(colors[tint - 1], AnimalFactory.GetTint(type, tint));
			Assert.Equal(white, AnimalFactory.GetTint(type, 4));
		}
		Assert.Equal(white, AnimalFactory.GetTint("Dog", 1));
	}

	[Fact]
	public void CarriedFood_IsNotTakenByTouch_NorDashed_NorFedToAnotherBaby()
	{
		StartRound("Rabbit", "Beaver");
		Player other = GetPlayer(0);
		Player carrier = GetPlayer(1);
		carrier.transform.localPosition = new Vector3(500, 600, 0);
		Food food = SpawnedFood();
		TakeFood(carrier, food);

		other.transform.localPosition = carrier.transform.localPosition;
		Scene.Step(1);
		Assert.Same(carrier, food.playerOwner);

		Input.PressButton("A_2");
		Scene.Step(1);
		Assert.Equal(0, Count("[sound] Dash"));

		carrier.transform.localPosition = other.myBaby.transform.localPosition;
		Scene.Step(70);
		Assert.Same(food, carrier.foodIAmHolding);
		Assert.Equal(0, other.myBaby.numFoodsEaten);
	}
}
