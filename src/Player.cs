/*
 * Drives one player-controlled animal. It reads the controller axes and dash button, integrates a
 * per-frame velocity, keeps the animal inside the play area, and carries food from the field to
 * its own baby. Initialize must be called before Update, because it picks the AnimalBehavior
 * tuning, builds the sprite and input names, and resets state. While the game is PLAYING, Update
 * runs UpdateMovement and then UpdateSprite; the angle and speed from the first decide the clip
 * and frame rate in the second. Trigger callbacks handle food pickup, delivery, dash stuns with
 * food theft, and wall pushback.
 */
using UnityEngine;

public class Player : MonoBehaviour
{
    // General vals
    public Baby myBaby;
    public Food foodIAmHolding;

    public int playerID;

    DataManager dataManager;
    tk2dSprite sprite;
    tk2dSpriteAnimator animator;

    Transform stunStars;

    // Stuff from Animals
    AnimalBehavior behavior;

    /// <summary>
    /// Velocity is in units per frame, with positive y meaning up; UpdateSprite shows the Up clip
    /// for 45 to 135 degrees.
    /// </summary>
    float xVel;
    float yVel;
    float radius;
    float angle; // in RADIANS, not degrees
    float speed;
    /// <summary>
    /// Saved so UpdateSprite can mirror the sprite by flipping the sign of the X scale.
    /// </summary>
    float originalScaleX;

    /// <summary>
    /// Both timers count down by deltaTime and can go negative. A value above zero means the player
    /// is stunned or dashing.
    /// </summary>
    float timeWhileStunned;
    /// <summary>
    /// Dash sets this to DASH_COOLDOWN, so the value is both the length of the dash and the wait
    /// before the next one.
    /// </summary>
    float timeUntilDashIsActive;

    #region input strings
    string xAxisString;
    string yAxisString;
    string dashButtonString;
    #endregion

    // INITIALIZE
    public void Initialize(int id, int tint)
    {
        dataManager = GameManager.GetInstance().dataManager;
        playerID = id;

        behavior = AnimalFactory.GetAnimalBehavior(dataManager.PlayerAnimals[playerID]);

        // Create sprite and parent it to our object
        GameObject animal = (GameObject)Instantiate(Resources.Load("Sprites/" + behavior.ANIMAL_TYPE + "Sprite"));
        animal.transform.parent = this.transform;
        animal.transform.localPosition = new Vector3(0, 0, ZDepths.ANIMALS);

        // Set sprite
        sprite = animal.GetComponent<tk2dSprite>();
        sprite.color = AnimalFactory.GetTint(behavior.ANIMAL_TYPE, tint);

        animator = animal.GetComponent<tk2dSpriteAnimator>();
		
		// Set other vars
		stunStars = ObjectUtil.GetChildByName(transform, "StunStars");
		stunStars.renderer.enabled = false;

        // OnWallCollision uses this radius to push the player's edge, not its center, outside a
        // wall.
        radius = GetComponent<SphereCollider>().radius;
        originalScaleX = transform.localScale.x;

        // Input names are 1-based, so playerID 0 reads L_XAxis_1, L_YAxis_1 and A_1.
        xAxisString = "L_XAxis_" + (playerID + 1);
        yAxisString = "L_YAxis_" + (playerID + 1);
        dashButtonString = "A_" + (playerID + 1);

        Reset();
    }
	
	public void Reset()
	{
        transform.localPosition = new Vector3(Locations.PLAYER_BASES[playerID].x, Locations.PLAYER_BASES[playerID].y, transform.localPosition.z);
		
		xVel 			= 0.0f;
		// A tiny downward velocity gives atan2(-0.01, 0) = -90 degrees. The first frame therefore
		// shows the Down clip, and a dash with no stick input goes down.
		yVel 			= -0.01f;
	    angle 			= 0.000f;
	    speed			= 0.0f;
		
		timeWhileStunned = 0.0f;
		timeUntilDashIsActive = 0.0f;
		
		foodIAmHolding = null;
	}
	
	void Update()
	{
		if(dataManager.GameState == GameStates.PLAYING)
		{
			UpdateMovement();
			UpdateSprite();
		}
	}
	
