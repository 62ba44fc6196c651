/*
 * Deactivates its own object on enable once the saved banner ad flag is nonzero; otherwise it
 * stays active.
 */
using UnityEngine;

public class CheckAdsPanel : MonoBehaviour
{
    private void OnEnable()
    {
        if (PlayerPrefs.GetInt(AdvertismentScript.NO_BANNER_INTER_KEY, 0) == 0)
        {
            gameObject.SetActive(true);
        }
        else
        {
            gameObject.SetActive(false);
        }
    }
}
