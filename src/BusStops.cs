using UnityEngine;

public class BusStops : MonoBehaviour {

    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }

    /// <summary>
    /// Destroys itself on any trigger entry, whatever the tag; the Player check only logs.
    /// </summary>
    void OnTriggerEnter(Collider col)
    {
        if (col.gameObject.tag == "Player")
        {
            Debug.Log("Gaib ho ja, Chu manter");
        }
        Destroy(gameObject);
    }

}
