/// <summary>
/// The four quest families the server sheet lists (its keys Cook, Serve, CustomerMood, Activity).
/// </summary>
public enum e_Quest_Type
{
	none,
	Cook,
	Serve,
	CustomerMood,
	Activity
}

/// <summary>
/// What a quest counts; the dish kinds double as the dish a mood quest is tied to.
/// </summary>
public enum e_Quest_Activity_Type
{
	none,
	MainDish,
	MainDishWithSides,
	Appetizer,
	AppetizerWithSides,
	Beverages,
	Merchandise,
	specialItems,
	SpecificLevelComplete,
	Serve,
	CoinsCollect,
	BurnItems,
	CompleteLevelGlobal,
	TipsCollect,
	ContinuousLevelComplete,
	TipsFromCustomers,
	LevelCompleteWithoutLosingCustomers,
	HappyCustomers,
	AngryCustomers,
	HappyCustomers_withOtherActivity,
	AngryCustomers_withOtherActivity
}

/// <summary>
/// How a saved quest preference is read back; JsonUtility saves it as its number, so the order stays.
/// </summary>
public enum e_DailyQuest_PlayerPrefType
{
	intVal,
	StringVal,
	BoolVal,
	floatVal
}
