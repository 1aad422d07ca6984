using UnityEngine;

/// <summary>
/// Pays one stop's dollars into DollarsCount each time BusMovements raises Moneyincrement, at a stop
/// or at the school. Only levelController.onReplay clears DollarsCount.
/// </summary>
public class reward : MonoBehaviour
{
    public static bool Moneyincrement;
    public static int DollarsCount;
    public int dollarsPerStop = 100;

    // Update is called once per frame
    void Update()
    {
        // Moneyincrement is a one-shot flag, cleared here, so each raise pays once.
        if (Moneyincrement == true)
        {
            DollarsCount += dollarsPerStop;
            Moneyincrement = false;
        }
    }
}
