/*
 * Tuning numbers for one kind of animal. Each subclass constructor fills them in, AnimalFactory
 * picks the subclass, and Player reads them for movement, dashes, stuns and walls.
 */
using UnityEngine;

public class AnimalBehavior
{
    // Base Values
    public string ANIMAL_TYPE;
    public bool CAN_FLY;
    public float MOVEMENT_SPEED_DEFAULT;
    public float SPEED_SCALE_WITH_FOOD;
    public float SPEED_SCALE_WITH_BABY;
    public float MAX_SPEED;

    public float FRICTION_MOVING;
    public float FRICTION_NOT_MOVING;
    public float FRICTION_DASH;

    public float DASH_FORCE;
    public float DASH_COOLDOWN;
    public float STUN_DURATION;

    // Constants shared across animals
    public float WALL_RESTITUTION;
}
