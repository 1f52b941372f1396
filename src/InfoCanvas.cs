/*
 * Drives the in-game information overlay: a spaced-out info text, an info box, a bottom text, a
 * small icon banner, a notification bar, a full-screen shade with bars, a countdown and a middle
 * caption. Each Set or Hide call shows or hides one element. When the duration is zero or less
 * this happens at once; otherwise a coroutine lerps alpha or position frame by frame. The shade's
 * child group and bars are looked up on the first ShowShade call and reused after that, so
 * ShowShade must run before ShowShadeIEnum. Overlapping shade fades share a counter so that only
 * one of them keeps running.
 */
using System.Collections;
using System.Text.RegularExpressions;
using UnityEngine;
using UnityEngine.UI;

public class InfoCanvas : MonoBehaviour
{
    [SerializeField]
    private Image shade;
    /// <summary>
    /// Found lazily as the shade's first child; that object's children are the bars held in
    /// shadeBar.
    /// </summary>
    private CanvasGroup shadeGroup;
    private Image[] shadeBar;

    [SerializeField] private InfoBox infoBox;
    [SerializeField] private Text infoText;
    [SerializeField] private Text countDown;
    [SerializeField] private Text infoButtomText;
    [SerializeField] private NotificationBar notificationBar;
    [SerializeField] private InfoIconText infoIconTextSmall;
    [SerializeField] private CanvasGroup middleTextGroup;
    [SerializeField] private Text middleText;
    /// <summary>
    /// Number of ShowShadeIEnum runs in progress; each run adds one on entry and removes one on
    /// exit.
    /// </summary>
    private int shadeCoroutineInstances = 0;

    public void SetAll(bool value)
    {
        if (!value)
        {
            // Zero durations hide at once: the info text only drops to zero alpha and stays
            // active, while the other elements follow their own zero-duration paths.
            HideInfoText(0f);
            HideInfoBox(0f);
            HideInfoIcon(0f);
            HideInfoIconSmall(0f);
        }
        else
        {
            // Showing clears the text, box and bottom text, then shows them at once; the small
            // icon banner is left as it is.
            SetInfoText(string.Empty, value, 0f);
            SetInfoBox(string.Empty, string.Empty, string.Empty, value, 0f);
            SetInfoIcon(string.Empty, value);
        }
    }

    public void HideInfoText(float duration = 2f)
    {
        Color c = infoText.color;
        if (duration <= 0f)
        {
            infoText.color = new Color(c.r, c.g, c.b, 0f);
        }
        else
        {
            // The fade also deactivates the text object when it ends, which SetInfoText undoes by
            // activating it again.
            StartCoroutine(SetActiveIEnum(false, duration));
        }
    }

    public void HideInfoBox(float duration = 2f)
    {
        infoBox.IsShown(false, duration);
    }

    public void HideInfoIcon(float duration = 2f)
    {
        infoButtomText.gameObject.SetActive(false);
    }

    public void HideInfoIconSmall(float duration = 2f)
    {
        infoIconTextSmall.IsShown(false, duration);
    }

    public void ShowShade(bool value,float duration,Color? color = null, bool showBar = true)
    {
        if (shadeGroup == null)
        {
            shadeGroup = shade.transform.GetChild(0).GetComponent<CanvasGroup>();
            shadeBar = new Image[shadeGroup.transform.childCount];

            for(int x = 0; x < shadeGroup.transform.childCount; x++)
            {
                shadeBar[x] = shadeGroup.transform.GetChild(x).GetComponent<Image>();
            }
        }
        // With no color given, the start alpha is the opposite of the goal: 0 when showing and 1
        // when hiding. ShowShadeIEnum lerps from this color, while the instant path overwrites the
        // alpha.
        shade.color = (color != null) ? color.Value : new Color(0f, 0f, 0f, (value) ? 0f : 1f);

        for(int x = 0; x < shadeBar.Length; x++)
        {
            // Bars are toggled only when their state differs, so repeated calls leave them alone.
            if(shadeBar[x].gameObject.activeSelf != showBar)
            {
                shadeBar[x].gameObject.SetActive(showBar);
            }
        }

        if (duration <= 0f)
        {
            shade.color = new Color(shade.color.r, shade.color.g, shade.color.b, (value) ? 1f : 0f);
            shadeGroup.alpha = (value) ? 1f : 0f;
            shade.gameObject.SetActive(value);
        }
        else
        {
            StartCoroutine(ShowShadeIEnum(value, duration));
        }
    }

