using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// One skin of the shop. objectWayOfBuying: 0 crystals, 1 videos, 2 challenge, 3 pack;
/// objectWayOfBuyingValue is the price, the video count, the challenge goal or the pack index times 10.
/// </summary>
[CreateAssetMenu(fileName = "Skin", menuName = "Skin")]
public class SkinScriptableObjectClass : ScriptableObject
{
    public int objectID;
    public int objectWayOfBuying;
    public int objectWayOfBuyingValue;
    public int ValueReachedByPlayer;
    public GameObject objectPrefab;
    public Sprite objectLockedInShop;
    public Sprite objectUnlockedInShop;
    [HideInInspector]
    public Button SkinButton;
}
