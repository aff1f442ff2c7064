/*
 * Declares serializable plain data classes for notification content, plus a holder of string
 * constants. Each content class pairs text fields (name, title, message, image name, id) with at
 * most one timing or context key such as day, hours, minutes, seconds or cityID. Some add a
 * description array or a second title/message set. Nothing here schedules or sends anything; the
 * classes only carry values for other code to read.
 */
using UnityEngine;
using System;

/// <summary>
/// [Serializable] lets Unity's serializer store these public fields, so lists of them can be edited
/// in the Inspector or filled from JSON.
/// </summary>
[Serializable]
public class DaysNotification
{
    /// <summary>
    /// Day offset that selects this entry; the other fields are the text and image shown for it.
    /// </summary>
    public int day;
    public string notificationName;
    public string notificationTitle;
    public string notificationMessage;
    public string notificationImageName;
    public string notificationId;
}

[Serializable]
public class HoursNotification
{
    /// <summary>
    /// Hour offset for this entry; the rest mirrors DaysNotification.
    /// </summary>
    public int hours;
    public string notificationName;
    public string notificationTitle;
    public string notificationMessage;
    public string notificationImageName;
    public string notificationId;
}

/// <summary>
/// Unlike the other classes, notificationId is an int here, so code treating ids uniformly as
/// strings must convert it.
/// </summary>
[Serializable]
public class SeasonalEventNotification
{
    public string notificationName;
    public string notificationTitle;
    public string notificationMessage;
    public string notificationImageName;
    /// <summary>
    /// Integer id; the other notification classes store their id as a string.
    /// </summary>
    public int notificationId;

}

/// <summary>
/// Carries only text, image and id, with no timing or context key.
/// </summary>
[Serializable]
public class ConverterNotification
{
    public string notificationName;
    public string notificationTitle;
    public string notificationMessage;
    public string notificationImageName;
    public string notificationId;

}

[Serializable]
public class MinutesNotification
{
    /// <summary>
    /// Minute offset for this entry, in the same shape as the day and hour variants.
    /// </summary>
    public int minutes;
    public string notificationName;
    public string notificationTitle;
    public string notificationMessage;
    public string notificationImageName;
    public string notificationId;
}

[Serializable]
public class UpgradeNotification
{
    /// <summary>
    /// Offset in seconds; this class alone holds two name/title/message sets (plain and suffixed
    /// 1), which callers can choose between.
    /// </summary>
    public int seconds;
    public string notificationName;
    public string notificationTitle;
    public string notificationMessage;
    public string notificationName1;
    public string notificationTitle1;
    public string notificationMessage1;
    public string notificationImageName;
    /// <summary>
    /// Array of extra description lines; its length and order are up to whoever fills it.
    /// </summary>
    public string[] notificationDescription;
    public string notificationId;
}

[Serializable]
public class IncompleteOnboardingNotification
{
    /// <summary>
    /// Minute offset for this entry, alongside an optional array of description lines.
    /// </summary>
    public int minutes;
    public string notificationName;
    public string notificationTitle;
    public string notificationMessage;
    public string notificationImageName;
    public string[] notificationDescription;
    public string notificationId;
}

[Serializable]
public class LimitedEventNotification
{
    /// <summary>
    /// Keyed by cityID rather than by a time offset.
    /// </summary>
    public int cityID;
    public string notificationName;
    public string notificationTitle;
    public string notificationMessage;
    public string notificationImageName;
    public string[] notificationDescription;
    public string notificationId;
}

[Serializable]
public class DailyRewardNotification
{
    /// <summary>
    /// Day number for this entry, in the same layout as the other text-bearing classes.
    /// </summary>
    public int day;
    public string notificationName;
    public string notificationTitle;
    public string notificationMessage;
    public string notificationImageName;
    public string[] notificationDescription;
    public string notificationId;
}
/// <summary>
/// String constants grouped by prefix. Because they are const, their values are copied into calling
/// code at compile time, so changing one requires rebuilding every caller. Matching depends on the
/// string value, not the identifier, which sometimes differs, as with AdViewer and "ad_viewers".
/// </summary>
public class TopicNotificationSystem
{
    /// <summary>
    /// Each identifier's value is a lowercase, underscore-separated string prefixed by its group,
    /// such as monetization_ or challenge_mode_.
    /// </summary>
    public const string NonBuyer = "monetization_non_buyers";
    public const string Buyer = "monetization_buyers";
    public const string HighFrequencyBuyer = "monetization_high_frequency_buyers";
    public const string LowVolumeBuyer = "monetization_low_volume_buyers";
    public const string MediumVolumeBuyer = "monetization_medium_volume_buyers";
    public const string HighVolumeBuyer = "monetization_high_volume_buyers";

    public const string D3ConversionHoldouts = "monetization_d3_conversion_holdouts";
    public const string D7ConversionHoldouts = "monetization_d7_conversion_holdouts";
    public const string D14ConversionHoldouts = "monetization_d14_conversion_holdouts";
    public const string D30ConversionHoldouts = "monetization_d30_conversion_holdouts";

