/*
 * Pulses the bg image's alpha in a coroutine that restarts on each enable and updates once per
 * frame while the object is active.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
public class AnimateBackText : MonoBehaviour {
    Text _text;
    [SerializeField] Image bg;
    [SerializeField] float _speed = 2f;
    WaitForSeconds _waitSec = new WaitForSeconds(2.5f);

    void OnEnable()
    {
        StopCoroutine("Animated");
        StartCoroutine("Animated");
    }

    IEnumerator Animated()
    {
        while (gameObject.activeSelf)
        {
            // Abs of the sine stays within 0 to 1, so Lerp keeps alpha between 0.5 and 1.
            float alpha = Mathf.Lerp(0.5f, 1, Mathf.Abs(Mathf.Sin(Time.realtimeSinceStartup * _speed)));
            bg.color = new Color(bg.color.r, bg.color.g, bg.color.b, alpha);
            yield return Yielders.EndOfFrame;
        }
    }
}
