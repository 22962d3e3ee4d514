/*
 * Makes a UI text pulse between full and faint opacity while enabled, and restores full opacity
 * when disabled.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class BlinkingUIAnimation : MonoBehaviour
{
    [SerializeField]
    Text text;

    private void OnEnable()
    {
        TweenColor();
    }

    private void OnDisable()
    {
        // Kills by the same name-based id that TweenColor sets; alpha is then forced to 1, since
        // the loop may stop mid-fade.
        DOTween.Kill("Blinking" + gameObject.name);
        text.color = new Color(text.color.r, text.color.g, text.color.b, 1);
    }

    void TweenColor()
    {
        text.DOFade(0.2f, 0.76f).SetEase(Ease.OutQuad).SetLoops(-1, LoopType.Yoyo).SetDelay(0.17f).SetId("Blinking" + gameObject.name);
    }
}
