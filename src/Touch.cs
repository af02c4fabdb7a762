using UnityEngine;

public class Touch : MonoBehaviour 
{
	public GameObject[] ObjectsToEnable;
	public GameObject[] ObjectsToDisable;
	Vector3 startPosition;

	void Start () 
	{
		// Remembers where the tool stands, for Initialize.
		startPosition = transform.localPosition;
	}

	void OnMouseDown()
	{
		foreach(GameObject obj in ObjectsToEnable){
			obj.SetActive(true);
		}
		foreach(GameObject obj in ObjectsToDisable){
			obj.SetActive(false);
		}
	}

	/// <summary>
	/// Puts the tool back where it stood when it started.
	/// </summary>
	public void Initialize()
	{
		transform.localPosition = startPosition;
	}
}
