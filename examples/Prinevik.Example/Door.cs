/*
 * Drives the access-control manager against a door controller that this code plays itself over a
 * loopback TCP socket. The listener binds port 0, so the system picks a free port, and that port
 * is registered as device 1's address. After Initialize, AcceptTcpClient waits for the manager's
 * connection. The controller side writes lines of four comma-separated fields (command, result and
 * read type as ints, then data). After each manager command it reads one line and prints it. Short
 * sleeps give the manager time to handle a pushed line before the next step.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Sockets;
using VelteRel.Prinevik.Common.AccessControlManager;
using VelteRel.Prinevik.Common.Device.AccessControl;

namespace Prinevik.Example
{
    public static partial class Program
    {
        /// <summary>The example plays the door controller on 127.0.0.1; the manager drives it through HU5000.dll.</summary>
        private static void DoorVerb()
        {
            var listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            var manager = new AccessControlManager { DeviceList = new DeviceList() };
            manager.DeviceList.Add(1, "정문", 1, "127.0.0.1", ((IPEndPoint)listener.LocalEndpoint).Port, "");
            manager.OnRefresh = idx => Console.WriteLine($"refresh: device {idx} online {manager.GetDeviceByIdx(idx).status}");
            manager.OnInsertUser = ok => Console.WriteLine($"card added: {ok}");
            manager.OnUserCertification = data =>
            {
                // The certification data comes as an object and is cast to a string dictionary;
                // any other type would throw InvalidCastException here.
                foreach (var pair in (Dictionary<string, string>)data) Console.WriteLine($"certification: {pair.Key} = {pair.Value}");
            };
            manager.Initialize();

            var peer = listener.AcceptTcpClient();
            var reader = new StreamReader(peer.GetStream());
            var writer = new StreamWriter(peer.GetStream()) { AutoFlush = true, NewLine = "\n" };
            Action<PacketCommand, CommandResult, ReadType, string> send = (c, r, t, d) => writer.WriteLine($"{(int)c},{(int)r},{(int)t},{d}");
            Action<string> received = what => Console.WriteLine($"{what}: controller got {reader.ReadLine()}");

            // The pushed door status comes first. After it, every manager command is followed by
            // received, which blocks on ReadLine until the manager's line arrives, so both sides
            // stay in step.
            send(PacketCommand.Door_Status, CommandResult.SUCCESS, ReadType.None, "");
            System.Threading.Thread.Sleep(200);
            manager.OpenDoor(1); received("OpenDoor");
            manager.SetDoorMode(1, DoorMode.Nomal); received("SetDoorMode Nomal");
            manager.SetDoorMode(1, DoorMode.Open); received("SetDoorMode Open");
            manager.SetDoorMode(1, DoorMode.Close); received("SetDoorMode Close");
            // The same card is added twice, and the controller answers SUCCESS and then EXIST_ID,
            // so OnInsertUser is exercised for an accepted card and for a card that already
            // exists.
            foreach (var answer in new[] { CommandResult.SUCCESS, CommandResult.EXIST_ID })
            {
                manager.AddCardNumber(1, "12345678"); received("AddCardNumber");
                send(PacketCommand.Add_User, answer, ReadType.None, "");
                System.Threading.Thread.Sleep(200);
            }
            manager.Rejct(1); received("Rejct");
            // A card read of 12345678 is pushed as a user certification, which the manager passes
            // on through OnUserCertification.
            send(PacketCommand.User_Certification, CommandResult.SUCCESS, ReadType.CARD, "12345678");
            System.Threading.Thread.Sleep(200);
            // The manager is stopped before the listener, with a pause between the two calls.
            manager.Stop();
            System.Threading.Thread.Sleep(200);
            listener.Stop();
        }
    }
}
