// Stand-in for Prime31's Android plug-ins (Chartboost, Facebook, Twitter, Etcetera, Google billing)
// and the ad, sign-in, billing and dialog services behind them, not the plug-ins themselves: each
// call prints what it is asked to do and raises the events the game listens to. Logins succeed and
// posts report success unless a test sets a failing step; billing answers unpaid, with nothing
// owned, unless a test adds the product to what is owned or paid for.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using Prime31;

namespace Prime31
{
	public class P31Error
	{
		public string message;

		public P31Error(string message)
		{
			this.message = message;
		}

		public override string ToString()
		{
			return message;
		}
	}

	public static class Utils
	{
		public static void logObject(object obj)
		{
			IDictionary dictionary = obj as IDictionary;
			if (dictionary == null)
				Console.WriteLine(obj);
			else
				foreach (DictionaryEntry entry in dictionary)
					Console.WriteLine(entry.Key + ": " + entry.Value);
		}
	}
}

public static class ChartboostAndroidManager
{
	public static Action<string> didFailToCacheInterstitialEvent, didCacheInterstitialEvent, didFailToCacheMoreAppsEvent, didCacheMoreAppsEvent;
	public static Action<string, string> didFinishInterstitialEvent, didFinishMoreAppsEvent;
}

public static class ChartboostAndroid
{
	public static void init(string appId, string appSignature, bool shouldRequestInterstitialsInFirstSession)
	{
		Console.WriteLine("Chartboost: init " + appId);
	}

	public static void setImpressionsUseActivities(bool impressionsUseActivities)
	{
		Console.WriteLine("Chartboost: impressions use activities " + impressionsUseActivities);
	}

	public static void cacheInterstitial(string location)
	{
		Console.WriteLine("Chartboost: cache interstitial " + location);
		// In this stub the event fires inside the call itself. The Prime31 plug-ins raise their
		// manager events later, from native callbacks, and the same holds for every event raised
		// below.
		ChartboostAndroidManager.didCacheInterstitialEvent?.Invoke(location);
	}

	/// <summary>The player closes the ad at once.</summary>
	public static void showInterstitial(string location)
	{
		Console.WriteLine("Chartboost: show interstitial " + location);
		// This stub always finishes at once with "closed". Chartboost instead shows the ad and
		// reports only when the player dismisses or taps it.
		ChartboostAndroidManager.didFinishInterstitialEvent?.Invoke(location, "closed");
	}
}

public enum FacebookSessionLoginBehavior
{
	SuppressSSO
}

public enum FacebookSessionDefaultAudience
{
	Everyone
}

public static class FacebookManager
{
	public static Action sessionOpenedEvent, reauthorizationSucceededEvent;
	public static Action<P31Error> loginFailedEvent, reauthorizationFailedEvent, shareDialogFailedEvent;
	public static Action<Dictionary<string, object>> shareDialogSucceededEvent;
}

public static class FacebookAndroid
{
	/// <summary>Set by a test: "login", "publish", "dialog" fail; "cancel" closes the dialog unposted.</summary>
	public static string failStep;
	/// <summary>The session the phone holds; empty until a login.</summary>
	public static readonly List<string> sessionPermissions = new List<string>();

	public static void init(bool printDebugOutput)
	{
		Console.WriteLine("Facebook: init");
	}

	public static bool isSessionValid()
	{
		return sessionPermissions.Count > 0;
	}

	public static List<string> getSessionPermissions()
	{
		return new List<string>(sessionPermissions);
	}

	public static void setSessionLoginBehavior(FacebookSessionLoginBehavior loginBehavior)
	{
		Console.WriteLine("Facebook: login behavior " + loginBehavior);
	}

	public static void loginWithReadPermissions(string[] permissions)
	{
		Console.WriteLine("Facebook: login with read permissions " + string.Join(",", permissions));
		if (failStep == "login")
		{
			FacebookManager.loginFailedEvent?.Invoke(new P31Error("login failed"));
			return;
		}
		sessionPermissions.AddRange(permissions);
		FacebookManager.sessionOpenedEvent?.Invoke();
	}

	public static void reauthorizeWithPublishPermissions(string[] permissions, FacebookSessionDefaultAudience defaultAudience)
	{
		Console.WriteLine("Facebook: ask for publish permissions " + string.Join(",", permissions));
		if (failStep == "publish")
		{
			FacebookManager.reauthorizationFailedEvent?.Invoke(new P31Error("permission refused"));
			return;
		}
		sessionPermissions.AddRange(permissions);
		FacebookManager.reauthorizationSucceededEvent?.Invoke();
	}

	public static void showFacebookShareDialog(Dictionary<string, object> parameters)
	{
		Console.WriteLine("Facebook: share dialog " + string.Join(", ", parameters.Select(p => p.Key + "=" + p.Value)));
		if (failStep == "dialog")
		{
			FacebookManager.shareDialogFailedEvent?.Invoke(new P31Error("share dialog failed"));
			return;
		}
		Dictionary<string, object> result = new Dictionary<string, object>();
		result["com.facebook.platform.extra.DID_COMPLETE"] = "true";
		result["com.facebook.platform.extra.COMPLETION_GESTURE"] = failStep == "cancel" ? "cancel" : "post";
		FacebookManager.shareDialogSucceededEvent?.Invoke(result);
	}
}

