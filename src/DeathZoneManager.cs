using UnityEngine;
using DG.Tweening;

/// <summary>
/// Deadly zone rising under the player; its speed adapts to the distance from the player and to a
/// buffer built up by catch-up jumps.
/// </summary>
public class DeathZoneManager : MonoBehaviour
{
    [Header("Feedbacks")]
    [SerializeField]
    protected float Speed; //speed
    [SerializeField]
    protected float deathZonePlayerDistance; // Distance avec le joueur
    public float DeathZonePlayerDistance
    {
        get
        {
            return deathZonePlayerDistance;
        }
    }
    [SerializeField]
    protected float DistanceSpeedModifier; // Modifier de vitesse base sur la distance avec le joueur (plus proche = plus lent)
    [SerializeField]
    protected float BufferSpeedModifier; // Modifier de vitesse base sur le buffer
    [SerializeField]
    protected float buffer; // buffer qui augmente si la mort est en retard sur la position optimal

    [Header("Variables")]
    [SerializeField]
    private float BaseSpeedMin; // vitesse de base
    [SerializeField]
    private float BaseSpeedMax; // vitesse de base
    public float ActualSpeedMax; // modifier par base sur le speed de base et la distance avec le joueur
    public float RepelSpeedLoss; // perte de vitesse currente si beacon

    [SerializeField]
    protected float startingDistanceFromDeath;// distance à partir de laquelle la mort rattrape la position optimal
    public float StartingDistanceFromDeath
    {
        get
        {
            return startingDistanceFromDeath;
        }
    }
    [SerializeField]
    protected float slowingDistance; //distance à partir de laquelle la mort se modifie en fonction du joueur
    public float SlowingDistance
    {
        get
        {
            return slowingDistance;
        }
    }
    [SerializeField]
    protected float normalSpeedDistance; // distance a partir de laquelle la mort suit bien la position optimal
    public float NormalSpeedDistance
    {
        get
        {
            return normalSpeedDistance;
        }
    }
    [SerializeField]
    protected float outOfVisionDistance; // distance a partir de laquelle la mort est existe sur la  map mais n'est pas visible
    public float OutOfVisionDistance
    {
        get
        {
            return outOfVisionDistance;
        }
    }
    [SerializeField]
    protected float deathZoneAcceleration; // rythme d'accelération
    public float DeathZoneAcceleration
    {
        get
        {
            return deathZoneAcceleration;
        }
    }
    [SerializeField]
    protected float deathZoneCreepTime; // temps d'animation de la mort quand elle rejoint l'écran ou reparte en arriere
    public float DeathZoneCreepTime
    {
        get
        {
            return deathZoneCreepTime;
        }
    }
    [SerializeField]
    protected Material deathZoneMat; //Texture de la mort
    public Material DeathZoneMat
    {
        get
        {
            return deathZoneMat;
        }
        set
        {
            deathZoneMat = value;
        }
    }
    [SerializeField]
    protected float DeathZoneRepellingDistance; // distance de repulsion de la beacon
    [SerializeField]
    protected float DeathZoneCreepOnScreenDistance; // distance de décalage pour qu'on la voit a l'écran
    protected Vector3 NextPosition;
    protected Vector3 target;
    protected Vector3 DeathZoneRef;
    protected Vector3 NextPositionWithoutModifiers;

    protected float DistanceWithoutModifier;
    protected float DistanceWithModifier;

    Vector3 velocity = Vector3.zero;

