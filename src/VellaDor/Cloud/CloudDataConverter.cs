/*
 * Static conversion helpers for cloud data. GetSystemInfo packs an OS label, Unity's operating
 * system string, the device name and the unique device identifier into a string dictionary and
 * serialises it with JSONObject.
 */
using System.Collections.Generic;
using VellaDor.Zombie;
using UnityEngine;

namespace VellaDor.Cloud
{
    public class CloudDataConverter
    {
        public static string ConvertPlayerData(IPlayerData playerData)
        {
            var data = new Dictionary<string, string>();

            return string.Empty;
        }

        public static string ConvertRoomData(RoomViewModelCollection roomData)
        {
			return string.Empty;
        }

	    public static string GetSystemInfo()
	    {
		    // The OS entry is a fixed label, not read from the device.
		    Dictionary<string, string> systemInfo = new Dictionary<string, string>
		    {
			    {"OS","Android"},
				{"Version",SystemInfo.operatingSystem},
				{"Name",SystemInfo.deviceName},
				{"DeviceID",SystemInfo.deviceUniqueIdentifier}
		    };
		    return new JSONObject(systemInfo).ToString();
	    }
    }
}
