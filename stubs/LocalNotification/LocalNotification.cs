// Stand-in for the device's local notifications: keeps the scheduled messages by id and prints them.
using System.Collections.Generic;
using UnityEngine;

public static class LocalNotification
{
    public class Message
    {
        public string title;
        public string text;
        public long delaySeconds;
        public bool repeat;
    }

    public static readonly Dictionary<int, Message> Scheduled = new Dictionary<int, Message>();

    public static void Send(int id, long delaySeconds, string title, string text, bool repeat)
    {
        Scheduled[id] = new Message { title = title, text = text, delaySeconds = delaySeconds, repeat = repeat };
        Debug.Log("Notification " + id + " in " + delaySeconds + " s" + (repeat ? ", repeating" : "") + ": " + title + " - " + text);
    }

    public static void Cancel(int id)
    {
        if (Scheduled.Remove(id))
        {
            Debug.Log("Notification " + id + " cancelled");
        }
    }

    public static void CancelAll()
    {
        if (Scheduled.Count > 0)
        {
            Debug.Log("Notifications cancelled: " + Scheduled.Count);
        }
        Scheduled.Clear();
    }
}
