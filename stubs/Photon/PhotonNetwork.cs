// Stand-in for the networking plug-in's client (PhotonNetwork): one connection to the game server over TCP.
using System;
using System.Collections.Generic;
using System.IO;
using System.Net.Sockets;
using System.Text;
using System.Text.Json;
using System.Text.Json.Nodes;
using System.Threading;
using UnityEngine;
using UnityEngine.SceneManagement;
using Hashtable = ExitGames.Client.Photon.Hashtable;

public static class PhotonNetwork
{
    public static Action<byte, object, int> OnEventCall;

    public static bool autoJoinLobby = true;
    public static bool automaticallySyncScene;

    // The players of the room, by actor number; the local player is in it while in a room.
    internal static readonly Dictionary<int, PhotonPlayer> players = new Dictionary<int, PhotonPlayer>();

    private static readonly Queue<JsonObject> inbox = new Queue<JsonObject>();
    private static ClientState state = ClientState.PeerCreated;
    private static ClientState stateBeforeJoin;
    private static TcpClient tcp;
    private static StreamWriter writer;
    private static Room current;
    private static string loading;
    private static NetworkHandler handler;
    private static volatile int serverClockOffset;

    public static PhotonPlayer player { get; } = new PhotonPlayer(true, -1, "");

    public static ClientState connectionStateDetailed => state;

    public static bool connected => state != ClientState.PeerCreated && state != ClientState.Disconnected
        && state != ClientState.ConnectingToMasterserver;

    public static bool connectedAndReady => state == ClientState.ConnectedToMaster || state == ClientState.JoinedLobby
        || state == ClientState.Joined;

    public static bool insideLobby => state == ClientState.JoinedLobby;

    public static bool inRoom => state == ClientState.Joined;

    public static Room room => inRoom ? current : null;

    public static bool isMasterClient => player.IsMasterClient;

    public static string playerName
    {
        get => player.NickName;
        // Renaming here changes only the local name, which is sent at the next join; the library
        // also passes a changed name on to the room it is in.
        set => player.NickName = value;
    }

    public static int ServerTimestamp => Environment.TickCount + serverClockOffset;

    public static bool ConnectUsingSettings(string gameVersion)
    {
        if (state != ClientState.PeerCreated && state != ClientState.Disconnected)
            return Refuse("ConnectUsingSettings");
        // The address comes from the PHOTON_SERVER variable or a loopback default, not from the
        // library's PhotonServerSettings asset with its app id and region.
        string setting = Environment.GetEnvironmentVariable("PHOTON_SERVER");
        if (string.IsNullOrEmpty(setting))
            setting = "127.0.0.1:5055";
        int colon = setting.LastIndexOf(':');
        state = ClientState.ConnectingToMasterserver;
        KeepHandler();
        lock (inbox)
            inbox.Clear();
        loading = null;
        var client = new TcpClient { NoDelay = true };
        try
        {
            // Connect blocks the calling thread until the socket connects or fails, whereas the
            // library connects asynchronously.
            client.Connect(setting.Substring(0, colon), int.Parse(setting.Substring(colon + 1)));
        }
        catch (SocketException)
        {
            client.Dispose();
            Post(null, Message("unreachable"));
            return true;
        }
        tcp = client;
        writer = new StreamWriter(client.GetStream(), new UTF8Encoding(false)) { AutoFlush = true, NewLine = "\n" };
        new Thread(() => Receive(client)) { IsBackground = true }.Start();
        Send(new JsonObject { ["op"] = "connect", ["version"] = gameVersion });
        return true;
    }

    public static void Disconnect()
    {
        if (tcp == null)
            return;
        Drop();
        Post(null, Message("closed"));
    }

    public static bool LeaveLobby()
    {
        if (!insideLobby)
            return Refuse("LeaveLobby");
        // Only the local state changes: nothing reaches the server and no OnLeftLobby callback
        // follows, unlike in the library.
        state = ClientState.ConnectedToMaster;
        return true;
    }

