using System;

/// <summary>
/// Adds whether the first tutorial is still to be played.
/// </summary>
[Serializable]
public class BackUpVersion4 : BackUpVersion3
{
    public bool firstTutorial;

    public override void Init()
    {
        base.Init();
        ApplicationManager.instance.firstTutorialEver = true;
    }

    public override void Save()
    {
        base.Save();
        firstTutorial = ApplicationManager.instance.firstTutorialEver;
    }

    public override void Load()
    {
        base.Load();
        ApplicationManager.instance.firstTutorialEver = firstTutorial;
    }
}
