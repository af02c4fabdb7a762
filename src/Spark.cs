/*
 * Every 0.5 s shows SparkChild and moves this object to the next SparkPosition. With three
 * positions it moves at 0.5, 1 and 1.5 s and destroys itself at 2 s.
 */
using UnityEngine;

public class Spark : MonoBehaviour {
	public GameObject SparkChild;
	public Vector2[] SparkPosition;
	public int count;
	private float timer =0.5f;
	// Use this for initialization
	void Start () {
	InvokeRepeating("Sparkling", timer ,timer);
	}
	void Sparkling()
	{
		SparkChild.SetActive(true);
		if(count>=SparkPosition.Length)
		{
			Destroy(gameObject);
			CancelInvoke ();
		}else{
		gameObject.transform.localPosition = new Vector3(SparkPosition[count].x ,SparkPosition[count].y ,0);
		count++;
		}
	}
	// Update is called once per frame
	void Update () {
	
	}
}
