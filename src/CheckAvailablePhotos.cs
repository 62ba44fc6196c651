/*
 * On enable, shows the add button while custom photos remain or the video flag is 1, and shows the
 * remaining count unless that flag is set.
 */
using UnityEngine;

public class CheckAvailablePhotos : MonoBehaviour
{
public GameObject addButton;

public UnityEngine.UI.Text remText;

private void OnEnable()
{
if (UnityEngine.PlayerPrefs.GetInt("customCount", 3) > 0 || UnityEngine.PlayerPrefs.GetInt(AdvertismentScript.NO_VIDEO_KEY, 0) == 1)
{
addButton.SetActive(true);
}
else
{
addButton.SetActive(false);
}

if (UnityEngine.PlayerPrefs.GetInt(AdvertismentScript.NO_VIDEO_KEY, 0) == 1)
{
remText.text = string.Empty;
}
else
{
// With no saved count, this shows the localized label, then ": 3".
remText.text = MonoSingleton<LocalizationService>.Instance.GetTextByKey("remPhoto") + ": " + UnityEngine.PlayerPrefs.GetInt("customCount", 3).ToString();
}
}
}
