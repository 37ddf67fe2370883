/// <summary>
/// Rabbit tuning, which is also the fallback for unknown names. Its dash force of 16 decays by 0.94
/// per frame over a 0.62 second window, and it inflicts the shortest stun, 0.4 seconds.
/// </summary>
public class RabbitBehavior : AnimalBehavior
{
	public RabbitBehavior()
	{
		ANIMAL_TYPE          	= "Rabbit";
        CAN_FLY                 = false;
		MOVEMENT_SPEED_DEFAULT 	= 3.0f;
		SPEED_SCALE_WITH_FOOD   = 1.0f;
		SPEED_SCALE_WITH_BABY  	= 0.7f;
		MAX_SPEED             	= 6.8f;

		FRICTION_MOVING        	= 0.82f;
		FRICTION_NOT_MOVING    	= 0.86f;
		FRICTION_DASH          	= 0.94f;

		DASH_FORCE            	= 16.0f;
        DASH_COOLDOWN           = 0.62f;
        STUN_DURATION           = 0.4f;

        WALL_RESTITUTION = 0.1f;
	}
}
