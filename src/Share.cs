/*
 * Shares a screenshot of the scene without its UI. On click it hides the listed objects and its
 * own sprite, waits for the frame to finish rendering, reads the screen into a PNG, then restores
 * them. The PNG is saved under the persistent data path, and outside the editor an Android send
 * intent offers it to other apps.
 */
using UnityEngine;
using System.Collections;
using System.IO;
using System;

public class Share : MonoBehaviour {
	bool isProcessing = false;
	public GameObject[] ObjectsToDisable;
	public Sprite sprt;
	void OnMouseDown()
	{
		this.gameObject.GetComponent<SpriteRenderer>().sprite = null;
		StartCoroutine(ShareScreenshot());
	}

	public IEnumerator ShareScreenshot()
	{
		isProcessing = true;
		foreach(GameObject obj in ObjectsToDisable){
			obj.SetActive(false);
		}
		this.gameObject.GetComponent<SpriteRenderer>().sprite = null;
		// ReadPixels needs the finished frame, so this wait keeps the hidden objects out of what
		// is read.
		yield return new WaitForEndOfFrame();

		// The texture matches the screen size; it is encoded to PNG, the type the intent declares.
		var screenTexture = new Texture2D(Screen.width, Screen.height, TextureFormat.RGB24, true);
		screenTexture.ReadPixels(new Rect(0f, 0f, Screen.width, Screen.height), 0, 0);
		screenTexture.Apply();

		byte[] dataToSave = screenTexture.EncodeToPNG();
		Destroy(screenTexture);

		foreach(GameObject obj in ObjectsToDisable){
			obj.SetActive(true);
		}
		this.gameObject.GetComponent<SpriteRenderer>().sprite = sprt;
		// The name has one-second resolution, so two shares in the same second write the same path
		// and the second overwrites the first.
		string destination = Path.Combine(Application.persistentDataPath, System.DateTime.Now.ToString("yyyy-MM-dd-HHmmss") + ".png");
		Debug.Log(destination);
		File.WriteAllBytes(destination, dataToSave);

		if (!Application.isEditor)
		{
			AndroidJavaClass intentClass = new AndroidJavaClass("android.content.Intent");
			AndroidJavaObject intentObject = new AndroidJavaObject("android.content.Intent");
			intentObject.Call<AndroidJavaObject>("setAction", intentClass.GetStatic<string>("ACTION_SEND"));
			AndroidJavaClass uriClass = new AndroidJavaClass("android.net.Uri");
			AndroidJavaObject uriObject = uriClass.CallStatic<AndroidJavaObject>("parse", "file://" + destination);
			intentObject.Call<AndroidJavaObject>("putExtra", intentClass.GetStatic<string>("EXTRA_STREAM"), uriObject);
			intentObject.Call<AndroidJavaObject>("setType", "image/png");
			AndroidJavaClass unity = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
			AndroidJavaObject currentActivity = unity.GetStatic<AndroidJavaObject>("currentActivity");
			currentActivity.Call("startActivity", intentObject);
		}

		isProcessing = false;
	}
}
