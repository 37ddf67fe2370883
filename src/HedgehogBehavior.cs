/// <summary>
/// Hedgehog tuning: a strong per-frame push of 3.0 but the lowest speed cap, 3.8. It has a dash
/// force of 13, a 0.5 second dash window, and inflicts the longest stun, 1.3 seconds.
/// </summary>
public class HedgehogBehavior : AnimalBehavior
{
	public HedgehogBehavior()
	{
		ANIMAL_TYPE          	= "Hedgehog";
        CAN_FLY                 = false;
		MOVEMENT_SPEED_DEFAULT 	= 3.0f;
		SPEED_SCALE_WITH_FOOD 	= 1.3f;
		SPEED_SCALE_WITH_BABY  	= 0.7f;
		MAX_SPEED             	= 3.8f;

		FRICTION_MOVING        	= 0.82f;
		FRICTION_NOT_MOVING    	= 0.92f;
		FRICTION_DASH          	= 0.96f;

		DASH_FORCE            	= 13.0f;
        DASH_COOLDOWN           = 0.50f;
        STUN_DURATION           = 1.3f;

		WALL_RESTITUTION       	= 0.1f;
	}
}
