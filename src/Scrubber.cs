/*
 * Lets a tool act on bubble objects during every physics step they overlap: a Scrubber-tagged tool
 * raises a bubble's alpha and a Shower-tagged one lowers it. Only a tool named Pluck removes
 * bubbles, and its audio plays only while it touches a trigger.
 */
using UnityEngine;

public class Scrubber : MonoBehaviour 
{
	public float ClearingSpeed;
	int count;
	public GameObject Next;
	public GameObject Tu;
	public GameObject BtRemover;
	public bool flag;
	
	private void InstantiateFireworks(Transform tr)
	{
		
		Instantiate(Resources.Load("CFX_Firework"), tr.position, tr.rotation);
	}

	void OnTriggerStay2D (Collider2D coll) 
	{
		if(coll.gameObject.tag =="Bubble"){

			if(this.gameObject.tag =="Scrubber"){

				coll.gameObject.GetComponent<SpriteRenderer>().color +=new Color(0,0,0,ClearingSpeed);

			}else if(this.gameObject.tag =="Shower"){
				coll.gameObject.GetComponent<SpriteRenderer>().color-= new Color(0,0,0,ClearingSpeed);

			}
			if(this.gameObject.name=="Pluck"){
			// A bubble faded to alpha 0.1 or less is destroyed with fireworks. The fifth removal
			// ends the stage, and since count stays at 5 or more, each later removal repeats that
			// ending.
			if(coll.gameObject.GetComponent<SpriteRenderer>().color.a<=0.1)
			{
				InstantiateFireworks(coll.transform);

					 Destroy(coll.gameObject);
					count++;
					if(count>=5){
						this.GetComponent<AudioSource>().enabled = false;
						Next.SetActive(true);
						InstantiateFireworks(Next.transform);
						this.transform.parent.gameObject.GetComponent<Touch>().Initialize();
						if(this.gameObject.name=="Pluck"){

							BtRemover.GetComponent<SpriteRenderer>().color = new Color (1,1,1,0.33f);
						}
						Tu.SetActive(false);
					}
				}
			}
			
		}
	}
	void OnTriggerEnter2D (){
		if(GetComponent<AudioSource>()&& this.name=="Pluck"){
		GetComponent<AudioSource>().enabled = true;
		}
	}

	void OnTriggerExit2D(){
		if(GetComponent<AudioSource>()&& this.name=="Pluck"){
		GetComponent<AudioSource>().enabled = false;
		}
	}
}
