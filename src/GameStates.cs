/*
 * Integer codes for DataManager.GameState; Player moves only during PLAYING.
 */
using UnityEngine;

public class GameStates : MonoBehaviour
{
	public const int CHAR_SELECT = 0;
	public const int INSTRUCTIONS = 1;
	public const int PRE_GAME = 2;
	public const int PLAYING = 3;
	public const int POST_GAME = 4;
}
