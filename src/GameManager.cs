using UnityEngine;

/// <summary>
/// The scene's root object: holds the managers, sets up a baby and a player for each chosen
/// animal, and spawns food and clouds while PLAYING.
/// </summary>
public class GameManager : MonoBehaviour
{
	private const float FOOD_SPAWN_TIME = 3.0f;
	private const float CLOUD_SPAWN_TIME = 5.0f;
	private const float PLAYER_RADIUS = 30.0f;
	private const float BABY_RADIUS = 40.0f;
	private const float FOOD_RADIUS = 20.0f;

	private static GameManager instance;

	public DataManager dataManager;
	public SoundManager soundManager;
	public EventManager eventManager;

	private float timeUntilFood;
	private float timeUntilCloud;

	public static GameManager GetInstance()
	{
		return instance;
	}

	void Awake()
	{
		instance = this;
		dataManager = gameObject.AddComponent<DataManager>();
		soundManager = gameObject.AddComponent<SoundManager>();
		eventManager = gameObject.AddComponent<EventManager>();
		dataManager.Initialize();
	}

	void Start()
	{
		eventManager.AddEventListener(GameEvent.ON_GAME_END, gameObject, "OnGameEnd");

		int numPlayers = 0;
		for (int i = 0; i < DataManager.MAX_NUM_PLAYERS; i++)
		{
			string type = dataManager.PlayerAnimals[i];
			if (type == string.Empty)
				continue;

			// The first of an animal stays white; repeats take tints 1 to 3
			int tint = 0;
			for (int j = 0; j < i; j++)
			{
				if (dataManager.PlayerAnimals[j] == type) tint++;
			}

			GameObject babyObject = CreateObject("Baby" + (i + 1), "Baby", BABY_RADIUS);
			CreateChild(babyObject, "FoodMeter").AddComponent<tk2dSprite>();
			Baby baby = babyObject.AddComponent<Baby>();
			baby.Initialize(i, tint);

			GameObject playerObject = CreateObject("Player" + (i + 1), "Player", PLAYER_RADIUS);
			CreateChild(playerObject, "StunStars").AddComponent<MeshRenderer>();
			Player player = playerObject.AddComponent<Player>();
			player.myBaby = baby;
			player.Initialize(i, tint);

			numPlayers++;
		}

		dataManager.NumActivePlayers = numPlayers;
		dataManager.GameState = GameStates.PLAYING;
	}

	void Update()
	{
		if (dataManager.GameState == GameStates.PLAYING)
		{
			timeUntilFood -= Time.deltaTime;
			if (timeUntilFood <= 0)
			{
				timeUntilFood = FOOD_SPAWN_TIME;
				GameObject foodObject = CreateObject("Food", "Food", FOOD_RADIUS);
				foodObject.AddComponent<tk2dSprite>();
				foodObject.AddComponent<tk2dSpriteAnimator>();
				Vector3 position = new Vector3(Random.Range(Locations.BOUNDS_LEFT, Locations.BOUNDS_RIGHT),
											   Random.Range(Locations.BOUNDS_BOTTOM, Locations.BOUNDS_TOP),
											   ZDepths.FOOD);
				foodObject.AddComponent<Food>().OnCreated(position, Random.Range(0, 3));
			}

			timeUntilCloud -= Time.deltaTime;
			if (timeUntilCloud <= 0)
			{
				timeUntilCloud = CLOUD_SPAWN_TIME;
				GameObject cloudObject = new GameObject("Cloud");
				cloudObject.AddComponent<tk2dSprite>();
				cloudObject.AddComponent<Cloud>();
			}
		}

		// Eaten food and clouds past the bounds are only flagged isDead; remove them here
		foreach (Food food in FindObjectsOfType<Food>())
		{
			if (food.isDead) Destroy(food.gameObject);
		}
		foreach (Cloud cloud in FindObjectsOfType<Cloud>())
		{
			if (cloud.isDead) Destroy(cloud.gameObject);
		}
	}

	void OnGameEnd(GameEvent gameEvent)
	{
		dataManager.GameState = GameStates.POST_GAME;
		Debug.Log("Winner: " + gameEvent.arguments["type"] + ", tint " + gameEvent.arguments["tint"]);
	}

	private GameObject CreateObject(string name, string tag, float radius)
	{
		GameObject newObject = new GameObject(name);
		newObject.tag = tag;
		newObject.AddComponent<SphereCollider>().radius = radius;
		return newObject;
	}

	private GameObject CreateChild(GameObject parent, string name)
	{
		GameObject child = new GameObject(name);
		child.transform.parent = parent.transform;
		return child;
	}
}
