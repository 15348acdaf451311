// Stand-in for the access controllers on the network (devices), for running and testing NorveVio
// without the hardware: it is not the controller rebuilt. It answers the discovery probe and each
// controller's commands in the program's UDP framing, on loopback addresses only.
using System;
using System.Collections.Generic;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;

namespace DeviceStandIn
{
    public class StandIn : IDisposable
    {
        public const string DISCOVERY_PROBE = "DeviceDiscoveryRaldezo[SYBEZO-290]";
        private const int HEADER_LENGTH = 13;

        private readonly List<Socket> _sockets = new List<Socket>();
        private readonly List<Thread> _threads = new List<Thread>();
        private volatile bool _running = true;

        public StandIn(int discoveryPort, params Controller[] controllers)
        {
            Socket discovery = socket_open(IPAddress.Loopback, discoveryPort);
            thread_start(() => discovery_serve(discovery, controllers));

            foreach (Controller controller in controllers)
            {
                Socket command = socket_open(IPAddress.Parse(controller.ipAddress), controller.commandPort);
                thread_start(() => command_serve(command, controller));
            }
        }

        public void Dispose()
        {
            _running = false;
            foreach (Socket socket in _sockets)
            {
                socket.Close();
            }
            foreach (Thread thread in _threads)
            {
                thread.Join();
            }
        }

        private Socket socket_open(IPAddress address, int port)
        {
            Socket socket = new Socket(AddressFamily.InterNetwork, SocketType.Dgram, ProtocolType.Udp);
            socket.Bind(new IPEndPoint(address, port));
            _sockets.Add(socket);
            return socket;
        }

        private void thread_start(ThreadStart work)
        {
            Thread thread = new Thread(work);
            thread.IsBackground = true;
            thread.Start();
            _threads.Add(thread);
        }

        // Datagrams from loopback senders only; null once the stand-in stops.
        private byte[] receive(Socket socket, ref EndPoint sender)
        {
            byte[] buffer = new byte[2048];
            while (_running)
            {
                try
                {
                    if (!socket.Poll(100000, SelectMode.SelectRead))
                    {
                        continue;
                    }
                    sender = new IPEndPoint(IPAddress.Any, 0);
                    int length = socket.ReceiveFrom(buffer, ref sender);
                    if (IPAddress.IsLoopback(((IPEndPoint)sender).Address))
                    {
                        byte[] data = new byte[length];
                        Array.Copy(buffer, data, length);
                        return data;
                    }
                }
                catch (SocketException)
                {
                }
                catch (ObjectDisposedException)
                {
                    return null;
                }
            }
            return null;
        }

        private void discovery_serve(Socket socket, Controller[] controllers)
        {
            EndPoint sender = null;
            byte[] probe;
            while ((probe = receive(socket, ref sender)) != null)
            {
                if (Encoding.ASCII.GetString(probe) != DISCOVERY_PROBE)
                {
                    continue;
                }
                foreach (Controller controller in controllers)
                {
                    send(socket, controller.discovery_reply_get(), sender);
                }
            }
        }

        private void command_serve(Socket socket, Controller controller)
        {
            EndPoint sender = null;
            byte[] packet;
            UInt32 sndSeq = 0;
            while ((packet = receive(socket, ref sender)) != null)
            {
                if (packet.Length < HEADER_LENGTH + 3 || !checksum_right(packet))
                {
                    continue;
                }

                UInt32 rcvSeq = Controller.uint32_get(packet, 0);
                UInt32 id = Controller.uint32_get(packet, 8);
                if (id != 0 && id != controller.serial_get())
                {
                    continue;
                }

                byte group = packet[HEADER_LENGTH];
                byte command = packet[HEADER_LENGTH + 1];
                byte[] payload = new byte[packet.Length - HEADER_LENGTH - 3];
                Array.Copy(packet, HEADER_LENGTH + 3, payload, 0, payload.Length);

                byte[] reply;
                byte[] eventRecord;
                byte status = controller.command_handle(group, command, payload, ref id, out reply, out eventRecord);

                byte[] body = new byte[3 + reply.Length];
                body[0] = group;
                body[1] = command;
                body[2] = status;
                Array.Copy(reply, 0, body, 3, reply.Length);
                send(socket, frame(++sndSeq, rcvSeq, id, body), sender);

                if (eventRecord != null)
                {
                    IPEndPoint destination = controller.events_destination_get();
                    if (destination != null)
                    {
                        send(socket, frame(++sndSeq, 0, controller.serial_get(), eventRecord), destination);
                    }
                }
            }
        }

        private void send(Socket socket, byte[] data, EndPoint destination)
        {
            try
            {
                socket.SendTo(data, destination);
            }
            catch (SocketException)
            {
            }
            catch (ObjectDisposedException)
            {
            }
        }

        // All bytes of a packet, checksum included, add up to 0 modulo 256.
        private static bool checksum_right(byte[] packet)
        {
            byte sum = 0;
            foreach (byte b in packet)
            {
                sum += b;
            }
            return sum == 0;
        }

        // Header: sndSeq, rcvSeq and id, most significant byte first, then the checksum byte.
        public static byte[] frame(UInt32 sndSeq, UInt32 rcvSeq, UInt32 id, byte[] body)
        {
            byte[] packet = new byte[HEADER_LENGTH + body.Length];
            Array.Copy(Controller.uint32_bytes(sndSeq), 0, packet, 0, 4);
            Array.Copy(Controller.uint32_bytes(rcvSeq), 0, packet, 4, 4);
            Array.Copy(Controller.uint32_bytes(id), 0, packet, 8, 4);
            Array.Copy(body, 0, packet, HEADER_LENGTH, body.Length);
            byte sum = 0;
            foreach (byte b in packet)
            {
                sum += b;
            }
            packet[12] = (byte)(0 - sum);
            return packet;
        }
    }
}
