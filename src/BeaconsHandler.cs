/*
 * Spawns one beacon at a time from a five-object pool, at a random spot above and to one side of
 * the player. The distance from the player grows with the level. When a beacon is reached or
 * swallowed by the death zone, its particles fade out, the level rises and the next beacon spawns
 * at once, so BeaconActual refers to the newest beacon. Reaching a beacon also plays an effect,
 * repels the death zone, gives one fuel and raises the death zone's top speed.
 */
using UnityEngine;
using UnityEngine.UI;

public class BeaconsHandler : MonoBehaviour
{
    [SerializeField]
    protected GameObject BeaconPrefab;
    /// <summary>
    /// Beacon most recently taken from the pool; the deactivation methods assume CreateBeacon has
    /// already set it.
    /// </summary>
    protected PlanetManager BeaconActual;
    protected int actualLevel;
    public int ActualLevel { get { return actualLevel; } set { actualLevel = value; } }
    [SerializeField]
    protected EZObjectPools.EZObjectPool BeaconPool;
    [SerializeField]
    protected float VerticalDistance;
    [SerializeField]
    protected float HorizontalDistancePerLvlMin;
    [SerializeField]
    protected float HorizontalDistancePerLvlMax;
    [SerializeField]
    protected float VerticalDistancePerLvlMin;
    [SerializeField]
    protected float VerticalDistancePerLvlMax;
    [SerializeField]
    protected float DeathZoneMaxSpeedIncrement;
    [SerializeField]
    protected Image BeaconIndicator;
    [SerializeField]
    protected RectTransform CheckPointMessage;
    ParticleSystem m_System;
    ParticleSystem.Particle[] m_Particles;
    public float m_Drift = 0.01f;

    private void Awake()
    {
        ActualLevel = 1;
        BeaconPool = EZObjectPools.EZObjectPool.CreateObjectPool(BeaconPrefab, "Beacon", 5, false, true, false);
    }
    public void CreateBeacon()
    {
        // Random.Range on ints excludes the upper bound, so side is 1 or 2 and the beacon goes left
        // or right with equal odds.
        int side = Random.Range(1, 3);
        Vector3 positionToSpawnBeacon;
        // Offsets scale with the level: with min 2, max 4 and level 3 the horizontal offset falls
        // between 6 and 12.
        float horizontalOffset = Random.Range(HorizontalDistancePerLvlMin * actualLevel, HorizontalDistancePerLvlMax * actualLevel);
        float verticalOffset = VerticalDistance + Random.Range(VerticalDistancePerLvlMin * actualLevel, VerticalDistancePerLvlMax * actualLevel);
        if (side % 2 == 0)
        {
            positionToSpawnBeacon = ApplicationManager.instance.PlayerScript.transform.position + new Vector3(-horizontalOffset, verticalOffset, 0f);
        }
        else
        {
            positionToSpawnBeacon = ApplicationManager.instance.PlayerScript.transform.position + new Vector3(horizontalOffset, verticalOffset, 0f);
        }
        // If the pool has no free object, BeaconActual keeps pointing at the previous beacon.
        if (BeaconPool.TryGetNextObject(positionToSpawnBeacon, Quaternion.identity, out GameObject _go))
        {
            BeaconActual = _go.GetComponent<PlanetManager>();
        }
    }

    public void BeaconReached()
    {                
        BeaconDesactivating();
        // The effect must be placed before CreateBeacon below, which replaces BeaconActual with
        // the new beacon.
        ApplicationManager.instance.CreateFx(BeaconActual.transform.position, ApplicationManager.FxPool.Beacon, Vector3.one);
        ApplicationManager.instance.BeaconOn = true;
        ApplicationManager.instance.DeathZoneScript.DeathZoneRepelled();
        actualLevel++;
        CreateBeacon();
        ApplicationManager.instance.PlayerScript.GainFuel(1);
        ApplicationManager.instance.DeathZoneScript.ActualSpeedMax += DeathZoneMaxSpeedIncrement;
    }

    public void BeaconDesactivating()
    {
        BeaconActual.beaconFxEmissionModule.rateOverTime = 0;
        BeaconActual.BeaconDesactivate = true;
        m_System = BeaconActual.beaconFx;
        // Sized to the system's maximum so GetParticles can copy every living particle; allocated
        // anew on each call.
        m_Particles = new ParticleSystem.Particle[m_System.main.maxParticles];
        int numParticlesAlive = m_System.GetParticles(m_Particles);
        for (int i = 0; i < numParticlesAlive; i++)
        {
            // Emission is already zero, so each living particle is left with five seconds of
            // remaining life.
            m_Particles[i].remainingLifetime = 5;
        }
        BeaconActual.beaconFx.SetParticles(m_Particles, numParticlesAlive);
    }
    public void BeacondDestroyByDeathZone()
    {
        BeaconDesactivating();
        actualLevel++;
        CreateBeacon();
    }
    public void destroyAllBeacons()
    {        
        // Calls DesactivateObject on every pooled beacon, active or not.
        foreach (GameObject beacon in BeaconPool.ObjectList)
        {
            beacon.GetComponent<PlanetManager>().DesactivateObject();
        }
    }
    
}
