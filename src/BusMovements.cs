/*
 * Drives the player bus from trigger contacts and from static flags it shares with other scripts.
 * Each frame it applies the texture picked through the "TextureIndex" preference and turns a
 * raised StopCounter into an increment of CountStopNo. It also freezes or frees the rigidbody's
 * position from KidAnimMovement.MoveBus, showing busObjects only while frozen. A "BusStop" trigger
 * raises the stop, door and money flags; a "SchoolStop" trigger also stops the bus and activates
 * every child object.
 */
using UnityEngine;

public class BusMovements : MonoBehaviour
{

    public static bool busAtStop=false;
    public static bool busAtSchool=false;
    public Texture[] busTextures;
    public int textureIndex;
  
    public static int CountStopNo;
    public GameObject BusBody;
    public bool countercheck = true;
    public static bool StopCounter;
    public GameObject busObjects;

    // Use this for initialization
    void Start()
    {
        // Start resets the statics because static fields keep their values across scene loads.
        Time.timeScale = 1;
        CountStopNo = 0;
        busAtSchool = false;
        busAtStop = false;
        busObjects.SetActive(false);
    }

    // Update is called once per frame
    void Update()
    {
        Debug.Log("Count No" + CountStopNo);
        // The saved index must fall within busTextures or this throws every frame;
        // BusSelectionManager.Select writes it.
        BusBody.GetComponent<Renderer>().material.mainTexture = busTextures[PlayerPrefs.GetInt("TextureIndex")];
        // StopCounter is a one-shot flag: OnTriggerEnter sets it and this block clears it, so each
        // stop is counted once.
        if (StopCounter == true)
        {
            CountStopNo++;
            Debug.Log("Count stop No = " + CountStopNo);
            StopCounter = false;
            if (Application.loadedLevelName == "Scene1")
            {
                // In the scene named "Scene1" the count is held at 1 after any stop.
                CountStopNo = 1;
            }


        }
        if (KidAnimMovement.MoveBus == true)
        {
            GetComponent<Rigidbody>().constraints = RigidbodyConstraints.None;
            busObjects.SetActive(false);


        }
        if (KidAnimMovement.MoveBus == false)
        {
            GetComponent<Rigidbody>().constraints = RigidbodyConstraints.FreezePosition;
            busObjects.SetActive(true);


        }
    }

    void OnTriggerEnter(Collider Col)
    {
        Debug.Log(Col.gameObject.tag);
        if (Col.gameObject.tag == "BusStop")
        {
            busAtStop = true;
            doorMovement.OpenDoor = true;
            reward.Moneyincrement = true;
            StopCounter = true;

        }
        if (Col.gameObject.tag == "SchoolStop")
        {
            busAtSchool = true;
            busAtStop = false;
            KidAnimMovement.MoveBus = false;
            doorMovement.OpenDoor = true;
            for (int i = 0; i < transform.GetChildCount(); i++)
            {
                transform.GetChild(i).gameObject.SetActive(true);
            }
            reward.Moneyincrement = true;


        }

    }

}
