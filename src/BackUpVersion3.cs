/*
 * Adds the no-ads purchase flag: false for a new player, and copied to and from
 * ApplicationManager.instance.NoAdsValue after the older versions' fields.
 */
using System;

/// <summary>
/// Adds the purchase that removes the ads.
/// </summary>
[Serializable]
public class BackUpVersion3 : BackUpVersion2
{
    public bool noAds;

    public override void Init()
    {
        base.Init();
        ApplicationManager.instance.NoAdsValue = false;
    }

    public override void Save()
    {
        base.Save();
        noAds = ApplicationManager.instance.NoAdsValue;
    }

    public override void Load()
    {
        base.Load();
        ApplicationManager.instance.NoAdsValue = noAds;
    }
}
