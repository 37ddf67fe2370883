/// <summary>
/// Parrot tuning: CAN_FLY makes Player skip the wall pushback. It has the strongest dash, 22, and
/// the longest wait before dashing again, 1.1 seconds.
/// </summary>
public class ParrotBehavior : AnimalBehavior
{ 
	public ParrotBehavior()
	{
		ANIMAL_TYPE          	= "Parrot";
        CAN_FLY                 = true;
		MOVEMENT_SPEED_DEFAULT 	= 3.0f;
		SPEED_SCALE_WITH_FOOD   = 1.0f;
		SPEED_SCALE_WITH_BABY  	= 0.7f;
		MAX_SPEED             	= 5.3f;

		FRICTION_MOVING        	= 0.82f;
		FRICTION_NOT_MOVING    	= 0.86f;
		FRICTION_DASH          	= 0.96f;

		DASH_FORCE            	= 22.0f;
        DASH_COOLDOWN           = 1.10f;
        STUN_DURATION           = 0.6f;

        WALL_RESTITUTION = 0.1f;
	}
}
