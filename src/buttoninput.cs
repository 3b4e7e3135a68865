/*
 * Drives the in-race touch interface for one player car: it resets the shared race state in
 * Constant_Init when the scene loads, scales and localises the HUD, and runs the start countdown.
 * Each frame LateUpdate tests new touches against the on-screen GUITexture buttons and switches
 * between the driving HUD, the pause overlay and the end-of-race screens by toggling enabled
 * flags. Those flags also decide which buttons respond, since every hit test also checks enabled.
 * The race moves through Constant_Init.gameState: runCountdown takes it from -1 to 0, and when it
 * reads 1 or 2 LateUpdate builds the winning or losing screen once. A nitro tap swaps the car's
 * speed and torque limits for a timed boost, and a second coroutine blocks further taps while the
 * button refills.
 */
using System;
using System.Collections;
using Boo.Lang.Runtime;
using UnityEngine;

/// <summary>
/// RequireComponent makes Unity add a CarController to this object if it has none; the car that is
/// actually driven is the one assigned to PlayerCarController.
/// </summary>
[Serializable]
[RequireComponent(typeof(CarController))]
public class buttoninput : MonoBehaviour
{
	public GUIText laplabel;
	public GUIText MAINMENU_TEXT;
	public GUIText NEXTLEVEL_TEXT;
	public GUIText PAUSEDTITLE_TEXT;
	public GUIText RESTART_TEXT;
	public GUIText RESUME_TEXT;
	public GUIText RETRY_TEXT;
	public GUIText TOUCHTOSTART_TEXT;
	public GUIText WINNER_TEXT;
	public GUIText PLACE_TEXT;
	public GUITexture reversebutton;
	public GUITexture racebutton;
	public GUITexture NitroButton;
	public GUITexture ExitToMainMenu;
	public GUITexture Restart;
	public GUITexture Retry;
	public GUITexture Resume;
	public GUITexture NextLevel;
	public GUITexture TransparentScreen;
	public GUITexture paused_title;
	public GUITexture PauseButton;
	public GUITexture LevelStartButton;
	public GUITexture onetwothreego;
	public Texture2D oneNumber;
	public Texture2D twoNumber;
	public Texture2D threeNumber;
	public Texture2D go;
	public Font button_font;
	public Font title_font;
	public Font button_font_ipad;
	public Font title_font_ipad;
	public Font none_font;
	public GUITexture CarColor0;
	public GUITexture CarColor1;
	public GUITexture CarColor2;
	public GUITexture CarColor3;
	public GUITexture CarColor4;
	public GUITexture PositionTrackBar;
	/// <summary>
	/// Starts true and is cleared the first time an end screen is built, so that screen is set up
	/// in one frame only.
	/// </summary>
	private bool endScreenNotShown;
	public ParticleSystem nitroAnim1;
	public ParticleSystem nitroAnim2;
	/// <summary>
	/// Cleared while the nitro button refills; a nitro tap is ignored unless this is true.
	/// </summary>
	public bool allowNitro;
	/// <summary>
	/// Refill frames for the nitro button, each shown for six seconds; their count sets the
	/// cooldown length.
	/// </summary>
	public Texture2D[] nitroFill;
	public Texture2D nitroFilled;
	private AudioSource ButtonAudio;
	public AudioClip ButtonClip;
	/// <summary>
	/// Set by setButtonPositionsForiPhone on wide screens and read by setLabelText to pick the
	/// larger fonts, so the scaling step must run first.
	/// </summary>
	public bool isipadMode;
	public CarController PlayerCarController;
	public Renderer PlayerCarRenderer;
	public Renderer PlayerCarRenderer2;
	public Renderer PlayerCarRenderer_tyre1;
	public Renderer PlayerCarRenderer_tyre2;
	public Renderer PlayerCarRenderer_tyre3;
	public Renderer CharacterRenderer1;
	public Renderer CharacterRenderer2;
	public Texture2D[] PlayerCarColor;
	public Texture2D[] CharacterColor;
	/// <summary>
	/// Captured in Awake before any nitro can apply, so waitAndStopNitro can restore the car's own
	/// limits.
	/// </summary>
	private float playerDefaultMaxSpeed;
	private float playerDefaultMaxTorgue;
	/// <summary>
	/// The constructor sets defaults of 60 and 45; values saved in the inspector replace them when
	/// the component is deserialised.
	/// </summary>
	public float playerNitroMaxSpeed;
	public float playerNitroMaxTorgue;
	/// <summary>
	/// True means the countdown has not been started yet; both countdown paths test it and clear it
	/// before starting runCountdown.
	/// </summary>
	public bool flag;