    public static bool JoinRandomRoom() => JoinRandomRoom(null, 0);

    /// <summary>
    /// expectedCustomRoomProperties is ignored, so only the player count narrows the match; the
    /// library also filters on the given room properties.
    /// </summary>
    public static bool JoinRandomRoom(Hashtable expectedCustomRoomProperties, byte expectedMaxPlayers)
    {
        return Join("JoinRandomRoom", new JsonObject { ["op"] = "random", ["max"] = expectedMaxPlayers });
    }

    public static bool JoinRoom(string roomName)
    {
        return Join("JoinRoom", new JsonObject { ["op"] = "join", ["room"] = roomName });
    }

    public static bool CreateRoom(string roomName, RoomOptions roomOptions, TypedLobby typedLobby)
    {
        // Only MaxPlayers is used; typedLobby and the other room options are ignored, unlike in
        // the library.
        return Join("CreateRoom", new JsonObject { ["op"] = "create", ["room"] = roomName, ["max"] = roomOptions.MaxPlayers });
    }

    public static bool LeaveRoom()
    {
        if (!inRoom)
            return Refuse("LeaveRoom");
        state = ClientState.Leaving;
        Send(Message("leave"));
        return true;
    }

    /// <summary>
    /// sendReliable is ignored because every message travels over the one TCP stream, whereas the
    /// library sends the event unreliably when it is false.
    /// </summary>
    public static bool RaiseEvent(byte eventCode, object eventContent, bool sendReliable, RaiseEventOptions options)
    {
        if (!inRoom)
            return Refuse("RaiseEvent");
        options = options ?? new RaiseEventOptions();
        Send(new JsonObject
        {
            ["op"] = "event",
            ["code"] = eventCode,
            ["content"] = Encode(eventContent),
            ["receivers"] = (int)options.Receivers,
            ["cache"] = (int)options.CachingOption
        });
        return true;
    }

    // Loads the level; the master client in a room with automaticallySyncScene has the others load it too.
    public static void LoadLevel(string levelName)
    {
        // The level travels as its own message rather than as the library's room property, so it
        // never shows in CustomProperties or in property-change callbacks.
        if (automaticallySyncScene && isMasterClient)
            Send(new JsonObject { ["op"] = "level", ["name"] = levelName });
        Load(levelName);
    }

    // Sets the properties here at once and in the room through the server.
    internal static void SetProperties(int actor, Hashtable target, Hashtable changes)
    {
        Merge(target, changes);
        if (inRoom)
            Send(new JsonObject { ["op"] = "props", ["actor"] = actor, ["props"] = Encode(changes) });
    }

    private static bool Refuse(string operation)
    {
        Debug.LogError(operation + " is not allowed now; the client is in state " + state + ".");
        return false;
    }

    private static bool Join(string operation, JsonObject request)
    {
        if (state != ClientState.ConnectedToMaster && state != ClientState.JoinedLobby)
            return Refuse(operation);
        stateBeforeJoin = state;
        state = ClientState.Joining;
        request["name"] = playerName;
        request["props"] = Encode(player.CustomProperties);
        Send(request);
        return true;
    }

    private static void Load(string levelName)
    {
        loading = levelName;
        SceneManager.LoadScene(levelName);
    }

    private static void SyncLevel(string levelName)
    {
        if (automaticallySyncScene && levelName != loading && levelName != SceneManager.GetActiveScene().name)
            Load(levelName);
    }

    private static void Merge(Hashtable target, Hashtable changes)
    {
        foreach (System.Collections.DictionaryEntry change in changes)
        {
            if (change.Value == null)
                target.Remove(change.Key);
            else
                target[change.Key] = change.Value;
        }
    }

