/*
 * A serializable flag for whether party bus info onboarding was seen.
 */
using System;

[Serializable]
public class PartyBusInfoData
{
    public bool isInfoOnBoardingSeen;
}