	public virtual void Main()
	{
	}

	public buttoninput()
	{
		// Constructor defaults, applied before Unity loads any serialised field values.
		endScreenNotShown = true;
		allowNitro = true;
		playerNitroMaxSpeed = 60f;
		playerNitroMaxTorgue = 45f;
		flag = true;
	}

	public virtual void Awake()
	{
		// The Constant_Init values are static and survive a scene reload, so each Restart or Retry
		// reload needs them reset here. Otherwise lap, distance and pause state would carry over
		// from the previous race.
		Constant_Init.lapCount = 1;
		Constant_Init.playerDistanceCrossed = 0;
		Constant_Init.cPlayerDistanceCrossed = new float[4];
		// -1 holds the race before the start; runCountdown sets it to 0 when the count ends.
		Constant_Init.gameState = -1;
		Constant_Init.gamePaused = false;
		// Read before any nitro tap can raise them, so these are the car's normal limits.
		playerDefaultMaxSpeed = PlayerCarController.maxSpeed;
		playerDefaultMaxTorgue = PlayerCarController.maxTorque;
		// The selected colour indexes PlayerCarColor for the body and tyre materials, and the
		// selected character indexes CharacterColor; both must be within their arrays' lengths.
		PlayerCarRenderer.materials[0].SetTexture("_MainTex", PlayerCarColor[Constant_Init.selectedColor]);
		PlayerCarRenderer2.materials[0].SetTexture("_MainTex", PlayerCarColor[Constant_Init.selectedColor]);
		PlayerCarRenderer_tyre1.materials[0].SetTexture("_MainTex", PlayerCarColor[Constant_Init.selectedColor]);
		PlayerCarRenderer_tyre2.materials[0].SetTexture("_MainTex", PlayerCarColor[Constant_Init.selectedColor]);
		PlayerCarRenderer_tyre3.materials[0].SetTexture("_MainTex", PlayerCarColor[Constant_Init.selectedColor]);
		CharacterRenderer1.materials[0].SetTexture("_MainTex", CharacterColor[Constant_Init.selectedCharacter]);
		CharacterRenderer2.materials[0].SetTexture("_MainTex", CharacterColor[Constant_Init.selectedCharacter]);
		// Turns off Unity's OnGUI layout pass for this behaviour.
		useGUILayout = false;
	}