    // Back on the master server after connecting or leaving a room.
    private static void ToMaster()
    {
        if (autoJoinLobby)
        {
            state = ClientState.Authenticated;
            Send(Message("lobby"));
        }
        else
        {
            state = ClientState.ConnectedToMaster;
            Call(b => b.OnConnectedToMaster());
        }
    }

    private static void Drop()
    {
        lock (inbox)
        {
            tcp?.Close();
            tcp = null;
            inbox.Clear();
        }
        writer = null;
        state = ClientState.Disconnected;
        LeftRoom();
        loading = null;
    }

    private static void LeftRoom()
    {
        current = null;
        players.Clear();
        player.ID = -1;
    }

    // The wire: one JSON object a line. Values are strings, ints, bools, null and tables with string keys.
    private static JsonObject Message(string op) => new JsonObject { ["op"] = op };

    /// <summary>
    /// Any other type, or a table key that is not a string, throws here, whereas the library's
    /// serializer also accepts floats, bytes, arrays, other key types and more.
    /// </summary>
    private static JsonNode Encode(object value)
    {
        switch (value)
        {
            case null:
                return null;
            case string s:
                return s;
            case int i:
                return i;
            case bool b:
                return b;
            case Hashtable table:
                var node = new JsonObject();
                foreach (System.Collections.DictionaryEntry entry in table)
                    node[(string)entry.Key] = Encode(entry.Value);
                return node;
            default:
                throw new NotSupportedException("Cannot send a " + value.GetType().Name);
        }
    }

    private static object Decode(JsonNode node)
    {
        if (node is JsonObject fields)
        {
            var table = new Hashtable();
            foreach (var field in fields)
                table[field.Key] = Decode(field.Value);
            return table;
        }
        switch (node?.GetValueKind())
        {
            case null:
                return null;
            case JsonValueKind.String:
                return (string)node;
            case JsonValueKind.Number:
                // Numbers always decode as int, whereas the library keeps each value's own numeric
                // type.
                return (int)node;
            default:
                return (bool)node;
        }
    }

    private static void KeepHandler()
    {
        if (handler == null)
        {
            var go = new GameObject("NetworkHandler");
            UnityEngine.Object.DontDestroyOnLoad(go);
            handler = go.AddComponent<NetworkHandler>();
        }
    }

    private static void Send(JsonObject message)
    {
        KeepHandler();
        try
        {
            writer?.WriteLine(message.ToJsonString());
        }
        catch (IOException)
        {
            // The receiving thread reports the lost connection.
        }
    }

    // Background thread: reads the server's messages into the inbox until the connection ends.
    private static void Receive(TcpClient client)
    {
        try
        {
            var reader = new StreamReader(client.GetStream(), Encoding.UTF8);
            string line;
            while ((line = reader.ReadLine()) != null)
            {
                JsonObject message = JsonNode.Parse(line).AsObject();
                serverClockOffset = (int)message["t"] - Environment.TickCount;
                Post(client, message);
            }
        }
        catch (Exception e) when (e is IOException || e is ObjectDisposedException)
        {
        }
        Post(client, Message("closed"));
    }

    // Messages of a connection that was dropped meanwhile are ignored.
    private static void Post(TcpClient from, JsonObject message)
    {
        lock (inbox)
        {
            if (from == tcp)
                inbox.Enqueue(message);
        }
    }

    // Main thread, once a frame: handles the inbox, paused while a level loads.
    internal static void HandleInbox()
    {
        while (true)
        {
            if (loading != null)
            {
                if (SceneManager.GetActiveScene().name != loading)
                    return;
                loading = null;
            }
            JsonObject message;
            lock (inbox)
            {
                if (inbox.Count == 0)
                    return;
                message = inbox.Dequeue();
            }
            Handle(message);
        }
    }

