// Stand-in for the local-notifications plug-in: nothing reaches the device. It prints each request
// and keeps the schedule.
using System;
using System.Collections.Generic;

public class AVNotificationsManager {
	public static AVNotificationsManager Instance { get; } = new AVNotificationsManager();

	public readonly List<(DateTime time, string title, string content)> scheduled = new List<(DateTime, string, string)>();

	public void RequestNotificationPermission() => Console.WriteLine("Notifications: permission requested");

	public void SetNotification(DateTime time, string title, string content) {
		scheduled.Add((time, title, content));
		Console.WriteLine("Notifications: \"" + title + "\" set for " + time.ToString("yyyy-MM-dd HH:mm:ss"));
	}

	public void CancelNotifications() {
		scheduled.Clear();
		Console.WriteLine("Notifications: all cancelled");
	}
}