	public virtual void Start()
	{
		bool flag = true;
		// -1 is the default when no language has been saved; in that case the system language is
		// used instead.
		int savedLang = PlayerPrefs.GetInt("SelectedLang", -1);
		if (savedLang == -1)
		{
			Constant_Strings.setSystemLanguage();
		}
		else
		{
			Constant_Init.selectedLang = savedLang;
		}
		// Fills the Constant_Strings values that setLabelText reads later in this method.
		Constant_Strings.setLanguageStrings(Constant_Init.selectedLang);
		// Hides every HUD, pause and end-screen element first, so each branch below only has to
		// turn on what it needs.
		Restart.enabled = false;
		Retry.enabled = false;
		Resume.enabled = false;
		NextLevel.enabled = false;
		ExitToMainMenu.enabled = false;
		laplabel.enabled = false;
		MAINMENU_TEXT.enabled = false;
		NEXTLEVEL_TEXT.enabled = false;
		RESTART_TEXT.enabled = false;
		RESUME_TEXT.enabled = false;
		RETRY_TEXT.enabled = false;
		onetwothreego.enabled = false;
		PAUSEDTITLE_TEXT.enabled = false;
		WINNER_TEXT.enabled = false;
		PLACE_TEXT.enabled = false;
		racebutton.enabled = false;
		reversebutton.enabled = false;
		NitroButton.enabled = false;
		CarColor0.enabled = false;
		CarColor1.enabled = false;
		CarColor2.enabled = false;
		CarColor3.enabled = false;
		CarColor4.enabled = false;
		PositionTrackBar.enabled = false;
		PauseButton.enabled = false;
		TransparentScreen.enabled = false;
		paused_title.enabled = false;
		GC.Collect();
		// Adds an AudioSource for the tap sound; every button branch in LateUpdate plays it.
		ButtonAudio = (AudioSource)gameObject.AddComponent(typeof(AudioSource));
		ButtonAudio.loop = false;
		ButtonAudio.playOnAwake = false;
		ButtonAudio.clip = ButtonClip;
		ButtonAudio.volume = 0.8f;
		ButtonAudio.rolloffMode = AudioRolloffMode.Linear;
		// The field defaults to true, so a fresh scene shows the driving HUD and starts the
		// countdown at once, with the start button and its prompt hidden.
		if (this.flag == flag)
		{
			laplabel.enabled = true;
			racebutton.enabled = true;
			reversebutton.enabled = true;
			NitroButton.enabled = true;
			CarColor0.enabled = true;
			CarColor1.enabled = true;
			CarColor2.enabled = true;
			CarColor3.enabled = true;
			CarColor4.enabled = true;
			PositionTrackBar.enabled = true;
			PauseButton.enabled = true;
			LevelStartButton.enabled = false;
			onetwothreego.enabled = true;
			TOUCHTOSTART_TEXT.enabled = false;
			TransparentScreen.enabled = false;
			paused_title.enabled = false;
			PAUSEDTITLE_TEXT.enabled = false;
			this.flag = false;
			StartCoroutine(runCountdown());
		}
		else
		{
			// A scene that clears the field waits on LevelStartButton and "touch to start". Setting
			// it lets that button's branch start the countdown, once.
			this.flag = flag;
		}
		// Must run before setLabelText, because it sets isipadMode, which decides the fonts.
		setButtonPositionsForiPhone();
		setLabelText();
		// Uses the track bar's height after scaling, minus a 25th. For example, a scaled height of
		// 200 gives 200 - 8 = 192.
		Constant_Init.positiontrackerlength = (int)(PositionTrackBar.pixelInset.height - PositionTrackBar.pixelInset.height / 25f);
		// Nitro particles stay off until a nitro tap turns them on.
		nitroAnim1.enableEmission = false;
		nitroAnim2.enableEmission = false;
	}

	/// <summary>
	/// Picks a font set by isipadMode and fills every label from Constant_Strings. Before the race
	/// ends, the end-screen texts hold the losing strings, and a winning finish overwrites them.
	/// </summary>
	public virtual void setLabelText()
	{
		if (isipadMode)
		{
			MAINMENU_TEXT.font = button_font_ipad;
			NEXTLEVEL_TEXT.font = button_font_ipad;
			PAUSEDTITLE_TEXT.font = button_font_ipad;
			RESTART_TEXT.font = button_font_ipad;
			RESUME_TEXT.font = button_font_ipad;
			RETRY_TEXT.font = button_font_ipad;
			TOUCHTOSTART_TEXT.font = title_font_ipad;
			WINNER_TEXT.font = title_font_ipad;
			PLACE_TEXT.font = title_font_ipad;
			laplabel.font = title_font_ipad;
		}
		else
		{
			MAINMENU_TEXT.font = button_font;
			NEXTLEVEL_TEXT.font = button_font;
			RESTART_TEXT.font = button_font;
			RESUME_TEXT.font = button_font;
			RETRY_TEXT.font = button_font;
			TOUCHTOSTART_TEXT.font = button_font;
			PAUSEDTITLE_TEXT.font = title_font;
			WINNER_TEXT.font = title_font;
			PLACE_TEXT.font = title_font;
			laplabel.font = title_font;
		}
		MAINMENU_TEXT.text = Constant_Strings.MAIN_MENU;
		NEXTLEVEL_TEXT.text = Constant_Strings.NEXT_LEVEL;
		RESTART_TEXT.text = Constant_Strings.RESTART;
		RESUME_TEXT.text = Constant_Strings.RESUME;
		RETRY_TEXT.text = Constant_Strings.RETRY;
		TOUCHTOSTART_TEXT.text = Constant_Strings.TOUCH_TO_START;
		// The paused title is the localised PAUSED string with "/// " before it and " ///" after
		// it.
		PAUSEDTITLE_TEXT.text = RuntimeServices.op_Addition(RuntimeServices.op_Addition("/// ", Constant_Strings.PAUSED), " ///");
		WINNER_TEXT.text = Constant_Strings.LOOSER;
		PLACE_TEXT.text = Constant_Strings.TRY_NEXT_TIME;
		// First version of the HUD line, with speed shown as zero. LateUpdate rebuilds it every
		// frame with the live speed.
		laplabel.text = RuntimeServices.op_Addition(RuntimeServices.op_Addition(RuntimeServices.op_Addition(RuntimeServices.op_Addition(RuntimeServices.op_Addition(RuntimeServices.op_Addition(RuntimeServices.op_Addition(RuntimeServices.op_Addition(RuntimeServices.op_Addition(RuntimeServices.op_Addition(RuntimeServices.op_Addition(RuntimeServices.op_Addition(RuntimeServices.op_Addition(RuntimeServices.op_Addition(Constant_Strings.LAP, ": "), Constant_Init.lapCount), " / "), Constant_Init.noOfLaps), "          "), Constant_Strings.SPEED), ": 0mph"), Constant_Strings.KM_HR), "\n"), Constant_Strings.POSITION), ": "), Constant_Init.playerPosition), " / "), Constant_Init.noOfCars);
	}

