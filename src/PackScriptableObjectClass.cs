using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// One pack of the shop: the skins it unlocks, its fallback price and its card prefab.
/// </summary>
[CreateAssetMenu(fileName = "Pack", menuName = "Pack")]
public class PackScriptableObjectClass : ScriptableObject
{
    public int[] SkinIDs;
    public float PackPrice;
    public GameObject PackPrefab;
    [HideInInspector]
    public Image BackgroundActual;
    [HideInInspector]
    public Button PackPurchaseButton;
}
