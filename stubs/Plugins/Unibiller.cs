// Stand-in for the billing plug-in. Initialise reads the products, one id a line, from
// Resources/unibillInventory.txt under the data path and reports ready. It always answers
// unpaid: a purchase ends in onPurchaseFailed and a restore restores nothing.
using System;
using System.IO;
using System.Linq;
using UnityEngine;

public enum UnibillState { SUCCESS, SUCCESS_WITH_ERRORS, CRITICAL_ERROR }

public class PurchasableItem
{
	public string Id { get; private set; }
	public PurchasableItem(string id) { Id = id; }
}

public static class Unibiller
{
	public static event Action<UnibillState> onBillerReady;
	public static event Action<PurchasableItem> onPurchaseFailed;
	public static event Action<PurchasableItem> onPurchaseComplete;

	public static PurchasableItem[] AllPurchasableItems { get; private set; } = new PurchasableItem[0];

	public static void Initialise()
	{
		string file = Path.Combine(Application.dataPath, "Resources", "unibillInventory.txt");
		bool found = File.Exists(file);
		AllPurchasableItems = found ? File.ReadAllLines(file).Select(l => l.Trim()).Where(l => l.Length > 0).Select(l => new PurchasableItem(l)).ToArray() : new PurchasableItem[0];
		if (onBillerReady != null) onBillerReady(found ? UnibillState.SUCCESS : UnibillState.CRITICAL_ERROR);
	}

	public static void initiatePurchase(PurchasableItem item)
	{
		if (onPurchaseFailed != null) onPurchaseFailed(item);
	}

	public static void restoreTransactions() { }
}
