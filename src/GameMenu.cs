/*
 * Holds the in-game HUD canvas as a singleton and animates collectible icons flying from a
 * pickup's world position to the fuel or currency counter. Start places the two counter targets as
 * fractions of the canvas size, with a different horizontal layout when the canvas is wider than
 * 1500 units. CollectibleTrigger spawns a 50 by 50 icon at the pickup's screen position, tweens it
 * to the matching target over one second and destroys it when the tween ends.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class GameMenu : MonoBehaviour {
    public static GameMenu instance = null;

    [SerializeField]
    protected GameObject fuelCollectible;
    [SerializeField]
    protected GameObject currencyCollectible;

    [SerializeField]
    protected RectTransform targetFuel;
    [SerializeField]
    protected RectTransform targetCurrency;

    RectTransform myRect;

    private void Awake()
    {
        if (instance == null)
        {
            instance = this;
        }
        else if (instance != this)
        {
            // A duplicate destroys its GameObject but still finishes Awake, so instance keeps
            // pointing at the first copy.
            Destroy(gameObject);
        }
        myRect = GetComponent<RectTransform>();
    }

    private void Start()
    {
        if (myRect.rect.width > 1500)
        {
            targetFuel.anchoredPosition = new Vector2(myRect.rect.width * 0.479f, myRect.rect.height * 0.178f);
            targetCurrency.anchoredPosition = new Vector2(myRect.rect.width * 0.441f, myRect.rect.height * 0.453f);
        }
        else
        {
            targetFuel.anchoredPosition = new Vector2(myRect.rect.width * 0.437f, myRect.rect.height * 0.178f);
            targetCurrency.anchoredPosition = new Vector2(myRect.rect.width * 0.33f, myRect.rect.height * 0.453f);
        }
    }

    public void CollectibleTrigger(Vector3 pos, int type)
    {
        // Viewport coordinates run 0 to 1, so they are scaled to the canvas.
        Vector2 imgPos = Camera.main.WorldToViewportPoint(pos);
        // Viewport (0.5, 0.25) on a 1920 by 1080 canvas becomes (960, 270).
        imgPos = new Vector2(imgPos.x * myRect.rect.width, imgPos.y * myRect.rect.height);
        // Type 0 is fuel and 1 is currency; any other value spawns nothing.
        if (type == 0)
        {
            GameObject imgFuel = Instantiate(fuelCollectible, transform);
            RectTransform imgRect = imgFuel.GetComponent<RectTransform>();
            imgRect.anchoredPosition = imgPos;
            imgRect.sizeDelta = new Vector2(50, 50);

            imgRect.DOAnchorPos(targetFuel.anchoredPosition, 1).OnComplete(() =>
            {
                Destroy(imgFuel);
            });
        }
        else if (type == 1)
        {
            GameObject imgCurrency = Instantiate(currencyCollectible, transform);
            RectTransform imgRect = imgCurrency.GetComponent<RectTransform>();
            imgRect.anchoredPosition = imgPos;
            imgRect.sizeDelta = new Vector2(50, 50);

            imgRect.DOAnchorPos(targetCurrency.anchoredPosition, 1).OnComplete(() =>
            {
                Destroy(imgCurrency);
            });
        }
    }
}
