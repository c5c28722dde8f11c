/*
 * Collects string keys as compile-time constants, so every reader and writer spells each key the
 * same way. Changing a value means entries stored under the old key are no longer found.
 */
using UnityEngine;
namespace VellaDor.Zombie.Controller
{
    public static class SaveGameKeyManager
    {
        public const string ROOM_DATA = "RoomData";
        public const string PLAYER_DATA_FILE = "data.alley";

		/// <summary>
		/// Each tagged key pairs the file name in PLAYER_DATA_FILE with a ?tag= suffix, so several
		/// values share data.alley and are told apart only by their tag.
		/// </summary>
		public const string PLAYER_DATA = "data.alley?tag=PL";

		public const string TUTORIAL_STEP = "data.alley?tag=T_T_S";

		public const string TUTORIAL_STEP_SURVIVOR = "data.alley?tag=T_T_S_SU";

		public const string LAST_TIME_PLAYED = "data.alley?tag=LTP";

		public const string ALREADY_OPENED_GAME = "data.alley?tag=AOG";

		public const string BUTTON_ENABLE = "data.alley?tag=BTN_EN";

		/// <summary>
		/// Uses its own file, serverData.alley, not data.alley.
		/// </summary>
		public const string SERVER_DATA = "serverData.alley?tag=server";
		
		/// <summary>
		/// The keys from here down carry no file or tag part, unlike the tagged keys above.
		/// </summary>
		public const string ROOM_FILE = "Room";
        public const string PUSH_DATA_DONE = "PushDataDone";
        public const string ACCEPT_PUSH_DATA_TO_SERVER = "CanPushDataToServer";
        public const string FORCE_PUSH_DATA_TO_SERVER = "ForcePushDataToServer";
        public const string ALLOW_USING_SERVER_DATA = "AllowUsingServerData";
        public const string FIRST_TIME_LOGIN_TO_GAMECENTER = "FirstTimeLoginToGameCenter";
        public const string FIRST_TIME_GET_TOOL_BOX = "FirstTimeGetToolBox";
        public const string TUTORIAL_BLUEPRINT = "TUTORIAL_BLUEPRINT";
    }
}
