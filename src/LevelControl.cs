/*
 * Runs one gameplay level as a state machine on the GameStatus value. GameStatusChange is the
 * single entry point: it ignores repeats and calls made while a scene is loading or while locked,
 * then sets the state, music, dialogs, time scale, ads and saved progress. Update turns the Escape
 * key and map clicks into state changes and drives the loading slider. The main menu and the next
 * level are reached through LevelLoader. Pausing freezes Time.timeScale, and pausedTimeScale keeps
 * the value that resuming restores.
 */
using UnityEngine;
using UnityEngine.UI;

public class LevelControl : MonoBehaviour
{
    /// <summary>
    /// The current state; GameStatusChange compares new requests against it and skips any that
    /// match.
    /// </summary>
    public GameStatus gameStatus;
    public GameObject playDialog;
    public GameObject joystick;
    public GameObject pauseDialog;
    public GameObject clearDialog;
    public GameObject failedDialog;
    // Level Loader
    public GameObject levelLoadingObj;
    public GameObject Radar;
    public GameObject Map;
    /// <summary>
    /// The time scale saved at the last pause and put back when play resumes.
    /// </summary>
    private float pausedTimeScale;
    /// <summary>
    /// Set by LevelLoader once a scene load starts; while it is non-null, GameStatusChange accepts
    /// no further changes.
    /// </summary>
    private AsyncOperation level;
    private static LevelControl _instance;
    /// <summary>
    /// Found lazily by searching the scene, so it works even for callers that run before this
    /// object's own startup code.
    /// </summary>
    public static LevelControl Instance
    {
        get
        {
            if (_instance == null)
            {
                _instance = GameObject.FindObjectOfType<LevelControl>();
            }
            return _instance;
        }
    }

    /// <summary>
    /// While true, GameStatusChange ignores every request.
    /// </summary>
    public bool locked = false;

    // Use this for initialization
    void Awake()
    {        

        print("Hiding Banner at Game Play......");
    }

    // Use this for initialization
    void Start()
    {        
        // Records the starting time scale so that an early unpause has a value to restore.
        pausedTimeScale = Time.timeScale;
        // The postfix increment advances the field first and then passes the old value, so the
        // guard in GameStatusChange sees two different states.
        GameStatusChange(gameStatus++);
    }

    // Update is called once per frame
    void Update()
    {
        // Escape toggles pause only during play. Other states, such as Clear and Failed, ignore
        // it.
        if (gameStatus == GameStatus.Playing || gameStatus == GameStatus.Resume || gameStatus == GameStatus.Pause)
        {
            if (!pauseDialog.activeInHierarchy && Input.GetKeyDown(KeyCode.Escape))
            {
                GameStatusChange(GameStatus.Pause);
            }
            else if (pauseDialog.activeInHierarchy && Input.GetKeyDown(KeyCode.Escape))
            {
                GameStatusChange(GameStatus.Resume);
            }            
        }

        // While the map is open, a mouse click or Escape closes it and resumes play.
        if (IndicatorDistance.isShowingMap) {
            if (Input.GetKeyDown(KeyCode.Mouse0) || Input.GetKeyDown(KeyCode.Escape)) {
                IndicatorDistance.isShowingMap = false;
                MapButton_Click(false);
            }
        }

        // Shows the async load progress, which runs from 0 up to 1, on the loading screen's
        // slider.
        if (level != null)
        {
            levelLoadingObj.GetComponentInChildren<Slider>().value = level.progress;
        }
    }

    /// <summary>
    /// Whole minutes and the remaining seconds, e.g. 125 gives "02:05" and 6000 or more gives three
    /// minute digits.
    /// </summary>
    string GetTimeString(float levelTimer)
    {
        if (levelTimer <= 0f)
        {
            return "00:00";
        }

        float minutes = Mathf.Floor(levelTimer / 60);
        // Floor drops the fraction that the float remainder keeps, so 59.7 seconds shows as 59.
        float seconds = Mathf.Floor(levelTimer % 60);

        return string.Empty + (minutes < 10f ? "0" : string.Empty) + minutes + ":" + (seconds < 10f ? "0" : string.Empty) + seconds;
    }

    /// <summary>
    /// Opening the map moves to defaultStatus, which hides every dialog but leaves the time scale
    /// as it is. Closing the map asks for Resume, which shows the play UI again and restores
    /// pausedTimeScale.
    /// </summary>
    public void MapButton_Click(bool show) {
        if (show) {
            Map.SetActive(true);
            InputControl.lockControls = true;
            GameStatusChange(GameStatus.defaultStatus);
        } else {
            Map.SetActive(false);
            InputControl.lockControls = false;
            GameStatusChange(GameStatus.Resume);
        }
    }

