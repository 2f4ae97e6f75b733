// Stand-in for the HU5000 door-controller driver module (Device/Door/HU5000.dll), which drives a
// device that can't be had here. It speaks to the controller over TCP, one packet a text line
// "command,result,readType,data" with the integer codes of PacketCommand, CommandResult and ReadType.
using System;
using System.Collections.Generic;
using System.IO;
using System.Net.Sockets;
using System.Threading;
using VelteRel.Prinevik.Common.Net;

namespace VelteRel.Prinevik.Common.Device.AccessControl
{
    public class ControlModule : IAccessControl
    {
        private static int _lastSocketID;
        private readonly int _socketID = Interlocked.Increment(ref _lastSocketID);
        private TcpClient _client;
        private StreamWriter _writer;
        private int _tid;

        public event DelegateReceiveData OnReceiveData;
        public event DelegateConnected OnConnected;

        public string IP { get; private set; }
        public int Port { get; private set; }
        public int SocketID => _socketID;
        public int HeartbeatTime { set { } }
        public bool Reconnect { set { } }
        public int ReconnectTime { set { } }

        public void Connect(string ip, int port, int tid)
        {
            IP = ip;
            Port = port;
            _tid = tid;
            var client = new TcpClient();
            try
            {
                client.Connect(ip, port);
            }
            catch (SocketException)
            {
                OnConnected?.Invoke(_socketID, CONNECTION_STATE.ABORTED);
                return;
            }
            _client = client;
            _writer = new StreamWriter(client.GetStream()) { AutoFlush = true, NewLine = "\n" };
            var reader = new StreamReader(client.GetStream());
            OnConnected?.Invoke(_socketID, CONNECTION_STATE.CONNECTED);
            new Thread(() => Read(client, reader)) { IsBackground = true }.Start();
        }

        private void Read(TcpClient client, StreamReader reader)
        {
            try
            {
                string line;
                while ((line = reader.ReadLine()) != null)
                {
                    var parts = line.Split(new[] { ',' }, 4);
                    var data = parts.Length > 3 ? parts[3] : string.Empty;
                    OnReceiveData?.Invoke(_socketID, new BasePacket
                    {
                        command = (PacketCommand)int.Parse(parts[0]),
                        result = (CommandResult)int.Parse(parts[1]),
                        readType = (ReadType)int.Parse(parts[2]),
                        data = data,
                        size = data.Length,
                        tid = _tid,
                    });
                }
            }
            catch (IOException) { }
            catch (ObjectDisposedException) { }
            if (_client == client)
                Close();
        }

        public void Close()
        {
            var client = Interlocked.Exchange(ref _client, null);
            if (client == null)
                return;
            client.Close();
            OnConnected?.Invoke(_socketID, CONNECTION_STATE.CLOSED);
        }

        public bool IsConnect() => _client != null && _client.Connected;

        public void SendCommand(BasePacket command)
        {
            _writer?.WriteLine($"{(int)command.command},{(int)command.result},{(int)command.readType},{command.data}");
        }

        private void Send(PacketCommand command, string data = "") => SendCommand(new BasePacket { command = command, data = data });

        public void OpenDoor() => Send(PacketCommand.Door_ForceOpen);
        public void AlwaysOpenDoor() => Send(PacketCommand.Door_AlwaysOpen);
        public void AlwaysCloseDoor() => Send(PacketCommand.Door_AlwaysClose);
        public void NomalDoor() => Send(PacketCommand.Door_ModeNomal);
        public void AddUser(string number) => Send(PacketCommand.Add_User, number);
        public void Reject() => Send(PacketCommand.Certification_Fail);

        public void DeleteUser(string number) => throw new NotSupportedException();
        public void DeleteAllUser() => throw new NotSupportedException();
        public List<string> GetUserList() => throw new NotSupportedException();
        public int GetUserCount() => throw new NotSupportedException();
    }
}
