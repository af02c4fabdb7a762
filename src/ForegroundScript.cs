/*
 * Runs this object's animation at normal speed, then on ShowElements freezes it and tells the
 * tagged continue menu to show its elements.
 */
using UnityEngine;

public class ForegroundScript : MonoBehaviour 
{
	GameObject continueMenu;
	ContinueMenuScript continueMenuScript;
	Animator anim;

	// Use this for initialization
	void Start () 
	{
		continueMenu = GameObject.FindGameObjectWithTag ("ContinueMenu");
		continueMenuScript = continueMenu.GetComponent <ContinueMenuScript> ();
		anim = GetComponent <Animator> ();
		anim.speed = 1;	
	}
	
	public void ShowElements()
	{
		anim.speed = 0;
		continueMenuScript.ShowElements();
	}
}
