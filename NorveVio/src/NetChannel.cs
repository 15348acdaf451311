/*
 * Sends and receives UDP datagrams through a NetSocket, either passing bytes through unchanged or
 * wrapping them in a 13-byte header. A framed send increments the instance's send counter, writes
 * the header fields most significant byte first, stores a checksum at offset 12, and transmits
 * only header plus payload. A framed receive reads into a zeroed buffer, verifies the checksum,
 * decodes the header and copies the payload out, returning its length or 0. The send counter is
 * the only state kept between calls, and deinit and the finalizer close the socket.
 */
using System;
using System.Text;

namespace NorveVio
{
    class NetChannel
    {
        public enum STATUS : byte { OK = 0, ERROR = 1 };

        /* Структура тела пакета UDP-протокола */
        private struct PACKET_BODY_STRUCT
        {
            public byte[] data; /* Полезная нагрузка */
        }

        /* Структура заголовка пакета UDP-протокола */
        private struct PACKET_HEADER_STRUCT
        {
            public UInt32 sndSeq; /* Счётчик последовательности отправляемых пакетов */
            public UInt32 rcvSeq; /* Счётчик последовательности принимаемых пакетов */
            public UInt32 id; /* Идентификатор (служебные данные) */
            public byte crc; /* Контрольная сумма пакета */
        }

        /* Структура пакета UDP-протокола */
        private struct PACKET_STRUCT
        {
            public PACKET_HEADER_STRUCT header; /* Заголовок пакета */
            public PACKET_BODY_STRUCT body; /* Тело пакета */
        }

        /// <summary>
        /// Header layout: sndSeq at bytes 0-3, rcvSeq at 4-7, id at 8-11 and the checksum at 12, so
        /// 4+4+4+1 = 13.
        /// </summary>
        private const int PACKET_STRUCT_HEADER_LENGTH = 13;
        /// <summary>
        /// Largest payload a framed packet can carry; longer framed sends are rejected.
        /// </summary>
        private const int PACKET_STRUCT_BODY_DATA_LENGTH = 1000;

        NetSocket s;
        /// <summary>
        /// Counts framed sends on this instance. It starts at 0, so the first packet carries 1, and
        /// it wraps after 4294967295.
        /// </summary>
        private UInt32 sndSeq;

        public NetChannel(int srcPort, int dstPort, string dstAddress, Boolean enableBcst)
        {
            s = new NetSocket(srcPort, dstPort, dstAddress, enableBcst);
        }

        /// <summary>
        /// Raw send: the data goes out without header or checksum, and any nonzero result from the
        /// socket counts as failure.
        /// </summary>
        public STATUS send(byte[] data, int length)
        {
            if (s.send(data, length) != 0)
            {
                return STATUS.ERROR;
            }

            return STATUS.OK;
        }

        public int receive(ref byte[] data, int length, ref int rPort, ref string rIpAddress, int timeout)
        {
            return s.receive(ref data, length, ref rPort, ref rIpAddress, timeout);
        }

        public STATUS send(UInt32 id, UInt32 rcvSeq, byte[] data, int length)
        {
            PACKET_STRUCT packet;
            byte[] buffer;

            packet = new PACKET_STRUCT();
            packet.body.data = new byte[PACKET_STRUCT_BODY_DATA_LENGTH];
            this.packet_clear(ref packet);

            // The counter advances before validation, so a send rejected for an oversized payload
            // still uses up a sequence number.
            sndSeq++;

            if (this.packet_set(ref packet, id, rcvSeq, data, length) != STATUS.OK)
            {
                return STATUS.ERROR;
            }

            buffer = new byte[PACKET_STRUCT_HEADER_LENGTH + PACKET_STRUCT_BODY_DATA_LENGTH];
            this.packet_buffer_prepare_to_send(ref packet, ref buffer);
            // The checksum must be computed after the header and body are written, because it sums
            // every byte of the buffer.
            this.packet_buffer_crc_set(ref buffer);

            // Only the header and the first length payload bytes are sent; the unsent tail is
            // zero, so it added nothing to the checksum.
            if (s.send(buffer, (PACKET_STRUCT_HEADER_LENGTH + length)) != 0)
            {
                return STATUS.ERROR;
            }

            return STATUS.OK;
        }

