/*
 * When a Player-tagged collider enters the trigger, freezes the assigned bus's position, sets a
 * flag shared by every instance, and increments the stop count.
 */
using UnityEngine;

public class BusStop : MonoBehaviour
{
    public int busTopNo;
    public GameObject playerBus;
    public static bool childrenTrigger = false;

    // Start is called before the first frame update
    void Start()
    {
        
    }
    void Update()
    {

    }

    void OnTriggerEnter(Collider bus)
    {
        if (bus.tag == "Player")
        {
            // Freezes position on all axes only; rotation stays free.
            playerBus.GetComponent<Rigidbody>().constraints = RigidbodyConstraints.FreezePosition;
            childrenTrigger = true;
            busTopNo++;
            
        }
    }


}
