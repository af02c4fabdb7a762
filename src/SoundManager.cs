/*
 * Keeps one music object alive across scenes and plays the menu clip 4 s after start unless sound
 * is saved as Off. On click it toggles sound, saves the choice and swaps the icon.
 */
using UnityEngine;
using System.Collections;

public class SoundManager : MonoBehaviour 
{
	public Sprite On ,Off;
	string OnOffToggle;
	public AudioClip MenuSound;
	void Start () 
	{
		DontDestroyOnLoad(gameObject);
		// Reads back the choice that OnMouseDown saves.
		OnOffToggle = PlayerPrefs.GetString("OnOffToggle");
		Debug.Log(""+OnOffToggle);
		if(OnOffToggle !="Off"){

			audio.clip = MenuSound;
			StartCoroutine(wait(4f));
		}
		ChangeSprite();
	}
	IEnumerator wait(float timer)
	{
		yield return new WaitForSeconds(timer);
		audio.Play();
	}
	void OnLevelWasLoaded()
	{
		// Full volume in MainMenu and PlayScene, half volume in any other scene.
		if(Application.loadedLevelName =="MainMenu" ||Application.loadedLevelName =="PlayScene")
		{
			audio.volume = 1;
		}else{
			audio.volume = 0.5f;
		}
	}
	void OnMouseDown()
	{
		
		// Any value other than Off switches to Off.
		if(OnOffToggle =="Off")
		{
			OnOffToggle = "On";
			audio.Play();
		}else{
			OnOffToggle = "Off";
			audio.Stop();
		}
		PlayerPrefs.SetString("OnOffToggle", OnOffToggle);
		ChangeSprite();
	
	}

	void ChangeSprite(){
		if(OnOffToggle == "On")
		{
			GetComponent<SpriteRenderer>().sprite = On;
		}
		else if(OnOffToggle == "Off")
		{
			GetComponent<SpriteRenderer>().sprite = Off;
		}
	}

}
