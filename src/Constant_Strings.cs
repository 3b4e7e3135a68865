/*
 * Holds the label strings as static fields that setLanguageStrings fills for a language index.
 * setSystemLanguage only sets Constant_Init.selectedLang from the device language. The strings
 * change only when setLanguageStrings is called again.
 */
using System;
using UnityEngine;

/// <summary>
/// The labels' strings in the selected language: 0 is English, 1 Spanish.
/// </summary>
[Serializable]
public class Constant_Strings
{
	public static string MAIN_MENU;
	public static string NEXT_LEVEL;
	public static string RESTART;
	public static string RESUME;
	public static string RETRY;
	public static string TOUCH_TO_START;
	public static string PAUSED;
	public static string WINNER;
	public static string LOOSER;
	public static string TRY_NEXT_TIME;
	public static string FIRST_PLACE;
	public static string SECOND_PLACE;
	public static string THIRD_PLACE;
	public static string LAP;
	public static string SPEED;
	public static string KM_HR;
	public static string POSITION;

	/// <summary>
	/// Any index other than 1 gives English.
	/// </summary>
	public static void setLanguageStrings(int lang)
	{
		// Both branches set every field, so each call replaces all the strings and none keeps the
		// earlier language.
		if (lang == 1)
		{
			MAIN_MENU = "Menú principal";
			NEXT_LEVEL = "Siguiente nivel";
			RESTART = "Reiniciar";
			RESUME = "Continuar";
			RETRY = "Reintentar";
			TOUCH_TO_START = "Toca para empezar";
			PAUSED = "PAUSA";
			WINNER = "GANADOR";
			LOOSER = "PERDEDOR";
			TRY_NEXT_TIME = "Inténtalo otra vez";
			FIRST_PLACE = "1.er puesto";
			SECOND_PLACE = "2.º puesto";
			THIRD_PLACE = "3.er puesto";
			LAP = "Vuelta";
			SPEED = "Velocidad";
			// The leading space lets the unit follow a number directly, as in "57 km/h".
			KM_HR = " km/h";
			POSITION = "Posición";
		}
		else
		{
			MAIN_MENU = "Main Menu";
			NEXT_LEVEL = "Next Level";
			RESTART = "Restart";
			RESUME = "Resume";
			RETRY = "Retry";
			TOUCH_TO_START = "Touch to start";
			PAUSED = "PAUSED";
			WINNER = "WINNER";
			LOOSER = "LOSER";
			TRY_NEXT_TIME = "Try next time";
			FIRST_PLACE = "1st Place";
			SECOND_PLACE = "2nd Place";
			THIRD_PLACE = "3rd Place";
			LAP = "Lap";
			SPEED = "Speed";
			KM_HR = " km/h";
			POSITION = "Position";
		}
	}

	/// <summary>
	/// Picks the language from the device's: Spanish gives 1, anything else 0.
	/// </summary>
	public static void setSystemLanguage()
	{
		// A fr-FR culture parses as no listed language, so it gives 0 just as English does.
		Constant_Init.selectedLang = Application.systemLanguage == SystemLanguage.Spanish ? 1 : 0;
	}
}
