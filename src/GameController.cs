/*
 * Holds the saved game data, made up of language, progress lists and settings, and writes it as
 * JSON to a fixed file under persistentDataPath. It applies the quality, resolution, audio and
 * vibration settings and drives level loading and progression. Unity runs Awake before OnEnable,
 * so Awake's language choice and first-run quality choice act on the inspector default data.
 * OnEnable then loads the file, or creates it, and schedules ApplySettings. On GameManager state
 * changes, the handler toggles the gameplay controllers and starts the level introduction, and
 * when a level is cleared it records the level as unlocked and completed.
 */
using UnityEngine;
using System.Collections.Generic;
using System.IO;
using SmartLocalization;
using UnityEngine.UI;
using UnityEngine.Purchasing;

using System;


/// <summary>
/// Game controller.
/// </summary>
/// 
public class GameController : MonoBehaviour {
	
	//Singleton
	private static GameController _instance;
	
	/// <summary>
	/// Awake overwrites this with a newly added Purchaser component, whatever the inspector held.
	/// </summary>
	public Purchaser purchaser;
	
	public UnityEngine.Audio.AudioMixerGroup audioMixerSFX;
	public UnityEngine.Audio.AudioMixerGroup audioMixerBGM;
	
	public GameObject controllers;
	
	public StageController stageController;
	
	public LoadingScreen loadingScreen;
	
	public LevelIntroduction levelIntroduction;
	
	[SerializeField]
	private GameData saveData = new GameData();
	
	[Serializable]
	public class GameData{
		public string language;
		public string lastPlayedLevelUid;
		
		public List<string> purchasedStagePacks = new List<string>();
		public List<string> unlockedLevels = new List<string>();
		public List<string> completedLevels = new List<string>();
		public List<string> completedStages = new List<string>();
		public List<string> clickedStages = new List<string>();
		
		public Settings settings = new Settings();
		
		public bool firstRun = true;
	}
	
	//save these graphics setting to file
	[Serializable]
	public class Settings{
		public GraphicsQuality graphicsQuality = GraphicsQuality.NORMAL;
		public ScreenResolution screenResolution = ScreenResolution.W1280x720;
		public Bloom bloom = Bloom.FAST;
		public TextureQuality textureQuality = TextureQuality.HALF;
		
		public SoundFX soundFX = SoundFX.ON;
		public SoundBGM soundBGM = SoundBGM.ON;
		public SoundVibration soundVibration = SoundVibration.ON;
		
		public CameraView cameraView = CameraView.View3D;
	}
	
	
	/// <summary>
	/// Awake overwrites these defaults with the screen size, and ApplySettings scales the
	/// resolution from them.
	/// </summary>
	public class NativeScreenResolution{
		public int width=1920;
		public int height=1080;
	}
	
	/// <summary>
	/// Stores the state before the current change, so that LEVEL can tell a resume from pause apart
	/// from a fresh level entry.
	/// </summary>
	private GameState previousGameState;
	
	public NativeScreenResolution nativeScreenResolution = new NativeScreenResolution();
	
	public LevelXD lastPlayedLevel;
	public StageXD lastPlayedStage;
	
	public GameData SaveData{
		get{
			return saveData;
		}
	}
	
	static public GameController Instance {
		get {
			// Unlike GameControlsGUI, this getter never creates an object, so it returns null when
			// no GameController exists in the scene.
			if (_instance == null) {
				_instance = (GameController) FindObjectOfType(typeof(GameController));
			}
			return _instance;
		}
	}

	private void Awake(){
		
		purchaser = gameObject.AddComponent<Purchaser>();
		
		// This clears the pre-load list only. A save file read in OnEnable brings back its own
		// unlocked levels.
		SaveData.unlockedLevels.Clear();
		
		SaveData.language = SystemLanguageToSmartLocalizationString();
		
		Debug.Log("GameController Created");
		_instance = this;
		GameManager.Instance.OnStateChange += HandleOnStateChange;
		
		nativeScreenResolution.width = Screen.width;
		nativeScreenResolution.height = Screen.height;
		
		//if first run then set optimal quality settings based on device
		if(saveData.firstRun){
			// A 1920x1080 device gets LOW, while a 2560x1440 device keeps the NORMAL default.
			if(nativeScreenResolution.width <= 1920 && nativeScreenResolution.height <= 1080){
				saveData.settings.graphicsQuality = GraphicsQuality.LOW;
			}
			
			ApplySettings();
		}
		
		// firstRun is cleared on the in-memory data. It reaches disk only when a later Save writes
		// this object.
		saveData.firstRun = false;
	}
	
