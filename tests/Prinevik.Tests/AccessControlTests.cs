/*
 * Runs AccessControlManager against a DoorController that accepts on a loopback port. Each command
 * the manager sends can be read back as a text line, and each packet the test writes comes back
 * through the manager's callbacks. The constructor registers device index 1 at that port and
 * routes OnRefresh, OnInsertUser and OnUserCertification into blocking collections, which Next
 * waits on. Most tests call Start first, and Start must run Initialize before Accept. xUnit builds
 * a new instance for each test, and Dispose stops both the manager and the controller.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Sockets;
using VelteRel.Prinevik.Common.AccessControlManager;
using VelteRel.Prinevik.Common.Device.AccessControl;
using Xunit;

namespace Prinevik.Tests
{
    /// <summary>Plays the door controller on 127.0.0.1: one line a packet, "command,result,readType,data".</summary>
    sealed class DoorController : IDisposable
    {
        /// <summary>
        /// Port 0 lets the OS choose a free port. Port reads the chosen one back, which works
        /// because this field's constructor starts the listener before the test constructor asks
        /// for it.
        /// </summary>
        private readonly TcpListener _listener = new TcpListener(IPAddress.Loopback, 0);
        private TcpClient _peer;
        private StreamReader _reader;
        private StreamWriter _writer;

        public DoorController() { _listener.Start(); }
        public int Port => ((IPEndPoint)_listener.LocalEndpoint).Port;

        /// <summary>
        /// AcceptTcpClient blocks until a client connects, so this must follow the manager's
        /// Initialize. The 5000 ms receive timeout makes Read throw IOException instead of hanging
        /// when nothing arrives.
        /// </summary>
        public void Accept()
        {
            _peer = _listener.AcceptTcpClient();
            _peer.ReceiveTimeout = 5000;
            _reader = new StreamReader(_peer.GetStream());
            _writer = new StreamWriter(_peer.GetStream()) { AutoFlush = true, NewLine = "\n" };
        }

        public string Read() => _reader.ReadLine();
        /// <summary>
        /// Drops the timeout to 300 ms. A timeout (IOException) or a closed stream (null) counts as
        /// nothing sent, and any line read counts as something sent; finally puts 5000 ms back. It
        /// consumes what it reads, so call it last.
        /// </summary>
        public bool NothingSent() { _peer.ReceiveTimeout = 300; try { return _reader.ReadLine() == null; } catch (IOException) { return true; } finally { _peer.ReceiveTimeout = 5000; } }
        public void Send(PacketCommand command, CommandResult result, ReadType type = ReadType.None, string data = "") =>
            _writer.WriteLine($"{(int)command},{(int)result},{(int)type},{data}");
        /// <summary>
        /// _peer is still null when Accept never ran, as in the unreachable-controller test. That
        /// test also disposes the door before the class Dispose disposes it again.
        /// </summary>
        public void Dispose() { _peer?.Close(); _listener.Stop(); }
    }

    public class AccessControlTests : IDisposable
    {
        private readonly DoorController _door = new DoorController();
        private readonly AccessControlManager _manager = new AccessControlManager { DeviceList = new DeviceList() };
        /// <summary>
        /// Manager callbacks arrive on the module's reading thread. These collections hand each
        /// event over to the test thread, where Next takes them in order.
        /// </summary>
        private readonly BlockingCollection<int> _refreshed = new BlockingCollection<int>();
        private readonly BlockingCollection<bool> _inserted = new BlockingCollection<bool>();
        private readonly BlockingCollection<object> _certified = new BlockingCollection<object>();

        public AccessControlTests()
        {
            // The number passed to OnRefresh is expected to be the device index, which is 1 here.
            _manager.OnRefresh = _refreshed.Add;
            _manager.OnInsertUser = _inserted.Add;
            _manager.OnUserCertification = _certified.Add;
            // Device index 1 points at the controller's loopback port, and GetDeviceByIdx(1) finds
            // it after Initialize.
            _manager.DeviceList.Add(1, "정문", 7, "127.0.0.1", _door.Port, "");
        }

        public void Dispose() { _manager.Stop(); _door.Dispose(); }

        /// <summary>
        /// Waits up to five seconds for the next event and fails the test with "no event" if none
        /// arrives.
        /// </summary>
        private T Next<T>(BlockingCollection<T> events)
        {
            Assert.True(events.TryTake(out var item, 5000), "no event");
            return item;
        }

        /// <summary>
        /// Initialize connects, then Accept takes that connection. The other order would block on
        /// Accept with nobody connecting. The device is returned only after it is asserted online.
        /// </summary>
        private Device Start()
        {
            _manager.Initialize();
            _door.Accept();
            var device = _manager.GetDeviceByIdx(1);
            Assert.True(device.status);
            return device;
        }

        [Fact]
        public void InitializeConnectsAndStopDisconnects()
        {
            var device = Start();
            Assert.True(_manager.IsStart);
            // The device can also be found by its module's socket id, which is the key the module
            // passes with every callback.
            Assert.Same(device, _manager.GetDeviceBySocketId(device.client.SocketID));

            // Door_Status SUCCESS raises a refresh for index 1 and keeps the device online. Stop
            // then raises another refresh and takes the device offline.
            _door.Send(PacketCommand.Door_Status, CommandResult.SUCCESS);
            Assert.Equal(1, Next(_refreshed));
            Assert.True(device.status);

            Assert.True(_manager.Stop());
            Assert.Equal(1, Next(_refreshed));
            Assert.False(device.status);
            Assert.False(_manager.IsStart);

            // After a reconnect, Stop(1, true) also removes the device, as the empty DeviceList
            // shows.
            Assert.True(_manager.Connect(device));
            Assert.True(_manager.Stop(1, true));
            Assert.Empty(_manager.DeviceList);
        }

        [Fact]
        public void CommandsReachTheController()
        {
            // Each expected line is the PacketCommand code, then result and readType at their enum
            // default 0, then empty data. So OpenDoor gives "1,0,0," with a trailing comma, the
            // modes Nomal, Open and Close give 5, 4 and 3, and Rejct gives 10.
            Start();
            Assert.True(_manager.OpenDoor(1));
            Assert.Equal("1,0,0,", _door.Read());
            Assert.True(_manager.SetDoorMode(1, DoorMode.Nomal));
            Assert.Equal("5,0,0,", _door.Read());
            Assert.True(_manager.SetDoorMode(1, DoorMode.Open));
            Assert.Equal("4,0,0,", _door.Read());
            Assert.True(_manager.SetDoorMode(1, DoorMode.Close));
            Assert.Equal("3,0,0,", _door.Read());
            Assert.True(_manager.Rejct(1));
            Assert.Equal("10,0,0,", _door.Read());
        }

        [Fact]
        public void AddCardNumberAnswersThroughOnInsertUser()
        {
            Start();
            // AddCardNumber sends Add_User (7) with the card number as data. The reply's result
            // decides OnInsertUser: SUCCESS and EXIST_ID both give true, while FAIL gives false.
            Assert.True(_manager.AddCardNumber(1, "12345678"));
            Assert.Equal("7,0,0,12345678", _door.Read());
            _door.Send(PacketCommand.Add_User, CommandResult.SUCCESS);
            Assert.True(Next(_inserted));
            _door.Send(PacketCommand.Add_User, CommandResult.EXIST_ID);
            Assert.True(Next(_inserted));
            _door.Send(PacketCommand.Add_User, CommandResult.FAIL);
            Assert.False(Next(_inserted));
        }

        [Fact]
        public void ACardReadIsReportedThroughOnUserCertification()
        {
            var device = Start();
            // A CARD read arrives as a dictionary with three entries: card_number holds the packet
            // data, read_type the ReadType name, and socket_id the module's SocketID as text.
            _door.Send(PacketCommand.User_Certification, CommandResult.SUCCESS, ReadType.CARD, "99887766");
            var data = (Dictionary<string, string>)Next(_certified);
            Assert.Equal("99887766", data["card_number"]);
            Assert.Equal("CARD", data["read_type"]);
            Assert.Equal(device.client.SocketID.ToString(), data["socket_id"]);
        }

        [Fact]
        public void UnknownOrOfflineDevicesAnswerFalseAndSendNothing()
        {
            // Before Initialize, device 1 has no connection, and index 2 was never added, so both
            // calls answer false.
            Assert.False(_manager.OpenDoor(1));
            var device = Start();
            Assert.False(_manager.OpenDoor(2));
            Assert.False(_manager.AddCardNumber(2, "1"));

            // A Door_Status FAIL takes the device offline. Every command after that must answer
            // false, and NothingSent checks that none of them reached the socket.
            _door.Send(PacketCommand.Door_Status, CommandResult.FAIL);
            Assert.Equal(1, Next(_refreshed));
            Assert.False(device.status);
            Assert.False(_manager.OpenDoor(1));
            Assert.False(_manager.SetDoorMode(1, DoorMode.Open));
            Assert.False(_manager.Rejct(1));
            Assert.False(_manager.AddCardNumber(1, "1"));
            Assert.True(_door.NothingSent());
        }

        [Fact]
        public void AControllerThatCannotBeReachedIsOffline()
        {
            // Stopping the listener first makes the connect fail. The device stays offline, and a
            // refresh for index 1 still fires.
            _door.Dispose();
            _manager.Initialize();
            Assert.False(_manager.GetDeviceByIdx(1).status);
            Assert.Equal(1, Next(_refreshed));
        }

        [Fact]
        public void AMissingModuleOrOneWithoutControlModuleThrows()
        {
            // The exception message must name Missing.dll. Next, an assembly found in "." that has
            // no ControlModule type must fail with a message naming that type, and neither attempt
            // may leave the manager started.
            _manager.AssemblyName = "Missing";
            Assert.Contains("Missing.dll", Assert.ThrowsAny<Exception>(() => _manager.Initialize()).Message);
            _manager.AssemblyPath = ".";
            _manager.AssemblyName = "VelteRel.Prinevik.Common.Device.AccessControl";
            Assert.Contains("ControlModule", Assert.ThrowsAny<Exception>(() => _manager.Initialize()).Message);
            Assert.False(_manager.IsStart);
        }
    }
}
