/*
 * Posts the device's details to the deviceinfo route and reads a reply whose message is a string.
 * BeforeSend adds four fields taken from the engine's SystemInfo, except sys_os, which is the
 * fixed text Android on every platform the code runs on.
 */
using UnityEngine;
using VellaDor.HTTP;

namespace VellaDor.Zombie.Service.Server
{
    public class DeviceInfoRespone : BaseResponse
    {
        public string statusCode;
        public int code;
        public string message;
    }

    public class DeviceInfoRequest : BaseRequest<DeviceInfoRespone, DeviceInfoRequest>
    {
        // The same fields that GameRoot writes to systemInfo.json.
        public override void BeforeSend()
        {
            AddField("sys_os", "Android");
            AddField("sys_uid", SystemInfo.deviceUniqueIdentifier);
            AddField("sys_version", SystemInfo.operatingSystem);
            AddField("sys_name", SystemInfo.deviceName);
        }

        public override string Route
        {
            get
            {
                return "deviceinfo";
            }
        }

        public override HTTPMethods Method
        {
            get
            {
                return HTTPMethods.POST;
            }
        }
    }
}
