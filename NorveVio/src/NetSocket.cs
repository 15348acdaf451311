using System;
using System.Net;
using System.Net.Sockets;

namespace NorveVio
{
    /// <summary>
    /// UDP socket bound to the local source port; datagrams go to the destination address and port
    /// given at construction. NetChannel frames its packets over it.
    /// </summary>
    class NetSocket
    {
        private Socket _socket;
        private IPEndPoint _dstEndPoint;

        //---------------------------------------------------
        public NetSocket(int srcPort, int dstPort, string dstAddress, Boolean enableBcst)
        {
            _dstEndPoint = new IPEndPoint(IPAddress.Parse(dstAddress), dstPort);
            _socket = new Socket(AddressFamily.InterNetwork, SocketType.Dgram, ProtocolType.Udp);
            _socket.EnableBroadcast = enableBcst;
            _socket.Bind(new IPEndPoint(IPAddress.Any, srcPort));
        }
        //---------------------------------------------------
        public int send(byte[] data, int length)
        {
            try
            {
                _socket.SendTo(data, length, SocketFlags.None, _dstEndPoint);
            }
            catch
            {
                return 1;
            }

            return 0;
        }
        //---------------------------------------------------
        public int receive(ref byte[] data, int length, ref int rPort, ref string rIpAddress, int timeout)
        {
            try
            {
                // Poll takes microseconds; nothing within the timeout gives 0.
                if (!_socket.Poll(timeout * 1000, SelectMode.SelectRead))
                {
                    return 0;
                }

                EndPoint remote = new IPEndPoint(IPAddress.Any, 0);
                int received = _socket.ReceiveFrom(data, length, SocketFlags.None, ref remote);

                rPort = ((IPEndPoint)remote).Port;
                rIpAddress = ((IPEndPoint)remote).Address.ToString();
                return received;
            }
            catch
            {
                // A closed socket or an oversized datagram reads as nothing received.
                return 0;
            }
        }
        //---------------------------------------------------
        public void deinit()
        {
            // Close may be called again: the finalizers of NetChannel and ClientCommand repeat it.
            _socket.Close();
        }
    }
}
