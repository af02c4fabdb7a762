using UnityEngine;
using System.Collections;

public class ContinueMenuScript : MonoBehaviour
{
    public GameObject Foreground;
    public GameObject ContinueButton;
    public GameObject MoreButton;
    public GameObject GameButton3;
    public GameObject GameButton4;
    public GameObject Progressbar;

    GameObject admobManager;
    AdmobManager admobManagerScript;
    Vector3 progressbarScale;

    // Use this for initialization
	void Start ()
    {
        // Search for the Admob manager Manager in the scene and get the AdmobManager Script
        admobManager = GameObject.FindGameObjectWithTag("AdmobManager");
        // This needs an object tagged AdmobManager in the scene. Without one, this line throws.
        admobManagerScript = admobManager.GetComponent<AdmobManager>();
        progressbarScale = Progressbar.transform.localScale;

        // Show the admob Interstitial
        admobManagerScript.ShowInterstitial();

        // Set the buttons on false
        ContinueButton.SetActive(false);
        GameButton3.SetActive(false);
        GameButton4.SetActive(false);
        MoreButton.SetActive(false);
    }

    /// <summary>
    /// Each call starts its own timer, so calling it twice shows the buttons and the ad twice.
    /// </summary>
    public void StartCountDown()
    {
        // Start a progressbar Animation
        Progressbar.SetActive(true);
        StartTween();

        // Start a cunter before the buttons appear
        StartCoroutine(WaitFor());
    }

    /// <summary>
    /// The wait uses scaled time, so a time scale of zero stalls it. Deactivating this object stops
    /// the coroutine, so hiding the menu within the ten seconds means the buttons never appear.
    /// </summary>
    IEnumerator WaitFor()
    {
        // Wait for some seconds before showing the Buttons
        yield return new WaitForSeconds(10);

        // Show game buttons to prevent Accidental Clicks
        ShowElements();
    }

    public void ShowElements()
    {
        // Show the buttons after the admob Ad is dissapeared
        Progressbar.SetActive(false);
        ContinueButton.SetActive(true);
        GameButton3.SetActive(true);
        GameButton4.SetActive(true);
        MoreButton.SetActive(true);

        // Show Admob Fullscreen
        admobManagerScript.ShowInterstitial();
    }

    void StartTween()
    {
        StartCoroutine(Tween());
    }

    // Grows the progress bar, a step each frame, from empty to its width over the ten seconds of WaitFor
    IEnumerator Tween()
    {
        for(float time = 0; time < 10; time += Time.deltaTime)
        {
            Progressbar.transform.localScale = new Vector3(progressbarScale.x * time / 10, progressbarScale.y, progressbarScale.z);
            yield return null;
        }
        Progressbar.transform.localScale = progressbarScale;
    }

    /// <summary>
    /// This runs from Hide() as well, so the progress bar is never left active when the menu
    /// returns through reset().
    /// </summary>
    void OnDisable()
    {
        // Disable the progressbar
        Progressbar.SetActive(false);
    }

    // Hide the menu buttons after clicking on UI Buttons
    public void Hide()
    {
        gameObject.SetActive(false);
    }

    // Reset the menu for resuse
    public void reset()
    {
        // Start() runs only on first activation, so reusing the menu shows no opening ad.
        gameObject.SetActive(true);
        ContinueButton.SetActive(false);
        GameButton3.SetActive(false);
        GameButton4.SetActive(false);
        MoreButton.SetActive(false);
    }
}
