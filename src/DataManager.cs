using UnityEngine;

public class DataManager : MonoBehaviour
{
    public static int MAX_NUM_PLAYERS = 4;
	
	// --- GETTERS AND SETTERS --- //
	
	// CHAR_SELECT
	// INSTRUCTIONS
	// PRE_GAME
	// PLAYING
	// POST_GAME
	public int GameState						{ get; set; }
	
    public string[] PlayerAnimals { get; set; } // Animal type
    public int NumActivePlayers { get; set; } // Number of players currently playing
    public int Score { get; set; } // For last game

    void OnDestroy()
    {
    }

    /// <summary>
    /// Allocates only on the first call, so later calls keep chosen animals; unchosen slots stay
    /// empty strings.
    /// </summary>
    public void Initialize()
    {
        if (PlayerAnimals == null)
        {
            PlayerAnimals = new string[MAX_NUM_PLAYERS];

            for (int i = 0; i < PlayerAnimals.Length; i++)
            {
                PlayerAnimals[i] = string.Empty;
            }
        }
    }
}