    public const string ChallengeModeEngagers = "challenge_mode_engagers";
    public const string ChallengeModeSlackers = "challenge_mode_slackers";
    public const string ChallengeModeAvoiders = "challenge_mode_avoiders";
    public const string ChallengeModeLastDayEngagers = "challenge_mode_last_day_engagers";
    public const string ChallengeModeLastDaySlackers = "challenge_mode_last_day_slackers";
    /// <summary>
    /// The value reads "challenge_moder_buyers"; any comparison must use exactly this string.
    /// </summary>
    public const string ChallengeModerBuyers = "challenge_moder_buyers";

    public const string AdViewer = "ad_viewers";
    public const string AdAvoiders = "ad_avoiders";
    public const string AdMediumFrequencyViewers = "ad_medium_frequency_viewers";
    public const string AdHighVolumeViewers = "ad_high_volume_viewers";

    public const string OfferWallAvoiders = "offerwall_avoiders";
    public const string OfferWallUsers = "offerwall_users";
    public const string OfferwallMediumFrequencyUsers = "offerwall_medium_frequency_users";
    public const string OfferwallHighFrequencyUsers = "offerwall_high_frequency_users";

    /// <summary>
    /// Age constants run through day offsets 0, 1, 3, 7, 14, 21, 30, 45, 60, 75 and 90, each value
    /// formed as "age_d" plus the number.
    /// </summary>
    public const string Age0 = "age_d0";
    public const string Age1 = "age_d1";
    public const string Age3 = "age_d3";
    public const string Age7 = "age_d7";
    public const string Age14 = "age_d14";
    public const string Age21 = "age_d21";
    public const string Age30 = "age_d30";
    public const string Age45 = "age_d45";
    public const string Age60 = "age_d60";
    public const string Age75 = "age_d75";
    public const string Age90 = "age_d90";

    public const string LowFrequencyPlayers = "session_low_frequency_players";
    public const string MediumFrequencyPlayers = "session_medium_frequency_players";
    public const string HighFrequencyPlayers = "session_high_frequency_players";
    public const string ExtremeFrequencyPlayers = "session_extreme_frequency_players";

    public const string FTUENonStarter = "ftue_non_starter_players";
    public const string FTUEInComplete = "ftue_incomplete_players";
    public const string FTUEComplete = "ftue_complete_players";
    public const string PartyBusFTUECompleted = "ftue_party_bus_completed";

    public const string PBAvoiders = "party_bus_avoiders";
    public const string PBEngagers = "party_bus_engagers";

    //New Extension
    public const string HighFrequencyPartiers = "party_bus_high_frequency_engagers";
    public const string MediumVolumePartiers = "party_bus_medium_volume_engagers";
    public const string HighVolumePartiers = "party_bus_high_volume_engagers";
    /// <summary>
    /// Here the value equals the identifier text, including its topic_ prefix.
    /// </summary>
    public const string topic_last_level_stuck = "topic_last_level_stuck";

    /// <summary>
    /// Numbered 1 to 15; the number is part of each value, so ordering by string does not match
    /// numeric order (10 sorts before 2).
    /// </summary>
    public const string location_unlocked_1_pasta = "location_unlocked_1_pasta";
    public const string location_unlocked_2_pizza = "location_unlocked_2_pizza";
    public const string location_unlocked_3_texmex = "location_unlocked_3_texmex";
    public const string location_unlocked_4_baker = "location_unlocked_4_baker";
    public const string location_unlocked_5_sandwich = "location_unlocked_5_sandwich";
    public const string location_unlocked_6_oriental = "location_unlocked_6_oriental";
    public const string location_unlocked_7_bbq = "location_unlocked_7_bbq";
    public const string location_unlocked_8_breakfast = "location_unlocked_8_breakfast";
    public const string location_unlocked_9_waffle =  "location_unlocked_9_waffle";
    public const string location_unlocked_10_icecream = "location_unlocked_10_icecream";
    public const string location_unlocked_11_bubbletea = "location_unlocked_11_bubbletea";
    public const string location_unlocked_12_fishnchips = "location_unlocked_12_fishnchips";
    public const string location_unlocked_13_bratwurst = "location_unlocked_13_bratwurst";
    public const string location_unlocked_14_tapas = "location_unlocked_14_tapas";
    public const string location_unlocked_15_space = "location_unlocked_15_space";

    /// <summary>
    /// Five monet_seg_ values follow; the last constant uses the monetization_ prefix instead.
    /// </summary>
    public const string monet_seg_minnow = "monet_seg_minnow";
    public const string monet_seg_dolphin = "monet_seg_dolphin";
    public const string monet_seg_whale = "monet_seg_whale";
    public const string monet_seg_superwhale = "monet_seg_superwhale";
    public const string monet_seg_superepicwhale = "monet_seg_superepicwhale";
    public const string monetization_one_time_buyers = "monetization_one_time_buyers";

}
