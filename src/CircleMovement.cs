using UnityEngine;

public class CircleMovement : MonoBehaviour
{
	public Transform targetPoint;
	public float speedMod = 1.0f;
	
	// Use this for initialization
	void Start ()
	{
		transform.LookAt(targetPoint.position);
	}
	
	// Update is called once per frame
	void Update ()
	{
		// Turns 20 * speedMod degrees per second about the vertical axis through targetPoint.
		transform.RotateAround(targetPoint.transform.position, new Vector3(0f, 0.1f, 0f), 20 * Time.deltaTime * speedMod);
	}
}
