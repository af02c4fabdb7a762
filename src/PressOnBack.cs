/*
 * Loads PlayScene once when Escape is held; the flag blocks repeated loads.
 */
using UnityEngine;

public class PressOnBack : MonoBehaviour 
{
	bool flag = false;
	
	void Start () 
	{
		
	}
	
	void Update () 
	{
		if (Input.GetKey(KeyCode.Escape) && flag == false)
		{
			flag = true;
			Application.LoadLevel("PlayScene");
		}
	}
}
