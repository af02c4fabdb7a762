/*
 * Runs the foot-care steps through a static instance, with each tool following the pointer
 * whenever its method is called. Scrubbing counts WaitingCount down to unlock the shower.
 * Showering raises the water drops' alpha to unlock the towel. Toweling fades the drops and dust
 * back out, then shows the next-scene button and enables the nail colliders. isFirst gates each
 * step's tutorial sprite and Touch setup, and every finished step sets it back to true. Footwear
 * and tattoo picks set sprites from 1-based names and rewire the Bubble's Touch lists.
 */
using UnityEngine;

public class GameManager : MonoBehaviour {
	public GameObject ShowerObj;
	public GameObject ShowerEffect;
	public GameObject WaterDrops;
	public float ClearingSpeed;
	public Sprite[] TutorialSprt;
	public GameObject Tutorial;
	public GameObject ScrubberObj;
	public GameObject TowelObj;
	/// <summary>
	/// Set in Start, so other scripts reach the manager only after it has started.
	/// </summary>
	public static GameManager instance;
	public int WaitingCount;
	public GameObject Scene2Btn;
	public  GameObject[] NailPolishError;
	public GameObject Bubble;
	public Sprite[] FootWearUpper;
	public Sprite[] FootWearLower;
	public GameObject FootWearUpperObj;
	public GameObject FootWearLowerObj;
	public Sprite[] Tattoos;
	public GameObject TattooObj;
	public GameObject BtRemover;
	public GameObject PluckerObj;
	private bool Footwearflag;
	public GameObject[] FootIcons;
	public GameObject Foot;
	public GameObject[] FootNails;
	public Color[] FootColor;
	public GameObject CurrentFootIcon;
	public GameObject DustFoot;
	public bool isFirst=true;
	public bool fireworksOnce;//for only one time Instantiate fireworks
	void Start () {
		instance = this;
	}

	void InstantiateFireworks(Transform tr)
	{

		// Loads the CFX_Firework prefab from a Resources folder and spawns it at the given
		// transform's position and rotation.
		Instantiate(Resources.Load("CFX_Firework"), tr.position, tr.rotation);
	}
	public void Shower()
	{//Call On ShowerDown
		
		Vector2 mousePos = Camera.main.ScreenToWorldPoint(Input.mousePosition);

		// The first call of the stage clears isFirst, so this setup is skipped until a finished
		// stage sets it back to true.
		if(isFirst){
			isFirst = false;
			Tutorial.GetComponent<SpriteRenderer>().sprite = TutorialSprt[1];
			ScrubberObj.GetComponent<Touch>().Initialize();
		}
		
		// A lerp with t of 1 returns the pointer position itself, so the shower jumps to the
		// pointer. The next line clamps x to -2..2 and y to -3.5..3.8, so a pointer at x 5 leaves
		// the shower at x 2.
		ShowerObj.transform.localPosition = new Vector2(Mathf.Lerp(ShowerObj.transform.position.x ,mousePos.x ,1 ),Mathf.Lerp(ShowerObj.transform.position.y ,mousePos.y ,1 ) );
		ShowerObj.transform.localPosition = new Vector2(Mathf.Clamp(ShowerObj.transform.position.x ,-2 ,2f),Mathf.Clamp(ShowerObj.transform.position.y ,-3.5f ,3.8f));


		// With a ClearingSpeed of 0.02, the alpha climbs from 0 past the 0.99 threshold after
		// about 50 calls.
		WaterDrops.GetComponent<SpriteRenderer>().color += new Color(0, 0,0,ClearingSpeed);

		if(WaterDrops.GetComponent<SpriteRenderer>().color.a >= 0.99f){
			Tutorial.GetComponent<SpriteRenderer>().sprite = null;
			TowelObj.GetComponent<SpriteRenderer>().color = new Color(1,1,1,1);
			TowelObj.GetComponent<BoxCollider2D>().enabled = true;
			isFirst = true;	
			InstantiateOnlyOnce(TowelObj.transform);
		}  


	}

	private void InstantiateOnlyOnce(Transform tr)
	{
		// Fireworks appear only while fireworksOnce is true. It is cleared here, so later stage
		// completions spawn none unless it is set again.
		if(fireworksOnce)
		{
			fireworksOnce = false;
			InstantiateFireworks(tr);
		}
	}
	public void FootIcon()
	{
		foreach(GameObject go in FootIcons)
		{
			go.SetActive(true);
		}
	}
	public void ShowerUp()
	{
		ShowerEffect.SetActive(false);
	}

	public void ShowerDown()
	{
		ShowerEffect.SetActive(true);
		// Every press shifts each bubble child's collider 17 units further along local x, so the
		// offset adds up over presses.
		for(int i=Bubble.transform.childCount-1 ;i>=0 ;i--){
			Bubble.transform.GetChild(i).GetComponent<BoxCollider2D>().center += new Vector2(17,0);
		}

	}

	public void FootWear(string name)
	{//Call foor FootWear Wearing

		// name is a 1-based number, so "1" picks element 0. A non-numeric name makes int.Parse
		// throw.
		FootWearUpperObj.GetComponent<SpriteRenderer>().sprite = FootWearUpper[int.Parse(name)-1];
		FootWearLowerObj.GetComponent<SpriteRenderer>().sprite = FootWearLower[int.Parse(name)-1];
		Footwearflag = true;
		Bubble.SetActive(true);
		// The bubble's Touch lists need at least three slots each.
		Bubble.GetComponent<Touch>().ObjectsToEnable[0] = NailPolishError[0];
		Bubble.GetComponent<Touch>().ObjectsToEnable[1] = NailPolishError[0];
		Bubble.GetComponent<Touch>().ObjectsToEnable[2] = NailPolishError[0];
		Bubble.GetComponent<Touch>().ObjectsToDisable[1] = NailPolishError[1];
		Bubble.GetComponent<Touch>().ObjectsToDisable[0] = NailPolishError[2];
		Bubble.GetComponent<Touch>().ObjectsToDisable[2] = NailPolishError[1];

	}

