/*
 * Drives the main menu: it switches between the main, mode, level, settings, quit and help panels,
 * shows ads as it does, and keeps the sound and music toggles in step with MyAudioSettings.
 * Picking a mode stores it in PlayerPrefs and then has MyLevels rebuild the level locks from that
 * mode's saved progress. When returning from gameplay, the "next" pref set by LevelControl reopens
 * the level panel for the last mode.
 */
using UnityEngine;
using UnityEngine.UI;

public class MenuGUIManager : MonoBehaviour {
	
	public GameObject MainPanel;
	public GameObject LevelPanel;
    public GameObject ModeView;
	public GameObject SettingsPanel;
	public GameObject QuitPanel;
	public GameObject musicOn;
	public GameObject musicOff;
	public GameObject soundOn;
	public GameObject soundOff;
    public GameObject help;
	private AsyncOperation Level;
	// Level Loader
	public Slider LevelLoader;
    public GameObject TerrainJungle;
    public GameObject TerrainDesert;
	/// <summary>
	/// Assigned in Start, before this object's first Update, which reads through it.
	/// </summary>
	public static MenuGUIManager instance;
    public Sprite[] lvlImages;

		// Use this for initialization
	void Start () {
        instance = this;
        bool state;
        // A stored value of 1 means the setting is on, so the matching on or off icon is shown.
        state = MyAudioSettings.soundEffects == 1;
        soundOff.SetActive(!state);
        soundOn.SetActive(state);
        state = MyAudioSettings.background == 1;
        musicOff.SetActive(!state);
        musicOn.SetActive(state);

        TerrainDesert.SetActive(false);
        TerrainJungle.SetActive(false);		
        // LevelControl.MenuButton_Click sets "next" to 1. The flag is cleared here so the jump to
        // the level panel happens only once.
        if(PlayerPrefs.GetInt("next") == 1)
        {        
            if (PlayerPrefs.GetInt("Mode") == 0) MOdeToLoevels("Jungle");
            else if (PlayerPrefs.GetInt("Mode") == 1) MOdeToLoevels("Desert");
            PlayerPrefs.SetInt("next", 0);
        }
	}	
	
	// Update is called once per frame
	void Update () {
        // Escape on the main panel opens the quit panel. On the level, settings or quit panel it
        // goes back to the main panel.
        if (MenuGUIManager.instance.MainPanel.activeInHierarchy)
        {
            if (Input.GetKeyDown(KeyCode.Escape) && Level == null)
            {
                MenuGUIManager.instance.MenuQuitButton_Click();
                ConsoliAds.Instance.ShowAd(2);
            }
        }

        else
        {
            if (Input.GetKeyDown(KeyCode.Escape) && Level == null)
            {
                if (MenuGUIManager.instance.LevelPanel.activeInHierarchy || MenuGUIManager.instance.SettingsPanel.activeInHierarchy
                    || MenuGUIManager.instance.QuitPanel.activeInHierarchy)
                {
                    MenuGUIManager.instance.MenuBackButton_Click();
                }
            }
        }
		if(Level != null)
		{							
			LevelLoader.value = Level.progress;		
		}
	}

    public void MainToMode()
    {
        ModeView.SetActive(true);
        MainPanel.SetActive(false);
        LevelPanel.SetActive(false);
        SettingsPanel.SetActive(false);
        QuitPanel.SetActive(false);
        ConsoliAds.Instance.ShowAd(0);        
    }
    /// <summary>
    /// "Mode" must be saved before SetModesValues, because that method reads it to choose which
    /// progress key unlocks levels. Sprite 0 is for Jungle and sprite 1 for Desert. Any other name
    /// keeps the previous mode but still switches panels.
    /// </summary>
    public void MOdeToLoevels(string modename)
    {
        if (modename == "Jungle")
        {
            PlayerPrefs.SetInt("Mode", 0);
            TerrainJungle.SetActive(true);
            TerrainDesert.SetActive(false);
            LevelPanel.GetComponent<Image>().sprite = lvlImages[0];
        }
        else if (modename == "Desert")
        {
            PlayerPrefs.SetInt("Mode", 1);
            TerrainJungle.SetActive(false);
            TerrainDesert.SetActive(true);
            LevelPanel.GetComponent<Image>().sprite = lvlImages[1];  
        }
        LevelPanel.SetActive(true);
        ModeView.SetActive(false);
        MainPanel.SetActive(false);
        SettingsPanel.SetActive(false);
        QuitPanel.SetActive(false);   
        MyLevels.instance.SetModesValues();        
        ConsoliAds.Instance.ShowAd(1);
        
    }

