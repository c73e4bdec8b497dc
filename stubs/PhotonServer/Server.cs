// Stand-in for the networking plug-in's game server: rooms, properties and event relay on loopback TCP.
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Text.Json.Nodes;
using System.Threading;

namespace PhotonServer
{
    // One message a line, a JSON object with "op"; the server stamps each message it sends with "t",
    // its clock in milliseconds. Property and event values are passed on as they came.
    public class Server
    {
        private const int Cache = 4;
        private const int Others = 0, All = 1, MasterClient = 2;

        private readonly TcpListener listener;
        private readonly object gate = new object();
        private readonly List<Peer> peers = new List<Peer>();
        private readonly Dictionary<string, Room> rooms = new Dictionary<string, Room>();
        private readonly Stopwatch clock = Stopwatch.StartNew();

        private class Peer
        {
            public TcpClient Tcp;
            public StreamWriter Out;
            public string Version;
            public string Name;
            public int Actor;
            public Room Room;
            public JsonObject Props = new JsonObject();
        }

        private class Room
        {
            public string Name;
            public string Version;
            public int MaxPlayers;
            public int NextActor = 1;
            public string Level;
            public JsonObject Props = new JsonObject();
            public List<Peer> Players = new List<Peer>();
            public List<JsonObject> Cache = new List<JsonObject>();

            public bool Full => MaxPlayers > 0 && Players.Count >= MaxPlayers;
        }

        private Server(int port)
        {
            // Listens on loopback only, so only clients on the same machine can connect, unlike a
            // real game server.
            listener = new TcpListener(IPAddress.Loopback, port);
            listener.Start();
        }

        public static Server Start(int port)
        {
            var server = new Server(port);
            new Thread(server.Accept) { IsBackground = true }.Start();
            return server;
        }

        public void Stop()
        {
            listener.Stop();
            lock (gate)
            {
                foreach (Peer peer in peers)
                    peer.Tcp.Close();
            }
        }

        public static void Main(string[] args)
        {
            string setting = Environment.GetEnvironmentVariable("PHOTON_SERVER");
            if (string.IsNullOrEmpty(setting))
                setting = "127.0.0.1:5055";
            int port = int.Parse(args.Length > 0 ? args[0] : setting.Substring(setting.LastIndexOf(':') + 1));
            Start(port);
            Console.WriteLine("Listening on 127.0.0.1:" + port);
            Thread.Sleep(Timeout.Infinite);
        }

        private void Accept()
        {
            try
            {
                while (true)
                {
                    var peer = new Peer { Tcp = listener.AcceptTcpClient() };
                    peer.Tcp.NoDelay = true;
                    peer.Out = new StreamWriter(peer.Tcp.GetStream(), new UTF8Encoding(false)) { AutoFlush = true, NewLine = "\n" };
                    lock (gate)
                        peers.Add(peer);
                    new Thread(() => Serve(peer)) { IsBackground = true }.Start();
                }
            }
            catch (SocketException)
            {
            }
        }

        private void Serve(Peer peer)
        {
            try
            {
                var reader = new StreamReader(peer.Tcp.GetStream(), Encoding.UTF8);
                string line;
                while ((line = reader.ReadLine()) != null)
                {
                    lock (gate)
                        Handle(peer, JsonNode.Parse(line).AsObject());
                }
            }
            catch (Exception e) when (e is IOException || e is ObjectDisposedException)
            {
            }
            lock (gate)
            {
                Leave(peer);
                peers.Remove(peer);
            }
            peer.Tcp.Close();
        }

        private void Handle(Peer peer, JsonObject msg)
        {
            string op = (string)msg["op"];
            if ((op == "props" || op == "event" || op == "level") && peer.Room == null)
                return;
            switch (op)
            {
                case "connect":
                    peer.Version = (string)msg["version"];
                    Send(peer, Message("connected"));
                    break;
                case "lobby":
                    Send(peer, Message("joinedlobby"));
                    break;
                case "create":
                    string name = (string)msg["room"] ?? Guid.NewGuid().ToString();
                    if (rooms.ContainsKey(Key(peer.Version, name)))
                        Refuse(peer, op, 32766, "A game with the specified id already exists.");
                    else
                        Join(peer, rooms[Key(peer.Version, name)] = new Room { Name = name, Version = peer.Version, MaxPlayers = (int)msg["max"] }, msg);
                    break;
                case "join":
                    rooms.TryGetValue(Key(peer.Version, (string)msg["room"]), out Room room);
                    if (room == null)
                        Refuse(peer, op, 32758, "Game does not exist");
                    else if (room.Full)
                        Refuse(peer, op, 32765, "Game full");
                    else
                        Join(peer, room, msg);
                    break;
                case "random":
                    int max = (int)msg["max"];
                    room = rooms.Values.FirstOrDefault(r => r.Version == peer.Version && !r.Full && (max == 0 || r.MaxPlayers == max));
                    if (room == null)
                        Refuse(peer, op, 32760, "No match found");
                    else
                        Join(peer, room, msg);
                    break;
                case "leave":
                    Leave(peer);
                    Send(peer, Message("left"));
                    break;
                case "props":
                    SetProperties(peer.Room, (int)msg["actor"], (JsonObject)msg["props"]);
                    break;
                case "event":
                    RaiseEvent(peer, msg);
                    break;
                case "level":
                    peer.Room.Level = (string)msg["name"];
                    foreach (Peer other in peer.Room.Players.Where(p => p != peer))
                        Send(other, new JsonObject { ["op"] = "level", ["name"] = peer.Room.Level });
                    break;
            }
        }

