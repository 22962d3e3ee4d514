/*
 * Keeps the game's FMOD event emitters behind a static instance and offers play and stop calls for
 * UI, ambience, jetpack, slingshot and game over sounds, plus one volume control for the effects
 * and ambience VCAs. The instance and both VCA handles are assigned in Start, so they are not
 * ready before it runs.
 */
using UnityEngine;

public class SoundManager : MonoBehaviour
{
    public static SoundManager instance;
    
    [Header("SoundEmitters")]
    public FMODUnity.StudioEventEmitter SEM_UICancel;
    public FMODUnity.StudioEventEmitter SEM_UIConfirm;
    public FMODUnity.StudioEventEmitter SEM_Ambience;
    public FMODUnity.StudioEventEmitter SEM_JetPackLow;
    public FMODUnity.StudioEventEmitter SEM_JetPackStrong;
    public FMODUnity.StudioEventEmitter SEM_JetPackSlingshot;
    public FMODUnity.StudioEventEmitter SEM_Gameover;
    public FMODUnity.StudioEventEmitter SEM_SlingShotCharging;
    public FMODUnity.StudioEventEmitter SEM_SlingshotReady;

    /// <summary>
    /// Paths of the two FMOD VCAs, resolved once in Start.
    /// </summary>
    public string Sfx_VCAPath;
    public string Amb_VCAPath;

    protected FMOD.Studio.VCA SFx_VCA;
    protected FMOD.Studio.VCA Amb_VCA;
   
    private void Start()
    {
        // Called before the RuntimeManager lookups below so the FMOD libraries are loaded in their
        // required order.
        FMODUnity.RuntimeUtils.EnforceLibraryOrder() ;
        instance = this;
        SFx_VCA = FMODUnity.RuntimeManager.GetVCA(Sfx_VCAPath);
        Amb_VCA = FMODUnity.RuntimeManager.GetVCA(Amb_VCAPath);

        PlayAmbience();
    }
    
    /// <summary>
    /// Both VCAs get the same level, so ambience and effects cannot be set apart here; FMOD treats
    /// VCA volume as a linear factor where 1 is full level.
    /// </summary>
    public void SetVolumeAllSound(float value)
    {
        Amb_VCA.setVolume(value);
        SFx_VCA.setVolume(value);
    }

    public  void PlayUIConfirm()
    {
        // UI clicks made while the application is initialising stay silent.
        if(ApplicationManager.instance.InitialisationOn)
        {
            return;
        }
        SEM_UIConfirm.Play();
    }

    public void PlayUiCancel()
    {

        if (ApplicationManager.instance.InitialisationOn)
        {
            return;
        }
        SEM_UICancel.Play();
    }

    public  void PlayAmbience()
    {
        SEM_Ambience.Play();
    }

    public  void StopAmbience()
    {
        SEM_Ambience.Stop();
    }

    /// <summary>
    /// Plays whatever emitter is passed, so one method can serve any emitter.
    /// </summary>
    public void StudioEventEmitterIsPlayed(FMODUnity.StudioEventEmitter EmitterPlayed)
    {
        EmitterPlayed.Play();
    }

    public void CheckPlayJetpackLow()
    {
        // Checking IsPlaying first keeps repeated calls, such as one per frame, from restarting
        // the sound.
        if (!SEM_JetPackLow.IsPlaying())
        {
            SEM_JetPackLow.Play();
        }
    }

    public void CheckStopJetpackLow()
    {
        if (SEM_JetPackLow.IsPlaying())
        {
            SEM_JetPackLow.Stop();
        }
    }

    public void CheckPlayJetpackStrong()
    {
        if (!SEM_JetPackStrong.IsPlaying())
        {
            SEM_JetPackStrong.Play();
        }
    }

    public void CheckStopJetpackStrong()
    {
        if (SEM_JetPackStrong.IsPlaying())
        {
            SEM_JetPackStrong.Stop();
        }
    }

    public void PlaySlingShotReady()
    {
        SEM_SlingshotReady.Play();
    }

    public void PlaySlingShotLaunch()
    {
        SEM_JetPackSlingshot.Play();
    }

    public void PlaySlingShotCharging()
    {
        SEM_SlingShotCharging.Play();
    }

    public void StopSlingShotCharging()
    {
        SEM_SlingShotCharging.Stop();
    }

    

    public void PlayGameover()
    {
        SEM_Gameover.Play();
    }
}