    private void Update()
    {
        // Scrolls the shader texture with the camera's x even while paused or during a beacon.
        deathZoneMat.SetTextureOffset("_Chaos2", new Vector2(-ApplicationManager.instance.MainCamera.transform.position.x / 25, 0));

        // Movement stops during pause, outside play, and while a beacon tween moves the zone.
        if (!ApplicationManager.instance.PauseOn && ApplicationManager.instance.GameOn && !ApplicationManager.instance.BeaconOn)
        {
            // Accelerates toward the cap; if the cap has been lowered, speed drops to it at once.
            if (Speed < ActualSpeedMax)
            {
                Speed += DeathZoneAcceleration * Time.deltaTime;
            }
            else if (Speed > ActualSpeedMax)
            {
                Speed = ActualSpeedMax;
            }
            NextPosition = Vector3.zero;
            target = Vector3.zero;
            if (ApplicationManager.instance.PlayerScript.Orbiting)
            {
                target = ApplicationManager.instance.PlayerScript.OrbitingPlanet.transform.position;
            }
            else
            {
                target = ApplicationManager.instance.PlayerScript.transform.position;
            }
            // Vertical distance only: the reference point shares the target's x.
            DeathZoneRef = new Vector3(target.x, transform.position.y);
            deathZonePlayerDistance = Vector3.Distance(target, DeathZoneRef);
            // Next position without modifier
            NextPositionWithoutModifiers = new Vector3(transform.position.x, transform.position.y + Speed * Time.deltaTime);
            // Far behind, the zone jumps up to outOfVisionDistance below the target, so it never
            // lags further than that.
            if (deathZonePlayerDistance > outOfVisionDistance)
            {
                NextPosition = new Vector3(transform.position.x, target.y - outOfVisionDistance + Speed * Time.deltaTime);
            }
            else if (deathZonePlayerDistance > normalSpeedDistance)
            {
                NextPosition = new Vector3(transform.position.x, transform.position.y + Speed * Time.deltaTime);
            }
            else
            {
                // Slows the zone near the player: 0.5 up to 5 units plus half the gap to
                // slowingDistance, and full speed at slowingDistance; with slowingDistance 15, a
                // distance of 10 gives 0.5.
                DistanceSpeedModifier = CheckBorders((deathZonePlayerDistance - 5) / (slowingDistance - 5), 0.5f, 1);
                // A larger buffer slows it more: a buffer of 25 gives 0.5, and 37.5 or more gives
                // the 0.25 floor.
                BufferSpeedModifier = CheckBorders(1-(buffer / 50), 0.25f, 1);
                NextPosition = new Vector3(transform.position.x, transform.position.y + Speed * Time.deltaTime * BufferSpeedModifier * DistanceSpeedModifier);
            }
            DistanceWithoutModifier = Vector3.Distance(transform.position, NextPositionWithoutModifiers);
            DistanceWithModifier = Vector3.Distance(transform.position, NextPosition);
            // Jumps bigger than the plain step charge the buffer; slowed steps drain it.
            if (DistanceWithModifier > DistanceWithoutModifier)
            {
                Chargebuffer(DistanceWithModifier - DistanceWithoutModifier);
            }
            else
            {
                DischargeBuffer(DistanceWithoutModifier - DistanceWithModifier);
            }
            transform.position = NextPosition;
            // Only x is eased toward the camera; y keeps the value just set.
            transform.position = Vector3.SmoothDamp(transform.position, new Vector3(ApplicationManager.instance.MainCamera.transform.position.x, transform.position.y, transform.position.z), ref velocity, 0.05f);
        }
    }

    void Chargebuffer(float amount)
    {
        buffer += amount;
    }

    void DischargeBuffer(float amount)
    {
        buffer -= amount;
        // Buffer never goes below zero.
        if (buffer < 0)
        {
            buffer = 0;
        }
    }

    /// <summary>
    /// Clamps value into [min, max]; min is checked first.
    /// </summary>
    float CheckBorders(float value, float min, float max)
    {
        if (value < min)
        {
            return min;
        }
        if(value > max)
        {
            return max;
        }
        return value;
    }

    public void Init()
    {
    }

    public void SecondChance()
    {
        DeathZoneRepelled();
    }

    public void OnPause()
    {
    }


    public void GameInitialisation()
    {
        // Each run starts at the minimum speed with the cap reset to the base maximum.
        Speed = BaseSpeedMin;
        ActualSpeedMax = BaseSpeedMax;
    }

    public void DeathZoneCreepOnScreen()
    {
        // Tweened move with no id or kill, so it can overlap Update or another tween.
        transform.DOMoveY(Camera.main.transform.position.y + DeathZoneCreepOnScreenDistance, DeathZoneCreepTime);
    }

    public void DeathZoneRepelled()
    {
        // BeaconOn is cleared only when the tween finishes, so Update stays paused for
        // DeathZoneCreepTime.
        transform.DOMoveY(transform.position.y - DeathZoneRepellingDistance, DeathZoneCreepTime).OnComplete(DeathZoneRepellingStop);
        // Repelling loses speed but never drops below BaseSpeedMin.
        Speed = CheckBorders(Speed - RepelSpeedLoss, BaseSpeedMin, ActualSpeedMax);
    }

    public void DeathZoneRepellingStop()
    {
        ApplicationManager.instance.BeaconOn = false;
    }
}
