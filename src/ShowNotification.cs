/*
 * Schedules local notifications through AVNotificationsManager. At Start it requests permission,
 * then schedules each active entry of periodicNotifications at a date built from that entry's
 * fields. SetTimedNotification schedules one notification a given number of hours from now.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
#pragma warning disable 0168 // variable declared but not used.
#pragma warning disable 0219 // variable assigned but not used.
#pragma warning disable 0414 // private field assigned but not used.

public class ShowNotification : MonoBehaviour
{
	[Tooltip("-1 for current")]
    [SerializeField] List<PeriodicNotificationInfo> periodicNotifications;
    private void Start()
    {
        AVNotificationsManager.Instance.RequestNotificationPermission();

		for (int i = 0; i < periodicNotifications.Count; i++)
        {
			if(periodicNotifications[i].isActive)
			{
            	AVNotificationsManager.Instance.SetNotification(SetNotificationDateAndTime(i), periodicNotifications[i].notificationTitle, periodicNotifications[i].notificationContent);
			}
        }
    }

    private DateTime SetNotificationDateAndTime(int id)
    {
        // Any field at -1 or lower takes the current clock's value; for example, hour 9 with every
        // other field at -1 gives today at 9, plus the current minute and second.
        int year = periodicNotifications[id].year > -1 ? periodicNotifications[id].year : DateTime.Now.Year;
        int month = periodicNotifications[id].month > -1 ? periodicNotifications[id].month : DateTime.Now.Month;
        int day = periodicNotifications[id].day > -1 ? periodicNotifications[id].day : DateTime.Now.Day;
        int hour = periodicNotifications[id].hour > -1 ? periodicNotifications[id].hour : DateTime.Now.Hour;
        int minute = periodicNotifications[id].minute > -1 ? periodicNotifications[id].minute : DateTime.Now.Minute;
        int second = periodicNotifications[id].second > -1 ? periodicNotifications[id].second : DateTime.Now.Second;

        // DateTime throws ArgumentOutOfRangeException if the combined fields do not form a real
        // date, such as day 31 in a shorter month.
        DateTime newDateTime = new DateTime(year, month, day, hour, minute, second);
        return newDateTime;
    }

    public void SetTimedNotification(double hoursDelay, string title, string content)
    {
        DateTime dt = DateTime.Now;
        dt = dt.AddHours(hoursDelay);

        AVNotificationsManager.Instance.SetNotification(dt, title, content);
    }
}
