/*
 * Drives one planet or beacon: it spins about a random axis at a random speed, counts down a
 * no-gravity timer, and keeps itself in the player's NearPlanets list while it is within the
 * gravity acquisition distance. Planets deactivate once they fall below the death zone. Beacons
 * instead report to the beacons manager when the death zone passes them unreached, and stay active
 * until they are 100 units below it. Deactivation removes the planet from the player's list, and a
 * deactivated beacon has its particle rate and reached flags reset for reuse.
 */
using System.Collections.Generic;
using UnityEngine;

public class PlanetManager : MonoBehaviour
{
    [SerializeField]
    protected float size;
    public float Size
    {
        get
        {
            return size;
        }
    }
    [SerializeField]
    protected SpriteRenderer PlanetRenderer;
    /// <summary>
    /// Mirrors membership in the player's NearPlanets, so each add and remove happens once rather
    /// than every frame.
    /// </summary>
    [SerializeField]
    protected bool InPlayerList;
    protected Material planetMaterial;
    public Material PlanetMaterial
    {
        get
        {
            return planetMaterial;
        }
        set
        {
            planetMaterial = value;
        }
    }

    protected Material glowMaterial;
    public Material GlowMaterial
    {
        get
        {
            return glowMaterial;
        }
        set
        {
            glowMaterial = value;
        }
    }

    protected int planetSkinID;
    public int PlanetSkinID
    {
        get
        {
            return planetSkinID;
        }
        set
        {
            planetSkinID = value;
        }
    }

    [SerializeField]
    protected float MaxRotationSpeed;
    [SerializeField]
    protected float MinRotationSpeed;
    protected float rotateSpeed;
    protected Vector3 RotationVector;
    [SerializeField] protected Transform ObjectToRotate;

    [SerializeField]
    protected float noGravityTime;
    public float NoGravityTime
    {
        get
        {
            return noGravityTime;
        }
        set
        {
            noGravityTime = value;
        }
    }

    [SerializeField]
    protected bool isBeacon;
    public bool IsBeacon
    {
        get
        {
            return isBeacon;
        }
    }
    [HideInInspector]
    public bool BeaconDesactivate = false;
    [SerializeField]
    public ParticleSystem beaconFx;
    /// <summary>
    /// Copied from beaconFx in Start only when beaconFx is set; DesactivateObject writes its rate
    /// when BeaconDesactivate is true.
    /// </summary>
    public ParticleSystem.EmissionModule beaconFxEmissionModule;

    protected bool playerReachBeacon;
    public bool PlayerReachBeacon
    {
        get
        {
            return playerReachBeacon;
        }
        set
        {
            playerReachBeacon = value;
        }

    }

    void Start () {
        RotationVector = new Vector3(Random.Range(-1f, 1f), Random.Range(-1f, 1f), Random.Range(-1f, 1f));
        rotateSpeed = Random.Range(MinRotationSpeed, MaxRotationSpeed);

        if (beaconFx != null)
        {
            beaconFxEmissionModule = beaconFx.emission;
        }
	}

	void Update ()
    {
        ObjectToRotate.Rotate(RotationVector * rotateSpeed * Time.deltaTime);

        // The countdown stops at zero or below and may end slightly negative: 0.01 minus a 0.016
        // frame leaves -0.006.
        if (noGravityTime > 0f)
        {
            noGravityTime -= Time.deltaTime;
        }

        if (Vector3.Distance(ApplicationManager.instance.PlayerScript.transform.position, transform.position) < ApplicationManager.instance.GravityDistanceAcquisition)
        {
            if (!InPlayerList)
            {
                ApplicationManager.instance.PlayerScript.NearPlanets.Add(this);
                InPlayerList = true;
            }
        }
        else
        {
            if (InPlayerList)
            {
                ApplicationManager.instance.PlayerScript.NearPlanets.Remove(this);
                InPlayerList = false;
            }
        }
        if (isBeacon)
        {
            // Reports on every frame while the beacon is below the death zone, until either
            // playerReachBeacon or BeaconDesactivate becomes true.
            if (transform.position.y < ApplicationManager.instance.DeathZoneScript.transform.position.y && !playerReachBeacon && !BeaconDesactivate)
            {
                ApplicationManager.instance.BeaconsManagerScript.BeacondDestroyByDeathZone();
            }
            if (transform.position.y < ApplicationManager.instance.DeathZoneScript.transform.position.y - 100)
            {
                DesactivateObject();
            }
        }
        else
        {
            if (transform.position.y < ApplicationManager.instance.DeathZoneScript.transform.position.y)
            {
                DesactivateObject();
            }
        }
    }

    public void SetPlanetSize(float Size)
    {
        transform.localScale = new Vector3(Size, Size, Size);
        // Scaling comes first so the renderer's world bounds reflect it, making size the resulting
        // radius: a sprite 2 units wide at scale 3 gives bounds of 6 and a size of 3.
        size = PlanetRenderer.bounds.size.x * 0.5f;
    }
    
    public void DesactivateObject()
    {
        if (InPlayerList)
        {
            ApplicationManager.instance.PlayerScript.NearPlanets.Remove(this);
            InPlayerList = false;
        }
        gameObject.SetActive(false);
        if (BeaconDesactivate)
        {
            beaconFxEmissionModule.rateOverTime = 5;
            BeaconDesactivate = false;
            PlayerReachBeacon = false;
        }
    }

    public void BeaconReached()
    {
        playerReachBeacon = true;
        ApplicationManager.instance.BeaconsManagerScript.BeaconReached();
    }
}
