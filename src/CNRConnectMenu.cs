/*
 * Lists Photon rooms as NGUI entries and handles picking a region server. SwitchToServer saves the
 * region, clears the list and disconnects, then Update reconnects about every three seconds while
 * offline. Every 32 frames Update reads the room list, and each frame it syncs one CNRRoomInfo
 * object per matching room using a flag-and-sweep pass. Rooms whose version differs from the
 * client's are never shown, and the search label's text filters entries by name. connectMenu draws
 * an immediate-mode room list with join and create buttons.
 */
using UnityEngine;
using System.Collections.Generic;

public class CNRConnectMenu : Photon.MonoBehaviour
{
    /// <summary>
    /// Latest room list from Photon; null until the first refresh and again after
    /// RemoveAllRoomObjs.
    /// </summary>
    private RoomInfo[] allRooms;
    public GUISkin guiSKin;
    public string newRoomName;
    public WWServerList tCurServer;
    [HideInInspector]
    public string playerName;
    public GUIStyle labelStyle;
    [HideInInspector]
    public bool connectingToRoom;
    private Vector2 scroll;
    /// <summary>
    /// One entry per room currently shown, each on a GameObject parented under roomObjParent.
    /// </summary>
    private List<CNRRoomInfo> mCNRRoomInfoList = new List<CNRRoomInfo>();
    public GameObject roomPrefab;
    public Transform roomObjParent;
    public string searchString = string.Empty;
    /// <summary>
    /// Time the next connect attempt is due; Update moves it forward in three-second steps.
    /// </summary>
    private float NEXTCHECK = 0.0f;

    public Vector3 viewCameraInitPos;

    public UILabel searchInputLabel;

    public GameObject viewCamera;

    public void ResetViewCameraPos()
    {
        if (viewCamera != null)
        {
            // Press(true) is called on the draggable camera before it is moved back to its
            // recorded local position.
            viewCamera.GetComponent<UIDraggableCamera>().Press(true);

            viewCamera.transform.localPosition = viewCameraInitPos;
        }
    }

    public void RemoveAllRoomObjs()
    {
        if (mCNRRoomInfoList.Count <= 0)
        {
            return;
        }
        // References are copied out first so the list can be cleared before each object is
        // destroyed.
        GameObject[] tGameObjList = new GameObject[mCNRRoomInfoList.Count];
        for (int i = 0; i < mCNRRoomInfoList.Count; i++)
        {
            tGameObjList[i] = mCNRRoomInfoList[i].gameObject;
        }
        mCNRRoomInfoList.Clear();
        for (int i = 0; i < tGameObjList.Length; i++)
        {
            Destroy(tGameObjList[i]);
        }
        allRooms = null;
    }

    /// <summary>
    /// Turns a scene name into a display name; unknown names come back unchanged.
    /// </summary>
    public string GetRealmapName(string sceneName)
    {
        switch (sceneName)
        {
            case "CRScene1_1":
                return "Survival Island";

            default:
                return sceneName;
        }
    }

    public void SwitchToServer(WWServerList serverSelect)
    {
        // Stored as an int so Awake can restore it; the default of 0 is used when nothing is
        // saved.
        PlayerPrefs.SetInt("CurServerTagSaved", (int)serverSelect);

        tCurServer = serverSelect;

        ResetViewCameraPos();

        // Clears the entries, so rooms from the old region are not shown after the switch.
        RemoveAllRoomObjs();

        switch (serverSelect)
        {
            case WWServerList.Default:
                {
                    // The connection is dropped before the address changes; Update then reconnects
                    // using the new address.
                    if (PhotonNetwork.connected)
                    {
                        PhotonNetwork.Disconnect();
                    }
                    PhotonNetwork.PhotonServerSettings.ServerAddress = "app.exitgamescloud.com";
                }
                break;
            case WWServerList.US:
                {
                    if (PhotonNetwork.connected)
                    {
                        PhotonNetwork.Disconnect();
                    }
                    PhotonNetwork.PhotonServerSettings.ServerAddress = "app-us.exitgamescloud.com";
                }
                break;
            case WWServerList.EU:
                {
                    if (PhotonNetwork.connected)
                    {
                        PhotonNetwork.Disconnect();
                    }
                    PhotonNetwork.PhotonServerSettings.ServerAddress = "app-eu-east.exitgamescloud.com";
                }
                break;
            case WWServerList.ASIA:
                {
                    if (PhotonNetwork.connected)
                    {
                        PhotonNetwork.Disconnect();
                    }
                    PhotonNetwork.PhotonServerSettings.ServerAddress = "app-asia.exitgamescloud.com";
                }
                break;
            case WWServerList.JP:
                {
                    if (PhotonNetwork.connected)
                    {
                        PhotonNetwork.Disconnect();
                    }
                    PhotonNetwork.PhotonServerSettings.ServerAddress = "app-jp.exitgamescloud.com";
                }
                break;
            // Any value not listed uses the same host as Default.
            default:
                {
                    if (PhotonNetwork.connected)
                    {
                        PhotonNetwork.Disconnect();
                    }
                    PhotonNetwork.PhotonServerSettings.ServerAddress = "app.exitgamescloud.com";
                }
                break;
        }
    }

