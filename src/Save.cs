/*
 * On click, takes a numbered screenshot with the listed objects hidden, then plays a camera flash
 * effect. After 0.5 s the camera rolls -18.1° and widens to size 7.5. One second later everything
 * is restored and the counter is saved.
 */
using UnityEngine;
using System.Collections;
using Facebook;

public class Save : MonoBehaviour 
{
	public int count;
	public Transform MainCamera;
	public GameObject FlashLight;
	public GameObject[] ObjectsToDisable;
	GameObject Sound;
	public Sprite sprt;
	void Start () 
	{
		Debug.Log("TorneNex");
		// Resuming from the saved count keeps file numbers going across sessions: a stored 3 makes
		// the next file Car_Wash_4.png.
		count = PlayerPrefs.GetInt("PhotoFrame");
	}

	void OnMouseDown()
	{
		TakeSnap();
		StartCoroutine(PhotoOn(0.5f));

	}

	void TakeSnap()
	{
		count++ ;
		foreach(GameObject obj in ObjectsToDisable){
			obj.SetActive(false);
		}
		this.gameObject.GetComponent<SpriteRenderer>().sprite = null;
		Application.CaptureScreenshot("Car_Wash_"+count+".png");
		// The shutter sound plays only when sound is saved as On.
		if(PlayerPrefs.GetString("OnOffToggle") == "On"){
			this.audio.Play();
		}
	}

	IEnumerator PhotoOn(float timer)
	{
		yield return new WaitForSeconds(timer);

		MainCamera.Rotate(new Vector3(0,0,-18.1f));
		MainCamera.camera.orthographicSize = 7.5f;
		FlashLight.SetActive(true);
		StartCoroutine(PhotoOff(1f));
	}
	IEnumerator PhotoOff(float timer)
	{
		yield return new WaitForSeconds(timer);
		MainCamera.Rotate(new Vector3(0,0,18.1f));
		MainCamera.camera.orthographicSize = 5f;
		foreach(GameObject obj in ObjectsToDisable){
			obj.SetActive(true);
		}
		this.gameObject.GetComponent<SpriteRenderer>().sprite = sprt;
		PlayerPrefs.SetInt("PhotoFrame" ,count);
		FlashLight.SetActive(false);
	}


}
