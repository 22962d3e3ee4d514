/*
 * Moves the player between two modes. While attached to a planet, it circles the surface and,
 * after a well-aimed landing, charges a slingshot boost. After a click it launches and flies
 * freely, steered by a jetpack and bent by nearby planets. Update drives both modes each frame.
 * OnTriggerEnter2D starts a landing through LandingToPlanet, and SpeedModifierLanding then picks
 * the orbit direction and whether charging is allowed. LaunchFromPlanet turns the stored charge
 * into BoostActual. In flight, speed is rebuilt each frame as PlayerSpeedConstante plus
 * BoostActual, and every boost is tweened back to zero under the "SlowingBoost" id.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.EventSystems;
using DG.Tweening;
using UnityEngine.UI;

public class PlayerManager : MonoBehaviour
{
    /// <summary>
    /// True while attached to a planet; Update switches between orbit logic and free-flight logic
    /// on this flag.
    /// </summary>
    [SerializeField] protected bool orbiting;
    /// <summary>
    /// Serves both as forward speed in flight and as arc length travelled per second around a
    /// planet.
    /// </summary>
    [SerializeField] protected float movementSpeedActual;
    public float PlayerSpeedConstante;
    protected Vector3 movementDirection;
    /// <summary>
    /// Either +1 or -1. It sets which way the ship circles a planet and is chosen on each landing
    /// by SpeedModifierLanding.
    /// </summary>
    protected int rotationSens;
    [SerializeField] protected PlanetManager orbitingPlanet;
    /// <summary>
    /// Planets whose pull Gravity sums each flight frame; GameInitialisation empties the list.
    /// </summary>
    [SerializeField] protected List<PlanetManager> nearPlanet;
    [SerializeField] protected Vector3 LandingDeformation, TakeOffDeformation;
    [SerializeField] protected float TimeDeformation;

    [SerializeField] protected SkinManager actualSkin;

    [SerializeField] protected ParticleSystem AtmosFx;
    [SerializeField] protected ParticleSystem.MainModule AtmosMainModule;
    [SerializeField] protected ParticleSystem FullyChargedFx;

    /// <summary>
    /// Charge target: RotationAcceleration adds movementSpeedActual * deltaTime to AngleAccumulated
    /// until it reaches this value.
    /// </summary>
    [SerializeField] protected float AngleToFullyCharge;
    /// <summary>
    /// Fraction of AngleToFullyCharge needed at launch to earn PerfectBoost; with 0.5 and 100, at
    /// least 50 must be stored.
    /// </summary>
    [SerializeField] protected float AnglePercentageNeededToBoost;
    /// <summary>
    /// Time over which the summed boost drains back to 0 after each AddBoostAndLaunchTimer call.
    /// </summary>
    [SerializeField] protected float TimeToDischarge;
    protected float AngleAccumulated;
    protected float BoostActual;
    [SerializeField] protected float PerfectBoost;
    [SerializeField] protected float CollectibleBoost;
    [SerializeField] protected float SpeedLossOnFailLanding;
    protected bool PerfectLanding;
    protected Vector3 LastPlayerPosition;
    protected float rotateTimer;

    /// <summary>
    /// Fuel fraction kept between 0 and 1 by ConsumeFuel and GainFuel; it is also the slider's fill
    /// amount.
    /// </summary>
    protected float FuelReserve;
    [SerializeField] protected float FuelConsumption;
    [SerializeField] protected float FuelGain;
    [SerializeField] protected float InitialJetPackpower;
    /// <summary>
    /// Signed steering input: positive for a left-half press, negative for a right-half press,
    /// eased to 0 after release.
    /// </summary>
    protected float JetPackpower;
    /// <summary>
    /// Scales jetpack power once the tank is empty.
    /// </summary>
    [SerializeField] protected float LowBoosterMultipler;

    /// <summary>
    /// Exponent of distance in the gravity falloff; 2 makes the pull inverse-square.
    /// </summary>
    [SerializeField] protected float gravityDistancePower;
    [SerializeField] protected float gravityMultiplier;
    /// <summary>
    /// Copied into the departing planet's NoGravityTime, so its pull does not drag the ship
    /// straight back.
    /// </summary>
    [SerializeField] protected float TimeWithoutGravityAfterLaunchPlanet;

    protected bool jetPackOn;
    /// <summary>
    /// True during the celebration spin; thruster effect switching in Update is skipped while set,
    /// and StopAllJetPackFx clears it.
    /// </summary>
    protected bool HappyRotation;
    protected float DistanceFromStart;
    protected bool ClickIsRight;
    
    public Camera ShopCamera;

    #region Getter/Setter
    public bool Orbiting { get { return orbiting; } set { orbiting = value; } }
    public float MovementSpeedActual { get { return movementSpeedActual; } set { movementSpeedActual = value; } }
    public Vector3 MovementDirection { get { return movementDirection; } }
    public PlanetManager OrbitingPlanet { get { return orbitingPlanet; } set { orbitingPlanet = value; } }
    public List<PlanetManager> NearPlanets { get { return nearPlanet; } }
    public SkinManager ActualSkin { get { return actualSkin; } }
    #endregion

    void Update()
    {
        if (ApplicationManager.instance.PauseOn || ApplicationManager.instance.GameIsOver) return;
        // Orbit motion and charging run even before GameOn, so the ship keeps circling its planet
        // while no round is in progress.
        if (orbiting)
        {
            PlayerRotationAroundPlanet();
            if (PerfectLanding)
            {
                RotationAcceleration();
            }
        }
        if (!ApplicationManager.instance.GameOn) return;
        if (orbiting)
        {
            // Only a click that is not over UI releases the ship.
            if (Input.GetMouseButtonDown(0) && !EventSystem.current.IsPointerOverGameObject())
            {
                ApplicationManager.instance.UiManagerScript.DoneTakeOff();

                LaunchFromPlanet();
            }
        }
        else
        {
            // Only height counts here, since the distance from the origin to (0, y, 0) is just the
            // absolute value of y.
            DistanceFromStart = Vector3.Distance(Vector3.zero, new Vector3(0, transform.position.y, 0));
            // Score per second grows with speed and height; at a height equal to
            // ScoreDistanceIncrement the rate is doubled.
            ApplicationManager.instance.ScoreUp(ApplicationManager.instance.ScoreBaseValue * Time.deltaTime * movementSpeedActual * (1 + DistanceFromStart / ApplicationManager.instance.ScoreDistanceIncrement));
            if (Input.GetMouseButtonDown(0) && !EventSystem.current.IsPointerOverGameObject(0))
            {
                jetPackOn = true;
            }

            if (jetPackOn)
            {
                // A press on the right half of the screen gives negative power and fires the
                // left-side effect.
                if (Input.mousePosition.x > Screen.width / 2f) ClickIsRight = true;
                else ClickIsRight = false;

                // With fuel left, thrust is at full power and burns FuelConsumption per second;
                // with an empty tank, the else branch gives weaker thrust and burns nothing.
                if (FuelReserve > 0)
                {
                    ConsumeFuel(FuelConsumption*Time.deltaTime);
                    SoundManager.instance.CheckPlayJetpackStrong();
                    SoundManager.instance.CheckStopJetpackLow();

                    if (ClickIsRight)
                    {
                        ApplicationManager.instance.UiManagerScript.DoneRightThrusterTuto();

                        JetPackpower = -InitialJetPackpower;
                        // An effect is swapped only when the wanted side is not already playing,
                        // so the particle system is not restarted every frame.
                        if (!ActualSkin.PowerFxLeft.isPlaying && !HappyRotation) 
                        {
                            ActualSkin.PowerFxRight.Stop();
                            ActualSkin.PowerFxLeft.Play();
                        }
                    }
                    else
                    {
                        ApplicationManager.instance.UiManagerScript.DoneLeftThrusterTuto();

                        JetPackpower = InitialJetPackpower;
                        if (!ActualSkin.PowerFxRight.isPlaying && !HappyRotation) 
                        {
                            ActualSkin.PowerFxLeft.Stop();
                            ActualSkin.PowerFxRight.Play();
                        }
                    }
                }
                else
                {
                    SoundManager.instance.CheckPlayJetpackLow();
                    SoundManager.instance.CheckStopJetpackStrong();

                    if (ClickIsRight)
                    {
                        JetPackpower = -InitialJetPackpower * LowBoosterMultipler;
                        if (!ActualSkin.PowerFxLeftLow.isPlaying && !HappyRotation) 
                        {
                            ActualSkin.PowerFxRightLow.Stop();
                            ActualSkin.PowerFxLeftLow.Play();
                        }
                    }
                    else
                    {
                        JetPackpower = InitialJetPackpower * LowBoosterMultipler;
                        if (!ActualSkin.PowerFxRightLow.isPlaying && !HappyRotation)
                        {
                            ActualSkin.PowerFxLeftLow.Stop();
                            ActualSkin.PowerFxRightLow.Play();
                        }
                    }
                }
            }
            else if (!HappyRotation)
            {
                StopAllJetPackFx();
            }

            // On release, steering eases out to 0 over one second, so the turn carries some
            // inertia.
            if (Input.GetMouseButtonUp(0))
            {
                jetPackOn = false;
                DOTween.To(() => JetPackpower, x => JetPackpower = x, 0, 1).SetId("InertieJetpack").SetEase(Ease.OutCubic);
            }

            // Killing with complete jumps the inertia tween to its end value of 0, so a fresh
            // press never keeps the old drift.
            if (Input.GetMouseButtonDown(0)) DOTween.Kill("InertieJetpack", true);

            // The per-frame turn is JetPackpower times 3*(1 - speed/20), clamped to 1..5, so
            // slower ships turn harder. Speed 10 gives 1.5, speed 0 gives 3, and speed 20 or more
            // is clamped to 1.
            movementDirection = Quaternion.AngleAxis(JetPackpower * CheckBorder(3 * (1- movementSpeedActual/20), 1, 5), Vector3.forward) * movementDirection;
                transform.position += movementDirection * movementSpeedActual * Time.deltaTime;
                // Speed is rebuilt after moving, so each frame's step uses the previous frame's
                // speed.
                movementSpeedActual = PlayerSpeedConstante + BoostActual;
                // Gravity runs last: it bends the heading for the next frame and turns the sprite
                // to face it.
                Gravity();
        }
    }

    public void OnPause()
    {
    }

    /// <summary>
    /// Boosts add up. The running drain is killed and a new one takes the whole sum to 0 over
    /// TimeToDischarge; for example, 4 plus 3 gives 7 and then falls to 0. Passing 0 just restarts
    /// the drain from the current value.
    /// </summary>
    public void AddBoostAndLaunchTimer(float value)
    {
        BoostActual += value;
        DOTween.Kill("SlowingBoost");
        DOTween.To(() => BoostActual, x => BoostActual = x, 0, TimeToDischarge).SetId("SlowingBoost");
    }

    /// <summary>
    /// Fuel is floored at 0, and the thruster effects stop once it is empty. The slider tween is
    /// restarted on each call, so the latest value wins.
    /// </summary>
    public void ConsumeFuel(float value)
    {
        FuelReserve -= value;
        if (FuelReserve <= 0)
        {
            FuelReserve = 0;
            StopAllJetPackFx();
        }
        DOTween.Kill("FuelSlider");
        ApplicationManager.instance.JetPackSlider.DOFillAmount(FuelReserve, 0.25f).SetId("FuelSlider");
    }

    public void StopJetPack()
    {
        jetPackOn = false;
        JetPackpower = 0;
        // Killing "SlowingBoost" without completing it freezes BoostActual at its current value.
        DOTween.Kill("SlowingBoost");
        StopAllJetPackFx();
    }

    /// <summary>
    /// When a spin is ending, only the thruster Update would show for the pointer's current side
    /// and fuel state is kept, and the rest are stopped. For example, pointer on the right with
    /// fuel left keeps PowerFxLeft. Otherwise every thruster and both sounds stop.
    /// </summary>
    void StopAllJetPackFx()
    {
        if (HappyRotation)
        {
            HappyRotation = false;

            if (Input.mousePosition.x > Screen.width / 2f)
            {
                ActualSkin.PowerFxRight.Stop();
                ActualSkin.PowerFxRightLow.Stop();
                if (FuelReserve <= 0)
                {
                    ActualSkin.PowerFxLeft.Stop();
                    SoundManager.instance.CheckStopJetpackStrong();
                }
                else
                {
                    ActualSkin.PowerFxLeftLow.Stop();
                    SoundManager.instance.CheckStopJetpackLow();
                }
            }
            else
            {
                ActualSkin.PowerFxLeft.Stop();
                ActualSkin.PowerFxLeftLow.Stop();
                if (FuelReserve <= 0)
                {
                    SoundManager.instance.CheckStopJetpackStrong();
                    ActualSkin.PowerFxRight.Stop();
                }
                else
                {
                    SoundManager.instance.CheckStopJetpackLow();
                    ActualSkin.PowerFxRightLow.Stop();
                }
            }

        }
        else
        {
            ActualSkin.PowerFxLeft.Stop();
            ActualSkin.PowerFxRight.Stop();
            ActualSkin.PowerFxLeftLow.Stop();
            ActualSkin.PowerFxRightLow.Stop();
            SoundManager.instance.CheckStopJetpackLow();
            SoundManager.instance.CheckStopJetpackStrong();
        }
    }

    /// <summary>
    /// The spin passes false, which lights only the full-power pair.
    /// </summary>
    public void PlayAllJetPackFx (bool PlayAlsoLow)
    {
        ActualSkin.PowerFxLeft.Play();
        ActualSkin.PowerFxRight.Play();
        if (PlayAlsoLow)
        {
            ActualSkin.PowerFxLeftLow.Play();
            ActualSkin.PowerFxRightLow.Play();
        }
    }

    public void GainFuel(float value)
    {
        FuelReserve += value;
        // Fuel is capped at 1, the full-tank value.
        if (FuelReserve > 1) FuelReserve = 1;
        DOTween.Kill("FuelSlider");
        ApplicationManager.instance.JetPackSlider.DOFillAmount(FuelReserve, 0.25f).SetId("FuelSlider");
    }

    public void HappyRotationAnimation()
    {
        // Both spin tweens share this id, so killing with complete ends any running spin before a
        // new one starts instead of stacking them.
        DOTween.Kill("PlayerRotation", true);
        ActualSkin.transform.localRotation = Quaternion.identity;
        // Two full turns in one second; on completion, StopAllJetPackFx clears HappyRotation.
        ActualSkin.transform.DOLocalRotate(new Vector3(0, 360*2, 0), 1,RotateMode.FastBeyond360).SetId("PlayerRotation").OnComplete(StopAllJetPackFx);
        ActualSkin.transform.DOScale(new Vector3(1.5f, 1.5f, 1.5f), 0.5f).SetEase(Ease.InOutCubic).SetLoops(2,LoopType.Yoyo).SetId("PlayerRotation");
        PlayAllJetPackFx(false);
        HappyRotation = true;
    }

    /// <summary>
    /// Revives the ship heading straight up (+y) with a perfect boost; if it is orbiting, it is
    /// first repositioned and launched.
    /// </summary>
    public void SecondChance()
    {
        Vector3 NewForward = VectorFromPoints(transform.position, (transform.position + Vector3.up));
        if (orbiting)
        {
            // Places the ship 1.5 × Size from the point one unit above the planet's centre, along
            // the ship's offset from that point.
            SetPlayerOnPlanetSurface(Vector3.up + orbitingPlanet.transform.position);            
            LaunchFromPlanet();
            HappyRotationAnimation();
        }

        LookAt2D(NewForward);

        movementDirection = NewForward.normalized;
        AddBoostAndLaunchTimer(PerfectBoost);
        HappyRotationAnimation();
        SoundManager.instance.PlaySlingShotLaunch();
    }

    /// <summary>
    /// For each active planet not in its no-gravity time, adds a unit vector toward the planet
    /// scaled by Size * gravityMultiplier / distance^gravityDistancePower. At distance 2, power 2,
    /// Size 1 and multiplier 1, that adds 0.25. The heading is renormalized after each planet, so
    /// it stays unit length.
    /// </summary>
    void Gravity()
    {
            for (int i = 0; i < NearPlanets.Count; i++)
            {

                if (!NearPlanets[i].isActiveAndEnabled || NearPlanets[i].NoGravityTime > 0)
                {
                    continue;
                }

                float Distance = Vector3.Distance(transform.position, NearPlanets[i].transform.position);
                Vector3 Direction = VectorFromPoints(transform.position, NearPlanets[i].transform.position);

                movementDirection += (Vector3.Normalize(Direction) / Mathf.Pow(Distance, gravityDistancePower)) * NearPlanets[i].Size * gravityMultiplier;
                movementDirection = movementDirection.normalized;

            }

            LookAt2D(movementDirection);
    }

    /// <summary>
    /// Charge grows by speed * deltaTime, so with AngleToFullyCharge 100 and speed 10 it fills in
    /// 10 seconds. The atmosphere alpha shows the filled fraction.
    /// </summary>
    void RotationAcceleration()
    {
        if (AngleAccumulated < AngleToFullyCharge)
        {
            AngleAccumulated += (movementSpeedActual) * Time.deltaTime;
            if (!AtmosFx.isPlaying) AtmosFx.Play();
            AtmosMainModule.startColor = new Color(1, 1, 1, (AngleAccumulated / AngleToFullyCharge));
            // On reaching the target, the charge is clamped and the full-charge effect and sound
            // start.
            if (AngleAccumulated >= AngleToFullyCharge && !FullyChargedFx.isPlaying)
            {
                AngleAccumulated = AngleToFullyCharge;
                AtmosMainModule.startColor = new Color(1, 1, 1, 1);
                FullyChargedFx.Play();
                SoundManager.instance.PlaySlingShotReady();
            }
        }

        LastPlayerPosition = transform.position;
    }

    //Appelée a chaque atterrissage, permet de calculer le Malus ou le bonus de vitesse.
    void SpeedModifierLanding()
    {
        // Angle between the ship-to-centre vector and the heading: 0 means flying straight in, and
        // large values mean a grazing approach, which counts as perfect.
        float AngleToCheck = Vector3.Angle(VectorFromPoints(transform.position, orbitingPlanet.transform.position), movementDirection);

        if (AngleToCheck > ApplicationManager.instance.PerfectAngle)
        {
            ApplicationManager.instance.SetTextLandingQuality(ApplicationManager.instance.PerfectLandingText);
            ApplicationManager.instance.CreateFx(orbitingPlanet.transform.position, ApplicationManager.FxPool.PerfectLanding, orbitingPlanet.Size * Vector3.one);
            PerfectLanding = true;
            SoundManager.instance.PlaySlingShotCharging();
        }
        else
        {
            // A bad landing takes SpeedLossOnFailLanding off the boost, floored at 0. Boost 5 with
            // loss 3 gives 2, and boost 2 gives 0.
            BoostActual = CheckBorder(BoostActual - SpeedLossOnFailLanding, 0, float.PositiveInfinity);
            movementSpeedActual = PlayerSpeedConstante + BoostActual;
            ApplicationManager.instance.CreateFx(orbitingPlanet.transform.position, ApplicationManager.FxPool.BadLanding, orbitingPlanet.Size * Vector3.one);
            DesactivateSling();

           
        }
            
           // AngleDir is the sign of a 2D cross product and picks which way the ship circles.
           // Planet offset (1,0) with heading (0,1) gives -1, so rotationSens becomes 1.
           float result = AngleDir(VectorFromPoints(transform.position, orbitingPlanet.transform.position), movementDirection);
           if (result <= 0)
           {
               rotationSens = 1;
           }
           else if (result > 0)
           {
               rotationSens = -1;
           }
    }

    public void Init()
    {
        // RotationAcceleration tints the atmosphere through this cached module, so Init must run
        // first.
        AtmosMainModule = AtmosFx.main;
    }

    public void GameInitialisation()
    {
        // Completing the drain tween sets BoostActual to its end value of 0 at once.
        DOTween.Kill("SlowingBoost", true);
        FuelReserve = ApplicationManager.instance.InitialFuelValue;
        // Reset before SetPlayerOnPlanetSurface, which uses it for the starting facing;
        // orbitingPlanet must already be assigned.
        rotationSens = 1;
        nearPlanet.Clear();

        SetPlayerOnPlanetSurface(orbitingPlanet.transform.position);

        ActualSkin.StopAllFxs();

        movementSpeedActual = PlayerSpeedConstante;
    }


    // Déclenché au rentrée de la planète
    void LandingToPlanet()
    {
        LastPlayerPosition = transform.position;
        StopAllJetPackFx();
        AngleAccumulated = 0;

        // Runs before the position snap, so the landing angle is measured where contact happened.
        SpeedModifierLanding();

        Vector3 PlayerPosition = VectorFromPoints(orbitingPlanet.transform.position, transform.position);

        // Pushes the ship out to 1.5 × Size if it is inside that radius; it is never pulled
        // inward.
        if(PlayerPosition.magnitude < orbitingPlanet.Size*1.5)
        {
            transform.position = Vector3.Normalize(PlayerPosition) * orbitingPlanet.Size * 1.5f + orbitingPlanet.transform.position;
        }

        orbiting = true;

        // Restarts the quarter-second turn toward the tangent in PlayerRotationAroundPlanet.
        rotateTimer = 0;

        DOTween.Kill("PlayerTakeOff");
        DOTween.Kill("PlayerSizeReturn");
        DOTween.Kill("PlayerRotation", true);
        transform.DOScale(LandingDeformation, TimeDeformation/2).SetId("PlayerLanding").OnComplete(ReturnToOriginalSize).SetEase(Ease.OutQuad);
    }

    public void SetPlayerOnPlanetSurface(Vector3 target)
    {
        orbiting = true;

        Vector3 PlayerPosition = VectorFromPoints(target, transform.position);
        // Keeps the ship's direction from target and sets its distance to 1.5 × Size.
        transform.position = Vector3.Normalize(PlayerPosition) * orbitingPlanet.Size * 1.5f + target;

        // The offset here points from the centre to the ship, the opposite of
        // PlayerRotationAroundPlanet, so the extra -1 yields the same tangent there.
        LookAt2D(new Vector3(-(PlayerPosition.y), (PlayerPosition.x), 0).normalized * rotationSens * -1);
    }


    //Déclenché au décollage de planète
    public void LaunchFromPlanet()
    {
        // Without a planet there is nothing to leave, so the click is ignored.
        if (orbitingPlanet == null)
        {
            return;
        }

        if (PerfectLanding)
        {
            CheckIfSlingBoost();
            SoundManager.instance.StopSlingShotCharging();
        }
        else
        {
            AddBoostAndLaunchTimer(0);
        }
        // Switches off the departing planet's pull for a while so the launch is not undone.
        orbitingPlanet.NoGravityTime = TimeWithoutGravityAfterLaunchPlanet;

        Vector3 PlayerPosition = VectorFromPoints(orbitingPlanet.transform.position, transform.position);
        LookAt2D(new Vector3(-(PlayerPosition.y), (PlayerPosition.x), 0).normalized * rotationSens * -1);

        // Set after LookAt2D faces the tangent, so the ship leaves along its orbit direction.
        movementDirection = transform.up;

        orbiting = false;
        DesactivateSlingFx();
        PerfectLanding = false;
        if(orbitingPlanet.IsBeacon)
        {
            ApplicationManager.instance.BeaconOn = false;
        }
        // Cleared only after the beacon check, which still needs the planet.
        orbitingPlanet = null;

        DOTween.Kill("PlayerLanding");
        DOTween.Kill("PlayerSizeReturn");
        // Squash on take-off; on completion, ReturnToOriginalSizeLaunch eases the scale back to 1.
        transform.DOScale(TakeOffDeformation, TimeDeformation*0.35f).SetId("PlayerTakeOff").OnComplete(ReturnToOriginalSizeLaunch).SetEase(Ease.OutCirc);

        ApplicationManager.instance.TakeOffFx.transform.position = transform.position;
        ApplicationManager.instance.TakeOffFx.transform.rotation = transform.rotation;
        ApplicationManager.instance.TakeOffFx.Play();
    }

    void CheckIfSlingBoost()
    {
        // Too little stored charge cancels the sling; otherwise PerfectBoost is added, with a spin
        // and sound.
        if (AngleAccumulated < (AngleToFullyCharge * AnglePercentageNeededToBoost))
        {
            DesactivateSling();
            
        }
        else
        {
            AddBoostAndLaunchTimer(PerfectBoost);
            HappyRotationAnimation();
            SoundManager.instance.PlaySlingShotLaunch();
        }
    }



    /// <summary>
    /// Kills the drain and then restarts it through AddBoostAndLaunchTimer(0), so the current boost
    /// still falls to 0.
    /// </summary>
    public void DesactivateSling()
    {
        AngleAccumulated = 0;
        DOTween.Kill("SlowingBoost");
        DesactivateSlingFx();
        PerfectLanding = false;
        AddBoostAndLaunchTimer(0);
    }

    public void DesactivateSlingFx()
    {
        AtmosFx.Stop();
        FullyChargedFx.Stop();
    }

    void ReturnToOriginalSize()
    {
        // Chained after the landing squash: an elastic return to normal scale over ten times
        // TimeDeformation.
        transform.DOScale(Vector3.one, TimeDeformation * 10).SetId("PlayerSizeReturn").SetEase(Ease.OutElastic, 1.1f, 0);
    }

    void ReturnToOriginalSizeLaunch()
    {
        transform.DOScale(Vector3.one, TimeDeformation*10).SetId("PlayerSizeReturn").SetEase(Ease.InSine);
    }


    // La plus compliquée de toute, permet au joueur de changer sa direction angulairement pour se préparer au prochain décollage d'orbite.
    void PlayerRotationAroundPlanet()
    {
        if (orbitingPlanet == null)
        {
            return;
        }

        Vector3 PlayerPosition = VectorFromPoints(transform.position, orbitingPlanet.transform.position);

        // During the first quarter second after landing, the facing is slerped toward the tangent,
        // then snapped exactly.
        if (rotateTimer < 1)
        {
            rotateTimer += Time.deltaTime * 4;
            if(rotateTimer >= 1)
            {
                LookAt2D(new Vector3(-(PlayerPosition.y), (PlayerPosition.x), 0).normalized * rotationSens);
            }
            else
            {
                LookAt2D(Vector3.Slerp(transform.up, new Vector3(-(PlayerPosition.y), (PlayerPosition.x), 0).normalized * rotationSens, rotateTimer));
            }
        }
        
        // Moves the ship by an arc of speed * deltaTime, turned into degrees using the planet's
        // Size. RotateAround also turns the ship, so the facing stays tangent.
        transform.RotateAround(orbitingPlanet.transform.position, Vector3.back, AngleForCircumference(movementSpeedActual * Time.deltaTime) * rotationSens);
    }

    public void PlayerHitCollectible()
    {
        AddBoostAndLaunchTimer(CollectibleBoost);
        HappyRotationAnimation();
    }

    //Fonction de collision classique en 2D (Trigger)
    private void OnTriggerEnter2D(Collider2D other)
    {
        if (ApplicationManager.instance.GameOn)
        {
            // Planet, beacon and collectible contacts count only in flight; fuel, currency, meteor
            // and death zones count in any state.
            if (other.tag == "Planet" && !orbiting)
            {
                orbitingPlanet = other.GetComponent<PlanetManager>();
                LandingToPlanet();
            }

            if(other.tag == "Beacon" && !orbiting)
            {
                orbitingPlanet = other.GetComponent<PlanetManager>();
                // BeaconReached fires only the first time, while satelliteOrbited grows on every
                // beacon landing.
                if(!orbitingPlanet.PlayerReachBeacon)
                {
                    orbitingPlanet.BeaconReached();
                }
                LandingToPlanet();
                ApplicationManager.instance.CameraManagerScript.BeaconShake();
                ApplicationManager.instance.satelliteOrbited++;
            }

            if (other.tag == "Collectible" && !orbiting)
            {
                other.GetComponent<CollectibleManager>().CollectibleAtractedToPlayer();
            }

            if (other.tag == "Fuel")
            {
                GainFuel(FuelGain);
                GameMenu.instance.CollectibleTrigger(other.transform.position, 0);
                other.GetComponent<FuelManager>().Destroy();
            }

            if(other.tag == "Currency")
            {
                ApplicationManager.instance.CurrencyUp(1);
                GameMenu.instance.CollectibleTrigger(other.transform.position, 1);
                ApplicationManager.instance.ScoreUp(10);
                ApplicationManager.instance.CurrencyCollected++;
                ApplicationManager.instance.totalCurrencyCollected++;
                other.GetComponent<CurrencyManager>().Destroy();
            }

            if (other.tag == "Meteor")
            {
                other.GetComponent<MeteorManager>().Destroy();
            }

            if (other.tag == "DeathZone")
            {
                ApplicationManager.instance.GameOver();
                ActualSkin.PlayerDeathFxs.Play();
                SoundManager.instance.PlayGameover();
            }
        }
    }

    public void LookAt2D(Vector3 forward)
    {
        // Only the z and w parts of the look rotation are kept, so the ship turns about the z axis
        // only.
        Quaternion rot = Quaternion.LookRotation(forward, transform.TransformDirection(Vector3.back));
        transform.rotation = new Quaternion(0, 0, rot.z, rot.w);
    }


    /// <summary>
    /// Clamps value to min..max; (7, 1, 5) gives 5.
    /// </summary>
    float CheckBorder(float value, float min, float max)
    {
        if (value < min)
        {
            return min;
        }
        else if (value > max)
        {
            return max;
        }

        return value;
    }

    private float AngleDir(Vector2 A, Vector2 B)
    {
        // Equals A.y*B.x - A.x*B.y, the negated z component of the 3D cross product.
        return -A.x * B.y + A.y * B.x;
    }

    float AngleForCircumference(float Distance)
    {

        // Turns an arc length into degrees on a circle of radius Size. With Size 1, a distance of
        // π gives 180°.
        return 360 * (Distance / (2 * orbitingPlanet.Size * Mathf.PI));

    }

    public Vector3 VectorFromPoints(Vector3 origin, Vector3 end)
    {
        // Returns end minus origin, so the argument order sets the direction.
        return end - origin;
    }
    
    private void OnDrawGizmosSelected()
    {
        Gizmos.color = Color.blue;
        // Draws the heading as a one-unit line in the editor, since Gravity keeps it normalized.
        Gizmos.DrawLine(transform.position, transform.position + movementDirection);
    }

    public void CreateNewSkin(int ID)
    {
        if(ActualSkin != null)
        {
            Destroy(ActualSkin.gameObject);
        }
        // The shop ID is mapped through GetPlaceInList to an index in AllSkins. The new skin
        // becomes a child of the player.
        GameObject skin = GameObject.Instantiate(ApplicationManager.instance.ShopManagerScript.AllSkins[ApplicationManager.instance.ShopManagerScript.GetPlaceInList(ID)].objectPrefab, transform);
        actualSkin = skin.GetComponent<SkinManager>();
        ActualSkin.InSpaceFx.Play();
        actualSkin.SkinID = ID;
        ApplicationManager.instance.ShopManagerScript.ActualSkinSelected = ID;
    }
}