	/// <summary>
	/// Scales layouts authored for a 480x320 screen. At 960x640 both ratios are 2, so isipadMode is
	/// set. At 1024x768 the ratios are about 2.13 and 2.4. Buttons scale their height by the width
	/// ratio so they keep their proportions, while the overlay, title, countdown and bar elements
	/// stretch by the height ratio. The insets are multiplied in place, so this must run only once
	/// per scene load.
	/// </summary>
	public virtual void setButtonPositionsForiPhone()
	{
		float widthRatio = Screen.width / 480f;
		float heightRatio = Screen.height / 320f;
		if (widthRatio >= 2f)
		{
			isipadMode = true;
		}
		ExitToMainMenu.pixelInset = new Rect(ExitToMainMenu.pixelInset.x * widthRatio, ExitToMainMenu.pixelInset.y * heightRatio, ExitToMainMenu.pixelInset.width * widthRatio, ExitToMainMenu.pixelInset.height * widthRatio);
		Restart.pixelInset = new Rect(Restart.pixelInset.x * widthRatio, Restart.pixelInset.y * heightRatio, Restart.pixelInset.width * widthRatio, Restart.pixelInset.height * widthRatio);
		Retry.pixelInset = new Rect(Retry.pixelInset.x * widthRatio, Retry.pixelInset.y * heightRatio, Retry.pixelInset.width * widthRatio, Retry.pixelInset.height * widthRatio);
		Resume.pixelInset = new Rect(Resume.pixelInset.x * widthRatio, Resume.pixelInset.y * heightRatio, Resume.pixelInset.width * widthRatio, Resume.pixelInset.height * widthRatio);
		NextLevel.pixelInset = new Rect(NextLevel.pixelInset.x * widthRatio, NextLevel.pixelInset.y * heightRatio, NextLevel.pixelInset.width * widthRatio, NextLevel.pixelInset.height * widthRatio);
		TransparentScreen.pixelInset = new Rect(TransparentScreen.pixelInset.x * widthRatio, TransparentScreen.pixelInset.y * heightRatio, TransparentScreen.pixelInset.width * widthRatio, TransparentScreen.pixelInset.height * heightRatio);
		paused_title.pixelInset = new Rect(paused_title.pixelInset.x * widthRatio, paused_title.pixelInset.y * heightRatio, paused_title.pixelInset.width * widthRatio, paused_title.pixelInset.height * heightRatio);
		PauseButton.pixelInset = new Rect(PauseButton.pixelInset.x * widthRatio, PauseButton.pixelInset.y * heightRatio, PauseButton.pixelInset.width * widthRatio, PauseButton.pixelInset.height * widthRatio);
		NitroButton.pixelInset = new Rect(NitroButton.pixelInset.x * widthRatio, NitroButton.pixelInset.y * heightRatio, NitroButton.pixelInset.width * widthRatio, NitroButton.pixelInset.height * widthRatio);
		LevelStartButton.pixelInset = new Rect(LevelStartButton.pixelInset.x * widthRatio, LevelStartButton.pixelInset.y * heightRatio, LevelStartButton.pixelInset.width * widthRatio, LevelStartButton.pixelInset.height * heightRatio);
		onetwothreego.pixelInset = new Rect(onetwothreego.pixelInset.x * widthRatio, onetwothreego.pixelInset.y * heightRatio, onetwothreego.pixelInset.width * widthRatio, onetwothreego.pixelInset.height * heightRatio);
		CarColor0.pixelInset = new Rect(CarColor0.pixelInset.x * widthRatio, CarColor0.pixelInset.y * heightRatio, CarColor0.pixelInset.width * widthRatio, CarColor0.pixelInset.height * heightRatio);
		CarColor1.pixelInset = new Rect(CarColor1.pixelInset.x * widthRatio, CarColor1.pixelInset.y * heightRatio, CarColor1.pixelInset.width * widthRatio, CarColor1.pixelInset.height * heightRatio);
		CarColor2.pixelInset = new Rect(CarColor2.pixelInset.x * widthRatio, CarColor2.pixelInset.y * heightRatio, CarColor2.pixelInset.width * widthRatio, CarColor2.pixelInset.height * heightRatio);
		CarColor3.pixelInset = new Rect(CarColor3.pixelInset.x * widthRatio, CarColor3.pixelInset.y * heightRatio, CarColor3.pixelInset.width * widthRatio, CarColor3.pixelInset.height * heightRatio);
		CarColor4.pixelInset = new Rect(CarColor4.pixelInset.x * widthRatio, CarColor4.pixelInset.y * heightRatio, CarColor4.pixelInset.width * widthRatio, CarColor4.pixelInset.height * heightRatio);
		PositionTrackBar.pixelInset = new Rect(PositionTrackBar.pixelInset.x * widthRatio, PositionTrackBar.pixelInset.y * heightRatio, PositionTrackBar.pixelInset.width * widthRatio, PositionTrackBar.pixelInset.height * heightRatio);
		// Text labels only move their offsets; their size comes from the font chosen in
		// setLabelText.
		laplabel.pixelOffset = new Vector2(laplabel.pixelOffset.x * widthRatio, laplabel.pixelOffset.y * heightRatio);
		MAINMENU_TEXT.pixelOffset = new Vector2(MAINMENU_TEXT.pixelOffset.x * widthRatio, MAINMENU_TEXT.pixelOffset.y * heightRatio);
		NEXTLEVEL_TEXT.pixelOffset = new Vector2(NEXTLEVEL_TEXT.pixelOffset.x * widthRatio, NEXTLEVEL_TEXT.pixelOffset.y * heightRatio);
		PAUSEDTITLE_TEXT.pixelOffset = new Vector2(PAUSEDTITLE_TEXT.pixelOffset.x * widthRatio, PAUSEDTITLE_TEXT.pixelOffset.y * heightRatio);
		RESTART_TEXT.pixelOffset = new Vector2(RESTART_TEXT.pixelOffset.x * widthRatio, RESTART_TEXT.pixelOffset.y * heightRatio);
		RESUME_TEXT.pixelOffset = new Vector2(RESUME_TEXT.pixelOffset.x * widthRatio, RESUME_TEXT.pixelOffset.y * heightRatio);
		RETRY_TEXT.pixelOffset = new Vector2(RETRY_TEXT.pixelOffset.x * widthRatio, RETRY_TEXT.pixelOffset.y * heightRatio);
		TOUCHTOSTART_TEXT.pixelOffset = new Vector2(TOUCHTOSTART_TEXT.pixelOffset.x * widthRatio, TOUCHTOSTART_TEXT.pixelOffset.y * heightRatio);
		WINNER_TEXT.pixelOffset = new Vector2(WINNER_TEXT.pixelOffset.x * widthRatio, WINNER_TEXT.pixelOffset.y * heightRatio);
		PLACE_TEXT.pixelOffset = new Vector2(PLACE_TEXT.pixelOffset.x * widthRatio, PLACE_TEXT.pixelOffset.y * heightRatio);
	}

