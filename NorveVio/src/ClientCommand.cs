/*
 * Frames command packets over a point-to-point NetChannel. Each packet is a 3-byte header (cm1,
 * cm2, status) followed by the payload. send builds the header and stamps the status byte, and the
 * channel carries id and sequence numbers separately. receive strips the header, returns the
 * payload length, and fills the header fields through ref parameters. The channel is opened in the
 * constructor and released by deinit or the finalizer.
 */
namespace NorveVio
{
    class ClientCommand
    {
        private const int COMMAND_PACKET_STRUCT_HEADER_LENGTH = 3;

        private NetChannel channel;
        //----------------------------------------------------------
        public enum STATUS : byte
        {
            OK = 0,
            ERROR
        };
        //---------------------------------------------------------- 
        public enum COMMAND_STATUS : byte
        {
            OK = 0,
            ERROR,
            UNSUPPORTED
        };
        //----------------------------------------------------------
        public ClientCommand(int srcPort, int dstPort, string dstAddress)
        {
            channel = new NetChannel(srcPort, dstPort, dstAddress, false);
        }
        //----------------------------------------------------------
        public void deinit()
        { 
            channel.deinit();
        }
        //----------------------------------------------------------
        public STATUS send(uint id, uint rcvSeq, byte cm1, byte cm2, byte[] data, int length)
        {
            // The buffer is sized header plus payload. data must hold at least length bytes.
            byte[] sendDataBuffer = new byte[COMMAND_PACKET_STRUCT_HEADER_LENGTH + length];


            sendDataBuffer[0] = cm1;
            sendDataBuffer[1] = cm2;
            // The outgoing status byte is always COMMAND_STATUS.OK.
            sendDataBuffer[2] = (byte)COMMAND_STATUS.OK;

            for (int i = 0; i < length; i++)
            {
                sendDataBuffer[COMMAND_PACKET_STRUCT_HEADER_LENGTH + i] = data[i];
            }

            if (channel.send(id, rcvSeq, sendDataBuffer, sendDataBuffer.Length) != NetChannel.STATUS.OK)
            {
                return STATUS.ERROR;
            }

            return STATUS.OK;
        }
        //----------------------------------------------------------
        public int receive(ref uint id, ref uint sndSeq, ref byte cm1, ref byte cm2, ref byte status, ref  byte[] data, int length, int timeout)
        {
            int rPort = 0;
            string rIpAddress = "";
            byte[] recvDataBuffer = new byte[1000];
            int received = 0;
            int dataLength = 0;

            received = channel.receive(ref id, ref sndSeq, ref recvDataBuffer, recvDataBuffer.Length, ref rPort, ref rIpAddress, timeout);

            // A result below 3 cannot contain a header and yields 0. A header-only packet also
            // yields 0, which looks the same to the caller.
            if (received < COMMAND_PACKET_STRUCT_HEADER_LENGTH)
            {
                return 0;
            }

            // For example, 8 bytes received gives 5 payload bytes.
            dataLength = received - COMMAND_PACKET_STRUCT_HEADER_LENGTH;
                
            // If the payload does not fit the caller's stated capacity, the call returns 0 and
            // cm1, cm2, status and data keep their earlier values.
            if (length < dataLength)
            {
                return 0;
            }

            cm1 = recvDataBuffer[0];
            cm2 = recvDataBuffer[1];
            status = recvDataBuffer[2];

            for (int i = 0; i < dataLength; i++)
            {
                data[i] = recvDataBuffer[i + COMMAND_PACKET_STRUCT_HEADER_LENGTH];
            }

            return dataLength;
        }
        //----------------------------------------------------------
        ~ClientCommand()
        {
            channel.deinit();
        }
    }
}
