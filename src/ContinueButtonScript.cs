/*
 * Hides the continue menu when this object is clicked, through the ContinueMenuScript found by tag
 * at start.
 */
using UnityEngine;

public class ContinueButtonScript : MonoBehaviour 
{

	GameObject continueMenu;
	ContinueMenuScript continueMenuScript;

	// Use this for initialization
	void Start () 
	{
		continueMenu = GameObject.FindGameObjectWithTag ("ContinueMenu");
		continueMenuScript = continueMenu.GetComponent <ContinueMenuScript> ();
	}

	void OnMouseDown()
	{
		continueMenuScript.Hide();
	}
}
