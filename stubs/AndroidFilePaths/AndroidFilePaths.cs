// Stand-in for the AndroidFilePaths plug-in: the device's internal save folder is the data folder, its external one
// a folder "external" inside it.
using System.IO;
using UnityEngine;

public static class AndroidFilePaths
{
    public static string GetInternalSavePath()
    {
        return Application.persistentDataPath;
    }

    public static string GetExternalSavePath()
    {
        return Path.Combine(Application.persistentDataPath, "external");
    }
}
