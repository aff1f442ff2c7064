using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Schedules the game's local notifications (the kinds NotificationSystem.cs describes) from the
/// lists set on this object. There is no device notification centre here, so the schedule is kept
/// in scheduledNotifications and written to the log.
/// </summary>
public class NotificationManager : MonoBehaviour
{
    public static bool firedChallengeNotification1;
    public static bool firedChallengeNotification2;

    public DaysNotification[] daysNotifications;
    public HoursNotification[] hoursNotifications;
    public MinutesNotification[] minutesNotifications;
    public DailyRewardNotification[] dailyRewardNotifications;

    public class ScheduledNotification
    {
        public string id;
        public string title;
        public string message;
        public DateTime fireTime;
    }

    public static List<ScheduledNotification> scheduledNotifications = new List<ScheduledNotification>();

    /// <summary>
    /// Schedules every listed notification from now, with its title and message in the current
    /// language.
    /// </summary>
    public void SetNotifications()
    {
        DateTime now = DateTime.Now;
        if (daysNotifications != null)
            foreach (DaysNotification n in daysNotifications)
                Schedule(n.notificationId, n.notificationTitle, n.notificationMessage, now.AddDays(n.day));
        if (hoursNotifications != null)
            foreach (HoursNotification n in hoursNotifications)
                Schedule(n.notificationId, n.notificationTitle, n.notificationMessage, now.AddHours(n.hours));
        if (minutesNotifications != null)
            foreach (MinutesNotification n in minutesNotifications)
                Schedule(n.notificationId, n.notificationTitle, n.notificationMessage, now.AddMinutes(n.minutes));
        if (dailyRewardNotifications != null)
            foreach (DailyRewardNotification n in dailyRewardNotifications)
                Schedule(n.notificationId, n.notificationTitle, n.notificationMessage, now.AddDays(n.day));
    }

    public void CancelAllNotification()
    {
        scheduledNotifications.Clear();
        Debug.Log("Notifications: all cancelled");
    }

    void Schedule(string id, string titleKey, string messageKey, DateTime fireTime)
    {
        ScheduledNotification notification = new ScheduledNotification();
        notification.id = id;
        notification.title = Localization.Get(titleKey);
        notification.message = Localization.Get(messageKey);
        notification.fireTime = fireTime;
        scheduledNotifications.Add(notification);
        Debug.Log("Notification " + id + " at " + fireTime + ": " + notification.title + " - " + notification.message);
    }
}
