/*
 * Plays the door-open clip once per OpenDoor request. It plays the close clip and sound when the
 * bus may move again after being held.
 */
using UnityEngine;

public class doorMovement : MonoBehaviour {
    
    public AnimationClip openDoorAnim, closeDoorAnim;
	
	public static int KidsCount;
    public int KidsInLevel;
    public static bool OpenDoor = false, ClosDoor;
    public AudioSource doorCloseSound;
    float CheckTimer;
    public float CloseDoorTimer=5f;
	
	// Use this for initialization
	void Start () {
        ClosDoor = false;
        OpenDoor = false;
        // CheckTimer keeps the starting value, so CloseDoorTimer below it means the bus was held
        // at least one frame.
        CheckTimer = CloseDoorTimer;
        Time.timeScale = 1;
		KidsCount=0;
		KidsInLevel=0;
	}
	
	// Update is called once per frame
	void Update () {
        if (OpenDoor)
        {
            GetComponent<Animation>().Play(openDoorAnim.name);
            OpenDoor = false;
        }
        if (!KidAnimMovement.MoveBus)
        {
            CloseDoorTimer -= Time.deltaTime;
        }
        // Example: held 2 s, timer 5 drops to 3, below 5, so close plays once; resetting to 5
        // stops repeats.
        if (KidAnimMovement.MoveBus && (CloseDoorTimer < CheckTimer))
        {
            GetComponent<Animation>().Play(closeDoorAnim.name);
                doorCloseSound.Play();
                CloseDoorTimer = CheckTimer;
        }
		
	}
   
}
