/*
 * Field layout in a 1024 by 768 space with y pointing up. The four player bases, indexed by player
 * ID, sit near the corners.
 */
using UnityEngine;

public class Locations
{
    public static readonly Vector2[] PLAYER_BASES = new Vector2[]
    {
        new Vector2(80, 668), new Vector2(944, 668), new Vector2(80, 80), new Vector2(944, 80)
    };

    public const int BOUNDS_TOP = 768;
    public const int BOUNDS_RIGHT = 1024;
    public const int BOUNDS_BOTTOM = 0;
    public const int BOUNDS_LEFT = 0;
    public const int HALF_WIDTH = 512;
    public const int HALF_HEIGHT = 384;
}
