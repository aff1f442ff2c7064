using System.Collections.Generic;

/// <summary>
/// One customer of the level: the order from the level data and what happened to it. WaitingTime
/// is the time still left; ItemID holds the items not served yet.
/// </summary>
public class CustomerDetail
{
	public int Id;
	public int NumberOfItemOrdered;
	public float WaitingTime;
	public float SpawnTime;
	public float TipTimeIncreased;
	public List<int> ItemID;
	/// <summary>
	/// The ordered item ids, separated by '|', for analytics.
	/// </summary>
	public string ItemName;
	public int BillAmount;
	public int XP;
	public int TipAmount;
	public bool IsServed;
	public bool IsOrdered;
	public bool IsSpawned;
	public bool IsCoinCollected;
	public bool IsOrderedSpecialItem;
	public int SpecialItemID;
	public bool IsServedSpecialItem;
	/// <summary>
	/// The customer has walked away.
	/// </summary>
	public bool IsLeft;
	/// <summary>
	/// The customer ran out of time before being served.
	/// </summary>
	public bool IsLost;

	public CustomerDetail(int id, int numberOfItemOrdered, float waitingTime, float spawnTime, int[] itemID,
		bool isServed, bool isOrdered, bool isSpawned, bool isCoinCollected, int billAmount, int xp,
		bool isOrderedSpecialItem, int specialItemID, int tipAmount, bool isServedSpecialItem, bool isLeft,
		float tipTimeIncreased, bool isLost)
	{
		Id = id;
		NumberOfItemOrdered = numberOfItemOrdered;
		WaitingTime = waitingTime;
		SpawnTime = spawnTime;
		// Each detail keeps its own list, so serving from one does not change the other.
		ItemID = new List<int>(itemID);
		ItemName = string.Join("|", itemID);
		IsServed = isServed;
		IsOrdered = isOrdered;
		IsSpawned = isSpawned;
		IsCoinCollected = isCoinCollected;
		BillAmount = billAmount;
		XP = xp;
		IsOrderedSpecialItem = isOrderedSpecialItem;
		SpecialItemID = specialItemID;
		TipAmount = tipAmount;
		IsServedSpecialItem = isServedSpecialItem;
		IsLeft = isLeft;
		TipTimeIncreased = tipTimeIncreased;
		IsLost = isLost;
	}
}

/// <summary>
/// A dessert offered to a customer after the order: ordered once its bubble shows, timed out when
/// the customer stops waiting for it.
/// </summary>
[System.Serializable]
public class SpecialItemDetail
{
	public int ItemId;
	public int customerID;
	public bool IsOrdered;
	public bool IsServed;
	public bool IsTimeOver;

	public SpecialItemDetail(int itemId, int customerID)
	{
		ItemId = itemId;
		this.customerID = customerID;
	}
}