    public void MenuStartButton_Click() {
		MainPanel.SetActive(false);
		LevelPanel.SetActive(true);
        ConsoliAds.Instance.ShowAd(1);
	}
    public void back()
    {
        LevelPanel.SetActive(false);
        ModeView.SetActive(false);
        MainPanel.SetActive(true);
        ConsoliAds.Instance.ShowAd(0);
    }
    public void Helpback()
    {

        MainPanel.SetActive(true);
        help.SetActive(false);
    }
    public void showmap()
    {
        MainPanel.SetActive(false);
        help.SetActive(true);
        ConsoliAds.Instance.ShowAd(1);
    }
	/// <summary>
	/// All three branches lead back to the main panel. If none of these panels is active, only the
	/// music check runs.
	/// </summary>
	public void MenuBackButton_Click() {
        PlaySound.BgMusicCheck();        
		if(LevelPanel.activeInHierarchy)
		{
			MainPanel.SetActive(true);			
			LevelPanel.SetActive(false);
			SettingsPanel.SetActive(false);
			QuitPanel.SetActive(false);
		}
		else if(SettingsPanel.activeInHierarchy)
		{
			MainPanel.SetActive(true);
			LevelPanel.SetActive(false);
			SettingsPanel.SetActive(false);
			QuitPanel.SetActive(false);
		}
		else if(QuitPanel.activeInHierarchy)
		{
			MainPanel.SetActive(true);
			LevelPanel.SetActive(false);
			SettingsPanel.SetActive(false);
			QuitPanel.SetActive(false);
		}
        print("Showing Banner and interstitial ad at main menu......");
	}

	/// <summary>
	/// Music is paused while the quit panel is showing; going back calls BgMusicCheck to restart
	/// it.
	/// </summary>
	public void MenuQuitButton_Click () {
		PlaySound.PauseBgMusic();
		QuitPanel.SetActive(true);
        MainPanel.SetActive(false);
		LevelPanel.SetActive (false);
		SettingsPanel.SetActive(false);
        ConsoliAds.Instance.ShowAd(2);
	}
	
	public void MenuSettingsButton_Click() {	
		SettingsPanel.SetActive(true);
		QuitPanel.SetActive(false);
		// MainPanel is hidden under the settings panel, so Escape here goes back to it.
		MainPanel.SetActive(false);
		LevelPanel.SetActive (false);
        ConsoliAds.Instance.ShowAd(0);
    }

    /// <summary>
    /// The field is first set to the opposite of the wanted state, then replaced by what
    /// ToggleSaveSoundEffectsSettings returns. The icons follow `status` directly, with true
    /// meaning on.
    /// </summary>
    public void MenuSound_click(bool status)
    {
        soundOff.SetActive(!status);
        soundOn.SetActive(status);
        if (status)
        {
            MyAudioSettings.soundEffects = 0;
            MyAudioSettings.soundEffects = MyAudioSettings.ToggleSaveSoundEffectsSettings();
        }
        else
        {
            MyAudioSettings.soundEffects = 1;
            MyAudioSettings.soundEffects = MyAudioSettings.ToggleSaveSoundEffectsSettings();
        }
        print(status + string.Empty + MyAudioSettings.soundEffects);
    }

    public void MenuMusic_click(bool status)
    {
        musicOff.SetActive(!status);
        musicOn.SetActive(status);
        if (status)
        {
            MyAudioSettings.background = 0;
            MyAudioSettings.background = MyAudioSettings.ToggleSaveBackgroundSoundSettings();
        }
        else
        {
            MyAudioSettings.background = 1;
            MyAudioSettings.background = MyAudioSettings.ToggleSaveBackgroundSoundSettings();
        }
        print(status + string.Empty + MyAudioSettings.background);
        // Applies the new background setting to the music that is playing.
        PlaySound.BgMusicCheck();
    }
	
	public void GameLink(string url)
	{
		Application.OpenURL(url);
	}
}
