// Stand-in for Ultimate Mobile's share utility: the device's mail composer; prints each mail it is handed.
using UnityEngine;

public static class UM_ShareUtility
{
    public static void SendMail(string subject, string body, string recipients, Texture2D image)
    {
        Debug.Log("Mail to " + recipients + ": " + subject + "\n" + body);
    }
}
