using UnityEngine;

public class levelSelection : MonoBehaviour
{
    /// <summary>
    /// Set by a replay, so the reloaded level skips its opening interstitial.
    /// </summary>
    public static bool restart = false;
}