	void UpdateMovement()
	{
		// Update velocity with angle
		angle = Mathf.Atan2(yVel, xVel);
		if (angle > Mathf.PI*2 || angle < -Mathf.PI*2) angle = angle % (Mathf.PI*2);
		
		// Angle and speed are taken before input, dash and the cap change the velocity below, so
		// they describe the velocity left at the end of the previous frame.
		speed = Mathf.Sqrt(xVel * xVel + yVel * yVel);
		
		// Update position
		transform.localPosition = new Vector3(transform.localPosition.x + xVel, transform.localPosition.y + yVel, transform.localPosition.z);
		
		// Left bounds
		if(transform.localPosition.x < Locations.BOUNDS_LEFT)
		{
			// Only the first side found out of range, checked in the order left, right, bottom,
			// top, is corrected per frame. The position is clamped and the velocity reversed at a
			// tenth of its size: with WALL_RESTITUTION 0.1, an xVel of -5 becomes 0.5.
			transform.localPosition = new Vector3(Locations.BOUNDS_LEFT, transform.localPosition.y, transform.localPosition.z);
            xVel *= -behavior.WALL_RESTITUTION;
		}
		else if(transform.localPosition.x > Locations.BOUNDS_RIGHT)
		{
			transform.localPosition = new Vector3(Locations.BOUNDS_RIGHT, transform.localPosition.y, transform.localPosition.z);
            xVel *= -behavior.WALL_RESTITUTION;
		}
		else if(transform.localPosition.y < Locations.BOUNDS_BOTTOM)
		{
			transform.localPosition = new Vector3(transform.localPosition.x, Locations.BOUNDS_BOTTOM, transform.localPosition.z);
            yVel *= -behavior.WALL_RESTITUTION;
		}
		else if(transform.localPosition.y > Locations.BOUNDS_TOP)
		{
			transform.localPosition = new Vector3(transform.localPosition.x, Locations.BOUNDS_TOP, transform.localPosition.z);
            yVel *= -behavior.WALL_RESTITUTION;
		}
		
		// Left-right-up-down
		if(canMove())
		{
			// A stick pushing against the current motion first zeroes that component, which gives
			// an instant turn. The y test uses > 0 because vertical input is applied negated: with
			// yVel 2 and stick y 0.5, the -1.5 push starts from zero instead.
			if(xVel * Input.GetAxis(xAxisString) < 0) xVel = 0;
			if(yVel * Input.GetAxis(yAxisString) > 0) yVel = 0;
			
			// Each frame adds MOVEMENT_SPEED_DEFAULT times the axis value; the speed cap and
			// friction below limit the total.
			xVel += Input.GetAxis(xAxisString) * (behavior.MOVEMENT_SPEED_DEFAULT);
			yVel += Input.GetAxis(yAxisString) * -(behavior.MOVEMENT_SPEED_DEFAULT);
		}
		
		// Check acting as button
		if(canDash() && Input.GetButtonDown(dashButtonString))
		{
			// Vertical input is negated here, as in the movement step, so the dash direction
			// matches the up-positive velocity.
			Dash(Input.GetAxis(xAxisString), -Input.GetAxis(yAxisString));
		}
		
		// Stunning
		if(isStunned())
		{
            // The sprite wobbles by sin(40t) times min(20, 30t) degrees, where t is the stun time
            // remaining. It swings a full 20 degrees until about 0.67 seconds remain, then fades
            // to zero.
            sprite.transform.localEulerAngles = new Vector3(sprite.transform.localEulerAngles.x, sprite.transform.localEulerAngles.y, Mathf.Sin(timeWhileStunned * 40) * Mathf.Min(20, 30 * timeWhileStunned) );
        }
		else if(stunStars.renderer.enabled)
		{
			// Runs once after a stun ends, because it clears the stars flag; it straightens the
			// sprite out of its last wobble.
			sprite.transform.localEulerAngles = Vector3.zero;
			stunStars.renderer.enabled = false;
		}
		
		// Update timers
        timeUntilDashIsActive -= Time.deltaTime;
		timeWhileStunned -= Time.deltaTime;

        // Clamp speed
        if (!isDashing() && speed > behavior.MAX_SPEED)
        {
            // The cap rebuilds velocity along the heading from the start of the frame. So it tests
            // the previous frame's speed and overrides any turn from this frame's input; for
            // example, a Rabbit at 7.0 is reset to 6.8. Dashes skip the cap.
            xVel = Mathf.Cos(angle) * behavior.MAX_SPEED;
            yVel = Mathf.Sin(angle) * behavior.MAX_SPEED;
        }

        // Friction
        float friction;
        // Friction scales the velocity every frame. A Rabbit dash starts at 16 and after 10 frames
        // at 0.94 is about 8.6.
        if (isDashing())
            friction = behavior.FRICTION_DASH;
        else if (Input.GetAxis(xAxisString) == 0 && Input.GetAxis(yAxisString) == 0)
            friction = behavior.FRICTION_NOT_MOVING;
        else
            friction = behavior.FRICTION_MOVING;

        xVel *= friction;
        yVel *= friction;
    }
	