	private void Start(){
		
	}
	
	protected GameController(){}
	
	#region Mobile Store Purchasing

	private static IStoreController storeController;
	private static IExtensionProvider storeExtensionProvider;
	
	public static string kProductIDNonConsumable = "nonconsumable";
	
	public void InitializePurchasing() 
	{
		// Purchasing counts as ready only when both static store references are set. Otherwise
		// BuyProductID just logs and buys nothing.
		if (IsInitialized())
		{
			return;
		}
	}

	
	private bool IsInitialized()
	{
		// Only say we are initialized if both the Purchasing references are set.
		return storeController != null && storeExtensionProvider != null;
	}

	
	public void BuyNonConsumable()
	{
		// Buy the non-consumable product using its general identifier. Expect a response either 
		// through ProcessPurchase or OnPurchaseFailed asynchronously.
		BuyProductID(kProductIDNonConsumable);
	}


	private void BuyProductID(string productId)
	{
		// If Purchasing has been initialized ...
		if (IsInitialized())
		{
			// ... look up the Product reference with the general product identifier and the Purchasing 
			// system's products collection.
			Product product = storeController.products.WithID(productId);
			
			// If the look up found a product for this device's store and that product is ready to be sold ... 
			if (product != null && product.availableToPurchase)
			{
				Debug.Log(string.Format("Purchasing product asychronously: '{0}'", product.definition.id));
				
				// ... buy the product. Expect a response either through ProcessPurchase or OnPurchaseFailed 
				// asynchronously.
				storeController.InitiatePurchase(product);
			}
			else
			{
				// ... report the product look-up failure situation  
				Debug.Log("BuyProductID: FAIL. Not purchasing product, either is not found or is not available for purchase");
			}
		}
		else
		{
			// ... report the fact Purchasing has not succeeded initializing yet. Consider waiting longer or 
			// retrying initiailization.
			Debug.Log("BuyProductID FAIL. Not initialized.");
		}
	}
	
	#endregion
	
	
	public void OnSoomlaStoreInitialized(){
	}
	
	private void HandleOnStateChange(){
		
		// The saved language is reapplied on every state change, so a language changed in saveData
		// takes effect at the next transition.
		SmartLocalization.LanguageManager.Instance.ChangeLanguage(saveData.language);
		
		switch(GameManager.Instance.GameState){
			
			case GameState.MAIN_MENU :
				controllers.SetActive(false);
				break;
			case GameState.LEVEL_CLEARED :
				EntityInteractiveController.instance.DeselectAllEntities();
				controllers.SetActive(false);
				
				bool save = false;
				// Replaying a cleared level adds nothing, so the file is rewritten only when one
				// of the two lists actually grows.
				if(!SaveData.unlockedLevels.Contains(saveData.lastPlayedLevelUid)){
					saveData.unlockedLevels.Add(saveData.lastPlayedLevelUid);
					save = true;
				}
				if(!SaveData.completedLevels.Contains(saveData.lastPlayedLevelUid)){
					saveData.completedLevels.Add(saveData.lastPlayedLevelUid);
					save = true;
				}
				
				if(save){
					Save();
				}
				
				break;
				
			case GameState.LEVEL :
				controllers.SetActive(true);

				// Returning from pause to LEVEL skips the introduction, which runs only when the
				// level is entered from another state.
				if(previousGameState != GameState.PAUSED){
					OnLevelLoaded();
				}
				
				break;
			case GameState.PAUSED :
				controllers.SetActive(false);
				break;

		}
		
		// This is recorded after the switch, so the LEVEL case above still sees the state from
		// before this change.
		previousGameState = GameManager.Instance.GameState;
	}
	
