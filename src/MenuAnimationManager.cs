/*
 * Plays entrance tweens for whichever menu object hosts it, chosen by the GameObject's name:
 * EndGame scales its texts up from zero with staggered delays, and SaveMe pops its button in. On
 * disable, every tween tagged MenuAnimation is completed so elements end at full size. The EndGame
 * menu also kills ScaleLoop tweens and resets the replay button's scale to 1.
 */
using UnityEngine;
using DG.Tweening;

public class MenuAnimationManager : MonoBehaviour
{
    [Header("Main Menu")]
    [SerializeField]
    RectTransform titleGame;
    [SerializeField]
    RectTransform mainHighScore;
    [SerializeField]
    RectTransform mainCurrency;
    [SerializeField]
    RectTransform buttonLeaderBoard;
    [SerializeField]
    RectTransform buttonSkin;
    [SerializeField]
    RectTransform buttonLoot;
    [SerializeField]
    RectTransform buttonSettings;

    [Header("EndGame Menu")]
    [SerializeField]
    RectTransform gameOverText;
    [SerializeField]
    RectTransform endHighScore;
    [SerializeField]
    RectTransform endScore;
    [SerializeField]
    RectTransform buttonReplay;

    [Header("SaveMe")]
    [SerializeField]
    RectTransform buttonSaveMe;


    private Vector2[] anchors = new Vector2[5];

    private void Start()
    {
        anchors[0] = buttonLeaderBoard.anchoredPosition;
        anchors[2] = buttonSkin.anchoredPosition;
        anchors[3] = buttonLoot.anchoredPosition;
        anchors[4] = buttonSettings.anchoredPosition;
    }

    private void OnEnable()
    {
        if (gameObject.name == "EndGame")
        {
            gameOverText.DOScale(0f, 0.5f).From().SetEase(Ease.OutBack).SetDelay(0.2f).SetId("MenuAnimation");
            endHighScore.DOScale(0f, 0.5f).From().SetEase(Ease.OutBack).SetDelay(0.5f).SetId("MenuAnimation");
            endScore.DOScale(0f, 0.5f).From().SetEase(Ease.OutBack).SetDelay(0.5f).SetId("MenuAnimation");
        }

        if (gameObject.name == "SaveMe")
        {
            // The second SetId replaces ScaleUpAnim, so this tween is completed along with the
            // other MenuAnimation tweens.
            buttonSaveMe.DOScale(0, 0.3f).SetId("ScaleUpAnim").From().SetId("MenuAnimation");
        }
    }

    private void OnDisable()
    {
        DOTween.Complete("MenuAnimation");

        if (gameObject.name == "EndGame")
        {
            DOTween.Kill("ScaleLoop");
            // A zero-duration tween sets the scale to 1 at once.
            buttonReplay.DOScale(1, 0f);
        }
    }
}
