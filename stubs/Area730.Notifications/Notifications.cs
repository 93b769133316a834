// Stand-in for the phone's notification service (Area730.Notifications): a schedule of reminders
// (id, title, text, delay) that scheduling, cancelling and clearing really change. Each call is
// printed; the example's screen and the tests read the schedule.
using System;
using System.Collections.Generic;

namespace Area730.Notifications
{
    public class Notification
    {
        public int id;
        public string title;
        public string text;
        public long delayMilliseconds;
    }

    public class NotificationBuilder
    {
        readonly Notification notification = new Notification();

        public NotificationBuilder(int id, string title, string text)
        {
            notification.id = id;
            notification.title = title;
            notification.text = text;
        }

        public NotificationBuilder setDelay(long milliseconds)
        {
            notification.delayMilliseconds = milliseconds;
            return this;
        }

        // How the reminder looks and sounds: nothing is shown here.
        public NotificationBuilder setTicker(string ticker) { return this; }
        public NotificationBuilder setDefaults(int defaults) { return this; }
        public NotificationBuilder setAlertOnlyOnce(bool alertOnlyOnce) { return this; }
        public NotificationBuilder setRepeating(bool repeating) { return this; }
        public NotificationBuilder setAutoCancel(bool autoCancel) { return this; }
        public NotificationBuilder setInterval(long interval) { return this; }
        public NotificationBuilder setColor(string color) { return this; }

        public Notification build()
        {
            return notification;
        }
    }

    public static class AndroidNotifications
    {
        public static readonly SortedDictionary<int, Notification> scheduled = new SortedDictionary<int, Notification>();

        public static void scheduleNotification(Notification notification)
        {
            scheduled[notification.id] = notification;
            Console.WriteLine("[notifications] schedule " + notification.id + " in " + notification.delayMilliseconds / 1000 + " s: " + notification.title + " / " + notification.text);
        }

        public static void cancelNotification(int id)
        {
            scheduled.Remove(id);
            Console.WriteLine("[notifications] cancel " + id);
        }

        public static void clearAll()
        {
            scheduled.Clear();
            Console.WriteLine("[notifications] clear all");
        }
    }
}
