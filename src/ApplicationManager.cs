/*
 * Acts as the single persistent coordinator of a round-based game. Awake claims the static
 * instance, and after a half-second delay Init creates the player and death zone and lays out the
 * starting scene. While unpaused, Update keeps timers and, about every 0.3 s when the player is
 * not orbiting, probes ahead of the player and has the planet generator top up planets,
 * collectibles and meteors. Rounds flow through LaunchGame, GameOver (which raises OnGameOver) and
 * LaunchGameAfterGameOver, with ResetGame clearing pools and per-round counters. Pause and the
 * focus callbacks share pauseOn and Time.timeScale.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Analytics;
using UnityEngine.Events;
using EZObjectPools;
using DG.Tweening;
using com.appsflyer;


public class ApplicationManager : MonoBehaviour
{
    //Singleton
    public static ApplicationManager instance = null;
    /// <summary>
    /// Seconds since the last look-ahead probe. Update adds frame time only while unpaused, and
    /// CheckInFrontOfPlayer resets it to zero, which throttles how often the probe runs.
    /// </summary>
    public float TimerSafe;

    [Header("Speed")]
    [SerializeField]
    protected float initialPlayerSpeed;

    //Landing
    [SerializeField]
    [Header("Landing")]
    protected float perfectAngle = 75f;
    [SerializeField]
    protected string perfectLandingText;

    [Header("Scripts")]
    //UI
    [SerializeField]
    protected UiManager uiManagerScript;

    //Shop 
    protected ShopManager shopManagerScript;

    //Player
    protected PlayerManager playerScript;

    //Soleil
    protected DeathZoneManager deathZoneScript;

    //Post Process
    protected UnityEngine.PostProcessing.PostProcessingBehaviour postprocessScript;

    //Planet 
    protected PlanetGeneration planetGeneratorScript;

    //Beacon 
    public BeaconsHandler BeaconsManagerScript;

	//Camera
	public CameraManager CameraManagerScript;

    //Sky
    public SkyManager SkyManagerScript;

    //In app purchasing 
    [SerializeField]
    protected InAppPurchasingManager inAppPurchasingScript;

    //OnGameOver event
    public event GameOverEvent OnGameOver;
    /// <summary>
    /// Subscribers are called with no arguments from GameOver, after the round is flagged as over
    /// and the sling and jetpack are stopped.
    /// </summary>
    public delegate void GameOverEvent();

    //OnInitializedIAP event
    public event InAppPurchasingEvent OnInitializedIAP;
    /// <summary>
    /// Raised only through CallOnInitializedIAP, so purchasing code can notify listeners through
    /// this object.
    /// </summary>
    public delegate void InAppPurchasingEvent();

    [Header("Prefabs")]
    [SerializeField]
    protected GameObject PlayerPrefab;

    [SerializeField]
    protected GameObject DeathZonePrefab;

    //Explosion Object and pool
    [SerializeField]
    protected GameObject CollectibleExplosionPrefab;
    /// <summary>
    /// Each effect pool is created in Start with five objects, and CreateFx chooses among them by
    /// FxPool value.
    /// </summary>
    protected EZObjectPool CollectibleExplosionPool;

    //Fuel Fx Object and pool
    [SerializeField]
    protected GameObject FuelFxPrefab;
    protected EZObjectPool FuelFxPool;
    
    //currency Fx Object and pool
    [SerializeField]
    protected GameObject CurrencyFxPrefab;
    protected EZObjectPool CurrencyFxPool;

    //beacon explosion Fx Object and pool
    [SerializeField]
    protected GameObject BeaconExplosionFxPrefab;
    protected EZObjectPool BeaconExplosionFxPool;

    //PerfectLanding Fx Object and pool
    [SerializeField]
    protected GameObject PerfectLandingFxPrefab;
    protected EZObjectPool PerfectLandingFxPool;

    //BadLanding Fx Object and pool
    [SerializeField]
    protected GameObject BadLandingFxPrefab;
    protected EZObjectPool BadLandingFxPool;

    //Status Game Over - Pause - BeaconOn - InitialisationOn 
    protected bool gameOn = false;
    /// <summary>
    /// gameOn is true between LaunchGame (or SecondChance) and GameOver. gameIsOver is set by
    /// GameOver and cleared by SecondChance and LaunchGameAfterGameOver, so both are false before
    /// the first launch.
    /// </summary>
    protected bool gameIsOver = false;
    /// <summary>
    /// Written only by Pause. While true, Update stops timers and the look-ahead, and only watches
    /// for a key press to resume outside a round.
    /// </summary>
    protected bool pauseOn;
    public bool BeaconOn = false;
    /// <summary>
    /// True from DecalatedInit until the end of Init. The focus and pause callbacks return early
    /// while it is set, so they don't pause or save before the player exists.
    /// </summary>
    public bool InitialisationOn = false;

    [SerializeField]
    [Header("Layer Masks")]
    protected LayerMask gameElementsLayer;

	[SerializeField]
	[Header("Fxs")]
	protected ParticleSystem takeOffFx;

    //Collectible/Currency
    [Header("Collectible/Currency")]
    protected int softCurrency; 
    [SerializeField]
    protected float speedBoostCollectible;

    //score management
    [Header("Score")]
    protected float scoreActual;
    [SerializeField]
    protected float scoreModifier;
    /// <summary>
    /// Starting score for each round; ResetGame copies it into scoreActual.
    /// </summary>
    [SerializeField]
    protected float scoreMin;
    /// <summary>
    /// Best values come from saved data and are raised only by CheckBests.
    /// </summary>
    protected float scoreBest;
    protected int currencyBest;


    [SerializeField]
	[Header("Texts")]
	protected Text scoreTextGM;
    [SerializeField]
    protected Text scoreTextEM;
    [SerializeField]
    protected Text BestScoreTextMM;
    [SerializeField]
    protected Text BestScoreTextEM;
    [SerializeField]
    protected Text comboText;
    [SerializeField]
    protected Text currencyTextMM;
    [SerializeField]
    protected Text currencyTextEM;
    [SerializeField]
    protected Text currencyTextGM;
    [SerializeField]
    protected Text currencyTextSSM;
    [SerializeField]
    protected Text LandingText;

    //Jetpack Fuel
    public Image JetPackSlider;

    [Header("No category yet")]
    public float ScoreBaseValue;
    public float ScoreDistanceIncrement;
    /// <summary>
    /// Written to JetPackSlider.fillAmount in GameInitialisation, so it is read as the fill
    /// fraction of that Image.
    /// </summary>
    public float InitialFuelValue;
    [SerializeField]
	protected float gravityDistanceAcquisition;
    /// <summary>
    /// Distance ahead, along the player's movement direction, at which CheckInFrontOfPlayer centres
    /// its probe circle.
    /// </summary>
    [SerializeField]
    protected float playerRangeDetectionPlanetAhead;

    [SerializeField]
    protected int BaseSkinPrice;

    [SerializeField]
    public GameObject MainCamera;

    /*
	Internet connection value 
	*/
    bool isConnected;

    /*
     UiBannerSwitcher value
     */
    public bool bannerShowed = false;

    /*
    * For IAP
    */
    public bool NoAdsValue = false;
    /// <summary>
    /// When true, LaunchGame reports a tutorial start and sets the UI manager's doTuto flag.
    /// </summary>
    public bool firstTutorialEver = false;

    //Analytics feedback variables
    public int starCollected = 0;
    /// <summary>
    /// starCollected, satelliteOrbited, roundDuration and CurrencyCollected are cleared by
    /// ResetGame each round. The two since-last-high-score totals are cleared only in CheckBests,
    /// when a new best score is reached.
    /// </summary>
    public int satelliteOrbited = 0;
    public float roundDuration = 0;
    public int CurrencyCollected = 0;
    public int totalGameCountSinceLastHightScore = 0;
    public float totalGameTimeSinceLastHightScore = 0;
    public int totalCurrencyCollected = 0;
    public int totalSkinSelected = 0;

    #region PROPERTIES

    /// <summary>
    /// Read-only views of inspector and runtime fields. Only SoftCurrency, ScoreBest and
    /// CurrencyBest have setters, and the PlayerPrefs import in BackupManager writes through them.
    /// </summary>
    public float InitialPlayerSpeed
    {
        get { return initialPlayerSpeed; }
    }
    public float PerfectAngle
    {
        get { return perfectAngle; }
    }
    public string PerfectLandingText
    {
        get { return perfectLandingText; }
    }
    public UiManager UiManagerScript
    {
        get { return uiManagerScript; }
    }
    public ShopManager ShopManagerScript
    {
        get { return shopManagerScript; }
    }
    public PlayerManager PlayerScript
    {
        get { return playerScript; }
    }
    public DeathZoneManager DeathZoneScript
    {
        get { return deathZoneScript; }
    }
    public UnityEngine.PostProcessing.PostProcessingBehaviour PostprocessScript
    {
        get { return postprocessScript; }
    }
    public PlanetGeneration PlanetGeneratorScript
    {
        get { return planetGeneratorScript; }
    }
    public InAppPurchasingManager InAppPurchasingScript
    {
        get { return inAppPurchasingScript; }
    }
    public bool GameOn
    {
        get { return gameOn; }
    }
    public bool GameIsOver
    {
        get { return gameIsOver; }
    }
    public bool PauseOn
    {
        get { return pauseOn; }
    }
    public LayerMask GameElementsLayer
    {
        get { return gameElementsLayer; }
    }
    public ParticleSystem TakeOffFx
    {
        get { return takeOffFx; }
    }
    public int SoftCurrency
    {
        get { return softCurrency; }
        set { softCurrency = value; }
    }
    public float SpeedBoostCollectible
    {
        get { return speedBoostCollectible; }
    }
    public float ScoreActual
    {
        get { return scoreActual; }
    }
    public float ScoreModifier
    {
        get { return scoreModifier; }
    }
    public float ScoreBest
    {
        get { return scoreBest; }
        set { scoreBest = value; }
    }
    public int CurrencyBest
    {
        get { return currencyBest; }
        set { currencyBest = value; }
    }
    public float GravityDistanceAcquisition 
    {
        get { return gravityDistanceAcquisition; }
    }
	#endregion
	#region AWAKE START UPDATE etc

    /// <summary>
    /// Records the initial reachability so CheckInternetConnection can detect later changes, and
    /// caps the frame rate at 30. It then makes this object the singleton; any other copy destroys
    /// its own GameObject.
    /// </summary>
    void Awake ()
    {
        isConnected = (Application.internetReachability == NetworkReachability.NotReachable) ? false : true;

		Application.targetFrameRate = 30;

        if (instance == null){
            instance = this; 
        }else if (instance != this){
			Destroy(gameObject);  
        }
        // Keeps the manager and its children, including the planet generator and shop found in
        // DecalatedInit, alive across scene loads.
        DontDestroyOnLoad(gameObject);

        StartCoroutine(DecalatedInit());
    }

    //Attente fond de jeu avant chargement du gameplay; 
    IEnumerator DecalatedInit()
    {
        // Set before anything else so the focus and pause callbacks are ignored until Init
        // finishes.
        InitialisationOn = true;

        planetGeneratorScript = GetComponentInChildren<PlanetGeneration>();
        shopManagerScript = GetComponentInChildren<ShopManager>();

        // The half-second wait lets the background show before gameplay objects are built, and
        // Init runs only after it.
        yield return new WaitForSeconds(0.5f);
        Init();
    }

    /// <summary>
    /// While unpaused, advances timers, watches connectivity and, during a round, triggers the
    /// look-ahead probe. While paused outside a round, any key press resumes through Pause(1).
    /// </summary>
    void Update ()
    {
        if (!PauseOn)
        {
            TimerSafe += Time.deltaTime;
            CheckInternetConnection();

            if (GameOn)
            {
                 roundDuration += Time.deltaTime;
                totalGameTimeSinceLastHightScore += Time.deltaTime;

                // Skipped while orbiting and throttled by TimerSafe, which CheckInFrontOfPlayer
                // resets. At the 30 fps cap, roughly ten frames pass between probes.
                if (!playerScript.Orbiting && TimerSafe > 0.3f){
                    CheckInFrontOfPlayer();
                }
            }
        }
        else if (Input.anyKey && !GameOn)
        {
			Pause(1);
            // After resuming, the UI manager's rewarded-video timer check runs if a rewarded video
            // had been started.
            if (uiManagerScript.RewardedVideoStarted)
            {
                uiManagerScript.LastRewardedVideoTimerCheck();
            }


        }
    }
    /// <summary>
    /// Builds one pool per effect prefab, five objects each. CreateFx depends on these pools, so no
    /// effect can be requested before Start.
    /// </summary>
    void Start()
    {
        CollectibleExplosionPool = EZObjectPool.CreateObjectPool(CollectibleExplosionPrefab, "CollectibleExplosionFx", 5, true, true, false);
        FuelFxPool = EZObjectPool.CreateObjectPool(FuelFxPrefab, "FuelFx", 5, true, true, false);
        CurrencyFxPool = EZObjectPool.CreateObjectPool(CurrencyFxPrefab, "CurrencyFx", 5, true, true, false);
        BeaconExplosionFxPool = EZObjectPool.CreateObjectPool(BeaconExplosionFxPrefab, "BeaconExplosionFx", 5, true, true, false);
        PerfectLandingFxPool = EZObjectPool.CreateObjectPool(PerfectLandingFxPrefab, "PerfectLandingFx", 5, true, true, false);   
        BadLandingFxPool = EZObjectPool.CreateObjectPool(BadLandingFxPrefab, "BadLandingFx", 5, true, true, false);   

    }

    //pause the game when the app is not focused
	void OnApplicationPause(bool _pause)
	{
        // Ignored during start-up so the delayed Init isn't interrupted.
        if (InitialisationOn)
        {
            return;
        }
        // Going to the background mid-round pauses the game. Outside a round, progress is saved
        // instead.
        if (_pause == true)
        {
            if (gameOn)
            {
                Pause(0);
            }
            else
            {
                BackupManager.Save();
            }
        }
        else
        {
            // On return outside a round, ads are reloaded unless the no-ads purchase is owned, and
            // the game is unpaused. A paused round stays paused until the player resumes it.
            if (!gameOn)
            {
                if (!NoAdsValue)
                {
                    XMediateManager.Instance.LoadBannerAd();
                    XMediateManager.Instance.LoadFullScreenAd();
                }
                Pause(1);
            }
        }
    }
    //pause the game when the app is not focused
    void OnApplicationFocus(bool _hasFocus)
    {
        if (InitialisationOn)
        {
            return;
        }
        // Same handling as OnApplicationPause, keyed on focus loss and regain.
        if (_hasFocus == false)
        {
            if (gameOn)
            {
                Pause(0);
            }
            else
            {
                BackupManager.Save();
            }
        }
        else
        {
            if (!gameOn)
            {
                if (!NoAdsValue)
                {
                    XMediateManager.Instance.LoadBannerAd();
                    XMediateManager.Instance.LoadFullScreenAd();
                }
                Pause(1);
            }
        }
    }


    //Generate Elements if needed
    void CheckInFrontOfPlayer()
    {
        // Background elements are refreshed around the player's current position before the probe
        // ahead.
        planetGeneratorScript.CheckBackgroundElementGeneration(playerScript.transform.position);

        // Resetting the timer here is what spaces out Update's calls.
        TimerSafe = 0;
        // Probe centre example: player at (0,5,0), direction (0,1,0) and range 20 give (0,25,0).
        Vector3 pos = playerScript.transform.position + playerScript.MovementDirection * playerRangeDetectionPlanetAhead;

        // Nothing is generated when the probe point is at or below the death zone's height.
        if(pos.y > DeathZoneScript.transform.position.y)
        {
            // Counts only colliders on gameElementsLayer within the GenerationZone radius, grouped
            // by tag; other tags are ignored.
            Collider2D[] cols = Physics2D.OverlapCircleAll(pos, planetGeneratorScript.GenerationZone , gameElementsLayer);

            int planetNumber = 0;
            int collectibleNumber = 0;
            int meteorNumber = 0;

            foreach (Collider2D coll in cols)
            {
                if(coll.tag == "Planet")
                {
                    planetNumber++;
                }
                if (coll.tag == "Collectible")
                {
                    collectibleNumber++;
                }
                if (coll.tag == "Meteor")
                {
                    meteorNumber++;
                }

            }
            // Each kind is topped up on its own when its count falls below its threshold, using
            // the same radius and centre.
            if(planetNumber < planetGeneratorScript.PlanetNumberBeforeGeneration)
            {
                planetGeneratorScript.GeneratePlanetsAtPosition(planetGeneratorScript.GenerationZone, planetGeneratorScript.NumberOfPLanetPerGeneration, pos );
            }
            if(collectibleNumber < planetGeneratorScript.CollectibleNumberBeforeGeneration)
            {
                planetGeneratorScript.GenerateCollectibleAtPosition(planetGeneratorScript.GenerationZone, PlanetGeneratorScript.NumberOfCollectiblePerGeneration, pos );
            }
            if (meteorNumber < planetGeneratorScript.MeteorNumberBeforeGeneration)
            {
                planetGeneratorScript.GenerateMeteorAtPosition(planetGeneratorScript.GenerationZone, PlanetGeneratorScript.NumberOfMeteorPerGeneration, pos);
            }
        }
    }

	/*
	Check Internet Connection.
	*/
	void CheckInternetConnection(){
		// Acts only when reachability changes. Losing the connection destroys the banner, rewarded
		// and full-screen ad views; regaining it requests them again, and both steps are skipped
		// when no-ads is owned. isConnected is updated in both branches, so each transition fires
		// once.
		if (isConnected && Application.internetReachability == NetworkReachability.NotReachable)
        {
            isConnected = (Application.internetReachability == NetworkReachability.NotReachable) ? false : true;
			if (!NoAdsValue)
			{
				XMediateManager.Instance.banner.Destroy();
				XMediateManager.Instance.rwdVideoView.Destroy();
				XMediateManager.Instance.fullscreenView.Destroy();
			}
		}else if(!isConnected && Application.internetReachability != NetworkReachability.NotReachable)
		{
            isConnected = (Application.internetReachability == NetworkReachability.NotReachable) ? false : true;
			if (!NoAdsValue)
			{
				XMediateManager.Instance.RequestBanner();
				XMediateManager.Instance.RequestRewardedVideo();
				XMediateManager.Instance.RequestFullScreen();
			}
		}
	}

    /// <summary>
    /// Selects which effect pool CreateFx draws from.
    /// </summary>
    public enum FxPool {Beacon, Collectible, PerfectLanding, BadLanding, Fuel, Currency }

    /// <summary>
    /// Takes the next object from the chosen pool, placed at position with no rotation, and sets
    /// its local scale to size. usedPool starts as the collectible pool, so any value not matched
    /// by a case falls back to it.
    /// </summary>
    public void CreateFx(Vector3 position, FxPool FxPool, Vector3 size)
    {
        GameObject fx;
        EZObjectPool usedPool = CollectibleExplosionPool;

        switch (FxPool) {
            case FxPool.PerfectLanding:
                usedPool = PerfectLandingFxPool;
                break;
            case FxPool.BadLanding:
                usedPool = BadLandingFxPool;
                break;
            case FxPool.Collectible:
                usedPool = CollectibleExplosionPool;
                break;
            case FxPool.Fuel:
                usedPool = FuelFxPool;
                break;
            case FxPool.Beacon:
                usedPool = BeaconExplosionFxPool;
                break;
            case FxPool.Currency:
                usedPool = CurrencyFxPool;
                break;
        }

        usedPool.TryGetNextObject(position, Quaternion.identity, out fx);
        fx.transform.localScale = new Vector3(size.x, size.y, size.z);
    }

	#endregion

	/// <summary>
	/// 0 forces pause, 1 forces resume, and any other value (the default is 2) toggles. Sound, the
	/// player's pause handling, the pause button sprite, the pause text and Time.timeScale all
	/// follow the resulting pauseOn. For example, Pause() while paused resumes at timeScale 1.
	/// </summary>
	public void Pause(int _pauseStatus = 2)
	{
        if(_pauseStatus == 0)
        {
            pauseOn = true;
        }else if(_pauseStatus == 1)
        {
            pauseOn = false;
        }
        else
        {
            pauseOn = (pauseOn) ? false : true;
        }

        PauseSound(pauseOn);

        playerScript.OnPause();

        if (pauseOn)
        {
            uiManagerScript.GM_ImagePauseButton.sprite = uiManagerScript.GM_SetPlaySprite;
            uiManagerScript.GM_PauseText.gameObject.SetActive(true);
            // Freezes scaled time, so WaitForSeconds coroutines and deltaTime-driven timers stop
            // until resume.
            Time.timeScale = 0f;
        }
        else
        {
            Time.timeScale = 1f;
            uiManagerScript.GM_ImagePauseButton.sprite = uiManagerScript.GM_SetPauseSprite;
            uiManagerScript.GM_PauseText.gameObject.SetActive(false);
        }
	}

    /// <summary>
    /// Pausing mutes every sound. Resuming doesn't restore a stored volume; it hands sound back to
    /// the UI manager's sound toggle handling.
    /// </summary>
    public void PauseSound(bool pauseisOn)
    {
        if (pauseisOn)
        {
            SoundManager.instance.SetVolumeAllSound(0);
        }
        else
        {
            uiManagerScript.ToggleSoundFxChange();
        }
    }

    /// <summary>
    /// Resumes the current round without touching score or counters. The flags go back to playing,
    /// and the player and death zone run their own second-chance handling.
    /// </summary>
    public void SecondChance()
    {
        gameIsOver = false;
        gameOn = true ;
        playerScript.SecondChance();
        deathZoneScript.SecondChance();
    }

    #region SCORE/CURRENCY MANAGEMENT

    /// <summary>
    /// Adds to the running score and refreshes both score labels. Scores may be fractional, but the
    /// labels round them with F0, so 12.6 shows as 13.
    /// </summary>
    public void ScoreUp(float value)
    {
        scoreActual += value;
        SetScoreText();

    }

    void SetScoreText()
    {
        scoreTextEM.text = scoreActual.ToString("F0");
        scoreTextGM.text = scoreActual.ToString("F0");
    }

    /// <summary>
    /// Adds to soft currency and refreshes the four currency labels. CurrencyCollected and
    /// totalCurrencyCollected are not changed here.
    /// </summary>
    public void CurrencyUp(int value)
    {
        softCurrency += value;
        SetCurrencyText();
    }

    public void SetBestScoreText()
    {
        BestScoreTextEM.text = scoreBest.ToString("F0");
        BestScoreTextMM.text = scoreBest.ToString("F0");
    }

    public void SetCurrencyText()
    {
        currencyTextEM.text = softCurrency.ToString();
        currencyTextMM.text = softCurrency.ToString();
        currencyTextGM.text = softCurrency.ToString();
        currencyTextSSM.text = softCurrency.ToString();
    }
    #endregion

    #region OUT OF SPACE FUNCTION 

    /// <summary>
    /// Shows the given text and hides it again after one second through a coroutine. The wait uses
    /// scaled time, so a pause delays the hide.
    /// </summary>
    public void SetTextLandingQuality(string Qualifier)
    {
        
        LandingText.gameObject.SetActive(true);
        LandingText.text = Qualifier;
        StartCoroutine(WaitBeforeDeactivate(LandingText.gameObject, 1));
    }

    IEnumerator WaitBeforeDeactivate(GameObject Object, float time)
    {
        yield return new WaitForSeconds(time);
        Object.SetActive(false);
    }

    #endregion

    #region GAME INIT/Start/Replay

    //launch init management 
    void Init(){
        // The player and death zone are instantiated only on the first call, and the player gets
        // the skin selected in the shop.
        if (playerScript == null)
        {
            playerScript = Instantiate(PlayerPrefab).GetComponent<PlayerManager>();
            playerScript.CreateNewSkin(ShopManagerScript.SkinSelected);

        }
        if (deathZoneScript == null)
        {
            deathZoneScript = Instantiate(DeathZonePrefab).GetComponent<DeathZoneManager>();
        }

        // The generator, player and death zone must be initialised before GameInitialisation
        // positions and uses them.
        planetGeneratorScript.Init();

        playerScript.Init();

        deathZoneScript.Init();

        GameInitialisation();

        SetBestScoreText();
        SetCurrencyText();

        // Clearing this flag re-enables the focus and pause callbacks.
        InitialisationOn = false;
        SoundManager.instance.PlayAmbience();
    }

    //reset all the value and position 
    void GameInitialisation()
    {
        // ResetGame empties the pools before the new layout is generated.
        ResetGame();

        JetPackSlider.fillAmount = InitialFuelValue;
        // Stops any running fuel slider tween so it can't keep changing the fill just set.
        DOTween.Kill("FuelSlider");

        // The player starts one unit above the origin, where GenerateAPlanet places the first
        // planet. The death zone is then offset vertically from the player by
        // StartingDistanceFromDeath.
        playerScript.transform.position = Vector3.up;
        playerScript.DesactivateSling();

        deathZoneScript.transform.position = playerScript.transform.position + new Vector3(0, deathZoneScript.StartingDistanceFromDeath, 0);
        playerScript.OrbitingPlanet = planetGeneratorScript.GenerateAPlanet(Vector3.zero);

        // Seeds the area above the start with radius 20 and 50 planets, centred ten units above
        // the player at (0,11,0).
        planetGeneratorScript.GeneratePlanetsAtPosition(20, 50, playerScript.transform.position + Vector3.up * 10);

        planetGeneratorScript.CheckBackgroundElementGeneration(Vector2.zero);

		
        playerScript.GameInitialisation();
        BeaconsManagerScript.CreateBeacon();
		CameraManagerScript.GameInitialisation();
        SkyManagerScript.Target = playerScript.transform;
        SkyManagerScript.Init();
        deathZoneScript.GameInitialisation();

        // Resets the UI manager's speed, skip and ad timing values for the new round.
        uiManagerScript.speedTimer = 1;
        uiManagerScript.notSkipped = false;
        uiManagerScript.TimeFromStartGame = 0;
        uiManagerScript.TimeFromLastShownAd = 0;
    }

    //replay function
    public void LaunchGameAfterGameOver()
    {
        // GameInitialisation also calls ResetGame. gameOn stays false until LaunchGame runs.
        ResetGame();
        GameInitialisation();
        gameIsOver = false;
    }

    //reset all var
    void ResetGame()
    {
        // Clears per-round counters, stops the slowing boost tween and restores scoreMin. It
        // returns every spawned planet, collectible, fuel, currency and meteor to its pool,
        // removes beacons and sets the beacon level back to 1. Soft currency is kept, so the
        // labels show the running total.
        starCollected = 0;
        satelliteOrbited = 0;
        DOTween.Kill("SlowingBoost");
        scoreActual = scoreMin;
        CurrencyCollected = 0;
        roundDuration = 0;

        SetScoreText();
        SetCurrencyText();

        planetGeneratorScript.ReturnAllPlanetToPool();
        planetGeneratorScript.ReturnAllCollectibleToPool();
        planetGeneratorScript.ReturnAllFuelToPool();
        planetGeneratorScript.ReturnAllCurrencyToPool();
        planetGeneratorScript.ReturnAllMeteorToPool();

        BeaconsManagerScript.destroyAllBeacons();
        BeaconsManagerScript.ActualLevel = 1;
    }

    //launch the game
    public void LaunchGame( bool _tuto = false)
    {
        // Set before launching so Update starts timing the round at once.
        gameOn = true;
        if (firstTutorialEver)
        {
            AppsFlyerManager.TutoInit();
            uiManagerScript.doTuto = true;
        }
        
        //check for Tutorial
        if (_tuto)
        {
            // In tutorial mode the death zone is repelled instead of the player being launched
            // from its planet.
            deathZoneScript.DeathZoneRepelled();
        }
        else 
        {
            playerScript.LaunchFromPlanet();
        }
    }

    //end of the game
    public void GameOver()
    {
        // Flags are set and the sling and jetpack stopped before OnGameOver listeners run, so
        // listeners see a finished round.
        gameOn = false;
        uiManagerScript.SetTutoUI();

        gameIsOver = true;
        playerScript.DesactivateSling();
		playerScript.StopJetPack();
		OnGameOver();
    }
    #endregion

    //CHeck highscore and highest crystal count
    public void CheckBests(){
        
        // Only a strictly higher score replaces the best. It then updates the labels, reports the
        // round with the current skin's name and stats, and resets the since-last-high-score
        // totals; an equal score changes nothing.
        if(scoreBest < scoreActual)
        {
        scoreBest = scoreActual;
            
            SetBestScoreText();
            FireBaseManager.newHighScore(ShopManagerScript.AllSkins[ShopManagerScript.GetPlaceInList(ShopManagerScript.ActualSkinSelected)].name, ShopManagerScript.SkinSelected, (int)scoreActual, roundDuration, uiManagerScript.NumberOfGames, totalGameTimeSinceLastHightScore, totalGameCountSinceLastHightScore, starCollected, satelliteOrbited);
            totalGameCountSinceLastHightScore = 0;
            totalGameTimeSinceLastHightScore = 0;
		}
        
        // Tracks the highest soft currency balance held, not the amount collected in a single
        // round.
        if(currencyBest < softCurrency){
		
           currencyBest = softCurrency;
            FireBaseManager.NewCollectible(totalCurrencyCollected);
        }
    }

    /// <summary>
    /// Lets other components raise OnInitializedIAP, since C# only allows an event to be invoked
    /// inside its declaring class.
    /// </summary>
    public void CallOnInitializedIAP()
    {
        OnInitializedIAP();
    }
}
