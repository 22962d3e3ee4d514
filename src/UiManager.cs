/*
 * Drives every menu screen from one component: the main menu, the in-game HUD, the revive offer,
 * the end screen, the skin shop, notifications, the terms popup and the tutorial prompts. Buttons
 * are wired once in Start. Most handlers switch panel GameObjects on or off and call into the
 * ApplicationManager singleton, reading and changing its shop, purchase, player and score members.
 * A game runs from MM_Play to the OnGameOver event and into EndGame, which grants a free revive,
 * offers a rewarded video through the save-me menu, or lets the death zone creep in before
 * GameOver shows the end menu. Rewarded videos share a set of flags that decide what GrantReward
 * pays, and Update polls taps, timers and the daily-reward cooldown every frame.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using DG.Tweening;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>
/// Start reads ApplicationManager.instance, the ad mediation singleton and the shop data straight
/// away, so those must exist before this component starts.
/// </summary>
public class UiManager : MonoBehaviour
{
	[Header("Main Menu")]
	public GameObject MainMenu;

	public Button MM_PlayButton;

	public Button MM_OpenSettingsButton;

	public Button MM_OpenCreditButton;

	public Button MM_CloseSettingsButton;

	public Button MM_CloseCreditButton;

	public Button MM_SkinSelectMenuButton;

	public Button MM_RewardDailyButton;

	/// <summary>
	/// Moved up or down as a block by RepositionUI when the no-ads state changes.
	/// </summary>
	[SerializeField]
	private GameObject MM_ButtonsHolder;

	public Button MM_GPGLeaderboardButton;

	public GameObject SettingMenu;

	public GameObject CreditMenu;

	public Button MM_RestorePurchase;

	public Button MM_NoAd;

	[SerializeField]
	private Text MM_NoAdPrice;

	public Button MM_DisableAds;

	public Button MM_EnableAds;

	public Button MM_CurrencyHack;

	public Button MM_Authorization;

	[Header("Game Menu")]
	public GameObject GameMenu;

	public Button GM_PauseButton;

	public Image GM_ImagePauseButton;

	public Text GM_PauseText;

	public Sprite GM_SetPauseSprite;

	public Sprite GM_SetPlaySprite;

	public Toggle GM_FXToggle;

	public Toggle GM_TutorialToggle;

	public Text GM_NoobSaveText;

	[Header("Save Me")]
	public GameObject SaveMeMenu;

	public GameObject SM_SaveMeCatchContainer;

	public GameObject SM_SaveMeConfirmationContainer;

	public GameObject SM_NoThanksContainer;

	public Button SM_NoThanksButton;

	public Button SM_ConfirmationButton;

	public Button SM_OmcButton;

	public Image SM_Timer;

	public Button SM_OutsideButton;

	/// <summary>
	/// Set when the player accepts the revive video. While it is true, TimerForReward stops
	/// draining. GrantReward uses it to open the revive countdown, and GameOver reports it as the
	/// ad response and then clears it.
	/// </summary>
	protected bool SecondChanceTaken;

	public GameObject SM_CountDownContainer;

	public Text SM_CountDownBeforeReplay;

	public Image SM_FillImageBeforeReplay;

	[Header("End Game Menu")]
	public GameObject EndGameMenu;

	public Button EGM_RestartButton;

	[Header("Skin Select Menu")]
	public GameObject SkinSelectMenu;

	public Button SSM_ReturnToMMButton;

	public Button SSM_GoToCurrenciesSkinsButton;

	public Button SSM_GoToVideosSkinsButton;

	public Button SSM_GoToChallengesSkinsButton;

	public Button SSM_GoToPacksButton;

	public Button SSM_UnlockSkinCurrencyButton;

	public Button SSM_UnlockPackButton;

	public Button SSM_RewardedVideoSkinButton;

	public Text SSM_UnlockSkinCurrencyText;

	public RectTransform SSM_UnlockSkinCurrencyContainer;

	public Text SSM_UnlockSkinChallengeText;

	public RectTransform SSM_UnlockSkinChallengeContainer;

	public Text SSM_UnlockSkinVideoText;

	public RectTransform SSM_UnlockSkinVideoContainer;

	public Text SSM_UnlockPackText;

	public RectTransform SSM_UnlockPackContainer;

	public Text SSM_UnlockPackNameText;

	public GameObject ButtonPrefab;

	public RectTransform SkinSelectionButtonContainer01;

	public RectTransform SkinSelectionButtonContainer02;

	public RectTransform SkinSelectionButtonContainer03;

	public RectTransform SkinSelectionButtonContainer04;

	public RectTransform SkinSelectionPanel01;

	public RectTransform SkinSelectionPanel02;

	public RectTransform SkinSelectionPanel03;

	public RectTransform SkinSelectionPanel04;

	public Image SelectionFeedBack;

	public Image SelectionFeedBackPack;

	public Color PanelSelectedColor;

	public Color PanelUnselectedColor;

	public Color SelectionLockedColor;

	public Color SelectionUnlockedColor;

	public Color SkinLockedColor;

	public Color SkinUnlockedColor;

	public Color PackSelectionColor;

	public Color PackUnselectedColor;

	/// <summary>
	/// One of three flags that say which reward the current rewarded video pays. GrantReward checks
	/// them in the order skin, currency, second chance, and clears the one it pays.
	/// </summary>
	public bool RewardedVideoForUnlockingSkin;

	/// <summary>
	/// Set by the daily-reward button. With no-ads bought, it lets RewardedVideo pay the currency
	/// without showing a video.
	/// </summary>
	public bool RewardedVideoForCurrency;

	/// <summary>
	/// Grid of the first skin container, used as the layout template. Its constraint type decides
	/// which axis every grid container is resized along, and its cell size and spacing set the
	/// scroll offset in the tab methods.
	/// </summary>
	protected GridLayoutGroup BaseForSkinUi;

	public float YDecalPosPackBackground;

	public float YDecalSizePackBackground;

	[Header("Notification Menu")]
	public GameObject NotificationMenu;

	public RectTransform NotificationMessageContainer;

	public ParticleSystem CongratulationFx;

	public Text NotificationTextTitle;

	public Text NotificationTextMain;

	public Image NotificationImage;

	public Image NotificationFond;

	public Sprite CurrencyIcon;

	/// <summary>
	/// Whether the revive video has already been offered in this game. It limits the offer to once
	/// per game, and delayedStart clears it.
	/// </summary>
	private bool hasBeenRescued;

	private bool adClicked;

	/// <summary>
	/// Seconds since the last ad or reward. Update adds to it each frame, and GrantReward and
	/// CheckIfInterstitial reset it. An interstitial is shown only once it reaches
	/// TimeBetweenIntersticials.
	/// </summary>
	public float TimeFromLastShownAd;

	/// <summary>
	/// Grows only while a game is running. EndGame grants the free early revive only when this is
	/// at most 3 seconds.
	/// </summary>
	public float TimeFromStartGame;

	/// <summary>
	/// Multiplier on the revive timer's drain: 1 normally, and 3 while the player presses outside
	/// the offer.
	/// </summary>
	public int speedTimer;

	/// <summary>
	/// Set when the player refuses the revive offer. It ends TimerForReward without running that
	/// coroutine's no-reward path. MM_Play and the revive video click clear it.
	/// </summary>
	public bool notSkipped;

	[SerializeField]
	protected float TimeBetweenIntersticials;

	[SerializeField]
	protected int GameBeforeSaving;

	[SerializeField]
	protected int BestoScorePercentageBeforeSaving;

	/// <summary>
	/// Seconds left in the countdown before play resumes after a revive. SecondChanceValidated sets
	/// it to 3, and each CountDownAfterSecondChance step lowers it by one.
	/// </summary>
	protected int CountDownTimer;

	/// <summary>
	/// True from the moment a notification opens until one second after its pop-in starts. Update
	/// ignores closing taps for that whole time.
	/// </summary>
	protected bool NotificationOn;

	/// <summary>
	/// Time of the last daily currency reward, stored as invariant-culture text. Start and Update
	/// parse it back to check whether HoursForHarvesting hours have passed.
	/// </summary>
	public string lastTimePlayHarvestCurrency;

	public int HoursForHarvesting;

	public Text HarvestTimerText;

	public Image HarvestIcon;

	/// <summary>
	/// Whether this game's free early revive has been used. delayedStart clears it and EndGame sets
	/// it.
	/// </summary>
	private bool noobSave;

	private bool rewardCompleted;

	[SerializeField]
	[Header("Tuto")]
	private GameObject tutoMenu;

	[SerializeField]
	private GameObject thrusterTuto;

	[SerializeField]
	private GameObject takeOffTuto;

	[SerializeField]
	private Text leftThrusterTuto;

	[SerializeField]
	private Text rightThrusterTuto;

	/// <summary>
	/// These three step flags are set by the Done methods and read by SetTutoUI. ResetTutorial
	/// clears them, and GameOver also clears them when any step is still unfinished.
	/// </summary>
	private bool righTutoDone;

	private bool leftTutoDone;

	private bool takeOffTutoDone;

	/// <summary>
	/// True while tutorial prompts should run. SetTutoUI clears it once all three steps are done.
	/// </summary>
	public bool doTuto;

	public bool DoTuto
	{
		get
		{
			return doTuto;
		}
		set
		{
			doTuto = value;
		}
	}

	/// <summary>
	/// Whether the player has accepted the terms. Until it is true, Start covers the game with
	/// HideGameForTUPP and shows the popup, and RepositionUI holds back banner requests.
	/// </summary>
	public bool userSeeTUPP;

	public Image HideGameForTUPP;

	/// <summary>
	/// Body text of the terms popup built in createPopup.
	/// </summary>
	private string MessageTUPP = "Void Rider is Free to play, but you could also choose to buy some game content with in-app purchases (you can deactivate this in the device settings). You must read and accept our Terms of Use and Privacy Policy to play this game.";

	public int NumberOfGames;

	public int NumberOfGamesFinished;

	public int totalnumberofGameFinished;

	/// <summary>
	/// These session counters count only the current run of the app, unlike NumberOfGames and
	/// totalnumberofGameFinished. Both kinds are sent to analytics.
	/// </summary>
	private int SessionGameStarted;

	private int SessionGameFinished;

	private int SessionnumberofGameFinished;

	public bool RewardedVideoStarted;

	/// <summary>
	/// Set by OnRewardComplete when a video has been watched to the end. The first of
	/// OnRewardVideoClosed, CheckIfVideoFinished or a tap in Update that sees it calls GrantReward.
	/// GrantReward clears it at once, so one completed video pays only once.
	/// </summary>
	private bool UserShouldBeRewarded;

	private MNPopup popup;

	/// <summary>
	/// Setup runs in a fixed order. Listeners are added first. Then the no-ads button and the
	/// banner layout follow the saved no-ads value, and the daily button is disabled if its
	/// cooldown is still running. After that the terms popup or its cover is handled, the shop
	/// buttons are built, and event subscriptions come last.
	/// </summary>
	private void Start()
	{
		Debug.Log("start UIMANAGER");
		MM_RestorePurchase.gameObject.SetActive(false);
		// With multi-touch off, only one touch feeds the mouse-style input checks used throughout
		// Update.
		Input.multiTouchEnabled = false;
		InitButtons();
		MM_NoAd.gameObject.SetActive(!ApplicationManager.instance.NoAdsValue);
		// RepositionUI moves panels relative to where they are. It runs here only when ads are on
		// and lifts them by one step; with no ads, the scene positions are kept as they are.
		if (!ApplicationManager.instance.NoAdsValue)
		{
			RepositionUI();
		}
		// Same cooldown test as Update, done here so the daily button is already disabled on the
		// first frame.
		if ((DateTime.Now - Convert.ToDateTime(lastTimePlayHarvestCurrency, CultureInfo.InvariantCulture)).TotalHours < HoursForHarvesting)
		{
			MM_RewardDailyButton.interactable = false;
		}
		if (!userSeeTUPP)
		{
			createPopup();
			OpenTUPPPopup();
		}
		else
		{
			HideGameForTUPP.gameObject.SetActive(false);
		}
		SSM_Init();
		InitDelegates();
	}

	/// <summary>
	/// Dismissing the popup without a choice quits the application. "Ok" accepts the terms, and the
	/// other action opens the terms page.
	/// </summary>
	private void createPopup()
	{
		popup = new MNPopup("Terms of services", MessageTUPP);
		popup.AddDismissListener(QuitApplication);
		popup.AddAction("Ok", UserAcceptTUPP);
		popup.AddAction("Terms of services", OpenTUPPAdress);
	}

	private void OpenTUPPPopup()
	{
		HideGameForTUPP.gameObject.SetActive(true);
		popup.Show();
	}

	/// <summary>
	/// Opens the terms page and shows the same popup again one frame later, so the player still has
	/// to choose between accepting and quitting.
	/// </summary>
	private void OpenTUPPAdress()
	{
		Application.OpenURL("http://www.ralravio.example/privacy/");
		StartCoroutine(WaitAFrameBeforeOpenPopupAgain());
	}

	private void QuitApplication()
	{
		Application.Quit();
	}

	private IEnumerator WaitAFrameBeforeOpenPopupAgain()
	{
		yield return new WaitForEndOfFrame();
		OpenTUPPPopup();
	}

	/// <summary>
	/// Saves the acceptance so Start skips the popup on later launches. The banner is requested
	/// here because RepositionUI does not request it before the terms are accepted.
	/// </summary>
	private void UserAcceptTUPP()
	{
		userSeeTUPP = true;
		BackupManager.Save();
		HideGameForTUPP.gameObject.SetActive(false);
		if (!ApplicationManager.instance.NoAdsValue)
		{
			XMediateManager.Instance.RequestBanner();
		}
	}

	/// <summary>
	/// Runs every frame. It advances the ad and game timers, pays a pending reward on tap, restores
	/// the revive timer speed, refreshes tutorial prompts, closes notifications on tap, keeps the
	/// daily-reward countdown up to date, and handles the back key.
	/// </summary>
	private void Update()
	{
		TimeFromLastShownAd += Time.deltaTime;
		// A tap while a finished video's reward is still pending pays it. This backs up the close
		// callback.
		if (Input.GetMouseButtonDown(0) && UserShouldBeRewarded)
		{
			GrantReward();
		}
		if (ApplicationManager.instance.GameOn)
		{
			TimeFromStartGame += Time.deltaTime;
		}
		// Releasing the pointer while the revive timer is draining (fill below 1) sets the drain
		// back to normal speed, undoing SpeedUpTimer.
		if (SM_Timer.fillAmount < 1f && Input.GetMouseButtonUp(0))
		{
			SlowDownTimer();
		}
		if (doTuto && GameMenu.activeInHierarchy)
		{
			SetTutoUI();
		}
		// Closes the notification only after NotificationOn has dropped, so a tap during the
		// pop-in does not dismiss it.
		if (Input.GetMouseButtonDown(0) && !NotificationOn && NotificationMessageContainer.gameObject.activeInHierarchy)
		{
			NM_Close();
		}
		// The daily-reward countdown is refreshed only while the main menu is visible.
		if (MainMenu.activeInHierarchy)
		{
			TimeSpan elapsed = DateTime.Now - Convert.ToDateTime(lastTimePlayHarvestCurrency, CultureInfo.InvariantCulture);
			if (elapsed.TotalHours < HoursForHarvesting)
			{
				// Runs only on the first frame of a cooldown. It stops the bounce tween and
				// resets the icon position and scale.
				if (!HarvestTimerText.gameObject.activeInHierarchy)
				{
					HarvestTimerText.gameObject.SetActive(true);
					MM_RewardDailyButton.interactable = false;
					DOTween.Kill("HarvestTween");
					HarvestIcon.transform.localScale = Vector3.one;
					((RectTransform)HarvestIcon.transform.parent).anchoredPosition = new Vector2(100f, 239f);
				}
				// Remaining time is the full cooldown minus the elapsed time. With
				// HoursForHarvesting 4 and 1 h 2 min 3 s elapsed, remaining is 2 h 57 min 57 s.
				// Each part below 10 gets a leading zero, giving "02:57:57".
				TimeSpan remaining = new TimeSpan(0, HoursForHarvesting, 0, 0) - elapsed;
				string hours;
				string minutes;
				string seconds;
				if (remaining.Hours < 10)
				{
					hours = "0" + remaining.Hours;
				}
				else
				{
					hours = remaining.Hours.ToString();
				}
				if (remaining.Minutes < 10)
				{
					minutes = "0" + remaining.Minutes;
				}
				else
				{
					minutes = remaining.Minutes.ToString();
				}
				if (remaining.Seconds < 10)
				{
					seconds = "0" + remaining.Seconds;
				}
				else
				{
					seconds = remaining.Seconds.ToString();
				}
				HarvestTimerText.text = hours + ":" + minutes + ":" + seconds;
			}
			else if (HarvestTimerText.gameObject.activeInHierarchy)
			{
				// Runs on the first main-menu frame after the cooldown ends: the timer text hides,
				// the button becomes clickable again and the icon starts bouncing.
				HarvestTimerText.gameObject.SetActive(false);
				MM_RewardDailyButton.interactable = true;
				HarvestIcon.transform.localScale = Vector3.one;
				TweenHarvest();
			}
		}
		// The back key closes whichever menu is on top. The checks go in order: settings, then the
		// end screen (which goes back to the main menu), then the shop.
		if (Input.GetKeyDown(KeyCode.Escape))
		{
			if (SettingMenu.activeInHierarchy)
			{
				MM_CloseSettings();
			}
			else if (EndGameMenu.activeInHierarchy)
			{
				EGM_Restart();
			}
			else if (SkinSelectMenu.activeInHierarchy)
			{
				SSM_Close();
			}
		}
	}

	/// <summary>
	/// Bounces the icon's parent 30 units up and back twice. After a 2 s delay, four 0.25 s yoyo
	/// loops end where they started, and OnComplete starts the next round. A bounce pair therefore
	/// repeats every 3 s until the "HarvestTween" id is killed.
	/// </summary>
	private void TweenHarvest()
	{
		RectTransform parent = (RectTransform)HarvestIcon.transform.parent;
		parent.DOAnchorPosY(parent.anchoredPosition.y + 30f, 0.25f).SetDelay(2f).SetEase(Ease.OutQuad)
			.SetLoops(4, LoopType.Yoyo)
			.SetId("HarvestTween")
			.OnComplete(TweenHarvest);
	}

	/// <summary>
	/// Wires every button and toggle to its handler. Each call adds more listeners, so it runs
	/// once, from Start.
	/// </summary>
	private void InitButtons()
	{
		Debug.Log("init buttons");
		MM_SkinSelectMenuButton.onClick.AddListener(SSM_Play);
		MM_PlayButton.onClick.AddListener(delegate
		{
			MM_Play();
		});
		GM_FXToggle.onValueChanged.AddListener(delegate
		{
			ToggleSoundFxChange();
		});
		GM_TutorialToggle.onValueChanged.AddListener(delegate
		{
			ToggleTutorialChange();
		});
		MM_GPGLeaderboardButton.onClick.AddListener(MM_OpenLeaderBoard);
		MM_OpenCreditButton.onClick.AddListener(MM_OpenCredit);
		MM_CloseCreditButton.onClick.AddListener(MM_CloseCredit);
		MM_Authorization.onClick.AddListener(MM_AuthorizationClicked);
		// Applies the toggle's current state to the volume at startup, because onValueChanged
		// fires only on later changes.
		ToggleSoundFxChange();
		MM_OpenSettingsButton.onClick.AddListener(MM_OpenSettings);
		MM_CloseSettingsButton.onClick.AddListener(MM_CloseSettings);
		MM_NoAd.onClick.AddListener(MM_NoAdClicked);
		MM_DisableAds.onClick.AddListener(MM_AdsDisabled);
		MM_EnableAds.onClick.AddListener(MM_AdsEnabled);
		MM_CurrencyHack.onClick.AddListener(MM_CurrencyHacked);
		GM_PauseButton.onClick.AddListener(GM_Pause);
		SM_OmcButton.onClick.AddListener(RewardedVideoForSecondChanceClicked);
		SM_NoThanksButton.onClick.AddListener(ClickNoThanks);
		// The outside area gets a PointerDown trigger instead of a click listener, so the revive
		// timer speeds up as soon as the press starts rather than on release.
		EventTrigger eventTrigger = SM_OutsideButton.gameObject.AddComponent<EventTrigger>();
		EventTrigger.Entry entry = new EventTrigger.Entry();
		entry.eventID = EventTriggerType.PointerDown;
		entry.callback.AddListener(SpeedUpTimer);
		eventTrigger.triggers.Add(entry);
		SM_ConfirmationButton.onClick.AddListener(SecondChanceValidated);
		EGM_RestartButton.onClick.AddListener(EGM_Restart);
		SSM_ReturnToMMButton.onClick.AddListener(SSM_Close);
		SSM_GoToCurrenciesSkinsButton.onClick.AddListener(SSM_GoToCurrencySkin);
		SSM_GoToChallengesSkinsButton.onClick.AddListener(SSM_GoToChallengeSkin);
		SSM_GoToVideosSkinsButton.onClick.AddListener(SSM_GoToVideoSkin);
		MM_RewardDailyButton.onClick.AddListener(RewardedVideoForCurrencyClicked);
		SSM_RewardedVideoSkinButton.onClick.AddListener(RewardedVideoForSkinClicked);
		SSM_UnlockSkinCurrencyButton.onClick.AddListener(UnlockSkinCurrencyButtonClicked);
		SSM_GoToPacksButton.onClick.AddListener(SSM_GoToPacks);
	}

	/// <summary>
	/// Subscribes EndGame to the game-over event and the price labels to purchase initialisation.
	/// It also asks for a first rewarded video so one can be loaded by the first game over.
	/// </summary>
	private void InitDelegates()
	{
		ApplicationManager.instance.OnGameOver += EndGame;
		XMediateManager.Instance.RequestRewardedVideo();
		ApplicationManager.instance.OnInitializedIAP += InitUILinkedToPurchaser;
	}

	/// <summary>
	/// Counts the game in both the total and the session counter and reports the start with the
	/// selected skin's name. It then hands over to delayedStart; _tuto is true only when started
	/// from the tutorial toggle.
	/// </summary>
	private void MM_Play(bool _tuto = false)
	{
		NumberOfGames++;
		SessionGameStarted++;
		SoundManager.instance.PlayUIConfirm();
		FireBaseManager.GameplayStarts(ApplicationManager.instance.ShopManagerScript.AllSkins[ApplicationManager.instance.ShopManagerScript.GetPlaceInList(ApplicationManager.instance.ShopManagerScript.ActualSkinSelected)].name, ApplicationManager.instance.ShopManagerScript.ActualSkinSelected, NumberOfGames, SessionGameStarted);
		StartCoroutine(delayedStart(_tuto));
	}

	/// <summary>
	/// Waits two end-of-frames before switching menus and launching, with the first-game analytics
	/// event between them. The per-game flags are cleared here so each game has its own free revive
	/// and its own revive offer.
	/// </summary>
	private IEnumerator delayedStart(bool _tuto)
	{
		yield return new WaitForEndOfFrame();
		if (NumberOfGames == 1)
		{
			FireBaseManager.GameStarts();
		}
		yield return new WaitForEndOfFrame();
		notSkipped = false;
		hasBeenRescued = false;
		CloseMenu(MainMenu);
		OpenMenu(GameMenu);
		noobSave = false;
		ApplicationManager.instance.LaunchGame(_tuto);
	}

	private void MM_AuthorizationClicked()
	{
		AndroidRuntimePermissions.OpenSettings();
	}

	/// <summary>
	/// Starts the no-ads purchase only when some network is reachable; otherwise it shows a
	/// notification and stops.
	/// </summary>
	private void MM_NoAdClicked()
	{
		SoundManager.instance.PlayUIConfirm();
		if (Application.internetReachability == NetworkReachability.NotReachable)
		{
			NotificationMessage(string.Empty, "No internet connection", null, false, false);
			return;
		}
		ApplicationManager.instance.InAppPurchasingScript.BuyNoAds();
		FireBaseManager.IAPStart("NoAds");
	}

	/// <summary>
	/// Adds 1000 soft currency through CurrencyUp with no condition.
	/// </summary>
	private void MM_CurrencyHacked()
	{
		ApplicationManager.instance.CurrencyUp(1000);
	}

	/// <summary>
	/// Acts only when the value actually flips. RepositionUI moves elements relative to their
	/// current place, so two calls in the same direction would move them twice.
	/// </summary>
	private void MM_AdsEnabled()
	{
		if (ApplicationManager.instance.NoAdsValue)
		{
			ApplicationManager.instance.NoAdsValue = false;
			RepositionUI();
			BackupManager.Save();
		}
	}

	/// <summary>
	/// Same guard as MM_AdsEnabled, in the opposite direction: the panels move down once and the
	/// banner is destroyed.
	/// </summary>
	public void MM_AdsDisabled()
	{
		if (!ApplicationManager.instance.NoAdsValue)
		{
			ApplicationManager.instance.NoAdsValue = true;
			RepositionUI();
			BackupManager.Save();
		}
	}

	private void MM_OpenLeaderBoard()
	{
		SoundManager.instance.PlayUIConfirm();
		GooglePlayManager.ShowLeaderboardUI();
	}

	private void MM_OpenSettings()
	{
		SoundManager.instance.PlayUIConfirm();
		OpenMenu(SettingMenu);
	}

	private void MM_CloseSettings()
	{
		CloseMenu(SettingMenu);
		SoundManager.instance.PlayUiCancel();
		BackupManager.Save();
	}

	private void MM_OpenCredit()
	{
		SoundManager.instance.PlayUIConfirm();
		OpenMenu(CreditMenu);
	}

	private void MM_CloseCredit()
	{
		CloseMenu(CreditMenu);
		SoundManager.instance.PlayUiCancel();
	}

	/// <summary>
	/// Volume is all or nothing: full when the toggle is on, silent when it is off.
	/// </summary>
	public void ToggleSoundFxChange()
	{
		if (GM_FXToggle.isOn)
		{
			SoundManager.instance.SetVolumeAllSound(1f);
		}
		else
		{
			SoundManager.instance.SetVolumeAllSound(0f);
		}
	}

	/// <summary>
	/// Starts a game in tutorial mode from the settings. The launch in delayedStart happens frames
	/// later, so ResetTutorial here may find no game running and keep the tutorial menu hidden;
	/// Update then calls SetTutoUI once the game menu is open.
	/// </summary>
	public void ToggleTutorialChange()
	{
		MM_CloseSettings();
		MM_Play(true);
		doTuto = true;
		ResetTutorial();
	}

	private void GM_Pause()
	{
		SoundManager.instance.PlayUIConfirm();
		// Pause mode 2 is what the pause button passes to ApplicationManager.Pause.
		ApplicationManager.instance.Pause(2);
	}

	/// <summary>
	/// Plays one step of the revive countdown per call. Starting from CountDownTimer 3, the fill
	/// tweens to 0.66, 0.33 and then 0, one second each, and the text shows "3", "2" and "1". Each
	/// tween's OnComplete calls this again. When the count reaches 0, the player is revived and the
	/// save-me menu gives way to the game menu, three seconds after confirming.
	/// </summary>
	private void CountDownAfterSecondChance()
	{
		if (CountDownTimer > 0)
		{
			SM_FillImageBeforeReplay.DOFillAmount(0.33f * (CountDownTimer - 1), 1f).OnComplete(CountDownAfterSecondChance).SetEase(Ease.Linear);
			SM_CountDownBeforeReplay.text = CountDownTimer.ToString();
			CountDownTimer--;
			return;
		}
		ApplicationManager.instance.SecondChance();
		SM_CountDownContainer.gameObject.SetActive(false);
		SM_SaveMeCatchContainer.gameObject.SetActive(true);
		CloseMenu(SaveMeMenu);
		OpenMenu(GameMenu);
	}

	/// <summary>
	/// Clears what lies around the centre of the view before a revive. Planets in the smaller box
	/// are deactivated, and a beacon planet is replaced through CreateBeacon. Fuel and currency
	/// pickups in the larger box are deactivated too. Each component is looked up on the collider's
	/// parent.
	/// </summary>
	private void DestroyPlanetsAfterRewardAddClicked()
	{
		Collider[] planetColliders = Physics.OverlapBox(Camera.main.ScreenToWorldPoint(new Vector3(Screen.width / 2, Screen.height / 2, 0f)), new Vector3(10f, 20f, 50f));
		// Half extents: the pickup box (15 by 25) reaches further than the planet box (10 by 20)
		// in x and y.
		Collider[] pickupColliders = Physics.OverlapBox(Camera.main.ScreenToWorldPoint(new Vector3(Screen.width / 2, Screen.height / 2, 0f)), new Vector3(15f, 25f, 50f));
		for (int i = 0; i < planetColliders.Length; i++)
		{
			if (planetColliders[i].transform.parent.GetComponent<PlanetManager>())
			{
				PlanetManager planet = planetColliders[i].transform.parent.GetComponent<PlanetManager>();
				if (planet.IsBeacon)
				{
					planet.DesactivateObject();
					ApplicationManager.instance.BeaconsManagerScript.CreateBeacon();
				}
				else
				{
					planet.DesactivateObject();
				}
			}
		}
		// The player stops orbiting, since the planet it circled may just have been deactivated.
		ApplicationManager.instance.PlayerScript.Orbiting = false;
		for (int i = 0; i < pickupColliders.Length; i++)
		{
			if (pickupColliders[i].transform.parent.GetComponent<FuelManager>())
			{
				pickupColliders[i].transform.parent.GetComponent<FuelManager>().DeactivateObject();
			}
			else if (pickupColliders[i].transform.parent.GetComponent<CurrencyManager>())
			{
				pickupColliders[i].transform.parent.GetComponent<CurrencyManager>().DeactivateObject();
			}
		}
	}

	/// <summary>
	/// Swaps the game menu for the revive offer with the confirmation hidden. DOScale with From
	/// makes the no-thanks choice grow from zero scale after a 1 s delay.
	/// </summary>
	private void SM_Open()
	{
		CloseMenu(GameMenu);
		OpenMenu(SaveMeMenu);
		SM_NoThanksContainer.SetActive(true);
		SM_SaveMeConfirmationContainer.SetActive(false);
		SM_NoThanksContainer.transform.DOScale(0f, 0.3f).SetDelay(1f).From();
	}

	/// <summary>
	/// Refusing sets notSkipped, which ends the TimerForReward loop without its no-reward path. The
	/// death zone then takes over, and an interstitial may show.
	/// </summary>
	private void ClickNoThanks()
	{
		SoundManager.instance.PlayUIConfirm();
		notSkipped = true;
		StopCoroutine(TimerForReward());
		CloseMenu(SaveMeMenu);
		StartCoroutine(DeathZoneTakesOver());
		CheckIfInterstitial();
	}

	/// <summary>
	/// Builds the shop from the skin and pack data. Skins are sorted by objectID and written back,
	/// so every index passed to SkinLocked, SkinUnlocked and SelectFeedback is a position in this
	/// sorted array. SkinIDToListID maps each ID to that position. Buttons are made for skins whose
	/// way of buying is not 3, pack cards are instantiated into the fourth container, and each
	/// container is then sized and every skin shown as locked or unlocked.
	/// </summary>
	private void SSM_Init()
	{
		List<SkinScriptableObjectClass> skinsByID = new List<SkinScriptableObjectClass>();
		for (int i = 0; i < ApplicationManager.instance.ShopManagerScript.AllSkins.Length; i++)
		{
			skinsByID.Add(ApplicationManager.instance.ShopManagerScript.AllSkins[i]);
		}
		skinsByID.Sort((p1, p2) => p1.objectID.CompareTo(p2.objectID));
		ApplicationManager.instance.ShopManagerScript.AllSkins = skinsByID.ToArray();
		for (int i = 0; i < ApplicationManager.instance.ShopManagerScript.AllSkins.Length; i++)
		{
			int SkinID = ApplicationManager.instance.ShopManagerScript.AllSkins[i].objectID;
			ApplicationManager.instance.ShopManagerScript.SkinIDToListID.Add(SkinID, i);
			// Way of buying 3 marks skins that belong to packs. They get no button of their own
			// here and are skipped again when buttons are parented.
			if (ApplicationManager.instance.ShopManagerScript.AllSkins[i].objectWayOfBuying == 3)
			{
				continue;
			}
			Button button = Instantiate(ButtonPrefab).GetComponent<Button>();
			ApplicationManager.instance.ShopManagerScript.AllSkins[i].SkinButton = button;
			// SkinID is declared inside the loop, so each lambda captures its own value and every
			// button selects its own skin.
			button.onClick.AddListener(delegate
			{
				ApplicationManager.instance.ShopManagerScript.SelectSkin(SkinID, false);
			});
		}
		List<PackManager> packManagers = new List<PackManager>();
		for (int i = 0; i < ApplicationManager.instance.ShopManagerScript.AllPacks.Length; i++)
		{
			GameObject packCard = Instantiate(ApplicationManager.instance.ShopManagerScript.AllPacks[i].PackPrefab, SkinSelectionButtonContainer04);
			packManagers.Add(packCard.GetComponent<PackManager>());
		}
		ApplicationManager.instance.ShopManagerScript.AllPackManagers = packManagers.ToArray();
		ApplicationManager.instance.ShopManagerScript.RegisterPackButtons();
		List<SkinScriptableObjectClass> skinsByValue = new List<SkinScriptableObjectClass>();
		for (int i = 0; i < ApplicationManager.instance.ShopManagerScript.AllSkins.Length; i++)
		{
			skinsByValue.Add(ApplicationManager.instance.ShopManagerScript.AllSkins[i]);
		}
		// Sorted by objectWayOfBuyingValue in ascending order. SetParent appends each button as
		// the last child, so every tab lists skins from lowest to highest value.
		skinsByValue.Sort((p1, p2) => p1.objectWayOfBuyingValue.CompareTo(p2.objectWayOfBuyingValue));
		for (int i = 0; i < skinsByValue.Count; i++)
		{
			if (skinsByValue[i].objectWayOfBuying == 3)
			{
				continue;
			}
			if (skinsByValue[i].objectWayOfBuying == 2)
			{
				skinsByValue[i].SkinButton.transform.SetParent(SkinSelectionButtonContainer03);
			}
			else if (skinsByValue[i].objectWayOfBuying == 1)
			{
				skinsByValue[i].SkinButton.transform.SetParent(SkinSelectionButtonContainer02);
			}
			else if (skinsByValue[i].objectWayOfBuying == 0)
			{
				skinsByValue[i].SkinButton.transform.SetParent(SkinSelectionButtonContainer01);
			}
			else
			{
				print("Incorrect object way of buying.");
			}
			// SetParent keeps world scale by default, so the scale is reset to make each button
			// take the container's scale.
			skinsByValue[i].SkinButton.transform.localScale = Vector3.one;
		}
		// Sizes are computed only after every button has been parented, because they depend on
		// child counts.
		BaseForSkinUi = SkinSelectionButtonContainer01.GetComponent<GridLayoutGroup>();
		SetRectransformSizeForGridLayout(SkinSelectionButtonContainer01);
		SetRectransformSizeForGridLayout(SkinSelectionButtonContainer02);
		SetRectransformSizeForGridLayout(SkinSelectionButtonContainer03);
		SetRectransformSizeForHorizontalLayout(SkinSelectionButtonContainer04);
		for (int i = 0; i < ApplicationManager.instance.ShopManagerScript.AllSkins.Length; i++)
		{
			if (ApplicationManager.instance.ShopManagerScript.SkinUnlocked.Contains(ApplicationManager.instance.ShopManagerScript.AllSkins[i].objectID))
			{
				SkinUnlocked(i);
			}
			else
			{
				SkinLocked(i);
			}
		}
	}

	/// <summary>
	/// Grows the container along one axis to fit its children. With a fixed row count it sets the
	/// width: for example, 7 children, 2 rows, 200-unit cells and 20 spacing give ceil(3.5) = 4
	/// columns, and 4 × 220 + 20 = 900. Otherwise the same formula sets the height from rows. The
	/// axis comes from BaseForSkinUi, while cell size, spacing and count come from the target's own
	/// grid.
	/// </summary>
	private void SetRectransformSizeForGridLayout(RectTransform Target)
	{
		GridLayoutGroup grid = Target.GetComponent<GridLayoutGroup>();
		if (BaseForSkinUi.constraint == GridLayoutGroup.Constraint.FixedRowCount)
		{
			Target.sizeDelta = new Vector2(Mathf.Ceil((float)Target.childCount / grid.constraintCount) * (grid.cellSize.x + grid.spacing.x) + grid.spacing.x, Target.sizeDelta.y);
		}
		else
		{
			Target.sizeDelta = new Vector2(Target.sizeDelta.x, Mathf.Ceil((float)Target.childCount / grid.constraintCount) * (grid.cellSize.y + grid.spacing.y) + grid.spacing.y);
		}
	}

	/// <summary>
	/// Sizes the pack row assuming 970 units per card. For example, 3 cards with spacing 30 and 20
	/// padding on each side give 2910 + 90 + 40 = 3040.
	/// </summary>
	private void SetRectransformSizeForHorizontalLayout(RectTransform Target)
	{
		HorizontalLayoutGroup layout = Target.GetComponent<HorizontalLayoutGroup>();
		Target.sizeDelta = new Vector2(Target.childCount * 970f + Target.childCount * layout.spacing + layout.padding.left + layout.padding.right, Target.sizeDelta.y);
	}

	/// <summary>
	/// Each tab method acts only when its panel is not already showing. It restores the previous
	/// shop selection, shows its panel, highlights its tab, and places the content at x equal to
	/// its full grid width, computed the same way as SetRectransformSizeForGridLayout.
	/// </summary>
	private void SSM_GoToCurrencySkin()
	{
		if (!SkinSelectionPanel01.gameObject.activeInHierarchy)
		{
			SoundManager.instance.PlayUIConfirm();
			ApplicationManager.instance.ShopManagerScript.GoToPreviousSelection();
			SkinSelectionPanel01.gameObject.SetActive(true);
			SkinSelectionPanel02.gameObject.SetActive(false);
			SkinSelectionPanel03.gameObject.SetActive(false);
			SkinSelectionPanel04.gameObject.SetActive(false);
			SSM_GoToCurrenciesSkinsButton.image.color = PanelSelectedColor;
			SSM_GoToVideosSkinsButton.image.color = PanelUnselectedColor;
			SSM_GoToChallengesSkinsButton.image.color = PanelUnselectedColor;
			SSM_GoToPacksButton.image.color = PanelUnselectedColor;
			SkinSelectionButtonContainer01.anchoredPosition = new Vector2(Mathf.Ceil((float)SkinSelectionButtonContainer01.childCount / BaseForSkinUi.constraintCount) * (BaseForSkinUi.cellSize.x + BaseForSkinUi.spacing.x) + BaseForSkinUi.spacing.x, 0f);
		}
	}

	private void SSM_GoToVideoSkin()
	{
		if (!SkinSelectionPanel02.gameObject.activeInHierarchy)
		{
			SoundManager.instance.PlayUIConfirm();
			ApplicationManager.instance.ShopManagerScript.GoToPreviousSelection();
			SkinSelectionPanel01.gameObject.SetActive(false);
			SkinSelectionPanel02.gameObject.SetActive(true);
			SkinSelectionPanel03.gameObject.SetActive(false);
			SkinSelectionPanel04.gameObject.SetActive(false);
			SSM_GoToCurrenciesSkinsButton.image.color = PanelUnselectedColor;
			SSM_GoToVideosSkinsButton.image.color = PanelSelectedColor;
			SSM_GoToChallengesSkinsButton.image.color = PanelUnselectedColor;
			SSM_GoToPacksButton.image.color = PanelUnselectedColor;
			SkinSelectionButtonContainer02.anchoredPosition = new Vector2(Mathf.Ceil((float)SkinSelectionButtonContainer02.childCount / BaseForSkinUi.constraintCount) * (BaseForSkinUi.cellSize.x + BaseForSkinUi.spacing.x) + BaseForSkinUi.spacing.x, 0f);
		}
	}

	private void SSM_GoToChallengeSkin()
	{
		if (!SkinSelectionPanel03.gameObject.activeInHierarchy)
		{
			SoundManager.instance.PlayUIConfirm();
			ApplicationManager.instance.ShopManagerScript.GoToPreviousSelection();
			SkinSelectionPanel01.gameObject.SetActive(false);
			SkinSelectionPanel02.gameObject.SetActive(false);
			SkinSelectionPanel03.gameObject.SetActive(true);
			SkinSelectionPanel04.gameObject.SetActive(false);
			SSM_GoToCurrenciesSkinsButton.image.color = PanelUnselectedColor;
			SSM_GoToVideosSkinsButton.image.color = PanelUnselectedColor;
			SSM_GoToChallengesSkinsButton.image.color = PanelSelectedColor;
			SSM_GoToPacksButton.image.color = PanelUnselectedColor;
			SkinSelectionButtonContainer03.anchoredPosition = new Vector2(Mathf.Ceil((float)SkinSelectionButtonContainer03.childCount / BaseForSkinUi.constraintCount) * (BaseForSkinUi.cellSize.x + BaseForSkinUi.spacing.x) + BaseForSkinUi.spacing.x, 0f);
		}
	}

	private void SSM_GoToPacks()
	{
		if (!SkinSelectionPanel04.gameObject.activeInHierarchy)
		{
			SoundManager.instance.PlayUIConfirm();
			ApplicationManager.instance.ShopManagerScript.GoToPreviousSelection();
			SkinSelectionPanel01.gameObject.SetActive(false);
			SkinSelectionPanel02.gameObject.SetActive(false);
			SkinSelectionPanel03.gameObject.SetActive(false);
			SkinSelectionPanel04.gameObject.SetActive(true);
			SSM_GoToCurrenciesSkinsButton.image.color = PanelUnselectedColor;
			SSM_GoToVideosSkinsButton.image.color = PanelUnselectedColor;
			SSM_GoToChallengesSkinsButton.image.color = PanelUnselectedColor;
			SSM_GoToPacksButton.image.color = PanelSelectedColor;
			// Pack cards are placed at 1000 units per card, slightly more than the 970 used to
			// size the row.
			SkinSelectionButtonContainer04.anchoredPosition = new Vector2(SkinSelectionButtonContainer04.childCount * 1000, 0f);
		}
	}

	/// <summary>
	/// Hides the skin unlock buttons (video, currency and challenge); the pack unlock button is
	/// left as it is.
	/// </summary>
	public void DisapearAllButtons()
	{
		SSM_UnlockSkinVideoContainer.gameObject.SetActive(false);
		SSM_UnlockSkinCurrencyContainer.gameObject.SetActive(false);
		SSM_UnlockSkinChallengeContainer.gameObject.SetActive(false);
	}

	/// <summary>
	/// The price is joined to " $", so 4.99 shows as "4.99 $".
	/// </summary>
	public void SetPackUnlockButton(float price, string name)
	{
		SSM_UnlockPackText.text = price + " $";
		SSM_UnlockPackNameText.text = "Unlock the pack " + name + " now!";
		SSM_UnlockPackContainer.gameObject.SetActive(true);
	}

	public void SetSkinCurrencyUnlockButton(int value)
	{
		SSM_UnlockSkinCurrencyText.text = value.ToString();
		SSM_UnlockSkinCurrencyContainer.gameObject.SetActive(true);
	}

	/// <summary>
	/// Shows how many more videos are still needed: 5 required with 2 watched shows "3".
	/// </summary>
	public void SetSkinVideoUnlockButton(int ValueToUnlcock, int ActualValue)
	{
		SSM_UnlockSkinVideoText.text = (ValueToUnlcock - ActualValue).ToString();
		SSM_UnlockSkinVideoContainer.gameObject.SetActive(true);
	}

	/// <summary>
	/// Shows progress as "Do challenge ♦3/10" for 3 done out of 10.
	/// </summary>
	public void SetSkinChallengeUnlockButton(string Description, int ValueToUnlcock, int ActualValue)
	{
		SSM_UnlockSkinChallengeText.text = "Do challenge ♦" + ActualValue + "/" + ValueToUnlcock;
		SSM_UnlockSkinChallengeContainer.gameObject.SetActive(true);
	}

	/// <summary>
	/// Starts a pack purchase only when a network is reachable. IDs 0 and 1 each buy their own pack
	/// and log the start. ID 2 logs an analytics start and returns, and any other ID only prints.
	/// </summary>
	public void UnlockPackButtonClicked(int ID)
	{
		SoundManager.instance.PlayUIConfirm();
		if (Application.internetReachability == NetworkReachability.NotReachable)
		{
			NotificationMessage(string.Empty, "Not internet connection", null, false, false);
			return;
		}
		if (ID == 2)
		{
			FireBaseManager.IAPStart("reserved purchase");
			return;
		}
		switch (ID)
		{
		case 1:
			ApplicationManager.instance.InAppPurchasingScript.BuySeaWorldPack();
			FireBaseManager.IAPStart("SeaPack");
			break;
		case 0:
			ApplicationManager.instance.InAppPurchasingScript.BuyFantasyPack();
			FireBaseManager.IAPStart("FantasyPack");
			break;
		default:
			print("Incorrect intelligence level.");
			break;
		}
	}

	/// <summary>
	/// Buys the skin in view with soft currency. With 300 currency and a price of 250,
	/// CurrencyUp(-250) leaves 50. The skin is then unlocked and selected, the highlight turns to
	/// the unlocked colour and the buy button hides. Below the price, only a notification appears.
	/// </summary>
	public void UnlockSkinCurrencyButtonClicked()
	{
		SoundManager.instance.PlayUIConfirm();
		int placeInList = ApplicationManager.instance.ShopManagerScript.GetPlaceInList(ApplicationManager.instance.ShopManagerScript.ActualSkinSelected);
		SkinScriptableObjectClass skin = ApplicationManager.instance.ShopManagerScript.AllSkins[placeInList];
		if (ApplicationManager.instance.SoftCurrency >= skin.objectWayOfBuyingValue)
		{
			ApplicationManager.instance.CurrencyUp(-skin.objectWayOfBuyingValue);
			ApplicationManager.instance.ShopManagerScript.UnlockSkin(ApplicationManager.instance.ShopManagerScript.ActualSkinSelected);
			ApplicationManager.instance.ShopManagerScript.SkinSelected = ApplicationManager.instance.ShopManagerScript.ActualSkinSelected;
			SelectFeedback(ApplicationManager.instance.ShopManagerScript.GetPlaceInList(ApplicationManager.instance.ShopManagerScript.ActualSkinSelected), false);
			SSM_UnlockSkinCurrencyContainer.gameObject.SetActive(false);
		}
		else
		{
			NotificationMessage(string.Empty, "Not enough crystals", null, false, false);
		}
	}

	/// <summary>
	/// Moves the one shared highlight image under the chosen skin's button and centres it there.
	/// Pack skins use the separate pack highlight. Otherwise Locked picks the highlight colour.
	/// </summary>
	public void SelectFeedback(int ID, bool Locked)
	{
		if (ApplicationManager.instance.ShopManagerScript.AllSkins[ID].objectWayOfBuying == 3)
		{
			SelectionFeedBackPack.gameObject.SetActive(true);
			SelectionFeedBack.gameObject.SetActive(false);
			SelectionFeedBackPack.transform.SetParent(ApplicationManager.instance.ShopManagerScript.AllSkins[ID].SkinButton.transform);
			SelectionFeedBackPack.transform.localPosition = Vector3.zero;
		}
		else
		{
			SelectionFeedBackPack.gameObject.SetActive(false);
			SelectionFeedBack.gameObject.SetActive(true);
			if (Locked)
			{
				SelectionFeedBack.color = SelectionLockedColor;
			}
			else
			{
				SelectionFeedBack.color = SelectionUnlockedColor;
			}
			SelectionFeedBack.transform.SetParent(ApplicationManager.instance.ShopManagerScript.AllSkins[ID].SkinButton.transform);
			SelectionFeedBack.transform.localPosition = Vector3.zero;
		}
	}

	/// <summary>
	/// Child 0 of a skin button holds its picture, which gets the locked tint and locked sprite.
	/// Pack skins have no button and are skipped.
	/// </summary>
	public void SkinLocked(int ID)
	{
		if (ApplicationManager.instance.ShopManagerScript.AllSkins[ID].objectWayOfBuying != 3)
		{
			ApplicationManager.instance.ShopManagerScript.AllSkins[ID].SkinButton.transform.GetChild(0).GetComponent<Image>().color = SkinLockedColor;
			ApplicationManager.instance.ShopManagerScript.AllSkins[ID].SkinButton.transform.GetChild(0).GetComponent<Image>().sprite = ApplicationManager.instance.ShopManagerScript.AllSkins[ID].objectLockedInShop;
		}
	}

	/// <summary>
	/// Shows the unlocked sprite at full colour. For an unlocked pack skin, it instead hides that
	/// pack's background and the purchase button's parent. The pack index is objectWayOfBuyingValue
	/// / 10 in integer division, so 12 gives pack 1.
	/// </summary>
	public void SkinUnlocked(int ID)
	{
		if (ApplicationManager.instance.ShopManagerScript.AllSkins[ID].objectWayOfBuying != 3)
		{
			ApplicationManager.instance.ShopManagerScript.AllSkins[ID].SkinButton.transform.GetChild(0).GetComponent<Image>().sprite = ApplicationManager.instance.ShopManagerScript.AllSkins[ID].objectUnlockedInShop;
			ApplicationManager.instance.ShopManagerScript.AllSkins[ID].SkinButton.transform.GetChild(0).GetComponent<Image>().color = Color.white;
		}
		if (ApplicationManager.instance.ShopManagerScript.AllSkins[ID].objectWayOfBuying == 3 && ApplicationManager.instance.ShopManagerScript.SkinUnlocked.Contains(ApplicationManager.instance.ShopManagerScript.AllSkins[ID].objectID))
		{
			ApplicationManager.instance.ShopManagerScript.AllPacks[ApplicationManager.instance.ShopManagerScript.AllSkins[ID].objectWayOfBuyingValue / 10].BackgroundActual.gameObject.SetActive(false);
			ApplicationManager.instance.ShopManagerScript.AllPacks[ApplicationManager.instance.ShopManagerScript.AllSkins[ID].objectWayOfBuyingValue / 10].PackPurchaseButton.transform.parent.gameObject.SetActive(false);
		}
	}

	/// <summary>
	/// Opens the shop. The player and its orbit planet move to (1000, 1000, 1000) with their offset
	/// kept, and the shop camera is switched on. Speed drops to 4 and the skin spins without end
	/// under the "ShopPlayerRotation" id. The currency tab opens with the saved skin highlighted.
	/// </summary>
	private void SSM_Play()
	{
		SoundManager.instance.PlayUIConfirm();
		ApplicationManager.instance.PlayerScript.ShopCamera.gameObject.SetActive(true);
		Vector3 offset = ApplicationManager.instance.PlayerScript.transform.position - ApplicationManager.instance.PlayerScript.OrbitingPlanet.transform.position;
		ApplicationManager.instance.PlayerScript.transform.position = Vector3.one * 1000f + offset;
		ApplicationManager.instance.PlayerScript.OrbitingPlanet.transform.position = Vector3.one * 1000f;
		ApplicationManager.instance.PlayerScript.MovementSpeedActual = 4f;
		ApplicationManager.instance.PlayerScript.ActualSkin.StopAllFxs();
		ApplicationManager.instance.PlayerScript.ActualSkin.transform.DOLocalRotate(Vector3.up * 359f, 4f, RotateMode.FastBeyond360).SetLoops(-1).SetEase(Ease.Linear)
			.SetId("ShopPlayerRotation");
		OpenMenu(SkinSelectMenu);
		SSM_GoToCurrencySkin();
		SelectFeedback(ApplicationManager.instance.ShopManagerScript.GetPlaceInList(ApplicationManager.instance.ShopManagerScript.SkinSelected), false);
		CloseMenu(MainMenu);
	}

	/// <summary>
	/// Undoes SSM_Play: player and planet move back to the origin with their offset kept, speed
	/// returns to PlayerSpeedConstante, and the spin is killed by id and its rotation reset. The
	/// skin is rebuilt only when the selected one differs from the worn one. The data is then saved
	/// and the unlock buttons hidden.
	/// </summary>
	private void SSM_Close()
	{
		SoundManager.instance.PlayUiCancel();
		ApplicationManager.instance.PlayerScript.ShopCamera.gameObject.SetActive(false);
		Vector3 offset = ApplicationManager.instance.PlayerScript.transform.position - ApplicationManager.instance.PlayerScript.OrbitingPlanet.transform.position;
		ApplicationManager.instance.PlayerScript.transform.position = Vector3.zero + offset;
		ApplicationManager.instance.PlayerScript.OrbitingPlanet.transform.position = Vector3.zero;
		ApplicationManager.instance.PlayerScript.MovementSpeedActual = ApplicationManager.instance.PlayerScript.PlayerSpeedConstante;
		ApplicationManager.instance.PlayerScript.ActualSkin.StopAllFxs();
		DOTween.Kill("ShopPlayerRotation");
		ApplicationManager.instance.PlayerScript.ActualSkin.transform.localRotation = Quaternion.identity;
		CloseMenu(SkinSelectMenu);
		OpenMenu(MainMenu);
		if (ApplicationManager.instance.PlayerScript.ActualSkin.SkinID != ApplicationManager.instance.ShopManagerScript.SkinSelected)
		{
			ApplicationManager.instance.PlayerScript.CreateNewSkin(ApplicationManager.instance.ShopManagerScript.SkinSelected);
		}
		BackupManager.Save();
		DisapearAllButtons();
	}

	private void NM_Play()
	{
		OpenMenu(NotificationMenu);
		NotificationOn = true;
	}

	private void NM_Close()
	{
		SoundManager.instance.PlayUiCancel();
		CloseMenu(NotificationMenu);
		CongratulationFx.gameObject.SetActive(false);
	}

	/// <summary>
	/// Opens the notification at zero scale; WaitForExitingVideo grows it. Most callers put a short
	/// message in the title and pass an empty main text. A null image hides the image slot.
	/// </summary>
	public void NotificationMessage(string MessageMain, string MessageTitle, Sprite MessageImage, bool CongratFxOn, bool video)
	{
		NM_Play();
		NotificationMessageContainer.localScale = Vector3.zero;
		NotificationTextMain.text = MessageMain;
		NotificationTextTitle.text = MessageTitle;
		if (MessageImage == null)
		{
			NotificationImage.enabled = false;
		}
		else
		{
			NotificationImage.sprite = MessageImage;
			NotificationImage.enabled = true;
		}
		StartCoroutine(WaitForExitingVideo(video, CongratFxOn));
	}

	/// <summary>
	/// With the video flag set, the pop-in waits 0.5 s. The congratulation effect replaces the
	/// background image when requested. NotificationOn is cleared one second after the pop-in
	/// starts, and only then can a tap close it.
	/// </summary>
	private IEnumerator WaitForExitingVideo(bool DelayOn, bool FxOn)
	{
		if (DelayOn)
		{
			yield return new WaitForSeconds(0.5f);
		}
		NotificationMessageContainer.DOScale(Vector3.one, 0.5f).SetEase(Ease.OutElastic);
		if (FxOn)
		{
			NotificationFond.enabled = false;
			CongratulationFx.gameObject.SetActive(true);
		}
		else
		{
			NotificationFond.enabled = true;
		}
		yield return new WaitForSeconds(1f);
		NotificationOn = false;
	}

	/// <summary>
	/// Leaves the end screen for the main menu and lets ApplicationManager prepare the next game.
	/// </summary>
	private void EGM_Restart()
	{
		SoundManager.instance.PlayUIConfirm();
		CloseMenu(EndGameMenu);
		OpenMenu(MainMenu);
		ApplicationManager.instance.LaunchGameAfterGameOver();
	}

	/// <summary>
	/// With no-ads bought, currency and revive rewards are paid at once without a video, while a
	/// skin unlock still goes through one. A loaded video is shown with the sound paused. Without
	/// one, OnRewardError shows a message that depends on network reachability and clears the
	/// flags.
	/// </summary>
	public void RewardedVideo()
	{
		Debug.Log("---------- RewardedVideo ---------------");
		if (ApplicationManager.instance.NoAdsValue && (RewardedVideoForCurrency || SecondChanceTaken))
		{
			GrantReward();
			return;
		}
		if (XMediateManager.Instance.IsRwdVideoLoaded)
		{
			ApplicationManager.instance.PauseSound(true);
			XMediateManager.Instance.rwdVideoView.Show();
		}
		else if (Application.internetReachability == NetworkReachability.NotReachable)
		{
			OnRewardError("No ad available. Please check your internet connection.");
		}
		else
		{
			OnRewardError("No ad available right now. Please check again later.");
		}
	}

	/// <summary>
	/// Pays at once without checking UserShouldBeRewarded.
	/// </summary>
	public void LastRewardedVideoTimerCheck()
	{
		Debug.Log("---------- LastRewardedVideoTimerCheck ---------------");
		GrantReward();
	}

	/// <summary>
	/// Clears the pending flag and resets the ad timer before paying, so the other callback paths
	/// cannot pay twice. Exactly one reward is paid, for the first flag set in the order skin,
	/// currency, second chance, and that flag is cleared. Currency pays 50 and starts the cooldown.
	/// </summary>
	private void GrantReward()
	{
		Debug.Log("---------- GrantReward ---------------");
		ApplicationManager.instance.Pause(1);
		UserShouldBeRewarded = false;
		rewardCompleted = true;
		RewardedVideoStarted = false;
		TimeFromLastShownAd = 0f;
		if (RewardedVideoForUnlockingSkin)
		{
			ApplicationManager.instance.ShopManagerScript.VideoToUnlockSkinComplete();
			RewardedVideoForUnlockingSkin = false;
			return;
		}
		if (RewardedVideoForCurrency)
		{
			ApplicationManager.instance.CurrencyUp(50);
			RewardedVideoForCurrency = false;
			NotificationMessage("+50", "CONGRATS !", CurrencyIcon, true, true);
			// Saving the time as text with Convert.ToString(DateTime.Now) is what Start and Update
			// parse back to measure the cooldown. Both sides use the invariant culture, so a change
			// of the device's language or region keeps the format.
			lastTimePlayHarvestCurrency = Convert.ToString(DateTime.Now, CultureInfo.InvariantCulture);
			SendNotificationWhenGiftAvaible();
			BackupManager.Save();
			return;
		}
		// For a revive, the game menu reopens with the countdown container and confirmation shown.
		// SecondChanceValidated starts the countdown when confirmed, and
		// CountDownAfterSecondChance closes the save-me menu at the end.
		if (SecondChanceTaken)
		{
			OpenMenu(GameMenu);
			SM_CountDownContainer.gameObject.SetActive(true);
			SM_SaveMeConfirmationContainer.gameObject.SetActive(true);
			SM_SaveMeCatchContainer.gameObject.SetActive(false);
		}
	}

	private void SendNotificationWhenGiftAvaible()
	{
	}

	private void CheckIfVideoFinished()
	{
		Debug.Log("---------- CheckIfVideoFinished ---------------");
		if (UserShouldBeRewarded)
		{
			GrantReward();
		}
	}

	/// <summary>
	/// Ends a video flow without paying. It clears the pending flag, closes the revive offer, and
	/// clears the first flag set in priority order. A declined revive goes through ClickNoThanks,
	/// and with no flag set (the offer timed out) the death zone starts directly.
	/// </summary>
	private void ReturnToNormalWithoutRewardAfterRwdVideo()
	{
		Debug.Log("---------- ReturnToNormalWithoutRewardAfterRwdVideo ---------------");
		ApplicationManager.instance.Pause(1);
		UserShouldBeRewarded = false;
		CloseMenu(SaveMeMenu);
		if (RewardedVideoForUnlockingSkin)
		{
			RewardedVideoForUnlockingSkin = false;
		}
		else if (RewardedVideoForCurrency)
		{
			RewardedVideoForCurrency = false;
		}
		else if (SecondChanceTaken)
		{
			SecondChanceTaken = false;
			ClickNoThanks();
		}
		else
		{
			StartCoroutine(DeathZoneTakesOver());
		}
	}

	public void RewardedVideoStart()
	{
		Debug.Log("---------- RewardedVideoStart ---------------");
		RewardedVideoStarted = true;
	}

	/// <summary>
	/// Called when the video closes. A reward is paid here only if OnRewardComplete came first.
	/// </summary>
	public void OnRewardVideoClosed()
	{
		Debug.Log("---------- OnRewardVideoClosed ---------------");
		if (UserShouldBeRewarded)
		{
			GrantReward();
		}
	}

	/// <summary>
	/// Only marks the reward as earned; payment waits for the close callback or the next tap.
	/// </summary>
	public void OnRewardComplete()
	{
		Debug.Log("---------- OnRewardComplete ---------------");
		UserShouldBeRewarded = true;
	}

	public void OnRewardClicked()
	{
		adClicked = true;
	}

	/// <summary>
	/// Every failure both shows the message and runs the no-reward path, so no flag stays set.
	/// </summary>
	public void OnRewardError(string error)
	{
		Debug.Log("---------- OnRewardError ---------------");
		NotificationMessage(string.Empty, error, null, false, false);
		ReturnToNormalWithoutRewardAfterRwdVideo();
	}

	/// <summary>
	/// A reward flag still set when a new video is clicked means the last flow never finished. In
	/// that case a fresh video is requested and the error path clears the flags, so the next click
	/// can start cleanly.
	/// </summary>
	private bool SomethingWrongWithRewards()
	{
		if (RewardedVideoForUnlockingSkin || RewardedVideoForCurrency || SecondChanceTaken)
		{
			XMediateManager.Instance.RequestRewardedVideo();
			OnRewardError("Showing the video failed.");
			return true;
		}
		return false;
	}

	/// <summary>
	/// Starts the 3-second revive countdown from a full fill, after hiding the confirmation.
	/// </summary>
	private void SecondChanceValidated()
	{
		SM_SaveMeConfirmationContainer.SetActive(false);
		FireBaseManager.GameplayContinue();
		CountDownTimer = 3;
		SM_FillImageBeforeReplay.fillAmount = 1f;
		CountDownAfterSecondChance();
	}

	/// <summary>
	/// AskLocalNotificationPermissions has an empty body, so this click only plays the sound and,
	/// if no flow is pending, flags a currency reward and shows a video.
	/// </summary>
	private void RewardedVideoForCurrencyClicked()
	{
		AskLocalNotificationPermissions();
		SoundManager.instance.PlayUIConfirm();
		if (!SomethingWrongWithRewards())
		{
			AppsFlyerManager.RewardedVideoForCurrency();
			RewardedVideoForCurrency = true;
			rewardCompleted = false;
			RewardedVideo();
		}
	}

	private void AskLocalNotificationPermissions()
	{
	}

	private void RewardedVideoForSkinClicked()
	{
		SoundManager.instance.PlayUIConfirm();
		if (!SomethingWrongWithRewards())
		{
			AppsFlyerManager.RewardedVideoForSkin();
			RewardedVideoForUnlockingSkin = true;
			rewardCompleted = false;
			RewardedVideo();
		}
	}

	/// <summary>
	/// The area is cleared and SecondChanceTaken set before the video, so TimerForReward stops at
	/// once and no-thanks is hidden while the video plays.
	/// </summary>
	private void RewardedVideoForSecondChanceClicked()
	{
		SoundManager.instance.PlayUIConfirm();
		if (!SomethingWrongWithRewards())
		{
			AppsFlyerManager.RewardedVideoForSecondChance();
			notSkipped = false;
			SM_NoThanksContainer.SetActive(false);
			adClicked = false;
			SecondChanceTaken = true;
			DestroyPlanetsAfterRewardAddClicked();
			rewardCompleted = false;
			RewardedVideo();
		}
	}

	public void OnInterstitialShown()
	{
		AppsFlyerManager.InterstitialViewed();
	}

	public void OnInterstitialClicked()
	{
		AppsFlyerManager.InterstitialClicked();
	}

	public void OnBannerLoaded()
	{
		AppsFlyerManager.BannerViewed();
	}

	/// <summary>
	/// A banner click pauses the game with mode 0 while playing; otherwise it only pauses the
	/// sound.
	/// </summary>
	public void OnBannerClicked()
	{
		if (ApplicationManager.instance.GameOn)
		{
			ApplicationManager.instance.Pause(0);
		}
		else
		{
			ApplicationManager.instance.PauseSound(true);
		}
		AppsFlyerManager.BannerClicked();
	}

	/// <summary>
	/// Clears all three steps and switches every prompt on. The tutorial menu shows only when the
	/// tutorial is wanted and a game is running, and SetTutoUI then narrows the prompts down.
	/// </summary>
	public void ResetTutorial()
	{
		Debug.Log("ResetTutorial");
		leftTutoDone = false;
		righTutoDone = false;
		takeOffTutoDone = false;
		leftThrusterTuto.gameObject.SetActive(true);
		rightThrusterTuto.gameObject.SetActive(true);
		thrusterTuto.gameObject.SetActive(true);
		takeOffTuto.gameObject.SetActive(true);
		tutoMenu.SetActive(doTuto && ApplicationManager.instance.GameOn);
		if (doTuto)
		{
			SetTutoUI();
		}
	}

	/// <summary>
	/// The take-off prompt shows while orbiting and not yet done. The thruster prompt shows while
	/// flying with either side left. doTuto drops to false once all three steps are done. The first
	/// time the tutorial ever ends, it is reported once through firstTutorialEver.
	/// </summary>
	public void SetTutoUI()
	{
		if (doTuto && ApplicationManager.instance.GameOn)
		{
			takeOffTuto.gameObject.SetActive(!takeOffTutoDone && ApplicationManager.instance.PlayerScript.Orbiting);
			thrusterTuto.gameObject.SetActive((!leftTutoDone || !righTutoDone) && !ApplicationManager.instance.PlayerScript.Orbiting);
			leftThrusterTuto.gameObject.SetActive(!leftTutoDone);
			rightThrusterTuto.gameObject.SetActive(!righTutoDone);
			doTuto = !(leftTutoDone && righTutoDone && takeOffTutoDone);
		}
		tutoMenu.SetActive(doTuto && ApplicationManager.instance.GameOn);
		if (!doTuto && ApplicationManager.instance.firstTutorialEver)
		{
			ApplicationManager.instance.firstTutorialEver = false;
			AppsFlyerManager.TutoEnded();
		}
	}

	/// <summary>
	/// Each Done method is ignored when no tutorial is running, so later take-offs and thrusts log
	/// nothing.
	/// </summary>
	public void DoneTakeOff()
	{
		if (doTuto)
		{
			takeOffTutoDone = true;
			AppsFlyerManager.TutoLaunchFromPlanet();
			SetTutoUI();
		}
	}

	public void DoneRightThrusterTuto()
	{
		if (doTuto)
		{
			righTutoDone = true;
			AppsFlyerManager.TutoJetpackRight();
			SetTutoUI();
		}
	}

	public void DoneLeftThrusterTuto()
	{
		if (doTuto)
		{
			leftTutoDone = true;
			AppsFlyerManager.TutoJetpackLeft();
			SetTutoUI();
		}
	}

	/// <summary>
	/// Handles the game-over event. The revive timer is reset to full at normal speed and the
	/// jetpack stopped. A death within the first 3 s gets one free revive per game. Otherwise the
	/// death is reported, and with a rewarded video loaded the revive offer opens once per game if
	/// the score is high enough. In every other case the death zone leads to GameOver.
	/// </summary>
	private void EndGame()
	{
		SM_Timer.fillAmount = 1f;
		speedTimer = 1;
		ApplicationManager.instance.PlayerScript.StopJetPack();
		if (!noobSave && TimeFromStartGame <= 3f)
		{
			GM_NoobSaveText.gameObject.SetActive(true);
			// The free-revive text hides after 1 s through Invoke by method name.
			Invoke("HideNoobText", 1f);
			noobSave = true;
			ApplicationManager.instance.SecondChance();
			return;
		}
		if (hasBeenRescued)
		{
			FireBaseManager.GameplayStarts(ApplicationManager.instance.ShopManagerScript.AllSkins[ApplicationManager.instance.ShopManagerScript.GetPlaceInList(ApplicationManager.instance.ShopManagerScript.ActualSkinSelected)].name, ApplicationManager.instance.ShopManagerScript.ActualSkinSelected, NumberOfGames, SessionGameStarted);
		}
		FireBaseManager.GameplayAfterRevive(ApplicationManager.instance.ShopManagerScript.AllSkins[ApplicationManager.instance.ShopManagerScript.GetPlaceInList(ApplicationManager.instance.ShopManagerScript.ActualSkinSelected)].name, ApplicationManager.instance.ShopManagerScript.ActualSkinSelected, (int)ApplicationManager.instance.ScoreActual, ApplicationManager.instance.starCollected, ApplicationManager.instance.satelliteOrbited);
		if (XMediateManager.Instance.IsRwdVideoLoaded)
		{
			// The score must reach BestoScorePercentageBeforeSaving times the best score. With a
			// value of 1 and a best of 500, the offer needs at least 500.
			if (!hasBeenRescued && ApplicationManager.instance.ScoreActual >= BestoScorePercentageBeforeSaving * ApplicationManager.instance.ScoreBest)
			{
				hasBeenRescued = true;
				FireBaseManager.GameplayBeforeRevive(ApplicationManager.instance.ShopManagerScript.AllSkins[ApplicationManager.instance.ShopManagerScript.GetPlaceInList(ApplicationManager.instance.ShopManagerScript.ActualSkinSelected)].name, ApplicationManager.instance.ShopManagerScript.ActualSkinSelected, (int)ApplicationManager.instance.ScoreActual, ApplicationManager.instance.starCollected, ApplicationManager.instance.roundDuration, ApplicationManager.instance.CurrencyCollected, ApplicationManager.instance.satelliteOrbited);
				SM_Open();
				StartCoroutine(TimerForReward());
			}
			else
			{
				StartCoroutine(DeathZoneTakesOver());
			}
		}
		else
		{
			StartCoroutine(DeathZoneTakesOver());
		}
	}

	/// <summary>
	/// Closes a game: counts it, reports it with whether a revive was taken, checks bests, saves
	/// and submits the score to the leaderboard. It then shows the end menu and clears
	/// SecondChanceTaken for the next game.
	/// </summary>
	private void GameOver()
	{
		totalnumberofGameFinished++;
		SessionGameFinished++;
		ApplicationManager.instance.totalGameCountSinceLastHightScore++;
		string adResponse = "NO";
		if (SecondChanceTaken)
		{
			adResponse = "YES";
		}
		FireBaseManager.GameplayEnd(ApplicationManager.instance.ShopManagerScript.AllSkins[ApplicationManager.instance.ShopManagerScript.GetPlaceInList(ApplicationManager.instance.ShopManagerScript.ActualSkinSelected)].name, ApplicationManager.instance.ShopManagerScript.ActualSkinSelected, (int)ApplicationManager.instance.ScoreActual, ApplicationManager.instance.starCollected, ApplicationManager.instance.roundDuration, ApplicationManager.instance.CurrencyCollected, totalnumberofGameFinished, SessionGameFinished, adResponse, ApplicationManager.instance.satelliteOrbited);
		ApplicationManager.instance.CheckBests();
		BackupManager.Save();
		// Any unfinished tutorial progress is dropped, so the next tutorial starts over. A
		// completed tutorial keeps its flags.
		if (!leftTutoDone || !righTutoDone || !takeOffTutoDone)
		{
			leftTutoDone = false;
			righTutoDone = false;
			takeOffTutoDone = false;
		}
		GooglePlayManager.AddScoreToLeaderBoard((long)ApplicationManager.instance.ScoreActual);
		CloseMenu(GameMenu);
		CloseMenu(SaveMeMenu);
		OpenMenu(EndGameMenu);
		SecondChanceTaken = false;
	}

	/// <summary>
	/// Shows an interstitial only with ads on, one loaded, and at least TimeBetweenIntersticials
	/// seconds since the last ad or reward.
	/// </summary>
	private void CheckIfInterstitial()
	{
		if (!ApplicationManager.instance.NoAdsValue && XMediateManager.Instance.IsFullscreenLoaded && TimeFromLastShownAd >= TimeBetweenIntersticials)
		{
			TimeFromLastShownAd = 0f;
			XMediateManager.Instance.fullscreenView.Show();
		}
	}

	private void HideNoobText()
	{
		GM_NoobSaveText.gameObject.SetActive(false);
	}

	private void SpeedUpTimer(BaseEventData arg0)
	{
		speedTimer = 3;
	}

	private void SlowDownTimer()
	{
		speedTimer = 1;
	}

	/// <summary>
	/// Drains the revive timer each frame by deltaTime × speedTimer × 0.2: 5 s at speed 1, or about
	/// 1.67 s at speed 3. The loop stops early if the player accepts or refuses.
	/// </summary>
	private IEnumerator TimerForReward()
	{
		while (SM_Timer.fillAmount > 0f && !SecondChanceTaken && !notSkipped)
		{
			SM_Timer.fillAmount -= Time.deltaTime * speedTimer * 0.2f;
			yield return null;
		}
		// The timer ran out with no choice made. The no-thanks choice hides, the unanswered offer
		// is reported, and the no-reward path starts the death zone.
		if (!SecondChanceTaken && !notSkipped)
		{
			SM_NoThanksContainer.SetActive(false);
			AnalyticsManager.OneMoreChance_Shown(false, false);
			ReturnToNormalWithoutRewardAfterRwdVideo();
		}
	}

	/// <summary>
	/// GameOver runs only after the death zone has finished creeping on screen.
	/// </summary>
	private IEnumerator DeathZoneTakesOver()
	{
		ApplicationManager.instance.DeathZoneScript.DeathZoneCreepOnScreen();
		yield return new WaitForSeconds(ApplicationManager.instance.DeathZoneScript.DeathZoneCreepTime);
		GameOver();
	}

	/// <summary>
	/// Moves the menu buttons and unlock containers by 130 units, and the shop panels by 10, both
	/// scaled by screen height over 1920. At 1080 px that is 73.125 and 5.625. No-ads moves them
	/// down and destroys the banner. Ads move them up, request a fullscreen ad, and request a
	/// banner once the terms are accepted.
	/// </summary>
	private void RepositionUI()
	{
		MM_NoAd.gameObject.SetActive(!ApplicationManager.instance.NoAdsValue);
		float buttonsShift = 130f;
		float panelsShift = 10f;
		buttonsShift *= Screen.height / 1920f;
		panelsShift *= Screen.height / 1920f;
		if (ApplicationManager.instance.NoAdsValue)
		{
			MM_ButtonsHolder.transform.localPosition -= Vector3.up * buttonsShift;
			SSM_UnlockSkinChallengeContainer.transform.localPosition -= Vector3.up * buttonsShift;
			SSM_UnlockSkinCurrencyContainer.transform.localPosition -= Vector3.up * buttonsShift;
			SSM_UnlockSkinVideoContainer.transform.localPosition -= Vector3.up * buttonsShift;
			SSM_UnlockPackContainer.transform.localPosition -= Vector3.up * buttonsShift;
			SkinSelectionPanel01.gameObject.transform.localPosition -= Vector3.up * panelsShift;
			SkinSelectionPanel02.gameObject.transform.localPosition -= Vector3.up * panelsShift;
			SkinSelectionPanel03.gameObject.transform.localPosition -= Vector3.up * panelsShift;
			SkinSelectionPanel04.gameObject.transform.localPosition -= Vector3.up * panelsShift;
			XMediateManager.Instance.banner.Destroy();
		}
		else
		{
			MM_ButtonsHolder.transform.localPosition += Vector3.up * buttonsShift;
			SSM_UnlockSkinChallengeContainer.transform.localPosition += Vector3.up * buttonsShift;
			SSM_UnlockSkinCurrencyContainer.transform.localPosition += Vector3.up * buttonsShift;
			SSM_UnlockSkinVideoContainer.transform.localPosition += Vector3.up * buttonsShift;
			SSM_UnlockPackContainer.transform.localPosition += Vector3.up * buttonsShift;
			SkinSelectionPanel01.gameObject.transform.localPosition += Vector3.up * panelsShift;
			SkinSelectionPanel02.gameObject.transform.localPosition += Vector3.up * panelsShift;
			SkinSelectionPanel03.gameObject.transform.localPosition += Vector3.up * panelsShift;
			SkinSelectionPanel04.gameObject.transform.localPosition += Vector3.up * panelsShift;
			XMediateManager.Instance.RequestFullScreen();
			if (userSeeTUPP)
			{
				XMediateManager.Instance.RequestBanner();
			}
		}
	}

	/// <summary>
	/// Price labels are filled only after purchasing has initialised, since prices come from the
	/// purchasing script.
	/// </summary>
	private void InitUILinkedToPurchaser()
	{
		MM_NoAdPrice.text = ApplicationManager.instance.InAppPurchasingScript.GetNoAdsPrice();
		ApplicationManager.instance.ShopManagerScript.SeekPackPrice();
	}

	private void CloseMenu(GameObject menu)
	{
		menu.SetActive(false);
	}

	private void OpenMenu(GameObject menu)
	{
		menu.SetActive(true);
	}
}
