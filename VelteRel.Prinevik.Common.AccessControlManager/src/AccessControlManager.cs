/*
 * Loads a door-controller driver DLL at run time, gives each Device in the shared DeviceList its
 * own driver instance, and turns the driver's connection and packet events into three public
 * callbacks. Initialize calls Connect for every listed device; Connect creates and wires a client
 * through Load, then asks the device to connect. The connection and door-status events write
 * Device.status, and every door or card command first checks that flag and returns false for a
 * missing or offline device. Stop disconnects devices and can also remove one from the list.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Reflection;

using VelteRel.Prinevik.Common.Device.AccessControl;
using VelteRel.Prinevik.Common.Net;

namespace VelteRel.Prinevik.Common.AccessControlManager
{
    public class AccessControlManager
    {
        private DeviceList _deviceList;
        private bool _start;

        /// <summary>
        /// Relative folder; when Load looks for the DLL it resolves this folder against the
        /// executing assembly's directory.
        /// </summary>
        private string _asmPath = Path.Combine("Device", "Door");
        /// <summary>
        /// Bare file name; Load appends ".dll", so the default becomes HU5000.dll.
        /// </summary>
        private string _asmName = "HU5000";

        /// <summary>
        /// Raised with the device's idx when its connection closes or aborts, and after each
        /// Door_Status packet.
        /// </summary>
        public DelegateRefreshStatus OnRefresh;
        public DelegateInsertUser OnInsertUser;
        public DelegateUserCertification OnUserCertification;

        public DeviceList DeviceList
        {
            get { return _deviceList; }
            set { _deviceList = value; }
        }

        public string AssemblyPath
        {
            set { _asmPath = value; }
        }

        public string AssemblyName
        {
            set { _asmName = value; }
        }

        public bool IsStart
        {
            get { return _start; }
        }

        public AccessControlManager()
        {
        }

        /// <summary>
        /// Leaves IsStart false when there are no devices. Any exception from Load propagates out
        /// of the loop, so devices after the failing one are not connected and IsStart stays false.
        /// </summary>
        public void Initialize()
        {
            if (_deviceList == null || _deviceList.Count < 1)
                return;

            foreach (var device in _deviceList)
            {
                Connect(device);
            }
            _start = true;

        }

        /// <summary>
        /// Builds the path as the executing assembly's folder, then Device/Door, then the name plus
        /// ".dll". It loads the type VelteRel.Prinevik.Common.Device.AccessControl.ControlModule by
        /// its fully qualified name. The cast throws if that type does not implement
        /// IAccessControl. Every error is traced and then rethrown to the caller.
        /// </summary>
        private void Load(string asmName, ref IAccessControl client)
        {
            try
            {
                if (!Directory.Exists(_asmPath))
                    Directory.CreateDirectory(_asmPath);

                Assembly asm = Assembly.GetExecutingAssembly();

                string path = asm.Location;
                // Trims the file name, leaving the assembly's folder.
                path = Path.GetDirectoryName(path);
                path = Path.Combine(path, _asmPath);
                path = Path.Combine(path, asmName + ".dll");
                if (!File.Exists(path))
                    throw new Exception($"can't find [{asmName}.dll].");

                asm = Assembly.LoadFrom(path);
                Type type = asm.GetType("VelteRel.Prinevik.Common.Device.AccessControl.ControlModule");
                if (ReferenceEquals(type, null))
                    throw new Exception("can't find [ControlModule] class.");

                // Each call creates a new instance, so every device gets its own client.
                client = (IAccessControl)Activator.CreateInstance(type);
            }
            catch (Exception ex)
            {
                Trace.TraceError(ex.Message);
                throw;
            }
        }

        /// <summary>
        /// Disconnects all devices but keeps them in the list with their clients attached, so a
        /// later Initialize or Connect can reuse the entries.
        /// </summary>
        public bool Stop()
        {
            if (_deviceList == null || _deviceList.Count < 1)
            {
                return false;
            }

            foreach (var device in _deviceList)
            {
                Stop(device.idx, false);
            }
            _start = false;
            return true;
        }

        /// <summary>
        /// Returns false when the list is empty or idx matches no device. The device is
        /// disconnected before it is removed.
        /// </summary>
        public bool Stop(int idx, bool remove)
        {
            if (_deviceList == null || _deviceList.Count < 1)
            {
                return false;
            }

            Device device = _deviceList.GetDeviceByIdx(idx);
            if (ReferenceEquals(device, null))
                return false;
            device.Disconnect();
            if (remove)
                _deviceList.Remove(device);
            return true;
        }

        public Device GetDeviceByIdx(int idx)
        {
            if (ReferenceEquals(_deviceList, null))
                return null;
            return _deviceList.GetDeviceByIdx(idx);
        }

        public Device GetDeviceBySocketId(int socketId)
        {
            if (ReferenceEquals(_deviceList, null))
                return null;
            return _deviceList.GetDeviceBySocketID(socketId);
        }

        /// <summary>
        /// A client that already reports a connection is kept as it is. A client that exists but is
        /// not connected is replaced by a freshly loaded one. A true result only means that a
        /// client was created and asked to connect; status is set later by the event handlers.
        /// </summary>
        public bool Connect(Device device)
        {
            if (ReferenceEquals(device, null))
                return false;
            if (!ReferenceEquals(device.client, null))
            {
                if (device.client.IsConnect())
                    return true;
            }

            IAccessControl client = null;
            Load(_asmName, ref client);
            // The handlers are attached before device.Connect, so events raised while the
            // connection is being made still reach this manager.
            client.OnReceiveData += OnReceiveData;
            client.OnConnected += client_OnConnected;
            // The client must be assigned before Connect, because Device.Connect calls it and
            // GetDeviceBySocketId finds devices through it.
            device.client = client;
            device.Connect();

            return true;
        }

        /// <summary>
        /// Events from unknown sockets are ignored. CLOSED and ABORTED mark the device offline and
        /// raise OnRefresh. CONNECTED only sets status to true, without a refresh. Any other state
        /// changes nothing.
        /// </summary>
        void client_OnConnected(int socketID, CONNECTION_STATE state)
        {
            Device device = GetDeviceBySocketId(socketID);
            if (ReferenceEquals(device, null))
                return;

            switch (state)
            {
                case CONNECTION_STATE.CLOSED:
                    {
                        device.status = false;
                        if (OnRefresh != null)
                            OnRefresh(device.idx);
                        break;
                    }

                case CONNECTION_STATE.ABORTED:
                    {
                        device.status = false;
                        if (OnRefresh != null)
                            OnRefresh(device.idx);
                        break;
                    }
                case CONNECTION_STATE.CONNECTED:
                    {
                        device.status = true;
                        break;
                    }
                default:
                    {
                        break;
                    }
            }
        }

        public delegate void DelegateInsertUser(bool result);

        public delegate void DelegateRefreshStatus(int idx);

        public delegate void DelegateUserCertification(object data);

        /// <summary>
        /// The tid argument is looked up as the device's idx, not its tid field. The outcome of the
        /// add arrives later as an Add_User packet through OnInsertUser.
        /// </summary>
        public bool AddCardNumber(int tid, string cardno)
        {
            Device device = GetDeviceByIdx(tid);
            if (ReferenceEquals(device, null))
                return false;
            if (!device.status)
                return false;

            device.client.AddUser(cardno);

            return true;
        }

        /// <summary>
        /// For a mode value that is not listed, nothing is sent to the controller, but the method
        /// still returns true.
        /// </summary>
        public bool SetDoorMode(int idx, DoorMode mode)
        {
            Device device = GetDeviceByIdx(idx);
            if (ReferenceEquals(device, null))
                return false;
            if (!device.status)
                return false;

            switch (mode)
            {
                case DoorMode.Nomal:
                    device.client.NomalDoor();
                    break;

                case DoorMode.Open:
                    device.client.AlwaysOpenDoor();
                    break;

                case DoorMode.Close:
                    device.client.AlwaysCloseDoor();
                    break;

                default:
                    break;
            }

            return true;
        }

        public bool OpenDoor(int idx)
        {
            Device device = GetDeviceByIdx(idx);
            if (ReferenceEquals(device, null))
                return false;
            if (!device.status)
                return false;

            device.client.OpenDoor();
            return true;
        }

        /// <summary>
        /// Like OpenDoor, but sends the client's Reject command.
        /// </summary>
        public bool Rejct(int idx)
        {
            Device device = GetDeviceByIdx(idx);
            if (ReferenceEquals(device, null))
                return false;
            if (!device.status)
                return false;

            device.client.Reject();
            return true;
        }

        /// <summary>
        /// Called by every client with its socket id. Packets are routed by command, and result is
        /// true only for SUCCESS.
        /// </summary>
        private void OnReceiveData(int socketID, BasePacket packet)
        {
            if (ReferenceEquals(packet, null))
                return;

            bool result = packet.result == CommandResult.SUCCESS;

            switch (packet.command)
            {
                case PacketCommand.User_Certification:
                    {
                        Dictionary<string, string> dic = new Dictionary<string, string>();
                        // OnUserCertification receives these three string entries as an object.
                        dic.Add("card_number", packet.data.ToString());
                        dic.Add("read_type", packet.readType.ToString());
                        dic.Add("socket_id", socketID.ToString());

                        if (OnUserCertification != null)
                            OnUserCertification(dic);
                    }
                    break;

                case PacketCommand.Add_User:
                    {
                        switch (packet.result)
                        {
                            case CommandResult.SUCCESS:
                            // EXIST_ID also counts as success, so adding a card that is already
                            // stored reports true.
                            case CommandResult.EXIST_ID:
                                result = true;
                                break;
                        }
                        if (OnInsertUser != null)
                            OnInsertUser(result);
                    }
                    break;

                case PacketCommand.Door_Status:
                    {
                        Device device = GetDeviceBySocketId(socketID);
                        if (ReferenceEquals(device, null))
                            return;
                        // A Door_Status packet whose result is not SUCCESS marks the device
                        // offline, and the commands above then refuse it.
                        device.status = result;
                        if (OnRefresh != null)
                            OnRefresh(device.idx);
                    }
                    break;

                default:
                    break;
            }
        }
    }

    /// <summary>
    /// SetDoorMode maps these values to NomalDoor, AlwaysOpenDoor and AlwaysCloseDoor.
    /// </summary>
    public enum DoorMode
    {
        Nomal = 0,
        Open = 1,
        Close = 2,
    }
}
