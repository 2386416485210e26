/*
 * Tests the game's menu, store and purchase flow by loading scenes, clicking through the harness's
 * Run command, and then checking printed output, PlayerPrefs and which objects are shown. Each
 * test loads its own scenes. UnityPurchasing.pays decides whether a purchase is declined or
 * granted.
 */
using System.Linq;
using ChartboostSDK;
using UnityEngine;
using UnityEngine.Purchasing;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

public class MenuTests : GameTest {

	/// <summary>
	/// The order matches the grants array in APaidPurchaseGrantsItsProduct, index for index.
	/// </summary>
	static readonly string[] Buys = { "BuyMix1", "BuyGold1", "BuyChest1", "BuyGem1", "BuyGem2", "BuyToken1", "BuyUpgrade1", "BuyUpgrade2" };

	[Fact]
	public void TheMenuOpensScenesAppsAndAddressesAndResetsThePosition () {
		// Anything this call prints before a scene loads is captured and discarded.
		Printed (() => Chartboost.showMoreApps (CBLocation.Default));
		Load (0);
		Assert.True (Chartboost.hasMoreApps (CBLocation.Default));
		Assert.Contains ("Chartboost: more apps Default shown", Printed (() => Run ("click Menu moreApps")));
		Assert.False (Chartboost.hasMoreApps (CBLocation.Default));
		string printed = Printed (() => {
			Run ("click Menu openFB");
			Run ("wait 1");
			Run ("click Menu openTwitter");
			// The app opens: no frame runs while it has the foreground.
			Engine.clock += 5;
			Run ("wait 1");
			Run ("click Menu openForum");
		});
		// Three clicks give four URLs because the Facebook click opens both an app link and a web
		// link. Only lines starting with "OpenURL " are compared, with that 8-character prefix cut
		// off and the rest trimmed.
		Assert.Equal (new [] { "fb://profile/100000000000001", "https://www.facebook.com/bravitor", "twitter://user?screen_name=bravitor", "http://forums.toucharcade.com/showthread.php?t=287505" },
			printed.Split ('\n').Where (l => l.StartsWith ("OpenURL ")).Select (l => l.Substring (8).Trim ()));
		PlayerPrefs.SetFloat ("1playerPosX", 4);
		PlayerPrefs.SetFloat ("1playerPosZ", 5);
		Run ("click Menu resetPosition");
		Assert.True (PlayerPrefs.HasKey ("1playerPosX") && PlayerPrefs.HasKey ("1playerPosZ"));
		// The keys must still exist and sum to zero after holding 4 and 5.
		Assert.Equal (0, PlayerPrefs.GetFloat ("1playerPosX") + PlayerPrefs.GetFloat ("1playerPosZ"));
		Run ("click Menu gotoScene 2");
		Assert.Equal (2, SceneManager.GetActiveScene ().buildIndex);
	}

	[Fact]
	public void TheMenuSoundAndOnePurchaserStayAcrossScenes () {
		Load (0);
		Load (1);
		Assert.True (Shown ("MenuSound"));
		Assert.Single (Object.FindObjectsOfType (typeof(Purchaser)));
		Load (0);
		Assert.Single (Object.FindObjectsOfType (typeof(Purchaser)));
	}

	[Fact]
	public void TheStorePageShowsInSceneSixAndEveryPurchaseAnswersUnpaid () {
		PlayerPrefs.SetInt ("Upgrade1", 1);
		Load (0);
		Assert.False (Shown ("StorePage"));
		Load (6);
		Assert.True (Shown ("StorePage"));
		// Setting Upgrade1 to 1 before loading makes the store hide that button.
		Assert.True (!Shown ("Upgrade1Button") && Shown ("Upgrade2Button"));
		Text window = Get<Text> ("WindowText");
		foreach (string buy in Buys) {
			Program.Run ("click Purchaser " + buy);
			// The decline only arrives on the next Engine.Frame, so PleaseWait shows until then.
			Assert.True (Shown ("PleaseWait") && !Shown ("Window"));
			Engine.Frame ();
			Assert.True (!Shown ("PleaseWait") && Shown ("Window"));
			Assert.Equal ("Purchase failed, PurchaseFailureReason:\nPaymentDeclined", window.text);
		}
		// A declined purchase must not write rewards or RemoveAds.
		Assert.False (PlayerPrefs.HasKey ("RemoveAds") || PlayerPrefs.HasKey ("playerGold") || PlayerPrefs.HasKey ("Upgrade2"));
		Run ("click Purchaser RestorePurchases");
		Assert.Equal ("RestorePurchases FAIL. Not supported on this platform. Current = LinuxPlayer", window.text);
		Load (0);
		Assert.False (Shown ("StorePage"));
	}

	[Fact]
	public void APaidPurchaseGrantsItsProduct () {
		Load (0);
		Load (6);
		UnityPurchasing.pays = true;
		string[] keys = { "playerGold", "playerLoot", "playerGem", "playerToken", "Upgrade1", "Upgrade2" };
		string[] grants = { "playerGold 5000 playerLoot 10", "playerGold 5000", "playerLoot 10", "playerGem 150", "playerGem 500", "playerToken 50", "Upgrade1 1", "Upgrade2 1" };
		Text window = Get<Text> ("WindowText");
		for (int n = 0; n < Buys.Length; n++) {
			// Clearing the prefs here means each check sees only one product's grants.
			PlayerPrefs.DeleteAll ();
			Run ("click Purchaser " + Buys [n]);
			Assert.Equal ("Item Bought.", window.text);
			string[] granted = grants [n].Split (' ');
			// For BuyMix1, granted is playerGold 5000 playerLoot 10, so the expected values run
			// 5000, 10, 0, 0, 0, 0 in the order of keys.
			Assert.Equal (keys.Select (k => granted.Contains (k) ? int.Parse (granted [System.Array.IndexOf (granted, k) + 1]) : 0), keys.Select (PlayerPrefs.GetInt));
			Assert.Equal (1, PlayerPrefs.GetInt ("RemoveAds"));
		}
		Assert.False (Shown ("Upgrade1Button") || Shown ("Upgrade2Button"));
		// Calling ProcessPurchase directly with an id outside the store's products should report
		// that id in the window.
		Get<Purchaser> ("Purchaser").ProcessPurchase (new PurchaseEventArgs { purchasedProduct = new Product { definition = new ProductDefinition { id = "Unknown" } } });
		Assert.Equal ("ProcessPurchase: FAIL. Unrecognized product:\n'Unknown'", window.text);
	}
}
