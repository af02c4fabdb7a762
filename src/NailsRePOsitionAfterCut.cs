using UnityEngine;

public class NailsRePOsitionAfterCut : MonoBehaviour
{
	public Vector3 Pos;
	public Vector3 Rot;
	public Vector3 Scale;

	public GameObject Nail;
	
	     

	/// <summary>
	/// Applies the stored transform to Nail once, when the component starts for the first time;
	/// enabling it again does not repeat this.
	/// </summary>
	void Start () {
		Nail.gameObject.transform.localPosition = Pos;
		Nail.gameObject.transform.eulerAngles = Rot;
		Nail.gameObject.transform.localScale = Scale;

	}
	

}
