/*
 * Z positions used to layer sprites, from the background at 10 to the UI at -5.
 */
using UnityEngine;

public class ZDepths
{
	public const float BACKGROUND = 10;
	public const float BABIES = -1;
	public const float ANIMALS = -2;
	public const float FOOD = -3;
	public const float CLOUDS = -4;
	public const float UI = -5;
}