	public void UpdateSprite()
	{
        // Degrees from atan2 lie between -180 and 180. Exactly ±45 or ±135 matches no branch, so
        // the current clip is kept.
        float degrees = Mathf.Rad2Deg * angle;
        string dashString = isDashing() ? "Dash" : string.Empty;

		// Update sprite frame based on angle (degrees)
		if(degrees > 45 && degrees < 135) // UP
		{
			animator.Play(behavior.ANIMAL_TYPE + "Up" + dashString);
		}
		else if(degrees > -45 && degrees < 45) // RIGHT
		{	
			animator.Play(behavior.ANIMAL_TYPE + "Side" + dashString);
			// Right uses the side clip mirrored by negating the saved X scale; Left restores the
			// original scale.
			transform.localScale = new Vector3(-originalScaleX, transform.localScale.y, transform.localScale.z);
		}
		else if(degrees > -135 && degrees < -45) // DOWN
		{
			animator.Play(behavior.ANIMAL_TYPE + "Down" + dashString);
		}
		else if(degrees > 135 || degrees < -135) // LEFT
		{
			animator.Play(behavior.ANIMAL_TYPE + "Side" + dashString);
			transform.localScale = new Vector3(originalScaleX, transform.localScale.y, transform.localScale.z);
		}
		
		// Adjust playback speed based on speed
        animator.ClipFps = Mathf.Min(30, speed * 10 + 13);
	}

    void Dash(float xInput, float yInput)
    {
		GameManager.GetInstance().soundManager.PlaySound("sfx/Dash", 1.0f);
		
        // While this timer runs, isDashing is true. That blocks movement input, the speed cap and
        // further dashes, and selects dash friction.
        timeUntilDashIsActive = behavior.DASH_COOLDOWN;

        // Stick input beyond 0.1 on either axis sets the dash direction; otherwise the dash
        // follows the current heading.
        if (Mathf.Abs(xInput) > 0.1f || Mathf.Abs(yInput) > 0.1f)
        {
            float dashAngle = Mathf.Atan2(yInput, xInput);
            xVel = Mathf.Cos(dashAngle) * behavior.DASH_FORCE;
            yVel = Mathf.Sin(dashAngle) * behavior.DASH_FORCE;
        }
        else
        {
            xVel = Mathf.Cos(angle) * behavior.DASH_FORCE;
            yVel = Mathf.Sin(angle) * behavior.DASH_FORCE;
        }
    }
	
	public void OnFoodStolen()
	{
		foodIAmHolding = null;
	}
	
	public void GetStunned(float stunDuration)
	{
		// Replaces any remaining stun time rather than adding to it.
		timeWhileStunned = stunDuration;
		stunStars.renderer.enabled = true;
	}
	
	bool canDash()
	{
		// A player holding food cannot dash, so a carrier can neither stun others nor steal.
		return !isDashing()  &&
			   !isStunned()  &&
			   foodIAmHolding == null;
	}
	
	bool canMove()
	{
		return dataManager.GameState == GameStates.PLAYING &&
			   !isDashing()  &&
			   !isStunned();
	}
	
	bool isDashing()
	{
		return timeUntilDashIsActive > 0;
	}

    bool isStunned()
    {
        return timeWhileStunned > 0;
    }

