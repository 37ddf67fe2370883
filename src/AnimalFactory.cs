/*
 * Maps an animal type name to a behavior object and to a sprite tint color. Player and Baby both
 * pass the stored player animal string through GetAnimalBehavior and then use the returned
 * ANIMAL_TYPE to build sprite names and call GetTint. As a result, a name that is not listed falls
 * back to Rabbit in both places.
 */
using UnityEngine;

public class AnimalFactory
{
	public AnimalFactory()
	{
	}

	public static AnimalBehavior GetAnimalBehavior(string type)
	{
		if (type == "Rabbit")
		{
			return new RabbitBehavior();
		}
		else if (type == "Beaver")
		{
			return new BeaverBehavior();
		}
		else if (type == "Hedgehog")
		{
			return new HedgehogBehavior();
		}
		else if (type == "Parrot")
		{
			return new ParrotBehavior();
		}
		else
		{
			// Any other name, such as one never set, yields Rabbit, so callers never get null
			// here.
			return new RabbitBehavior();
		}
	}

	 /// <summary>
	 /// Tint 1 to 3 picks a per-animal color. Any other tint, or an unknown type, gives white,
	 /// which leaves the sprite's own colors unchanged.
	 /// </summary>
	 public static Color GetTint(string type, int tint)
	{
		if (type == "Rabbit")
		{
			if (tint == 1) return new Color(1.0f, 0.3f, 0.3f);
			if (tint == 2) return new Color(0.3f, 0.3f, 1.0f);
			if (tint == 3) return new Color(0.9f, 0.9f, 0.3f);
			return new Color(1.0f, 1.0f, 1.0f);
		}
		else if (type == "Beaver")
		{
			if (tint == 1) return new Color(1.0f, 0.3f, 0.3f);
			if (tint == 2) return new Color(0.3f, 1.0f, 0.3f);
			if (tint == 3) return new Color(0.3f, 0.3f, 1.0f);
			return new Color(1.0f, 1.0f, 1.0f);
		}
		else if (type == "Hedgehog")
		{
			if (tint == 1) return new Color(1.0f, 0.3f, 0.3f);
			if (tint == 2) return new Color(0.3f, 1.0f, 0.3f);
			if (tint == 3) return new Color(0.3f, 0.3f, 1.0f);
			return new Color(1.0f, 1.0f, 1.0f);
		}
		else if (type == "Parrot")
		{
			if (tint == 1) return new Color(1.0f, 0.1f, 0.1f);
			if (tint == 2) return new Color(0.2f, 0.2f, 0.2f);
			if (tint == 3) return new Color(0.0f, 1.0f, 0.0f);
			return new Color(1.0f, 1.0f, 1.0f);
		}
		else
		{
			// Just show normal color
			return new Color(1.0f, 1.0f, 1.0f);
		}
	}
}
