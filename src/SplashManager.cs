/*
 * Splash screen that shows a banner ad, loads the next scene in build order asynchronously,
 * mirrors progress on a slider, and then removes itself.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;

public class SplashManager : MonoBehaviour
{
	public Slider loadingSlider;
	private AsyncOperation loading;

	// Use this for initialization
	void Start()
	{

		Time.timeScale = 1f;
		Screen.sleepTimeout = SleepTimeout.NeverSleep;

		// Survives the scene change so that Update can keep polling the load until isDone.
		DontDestroyOnLoad(gameObject);

		ConsoliAds.Instance.ShowBanner();

		StartCoroutine("LoadNextLevel");
	}

	// Update is called once per frame
	void Update()
	{
		if (loading != null)
		{
			loadingSlider.value = loading.progress;
			if (loading.isDone)
			{
				Time.timeScale = 1f;
				DestroyImmediate(gameObject);
			}
		}
	}

	IEnumerator LoadNextLevel()
	{
		loading = Application.LoadLevelAsync(Application.loadedLevel + 1);
		yield return new WaitForSeconds(0.01f);
	}
}
