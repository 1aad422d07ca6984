/*
 * Runs a step-by-step control tutorial. The pedal, reverse, brake and navigation handlers each
 * move the Arrow and swap in the next button. Navigation then hides the panel and sets
 * starterBool, which Update turns into the static LetsStart flag. Brake and Navigation act only
 * while NowAction is true.
 */
using UnityEngine;
public class GamesInstruction : MonoBehaviour {
    public GameObject InstuctPannel;
    public GameObject PadelB;
    public GameObject ReverseB;
    public GameObject brakeB;
    public GameObject navB;
    public GameObject MoneyB;
    public static bool LetsStart=false;
    public bool starterBool;

    public GameObject Arrow;
    public bool ButtonClicked = true;
    public bool NowAction = true;
    public float timer = 3.0f;

	void Start () {
        Time.timeScale = 1;
        // LetsStart is static and keeps its value across scene loads, so it is cleared here; the
        // pedal button is the first step shown.
        LetsStart = false;
        PadelB.SetActive(true);
	}
	
	void Update () {
        // Outside "Scene1" LetsStart is forced true every frame; in "Scene1" it waits for
        // Navigation to set starterBool.
        if (Application.loadedLevelName != "Scene1")
        {
            LetsStart = true;
        }
        else if(starterBool){
            LetsStart = true;
        }
        if (ButtonClicked)
        {
            timer -= Time.deltaTime;
            // Counts down only while ButtonClicked is set; for example, from 3.0 NowAction becomes
            // true after about three seconds.
            if (timer < 0)
            {
                NowAction = true;
            }
        }
        
	}
    public void Padel()
    {
        ButtonClicked = true;
        // Translate moves the Arrow relative to its current place, so each step's offset assumes
        // the previous steps already ran in order.
        Arrow.transform.Translate(new Vector3(0, -1, 0));
        PadelB.SetActive(false);
        ReverseB.SetActive(true);        
    }
    public void Reverse()
    {
        ButtonClicked = true;
        Arrow.transform.Translate(new Vector3(2.5f, 1, 0));
        ReverseB.SetActive(false);
        brakeB.SetActive(true);                   
    }        
    public void Brake()
    {
        ButtonClicked = true;
        if (NowAction)
        {
            Arrow.transform.Translate(new Vector3(9, 0, 0));
            brakeB.SetActive(false);
            navB.SetActive(true);
        }
    }
    public void Navigation()
    {
        ButtonClicked = true;
        if (NowAction)
        {
            Arrow.SetActive(false);
            InstuctPannel.SetActive(false);
            starterBool = true;
        }
    }
}
