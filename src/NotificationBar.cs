/*
 * Slides a notification bar to y -50 to show it and back to y 0 to hide it, either at once or over
 * a duration, and deactivates it once hidden.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

public class NotificationBar : MonoBehaviour
{
    private RectTransform rectTransform;
    [SerializeField]
    private Text notificationText;

    private void Awake()
    {
        rectTransform = GetComponent<RectTransform>();
    }

    public void SetNotificationBar(string text)
    {
        notificationText.text = text;
    }

    public void IsShown(bool value, float duration)
    {
        // A slide still running would end on its own target, and a slide out disables the bar.
        StopAllCoroutines();
        if(duration > 0f)
        {
            StartCoroutine(Slide(value, duration));
        }
        else
        {
            rectTransform.anchoredPosition = (value) ? new Vector2(0f, -50f) : Vector2.zero;
            gameObject.SetActive(value);
        }
    }

    IEnumerator Slide(bool show, float duration)
    {
        float t = 0f;
        Vector2 target = (show) ? new Vector2(0f, -50f) : Vector2.zero;

        while(t < duration)
        {
            t += Time.deltaTime;
            yield return Yielders.EndOfFrame;

            // Each frame lerps from the current position by t / duration, so the bar eases out and
            // lands on the target once the fraction reaches one.
            rectTransform.anchoredPosition = Vector2.Lerp(rectTransform.anchoredPosition,target, t / duration);
        }

        if (!show)
        {
            gameObject.SetActive(false);
        }
    }
}