        /// <summary>
        /// Returns the payload length, or 0 on timeout, checksum mismatch, a datagram shorter than
        /// the header, or a payload larger than length; a header-only packet also returns 0. The
        /// sndSeq parameter hides the field, so it receives the peer's counter and leaves this
        /// instance's send counter alone.
        /// </summary>
        public int receive(ref UInt32 id, ref UInt32 sndSeq, ref byte[] data, int length, ref int rPort, ref string rIpAddress, int timeout)
        {
            byte[] buffer;
            int recLength = 0;

            buffer = new byte[PACKET_STRUCT_HEADER_LENGTH + PACKET_STRUCT_BODY_DATA_LENGTH];
            // Zeroing matters: the checksum is summed over all 1013 bytes, and bytes beyond the
            // received datagram must be zero to match the sender's sum.
            Array.Clear(buffer, 0, buffer.Length);

            recLength = s.receive(ref buffer, buffer.Length, ref rPort, ref rIpAddress, timeout);
            if (recLength == 0)
            {
                return 0;
            }

            if (this.packet_buffer_crc_check(ref buffer) != STATUS.OK)
            {
                return 0;
            }

            PACKET_STRUCT packet;

            packet = new PACKET_STRUCT();
            packet.body.data = new byte[PACKET_STRUCT_BODY_DATA_LENGTH];
            this.packet_clear(ref packet);
            this.packet_buffer_prepare_after_receive(ref packet, buffer);

            return (this.packet_get(packet, ref id, ref sndSeq, ref data, length, recLength));
        }

        public void deinit()
        {
            s.deinit();
        }

        /**
         * \param packet Пакет, который будет очищен.
         * \return Ничего не возвращает.
         */
        private void packet_clear(ref PACKET_STRUCT packet)
        {
            if (packet.body.data == null)
            {
                return;
            }

            packet.header.sndSeq = 0;
            packet.header.rcvSeq = 0;

            packet.header.id = 0;
            packet.header.crc = 0;

            for (int i = 0; i < PACKET_STRUCT_BODY_DATA_LENGTH; i++)
            {
                packet.body.data[i] = 0;
            }
        }

        private STATUS packet_set(ref PACKET_STRUCT packet, UInt32 id, UInt32 rcvSeq, byte[] data, int length)
        {
            if (length > PACKET_STRUCT_BODY_DATA_LENGTH)
            {
                return STATUS.ERROR;
            }

            for (int i = 0; i < length; i++)
            {
                packet.body.data[i] = data[i];
            }

            packet.header.sndSeq = sndSeq;
            packet.header.rcvSeq = rcvSeq;
            packet.header.id = id;

            return STATUS.OK;
        }

        private void packet_buffer_prepare_to_send(ref PACKET_STRUCT packet, ref byte[] buffer)
        {
            // On a little-endian host GetBytes gives the low byte first, so copying indices 3 down
            // to 0 puts the most significant byte first: id 0x00000102 goes out as 00 00 01 02.
            byte[] sndSeq = BitConverter.GetBytes(packet.header.sndSeq);
            byte[] rcvSeq = BitConverter.GetBytes(packet.header.rcvSeq);
            byte[] id = BitConverter.GetBytes(packet.header.id);

            buffer[0] = sndSeq[3];
            buffer[1] = sndSeq[2];
            buffer[2] = sndSeq[1];
            buffer[3] = sndSeq[0];

            buffer[4] = rcvSeq[3];
            buffer[5] = rcvSeq[2];
            buffer[6] = rcvSeq[1];
            buffer[7] = rcvSeq[0];

            buffer[8] = id[3];
            buffer[9] = id[2];
            buffer[10] = id[1];
            buffer[11] = id[0];

            buffer[12] = 0;

            for (int i = 0; i < PACKET_STRUCT_BODY_DATA_LENGTH; i++)
            {
                buffer[PACKET_STRUCT_HEADER_LENGTH + i] = packet.body.data[i];
            }
        }

