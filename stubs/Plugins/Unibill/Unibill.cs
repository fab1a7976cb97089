// Stand-in for the Unibill plugin (in-app purchases). No store is reached: the inventory comes
// from the Resources item "unibillInventory" and every purchase is answered by the billing
// service, which here answers unpaid (onPurchaseFailed), a second after the request.
using System.Collections.Generic;
using System.Text.Json;
using UnityEngine;

public enum UnibillState
{
	SUCCESS,
	SUCCESS_WITH_ERRORS,
	CRITICAL_ERROR,
}

public class PurchasableItem
{
	public string Id;
	public string name;
}

/// <summary>The platform's billing: it answers whether a purchase was paid, and it never is.</summary>
public class BillingService
{
	public virtual bool Purchase(PurchasableItem item)
	{
		return false;
	}
}

public static class Unibiller
{
	public static System.Action<UnibillState> onBillerReady;
	public static System.Action<bool> onTransactionsRestored;
	public static System.Action<PurchasableItem> onPurchaseCancelled;
	public static System.Action<PurchasableItem> onPurchaseFailed;
	public static System.Action<PurchasableItem> onPurchaseComplete;
	public static BillingService billing = new BillingService();
	static readonly Dictionary<string, int> s_PurchaseCounts = new Dictionary<string, int>();
	static PurchasableItem[] s_Items;

	/// <summary>The items of the inventory, in its order.</summary>
	public static PurchasableItem[] AllPurchasableItems
	{
		get
		{
			if (s_Items == null)
			{
				List<PurchasableItem> items = new List<PurchasableItem>();
				TextAsset inventory = (TextAsset)Resources.Load("unibillInventory");
				foreach (JsonElement e in JsonDocument.Parse(inventory.text).RootElement.GetProperty("purchasableItems").EnumerateArray())
					items.Add(new PurchasableItem { Id = e.GetProperty("id").GetString(), name = e.GetProperty("name").GetString() });
				s_Items = items.ToArray();
			}
			return s_Items;
		}
	}

	public static void Initialise()
	{
		UnibillState state = AllPurchasableItems.Length > 0 ? UnibillState.SUCCESS : UnibillState.CRITICAL_ERROR;
		PluginAnswers.Queue(0f, () =>
		{
			if (onBillerReady != null)
				onBillerReady(state);
		});
	}

	public static void initiatePurchase(PurchasableItem item)
	{
		PluginAnswers.Queue(1f, () =>
		{
			if (billing.Purchase(item))
			{
				s_PurchaseCounts[item.Id] = GetPurchaseCount(item) + 1;
				if (onPurchaseComplete != null)
					onPurchaseComplete(item);
			}
			else if (onPurchaseFailed != null)
				onPurchaseFailed(item);
		});
	}

	public static int GetPurchaseCount(PurchasableItem item)
	{
		int count;
		return s_PurchaseCounts.TryGetValue(item.Id, out count) ? count : 0;
	}
}
