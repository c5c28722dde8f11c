/*
 * Defines a POST to "playerdata" that uploads the whole local game state, with authorization
 * turned off. BeforeSend runs before the request goes out. It first adds the session's elapsed
 * seconds to TotalTimePlayed. It then serializes the Detail, Bonus, OtherInfo, Car and Tap
 * sections and every room model into one JSON object, sent as the string field "data". Alongside
 * it go device, Facebook, force-update, user and time fields. PlayerSynchronizeRespone holds the
 * reply's status fields.
 */
using System;
using System.Text;
using VellaDor.Zombie;
using VellaDor.Zombie.Service.Server;
using VellaDor.HTTP;
using VellaDor.Utils;
using VellaDor.Zombie.Controller;

namespace VellaDor.Zombie.Service.Server
{
    public class PlayerSynchronizeRespone : BaseResponse
    {
        public string statusCode;
        public int code;
        public string message;
    }

    public class PlayerSynchronizeRequest : BaseRequest<PlayerSynchronizeRespone, PlayerSynchronizeRequest>
    {
        private IPlayerData playerData;
        private RoomViewModelCollection roomCollection;
        public Boolean forcePush;
        public PlayerSynchronizeRequest(IPlayerData playerData, RoomViewModelCollection roomCollection)
        {
            this.roomCollection = roomCollection;
            this.playerData = playerData;
        }

		public override void BeforeSend(){

			// Adds the seconds since timeStartGame to the running total. For example, a start at
			// 10:00:00 and a sync at 10:05:30 add 330.
			playerData.OtherInfo.TotalTimePlayed += (AlleyDateTime.NowTime() - playerData.OtherInfo.timeStartGame).TotalSeconds;
			// Resetting the start time right after adding keeps the next sync from counting the
			// same seconds again.
			playerData.OtherInfo.timeStartGame = AlleyDateTime.NowTime();

			var jsonObj = new JSONObject ();

			jsonObj.AddField ("Detail", playerData.Detail.ToJson ());
			jsonObj.AddField ("Bonus", playerData.Bonus.ToJson ());
			jsonObj.AddField ("OtherInfo", playerData.OtherInfo.ToJson ());
			jsonObj.AddField ("Car", playerData.Car.ToJson ());
			jsonObj.AddField ("Tap", playerData.Tap.ToJson ());


			// The same tick value that PlayerDataMessage's Info.LastTimePlayed reads back on load.
			jsonObj.AddField ("LastTimePlayed", AlleyDateTime.NowTicks());

			var jsonArr = new JSONObject ();
			// Rooms are serialized in collection order, one ToJson result per room model.
			for (int i = 0; i < roomCollection.Count; i++) {
				jsonArr.Add(roomCollection[i].model.ToJson());
			}
			jsonObj.AddField ("RoomData", jsonArr);
			// The nested object is sent as a serialized JSON string inside the "data" field, not
			// as a structured field.
			AddField ("data", jsonObj.ToString());

            AddField("deviceId", UnityEngine.SystemInfo.deviceUniqueIdentifier);

            // Facebook ID and email are added only when stored in PlayerPrefs; otherwise those
            // keys are absent from the request.
            if (UnityEngine.PlayerPrefs.HasKey("FB_ID"))
            {
                AddField("facebookId", UnityEngine.PlayerPrefs.GetString("FB_ID"));
            }
            if (UnityEngine.PlayerPrefs.HasKey("FB_EMAIL"))
            {
                AddField("email", UnityEngine.PlayerPrefs.GetString("FB_EMAIL"));
            }

            // Only the presence of the key matters; its stored value is never read.
            if (UnityEngine.PlayerPrefs.HasKey(SaveGameKeyManager.FORCE_PUSH_DATA_TO_SERVER))
            {
                forcePush = true;
            }
            else
            {
                forcePush = false;
            }
            AddField("forceUpdate", forcePush);

            AddField("userId", playerData.OtherInfo.PlayerID);
			// Read separately from the inner LastTimePlayed, so the two tick values can differ
			// slightly.
			AddField ("lastTimePlayed", AlleyDateTime.NowTicks ().ToString());
        }

        protected override string CustomRoot
        {
            get
            {
                return "http://203.0.113.10:8888/api/v1/";
            }
        }

        protected override bool RequireAuthorization
        {
            get
            {
                return false;
            }
        }
        public override string Route
        {
            get
            {
                return "playerdata";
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
