/*
 * Keeps a loading overlay alive across scenes. SetFader fades its own CanvasGroup in or out, and
 * SetActiveAnimations drives the head Animator's isShown flag. Each of the two keeps the coroutine
 * it started, so a later call can stop it first.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

public class LoadingCanvas : MonoBehaviour
{
    private Image _loadingBG;
    private CanvasGroup _faderGroup;
    [SerializeField] private Image _zombieHead;

    private Animator _zombieHeadAnimator;
    private IEnumerator _faderIEnum;
    private IEnumerator _animationIEnum;
    private void Awake()
    {
        _loadingBG = GetComponent<Image>();
        _zombieHeadAnimator = _zombieHead.GetComponent<Animator>();
        _faderGroup = _loadingBG.GetComponent<CanvasGroup>();
        // Passing the component keeps its whole GameObject across scene loads.
        DontDestroyOnLoad(this);
    }

    public void SetFader(bool value, float duration)
    {
        // A timed fade starts at the full opposite value, not at the current alpha.
        float from = (value) ? 0f : 1f;
        float to = (value) ? 1f : 0f;
        // A fade still running is stopped, so only the newest call sets the alpha.
        if (_faderIEnum != null)
        {
            StopCoroutine(_faderIEnum);
        }
        // Only an exact zero is instant; a negative duration starts a coroutine whose loop never
        // runs, so the alpha stays as it was.
        if (duration == 0f)
        {
            _faderGroup.alpha = to;
        }
        else
        {
            _faderIEnum = SetFaderIEnum(from, to, duration);
            StartCoroutine(_faderIEnum);
        }
    }

    IEnumerator SetFaderIEnum(float from, float to, float duration)
    {
        float t = 0f;
        while (t < duration)
        {
            // Unscaled time lets the fade run while Time.timeScale is zero.
            t += Time.unscaledDeltaTime;
            yield return Yielders.EndOfFrame;
            _faderGroup.alpha = Mathf.Lerp(from, to, (t / duration));
        }
    }
    /// <summary>
    /// control animations
    /// </summary>
    public void SetActiveAnimations(bool value, float delay = 2f)
    {
        // Showing is immediate; hiding waits for the delay first. A hide still waiting is stopped.
        if (_animationIEnum != null)
        {
            StopCoroutine(_animationIEnum);
        }
        if (value)
        {
            _zombieHeadAnimator.SetBool("isShown", value);
        }
        else
        {
            _animationIEnum = SetAnimationIEnum(value, delay);
            StartCoroutine(_animationIEnum);
        }
    }
    IEnumerator SetAnimationIEnum(bool value, float delay)
    {
        yield return Yielders.Get(delay);
        _zombieHeadAnimator.SetBool("isShown", value);
    }
}
