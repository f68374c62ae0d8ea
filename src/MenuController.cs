/*
 * Runs the main menu's panels: main, stage select, level select, credits and advanced settings.
 * Button presses are routed by the pressed object's name. New starts the first level; Continue and
 * the stage buttons (Stage0, Stage1, ...) lead to stage and level select. The advanced panel's
 * buttons cycle each setting, save it and apply it. TransitionToStateBack steps back one panel and
 * returns false when the main panel already shows.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using SmartLocalization;

public class MenuController : MonoBehaviour, IPointerUpHandler
{
	/// <summary>
	/// Which panel shows; TransitionToStateBack reads the stored value to choose where back leads.
	/// </summary>
	public enum MenuState
	{
		MAIN,
		STAGE_SELECT,
		LEVEL_SELECT,
		CREDITS,
		ADVANCED
	}

	public MainMenuPanel mainMenuPanel;
	public MMPanel stageSelectPanel;
	public LevelSelectPanel levelSelectPanel;
	public CreditsPanel creditsPanel;
	public AdvancedPanel advancedPanel;

	public Text soundFXText;
	public Text soundBGMText;
	public Text vibrationText;
	public Text qualityText;
	public Text languageText;
	public Text cameraViewText;

	private MenuState state = MenuState.MAIN;

	private static MenuController _instance;

	/// <summary>
	/// Unlike the creating singletons, this only looks the controller up, so it is null while none
	/// is in the scene.
	/// </summary>
	public static MenuController Instance
	{
		get
		{
			if (_instance == null)
			{
				_instance = FindObjectOfType(typeof(MenuController)) as MenuController;
			}
			return _instance;
		}
	}

	void Start()
	{
		TransitionToState(MenuState.MAIN);
		UpdateSettingsTexts();
	}

	public void TransitionToState(MenuState value)
	{
		// Every panel is hidden before the chosen one is shown, so at most one shows; the advanced
		// panel is switched directly, without animation.
		mainMenuPanel.AnimateOut();
		stageSelectPanel.AnimateOut();
		levelSelectPanel.AnimateOut();
		creditsPanel.AnimateOut();
		advancedPanel.gameObject.SetActive(false);

		state = value;
		switch (value)
		{
			case MenuState.MAIN:
				mainMenuPanel.AnimateIn();
				break;
			case MenuState.STAGE_SELECT:
				stageSelectPanel.AnimateIn();
				break;
			case MenuState.LEVEL_SELECT:
				levelSelectPanel.AnimateIn();
				break;
			case MenuState.CREDITS:
				creditsPanel.AnimateIn();
				// Credits also start their slide; CreditsSlideComplete returns to the main panel.
				creditsPanel.AnimateSlide();
				break;
			case MenuState.ADVANCED:
				advancedPanel.gameObject.SetActive(true);
				break;
		}
	}

	/// <summary>
	/// Level select steps back to stage select; stage select, credits and advanced step back to
	/// main.
	/// </summary>
	public bool TransitionToStateBack()
	{
		switch (state)
		{
			case MenuState.MAIN:
				return false;
			case MenuState.LEVEL_SELECT:
				TransitionToState(MenuState.STAGE_SELECT);
				return true;
			default:
				TransitionToState(MenuState.MAIN);
				return true;
		}
	}

	void CreditsSlideComplete()
	{
		TransitionToState(MenuState.MAIN);
	}

	public void OnPointerUp(PointerEventData eventData)
	{
		string name = eventData.selectedObject.name;
		GameController.Settings settings = GameController.Instance.SaveData.settings;

		// A name such as "Stage2" opens level select for stage 2 and "Stage12" for stage 12; the
		// digit check keeps "StageSelectBackButton" out, since its sixth character is 'S'.
		if (name.StartsWith("Stage") && name.Length > 5 && char.IsDigit(name[5]))
		{
			TransitionToState(MenuState.LEVEL_SELECT);
			levelSelectPanel.Generate(int.Parse(name.Substring(5)));
			return;
		}

		switch (name)
		{
			case "NewButton":
				// Starts the first level of the first stage, found by its uid.
				GameController.Instance.LoadLevel(LevelData.levels.StageXD[0].LevelXD[0].Uid);
				return;
			case "ContinueButton":
				TransitionToState(MenuState.STAGE_SELECT);
				return;
			case "CreditsButton":
				TransitionToState(MenuState.CREDITS);
				return;
			case "AdvancedButton":
				TransitionToState(MenuState.ADVANCED);
				return;
			// Every back button uses the same stepping as TransitionToStateBack, so the panel it
			// came from doesn't matter.
			case "LevelSelectBackButton":
			case "StageSelectBackButton":
			case "CreditsBackButton":
			case "AdvancedBackButton":
				TransitionToStateBack();
				return;
			// Setting cases break instead of returning, so they reach the shared sound, save and
			// apply at the end; navigation cases return before it.
			case "SoundFXButton":
				settings.soundFX = settings.soundFX == GameController.SoundFX.ON ? GameController.SoundFX.OFF : GameController.SoundFX.ON;
				break;
			case "SoundBGMButton":
				settings.soundBGM = settings.soundBGM == GameController.SoundBGM.ON ? GameController.SoundBGM.OFF : GameController.SoundBGM.ON;
				break;
			case "VibrationButton":
				settings.soundVibration = settings.soundVibration == GameController.SoundVibration.ON ? GameController.SoundVibration.OFF : GameController.SoundVibration.ON;
				break;
			case "QualityButton":
				// LOW, NORMAL and HIGH in turn.
				settings.graphicsQuality = settings.graphicsQuality == GameController.GraphicsQuality.HIGH ? GameController.GraphicsQuality.LOW : settings.graphicsQuality + 1;
				break;
			case "CameraViewButton":
				settings.cameraView = settings.cameraView == GameController.CameraView.View2D ? GameController.CameraView.View3D : GameController.CameraView.View2D;
				break;
			case "LanguageButton":
				var languages = LanguageManager.Instance.GetSupportedLanguages();
				// FindIndex gives -1 when the saved code isn't listed, so (-1 + 1) % count selects
				// the first language; with three languages, index 2 wraps to (2 + 1) % 3 = 0.
				int index = languages.FindIndex(l => l.languageCode == GameController.Instance.SaveData.language);
				GameController.Instance.SaveData.language = languages[(index + 1) % languages.Count].languageCode;
				LanguageManager.Instance.ChangeLanguage(GameController.Instance.SaveData.language);
				break;
			// An unknown name returns without sound or save.
			default:
				return;
		}

		// Saving comes before applying, then the labels are refreshed to show the new values.
		Sounds.Instance.Play(Sounds.Instance.SFXButtonGUI);
		GameController.Instance.Save();
		GameController.Instance.ApplySettings();
		UpdateSettingsTexts();
	}

	/// <summary>
	/// Labels show each setting's enum name and the language as its code.
	/// </summary>
	private void UpdateSettingsTexts()
	{
		GameController.GameData data = GameController.Instance.SaveData;
		soundFXText.text = data.settings.soundFX.ToString();
		soundBGMText.text = data.settings.soundBGM.ToString();
		vibrationText.text = data.settings.soundVibration.ToString();
		qualityText.text = data.settings.graphicsQuality.ToString();
		languageText.text = data.language;
		cameraViewText.text = data.settings.cameraView.ToString();
	}
}
