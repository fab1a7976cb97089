/*
 * Enums used with the Photon networking layer for connection and peer state, disconnect causes,
 * log level, RPC targets and how components serialize transforms, rigidbodies and views.
 */
using UnityEngine;

public enum ConnectionState {
	Disconnected = 0,
	Connecting = 1,
	Connected = 2,
	Disconnecting = 3,
	InitializingApplication = 4,
}

public enum DisconnectCause {
	/// <summary>
	/// The cause codes are listed out of numeric order, e.g. TimeoutDisconnect = 1040 comes before
	/// InternalReceiveException = 1039, so compare by member, not by position.
	/// </summary>
	ExceptionOnConnect = 1023,
	TimeoutDisconnect = 1040,
	InternalReceiveException = 1039,
	DisconnectByServer = 1041,
	DisconnectByServerLogic = 1043,
	DisconnectByServerUserLimit = 1042,
	Exception = 1026,
}

public enum OnSerializeRigidBody {
	OnlyVelocity = 0,
	OnlyAngularVelocity = 1,
	All = 2,
}

public enum OnSerializeTransform {
	OnlyPosition = 0,
	OnlyRotation = 1,
	OnlyScale = 2,
	PositionAndRotation = 3,
	All = 4,
}

public enum PeerState {
	Uninitialized = 0,
	PeerCreated = 1,
	Connecting = 2,
	Connected = 3,
	Queued = 4,
	Authenticated = 5,
	JoinedLobby = 6,
	DisconnectingFromMasterserver = 7,
	ConnectingToGameserver = 8,
	ConnectedToGameserver = 9,
	Joining = 10,
	Joined = 11,
	Leaving = 12,
	DisconnectingFromGameserver = 13,
	ConnectingToMasterserver = 14,
	ConnectedComingFromGameserver = 15,
	QueuedComingFromGameserver = 16,
	Disconnecting = 17,
	Disconnected = 18,
	ConnectedToMaster = 19,
}

public enum PhotonLogLevel {
	ErrorsOnly = 0,
	Informational = 1,
	Full = 2,
}

/// <summary>
/// The Buffered variants, 3 and 4, pair with All and Others.
/// </summary>
public enum PhotonTargets {
	All = 0,
	Others = 1,
	MasterClient = 2,
	AllBuffered = 3,
	OthersBuffered = 4,
}

public enum ViewSynchronization {
	Off = 0,
	ReliableDeltaCompressed = 1,
	Unreliable = 2,
}
