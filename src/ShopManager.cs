/*
 * Runs the skin shop: it wires each pack's UI to its skins and pack, previews a chosen skin on the
 * player, shows the unlock control that fits a locked skin, and records unlocks. Skins live in
 * AllSkins and are found by ID through SkinIDToListID. AllPacks and AllPackManagers are parallel
 * arrays indexed by pack number. RegisterPackButtons must run before UnlockPack, since it fills
 * the PackPurchaseButton reference that UnlockPack hides. Every unlock path ends in UnlockSkin,
 * which adds the ID to SkinUnlocked, sends analytics and saves through BackupManager.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
using UnityEngine.Events;
using System.Linq;


public class ShopManager: MonoBehaviour
{
    [Header("Gestion des objets")]
    public SkinScriptableObjectClass[] AllSkins;
    /// <summary>
    /// AllPacks and AllPackManagers are read with the same index, so entry i of each must describe
    /// the same pack.
    /// </summary>
    public PackScriptableObjectClass[] AllPacks;
    public PackManager[] AllPackManagers;
    /// <summary>
    /// SkinSelected only changes to an owned skin, so it holds the last owned choice to fall back
    /// to; ActualSkinSelected is the skin being previewed, which may be locked.
    /// </summary>
    public int SkinSelected;
    public int ActualSkinSelected;
    /// <summary>
    /// Skin IDs the player owns; UnlockSkin refuses IDs already present, so that path adds each ID
    /// at most once.
    /// </summary>
    public List<int> SkinUnlocked;
    /// <summary>
    /// Nothing in this class adds entries, so it must be filled before GetPlaceInList is first
    /// used.
    /// </summary>
    public Dictionary<int, int> SkinIDToListID = new Dictionary<int, int>();
    
    
    public void RegisterPackButtons()
    {

        for(int i = 0 ; i < AllPackManagers.Length; i++)
        {
            // Copy of i for the closure below: a lambda capturing the for variable itself would
            // see its final value, so every purchase button would report the same pack.
            int j = i;
            // SkinIds and SkinButtons of a pack manager are parallel: button k selects skin k.
            for(int k = 0; k <AllPackManagers[i].SkinIds.Length; k++)
            {
                // Declared inside the loop so each listener captures its own skin ID.
                int SkinID = AllPackManagers[i].SkinIds[k];
                AllSkins[GetPlaceInList(SkinID)].SkinButton = AllPackManagers[i].SkinButtons[k];
                AllSkins[GetPlaceInList(SkinID)].SkinButton.onClick.AddListener(delegate { ApplicationManager.instance.ShopManagerScript.SelectSkin(SkinID); });
            }
            AllPacks[i].BackgroundActual = AllPackManagers[i].Background;
            AllPacks[i].PackPurchaseButton = AllPackManagers[i].PurchaseButton;
            AllPackManagers[i].PurchaseButton.onClick.AddListener(delegate { ApplicationManager.instance.UiManagerScript.UnlockPackButtonClicked(j); });
            // The third child of the button's parent shows the price; it starts as "-", which
            // stays for pack 2 and is replaced by the configured price for packs 0 and 1.
            AllPackManagers[i].PurchaseButton.transform.parent.GetChild(2).GetComponent<Text>().text = "-";
            switch (j)
            {
                case 2:
                    //Void Pack is not available for now
                    break;
                case 1:
                    AllPackManagers[i].PurchaseButton.transform.parent.GetChild(2).GetComponent<Text>().text = AllPacks[i].PackPrice +" $";
                    break;
                case 0:
                    //Fantasy Pack is available at first
                    AllPackManagers[i].PurchaseButton.transform.parent.GetChild(2).GetComponent<Text>().text = AllPacks[i].PackPrice + " $";
                    break;
                default:
                    print("Incorrect pack number.");
                    break;
            }
        }
        
    }

    /// <summary>
    /// Writes to the same text slot as RegisterPackButtons but uses price strings from the in-app
    /// purchasing script, so calling it afterwards replaces the configured prices; pack 2 keeps its
    /// text.
    /// </summary>
    public void SeekPackPrice()
    {
        for(int i = 0 ; i < AllPackManagers.Length; i++)
        {
            switch (i)
            {
                case 2:
                    //Void Pack is not available for now
                    break;
                case 1:
                    AllPackManagers[i].PurchaseButton.transform.parent.GetChild(2).GetComponent<Text>().text = ApplicationManager.instance.InAppPurchasingScript.GetSeaWorldPackPrice();
                    break;
                case 0:
                    //Fantasy Pack is available at first
                    AllPackManagers[i].PurchaseButton.transform.parent.GetChild(2).GetComponent<Text>().text = ApplicationManager.instance.InAppPurchasingScript.GetFantasyPackPrice();
                    break;
                default:
                    print("Incorrect pack number.");
                    break;
            }
        }
    }


    public void GoToPreviousSelection()
    {
        // If the previewed skin is locked, the last owned skin is shown again; passing true keeps
        // this reselection out of the skin-selected analytics.
        if (!SkinUnlocked.Contains(ActualSkinSelected)) // Come back to the ID of the last skin selected
        {
            SelectSkin(SkinSelected, true);
        }
    }

    /// <summary>
    /// Shows skin ID on the player, then either confirms it as the selection if owned or shows the
    /// matching unlock control if locked.
    /// </summary>
    public void SelectSkin(int ID, bool ReturnPreviousSelection = false)
    {

        SoundManager.instance.PlayUIConfirm();
        int ShopIndex = GetPlaceInList(ID);
        

        //We set the button
        if (ApplicationManager.instance.PlayerScript != null && ActualSkinSelected != ID)
        {
            // Only a real choice of an owned skin counts toward totalSkinSelected and is logged.
            if(SkinUnlocked.Contains(ID) && !ReturnPreviousSelection)
            {
                ApplicationManager.instance.totalSkinSelected += 1;
                FireBaseManager.skinSelected(AllSkins[ShopIndex].name, ID, ApplicationManager.instance.totalSkinSelected);
            }
            // After the new skin is created it spins 359 degrees every 4 seconds at linear speed,
            // restarting forever; the id "ShopPlayerRotation" lets DOTween address this tween by
            // name.
            ApplicationManager.instance.PlayerScript.CreateNewSkin(ID);

            //Rotating the new skin
            ApplicationManager.instance.PlayerScript.ActualSkin.transform.DOLocalRotate(Vector3.up * 359, 4, RotateMode.WorldAxisAdd).SetLoops(-1, LoopType.Restart).SetEase(Ease.Linear).SetId("ShopPlayerRotation");
        }
        
        //Draw Buttons
        if (SkinUnlocked.Contains(ID))
        {
            SkinSelected = ID;
            ApplicationManager.instance.UiManagerScript.SelectFeedback(ShopIndex, false);
            ApplicationManager.instance.UiManagerScript.DisapearAllButtons();
        }
        else
        {
            ApplicationManager.instance.UiManagerScript.DisapearAllButtons();
            ApplicationManager.instance.UiManagerScript.SelectFeedback(ShopIndex, true);
            // objectWayOfBuying picks the control: 0 shows a currency price, 1 a video button with
            // progress, 2 a challenge button with progress, and 3 adds nothing.
            switch (AllSkins[ShopIndex].objectWayOfBuying)
            {
                case 3:
                    // IAPbutton already created on the scriptable Object
                    break;
                case 2:
                    ApplicationManager.instance.UiManagerScript.SetSkinChallengeUnlockButton("PlaceHolder", AllSkins[ShopIndex].objectWayOfBuyingValue, AllSkins[ShopIndex].ValueReachedByPlayer);
                    break;
                case 1:
                    ApplicationManager.instance.UiManagerScript.SetSkinVideoUnlockButton(AllSkins[ShopIndex].objectWayOfBuyingValue,AllSkins[ShopIndex].ValueReachedByPlayer);
                    break;
                case 0:
                    ApplicationManager.instance.UiManagerScript.SetSkinCurrencyUnlockButton(AllSkins[ShopIndex].objectWayOfBuyingValue);
                    break;
                default:
                    print("Incorrect way of buying.");
                    break;
            }
        }
    }

    /// <summary>
    /// Counts one watched video for the previewed skin. With objectWayOfBuyingValue 3, the first
    /// two calls reach 1 and 2 and only redraw the progress; the third reaches 3, then unlocks and
    /// selects the skin and hides the video panel.
    /// </summary>
    public void VideoToUnlockSkinComplete()
    {
        int ShopIndex = GetPlaceInList(ActualSkinSelected);
        AllSkins[ShopIndex].ValueReachedByPlayer++;
        if(AllSkins[ShopIndex].ValueReachedByPlayer < AllSkins[ShopIndex].objectWayOfBuyingValue)//Only add a video done for now, NOT THE SKIN
        {
            ApplicationManager.instance.UiManagerScript.SetSkinVideoUnlockButton(AllSkins[ShopIndex].objectWayOfBuyingValue, AllSkins[ShopIndex].ValueReachedByPlayer);
        }
        else
        {
            UnlockSkin(ActualSkinSelected);// Unlock skin
            SkinSelected = ActualSkinSelected;
            ApplicationManager.instance.UiManagerScript.SelectFeedback(ShopIndex, false);
            ApplicationManager.instance.UiManagerScript.SSM_UnlockSkinVideoContainer.gameObject.SetActive(false);
        }
    }

    public void UnlockSkin(int ID)
    {
        // The early return keeps duplicates out of SkinUnlocked and avoids sending the unlock
        // event or saving twice.
        if(SkinUnlocked.Contains(ID))
        {
            return;
        }

        // Way 0 has no case of its own, so it reaches default and keeps "Currency".
        string wayOfUnlockingName = "Currency";
        switch (AllSkins[GetPlaceInList(ID)].objectWayOfBuying)
        {
            case 3:
                wayOfUnlockingName = "USD";
                break;
            case 2:
                wayOfUnlockingName = "Challenge";
                break;
            case 1:
                wayOfUnlockingName = "Video";
                break;
            default:
                print("Incorrect intelligence level.");
                break;
        }

        //Search for the skin's cost
        float skinCost = 0.0f;
        // For ways 0 to 2 the reported cost is objectWayOfBuyingValue; for way 3 it is the price
        // of the first pack that lists the ID, or 0 if none does.
        if(AllSkins[GetPlaceInList(ID)].objectWayOfBuying < 3)
        {
            skinCost = AllSkins[GetPlaceInList(ID)].objectWayOfBuyingValue;
        }
        else
        {
            for (int j = 0; j < AllPacks.Length; j++)
            {
                if (AllPacks[j].SkinIDs.Contains(ID))
                {
                    skinCost = AllPacks[j].PackPrice;
                    break;
                }
            }
        }
        // SkinUnlocked.Count is read before the Add below, so it reports how many skins were owned
        // before this one.
        FireBaseManager.skinUnlocked(AllSkins[GetPlaceInList(ID)].name, ID, 
            wayOfUnlockingName, skinCost, SkinUnlocked.Count, ApplicationManager.instance.SoftCurrency); 
        SkinUnlocked.Add(ID);// Add to skin unlocked


        // Equality means the event is sent only on the unlock that brings the count to 10, not on
        // later ones.
        if (SkinUnlocked.Count == 10)
        {
            AppsFlyerManager.GoodPlayer();
        }

        ApplicationManager.instance.UiManagerScript.SkinUnlocked(GetPlaceInList(ID));//Change the drawing on the shop with the placeholder
        // Saves after each skin, so UnlockPack saves once per newly unlocked skin and once more at
        // the end.
        BackupManager.Save();
    }

    /// <summary>
    /// Missing IDs are not reported: TryGetValue leaves temp at 0, so an unknown ID resolves to the
    /// first entry of AllSkins.
    /// </summary>
    public int GetPlaceInList(int ObjectID)
    {
        int temp;
        SkinIDToListID.TryGetValue(ObjectID, out temp);

        return temp;
    }

    public void UnlockPack(int ID)//ID is the path in the skin pack list
    {

        for (int i = 0; i < AllPacks[ID].SkinIDs.Length; i++)
        {
            // If any skin of the pack is already owned, the method returns and nothing about the
            // pack changes.
            if (SkinUnlocked.Contains(AllPacks[ID].SkinIDs[i]))
            {
                return;
            }
        }
            
        //Hide the purchase button
        AllPacks[ID].PackPurchaseButton.transform.parent.gameObject.SetActive(false);

        //AppsFlyers event
        switch (ID)
        {
            case 2:
                AppsFlyerManager.IAPSkinPack3();
                break;
            case 1:
                AppsFlyerManager.IAPSkinPack2();
                break;
            case 0:
                AppsFlyerManager.IAPSkinPack1();
                break;
            default:
                print("Incorrect Pack ID.");
                break;
        }
        //unlocking the skins
        for (int i = 0; i < AllPacks[ID].SkinIDs.Length; i++)
        {
            UnlockSkin(AllPacks[ID].SkinIDs[i]);
        }

        // Copies the previewed skin into SkinSelected and shows it as owned in the shop.
        SkinSelected = ActualSkinSelected;
        ApplicationManager.instance.UiManagerScript.SelectFeedback(GetPlaceInList(SkinSelected), false);
        ApplicationManager.instance.UiManagerScript.SSM_UnlockPackContainer.gameObject.SetActive(false);
        BackupManager.Save();
    }
}