    public void CheckMode()
    {
        if (PlayerPrefs.GetInt("Mode") == 0)
        {
        }
    }

    /// <summary>
    /// The "next" pref tells MenuGUIManager.Start whether to reopen the level panel for the current
    /// mode once the menu scene loads. The object named "Env" is destroyed before scene 1 loads.
    /// </summary>
    public void MenuButton_Click(bool level)
    {
        GameStatusChange(GameStatus.defaultStatus);
        if (level) PlayerPrefs.SetInt("next", 1); else PlayerPrefs.SetInt("next", 0);
        GameObject env = GameObject.Find("Env");
        if (env) Destroy(env);
        LevelLoader(1);
    }

    public void GameStatusChange(GameStatus gs)
    {
        // Each accepted change ends in UpdatePrefs, so saved progress follows the final state.
        if (gs == gameStatus || level != null || locked)
        {
            return;
        }

        switch (gs)
        {
            case GameStatus.defaultStatus:
                this.gameStatus = GameStatus.defaultStatus;
                PlaySound.BgMusicCheck();
                ChangeDialogStatus();
                break;
            case GameStatus.Resume:
                this.gameStatus = GameStatus.Resume;
                PlaySound.BgMusicCheck();
                ChangeDialogStatus();
                break;
            case GameStatus.Playing:
                this.gameStatus = GameStatus.Playing;
                PlaySound.BgMusicCheck();
                ChangeDialogStatus();
                break;
            case GameStatus.Pause:
                this.gameStatus = GameStatus.Pause;
                PlaySound.PauseBgMusic();
                ChangeDialogStatus();
                break;
            case GameStatus.Restart:
                // LevelLoader calls GameStatusChange(defaultStatus) inside this branch, so
                // gameStatus is defaultStatus by the time ChangeDialogStatus runs below.
                this.gameStatus = GameStatus.Restart;
                PlaySound.PauseBgMusic();
                LevelLoader(Application.loadedLevel);
                ChangeDialogStatus();
                break;
            case GameStatus.Failed:
                this.gameStatus = GameStatus.Failed;
                PlaySound.PauseBgMusic();
                // For Failed and Clear the score update happens at once, but the result dialog
                // waits 3.1 seconds.
                GameScores.instance.UpdateFailed();
                Invoke("ChangeDialogStatus", 3.1f);
                break;
            case GameStatus.Clear:
                this.gameStatus = GameStatus.Clear;
                PlaySound.PauseBgMusic();
                GameScores.instance.UpdateComplete();
                Invoke("ChangeDialogStatus", 3.1f);
                break;
            default:
                print("Nothing Changed in GameStatus");
                break;
        }
        UpdatePrefs();
    }

    void UpdateScoreOnGUI()
    {
        switch (gameStatus)
        {
            case GameStatus.Clear:
                break;
            case GameStatus.Failed:
                break;
            default:
                print("Nothing Changed in scores");
                break;
        }
    }
    /// <summary>
    /// Only Clear writes progress. The next level unlocks only when the loaded scene is the
    /// furthest one unlocked: for example, with currentLevel 3 the scene with build index 5 raises
    /// it to 4, and replaying scene 4 changes nothing. The offset of 2 matches
    /// MyLevels.LoadLevelFunction.
    /// </summary>
    void UpdatePrefs()
    {
        switch (gameStatus)
        {
            case GameStatus.Clear:
                if (PlayerPrefs.GetInt("Mode") == 0) {
                    
                    int currentLvl = PlayerPrefs.GetInt("currentLevel");
                    if(Application.loadedLevel == currentLvl + 2){
                        PlayerPrefs.SetInt("currentLevel", currentLvl + 1);
                    }                    
                }else if (PlayerPrefs.GetInt("Mode") == 1) {
                    
                    int currentLvl = PlayerPrefs.GetInt("currentLevel_2");
                    if(Application.loadedLevel == currentLvl + 2){
                        PlayerPrefs.SetInt("currentLevel_2", currentLvl + 1);
                    }                    
                }
                break;
            case GameStatus.Failed:
                break;
            default:
                break;
        }
    }

    /// <summary>
    /// The state goes to defaultStatus before `level` is set, because once `level` is set the guard
    /// blocks every change. The time scale is set back to 1 because a pause or result dialog leaves
    /// it at 0, and the scale carries over into the next scene.
    /// </summary>
    void LevelLoader(int levelIndex)
    {
        GameStatusChange(GameStatus.defaultStatus);
        levelLoadingObj.SetActive(true);
        level = Application.LoadLevelAsync(levelIndex);
        if (Time.timeScale < 1f)
        {
            Time.timeScale = 1f;
        }
    }

