/*
 * Drives a three-bus selection screen: the UI callbacks OnNext and onBack slide bus models 50
 * units along local x, swap price labels and arrow buttons, and raise a flag that Update applies
 * to MoveCounter on the next frame, where the camera then eases toward that vehicle.
 */
using UnityEngine;

public class BusSelection : MonoBehaviour
{
	public GameObject Next;
	public GameObject Back;
	public GameObject SelectBus;
	public GameObject Bus2Price;
	public GameObject Bus3Price;
	public int MoveCounter;
	public bool CountBool;
	public bool backBool;

	public Camera mainCamera;
	public GameObject[] Vehicals;
	public Vector3 cameraOffset = new Vector3(0f, 1f, 0f);

	public int activeBus;

	public GameObject Bus1;
	public GameObject Bus2;
	public GameObject Bus3;
	public Transform mainPoint;
	public Transform Point1;
	public Transform Point2;

	// Use this for initialization
	void Start ()
	{
		Back.SetActive (false);
	}
	
	// Update is called once per frame
	void Update ()
	{
		// Aims 15 units behind the camera's own forward from the active vehicle, covering
		// Time.deltaTime*10 of the gap each frame, about a sixth at 60 fps.
		mainCamera.transform.position = Vector3.Lerp(mainCamera.transform.position,
			Vehicals[activeBus].transform.position + (-mainCamera.transform.forward * 15f) + cameraOffset,  Time.deltaTime *10);
		Debug.Log (CountBool);
		Debug.Log (backBool);
		Debug.Log (MoveCounter);
		if (CountBool) {
			MoveCounter ++;
			CountBool = false;
		}

		if (backBool) {
			MoveCounter--;
			backBool = false;
		}
		// activeBus indexes Vehicals, so MoveCounter must stay within that array's bounds.
		activeBus = MoveCounter;
	}

	public void OnNext(){
		CountBool = true;
		if (MoveCounter == 0) {
			Back.SetActive (true);
			Bus2Price.SetActive (true);
			Bus1.transform.Translate (50, 0, 0);
			Bus2.transform.Translate (50, 0, 0);
		}

		if (MoveCounter == 1) {
			Bus2Price.SetActive (false);
			Bus3Price.SetActive (true);
			Next.SetActive (false);
			Bus2.transform.Translate (50, 0, 0);
			Bus3.transform.Translate (50, 0, 0);
		}


	}

	public void onBack(){
		Next.SetActive (true);
		backBool = true;
		Debug.Log (MoveCounter);

		if (MoveCounter == 2) {
			Bus3Price.SetActive (false);
			Bus2Price.SetActive (true);
			Bus3.transform.Translate (-50, 0, 0);
			Bus2.transform.Translate (-50, 0, 0);
		}

		if (MoveCounter == 1) {
			Bus2Price.SetActive (false);
			Back.SetActive (false);
			Bus2.transform.Translate (-50, 0, 0);
			Bus1.transform.Translate (-50, 0, 0);

		}
	}

	public void onSelectBus(){
		// Loads the scene at build index 2.
		Application.LoadLevel (2);
	}
}