	/// <summary>
	/// Runs every frame even while paused, because setting timeScale to 0 does not stop frame
	/// updates. That is why Resume can still be tapped.
	/// </summary>
	public virtual void LateUpdate()
	{
		bool flag = true;
		if (Input.touchCount > 0)
		{
			// Only touches in their Began phase count, so holding a finger down triggers a button
			// once. The else-if chain gives each touch to the first matching button, with nitro
			// checked first.
			for (int i = 0; i < Input.touchCount; i++)
			{
				Touch touch = Input.GetTouch(i);
				if (touch.phase != TouchPhase.Began)
				{
					continue;
				}
				// Nitro raises the car's limits right away. The coroutine then restores them and
				// locks the button until it refills.
				if (NitroButton.HitTest(touch.position) && NitroButton.enabled == flag && allowNitro)
				{
					print("Nitro Button clicked");
					ButtonAudio.Play();
					PlayerCarController.maxSpeed = playerNitroMaxSpeed;
					PlayerCarController.maxTorque = playerNitroMaxTorgue;
					StartCoroutine(waitAndStopNitro());
				}
				else if (PauseButton.HitTest(touch.position) && PauseButton.enabled == flag)
				{
					ButtonAudio.Play();
					// Pausing hides the driving HUD, shows the Restart, Resume and main-menu
					// overlay, and sets timeScale to 0. WaitForSeconds counts scaled time, so the
					// countdown and nitro timers freeze too.
					Constant_Init.gamePaused = flag;
					laplabel.enabled = false;
					InstantiateAd.AdFlag = flag;
					racebutton.enabled = false;
					reversebutton.enabled = false;
					NitroButton.enabled = false;
					CarColor0.enabled = false;
					CarColor1.enabled = false;
					CarColor2.enabled = false;
					CarColor3.enabled = false;
					CarColor4.enabled = false;
					PositionTrackBar.enabled = false;
					PauseButton.enabled = false;
					LevelStartButton.enabled = false;
					TOUCHTOSTART_TEXT.enabled = false;
					onetwothreego.enabled = false;
					Restart.enabled = flag;
					Resume.enabled = flag;
					ExitToMainMenu.enabled = flag;
					MAINMENU_TEXT.enabled = flag;
					RESTART_TEXT.enabled = flag;
					RESUME_TEXT.enabled = flag;
					TransparentScreen.enabled = flag;
					paused_title.enabled = flag;
					PAUSEDTITLE_TEXT.enabled = flag;
					InstantiateAd.AdFlag = flag;
					Time.timeScale = 0f;
					GC.Collect();
				}
				else if (Resume.HitTest(touch.position) && Resume.enabled == flag)
				{
					ButtonAudio.Play();
					// Resume sets timeScale back to 1 and reverses the pause step. It does not
					// bring back the countdown image or the start button.
					Time.timeScale = 1f;
					laplabel.enabled = flag;
					racebutton.enabled = flag;
					reversebutton.enabled = flag;
					NitroButton.enabled = flag;
					CarColor0.enabled = flag;
					CarColor1.enabled = flag;
					CarColor2.enabled = flag;
					CarColor3.enabled = flag;
					CarColor4.enabled = flag;
					PositionTrackBar.enabled = flag;
					PauseButton.enabled = flag;
					Restart.enabled = false;
					Resume.enabled = false;
					ExitToMainMenu.enabled = false;
					MAINMENU_TEXT.enabled = false;
					RESTART_TEXT.enabled = false;
					RESUME_TEXT.enabled = false;
					TransparentScreen.enabled = false;
					paused_title.enabled = false;
					PAUSEDTITLE_TEXT.enabled = false;
					Constant_Init.gamePaused = false;
				}
				else if (Restart.HitTest(touch.position) && Restart.enabled == flag)
				{
					ButtonAudio.Play();
					// timeScale is global and is not reset by loading a scene, so each button that
					// loads a scene first sets it back to 1. Restart and Retry both reload the
					// current scene.
					Time.timeScale = 1f;
					Application.LoadLevel(Application.loadedLevel);
				}
				else if (Retry.HitTest(touch.position) && Retry.enabled == flag)
				{
					ButtonAudio.Play();
					Time.timeScale = 1f;
					Application.LoadLevel(Application.loadedLevel);
				}
				else if (NextLevel.HitTest(touch.position) && NextLevel.enabled == flag)
				{
					ButtonAudio.Play();
					Time.timeScale = 1f;
					// Loads the scene at the next build index.
					Application.LoadLevel(Application.loadedLevel + 1);
				}
				else if (ExitToMainMenu.HitTest(touch.position) && ExitToMainMenu.enabled == flag)
				{
					ButtonAudio.Play();
					Time.timeScale = 1f;
					// Build index 0 is loaded as the main menu.
					Application.LoadLevel(0);
				}
				else if (LevelStartButton.HitTest(touch.position) && LevelStartButton.enabled == flag)
				{
					ButtonAudio.Play();
					// Only starts the countdown if it has not already run, matching the block in
					// Start.
					if (this.flag == flag)
					{
						laplabel.enabled = flag;
						racebutton.enabled = flag;
						reversebutton.enabled = flag;
						NitroButton.enabled = flag;
						CarColor0.enabled = flag;
						CarColor1.enabled = flag;
						CarColor2.enabled = flag;
						CarColor3.enabled = flag;
						CarColor4.enabled = flag;
						PositionTrackBar.enabled = flag;
						PauseButton.enabled = flag;
						LevelStartButton.enabled = false;
						onetwothreego.enabled = flag;
						TOUCHTOSTART_TEXT.enabled = false;
						TransparentScreen.enabled = false;
						paused_title.enabled = false;
						PAUSEDTITLE_TEXT.enabled = false;
						this.flag = false;
						StartCoroutine(runCountdown());
					}
				}
			}
		}
		// endScreenNotShown ensures the end screen is built only once, even though gameState stays at 1
		// or 2 on every later frame.
		if (Constant_Init.gameState == 1 && endScreenNotShown)
		{
			laplabel.enabled = false;
			InstantiateAd.AdFlag = flag;
			racebutton.enabled = false;
			reversebutton.enabled = false;
			NitroButton.enabled = false;
			CarColor0.enabled = false;
			CarColor1.enabled = false;
			CarColor2.enabled = false;
			CarColor3.enabled = false;
			CarColor4.enabled = false;
			PositionTrackBar.enabled = false;
			PauseButton.enabled = false;
			if (Constant_Init.playerPosition == 1)
			{
				PLACE_TEXT.text = Constant_Strings.FIRST_PLACE;
			}
			else if (Constant_Init.playerPosition == 2)
			{
				PLACE_TEXT.text = Constant_Strings.SECOND_PLACE;
			}
			else if (Constant_Init.playerPosition == 3)
			{
				PLACE_TEXT.text = Constant_Strings.THIRD_PLACE;
			}
			WINNER_TEXT.text = Constant_Strings.WINNER;
			WINNER_TEXT.enabled = flag;
			PLACE_TEXT.enabled = flag;
			endScreenNotShown = false;
			Restart.enabled = flag;
			NextLevel.enabled = flag;
			ExitToMainMenu.enabled = flag;
			TransparentScreen.enabled = flag;
			paused_title.enabled = false;
			PAUSEDTITLE_TEXT.enabled = false;
			MAINMENU_TEXT.enabled = flag;
			NEXTLEVEL_TEXT.enabled = flag;
			RESTART_TEXT.enabled = flag;
			InstantiateAd.AdFlag = flag;
		}
		else if (Constant_Init.gameState == 2 && endScreenNotShown)
		{
			laplabel.enabled = false;
			InstantiateAd.AdFlag = flag;
			racebutton.enabled = false;
			reversebutton.enabled = false;
			NitroButton.enabled = false;
			CarColor0.enabled = false;
			CarColor1.enabled = false;
			CarColor2.enabled = false;
			CarColor3.enabled = false;
			CarColor4.enabled = false;
			PositionTrackBar.enabled = false;
			PauseButton.enabled = false;
			Constant_Init.gameState = 2;
			WINNER_TEXT.text = Constant_Strings.LOOSER;
			PLACE_TEXT.text = Constant_Strings.TRY_NEXT_TIME;
			WINNER_TEXT.enabled = flag;
			PLACE_TEXT.enabled = flag;
			endScreenNotShown = false;
			Retry.enabled = flag;
			ExitToMainMenu.enabled = flag;
			MAINMENU_TEXT.enabled = flag;
			RETRY_TEXT.enabled = flag;
			TransparentScreen.enabled = flag;
			paused_title.enabled = false;
			PAUSEDTITLE_TEXT.enabled = false;
			InstantiateAd.AdFlag = flag;
		}
		// Rebuilt every frame so the lap, speed and position stay current, for example "<LAP>: 2 /
		// 3 <SPEED>: 87<KM_HR>" on one line and "<POSITION>: 1 / 4" on the next.
		laplabel.text = RuntimeServices.op_Addition(RuntimeServices.op_Addition(RuntimeServices.op_Addition(RuntimeServices.op_Addition(RuntimeServices.op_Addition(RuntimeServices.op_Addition(RuntimeServices.op_Addition(RuntimeServices.op_Addition(RuntimeServices.op_Addition(RuntimeServices.op_Addition(RuntimeServices.op_Addition(RuntimeServices.op_Addition(RuntimeServices.op_Addition(RuntimeServices.op_Addition(RuntimeServices.op_Addition(Constant_Strings.LAP, ": "), Constant_Init.lapCount), " / "), Constant_Init.noOfLaps), "          "), Constant_Strings.SPEED), ": "), Constant_Init.playerCarSpeed), Constant_Strings.KM_HR), "\n"), Constant_Strings.POSITION), ": "), Constant_Init.playerPosition), " / "), Constant_Init.noOfCars);
	}

