/*
 * Animates a small icon banner made of two words split from a description, a sub text, an icon
 * picked by name, and panel colors chosen from that name. Showing or hiding with a duration runs
 * two coroutines at once, one for the CanvasGroup alpha and one for scale and background widths; a
 * zero duration only sets the alpha. The sub text must be set before showing, since its length
 * sets its background width.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using System.Collections.Generic;
public class InfoIconText : MonoBehaviour 
{
    [SerializeField] private Text leftText;
    [SerializeField] private Text rightText;
    [SerializeField] private Text subText;
    [SerializeField] private Image BG;
    [SerializeField] private Image textBG;
    [SerializeField] private Image subTextBG;
    [SerializeField] private ImageDictionary icon;
    /// <summary>
    /// Width in units per sub text character; 10 characters at 12 give a background 120 wide.
    /// </summary>
    [SerializeField] public float subScalePerCharacter = 1f;

    private CanvasGroup group;
    private WaitForEndOfFrame endFrame = new WaitForEndOfFrame();
    static Dictionary<string, int> lf;

    private void Awake()
    {
        group = GetComponent<CanvasGroup>();
    }

    public void IsShown(bool value,float duration)
    {
        // Awake does not run while the object is inactive, so the group may still be missing here.
        if (group == null)
        {
            group = GetComponent<CanvasGroup>();
        }

        if (duration <= 0f)
        {
            // The instant path changes only the alpha and leaves the active state alone.
            group.alpha = (value) ? 1f : 0f;
        }
        else
        {
            if (!gameObject.activeSelf)
            {
                gameObject.SetActive(true);
            }
            StartCoroutine(SetActiveIEnum(value, duration));
        }
    }

    public void SetInfoIcon(string description, string iconName, string subText)
    {
        // Empty description and icon leave the banner unchanged. Otherwise the description must
        // hold at least two space-separated words, or words[1] throws.
        if (description == string.Empty && iconName == string.Empty)
        {
            return;
        }
        string[] words = description.Split(' ');
        leftText.text = words[0];
        rightText.text = words[1];
        this.subText.text = subText;

        ColorizePanel(iconName);
        icon.PickImage(iconName);
    }

    void ColorizePanel(string iconName)
    {
        Color c = Color.white;

        // Names not listed, including an empty one, keep white.
        switch (iconName)
        {
            case "Success":
                c = Color.yellow;
                break;
            case "Failed":
                c = Color.red;
                break;
            case "Rampage":
                c = Color.magenta;
                break;
            case "Time":
                c = Color.red;
                break;
        }

        BG.color = c;
        textBG.color = c;
        subTextBG.color = c;
        subText.color = c;
    }

    IEnumerator SetActiveIEnum(bool value, float duration)
    {
        #region Alpha
        float t = 0f;
        float from = (value) ? 0 : 1;
        float to = (value) ? 1 : 0;

        // The scale coroutine gets the full duration and the alpha fade gets half. With a duration
        // of 2, showing fades alpha from 0 to 1 over 0–1 s while ShowScaled shrinks the banner
        // from 3x. Hiding waits 1 s while the backgrounds shrink, then fades out over 1–2 s and
        // disables the object.
        StartCoroutine(ShowScaled(duration, value));
        duration = duration / 2f;

        if (!value)
        {
            yield return new WaitForSeconds(duration);
        }

        while (t < (duration))
        {
            t += Time.deltaTime;
            yield return Yielders.EndOfFrame;

            group.alpha = Mathf.Lerp(from, to, (t / duration));
        }

        if (!value)
        {
            gameObject.SetActive(false);
        }
        #endregion
    }

    IEnumerator ShowScaled(float duration,bool value)
    {
        float t = 0f;
        float scaleTime = duration * .5f;

        // Read when the coroutine starts, so it uses the sub text set by SetInfoIcon.
        float subXscale = subText.text.Length * subScalePerCharacter;
        Vector2 textTargetsize = (value) ? 
            new Vector2(310f, 30f) : 
            new Vector2(0f, 30f) ;
        Vector2 textFromsize = (!value) ? 
            new Vector2(310f, 30f) : 
            new Vector2(0f, 30f);

        Vector2 subTargetsize = (value) ? 
            new Vector2(subXscale, 35f) : 
            new Vector2(0f, 0f);
        Vector2 subFromsize = (!value) ? 
            new Vector2(subXscale, 35f) : 
            new Vector2(0f, 0f);

        // Both backgrounds snap to their start sizes before any frame is shown.
        textBG.rectTransform.sizeDelta = textFromsize;
        subTextBG.rectTransform.sizeDelta = subFromsize;

        #region size according to number of characters
        // Only showing scales the banner from 3x down to 1x over half the duration; hiding goes
        // straight to the widths.
        if (value)
        {
            while (t < scaleTime)
            {
                t += Time.deltaTime;
                yield return new WaitForEndOfFrame();
                transform.localScale = Vector3.Lerp(Vector3.one * 3, Vector3.one, (t / scaleTime));
            }
        }

        t = 0f;
        // The text background width runs from 0 to 310, or back, over a quarter of the duration,
        // then the sub background follows over the next quarter. Showing with a duration of 2
        // widens them over 1–1.5 s and 1.5–2 s.
        scaleTime = duration * .25f;
        while(t < scaleTime)
        {
            t += Time.deltaTime;
            yield return new WaitForEndOfFrame();
            textBG.rectTransform.sizeDelta = Vector2.Lerp(textFromsize, textTargetsize, (t / scaleTime));
        }

        t = 0f;
        scaleTime = duration * .25f;

        while(t < scaleTime)
        {
            t += Time.deltaTime;
            yield return Yielders.EndOfFrame;
            subTextBG.rectTransform.sizeDelta = Vector2.Lerp(subFromsize, subTargetsize, (t / scaleTime));
        }
        #endregion
    }
}
