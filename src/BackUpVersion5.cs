/*
 * Adds four counters, games and time since the last high score, currency collected and skins
 * selected, which a new player starts at zero. Each method calls the base first, so the whole
 * chain from BackUpVersion0 runs before these four values move.
 */
using System;

/// <summary>
/// Adds the counters that analytics reads.
/// </summary>
[Serializable]
public class BackUpVersion5 : BackUpVersion4
{
    public int gamesSinceHighScore;
    /// <summary>
    /// Stored as a float, unlike the other three counters, so fractional time survives a save.
    /// </summary>
    public float timeSinceHighScore;
    public int totalCurrencyCollected;
    public int totalSkinSelected;

    public override void Init()
    {
        base.Init();
        ApplicationManager app = ApplicationManager.instance;
        app.totalGameCountSinceLastHightScore = 0;
        app.totalGameTimeSinceLastHightScore = 0;
        app.totalCurrencyCollected = 0;
        app.totalSkinSelected = 0;
    }

    public override void Save()
    {
        base.Save();
        ApplicationManager app = ApplicationManager.instance;
        gamesSinceHighScore = app.totalGameCountSinceLastHightScore;
        timeSinceHighScore = app.totalGameTimeSinceLastHightScore;
        totalCurrencyCollected = app.totalCurrencyCollected;
        totalSkinSelected = app.totalSkinSelected;
    }

    public override void Load()
    {
        base.Load();
        ApplicationManager app = ApplicationManager.instance;
        app.totalGameCountSinceLastHightScore = gamesSinceHighScore;
        app.totalGameTimeSinceLastHightScore = timeSinceHighScore;
        app.totalCurrencyCollected = totalCurrencyCollected;
        app.totalSkinSelected = totalSkinSelected;
    }
}
