// Stand-in for Ultimate Mobile's share utility: the device's mail composer; keeps and prints each mail it is handed.
using System.Collections.Generic;
using UnityEngine;

public static class UM_ShareUtility
{
    public static readonly List<string> Mails = new List<string>();

    public static void SendMail(string subject, string body, string recipients, Texture2D image)
    {
        Mails.Add(recipients + ": " + subject);
        Debug.Log("Mail to " + recipients + ": " + subject + "\n" + body);
    }
}
