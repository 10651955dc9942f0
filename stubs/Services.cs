// Stand-ins for the device services that are not rebuilt here: store billing (ProductPurchase), Game Center
// (GameNetworks) and the Facebook/Twitter poster (SocialNetworks). Small working replacements written from
// the game's callers: there is no store and no account here, so nothing is paid and nobody signs in.
using System;
using System.Collections.Generic;
using UnityEngine;

public class ProductPurchase
{
	static ProductPurchase instance;

	public static ProductPurchase Instance
	{
		get { return instance ?? (instance = new ProductPurchase()); }
		set { instance = value; }
	}

	public static event Action<string> purchaseFailedEvent;
	public static event Action<string> purchaseCancelledEvent;
	public static event Action<string, string, int> purchaseSuccessfulEvent;

	// Every request is answered unpaid, through the failed event.
	public virtual void PurchaseProduct(string productId, int quantity)
	{
		Debug.Log("[billing] purchase " + productId + " x" + quantity + ": no store here, unpaid");
		if (purchaseFailedEvent != null)
			purchaseFailedEvent("unpaid: " + productId);
	}
}

public class GameNetworks
{
	static GameNetworks instance;

	public static GameNetworks Instance
	{
		get { return instance ?? (instance = new GameNetworks()); }
	}

	public static bool gameCenterEnabled = false;
	public bool isThirdPartyNetworkReady = false;
	public List<string> reportedAchievements = new List<string>();

	// Nobody is signed in: the report is logged and kept, not sent.
	public void ReportAchievement(string key, bool completed)
	{
		Debug.Log("[gamecenter] achievement " + key + (completed ? " completed" : "") + " kept, nobody signed in");
		reportedAchievements.Add(key);
	}
}

public class SocialNetworks
{
	public void ShowFacebookLoginOrPostMessage(string name, string link, string caption, string picture, string description)
	{
		Debug.Log("[social] facebook: " + string.Join(" | ", name, link, caption, picture, description));
	}

	public void ShowTwitterLoginOrPostMessage(string message)
	{
		Debug.Log("[social] twitter: " + message);
	}
}
