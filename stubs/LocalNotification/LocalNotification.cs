// Stand-in for the device's local notifications: keeps the scheduled messages by id, as a device does across
// launches (in notifications.json in the data folder), and prints them.
using System.Collections.Generic;
using System.IO;
using Newtonsoft.Json;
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

    static Dictionary<int, Message> scheduled;

    static string FilePath { get { return Path.Combine(Application.persistentDataPath, "notifications.json"); } }

    static Dictionary<int, Message> Scheduled
    {
        get
        {
            if (scheduled == null)
                scheduled = File.Exists(FilePath) ? JsonConvert.DeserializeObject<Dictionary<int, Message>>(File.ReadAllText(FilePath)) : new Dictionary<int, Message>();
            return scheduled;
        }
    }

    static void Save()
    {
        File.WriteAllText(FilePath, JsonConvert.SerializeObject(Scheduled));
    }

    /// <summary>
    /// This stub never shows anything: the message is only recorded and printed, where the device
    /// would post it after delaySeconds.
    /// </summary>
    public static void Send(int id, long delaySeconds, string title, string text, bool repeat)
    {
        Scheduled[id] = new Message { title = title, text = text, delaySeconds = delaySeconds, repeat = repeat };
        Save();
        Debug.Log("Notification " + id + " in " + delaySeconds + " s" + (repeat ? ", repeating" : "") + ": " + title + " - " + text);
    }

    public static void Cancel(int id)
    {
        if (Scheduled.Remove(id))
        {
            Save();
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
        Save();
    }
}
