/// <summary>
/// Beaver tuning: a weak per-frame push of 0.25 with moving friction 0.99, so it builds speed
/// slowly toward a 7.6 cap. It inflicts a 0.9 second stun.
/// </summary>
public class BeaverBehavior : AnimalBehavior
{ 
	public BeaverBehavior()
	{
        ANIMAL_TYPE				= "Beaver";
        CAN_FLY                 = false;
		MOVEMENT_SPEED_DEFAULT  = 0.25f;
		SPEED_SCALE_WITH_FOOD   = 1.0f;
		SPEED_SCALE_WITH_BABY   = 0.7f;
		MAX_SPEED               = 7.6f;

		FRICTION_MOVING         = 0.99f;
		FRICTION_NOT_MOVING     = 0.94f;
		FRICTION_DASH           = 0.97f;

		DASH_FORCE              = 8.0f;
        DASH_COOLDOWN           = 0.40f;
        STUN_DURATION           = 0.9f;

		WALL_RESTITUTION        = 0.1f;
	}
}