        /// <summary>
        /// Two's complement of the byte sum, so all bytes including the checksum add to 0 modulo
        /// 256. If the rest sums to 0x05 the checksum is 0xFB, and 0x05 + 0xFB = 0x100; a sum of 0
        /// gives 256, which the cast turns into 0.
        /// </summary>
        private void packet_buffer_crc_set(ref byte[] buffer)
        {
            byte computedCrc = 0;
            int bufferLength = PACKET_STRUCT_HEADER_LENGTH + PACKET_STRUCT_BODY_DATA_LENGTH;

            buffer[12] = 0;

            for (int i = 0; i < bufferLength; i++)
            {
                computedCrc += buffer[i];
            }

            buffer[12] = (byte)(0xFF - computedCrc + 1);
        }

        private STATUS packet_buffer_crc_check(ref byte[] buffer)
        {
            byte receivedCrc = 0;
            byte computedCrc = 0;
            int bufferLength = PACKET_STRUCT_HEADER_LENGTH + PACKET_STRUCT_BODY_DATA_LENGTH;

            receivedCrc = buffer[12];
            // The stored checksum is zeroed before summing, so the sum covers the same bytes as on
            // the sending side.
            buffer[12] = 0;

            for (int i = 0; i < bufferLength; i++)
            {
                computedCrc += buffer[i];
            }

            computedCrc = (byte)(0xFF - computedCrc + 1);

            if (receivedCrc != computedCrc)
            {
                return STATUS.ERROR;
            }

            return STATUS.OK;
        }

        private void packet_buffer_prepare_after_receive(ref PACKET_STRUCT packet, byte[] buffer)
        {
            byte[] sndSeq = new byte[4];
            byte[] rcvSeq = new byte[4];
            byte[] id = new byte[4];

            // Reverses the sending order so that BitConverter rebuilds the same values on a
            // little-endian host.
            sndSeq[3] = buffer[0];
            sndSeq[2] = buffer[1];
            sndSeq[1] = buffer[2];
            sndSeq[0] = buffer[3];

            rcvSeq[3] = buffer[4];
            rcvSeq[2] = buffer[5];
            rcvSeq[1] = buffer[6];
            rcvSeq[0] = buffer[7];

            id[3] = buffer[8];
            id[2] = buffer[9];
            id[1] = buffer[10];
            id[0] = buffer[11];

            packet.header.sndSeq = BitConverter.ToUInt32(sndSeq, 0);
            packet.header.rcvSeq = BitConverter.ToUInt32(rcvSeq, 0);
            packet.header.id = BitConverter.ToUInt32(id, 0);

            packet.header.crc = 0;

            for (int i = 0; i < PACKET_STRUCT_BODY_DATA_LENGTH; i++)
            {
                packet.body.data[i] = buffer[PACKET_STRUCT_HEADER_LENGTH + i];
            }
        }

        private int packet_get(PACKET_STRUCT packet, ref UInt32 id, ref UInt32 sndSeq, ref byte[] data, int length, int rxDataLength)
        {
            int dataLength = 0;

            if (rxDataLength < PACKET_STRUCT_HEADER_LENGTH)
                return 0;

            dataLength = rxDataLength - PACKET_STRUCT_HEADER_LENGTH;

            if (length < dataLength)
            {
                return 0;
            }

            id = packet.header.id;
            sndSeq = packet.header.sndSeq;

            for (int i = 0; i < dataLength; i++)
                data[i] = packet.body.data[i];

            return dataLength;
        }

        ~NetChannel()
        {
            s.deinit();
        }
    }
}