	/// <summary>
	/// Starts the refill cooldown first, then keeps the boost and particles on for 10 seconds of
	/// scaled time before restoring the limits captured in Awake.
	/// </summary>
	public virtual IEnumerator waitAndStopNitro()
	{
		StartCoroutine(waitAndEnableNitroButton());
		nitroAnim1.enableEmission = true;
		nitroAnim2.enableEmission = true;
		yield return new WaitForSeconds(10f);
		PlayerCarController.maxSpeed = playerDefaultMaxSpeed;
		PlayerCarController.maxTorque = playerDefaultMaxTorgue;
		nitroAnim1.enableEmission = false;
		nitroAnim2.enableEmission = false;
	}

	/// <summary>
	/// Steps the button through each refill frame for six seconds. With five frames the button
	/// stays locked for 30 seconds, longer than the 10-second boost. With an empty array allowNitro
	/// comes back true in the same call.
	/// </summary>
	public virtual IEnumerator waitAndEnableNitroButton()
	{
		allowNitro = false;
		for (int i = 0; i < nitroFill.Length; i++)
		{
			NitroButton.texture = nitroFill[i];
			yield return new WaitForSeconds(6f);
		}
		NitroButton.texture = nitroFilled;
		allowNitro = true;
	}

	/// <summary>
	/// Shows 1 and 2 for two seconds each and 3 for one second. After five seconds it sets
	/// gameState to 0, then shows the last image for one more second before hiding it.
	/// </summary>
	public virtual IEnumerator runCountdown()
	{
		LevelStartButton.enabled = false;
		TOUCHTOSTART_TEXT.enabled = false;
		onetwothreego.texture = oneNumber;
		yield return new WaitForSeconds(2f);
		onetwothreego.texture = twoNumber;
		yield return new WaitForSeconds(2f);
		onetwothreego.texture = threeNumber;
		yield return new WaitForSeconds(1f);
		Constant_Init.gameState = 0;
		onetwothreego.texture = go;
		yield return new WaitForSeconds(1f);
		onetwothreego.enabled = false;
	}

	/// <summary>
	/// Turns the screen to follow the device between the two landscape orientations only, and
	/// leaves other orientations alone. FixedUpdate does not run while timeScale is 0, so the
	/// screen does not turn during a pause.
	/// </summary>
	public virtual void FixedUpdate()
	{
		if (Input.deviceOrientation == DeviceOrientation.LandscapeLeft && Screen.orientation != ScreenOrientation.LandscapeLeft)
		{
			Screen.orientation = ScreenOrientation.LandscapeLeft;
		}
		if (Input.deviceOrientation == DeviceOrientation.LandscapeRight && Screen.orientation != ScreenOrientation.LandscapeRight)
		{
			Screen.orientation = ScreenOrientation.LandscapeRight;
		}
	}
}
