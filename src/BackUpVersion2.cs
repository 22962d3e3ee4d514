/*
 * Adds whether the terms were accepted and the last daily gift time, which is kept as a string and
 * passed through Save and Load unparsed.
 */
using System;
using System.Globalization;

/// <summary>
/// Adds the accepted terms and the time of the last daily gift.
/// </summary>
[Serializable]
public class BackUpVersion2 : BackUpVersion1
{
    public bool termsAccepted;
    public string lastGiftTime;

    public override void Init()
    {
        base.Init();
        ApplicationManager.instance.UiManagerScript.userSeeTUPP = false;
        // A new player's gift time is DateTime.MinValue written in the invariant culture, so the
        // text does not depend on the device's locale.
        ApplicationManager.instance.UiManagerScript.lastTimePlayHarvestCurrency = Convert.ToString(DateTime.MinValue, CultureInfo.InvariantCulture);
    }

    public override void Save()
    {
        base.Save();
        termsAccepted = ApplicationManager.instance.UiManagerScript.userSeeTUPP;
        lastGiftTime = ApplicationManager.instance.UiManagerScript.lastTimePlayHarvestCurrency;
    }

    public override void Load()
    {
        base.Load();
        ApplicationManager.instance.UiManagerScript.userSeeTUPP = termsAccepted;
        ApplicationManager.instance.UiManagerScript.lastTimePlayHarvestCurrency = lastGiftTime;
    }
}