	private void OnLevelLoaded(){
		
		// Invoke calls the method by its string name after 0.01 s, so LevelController must keep a
		// method named Introduction.
		LevelController.instance.Invoke("Introduction", 0.01f);
	}
	
	private void OnEnable(){
		// Load returns false when the file is missing, when its JSON is malformed or when parsing
		// yields null, and the current data is then written out as a new file.
		if (!Load()){
			Save();//create save file if it doesnt exist
		}
		// The 0.1 s delay makes ApplySettings run after Awake and Load, so it uses the loaded
		// settings.
		Invoke("ApplySettings", 0.1f);
	}
	
	public void Save(){
		File.WriteAllText(Application.persistentDataPath + "/laserixSaveData.dat", JsonUtility.ToJson(saveData));
	}
	
	public bool Load(){
		if(File.Exists(Application.persistentDataPath + "/laserixSaveData.dat")){
			GameData loadedData = null;
			try{
				loadedData = JsonUtility.FromJson<GameData>(File.ReadAllText(Application.persistentDataPath + "/laserixSaveData.dat"));
			}
			catch(ArgumentException){
				loadedData = null;
			}
			if(loadedData == null){
				return false;
			}
			saveData = loadedData;
			
			SmartLocalization.LanguageManager.Instance.ChangeLanguage(saveData.language);
			
			if (Debug.isDebugBuild){
				
				Debug.Log("saveData.language " + saveData.language);
				Debug.Log("saveData.lastPlayedLevelUid " + saveData.lastPlayedLevelUid);
				
				Debug.Log("saveData.soundBGM " + saveData.settings.soundBGM);
				Debug.Log("saveData.cameraView " + saveData.settings.cameraView);
			
			}
	
			return true;
		}
		return false;
	}
	
	public void LoadScene(string stageName){
		Application.LoadLevel(stageName);
	}
	
	public void LoadLevel(string Uid){
		// Managers are reset and the introduction and loading screens are shown before the scene
		// starts loading. The Uid is saved first so the last-played level persists even if loading
		// is interrupted.
		ApplicationGUI.Instance.HideMinimizeButtton();

		LevelManager.instance.ResetAllManagers();
		LevelInfoXD info = LevelData.LevelInfo(Uid);
		// int.Parse throws if the level's Difficulty string is not a whole number.
		levelIntroduction.Show(info.stageXD.Name, info.levelXD.Name, info.levelNumber, int.Parse(info.levelXD.Difficulty));
		loadingScreen.Show();
		
		saveData.lastPlayedLevelUid = info.levelXD.Uid.ToString();
		
		if(Debug.isDebugBuild){
			Debug.Log("load levelnumber " + info.levelNumber + " sceneName " + saveData.lastPlayedLevelUid);
		}
		
		Save();
		
		Application.LoadLevelAsync(info.levelXD.SceneName);
	}
	
	public void LevelClearedContinue(){
		ObjectPool.RecycleAll();
		
		LevelInfoXD info = LevelData.LevelInfo(saveData.lastPlayedLevelUid);
		
		// levelNumber is zero-based. With five levels in a stage, levels 0 to 3 load the next
		// level, and level 4 marks the stage completed and returns to MainMenu. A larger number
		// matches neither branch and nothing happens.
		if(info.levelNumber < info.totalLevelsInStage-1){
			
			LoadLevel(info.stageXD.LevelXD[info.levelNumber + 1].Uid);
		}
		else if(info.levelNumber == info.totalLevelsInStage-1){
			if(!SaveData.completedStages.Contains(info.stageXD.Uid)){
				saveData.completedStages.Add(info.stageXD.Uid);
				Save();
			}
			ExitLevel();
		}
	}
	
	public void ExitLevel(){
		ObjectPool.RecycleAll();
		loadingScreen.Show();
		Application.LoadLevelAsync("MainMenu");
	}
	
