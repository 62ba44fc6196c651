/*
 * On each enable, sets its RectTransform's bottom and top insets from bot and top while the saved
 * ad flag is 0 or unset, otherwise from nobot and notop.
 */
using UnityEngine;

public class CheckAdsBought : MonoBehaviour
{
    public float bot;
    public float top;

    public float nobot;
    public float notop;

    private void OnEnable()
    {
        var rectTransform = GetComponent<RectTransform>();
        if (PlayerPrefs.GetInt(AdvertismentScript.NO_BANNER_INTER_KEY, 0) == 0)
        {
            SetBotAndTop(rectTransform, bot, top);
        }
        else
        {
            SetBotAndTop(rectTransform, nobot, notop);
        }
    }

    void SetBotAndTop(RectTransform rectTransform, float bottom, float top)
    {
        rectTransform.offsetMin = new Vector2(rectTransform.offsetMin.x,
                                              bottom);
        // Negated since offsetMax counts from the top corner: top 50 gives offsetMax.y of -50, an
        // inset of 50.
        rectTransform.offsetMax = new Vector2(rectTransform.offsetMax.x, -top);
    }
}
