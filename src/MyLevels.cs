/*
 * Controls the level-select buttons. Each entry in levelLocks is a lock overlay, and while it is
 * active that level cannot be loaded. SetModesValues rebuilds the overlays from the saved progress
 * key for the current mode. A button index maps to scene index + 2.
 */
using UnityEngine;
using UnityEngine.UI;

public class MyLevels : MonoBehaviour
{
    public static MyLevels instance;
    public GameObject[] levelLocks;    
    public GameObject Loading;

    void Awake()
    {
        // Assigned in Awake, so MenuGUIManager can call it when a mode is picked.
        instance = this;
    }

    // Use this for initialization
    void Start()
    {
        Loading.SetActive(false);
    }

    // Update is called once per frame
    void Update()
    {
    }

    public void LoadLevelFunction(int index)
    {
        if (levelLocks[index].activeInHierarchy == true) return;
        Loading.SetActive(true);
        // Loads synchronously. Button 0 opens the scene with build index 2.
        Application.LoadLevel(index+2);
    }
    public void SetModesValues()
    {
        // Every level is locked first. Then levels 0 through the saved value are unlocked, so a
        // saved value of 0 opens only the first level. The saved value must stay below
        // levelLocks.Length.
        for (int i = 0; i < levelLocks.Length; i++)
        {
            levelLocks[i].SetActive(true);
        }
        Debug.Log(PlayerPrefs.GetInt("Mode") + "mode value");
        Debug.Log(PlayerPrefs.GetInt("currentLevel") + "jungle value");
        Debug.Log(PlayerPrefs.GetInt("currentLevel_2") + "desert value");
        if(PlayerPrefs.GetInt("Mode") == 0){
            int CurrentLvl = PlayerPrefs.GetInt("currentLevel");
            for (int i = 0; i <= CurrentLvl; i++)
            {
                levelLocks[i].SetActive(false);
            }
        }else if(PlayerPrefs.GetInt("Mode") == 1){            
            int CurrentLvl = PlayerPrefs.GetInt("currentLevel_2");
            for (int i = 0; i <= CurrentLvl; i++)
            {
                levelLocks[i].SetActive(false);
            }
        }
    }
}