	public void ApplySettings(){
		// Each quality maps to a quality index and a fraction of the native size, all fullscreen.
		// On a 1920x1080 device, LOW gives index 0 at 960x540, NORMAL gives index 1 at 1440x810,
		// and HIGH gives index 2 at 1920x1080. NullState changes nothing.
		switch(saveData.settings.graphicsQuality){
			case GraphicsQuality.LOW :
				QualitySettings.SetQualityLevel(0, false);
				Screen.SetResolution(Mathf.RoundToInt(nativeScreenResolution.width * 0.5f), Mathf.RoundToInt(nativeScreenResolution.height * 0.5f), true);
				break;
			case GraphicsQuality.NORMAL :
				QualitySettings.SetQualityLevel(1, false);
				Screen.SetResolution(Mathf.RoundToInt(nativeScreenResolution.width * 0.75f), Mathf.RoundToInt(nativeScreenResolution.height * 0.75f), true);
				break;
			case GraphicsQuality.HIGH :
				QualitySettings.SetQualityLevel(2, false);
				Screen.SetResolution(Mathf.RoundToInt(nativeScreenResolution.width), Mathf.RoundToInt(nativeScreenResolution.height), true);
				break;
			default :
				break;
		}
		
		if(Debug.isDebugBuild){
			Debug.Log("sfx " + saveData.settings.soundFX);
			Debug.Log("bgm " + saveData.settings.soundBGM);
		}
		
		switch(saveData.settings.soundFX){
			case SoundFX.ON :
				// 0 dB leaves the mixer group at full volume, and -80 dB is the mixer's floor,
				// which is effectively silent. Any value other than ON, including NullState, mutes
				// the group. The exposed parameter names must match the mixer asset.
				audioMixerSFX.audioMixer.SetFloat("VolumeSFX", 0.0f);
				break;
			default :
				audioMixerSFX.audioMixer.SetFloat("VolumeSFX", -80f);
				break;
		}
		
		switch(saveData.settings.soundBGM){
			case SoundBGM.ON :
				audioMixerBGM.audioMixer.SetFloat("VolumeBGM", 0.0f);
				break;
			default :
				audioMixerBGM.audioMixer.SetFloat("VolumeBGM", -80f);
				break;
		}
		
		switch(saveData.settings.soundVibration){
			case SoundVibration.ON :
				Vibration.enabled = true;
				break;
			default :
				Vibration.enabled = false;
				break;
		}
	}
	
	public string SystemLanguageToSmartLocalizationString(){
		string languageString = "en";
		
		// The switch matches the names of Application.systemLanguage values, and any unlisted
		// language falls back to "en".
		switch(Application.systemLanguage.ToString()){
			case "English" :
				languageString = "en";
				break;
			case "Japanese" :
				languageString = "ja";
				break;
			case "French" :
				languageString = "fr-FR";
				break;
			case "Spanish" :
				languageString = "es-ES";
				break;
			case "German" :
				languageString = "de";
				break;
			case "Italian" :
				languageString = "it";
				break;
			case "Korean" :
				languageString = "ko";
				break;
			case "Portuguese" :
				languageString = "pt-BR";
				break;
			case "Russian" :
				languageString = "ru";
				break;
			default :
				break;
			
		}
		
		return languageString;
	}
	
	/// <summary>
	/// JsonUtility stores enums as their integer values, so reordering members changes what saved
	/// files mean. NullState holds 0, the default of each of these enums.
	/// </summary>
	public enum GraphicsQuality{
		NullState,
		LOW,
		NORMAL,
		HIGH
	};
	
	public enum ScreenResolution{
		NullState,
		W1280x720,
		W1920x1080,
		W2560x1440
	};
	
	public enum Bloom{
		NullState,
		OFF,
		FAST,
		HIGH
	};
	
	public enum TextureQuality{
		NullState,
		QUARTER,
		HALF,
		FULL
	};
	
	public enum SoundFX{
		NullState,
		ON,
		OFF
	};
	
	public enum SoundBGM{
		NullState,
		ON,
		OFF
	};
	
	public enum SoundVibration{
		NullState,
		ON,
		OFF
	};
	
	public enum CameraView{
		NullState,
		View3D,
		View2D
	}
	
}
