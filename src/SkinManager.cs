/*
 * Holds one skin's thruster, space and death particle systems plus its trail. StopAllFxs stops
 * them all and sets the trail time to zero to wipe the trail.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class SkinManager : MonoBehaviour
{
    public ParticleSystem PowerFxRight, PowerFxRightLow, PowerFxLeft, PowerFxLeftLow, InSpaceFx, PlayerDeathFxs;
    public TrailRenderer PlayerTrail;

    public int SkinID;


    public void StopAllFxs()
    {
        PowerFxRight.Stop();
        PowerFxRightLow.Stop();
        PowerFxLeft.Stop();
        PowerFxLeftLow.Stop();
        InSpaceFx.Stop();
        PlayerDeathFxs.Stop();

        PlayerTrail.time = 0;
        StartCoroutine(WaitAFrameBeforeChangeTrail());
    }

    IEnumerator WaitAFrameBeforeChangeTrail()
    {
        // Waiting until the end of the frame lets the zeroed trail clear before the 0.3 s trail
        // and the space effect return.
        yield return new WaitForEndOfFrame();
        PlayerTrail.time = 0.3f;
        InSpaceFx.Play();
    }
}
