/*
 * On click, sends TouchedOnStar with this object's name to this object and its parents.
 */
using UnityEngine;

public class StarTouch : MonoBehaviour 
{
	public void OnMouseDown()
	{
		gameObject.SendMessageUpwards ("TouchedOnStar", gameObject.name, SendMessageOptions.DontRequireReceiver);
	}
}
