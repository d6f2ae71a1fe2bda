/*
 * Runs in-app purchases and restores through Google Play billing. Both kinds of request start with
 * an inventory query for GS.InAppsID, and productID and isRestore carry the request into the
 * asynchronous callbacks. For a purchase, owned consumables are consumed, an owned non-consumable
 * that matches productID is granted at once, and otherwise a purchase is started. For a restore,
 * owned non-consumables are granted again. Granting saves GS.PlayerProgress, returns the layer to
 * "Store" and hides the progress indicator. Handlers are attached in OnEnable and detached in
 * OnDisable.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using IxlaVel.Gaming.Engine;

[DisallowMultipleComponent]
public class GoogleInApps : MonoBehaviour
{
	string productID;
	bool isRestore;
	exSpriteFont exCoinsYouHave;
	/// <summary>
	/// Ids are tested with Contains(id + ","), so every id, the last one included, needs a trailing
	/// comma. Any id not listed is treated as consumable and consumed.
	/// </summary>
	string nonConsuableProducts = "mytunes.removeads,";
    void Awake()
    {
        NotificationCentre.Instance.AddObserver(this, "RestorePurchase");
        NotificationCentre.Instance.AddObserver(this, "PurchaseCoin");
        isRestore = false;
        GoogleIAB.init("GOOGLE_PLAY_PUBLIC_KEY_PLACEHOLDER");
    }

    void OnEnable()
    {
        // Listen to all billing events
        GoogleIABManager.billingSupportedEvent += billingSupportedEvent;
        GoogleIABManager.billingNotSupportedEvent += billingNotSupportedEvent;
        GoogleIABManager.queryInventorySucceededEvent += queryInventorySucceededEvent;
        GoogleIABManager.queryInventoryFailedEvent += queryInventoryFailedEvent;
        GoogleIABManager.purchaseCompleteAwaitingVerificationEvent += purchaseCompleteAwaitingVerificationEvent;
        GoogleIABManager.purchaseSucceededEvent += purchaseSucceededEvent;
        GoogleIABManager.purchaseFailedEvent += purchaseFailedEvent;
        GoogleIABManager.consumePurchaseSucceededEvent += consumePurchaseSucceededEvent;
        GoogleIABManager.consumePurchaseFailedEvent += consumePurchaseFailedEvent;

    }

    void OnDisable()
    {
        // Remove all event handlers
        GoogleIABManager.billingSupportedEvent -= billingSupportedEvent;
        GoogleIABManager.billingNotSupportedEvent -= billingNotSupportedEvent;
        GoogleIABManager.queryInventorySucceededEvent -= queryInventorySucceededEvent;
        GoogleIABManager.queryInventoryFailedEvent -= queryInventoryFailedEvent;
        GoogleIABManager.purchaseCompleteAwaitingVerificationEvent -= purchaseCompleteAwaitingVerificationEvent;
        GoogleIABManager.purchaseSucceededEvent -= purchaseSucceededEvent;
        GoogleIABManager.purchaseFailedEvent -= purchaseFailedEvent;
        GoogleIABManager.consumePurchaseSucceededEvent -= consumePurchaseSucceededEvent;
        GoogleIABManager.consumePurchaseFailedEvent -= consumePurchaseFailedEvent;

    }

    /// <summary>
    /// With no connection it alerts and returns, leaving isRestore as it was. Otherwise the query
    /// result takes the restore branches of queryInventorySucceededEvent.
    /// </summary>
    public void RestorePurchase()
    {
        if (!GameEngine.IsInternetConnection())
        {
            EtceteraAndroid.hideProgressDialog();
            productID = null;
            EtceteraAndroid.showAlert("Restore Purchase", "Internet Connection Not Available", "OK");
            return;
        }
        isRestore = true;
        Debug.Log("IS Restore is called");
        GoogleIAB.queryInventory(GS.InAppsID);
    }

    /// <summary>
    /// Acts only while the layer is "Store". Switching to "Wait" first means further taps are
    /// ignored until a callback sets "Store" again.
    /// </summary>
    IEnumerator PurchaseCoin(ButtonEventArgs productId)
    {
        Debug.Log("productId" + productId.Data);
        if (IxlaVel.Gaming.Engine.GameEngine.CurrentLayer == "Store")
        {
            GameEngine.CurrentLayer = "Wait";
            Debug.Log("PurchaseCoins Called:" +productId.Data);
            GS.ProgressIndicator(true);
            yield return new WaitForSeconds(0.05f);
            PurchaseItem(productId.Data);
        }
    }

    /// <summary>
    /// With no connection it undoes what PurchaseCoin set: the layer goes back to "Store" and the
    /// indicator is hidden. Otherwise it records the id and clears isRestore so the query result
    /// follows the purchase path.
    /// </summary>
    private void PurchaseItem(string args)
    {
        Debug.Log("PurchaseItem Called:" + args);
        if (!GameEngine.IsInternetConnection())
        {
            EtceteraAndroid.hideProgressDialog();
            productID = null;
            EtceteraAndroid.showAlert("Purchase", "Internet Connection Not Available", "OK");
            GameEngine.CurrentLayer = "Store";
            GS.ProgressIndicator(false);
            return;
        }
        productID = args;
        isRestore = false;
        Debug.Log("Trying to queryInventory:" + args);
        GoogleIAB.queryInventory(GS.InAppsID);
        Debug.Log("completed queryInventory:" + args);

    }

    /// <summary>
    /// Ids that are not non-consumable are consumed here. Only the remove-ads id changes progress,
    /// by turning IsShowAds off. Every call resets the layer, asks for the store coins to refresh,
    /// hides the indicator and saves.
    /// </summary>
    void purchaseSucceeded(string data)
    {
        if (!nonConsuableProducts.Contains(data + ","))
        {
            GoogleIAB.consumeProduct(data);
        }
        Debug.Log("MainMenu - purchased product: " + data);
        switch (data)
        {
            case "mytunes.removeads":
                GS.PlayerProgress.IsShowAds = false;
                EtceteraAndroid.showAlert("MyTunes", "Purchase of Remove Ads is Successful", "OK");
                break;
        }
        GameEngine.CurrentLayer = "Store";
        NotificationCentre.Instance.PostNotification(new Notification(this, "SetStoreCoins"));
        GS.ProgressIndicator(false);
        GS.SavePlayerPreferences();
    }

    void billingSupportedEvent()
    {
        Debug.Log("billingSupportedEvent");
    }

    void billingNotSupportedEvent(string error)
    {
        Debug.Log("billingNotSupportedEvent: " + error);
    }

    /// <summary>
    /// Example: the user buys remove-ads while already owning it and one consumable. The consumable
    /// is consumed, the loop reaches remove-ads, which matches productID, and it is granted without
    /// a new purchase.
    /// </summary>
    void queryInventorySucceededEvent(List<GooglePurchase> purchases, List<GoogleSkuInfo> skus)
    {
        Debug.Log("Query Inventory Success" + purchases.Count + " : " + skus.Count);
        EtceteraAndroid.hideProgressDialog();
        Debug.Log(string.Format("queryInventorySucceededEvent. total purchases: {0}, total skus: {1}", purchases.Count, skus.Count));
        if (purchases == null || skus == null)
        {
            EtceteraAndroid.showAlert("Purchase Failed", "Not able to retrive purchse list from Google, please try after some time.", "Ok");
            return;
        }
        if (purchases.Count <= 0 && !isRestore)
        {
            GoogleIAB.purchaseProduct(productID);
        }
        else if (purchases.Count > 0 && !isRestore)
        {
            // A non-consumable that differs from productID is skipped. If the loop ends without a
            // match, the purchase goes ahead.
            for (int loopCounter = 0; loopCounter < purchases.Count; loopCounter++)
            {
                Debug.Log("Consumable product:::::::::::::::::::::" + purchases[loopCounter].productId);
                if (!nonConsuableProducts.Contains(purchases[loopCounter].productId + ","))
                {
                    GoogleIAB.consumeProduct(purchases[loopCounter].productId);
                }
                else if (productID == purchases[loopCounter].productId)
                {
                    purchaseSucceeded(purchases[loopCounter].productId);
                    Debug.Log("NonConsumable product:>>>>>>>>>>>>" + purchases[loopCounter].productId);
                    return;
                }
            }
            Debug.Log("productID???????" + productID);
            GoogleIAB.purchaseProduct(productID);
        }
        else if (isRestore && purchases.Count > 0)
        {
             
                // Each owned non-consumable goes through purchaseSucceeded, which can show its own
                // alert before the single restore alert below.
                for (int loopcount = 0; loopcount < purchases.Count; loopcount++)
                {
                    if (!nonConsuableProducts.Contains(purchases[loopcount].productId + ","))
                    {
                        GoogleIAB.consumeProduct(purchases[loopcount].productId);
                    }
                    else
                    {
                        Debug.Log("Hi.....");
                        purchaseSucceeded(purchases[loopcount].productId);


                    }
                }
                EtceteraAndroid.showAlert("Congratulation!", "Restore Sucessfully.", "Ok");
                isRestore = false;
        }
        else if (purchases.Count <= 0 && isRestore)
        {
            // A restore with nothing owned only reports that and clears the flag.
            Debug.Log("Nothing to Restore");
            EtceteraAndroid.showAlert("Sorry!", "There are nothing to Restore.", "Ok");
            isRestore = false;
        }
    }

    /// <summary>
    /// On a purchase, a failed query still tries to buy productID. On a restore, the error is shown
    /// and the store state is brought back.
    /// </summary>
    void queryInventoryFailedEvent(string error)
    {
        Debug.Log("GameEngine.CurrentLayer>>>>>>>>>>"+ GameEngine.CurrentLayer +"<<<queryInventoryFailedEvent: " + error);
        if (!isRestore)
        {
           GoogleIAB.purchaseProduct(productID);
        }
        else
        {
            EtceteraAndroid.showAlert("MyTunes", error, "OK");
            GameEngine.CurrentLayer = "Store";
            GS.ProgressIndicator(false);
        }
    }

    void purchaseCompleteAwaitingVerificationEvent(string purchaseData, string signature)
    {
        Debug.Log("purchaseCompleteAwaitingVerificationEvent. purchaseData: " + purchaseData + ", signature: " + signature);
    }

    /// <summary>
    /// Uses the same granting path as an owned product found by the inventory query.
    /// </summary>
    void purchaseSucceededEvent(GooglePurchase purchase)
    {
        GS.ProgressIndicator(false);
        purchaseSucceeded(purchase.productId);
    }

    void purchaseFailedEvent(string error, int response)
    {
        Debug.Log("MainMenu - purchase failed with error: " + error + "response:" + response);
        EtceteraAndroid.showAlert("MyTunes", error, "OK");
        GameEngine.CurrentLayer = "Store";
        GS.ProgressIndicator(false);
    }

    /// <summary>
    /// Consume results are only logged, and granting does not wait for them.
    /// </summary>
    void consumePurchaseSucceededEvent(GooglePurchase purchase)
    {
        Debug.Log("consumePurchaseSucceededEvent: " + purchase.productId);
    }

    void consumePurchaseFailedEvent(string error)
    {
        Debug.Log("consumePurchaseFailedEvent: " + error);
    }
}
