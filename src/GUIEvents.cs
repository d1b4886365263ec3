/*
 * Holds public handlers for UI buttons. Most play the shared click sound, then pass the request to
 * the LevelControl or MenuGUIManager singletons. Others set a static flag, open a store page or
 * quit the application. The class keeps no state of its own.
 */
using UnityEngine;
public class GUIEvents : MonoBehaviour {
	
	// Use this for initialization
	void Start () {
	
	}
	
	#region Ingame GUI
	public void Pause() {
		PlaySound.Click.PlayButtonSound();
	    LevelControl.Instance.GameStatusChange(GameStatus.Pause);
	}
	
	public void Resume() {
	PlaySound.Click.PlayButtonSound();
	    LevelControl.Instance.GameStatusChange(GameStatus.Resume);
	}
	
	public void Restart() {
	    PlaySound.Click.PlayButtonSound();
	    LevelControl.Instance.GameStatusChange(GameStatus.Restart);
	}
	
	public void GotoMenu(bool menu)
	{
		PlaySound.Click.PlayButtonSound();
		LevelControl.Instance.MenuButton_Click(menu);
	}
	
	public void ShowMap(bool show)
	{
		PlaySound.Click.PlayButtonSound();
		// The static map flag is set before LevelControl is told, so it already holds the new
		// value during MapButton_Click.
		IndicatorDistance.isShowingMap = show;
		LevelControl.Instance.MapButton_Click(show);
	}
	
	public void ClimbNow()
	{
		// Only raises a static flag, with no click sound; the climb itself is left to whatever
		// reads CameraClimber.climbNow.
		CameraClimber.climbNow = true;
	}
	
	public void More_Click()
	{
	PlaySound.Click.PlayButtonSound();
	  Application.OpenURL("https://play.google.com/store/apps/developer?id=Example+Studio");
	}
	
	public void Share_Click()
	{
	PlaySound.Click.PlayButtonSound();
		SocialNetworks.ShareURL("IGI Commando Jungle Strike","https://play.google.com/store/apps/details?id=com.example.igi.commando.jungle.strike");
	}
	#endregion Ingame GUI
	
	#region Main Menu GUI
	
	/// <summary>
	/// Unlike the other menu handlers, this one plays no click sound.
	/// </summary>
	public void MenuStartButton_Click() {
		MenuGUIManager.instance.MenuStartButton_Click();
	}
	
	public void MenuBackButton_Click() {
		PlaySound.Click.PlayButtonSound();
		MenuGUIManager.instance.MenuBackButton_Click();
	}
	
	/// <summary>
	/// Only plays the click sound.
	/// </summary>
	public void MapPlay_click(){
		PlaySound.Click.PlayButtonSound();
	
	}
	
	public void MenuQuitYes_click()
	{
		PlaySound.Click.PlayButtonSound();
		Application.Quit();
	}
	
	public void MenuQuitNo_click()
	{
		PlaySound.Click.PlayButtonSound();
		// Declining to quit reuses the back-button handler.
		MenuGUIManager.instance.MenuBackButton_Click();
	}
	
	public void MenuQuit_TryMe(int index)
	{
		// Index 1 and 2 each open a different store page; any other index does nothing, and no
		// click sound is played.
		if(index==1){
		Application.OpenURL("https://play.google.com/store/apps/details?id=com.example.army.commando.shooting");
		}
		if(index==2){
		Application.OpenURL("https://play.google.com/store/apps/details?id=com.example.survival_plan.lastman.in.lastwar2030");
		}
	}
	
	public void MenuSettings_click() {
		PlaySound.Click.PlayButtonSound();
		MenuGUIManager.instance.MenuSettingsButton_Click();
	}
	public void MenuSound_click(bool status) {
		PlaySound.Click.PlayButtonSound();
		MenuGUIManager.instance.MenuSound_click(status);
	}
	public void MenuMusic_click(bool status) {
		PlaySound.Click.PlayButtonSound();
		MenuGUIManager.instance.MenuMusic_click(status);
	}
	#endregion
}