	public void Tattoo(string name)
	{
		TattooObj.GetComponent<SpriteRenderer>().sprite = Tattoos[int.Parse(name)-1];
		TattooObj.GetComponent<SpriteRenderer>().sprite = Tattoos[int.Parse(name)-1];
		Bubble.SetActive(true);
		Bubble.GetComponent<Touch>().ObjectsToEnable[0] = NailPolishError[0];
		Bubble.GetComponent<Touch>().ObjectsToEnable[1] = NailPolishError[0];
		Bubble.GetComponent<Touch>().ObjectsToEnable[2] = NailPolishError[0];
		Bubble.GetComponent<Touch>().ObjectsToDisable[1] = NailPolishError[1];
		Bubble.GetComponent<Touch>().ObjectsToDisable[0] = NailPolishError[2];
		Bubble.GetComponent<Touch>().ObjectsToDisable[2] = NailPolishError[1];

	}

	public void BottleRemover()
	{
		BtRemover.SetActive(true);
		PluckerObj.SetActive(true);
		ShowerObj.SetActive(false);
		ScrubberObj.SetActive(false);
		TowelObj.SetActive(false);
		Scene2Btn.SetActive(false);
	}

	public void Scrubber(){

		// Scrubber never clears isFirst, so this sprite is reassigned on every call until the
		// stage ends.
		if(isFirst){
		Tutorial.GetComponent<SpriteRenderer>().sprite = TutorialSprt[0];
		}

		Vector2 mousePos = Camera.main.ScreenToWorldPoint(Input.mousePosition);
		
		ScrubberObj.transform.localPosition = new Vector2(Mathf.Lerp(ScrubberObj.transform.position.x ,mousePos.x ,1 ),Mathf.Lerp(ScrubberObj.transform.position.y ,mousePos.y ,1 ) );
		ScrubberObj.transform.localPosition = new Vector2(Mathf.Clamp(ScrubberObj.transform.position.x ,-2 ,2f),Mathf.Clamp(ScrubberObj.transform.position.y ,-4.5f ,3.8f));

		// WaitingCount counts scrub calls. A value of 100 unlocks the shower on the hundredth
		// call, and every later call repeats the unlock.
		WaitingCount--;
		if(WaitingCount<=0)
		{
			ShowerObj.GetComponent<SpriteRenderer>().color = new Color(1,1,1,1);

			ShowerObj.GetComponent<BoxCollider2D>().enabled = true;
			isFirst = true;
			ScrubberObj.GetComponent<AudioSource>().playOnAwake = false;
			InstantiateOnlyOnce(ShowerObj.transform);

		}  
	}



	public void Towel(){//Call on TowelDown
		// Towel never clears isFirst, so this block runs on every call until drying finishes.
		if(isFirst){
			Bubble.SetActive(false);
			Tutorial.GetComponent<SpriteRenderer>().sprite = TutorialSprt[2];
			ShowerObj.GetComponent<Touch>().Initialize();
		}
		Vector2 mousePos = Camera.main.ScreenToWorldPoint(Input.mousePosition);
		TowelObj.transform.localPosition = new Vector2(Mathf.Lerp(TowelObj.transform.position.x ,mousePos.x ,1 ),Mathf.Lerp(TowelObj.transform.position.y ,mousePos.y ,1 ) );
		TowelObj.transform.localPosition = new Vector2(Mathf.Clamp(TowelObj.transform.position.x ,-2 ,2f),Mathf.Clamp(TowelObj.transform.position.y ,-4.5f ,3.8f));
		// Both fade at 1.25 times the clearing speed. With 0.02, drops at alpha 1 lose 0.025 per
		// call and pass 0.01 after 40 calls.
		WaterDrops.GetComponent<SpriteRenderer>().color -= new Color(0, 0, 0,ClearingSpeed*1.25f);
		DustFoot.GetComponent<SpriteRenderer>().color -= new Color(0, 0, 0,ClearingSpeed*1.25f);

		// Finishing drying shows the next-scene button, makes the nails pickable and hides the
		// upper footwear.
		if(WaterDrops.GetComponent<SpriteRenderer>().color.a <= 0.01f){
			Scene2Btn.SetActive(true);
			InstantiateOnlyOnce(Scene2Btn.transform);
			foreach( GameObject obj in NailPolishError){
				obj.GetComponent<BoxCollider2D>().enabled = true;
			}
			TowelObj.GetComponent<Touch>().Initialize();
			isFirst = true;
			Tutorial.GetComponent<SpriteRenderer>().sprite = null;
			FootWearUpperObj.SetActive(false);
		
		}
		
	}


	public void Plucker()
	{
		
		if(isFirst){
			Tutorial.GetComponent<SpriteRenderer>().sprite = TutorialSprt[3];
		}

		Vector2 mousePos = Camera.main.ScreenToWorldPoint(Input.mousePosition);
		
		// Unlike the other tools, the plucker follows the pointer without clamping.
		PluckerObj.transform.localPosition = new Vector2(Mathf.Lerp(PluckerObj.transform.position.x ,mousePos.x ,1 ),Mathf.Lerp(PluckerObj.transform.position.y ,mousePos.y ,1 ) );
	}

}