    /// <summary>
    /// Puts the camera rig under a new "Camera Parent" object that takes the rig's old pose and
    /// place in the hierarchy, then starts its Animator and the MotionBlur on its first child. This
    /// needs Camera.main to have a parent.
    /// </summary>
    void PlayerIsDead()
    {
        GameObject currentCamera = Camera.main.transform.parent.gameObject;
        GameObject parent = new GameObject("Camera Parent");
        currentCamera.transform.parent = null;
        parent.transform.position = currentCamera.transform.position;
        parent.transform.rotation = currentCamera.transform.rotation;
        parent.transform.parent = currentCamera.transform.parent;
        currentCamera.transform.parent = parent.transform;
        currentCamera.GetComponent<Animator>().enabled = true;
        currentCamera.transform.GetChild(0).gameObject.GetComponent<MotionBlur>().enabled = true;
    }

    /// <summary>
    /// Runs after every dialog change and picks an ad slot from the new state. Restart and any
    /// unlisted state fall through to the default branch and show no ad.
    /// </summary>
    void UpdateAdsStatus()
    {
        switch (gameStatus)
        {
            case GameStatus.Playing:
            case GameStatus.defaultStatus:
            case GameStatus.Resume:
            case GameStatus.Clear:
                print("clear....");
                ConsoliAds.Instance.ShowAd(0);
                break;
            case GameStatus.Failed:
                print("Showing Admob Interstitial at Level Clear.......");
                ConsoliAds.Instance.ShowAd(1);
                break;
            case GameStatus.Pause:
                print("Showing Unity Ad at Game Pause......");
                ConsoliAds.Instance.ShowAd(2);
                break;
            default:
            print("Tha Fi Khalfshaar Hondri");
            break;
        }
    }

    /// <summary>
    /// Every listed state sets all five UI objects. Only Playing, Pause, Resume, Clear and Failed
    /// touch the time scale; defaultStatus and Restart leave it unchanged.
    /// </summary>
    void ChangeDialogStatus()
    {
        switch (gameStatus)
        {
            case GameStatus.defaultStatus:
                clearDialog.SetActive(false);
                playDialog.SetActive(false);
				joystick.SetActive (false);
                pauseDialog.SetActive(false);
                failedDialog.SetActive(false);
                break;
            case GameStatus.Playing:
                playDialog.SetActive(true);
                joystick.SetActive(true);
                pauseDialog.SetActive(false);
                clearDialog.SetActive(false);
                failedDialog.SetActive(false);
                PauseTimeScaleToggle(false);
                break;
            case GameStatus.Pause:
                pauseDialog.SetActive(true);
                joystick.SetActive(false);
                clearDialog.SetActive(false);
                failedDialog.SetActive(false);
                playDialog.SetActive(false);
                PauseTimeScaleToggle(true);
                break;
            case GameStatus.Resume:
                playDialog.SetActive (true);
				joystick.SetActive (true);
                pauseDialog.SetActive(false);
                clearDialog.SetActive(false);
                failedDialog.SetActive(false);
                PauseTimeScaleToggle(false);
                break;
            case GameStatus.Restart:
                pauseDialog.SetActive(false);
				joystick.SetActive (false);
                clearDialog.SetActive(false);
                failedDialog.SetActive(false);
                playDialog.SetActive(false);
                break;
            case GameStatus.Clear:
                clearDialog.SetActive(true);
				joystick.SetActive (false);
                pauseDialog.SetActive(false);
                failedDialog.SetActive(false);
                playDialog.SetActive(false);
                PauseTimeScaleToggle(true);
                break;
            case GameStatus.Failed:
                Debug.Log("Loose Done");
                failedDialog.SetActive(true);
				joystick.SetActive (false);
                pauseDialog.SetActive(false);
                clearDialog.SetActive(false);
                playDialog.SetActive(false);
                PauseTimeScaleToggle(true);
                break;
            default:
                print("Nothing Changed in Dialog");
                break;
        }
        UpdateAdsStatus();
    }

    /// <summary>
    /// A pause request while the scale is already 0 takes the else branch and restores
    /// pausedTimeScale.
    /// </summary>
    void PauseTimeScaleToggle(bool pause)
    {
        GHQCommunication.instance.PauseGHQ(pause);

        // pausedTimeScale is only overwritten when pausing from a non-zero scale, so it keeps the
        // scale that unpausing should restore.
        if (Time.timeScale > 0f && pause)
        {
            pausedTimeScale = Time.timeScale;
            Time.timeScale = 0f;
        }
        else
        {
            Time.timeScale = pausedTimeScale;
        }
    }
}