        private static string Key(string version, string room) => version + "\n" + room;

        private static JsonObject Message(string op) => new JsonObject { ["op"] = op };

        private static JsonObject Describe(Peer peer) =>
            new JsonObject { ["actor"] = peer.Actor, ["name"] = peer.Name, ["props"] = peer.Props.DeepClone() };

        private void Send(Peer peer, JsonObject msg)
        {
            msg["t"] = (int)clock.ElapsedMilliseconds;
            try
            {
                peer.Out.WriteLine(msg.ToJsonString());
            }
            catch (Exception e) when (e is IOException || e is ObjectDisposedException)
            {
            }
        }

        private void Refuse(Peer peer, string op, int code, string text)
        {
            Send(peer, new JsonObject { ["op"] = "refused", ["of"] = op, ["code"] = code, ["msg"] = text });
        }

        private void Join(Peer peer, Room room, JsonObject msg)
        {
            peer.Name = (string)msg["name"];
            peer.Props = (JsonObject)msg["props"]?.DeepClone() ?? new JsonObject();
            peer.Actor = room.NextActor++;
            peer.Room = room;
            room.Players.Add(peer);
            Send(peer, new JsonObject
            {
                ["op"] = "joined",
                ["room"] = room.Name,
                ["actor"] = peer.Actor,
                ["players"] = new JsonArray(room.Players.Select(p => (JsonNode)Describe(p)).ToArray()),
                ["props"] = room.Props.DeepClone(),
                ["level"] = room.Level
            });
            foreach (Peer other in room.Players.Where(p => p != peer))
            {
                JsonObject joined = Describe(peer);
                joined["op"] = "playerjoined";
                Send(other, joined);
            }
            foreach (JsonObject cached in room.Cache)
                Send(peer, cached);
        }

        private void Leave(Peer peer)
        {
            Room room = peer.Room;
            if (room == null)
                return;
            room.Players.Remove(peer);
            room.Cache.RemoveAll(e => (int)e["sender"] == peer.Actor);
            peer.Room = null;
            if (room.Players.Count == 0)
                rooms.Remove(Key(room.Version, room.Name));
            foreach (Peer other in room.Players)
                Send(other, new JsonObject { ["op"] = "playerleft", ["actor"] = peer.Actor });
        }

        // Actor 0 is the room; null values remove a property. Every player in the room hears of the change.
        private void SetProperties(Room room, int actor, JsonObject changes)
        {
            JsonObject target = actor == 0 ? room.Props : room.Players.FirstOrDefault(p => p.Actor == actor)?.Props;
            if (target == null)
                return;
            foreach (var change in changes)
            {
                if (change.Value == null)
                    target.Remove(change.Key);
                else
                    target[change.Key] = change.Value.DeepClone();
            }
            foreach (Peer player in room.Players)
                Send(player, new JsonObject { ["op"] = "props", ["actor"] = actor, ["props"] = changes.DeepClone() });
        }

        private void RaiseEvent(Peer sender, JsonObject msg)
        {
            Room room = sender.Room;
            var ev = new JsonObject
            {
                ["op"] = "event",
                ["code"] = (int)msg["code"],
                ["content"] = msg["content"]?.DeepClone(),
                ["sender"] = sender.Actor
            };
            // Only the one value Cache adds the event to the room's cache; any other caching
            // option, including the library's options to remove or replace cached events, just
            // relays the event.
            if ((int)msg["cache"] == Cache)
                room.Cache.Add(ev);
            int receivers = (int)msg["receivers"];
            int master = room.Players.Min(p => p.Actor);
            foreach (Peer player in room.Players)
            {
                if (receivers == All || (receivers == Others && player != sender) || (receivers == MasterClient && player.Actor == master))
                    Send(player, ev);
            }
        }
    }
}
