/*
 * A serializable record of a party bus's timer, claim state, level and counts.
 */
using System;

[Serializable]
public class PartyBusData
{
    public string startTime;
    public bool isCooldownTimerActive;
    public bool isRewardClaimed;
    public string busLevel;
    public string noOfClaims;
    public string noOfParticipates;

}
