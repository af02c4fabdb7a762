/*
 * At start, applies the stored local position, world rotation angles and local scale to the Nail
 * object.
 */
using UnityEngine;

public class NailsRePOsitionAfterCut : MonoBehaviour
{
	public Vector3 Pos;
	public Vector3 Rot;
	public Vector3 Scale;

	public GameObject Nail;
	
	     

	void Start () {
		Nail.transform.localPosition = Pos;
		Nail.transform.eulerAngles = Rot;
		Nail.transform.localScale = Scale;

	}
	

}
