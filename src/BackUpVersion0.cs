/*
 * Root of the save-file classes: its fields are the data written, and three methods move it to and
 * from ApplicationManager.instance. Init puts a new player's defaults into the live game, Save
 * copies live values into the fields and Load copies them back. Each later version overrides all
 * three and calls the base first, so the newest class covers every older field.
 */
using System;
using System.Collections.Generic;

/// <summary>
/// First shape of the save file: what the game kept in PlayerPrefs before it.
/// </summary>
[Serializable]
public class BackUpVersion0
{
    public float bestScore;
    public int currency;
    public int bestCurrency;
    public bool fxOn;
    public int[] skinUnlocked;
    public int skinSelected;
    public int gameNumber;

    public virtual void Init()
    {
        ApplicationManager app = ApplicationManager.instance;
        app.ScoreBest = 0;
        app.SoftCurrency = 0;
        app.CurrencyBest = 0;
        app.UiManagerScript.GM_FXToggle.isOn = true;
        // A new player owns skin 0 and has it selected.
        app.ShopManagerScript.SkinUnlocked = new List<int> { 0 };
        app.ShopManagerScript.SkinSelected = 0;
        app.UiManagerScript.NumberOfGames = 0;
    }

    public virtual void Save()
    {
        ApplicationManager app = ApplicationManager.instance;
        bestScore = app.ScoreBest;
        currency = app.SoftCurrency;
        bestCurrency = app.CurrencyBest;
        fxOn = app.UiManagerScript.GM_FXToggle.isOn;
        skinUnlocked = app.ShopManagerScript.SkinUnlocked.ToArray();
        skinSelected = app.ShopManagerScript.SkinSelected;
        gameNumber = app.UiManagerScript.NumberOfGames;
    }

    public virtual void Load()
    {
        ApplicationManager app = ApplicationManager.instance;
        app.ScoreBest = bestScore;
        app.SoftCurrency = currency;
        app.CurrencyBest = bestCurrency;
        app.UiManagerScript.GM_FXToggle.isOn = fxOn;
        // Copies the array into a new list; a null skinUnlocked makes this constructor throw.
        app.ShopManagerScript.SkinUnlocked = new List<int>(skinUnlocked);
        app.ShopManagerScript.SkinSelected = skinSelected;
        app.UiManagerScript.NumberOfGames = gameNumber;
    }
}
