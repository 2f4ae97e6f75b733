/*
 * Holds one access-controller packet: command, data size, read type, payload, tid and hardware
 * result; ToString shows only command and size.
 */
using System;

namespace VelteRel.Prinevik.Common.Device.AccessControl
{
    public class BasePacket
    {
        public PacketCommand command;
        public int size;  // 데이타 사이즈
        public ReadType readType;
        /// <summary>
        /// Payload is typed as Object, so readers must cast it.
        /// </summary>
        public Object data;
        public int tid;
        public CommandResult result; // 하드웨어 명령 결과

        public override string ToString()
        {
            return "Command : " + command.ToString()
                + ", Size = " + size;
        }

    };

}
