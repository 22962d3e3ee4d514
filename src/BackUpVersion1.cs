/*
 * Adds each skin's progress and the count of finished games. Progress is kept as two parallel
 * arrays keyed by objectID, not by position, so Load still matches values when skins are added,
 * removed or reordered.
 */
using System;

/// <summary>
/// Adds each skin's video or challenge progress and the finished games.
/// </summary>
[Serializable]
public class BackUpVersion1 : BackUpVersion0
{
    public int[] skinProgressIDs;
    public int[] skinProgressValues;
    public int gamesFinished;

    public override void Init()
    {
        base.Init();
        foreach (SkinScriptableObjectClass skin in ApplicationManager.instance.ShopManagerScript.AllSkins)
        {
            skin.ValueReachedByPlayer = 0;
        }
        ApplicationManager.instance.UiManagerScript.totalnumberofGameFinished = 0;
    }

    public override void Save()
    {
        base.Save();
        SkinScriptableObjectClass[] skins = ApplicationManager.instance.ShopManagerScript.AllSkins;
        skinProgressIDs = new int[skins.Length];
        skinProgressValues = new int[skins.Length];
        for (int i = 0; i < skins.Length; i++)
        {
            skinProgressIDs[i] = skins[i].objectID;
            skinProgressValues[i] = skins[i].ValueReachedByPlayer;
        }
        gamesFinished = ApplicationManager.instance.UiManagerScript.totalnumberofGameFinished;
    }

    public override void Load()
    {
        base.Load();
        foreach (SkinScriptableObjectClass skin in ApplicationManager.instance.ShopManagerScript.AllSkins)
        {
            // Example: saved IDs {3, 7} and values {2, 5}: skin 7 finds index 1 and gets 5, skin 9
            // finds -1 and keeps its current value; with duplicate IDs the first match wins.
            int index = Array.IndexOf(skinProgressIDs, skin.objectID);
            if (index >= 0)
            {
                skin.ValueReachedByPlayer = skinProgressValues[index];
            }
        }
        ApplicationManager.instance.UiManagerScript.totalnumberofGameFinished = gamesFinished;
    }
}
