/*
 * Lets the player cycle through bus textures and pick one, saving its index to the "TextureIndex"
 * preference that BusMovements reads. Next and Previous wrap busTexturesIndex around the array.
 * Each frame, Update previews the current texture and shows the lock button instead of select for
 * index 1 below 2600 and index 2 below 6400 of the saved "Amount". Escape stops time and opens the
 * quit panel, which OnYes or OnNo then handles.
 */
using UnityEngine;
using GoogleMobileAds.Api;

public class BusSelectionManager : MonoBehaviour
{

    private string adUnitId = "YOUR_ADMOB_INTERSTITIAL_ID";
    InterstitialAd interstitial;
    public GameObject bus;
    public Texture[] busTextures;
    public int busTexturesIndex;
    public int amount;
    public GameObject selectButton;
    public GameObject quitPannel;
    public GameObject lockButton;

    // Use this for initialization
    void Start()
    {
        amount = reward.DollarsCount;
        Time.timeScale = 1;
    }

    // Update is called once per frame
    void Update()
    {
        if (Input.GetKey(KeyCode.Escape))
        {
            quitPannel.SetActive(true);
            Time.timeScale = 0;
        }

        // Example: with an Amount of 3000, index 1 is selectable but index 2 stays locked.
        if (PlayerPrefs.GetInt("Amount") < 2600 && busTexturesIndex == 1)
        {
            lockButton.SetActive(true);
            selectButton.SetActive(false);
        }
        else if (PlayerPrefs.GetInt("Amount") < 6400 && busTexturesIndex == 2)
        {
            lockButton.SetActive(true);
            selectButton.SetActive(false);
        }
        else
        {
            selectButton.SetActive(true);
            lockButton.SetActive(false);
        }
        bus.GetComponent<Renderer>().material.mainTexture = busTextures[busTexturesIndex];
        Debug.Log(busTexturesIndex);
    }

    public void Next()
    {
        busTexturesIndex++;
        if (busTexturesIndex > busTextures.Length - 1)
        {
            Debug.Log("Entering  here");
            busTexturesIndex = 0;
        }

    }
    public void Previous()
    {
        busTexturesIndex--;
        if (busTexturesIndex < 0)
        {
            busTexturesIndex = busTextures.Length - 1;
        }
    }

    public void Select()
    {
        PlayerPrefs.SetInt("TextureIndex", busTexturesIndex);
        // The index is saved before build index 3 loads, so the choice persists across the scene
        // change.
        Application.LoadLevel(3);

    }

    public void OnYes()
    {
        Time.timeScale = 1;
        Application.Quit();
    }

    public void OnNo()
    {
        Time.timeScale = 1;
        quitPannel.SetActive(false);
    }
}
