/// <summary>
/// A city's missions by position: NewMissionManager casts a mission's index in its city's list to this,
/// so it must have at least as many values as the longest list.
/// </summary>
public enum Mission
{
	Mission1,
	Mission2,
	Mission3,
	Mission4,
	Mission5,
	Mission6,
	Mission7,
	Mission8,
	Mission9,
	Mission10,
	Mission11,
	Mission12,
	Mission13,
	Mission14,
	Mission15,
	Mission16,
	Mission17,
	Mission18,
	Mission19,
	Mission20,
	Mission21,
	Mission22,
	Mission23,
	Mission24,
	Mission25,
	Mission26,
	Mission27,
	Mission28,
	Mission29,
	Mission30
}