    private static void Handle(JsonObject message)
    {
        switch ((string)message["op"])
        {
            case "connected":
                ToMaster();
                break;
            case "joinedlobby":
                state = ClientState.JoinedLobby;
                Call(b => b.OnJoinedLobby());
                break;
            case "refused":
                state = stateBeforeJoin;
                var codeAndMsg = new object[] { (short)(int)message["code"], (string)message["msg"] };
                switch ((string)message["of"])
                {
                    case "create":
                        Call(b => b.OnPhotonCreateRoomFailed(codeAndMsg));
                        break;
                    case "join":
                        Call(b => b.OnPhotonJoinRoomFailed(codeAndMsg));
                        break;
                    default:
                        Call(b => b.OnPhotonRandomJoinFailed(codeAndMsg));
                        break;
                }
                break;
            case "joined":
                current = new Room((string)message["room"]);
                Merge(current.CustomProperties, (Hashtable)Decode(message["props"]));
                player.ID = (int)message["actor"];
                players[player.ID] = player;
                foreach (JsonNode other in message["players"].AsArray())
                {
                    if ((int)other["actor"] != player.ID)
                        AddPlayer(other);
                }
                state = ClientState.Joined;
                if (message["level"] != null)
                    SyncLevel((string)message["level"]);
                Call(b => b.OnJoinedRoom());
                break;
            case "playerjoined":
                PhotonPlayer joined = AddPlayer(message);
                Call(b => b.OnPhotonPlayerConnected(joined));
                break;
            case "playerleft":
                players.Remove((int)message["actor"], out PhotonPlayer left);
                Call(b => b.OnPhotonPlayerDisconnected(left));
                break;
            // Leaving raises no OnLeftRoom callback, unlike in the library; the client goes
            // straight back toward the master server or lobby.
            case "left":
                LeftRoom();
                ToMaster();
                break;
            case "props":
                var changes = (Hashtable)Decode(message["props"]);
                int actor = (int)message["actor"];
                if (actor == 0 && current != null)
                {
                    Merge(current.CustomProperties, changes);
                    Call(b => b.OnPhotonCustomRoomPropertiesChanged(changes));
                }
                else if (players.TryGetValue(actor, out PhotonPlayer changed))
                {
                    Merge(changed.CustomProperties, changes);
                }
                break;
            case "event":
                var code = (byte)(int)message["code"];
                object content = Decode(message["content"]);
                var sender = (int)message["sender"];
                Safely(() => OnEventCall?.Invoke(code, content, sender));
                break;
            case "level":
                SyncLevel((string)message["name"]);
                break;
            case "closed":
                Drop();
                Call(b => b.OnDisconnectedFromPhoton());
                break;
            case "unreachable":
                state = ClientState.Disconnected;
                Call(b => b.OnFailedToConnectToPhoton(DisconnectCause.ExceptionOnConnect));
                break;
        }
    }

    private static PhotonPlayer AddPlayer(JsonNode description)
    {
        var added = new PhotonPlayer(false, (int)description["actor"], (string)description["name"]);
        Merge(added.CustomProperties, (Hashtable)Decode(description["props"]));
        players[added.ID] = added;
        return added;
    }

    // Each callback goes to every live PunBehaviour on an active object; an exception is logged, as the engine does.
    private static void Call(Action<Photon.PunBehaviour> callback)
    {
        // A MonoBehaviour that only has a method such as OnJoinedRoom, without deriving from
        // PunBehaviour, is not called here, unlike in the library.
        foreach (Photon.PunBehaviour behaviour in UnityEngine.Object.FindObjectsOfType<Photon.PunBehaviour>())
        {
            if (behaviour != null)
                Safely(() => callback(behaviour));
        }
    }

    private static void Safely(Action action)
    {
        try
        {
            action();
        }
        catch (Exception e)
        {
            Debug.LogError(e.ToString());
        }
    }
}

// The hidden object kept across scenes that handles the server's messages on the main thread.
internal class NetworkHandler : MonoBehaviour
{
    private void Update()
    {
        PhotonNetwork.HandleInbox();
    }
}
