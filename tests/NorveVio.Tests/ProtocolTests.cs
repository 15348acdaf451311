/*
 * Checks the framing layer under NetChannel, ClientCommand, Device and ServerEvent by playing the
 * other end from a raw UdpClient on loopback port 7411, while the code under test listens on 7410.
 * Each test builds frames with StandIn.frame and sends them with peer_send. It reads results back
 * through the class under test or through _peer.Receive. xUnit builds a fresh instance per test
 * and disposes it afterwards, so the fixed ports are bound anew in every test, and each test
 * releases its own channel, command, device or server in finally for the same reason.
 */
using System;
using System.Net;
using System.Net.Sockets;
using DeviceStandIn;
using Xunit;

namespace NorveVio.Tests
{
    /// <summary>Rules of the framed protocol that every command rests on, against a raw UDP peer.</summary>
    public class ProtocolTests : IDisposable
    {
        private const int LOCAL_PORT = 7410;
        private const int PEER_PORT = 7411;
        private UdpClient _peer = new UdpClient(new IPEndPoint(IPAddress.Loopback, PEER_PORT));

        public ProtocolTests()
        {
            // Without a timeout, a _peer.Receive in a test would block for good when nothing
            // arrives; with 1000 ms it throws a SocketException and the test fails instead.
            _peer.Client.ReceiveTimeout = 1000;
        }

        public void Dispose()
        {
            _peer.Close();
        }

        private void peer_send(byte[] packet)
        {
            _peer.Send(packet, packet.Length, new IPEndPoint(IPAddress.Loopback, LOCAL_PORT));
        }

        private int channel_receive(NetChannel channel)
        {
            byte[] data = new byte[1000];
            UInt32 id = 0, sndSeq = 0;
            int port = 0;
            string address = "";
            // Returns receive's result as is, which the tests read as the payload length, 0 when
            // the frame was not accepted; the id, sequence and source outputs are thrown away.
            return channel.receive(ref id, ref sndSeq, ref data, data.Length, ref port, ref address, 500);
        }

        [Fact]
        public void NetChannel_drops_a_wrong_checksum_and_refuses_an_oversized_payload()
        {
            NetChannel channel = new NetChannel(LOCAL_PORT, PEER_PORT, "127.0.0.1", false);
            try
            {
                byte[] packet = StandIn.frame(1, 0, 7, new byte[] { 1, 2, 3 });
                // Changing byte 12 alone must be enough for the frame to be dropped: receive gives
                // 0, while the unchanged copy sent next yields its 3 bytes.
                packet[12]++;
                peer_send(packet);
                Assert.Equal(0, channel_receive(channel));

                peer_send(StandIn.frame(1, 0, 7, new byte[] { 1, 2, 3 }));
                Assert.Equal(3, channel_receive(channel));

                // 1000 bytes is the largest payload send accepts; the peer then gets 1013 bytes,
                // so framing adds 13 bytes around the payload.
                Assert.Equal(NetChannel.STATUS.ERROR, channel.send(7, 0, new byte[1001], 1001));
                Assert.Equal(NetChannel.STATUS.OK, channel.send(7, 0, new byte[1000], 1000));
                IPEndPoint from = null;
                Assert.Equal(13 + 1000, _peer.Receive(ref from).Length);
            }
            finally
            {
                channel.deinit();
            }
        }

        [Fact]
        public void ClientCommand_gives_0_for_a_reply_payload_longer_than_asked()
        {
            ClientCommand command = new ClientCommand(LOCAL_PORT, PEER_PORT, "127.0.0.1");
            try
            {
                UInt32 id = 0, sndSeq = 0;
                byte cm1 = 0, cm2 = 0, status = 0;
                byte[] data = new byte[4];

                // The first three payload bytes are not counted as data: 8 bytes leave 5, more
                // than the 4 asked for, so receive gives 0; 7 bytes leave exactly 4.
                peer_send(StandIn.frame(1, 0, 7, new byte[] { 0x08, 0x01, 0, 1, 2, 3, 4, 5 }));
                Assert.Equal(0, command.receive(ref id, ref sndSeq, ref cm1, ref cm2, ref status, ref data, 4, 500));

                peer_send(StandIn.frame(1, 0, 7, new byte[] { 0x08, 0x01, 0, 1, 2, 3, 4 }));
                Assert.Equal(4, command.receive(ref id, ref sndSeq, ref cm1, ref cm2, ref status, ref data, 4, 500));
            }
            finally
            {
                command.deinit();
            }
        }

        [Fact]
        public async System.Threading.Tasks.Task Device_gives_ERROR_for_a_reply_from_another_id()
        {
            Device device = new Device(LOCAL_PORT, PEER_PORT, "127.0.0.1", 1001);
            try
            {
                foreach (UInt32 replyId in new UInt32[] { 1002, 1001 })
                {
                    byte battery = 0;
                    // The command runs on another thread because it blocks for its reply; the peer
                    // must first take the request and only then answer with replyId, and only
                    // 1001, the id the Device was built with, yields OK.
                    System.Threading.Tasks.Task<Device.STATUS> request = System.Threading.Tasks.Task.Run(() => device.command_battery_state_get(ref battery));
                    IPEndPoint from = null;
                    _peer.Receive(ref from);
                    peer_send(StandIn.frame(1, 1, replyId, new byte[] { 0x08, 0x01, 0, 3 }));
                    Assert.Equal(replyId == 1001 ? Device.STATUS.OK : Device.STATUS.ERROR, await request);
                }
            }
            finally
            {
                device.deinit();
            }
        }

        [Fact]
        public void ServerEvent_passes_on_only_32_byte_records_of_its_controller()
        {
            ServerEvent server = new ServerEvent();
            int raised = 0;
            server.OnEventStructUpdated += (Events.EventStruct eventStruct) => { raised++; };
            server.start(LOCAL_PORT, 1001);
            try
            {
                peer_send(StandIn.frame(1, 0, 1002, new byte[32]));
                peer_send(StandIn.frame(2, 0, 1001, new byte[31]));
                // The wait's result is ignored: it only gives the two wrong frames (id 1002, and a
                // 31-byte record) up to 500 ms to raise the event.
                FormTest.wait_until(() => raised > 0, 500);
                Assert.Equal(0, raised);

                peer_send(StandIn.frame(3, 0, 1001, new byte[32]));
                Assert.True(FormTest.wait_until(() => raised == 1));
            }
            finally
            {
                server.stop();
            }
        }
    }
}