    public void SetInfoText(string text, bool value, float duration)
    {
        if (!infoText.gameObject.activeSelf)
        {
            infoText.gameObject.SetActive(true);
        }
        // The lookaround matches every gap that follows a character and is not the end, so "GO"
        // becomes "G O" and "ABC" becomes "A B C".
        infoText.text = Regex.Replace(text, "(?<=.)(?!$)", " ");
        Color c = infoText.color;

        if (duration <= 0f)
        {
            infoText.color = new Color(c.r, c.g, c.b, (value) ? 1f : 0f);
        }
        else
        {
            StartCoroutine(SetActiveIEnum(value, duration));
        }
    }

    public void SetInfoBox(string title, string description, string page,bool show, float duration)
    {
        if (!infoBox.gameObject.activeSelf)
        {
            infoBox.gameObject.SetActive(true);
        }
        infoBox.SetTitle(title);
        infoBox.SetDescription(description);
        infoBox.SetPages(page);
        infoBox.IsShown(show, duration);
    }

    public void SetInfoIcon(string description, bool show)
    {
        infoButtomText.text = description;
        infoButtomText.gameObject.SetActive(show);
    }

    public void SetInfoIconSmall(string description,string iconName, string subText,bool show, float duration)
    {
        if (!infoIconTextSmall.gameObject.activeSelf)
        {
            infoIconTextSmall.gameObject.SetActive(true);
        }
        infoIconTextSmall.SetInfoIcon(description, iconName, subText);
        infoIconTextSmall.IsShown(show, duration);
    }

    public void SetNotificationBar(string description, bool show, float duration)
    {
        if (!notificationBar.gameObject.activeSelf)
        {
            notificationBar.gameObject.SetActive(true);
        }
        notificationBar.SetNotificationBar(description);
        notificationBar.IsShown(show, duration);
    }

