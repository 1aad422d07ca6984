/*
 * Walks a kid along picking points while the bus waits at the kid's stop, then along dropping
 * points once the bus reaches school. It holds the bus through the shared static MoveBus. After
 * boarding it sets CountKidsNow, parents itself to the bus and deactivates. After the drop it
 * unparents and disables this script.
 */
using UnityEngine;

public class KidAnimMovement : MonoBehaviour {

    public Animator KidAnim;
     public GameObject kid, Bus;
    public Transform[] kidsPickingPoints;
    public Transform[] kidsDroppingPoints;
    public int  index;
    public int levelIndex;
    public int  stopNo;

    public float kidsSpeed = 2.0f;

    public static bool MoveBus = true, CountKidsNow;
	// Use this for initialization
	void Start () {
        MoveBus = true;
        CountKidsNow = false;
	    index=0;
        // Overrides any Inspector value. With 5, points 0 to 4 are visited, and the fifth arrival
        // makes index 5 and ends the phase. So each point array needs at least five entries, as
        // index is read every frame.
        levelIndex = 5;
        Time.timeScale = 1;	
	}
	
	// Update is called once per frame
	void Update () {
        Debug.Log("Index...." + index);
        // The distance is taken before this frame's move, so arrival is judged from where the kid
        // stood at frame start.
        float distBetKidAndPicPoint = Vector3.Distance(kidsPickingPoints[index].position, transform.position);

        // Only the kid whose stopNo matches the bus's current stop count reacts, so kids at other
        // stops stay put.
        if (BusMovements.busAtStop && stopNo == BusMovements.CountStopNo)
        {
            transform.LookAt(kidsPickingPoints[index].position);
                MoveBus = false;
                KidAnim.SetBool("Idle", false);
                KidAnim.SetBool("Walk", true);
                transform.position = Vector3.MoveTowards(transform.position,
                    kidsPickingPoints[index].transform.position, kidsSpeed * Time.deltaTime);
            // Within 0.6 units counts as arrived; MoveTowards never overshoots, so the kid settles
            // on the point.
            if (distBetKidAndPicPoint <0.6f)
            {
                 index++;
                if (index == levelIndex)
                {
                    Debug.Log("humanoid kids are in bus");
                    MoveBus = true;
                    KidAnim.SetBool("Walk", false);
                    KidAnim.SetBool("Idle", true);
                    gameObject.transform.parent = Bus.transform;
                    CountKidsNow = true;
                    // Resetting index lets the school phase start again from the first dropping
                    // point.
                    index = 0;
                    gameObject.SetActive(false);
                                        
                }
            }
        }
        
        if (BusMovements.busAtSchool)
        {
            // Reuses the same index and levelIndex as boarding, so dropping points are walked in
            // array order.
            float distBetKidsAndDroppingPoints = Vector3.Distance(kidsDroppingPoints[index].position, transform.position);
            Debug.Log("Kids are being dropped....");
            transform.LookAt(kidsDroppingPoints[index].position);
            KidAnim.SetBool("Idle", false);
            KidAnim.SetBool("Walk", true);
            MoveBus = false;
            transform.position = Vector3.MoveTowards(transform.position,
                kidsDroppingPoints[index].transform.position, kidsSpeed * Time.deltaTime);
            
            if (distBetKidsAndDroppingPoints < 0.6f)
            {

                    index++;
                    if (index == levelIndex)
                    {
                        Debug.Log("humanoid kids are in bus");
                        MoveBus = true;
                        KidAnim.SetBool("Walk", false);
                        KidAnim.SetBool("Idle", true);
                        // Detached so the kid stays at school when the bus moves on; disabled, as index
                        // has passed the last point of both arrays.
                        gameObject.transform.parent = null;
                        enabled = false;
                    }
                
            }


        }
	}
   
}