    void Awake()
    {
        tCurServer = (WWServerList)PlayerPrefs.GetInt("CurServerTagSaved", 0);
        // Runs before viewCamera is looked up, so its camera reset only happens here if viewCamera
        // was set in the Inspector.
        SwitchToServer(tCurServer);

        if (viewCamera == null)
        {
            viewCamera = GameObject.Find("View Camera");
        }
        // Random.Range with ints excludes the maximum, giving names such as "Room Name 437" with
        // numbers from 111 to 998.
        newRoomName = "Room Name " + Random.Range(111, 999);
        playerName = PlayerPrefs.GetString("LocalMultiplayerNickName", "New Player");
        // Recorded once, so ResetViewCameraPos always returns to this starting position.
        viewCameraInitPos = viewCamera.transform.localPosition;
    }

    void OnDisable()
    {
    }

    void Update()
    {
        MultiplayerSelectDirector.mInstance.newRoomName = newRoomName;
        

        float INTERVAL = 3.0f;
        if (!PhotonNetwork.connected)
        {
            // Guards against a burst of calls after a long offline gap. At Time.time 10 with
            // NEXTCHECK 0, NEXTCHECK becomes about 9.98, the loop connects once and NEXTCHECK
            // becomes 12.98. At 13.0 it connects again and NEXTCHECK becomes 15.98.
            if (Time.time - INTERVAL > NEXTCHECK)
            {
                NEXTCHECK = Time.time - Time.deltaTime;
            }
            while (NEXTCHECK < Time.time)
            {
                PhotonNetwork.ConnectUsingSettings("v2.4");
                NEXTCHECK += INTERVAL;
            }
        }

        // The list is read only every 32nd frame; the sync below still runs every frame against
        // the last list.
        if (PhotonNetwork.connected && Time.frameCount % 32 == 0)
        {
            allRooms = PhotonNetwork.GetRoomList();
            roomObjParent.GetComponent<UITable>().Reposition();
        }

        searchString = searchInputLabel.text;

        // Flag every entry; entries whose room is still listed clear the flag below, and the rest
        // are removed by the sweep.
        foreach (CNRRoomInfo tCNRRoomInfoTmp in mCNRRoomInfoList)
        {
            tCNRRoomInfoTmp.toBeDestroyed = true;
        }

        if (allRooms != null)
        {
            foreach (RoomInfo tRoom in allRooms)
            {
                // Rooms from another client version are skipped. A matching entry already shown
                // keeps its flag and is removed later.
                if ((string)tRoom.customProperties["version"] != UserDataController.GetStrVersion())
                {
                    continue;
                }

                bool isNewRoomObj = true;
                int mCNRRoomInfoListIndex = 0;

                foreach (CNRRoomInfo tCNRRoomInfoTmp in mCNRRoomInfoList)
                {
                    if (tRoom.name == tCNRRoomInfoTmp.mRoomInfo.name)
                    {
                        tCNRRoomInfoTmp.toBeDestroyed = false;
                        isNewRoomObj = false;
                        mCNRRoomInfoListIndex = mCNRRoomInfoList.IndexOf(tCNRRoomInfoTmp);
                        break;
                    }
                }

                if (isNewRoomObj)
                {
                    // The search filter is applied here only to new rooms; entries already shown
                    // are checked against it in the sweep.
                    if (!tRoom.name.ToLower().Contains(searchString.ToLower()))
                    {
                        continue;
                    }

                    GameObject newRoomObj = Instantiate(roomPrefab, roomPrefab.transform.position, roomPrefab.transform.rotation) as GameObject;

                    // Reparenting keeps the world pose but changes the local scale, so the
                    // prefab's scale and pose are applied again afterwards.
                    newRoomObj.transform.parent = roomObjParent;

                    newRoomObj.transform.localScale = roomPrefab.transform.localScale;

                    newRoomObj.transform.position = roomPrefab.transform.position;

                    newRoomObj.transform.rotation = roomPrefab.transform.rotation;

                    newRoomObj.GetComponent<CNRRoomInfo>().mRoomInfo = tRoom;

                    roomObjParent.GetComponent<UITable>().Reposition();

                    mCNRRoomInfoList.Add(newRoomObj.GetComponent<CNRRoomInfo>());
                }
                else
                {
                    // Refreshes an existing entry in place with the latest count and room data.
                    mCNRRoomInfoList[mCNRRoomInfoListIndex].playerCount = tRoom.playerCount;
                    mCNRRoomInfoList[mCNRRoomInfoListIndex].mRoomInfo = tRoom;
                }
            }
        }

        // Removes at most one entry per frame because of the break. If three rooms disappear, the
        // list takes three frames to shrink, and RemoveAt never skips an element mid-loop.
        for (int i = 0; i < mCNRRoomInfoList.Count; i++)
        {
            if (mCNRRoomInfoList[i].toBeDestroyed || !mCNRRoomInfoList[i].mRoomInfo.name.ToLower().Contains(searchString.ToLower()))
            {
                GameObject roomObjListContainerTmp = mCNRRoomInfoList[i].gameObject;
                mCNRRoomInfoList.RemoveAt(i);
                Destroy(roomObjListContainerTmp);

                roomObjParent.GetComponent<UITable>().Reposition();
                break;
            }
        }
    }