	void OnTriggerEnter(Collider collider)
	{
		// collider with BABY
		if(collider.gameObject.tag == "Baby")
		{
            Baby baby = collider.gameObject.GetComponent<Baby>();
            // Food goes only to this player's own baby; touching another baby does nothing.
            if(foodIAmHolding != null && baby == myBaby)
			{
				myBaby.GetFood(foodIAmHolding);
				foodIAmHolding = null;
			}
		}
		// Collider with FOOD
		else if(collider.gameObject.tag == "Food")
		{
			if(foodIAmHolding == null)
			{
				Food food = collider.gameObject.GetComponent<Food>();
				// Food already carried by another player can be taken only through a dash stun,
				// not by touching it.
				if(food.playerOwner == null) // No other player already has it
				{
					food.TakenByPlayer(this);
				}
			}
		}
		// Collider with PLAYER
		else if(collider.gameObject.tag == "Player")
		{
            OnCollideWithOtherPlayer(collider);
		}
		// Collider with WALL
		else if(collider.gameObject.tag == "Wall")
		{
            OnWallCollision(collider);
		}
    }
	
	void OnTriggerStay(Collider collider)
	{
		// Collider with PLAYER
		if(collider.gameObject.tag == "Player")
		{
			OnCollideWithOtherPlayer(collider);
		}
		// Collider with WALL
		else if(collider.gameObject.tag == "Wall")
		{
			OnWallCollision(collider);
		}
	}

    void OnCollideWithOtherPlayer(Collider collider)
    {
        Player otherPlayer = collider.gameObject.GetComponent<Player>();
        // Only a dashing, empty-handed, unstunned player can stun, and never a target that is
        // already stunned, so repeated Stay calls do not stack a stun. The duration comes from the
        // attacker's STUN_DURATION.
        if (isDashing() && foodIAmHolding == null && !isStunned() && !otherPlayer.isStunned())
        {
            otherPlayer.GetStunned(behavior.STUN_DURATION);
			GameManager.GetInstance().soundManager.PlaySound("sfx/PlayerStunned", 1.0f);
			
			if(foodIAmHolding == null && otherPlayer.foodIAmHolding != null)
				otherPlayer.foodIAmHolding.TakenByPlayer(this);
        }
    }

    void OnWallCollision(Collider collider)
    {
        // Don't bomb off with flying animals
        if (behavior.CAN_FLY)
            return;
			
		float[] distances = new float[4];
		float cX = collider.transform.localPosition.x;
        float cY = collider.transform.localPosition.y;
        float width = collider.GetComponent<BoxCollider>().size.x;
        float height = collider.GetComponent<BoxCollider>().size.y;

        // Check which wall we hit first
        distances[0] = (cY + height / 2) - (transform.localPosition.y - radius);
        distances[1] = (cX + width / 2) - (transform.localPosition.x - radius);
        distances[2] = (transform.localPosition.y + radius) - (cY - height / 2);
		distances[3] = (transform.localPosition.x + radius) - (cX - width / 2);
		
		int wallToReboundFrom = -1;
		float currentBestDistance = 999;
		
		// The smallest overlap wins, so the player is pushed out the shortest way. If every entry
		// is 999 or more, nothing moves. Velocity is left unchanged.
		for(int i = 0; i < 4; i++)
		{
			if(currentBestDistance > distances[i])
			{
				currentBestDistance = distances[i];
				wallToReboundFrom = i;
			}
		}
			
		// Indexes 0 and 2 set only y, placing the circle above or below the box; 1 and 3 set only
		// x, to its right or left. Either way the center ends up exactly one radius from the
		// wall's edge.
		if(wallToReboundFrom == 0) // Bottom
		{
			transform.localPosition = new Vector3(transform.localPosition.x,
												  cY + height / 2 + radius,
												  transform.localPosition.z);
		}
		else if(wallToReboundFrom == 1) // Right
		{
			transform.localPosition = new Vector3(cX + width / 2 + radius,
												  transform.localPosition.y,
												  transform.localPosition.z);
		}
		else if(wallToReboundFrom == 2) // Top
		{
			transform.localPosition = new Vector3(transform.localPosition.x,
												  cY - height / 2 - radius,
												  transform.localPosition.z);
		}
		else if(wallToReboundFrom == 3) // Left
		{
			transform.localPosition = new Vector3(cX - width / 2 - radius,
												  transform.localPosition.y,
												  transform.localPosition.z);
		}
    }
}
