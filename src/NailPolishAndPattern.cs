/*
 * Applies polish and pattern sprites to the main nails and their preview copies, for the nail a
 * star touch stored in the CurrentNail preference. The previews have two slots: one for nails 0–2
 * and one for the rest. Each pick counts toward revealing the Next button, whose Touch lists then
 * point at the tattoo and footwear icons and at the nail groups.
 */
using UnityEngine;

public class NailPolishAndPattern : MonoBehaviour 
{
	public GameObject[] MainNail;
	public GameObject[] MainPattern;
	public Sprite[] NailPolishs;
	public Sprite[] Patterns;

	public  static NailPolishAndPattern instance;

	public GameObject[] SmallNail;
	public GameObject[] SmallPattern;

	public GameObject[] ObjForAlphaChange;
	public int count;

	public GameObject Next;
	public GameObject TattooIcon;
	public GameObject ChappalIcon;
	void Start () {
		count =0;
		instance = this;
		foreach (var item in SmallPattern) {
			item.SetActive(true);
		}
		foreach (var item in SmallNail) {
			item.SetActive(true);
		}
	}

	/// <summary>
	/// Runs each time the object is enabled and blanks both preview polishes.
	/// </summary>
	void OnEnable(){
		SmallNail[0].GetComponent<SpriteRenderer>().sprite =null;
		SmallNail[1].GetComponent<SpriteRenderer>().sprite = null;
	}
	public void NailPolish(int index)
	{

	
		// Nails 0 to 2 share preview slot 0 and the rest use slot 1, so nail 4 shows in slot 1.
		int nail = int.Parse(PlayerPrefs.GetString("CurrentNail"));
		int i;
		
		if(nail<=2){
		 	i =0;
		}else{
		 	i = 1;
		}
	
		

		MainNail[nail].GetComponent<SpriteRenderer>().sprite = NailPolishs[index];
		SmallNail[i].GetComponent<SpriteRenderer>().sprite = NailPolishs[index];

		// Polish and pattern exclude each other on a nail: a polish hides the pattern here, and
		// NailPattern does the reverse.
		MainPattern[nail].SetActive(false);
		SmallPattern[i].SetActive(false);

		MainNail[nail].SetActive(true);
		SmallNail[i].SetActive(true);

		// Enabling this lets its Start apply the nail's stored transform, if it has not yet run.
		MainNail[nail].GetComponent<NailsRePOsitionAfterCut>().enabled = true;

		CountTotal();
	}


	/// <summary>
	/// StarTouch sends this with the star's name, which is the index of its nail: that nail becomes
	/// the current one and the preview shows its polish and pattern.
	/// </summary>
	void TouchedOnStar(string name)
	{
		PlayerPrefs.SetString("CurrentNail", name);
		int nail = int.Parse(name);
		InitializeSmallnails(MainNail[nail].GetComponent<SpriteRenderer>().sprite, MainPattern[nail].GetComponent<SpriteRenderer>().sprite, name);
	}

	public void  InitializeSmallnails(Sprite polish ,Sprite pattern ,string name)
	{
		int nail = int.Parse(name);
		int i;
		if(nail<=2){
			i =0;
		}else{
			i = 1;
		}
		SmallNail[i].GetComponent<SpriteRenderer>().sprite = polish;
		SmallPattern[i].GetComponent<SpriteRenderer>().sprite = pattern;
		SmallNail[i].SetActive(true);
		SmallPattern[i].SetActive(true);

	}

	public void NailPattern(int index)
	{
		int nail = int.Parse(PlayerPrefs.GetString("CurrentNail"));
		int i;
		if(nail<=2){
			i =0;
		}else{
			i = 1;
		}

		MainPattern[nail].GetComponent<SpriteRenderer>().sprite =  Patterns[index];
		SmallPattern[i].GetComponent<SpriteRenderer>().sprite = Patterns[index];

		MainNail[nail].SetActive(false);
		SmallNail[i].SetActive(false);

		MainPattern[nail].SetActive(true);
		SmallPattern[i].SetActive(true);
		CountTotal();
	}

	void CountTotal()
	{
		// Every polish or pattern pick on any nail counts, so the second pick shows Next, and each
		// later pick rewrites its Touch lists again.
		count++;
		if(count>=2)
		{
			Next.SetActive(true);
			Next.GetComponent<Touch>().ObjectsToEnable[0] = TattooIcon;
			Next.GetComponent<Touch>().ObjectsToEnable[1] = ChappalIcon;
			Next.GetComponent<Touch>().ObjectsToEnable[2] = MainNail[1].transform.parent.gameObject ;

			Next.GetComponent<Touch>().ObjectsToDisable[1] = ObjForAlphaChange[0];
			Next.GetComponent<Touch>().ObjectsToDisable[0] = ObjForAlphaChange[1] ;
			Next.GetComponent<Touch>().ObjectsToDisable[2] = SmallNail[1].transform.parent.parent.gameObject ;
		}

	}
}
