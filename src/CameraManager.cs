/*
 * While GameOn is set, moves the camera's parent in each LateUpdate so it trails the player, using
 * SmoothDamp toward a target offset on z by CameraOffSet. While the player orbits, the target is
 * the orbited planet; otherwise it is the player, pushed ahead along its movement direction in
 * proportion to its speed. GameInitialisation snaps the parent over the starting planet, and
 * BeaconShake shakes the camera itself.
 */
using UnityEngine;
using DG.Tweening;

public class CameraManager : MonoBehaviour {

    public float CameraOffSet;
    public float minCameraOffSet;
    public float cameraDecalPlayerDirection;
    public Transform CameraParent;
    public float smoothTime = 0.25f;
    private Vector3 velocity = Vector3.zero;

    private void LateUpdate()
    {
        if (ApplicationManager.instance.GameOn)
        {
            if(ApplicationManager.instance.PlayerScript.Orbiting)
            {
                CameraParent.position = Vector3.SmoothDamp(CameraParent.position, ApplicationManager.instance.PlayerScript.OrbitingPlanet.transform.position + new Vector3(0, 0, CameraOffSet), ref velocity, smoothTime);
            }
            else
            {
                // The lead is 5 units at MovementSpeedActual 7.5; at 15 it is 10 units along the
                // normalized direction.
                CameraParent.position = Vector3.SmoothDamp(CameraParent.position, ApplicationManager.instance.PlayerScript.transform.position + new Vector3(0, 0, CameraOffSet) + Vector3.Normalize(ApplicationManager.instance.PlayerScript.MovementDirection) * 5f * ApplicationManager.instance.PlayerScript.MovementSpeedActual / 7.5f, ref velocity, smoothTime);
            }           
        }
    }

    public void GameInitialisation()
    {
        CameraParent.position = new Vector3(0, 0, minCameraOffSet) + ApplicationManager.instance.PlayerScript.OrbitingPlanet.transform.position; 
    }

    public void BeaconShake()
    {
        transform.DOShakePosition(1, 1, 10, 90, false, true);
    }
}
