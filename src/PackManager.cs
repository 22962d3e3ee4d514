/*
 * Holds a skin pack's ids, skin buttons, purchase button and background image.
 */
using UnityEngine;
using UnityEngine.UI;

public class PackManager : MonoBehaviour {

    public int[] SkinIds;
    public Button[] SkinButtons;
    public Button PurchaseButton;
    public Image Background;
}
