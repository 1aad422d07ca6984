/*
 * A Unity component whose Start and Update hooks are empty, adding no behavior.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Advertisements;

public class BusManager : MonoBehaviour
{
   

    void Start()
    {
       
    }

    void Update()
    {
       
    }
}
