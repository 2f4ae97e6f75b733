/*
 * Holds one controller's connection settings together with the driver client that talks to it,
 * plus a list type that finds devices either by idx or by the socket id of their client. Each
 * lookup returns the first match, or null.
 */
using System.Collections.Generic;
using System.Linq;
using VelteRel.Prinevik.Common.Device.AccessControl;

namespace VelteRel.Prinevik.Common.AccessControlManager
{
    public class Device
    {
        /// <summary>
        /// Key used by the manager and by its callbacks; tid is what is passed to the controller on
        /// connect.
        /// </summary>
        public int idx;
        public int tid;
        public string name;
        public string ip;
        public int port;
        public string memo;
        /// <summary>
        /// Online flag, written by the manager's connection and door-status handlers.
        /// </summary>
        public bool status;
        public int timespan;
        public bool isSauna;

        public IAccessControl client;

        /// <summary>
        /// Does nothing until the manager has assigned a client.
        /// </summary>
        public void Connect()
        {
            if (!ReferenceEquals(client, null))
            {
                client.Connect(ip, port, tid);
            }
        }

        public void Disconnect()
        {
            if (!ReferenceEquals(client, null))
            {
                client.Close();
            }
        }
    }

    public class DeviceList : List<Device>
    {
        public Device GetDeviceByIdx(int idx)
        {
            return this.FirstOrDefault(t => t.idx == idx);
        }

        public Device GetDeviceBySocketID(int socketID)
        {
            // Devices without a client are skipped, so a device can only be found this way after
            // it has been connected.
            return this.FirstOrDefault(t => !ReferenceEquals(t.client, null) && t.client.SocketID == socketID);
        }

        public void Add(int idx, string name, int tid, string ip, int port, string memo, int timespan = 0,
            bool isSauna = false)
        {
            Add(new Device
            {
                idx = idx,
                name = name,
                tid = tid,
                ip = ip,
                port = port,
                memo = memo,
                timespan = timespan,
                isSauna = isSauna,
            });
        }

        /// <summary>
        /// When nothing matches, Remove gets null and no device is removed.
        /// </summary>
        public void RemoveByIdx(int idx)
        {
            Remove(GetDeviceByIdx(idx));
        }

        public void RemoveBySocketID(int socketID)
        {
            Remove(GetDeviceBySocketID(socketID));
        }
    }
}
