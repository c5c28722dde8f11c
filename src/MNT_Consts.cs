/*
 * Local multiplayer options: peer role, player connection state, delivery reliability, transport
 * and room lifecycle from EMPTY to CLOSED.
 */
using UnityEngine;

public enum MNT_PeerType {
	NotDefined,
	Client,
	Server
}

public enum MNT_PlayerState {
	Connecting,
	Connected,
	Disconnected
}

public enum MNT_DataType {
	Reliable,
	Unreliable
}

public enum MNT_ConnectionType {
	Bluetooth,
	WiFi
}

public enum MNT_RoomState {
	EMPTY,
	CREATED,
	CONNECTED,
	GAME_STARTED,
	CLOSED
}
