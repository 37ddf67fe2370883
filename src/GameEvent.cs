using System.Collections;

public class GameEvent
{
	public const string ON_GAME_END = "ON_GAME_END";

	public string type;
	public Hashtable arguments;

	public GameEvent(string type, Hashtable arguments)
	{
		this.type = type;
		this.arguments = arguments;
	}
}