public static class TwitterManager
{
	public static Action<object> requestDidFinishEvent;
	public static Action<string> requestDidFailEvent, loginFailedEvent, loginSucceededEvent;
}

public static class TwitterAndroid
{
	/// <summary>Set by a test: "login" or "post" fails.</summary>
	public static string failStep;
	public static bool loggedIn;

	public static void init(string consumerKey, string consumerSecret, string callbackUrlScheme)
	{
		Console.WriteLine("Twitter: init " + consumerKey);
	}

	public static bool isLoggedIn()
	{
		return loggedIn;
	}

	public static void showLoginDialog(bool useExternalBrowserForAuthentication)
	{
		Console.WriteLine("Twitter: login dialog");
		if (failStep == "login")
		{
			TwitterManager.loginFailedEvent?.Invoke("login failed");
			return;
		}
		loggedIn = true;
		TwitterManager.loginSucceededEvent?.Invoke("player");
	}

	public static void postStatusUpdate(string status)
	{
		Console.WriteLine("Twitter: post " + status);
		if (failStep == "post")
			TwitterManager.requestDidFailEvent?.Invoke("post failed");
		else
			TwitterManager.requestDidFinishEvent?.Invoke(status);
	}
}

public static class EtceteraAndroidManager
{
	public static Action askForReviewRemindMeLaterEvent, askForReviewDontAskAgainEvent, askForReviewWillOpenMarketEvent;
}

public static class EtceteraAndroid
{
	static string dialog;

	public static void showAlert(string title, string message, string positiveButton)
	{
		Console.WriteLine("Alert: " + title + ": " + message + " [" + positiveButton + "]");
		dialog = "alert";
	}

	public static void hideProgressDialog()
	{
		Console.WriteLine("Etcetera: hide progress dialog");
	}

	/// <summary>Stays open until answered: rate, later or never.</summary>
	public static void askForReviewNow(string title, string message, bool isAmazonAppStore)
	{
		Console.WriteLine("Review prompt: " + title + " " + message + " [rate, later, never]");
		dialog = "review";
	}

	/// <summary>For the host: the player answers the open dialog.</summary>
	public static void press(string answer)
	{
		Console.WriteLine(dialog == null ? "No dialog is open" : "Pressed " + answer);
		Action answered = null;
		if (dialog == "review")
		{
			if (answer == "rate") answered = EtceteraAndroidManager.askForReviewWillOpenMarketEvent;
			if (answer == "later") answered = EtceteraAndroidManager.askForReviewRemindMeLaterEvent;
			if (answer == "never") answered = EtceteraAndroidManager.askForReviewDontAskAgainEvent;
		}
		dialog = null;
		answered?.Invoke();
	}
}

public class GooglePurchase
{
	/// <summary>
	/// This stub carries only productId. Prime31's GooglePurchase also has an order id, a purchase
	/// token, a state and more.
	/// </summary>
	public string productId;
}

/// <summary>
/// This stub is empty, while Prime31's GoogleSkuInfo carries title, price and description.
/// queryInventory below always sends an empty list of them.
/// </summary>
public class GoogleSkuInfo
{
}

public static class GoogleIABManager
{
	public static Action billingSupportedEvent;
	public static Action<string> billingNotSupportedEvent, queryInventoryFailedEvent, consumePurchaseFailedEvent;
	public static Action<List<GooglePurchase>, List<GoogleSkuInfo>> queryInventorySucceededEvent;
	public static Action<string, string> purchaseCompleteAwaitingVerificationEvent;
	public static Action<GooglePurchase> purchaseSucceededEvent, consumePurchaseSucceededEvent;
	public static Action<string, int> purchaseFailedEvent;
}

public static class GoogleIAB
{
	/// <summary>Products the account owns, and products a purchase will be paid for: a test's own.</summary>
	public static readonly List<string> owned = new List<string>(), paid = new List<string>();

	public static void init(string publicKey)
	{
		Console.WriteLine("Google billing: init");
	}

	public static void queryInventory(string[] skus)
	{
		Console.WriteLine("Google billing: query inventory " + string.Join(",", skus));
		List<GooglePurchase> purchases = owned.Where(skus.Contains).Select(sku => new GooglePurchase { productId = sku }).ToList();
		GoogleIABManager.queryInventorySucceededEvent?.Invoke(purchases, new List<GoogleSkuInfo>());
	}

	public static void purchaseProduct(string sku)
	{
		Console.WriteLine("Google billing: purchase " + sku);
		if (!paid.Contains(sku))
		{
			GoogleIABManager.purchaseFailedEvent?.Invoke("Purchase not paid: " + sku, 1);
			return;
		}
		owned.Add(sku);
		GoogleIABManager.purchaseSucceededEvent?.Invoke(new GooglePurchase { productId = sku });
	}

	public static void consumeProduct(string sku)
	{
		Console.WriteLine("Google billing: consume " + sku);
		owned.Remove(sku);
		// This stub succeeds even for a product that is not owned. Google Play refuses that
		// consume, and the plug-in then raises consumePurchaseFailedEvent.
		GoogleIABManager.consumePurchaseSucceededEvent?.Invoke(new GooglePurchase { productId = sku });
	}
}
