using UnityEngine;

/// <summary>
/// Giant coin script.  When coin collides, activate the particle effect
/// </summary>
public class CSGiantCoin : MonoBehaviour
{
    public GameObject particlesSFX;

    /// <summary>
    /// Turns the effect on at the first collision and leaves it on; later hits do nothing.
    /// </summary>
    void OnCollisionEnter(Collision collision)
    {
        if (particlesSFX != null && particlesSFX.activeSelf == false)
        {
            particlesSFX.SetActive(true);
        }
    }
}
