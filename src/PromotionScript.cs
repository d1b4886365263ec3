using UnityEngine;

public class PromotionScript : MonoBehaviour {
	public GameObject[] Panel;
	
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
		if (Input.GetKeyDown (KeyCode.Escape)) {
		
		}
	}
	/// <summary>
	/// The string goes straight to Application.OpenURL, so callers pass a full URL.
	/// </summary>
	public void OpenURl(string name)
	{
		Application.OpenURL (name);
	}

	public void Exit()
	{
		Application.Quit ();
	}


}
