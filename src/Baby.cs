/*
 * Shows a player's baby at its base and counts the food delivered to it. Player hands over carried
 * food through GetFood, and Update then waits the food's timeToEatMe seconds before counting it
 * and advancing the meter sprite. On the sixth food it stops all sounds, plays the victory sound
 * and dispatches ON_GAME_END carrying the player's animal type and tint. Initialize must run
 * before Update, since it builds the sprite and finds the FoodMeter child.
 */
using System.Collections;
using UnityEngine;

public class Baby : MonoBehaviour
{
	/// <summary>
	/// Applied to the animal sprite's X and Y scale only, so a scale of 1 becomes 0.7.
	/// </summary>
	private float BABY_SCALE = 0.7f;
	private const int NUM_FOODS_TO_WIN = 6;

	public Player myPlayer;
	private Food myFood;
    private tk2dSprite foodMeterSprite;
	
	public int babyID;
	private int tintID;
	
	public int numFoodsEaten;
	private float timeSinceGotFood;

    private Vector3 foodMeterSpriteOrigin;

    public void Initialize(int id, int tint)
    {
		babyID = id;
		tintID = tint;

        // Choose type of animal
        string type = AnimalFactory.GetAnimalBehavior(GameManager.GetInstance().dataManager.PlayerAnimals[babyID]).ANIMAL_TYPE;
        // Create sprite and parent it to our object
        GameObject animal = (GameObject)Instantiate(Resources.Load("Sprites/" + type + "Sprite"));
        animal.transform.parent = this.transform;
        // Sits 7 units right of the baby's origin, on the babies' Z layer.
        animal.transform.localPosition = new Vector3(7, 0, ZDepths.BABIES);

        Vector3 curScale = animal.transform.localScale;
        animal.transform.localScale = new Vector3(curScale.x * BABY_SCALE, curScale.y * BABY_SCALE, curScale.z);
		
		// Set foodmeter
		Transform tf = ObjectUtil.GetChildByName(transform, "FoodMeter");
		foodMeterSprite = tf.GetComponent<tk2dSprite>();
        foodMeterSpriteOrigin = foodMeterSprite.transform.localPosition;
		
		// Set sprite
		tk2dSprite sprite = animal.GetComponent<tk2dSprite>();
		sprite.color = AnimalFactory.GetTint(type, tintID);
		
		tk2dSpriteAnimator anim = animal.GetComponent<tk2dSpriteAnimator>();
		anim.Play(type + "Down");

        // Set position
        Reset();
    }
	
	public void Reset()
	{
        transform.localPosition = new Vector3(Locations.PLAYER_BASES[babyID].x, Locations.PLAYER_BASES[babyID].y, transform.localPosition.z);
		myFood = null;
		numFoodsEaten = 0;
	}
	
	void Update()
	{	
		if(myFood != null)
		{
			timeSinceGotFood += Time.deltaTime;
			// Using >= means a frame that overshoots still counts; with the default of 1 second,
			// the food is eaten on the first frame past one second.
			if(timeSinceGotFood >= myFood.timeToEatMe)
			{
                numFoodsEaten++;

                // Foods 1 to 5 show the meter frames meter-1 to meter-5; the sixth ends the game
                // instead.
                if (numFoodsEaten < NUM_FOODS_TO_WIN)
                {
                    GameManager.GetInstance().soundManager.PlaySound("sfx/FoodEaten", 1.0f);
                    foodMeterSprite.SetSprite("meter-" + numFoodsEaten);
                }
                else
                {
                    GameManager.GetInstance().soundManager.StopAllChannels();
                    GameManager.GetInstance().soundManager.PlaySound("sfx/Victory", 1.0f);

                    Hashtable ht = new Hashtable();
                    ht.Add("type", GameManager.GetInstance().dataManager.PlayerAnimals[babyID]);
                    ht.Add("tint", tintID);
                    GameManager.GetInstance().eventManager.DispatchEvent(new GameEvent(GameEvent.ON_GAME_END, ht));
                }

				// Flagging and dropping the food here makes each piece count exactly once.
				myFood.isDead = true;
				myFood = null;
			}
		}

        // With five foods eaten, the meter bobs upward by |sin(5t)|*30, moving between 0 and 30
        // units and repeating about every 0.63 seconds.
        if (numFoodsEaten == (NUM_FOODS_TO_WIN-1))
        {
            foodMeterSprite.transform.localPosition =
                new Vector3(foodMeterSpriteOrigin.x,
                            foodMeterSpriteOrigin.y + Mathf.Abs(Mathf.Sin(Time.time * 5)) * 30,
                            foodMeterSpriteOrigin.z);
        }
	}

	public void GetFood(Food MyFood)
	{
		myFood = MyFood;
		myFood.transform.parent = transform;
		myFood.transform.localPosition = new Vector3(0, 0, ZDepths.FOOD);
		
		GameManager.GetInstance().soundManager.PlaySound("sfx/FoodEating", 1.0f);
		
		timeSinceGotFood = 0;
	}
}