    void OnGUI()
    {
    }

    /// <summary>
    /// Immediate-mode window body that lists allRooms with map and player count, plus name fields
    /// and join and create buttons.
    /// </summary>
    void connectMenu(int id)
    {
        GUILayout.Space(10);

        scroll = GUILayout.BeginScrollView(scroll, GUILayout.Width(620), GUILayout.Height(300));

        foreach (var roomItem in allRooms)
        {
            if (allRooms.Length > 0)
            {
                GUILayout.BeginVertical();
                GUILayout.Label(" --------------------------------------------------------------------------------------");
                GUILayout.Box(roomItem.name);
                GUILayout.BeginHorizontal();
                GUILayout.Label("Map - " + GetRealmapName((string)roomItem.customProperties["map"]));
                GUILayout.FlexibleSpace();
                GUILayout.Label(roomItem.playerCount.ToString() + "/" + roomItem.maxPlayers.ToString());
                GUILayout.Space(100);

                GUILayout.EndHorizontal();

                if (GUILayout.Button("Join Room"))
                {
                    {
                        // Joins by name, then loads the scene named by the room's "map" property.
                        PhotonNetwork.JoinRoom(roomItem.name);
                        PhotonNetwork.playerName = playerName;
                        connectingToRoom = true;
                        Application.LoadLevel((string)roomItem.customProperties["map"]);
                    }
                }
                GUILayout.EndVertical();
            }
        }

        if (allRooms.Length == 0)
        {
            GUILayout.Label("No rooms created...");
        }

        GUILayout.EndScrollView();

        GUILayout.BeginHorizontal();
        // The player name is limited to 15 characters and the room name to 35.
        playerName = GUILayout.TextField(playerName, 15, GUILayout.Width(345), GUILayout.Height(25));
        GUILayout.Label("< Player Name", labelStyle);
        GUILayout.EndHorizontal();
        GUILayout.BeginHorizontal();
        newRoomName = GUILayout.TextField(newRoomName, 35, GUILayout.Width(345), GUILayout.Height(25));
        GUILayout.FlexibleSpace();
        if (GUILayout.Button("Create Room"))
        {
            // Room creation goes through the director, which gets newRoomName from Update each
            // frame.
            MultiplayerSelectDirector.mInstance.ToSubSceneInWorldWide(MSD_SubSceneInWorldWide.RoomCreate);
        }
        GUILayout.EndHorizontal();
    }

}
