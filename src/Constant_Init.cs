using System;

/// <summary>
/// The static race state shared by the HUD, the race logic and the menus. It outlives a scene load,
/// so buttoninput.Awake resets what a new race must not inherit.
/// </summary>
[Serializable]
public class Constant_Init
{
	public static int lapCount = 1;
	public static int noOfLaps = 3;
	public static int playerPosition = 1;
	// The player and the four rivals of cPlayerDistanceCrossed, one colour marker each (CarColor0 to
	// CarColor4).
	public static int noOfCars = 5;
	public static int playerCarSpeed;
	public static float playerDistanceCrossed;
	public static float[] cPlayerDistanceCrossed = new float[4];
	// -1 before the countdown, 0 while racing, 1 when the race is won and 2 when it is lost.
	public static int gameState = -1;
	public static bool gamePaused;
	public static int selectedColor;
	public static int selectedCharacter;
	// 0 is English, 1 Spanish.
	public static int selectedLang;
	public static int positiontrackerlength;
}
