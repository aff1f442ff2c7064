using UnityEngine;

/// <summary>
/// The screens MenuSystem switches between. The names are sent to analytics as they are, so they
/// must not be renamed. NullStateID is the ID before the first screen is entered.
/// </summary>
public enum StateID
{
	NullStateID = 0,
	None,
	MainMenuState,
	CitySelectionState,
	LevelSelectionState,
	InGameState,
	PauseMenuState,
	LevelResultState,
	UpgradeMenuState,
	ExteriorUpgradeState,
	AchievementState,
	CareerState,
	SlotMachineState,
	StoreMenuState,
	QuestUIState,
}

/// <summary>
/// The cities on the city map, CITY0 being cityID 0. NOWHERE is a tap outside every city. Italy is
/// the quest name of the first city (pasta).
/// </summary>
public enum CityStateID
{
	CITY0,
	CITY1,
	CITY2,
	CITY3,
	CITY4,
	CITY5,
	CITY6,
	CITY7,
	CITY8,
	CITY9,
	CITY10,
	CITY11,
	CITY12,
	CITY13,
	CITY14,
	NOWHERE,
	Italy = CITY0,
}

/// <summary>
/// Cloud transitions, numbered as MenuSystem.CloudStateTransition takes them: WHITE_IN closes the
/// cloud over the screen (0).
/// </summary>
public enum STATE_SWTICH_TRANSTION
{
	WHITE_IN = 0,
}

/// <summary>
/// One screen of the MenuSystem state machine. Each screen sets stateID in its Awake; MenuSystem
/// calls OnExit on the old screen and OnEnter on the new one, and OnBack for the back key.
/// backID is where the screen goes back to, set when it is entered with fromback.
/// </summary>
public abstract class MenuState : MonoBehaviour
{
	protected StateID stateID;

	public StateID backID;

	public StateID ID
	{
		get
		{
			return stateID;
		}
	}

	public virtual void OnEnter()
	{
	}

	public virtual void OnExit()
	{
	}

	public virtual void OnBack()
	{
	}
}