    public void CloseNotificationBar()
    {
        if (notificationBar.gameObject.activeSelf)
        {
            notificationBar.gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// Sets active for information text
    /// </summary>
    IEnumerator SetActiveIEnum(bool value, float duration)
    {
        // The time step is added before the yield, so the last frame reaches a fraction of one or
        // more, which Color.Lerp clamps to the target alpha. The fade starts from the color held
        // at call time.
        float t = 0f;
        float to = (value) ? 1 : 0;
        Color c = infoText.color;
        Color tc = new Color(c.r, c.g, c.b, to);
        while(t < duration)
        {
            t += Time.deltaTime;

            yield return Yielders.EndOfFrame;
            infoText.color = Color.Lerp(c, tc, t / duration);
        }

        // Only a fade out disables the object.
        if (!value)
        {
            infoText.gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// Runs a timed intro and must be started by the caller with StartCoroutine. It shows 1 s of
    /// blank black, then a 0.25 s shade fade-in with a red "M I S S I O N" scaled down from 5x.
    /// After 1.5 s a white shade fades out over 1 s with a green shaking "S T A R T", and the text
    /// is hidden 1 s after that. The coroutine returns about 2.5 s after starting, before that last
    /// hide.
    /// </summary>
    public IEnumerator CountDownIEnum()
    {
        countDown.gameObject.SetActive(true);
        countDown.text = string.Empty;
        float interval = 1f;
        shade.color = Color.black;
        yield return Yielders.Get(interval);

        // ShowShade replaces the black set above with its default color, and it fills shadeGroup
        // and shadeBar before the later ShowShadeIEnum needs them.
        ShowShade(true, interval / 4f);
        countDown.fontSize = 75;
        countDown.text = "M I S S I O N";
        countDown.color = new Color32(255, 60, 60, 255);

        iTween.ScaleFrom(countDown.gameObject, Vector3.one * 5f, 0.25f);

        yield return Yielders.Get(interval * 1.5f);
        // Color.white has alpha 1, so the fade below goes from an opaque white flash to clear.
        shade.color = Color.white;
        StartCoroutine(ShowShadeIEnum(false, 1f));

        countDown.fontSize = 100;
        countDown.text = "S T A R T";
        countDown.color = new Color32(60, 255, 60, 255);

        iTween.ShakeScale(countDown.gameObject, Vector3.one, 0.5f);
        StartCoroutine(DelayedDisable(countDown.gameObject, 1f));
    }

    IEnumerator DelayedDisable(GameObject g, float delay)
    {
        yield return Yielders.Get(delay);
        g.SetActive(false);
    }

    IEnumerator ShowShadeIEnum(bool value,float duration)
    {
        // Counted on entry, so a newer run started while this one is looping pushes the count to
        // two.
        shadeCoroutineInstances++;
        float t = 0f;
        float from = (value) ? 0 : 1;
        float to = (value) ? 1 : 0;
        // Each bar travels between minus and plus half its own height. With a bar 100 high,
        // targetY is 50: when showing, bar 0 goes from 50 to -50 and the others go from -50 to 50;
        // when hiding, the directions swap.
        float targetY = (shadeBar[0].rectTransform.sizeDelta.y/2f);
        Color c = shade.color;
        Color tc = new Color(c.r, c.g, c.b,to);
        // The shade snaps to the start alpha and is activated, so a fade-in is visible from its
        // first frame; the lerp itself runs from the color read above.
        shade.color = new Color(c.r, c.g, c.b, from);
        shade.gameObject.SetActive(true);

        while(t < duration)
        {
            t += Time.deltaTime;
            yield return Yielders.EndOfFrame;
            shade.color = Color.Lerp(c, tc, t / duration);
            shadeGroup.alpha = Mathf.Lerp(from, to, t / duration);

            for(int x = 0; x < shadeBar.Length; x++)
            {
                float p1 = (x == 0) ? -targetY : targetY;
                float p2 = (x == 0) ? targetY : -targetY;

                shadeBar[x].rectTransform.anchoredPosition = (value? -1 :1) * Vector3.up * Mathf.Lerp(p1,p2,(t/duration));
            }

            // While runs overlap, each run that resumes and sees the count at two or more leaves
            // and lowers the count, so overlapping runs drop out until one is left to finish.
            if(shadeCoroutineInstances >= 2)
            {
                shadeCoroutineInstances--;
                yield break;
            }
        }
        shadeCoroutineInstances--;

        // Only a finished fade-out hides the shade; a run that left early does not.
        if (!value)
        {
            shade.gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// show middle text
    /// </summary>
    public void ShowMiddleText(float duration)
    {
        StartCoroutine(ShowMiddleTextCoroutine(duration));
    }

    IEnumerator ShowMiddleTextCoroutine(float duration)
    {
        float t = 0f;
        // Half the duration fades and stretches the caption in, a fixed 1 s holds it, and the
        // other half fades it out, so a duration of 2 takes 3 s in all.
        float intro = (duration / 2f);
        Vector3 open = Vector3.one;
        // Scale (1, 0, 1): the caption grows from a flat line to full height.
        Vector3 close = Vector3.one - Vector3.up;

        middleTextGroup.gameObject.SetActive(true);
        OnScreenManager.instance.ShowShade(true,intro);
        while (t < intro)
        {
            t += Time.deltaTime;
            yield return Yielders.EndOfFrame;

            middleTextGroup.alpha = Mathf.Lerp(0f, 1f, t / intro);
            middleText.transform.localScale = Vector3.Lerp(close, open, t / intro);
        }

        t = 0;
        yield return new WaitForSeconds(1f);
        OnScreenManager.instance.ShowShade(false, intro);
        while (t < intro)
        {
            t += Time.deltaTime;
            yield return Yielders.EndOfFrame;
            middleTextGroup.alpha = Mathf.Lerp(1f, 0f, t / intro);
            middleText.transform.localScale = Vector3.Lerp(open, close, t / intro);
        }

        middleTextGroup.gameObject.SetActive(false);
    }
}
