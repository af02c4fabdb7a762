/*
 * On click, passes this object's name to the AdmobManager component found by tag at start, through
 * its CallURL method.
 */
using UnityEngine;

public class GameURLScript : MonoBehaviour 
{
	GameObject admobManager;
	AdmobManager admobManagerScript;

	// Use this for initialization
	void Start () 
	{
		admobManager = GameObject.FindGameObjectWithTag("AdmobManager");
		admobManagerScript = admobManager.GetComponent<AdmobManager>();
	}

	void OnMouseDown() 
	{
		admobManagerScript.CallURL(this.gameObject.name);
	}
}
