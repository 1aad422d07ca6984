/*
 * Runs a car showroom. Next and Previous move activeObjectIdx around objects with wraparound, and
 * Update glides the main camera toward the active car, shows the coin total and swaps between the
 * select and purchase buttons. Index 0 is always selectable. Indices 1 to 3 become selectable once
 * "Car01Purchased" to "Car03Purchased" is 1; until then the matching price button for 500, 1000 or
 * 1500 is shown. Purchase takes the price from totalCoins, which Update writes back to
 * "totalScore" every frame, and Select saves the index as "Car" and loads the next scene in build
 * order.
 */
using UnityEngine;
using UnityEngine.UI;

public class CarSelectionManager : MonoBehaviour {

    public Camera mainCamera;
    public GameObject[] objects;
    public int[] price;
    GameObject activeObject;
    int activeObjectIdx;
    public Vector3 cameraOffset = new Vector3(0, 1, 0);

    public int previousCoins;
    public int totalCoins;
    public Text totalCoinsText;
    public GameObject selectBtn;
    public GameObject purchaseBtn;
    public GameObject addCoinsPanel;

    public bool purchased01;
    public bool purchased02;
    public bool purchased03;

    public GameObject btn500;
    public GameObject btn1000;
    public GameObject btn1500;

    void Awake()
    {
        // Awake caches Camera.main before Start and Update use it.
        mainCamera = Camera.main;
        purchaseBtn.SetActive(false);
    }
    // Use this for initialization
    void Start()
    {
        // totalCoins starts from the saved "totalScore"; a missing key gives 0.
        totalCoins = PlayerPrefs.GetInt("totalScore");

        btn500.SetActive(false);
        btn1000.SetActive(false);
        btn1500.SetActive(false);
    }

    // Update is called once per frame
    void Update()
    {
        // Holding R clears the three purchase flags and the coins.
        if (Input.GetKey(KeyCode.R))
        {
            totalCoins = 0;
            PlayerPrefs.SetInt("Car01Purchased", 0);
            PlayerPrefs.SetInt("Car02Purchased", 0);
            PlayerPrefs.SetInt("Car03Purchased", 0);
            PlayerPrefs.SetInt("totalScore", 0);
        }

        totalCoinsText.text = totalCoins.ToString();

        // The Lerp factor Time.deltaTime*10 moves the camera a frame-rate-scaled share of the
        // remaining gap each frame, toward a point 15 units behind the car along the camera's
        // current forward axis plus cameraOffset; at 60 fps that is about a sixth of the gap per
        // frame.
        mainCamera.transform.position = Vector3.Lerp(mainCamera.transform.position, objects[activeObjectIdx].transform.position + -mainCamera.transform.forward * 15f + cameraOffset, Time.deltaTime * 10f);
        Debug.Log("ids : " + activeObjectIdx);
        // Indices above 3 also land in this branch but match none of the inner checks, so they
        // keep purchase shown and select hidden.
        if (activeObjectIdx != 0)
        {
            selectBtn.SetActive(false);
            purchaseBtn.SetActive(true);

            if (activeObjectIdx == 1)
            {
                if (PlayerPrefs.GetInt("Car01Purchased") == 1)
                {
                    selectBtn.SetActive(true);
                    purchaseBtn.SetActive(false);
                    btn500.SetActive(false);
                    btn1000.SetActive(false);
                    btn1500.SetActive(false);
                }
                else
                {
                    selectBtn.SetActive(false);
                    purchaseBtn.SetActive(true);
                    btn500.SetActive(true);
                    btn1000.SetActive(false);
                    btn1500.SetActive(false);
                }
            }
            if (activeObjectIdx == 2)
            {
                if (PlayerPrefs.GetInt("Car02Purchased") == 1)
                {
                    selectBtn.SetActive(true);
                    purchaseBtn.SetActive(false);
                    btn500.SetActive(false);
                    btn1000.SetActive(false);
                    btn1500.SetActive(false);
                }
                else
                {
                    selectBtn.SetActive(false);
                    purchaseBtn.SetActive(true);
                    btn500.SetActive(false);
                    btn1000.SetActive(true);
                    btn1500.SetActive(false);
                }
            }
            if (activeObjectIdx == 3)
            {
                if (PlayerPrefs.GetInt("Car03Purchased") == 1)
                {
                    selectBtn.SetActive(true);
                    purchaseBtn.SetActive(false);
                    btn500.SetActive(false);
                    btn1000.SetActive(false);
                    btn1500.SetActive(false);
                }
                else
                {
                    selectBtn.SetActive(false);
                    purchaseBtn.SetActive(true);
                    btn500.SetActive(false);
                    btn1000.SetActive(false);
                    btn1500.SetActive(true);
                }
            }
        }
        else
        {
            selectBtn.SetActive(true);
            purchaseBtn.SetActive(false);
            btn500.SetActive(false);
            btn1000.SetActive(false);
            btn1500.SetActive(false);
        }
        // Saving every frame makes a purchase or an R reset persistent without a separate save
        // step.
        PlayerPrefs.SetInt("totalScore", totalCoins);
    }

    public void Next()
    {
        activeObjectIdx++;
        // Wraps at objects.Length, so with four cars the order runs 0, 1, 2, 3, 0.
        if (activeObjectIdx >= objects.Length)
        {
            activeObjectIdx = 0;
        }
    }

    public void Previous()
    {
        activeObjectIdx--;
        if (activeObjectIdx < 0)
        {
            activeObjectIdx = objects.Length - 1;
        }
    }

    public void Select()
    {
        PlayerPrefs.SetInt("Car", activeObjectIdx);
        // Loads the scene after this one in build order, so the build list order matters.
        Application.LoadLevel(Application.loadedLevel + 1);
    }

    public void Purchase()
    {
        if (activeObjectIdx == 1)
        {
            if (totalCoins >= 500)
            {
                // Example: with 1200 coins, buying car 2 leaves 200; with 900 nothing changes,
                // since each branch acts only when the balance covers the price.
                totalCoins = totalCoins - 500;
                selectBtn.SetActive(true);
                purchaseBtn.SetActive(false);
                // Only the flag is saved here; the reduced balance reaches "totalScore" on the
                // next Update.
                PlayerPrefs.SetInt("Car01Purchased", 1);
            }
        }
        if (activeObjectIdx == 2)
        {
            if (totalCoins >= 1000)
            {
                totalCoins = totalCoins - 1000;
                selectBtn.SetActive(true);
                purchaseBtn.SetActive(false);
                PlayerPrefs.SetInt("Car02Purchased", 1);
            }
        }
        if (activeObjectIdx == 3)
        {
            if (totalCoins >= 1500)
            {
                totalCoins = totalCoins - 1500;
                selectBtn.SetActive(true);
                purchaseBtn.SetActive(false);
                PlayerPrefs.SetInt("Car03Purchased", 1);
            }
        }
    }
}
