/*
 * Drives a networked device through request/reply exchanges over a ClientCommand link built from a
 * source port, a destination port and a destination address. Each public command sends one packet
 * to the stored device id, carrying a group byte, a command byte and an optional payload, then
 * waits for exactly one reply. The reply is accepted only if its source id, group, command and
 * error status all match, and a read is accepted only if its payload length is exactly what that
 * command expects. The stored device id is the only state the commands share; the constructor sets
 * it, one factory command replaces it from a reply, and deinit clears it. Results come back as a
 * STATUS value, plus ref outputs that are written only after every check has passed.
 */
using System;
using System.Net.Sockets;

namespace NorveVio
{
    /// <summary>
    /// Each command allocates its own reply buffer and header locals. Apart from calls into the
    /// shared _clientCommand, the only field a command reads or changes is _deviceId.
    /// </summary>
    class Device
    {
        public delegate void MethodDeviceStateUpdated();
        /// <summary>
        /// The constructor subscribes an empty anonymous handler, so invoking this event never
        /// needs a null check, even when no caller has subscribed.
        /// </summary>
        public event MethodDeviceStateUpdated OnDeviceStateUpdated;

        /// <summary>
        /// These are byte-typed, so a member can be cast directly to the Byte socket argument taken
        /// by the command_network_sockets_* methods.
        /// </summary>
        public enum SOCKET_NAMES : byte
        {
            BROADCAST =     0x00,
            COMMAND =       0x01,
            EVENTS =        0x02,
        };

        public enum DEVICE_STATE : byte
        {
            DISABLED =      0x00,
            ENABLED =       0x01
        };

        /// <summary>
        /// Created in the constructor and released in deinit. Every command sends and receives
        /// through this one link, so all commands on an instance share its connection.
        /// </summary>
        private ClientCommand _clientCommand;
        /// <summary>
        /// This id is the destination of every send, and every reply's source id is compared
        /// against it. The constructor sets it, command_factory_number_serial_set replaces it with
        /// the id a reply carries, and deinit sets it to 0.
        /// </summary>
        private UInt32 _deviceId;

        //Constructors
        public Device(int srcPort, int dstPort, string dstAddress, UInt32 id)
        {
            // Device itself sends nothing while it is being constructed. A wrong id passed here
            // only shows up later, as ERROR from the first command whose reply source id does not
            // match.
            _clientCommand = new ClientCommand(srcPort, dstPort, dstAddress);
            _deviceId = id;
            // Subscribing a no-op handler keeps the event's invocation list non-empty for the
            // whole lifetime of the object.
            OnDeviceStateUpdated += delegate { };
        }

        //Public Methods
        public void deinit()
        {
            // The link is released before the id is cleared. The finalizer below calls this same
            // method, so it also runs on collection if the caller never calls it.
            _clientCommand.deinit();
            // With the id at 0, any later reply check compares the reply's source id against 0.
            _deviceId = 0;
        }

        /// <summary>
        /// These members are byte-sized like the errorStatus output of
        /// command_events_journal_event_get, so that byte can be cast to this enum.
        /// </summary>
        public enum EVENTS_JOURNAL_EVENT_GET_ERROR_STATUS : byte
        {
            UNDEFINED =             0x00,
            GENERAL =               0x01,
            JOURNAL_EMPTY =         0x02
        };

        /// <summary>
        /// OK is returned only when every check passes. ERROR covers a failed send, a reply with
        /// the wrong source id, group or command, a non-zero reply status and a wrong payload
        /// length. COMMAND_ERROR is returned only by command_events_journal_event_get and
        /// command_db_user_id_find, and only when the reply's error status byte is 0x01.
        /// </summary>
        public enum STATUS : byte
        {
            OK = 0x00,
            ERROR = 0x01,
            COMMAND_ERROR = 0x02
        }


        /// <summary>
        /// Sends group 0x01, command 0x01 with no payload and expects exactly four reply bytes,
        /// which it copies into data[0..3]. The caller must pass an array of at least four bytes
        /// and a length of at least 4. For example, new Byte[4] with length 4 succeeds, while
        /// length 3 returns ERROR even after a valid reply.
        /// </summary>
        public STATUS command_common_fw_version_get(ref Byte[] data, int length)
        {
            // A failed send returns at once, so no receive is attempted and the reply buffer is
            // never allocated.
            if(_clientCommand.send(_deviceId, 0x00000000, 0x01, 0x01, null, 0) != ClientCommand.STATUS.OK)
                return STATUS.ERROR;

            // Each call gets a fresh 1000-byte buffer, and its length is passed to receive as the
            // capacity.
            Byte[] buff = new Byte[1000];
            int len = 0;
            UInt32 srcDevId = 0;
            UInt32 srcDevSeq = 0;
            Byte packetGid = 0, packetCid = 0, packetErrorStatus = 0;
            // The return value is taken as the payload length, and the ref arguments receive the
            // reply's header fields. The last argument is 1000 here, as it is for most commands.
            len = _clientCommand.receive(ref srcDevId, ref srcDevSeq, ref packetGid, ref packetCid, ref packetErrorStatus, ref buff, buff.Length, 1000);

            // Checks run in a fixed order: source id, group, command, status, payload length, then
            // caller capacity. The first mismatch returns ERROR.
            if(srcDevId != _deviceId)
                return STATUS.ERROR;
            if(packetGid != 0x01)
                return STATUS.ERROR;
            if(packetCid != 0x01)
                return STATUS.ERROR;
            if(packetErrorStatus != 0x00)
                return STATUS.ERROR;
            // A reply with a status of 0 but a payload of 3 or 5 bytes is still rejected.
            if(len != 4)
                return STATUS.ERROR;
            // This compares the caller's declared capacity, not the actual size of data. The copy
            // below relies on data really holding four elements.
            if(length < len)
                return STATUS.ERROR;

            // Copying happens only after every check has passed, so data is left untouched on any
            // ERROR path.
            data[0] = buff[0];
            data[1] = buff[1];
            data[2] = buff[2];
            data[3] = buff[3];

            return STATUS.OK;
        }
        /// <summary>
        /// Sends group 0x01, command 0x02 with no payload and waits for the acknowledgement. Only
        /// the reply header is checked, so a reply with any payload length is accepted once its id,
        /// group, command and status match.
        /// </summary>
        public STATUS command_common_reboot()
        {
            if(_clientCommand.send(_deviceId, 0x00000000, 0x01, 0x02, null, 0) != ClientCommand.STATUS.OK)
                return STATUS.ERROR;

            Byte[] buff = new Byte[1000];
            UInt32 srcDevId = 0;
            UInt32 srcDevSeq = 0;
            Byte packetGid = 0, packetCid = 0, packetErrorStatus = 0;

            // The returned length is discarded, which is why this command has no payload-length
            // check.
            _clientCommand.receive(ref srcDevId,ref srcDevSeq,ref packetGid,ref packetCid,ref packetErrorStatus, ref buff, buff.Length, 1000);

            if(srcDevId != _deviceId)
                return STATUS.ERROR;
            if(packetGid != 0x01)
                return STATUS.ERROR;
            if(packetCid != 0x02)
                return STATUS.ERROR;
            if(packetErrorStatus != 0x00)
                return STATUS.ERROR;
        
            return STATUS.OK;
        }
        /// <summary>
        /// Sends group 0x01, command 0x03 and follows the same four-byte read as
        /// command_common_fw_version_get. The exchange must answer with exactly four payload bytes,
        /// and data must be able to hold them.
        /// </summary>
        public STATUS command_common_model_number_get(ref Byte[] data, int length)
        {
            if(_clientCommand.send(_deviceId, 0x00000000, 0x01, 0x03, null, 0) != ClientCommand.STATUS.OK)
                return STATUS.ERROR;

            Byte[] buff = new Byte[1000];
            int len = 0;
            UInt32 srcDevId = 0;
            UInt32 srcDevSeq = 0;
            Byte packetGid = 0, packetCid = 0, packetErrorStatus = 0;
            len = _clientCommand.receive(ref srcDevId, ref srcDevSeq, ref packetGid, ref packetCid, ref packetErrorStatus, ref buff, buff.Length, 1000);

            if(srcDevId != _deviceId)
                return STATUS.ERROR;
            if(packetGid != 0x01)
                return STATUS.ERROR;
            // The command byte the reply echoes must be 0x03. A stray reply to a firmware-version
            // request (command 0x01) is therefore rejected here.
            if(packetCid != 0x03)
                return STATUS.ERROR;
            if(packetErrorStatus != 0x00)
                return STATUS.ERROR;
            if(len != 4)
                return STATUS.ERROR;
            if(length < len)
                return STATUS.ERROR;

            data[0] = buff[0];
            data[1] = buff[1];
            data[2] = buff[2];
            data[3] = buff[3];     

            return STATUS.OK;
        }
        /// <summary>
        /// Accepts exactly four bytes; any other length returns ERROR before anything is sent. It
        /// sends them as group 0x03, command 0x01. Unlike every other command, it does not compare
        /// the reply's source id with _deviceId. Instead, once group, command and status match, it
        /// adopts that source id. For example, if the object was built with id 5 and the reply
        /// comes from id 9, later commands address 9 and reject replies from 5.
        /// </summary>
        public STATUS command_factory_number_serial_set(Byte[] data, int length)
        {
            // Only the declared length is checked. send is then told to take four bytes from data,
            // so data must really hold at least four.
            if(length != 4)
                return STATUS.ERROR;
            if(_clientCommand.send(_deviceId, 0x00000000, 0x03, 0x01, data, 4) != ClientCommand.STATUS.OK)
                return STATUS.ERROR;

            Byte[] buff = new Byte[1000];
            UInt32 srcDevId = 0;
            UInt32 srcDevSeq = 0;
            Byte packetGid = 0, packetCid = 0, packetErrorStatus = 0;

            _clientCommand.receive(ref srcDevId, ref srcDevSeq, ref packetGid, ref packetCid,ref packetErrorStatus, ref buff, buff.Length, 1000);

            // No source-id comparison appears before these checks, so a reply from any device id
            // can pass them.
            if(packetGid != 0x03)
                return STATUS.ERROR;
            if(packetCid != 0x01)
                return STATUS.ERROR;
            if(packetErrorStatus != 0x00)
                return STATUS.ERROR;

            // From this point every send targets the new id, and every reply check expects it. If
            // a check above fails, _deviceId keeps its old value.
            _deviceId = srcDevId;
           
            return STATUS.OK;
        }
        /// <summary>
        /// Sends group 0x03, command 0x02 with no payload. It accepts only a four-byte reply whose
        /// source id equals the current _deviceId, and copies those bytes into data[0..3] once
        /// length is at least 4.
        /// </summary>
        public STATUS command_factory_number_serial_get(ref Byte[] data, int length)
        {
            if(_clientCommand.send(_deviceId, 0x00000000, 0x03, 0x02, null, 0) != ClientCommand.STATUS.OK)
                return STATUS.ERROR;

            Byte[] buff = new Byte[1000];
            int len = 0;
            UInt32 srcDevId = 0;
            UInt32 srcDevSeq = 0;
            Byte packetGid = 0, packetCid = 0, packetErrorStatus = 0;

            len = _clientCommand.receive( ref srcDevId, ref srcDevSeq, ref packetGid, ref packetCid, ref packetErrorStatus, ref buff, buff.Length, 1000);

            if(srcDevId != _deviceId)
                return STATUS.ERROR;
            if(packetGid != 0x03)
                return STATUS.ERROR;
            if(packetCid != 0x02)
                return STATUS.ERROR;
            if(packetErrorStatus != 0x00)
                return STATUS.ERROR;
            // The payload must be exactly four bytes, the same size that
            // command_factory_number_serial_set sends.
            if(len != 4)
                return STATUS.ERROR;
            if(length < len)
                return STATUS.ERROR;
 
            data[0] = buff[0];
            data[1] = buff[1];
            data[2] = buff[2];
            data[3] = buff[3];

            return STATUS.OK;
        }
        /// <summary>
        /// Sends group 0x03, command 0x03 with no payload and checks only the reply header.
        /// </summary>
        public STATUS command_factory_settings_default_set()
        {
            if(_clientCommand.send(_deviceId, 0x00000000, 0x03, 0x03, null, 0) != ClientCommand.STATUS.OK)
                return STATUS.ERROR;

            Byte[] buff = new Byte[1000];
            UInt32 srcDevId = 0;
            UInt32 srcDevSeq = 0;
            Byte packetGid = 0, packetCid = 0, packetErrorStatus = 0;

            // The last receive argument is 30000 here instead of the 1000 most commands pass. The
            // same larger value is used by command_events_journal_events_clear.
            _clientCommand.receive(ref srcDevId,ref srcDevSeq,ref packetGid,ref packetCid,ref packetErrorStatus, ref buff, buff.Length, 30000);

            if(srcDevId != _deviceId)
                return STATUS.ERROR;
            if(packetGid != 0x03)
                return STATUS.ERROR;
            if(packetCid != 0x03)
                return STATUS.ERROR;
            if(packetErrorStatus != 0x00)
                return STATUS.ERROR;

            return STATUS.OK;
        }
        
        /// <summary>
        /// Requires length to be exactly 4 and sends those four bytes as group 0x04, command 0x01.
        /// The reply's payload length is ignored; only its id, group, command and status decide the
        /// result.
        /// </summary>
        public STATUS command_network_common_ip_address_set(Byte[] data, int length)
        {
            if(length != 4)
                return STATUS.ERROR;
            if(_clientCommand.send(_deviceId, 0x00000000, 0x04, 0x01, data, 4) != ClientCommand.STATUS.OK)
                return STATUS.ERROR;

            Byte[] buff = new Byte[1000];
            UInt32 srcDevId = 0;
            UInt32 srcDevSeq = 0;
            Byte packetGid = 0, packetCid = 0, packetErrorStatus = 0;

             // As with the other set commands, the returned length is not kept.
             _clientCommand.receive(ref srcDevId,ref srcDevSeq,ref packetGid,ref packetCid,ref packetErrorStatus, ref buff, buff.Length, 1000);

            if(srcDevId != _deviceId)
                return STATUS.ERROR;
            if(packetGid != 0x04)
                return STATUS.ERROR;
            if(packetCid != 0x01)
                return STATUS.ERROR;
            if(packetErrorStatus != 0x00)
                return STATUS.ERROR;

            return STATUS.OK;
        }
        /// <summary>
        /// Same shape as the address set, using command 0x02 in group 0x04. Any length other than 4
        /// returns ERROR without sending.
        /// </summary>
        public STATUS command_network_common_subnet_mask_set(Byte[] data, int length)
        {
            if(length != 4)
                return STATUS.ERROR;
            if(_clientCommand.send(_deviceId, 0x00000000, 0x04, 0x02, data, 4) != ClientCommand.STATUS.OK)
                return STATUS.ERROR;

            Byte[] buff = new Byte[1000];
            UInt32 srcDevId = 0;
            UInt32 srcDevSeq = 0;
            Byte packetGid = 0, packetCid = 0, packetErrorStatus = 0;

            _clientCommand.receive(ref srcDevId,ref srcDevSeq,ref packetGid,ref packetCid,ref packetErrorStatus, ref buff, buff.Length, 1000);

            if(srcDevId != _deviceId)
                return STATUS.ERROR;
            if(packetGid != 0x04)
                return STATUS.ERROR;
            if(packetCid != 0x02)
                return STATUS.ERROR;
            if(packetErrorStatus != 0x00)
                return STATUS.ERROR;

            return STATUS.OK;
        }
        /// <summary>
        /// Same shape again with command 0x03. Within group 0x04 the set commands use 0x01 to 0x03,
        /// and the matching get commands use 0x04 to 0x06.
        /// </summary>
        public STATUS command_network_common_gateway_address_set(Byte[] data, int length)
        {
            if(length != 4)
                return STATUS.ERROR;
            if(_clientCommand.send(_deviceId, 0x00000000, 0x04, 0x03, data, 4) != ClientCommand.STATUS.OK)
                return STATUS.ERROR;

            Byte[] buff = new Byte[1000];
            UInt32 srcDevId = 0;
            UInt32 srcDevSeq = 0;
            Byte packetGid = 0, packetCid = 0, packetErrorStatus = 0;

            _clientCommand.receive(ref srcDevId,ref srcDevSeq,ref packetGid,ref packetCid,ref packetErrorStatus, ref buff, buff.Length, 1000);

            if(srcDevId != _deviceId)
                return STATUS.ERROR;
            if(packetGid != 0x04)
                return STATUS.ERROR;
            if(packetCid != 0x03)
                return STATUS.ERROR;
            if(packetErrorStatus != 0x00)
                return STATUS.ERROR;

            return STATUS.OK;
        }
        /// <summary>
        /// Sends group 0x04, command 0x04 with no payload. It reads back four bytes into
        /// data[0..3], under the same exact-length and capacity rules as the other four-byte reads.
        /// </summary>
        public STATUS command_network_common_ip_address_get(ref Byte[] data, int length)
        {
            if(_clientCommand.send(_deviceId, 0x00000000, 0x04, 0x04, null, 0) != ClientCommand.STATUS.OK)
                return STATUS.ERROR;

            Byte[] buff = new Byte[1000];
            int len = 0;
            UInt32 srcDevId = 0;
            UInt32 srcDevSeq = 0;
            Byte packetGid = 0, packetCid = 0, packetErrorStatus = 0;
            len = _clientCommand.receive(ref srcDevId, ref srcDevSeq, ref packetGid, ref packetCid, ref packetErrorStatus, ref buff, buff.Length, 1000);

            if(srcDevId != _deviceId)
                return STATUS.ERROR;
            if(packetGid != 0x04)
                return STATUS.ERROR;
            if(packetCid != 0x04)
                return STATUS.ERROR;
            if(packetErrorStatus != 0x00)
                return STATUS.ERROR;
            if(len != 4)
                return STATUS.ERROR;
            if(length < len)
                return STATUS.ERROR;

            data[0] = buff[0];
            data[1] = buff[1];
            data[2] = buff[2];
            data[3] = buff[3];     

            return STATUS.OK;
        }
        /// <summary>
        /// Command 0x05 in group 0x04. It is the read that pairs with
        /// command_network_common_subnet_mask_set (0x02) and returns four bytes in the same layout
        /// that method sends.
        /// </summary>
        public STATUS command_network_common_subnet_mask_get(ref Byte[] data, int length)
        {
            if(_clientCommand.send(_deviceId, 0x00000000, 0x04, 0x05, null, 0) != ClientCommand.STATUS.OK)
                return STATUS.ERROR;

            Byte[] buff = new Byte[1000];
            int len = 0;
            UInt32 srcDevId = 0;
            UInt32 srcDevSeq = 0;
            Byte packetGid = 0, packetCid = 0, packetErrorStatus = 0;
            len = _clientCommand.receive(ref srcDevId, ref srcDevSeq, ref packetGid, ref packetCid, ref packetErrorStatus, ref buff, buff.Length, 1000);

            if(srcDevId != _deviceId)
                return STATUS.ERROR;
            if(packetGid != 0x04)
                return STATUS.ERROR;
            if(packetCid != 0x05)
                return STATUS.ERROR;
            if(packetErrorStatus != 0x00)
                return STATUS.ERROR;
            if(len != 4)
                return STATUS.ERROR;
            if(length < len)
                return STATUS.ERROR;

            data[0] = buff[0];
            data[1] = buff[1];
            data[2] = buff[2];
            data[3] = buff[3];  

            return STATUS.OK;
        }
        /// <summary>
        /// Command 0x06 in group 0x04 reads four bytes back. If the reply is short, long or carries
        /// a non-zero status, data keeps its previous contents.
        /// </summary>
        public STATUS command_network_common_gateway_address_get(ref Byte[] data, int length)
        {
            if(_clientCommand.send(_deviceId, 0x00000000, 0x04, 0x06, null, 0) != ClientCommand.STATUS.OK)
                return STATUS.ERROR;

            Byte[] buff = new Byte[1000];
            int len = 0;
            UInt32 srcDevId = 0;
            UInt32 srcDevSeq = 0;
            Byte packetGid = 0, packetCid = 0, packetErrorStatus = 0;
            len = _clientCommand.receive(ref srcDevId, ref srcDevSeq, ref packetGid, ref packetCid, ref packetErrorStatus, ref buff, buff.Length, 1000);

            if(srcDevId != _deviceId)
                return STATUS.ERROR;
            if(packetGid != 0x04)
                return STATUS.ERROR;
            if(packetCid != 0x06)
                return STATUS.ERROR;
            if(packetErrorStatus != 0x00)
                return STATUS.ERROR;
            if(len != 4)
                return STATUS.ERROR;
            if(length < len)
                return STATUS.ERROR;

            data[0] = buff[0];
            data[1] = buff[1];
            data[2] = buff[2];
            data[3] = buff[3];   

            return STATUS.OK;
        }

        /// <summary>
        /// Builds a three-byte payload of the socket byte followed by the port in big-endian order,
        /// and sends it as group 0x05, command 0x01. For example, socket 1 with port 8080 (0x1F90)
        /// sends {0x01, 0x1F, 0x90}.
        /// </summary>
        public STATUS command_network_sockets_socket_source_port_set(Byte socket, UInt16 port)
        {
            // port >> 8 takes the high byte and the cast keeps the low byte. The order of these
            // bytes must match the reassembly in the port get methods.
            Byte[] data = new Byte[3] {socket, (Byte)(port >> 8), (Byte)port};
            if(_clientCommand.send(_deviceId, 0x00000000, 0x05, 0x01, data, 3) != ClientCommand.STATUS.OK)
                return STATUS.ERROR;

            Byte[] buff = new Byte[1000];
            UInt32 srcDevId = 0;
            UInt32 srcDevSeq = 0;
            Byte packetGid = 0, packetCid = 0, packetErrorStatus = 0;

            _clientCommand.receive(ref srcDevId,ref srcDevSeq,ref packetGid,ref packetCid,ref packetErrorStatus, ref buff, buff.Length, 1000);

            if(srcDevId != _deviceId)
                return STATUS.ERROR;
            if(packetGid != 0x05)
                return STATUS.ERROR;
            if(packetCid != 0x01)
                return STATUS.ERROR;
            if(packetErrorStatus != 0x00)
                return STATUS.ERROR;

            return STATUS.OK;
        }
        /// <summary>
        /// Uses the same socket-plus-big-endian-port payload as the source port set, under command
        /// 0x02. Any UInt16 port from 0 to 65535 fits the two bytes.
        /// </summary>
        public STATUS command_network_sockets_socket_destination_port_set(Byte socket, UInt16 port)
        {
            Byte[] data = new Byte[3] {socket, (Byte)(port >> 8), (Byte)port};
            if(_clientCommand.send(_deviceId, 0x00000000, 0x05, 0x02, data, 3) != ClientCommand.STATUS.OK)
                return STATUS.ERROR;

            Byte[] buff = new Byte[1000];
            UInt32 srcDevId = 0;
            UInt32 srcDevSeq = 0;
            Byte packetGid = 0, packetCid = 0, packetErrorStatus = 0;

            _clientCommand.receive(ref srcDevId,ref srcDevSeq,ref packetGid,ref packetCid,ref packetErrorStatus, ref buff, buff.Length, 1000);

            if(srcDevId != _deviceId)
                return STATUS.ERROR;
            if(packetGid != 0x05)
                return STATUS.ERROR;
            if(packetCid != 0x02)
                return STATUS.ERROR;
            if(packetErrorStatus != 0x00)
                return STATUS.ERROR;

            return STATUS.OK;
        }
        /// <summary>
        /// Requires exactly four bytes of address, then sends a five-byte payload made of the
        /// socket byte and data[0..3], as group 0x05, command 0x03.
        /// </summary>
        public STATUS command_network_sockets_socket_destination_ip_address_set(Byte socket, Byte[] data, int length)
        {
            if(length != 4)
                return STATUS.ERROR;

            // The socket byte must come first, ahead of the address. Only data[0] to data[3] are
            // read, regardless of how large data is.
            Byte[] buff = new Byte[5] {socket, data[0], data[1], data[2], data[3]};
            if(_clientCommand.send(_deviceId, 0x00000000, 0x05, 0x03, buff, 5) != ClientCommand.STATUS.OK)
                return STATUS.ERROR;

            // The same local is reused for the reply. The payload array has already been handed to
            // send, so replacing the reference only affects this method.
            buff = new Byte[1000];
            UInt32 srcDevId = 0;
            UInt32 srcDevSeq = 0;
            Byte packetGid = 0, packetCid = 0, packetErrorStatus = 0;

            _clientCommand.receive(ref srcDevId,ref srcDevSeq,ref packetGid,ref packetCid,ref packetErrorStatus, ref buff, buff.Length, 1000);

            if(srcDevId != _deviceId)
                return STATUS.ERROR;
            if(packetGid != 0x05)
                return STATUS.ERROR;
            if(packetCid != 0x03)
                return STATUS.ERROR;
            if(packetErrorStatus != 0x00)
                return STATUS.ERROR;

            return STATUS.OK;
        }
        /// <summary>
        /// Sends the single socket byte as group 0x05, command 0x04 and expects a two-byte
        /// big-endian reply. It assigns port only after every check passes, so port keeps its prior
        /// value on ERROR.
        /// </summary>
        public STATUS command_network_sockets_socket_source_port_get(Byte socket, ref UInt16 port)
        {            
            if(_clientCommand.send(_deviceId, 0x00000000, 0x05, 0x04, new Byte[] {socket}, 1) != ClientCommand.STATUS.OK)
                return STATUS.ERROR;

            Byte[] buff = new Byte[1000];
            int len = 0;
            UInt32 srcDevId = 0;
            UInt32 srcDevSeq = 0;
            Byte packetGid = 0, packetCid = 0, packetErrorStatus = 0;
            len = _clientCommand.receive(ref srcDevId, ref srcDevSeq, ref packetGid, ref packetCid, ref packetErrorStatus, ref buff, buff.Length, 1000);

            if(srcDevId != _deviceId)
                return STATUS.ERROR;
            if(packetGid != 0x05)
                return STATUS.ERROR;
            if(packetCid != 0x04)
                return STATUS.ERROR;
            if(packetErrorStatus != 0x00)
                return STATUS.ERROR;
            // Exactly two bytes are required; a one-byte or three-byte reply returns ERROR.
            if(len != 2)
                return STATUS.ERROR;

            // This rebuilds the port high byte first. For example, reply bytes 0x1F and 0x90 give
            // 0x001F, then 0x1F00 after the shift, then 0x1F90, which is 8080.
            port = 0x0000;
            port |= buff[0];
            port <<= 8;
            port |= buff[1];

            return STATUS.OK;
        }
        /// <summary>
        /// The read that pairs with the destination port set. It sends the socket byte as command
        /// 0x05 and decodes the two reply bytes in the same big-endian order.
        /// </summary>
        public STATUS command_network_sockets_socket_destination_port_get(Byte socket, ref UInt16 port)
        {            
            if(_clientCommand.send(_deviceId, 0x00000000, 0x05, 0x05, new Byte[] {socket}, 1) != ClientCommand.STATUS.OK)
                return STATUS.ERROR;

            Byte[] buff = new Byte[1000];
            int len = 0;
            UInt32 srcDevId = 0;
            UInt32 srcDevSeq = 0;
            Byte packetGid = 0, packetCid = 0, packetErrorStatus = 0;
            len = _clientCommand.receive(ref srcDevId,ref srcDevSeq, ref packetGid, ref packetCid, ref packetErrorStatus, ref buff, buff.Length, 1000);

            if(srcDevId != _deviceId)
                return STATUS.ERROR;
            if(packetGid != 0x05)
                return STATUS.ERROR;
            if(packetCid != 0x05)
                return STATUS.ERROR;
            if(packetErrorStatus != 0x00)
                return STATUS.ERROR;
            if(len != 2)
                return STATUS.ERROR;

            port = 0x0000;
            port |= buff[0];
            port <<= 8;
            port |= buff[1];

            return STATUS.OK;
        }
        /// <summary>
        /// Sends the socket byte as group 0x05, command 0x06 and expects exactly four address bytes
        /// back. They are copied into data[0..3] only if length is at least 4.
        /// </summary>
        public STATUS command_network_sockets_socket_destination_ip_address_get(Byte socket, ref Byte[] data, int length)
        {
            if(_clientCommand.send(_deviceId, 0x00000000, 0x05, 0x06, new Byte[] {socket}, 1) != ClientCommand.STATUS.OK)
                return STATUS.ERROR;

            Byte[] buff = new Byte[1000];
            int len = 0;
            UInt32 srcDevId = 0;
            UInt32 srcDevSeq = 0;
            Byte packetGid = 0, packetCid = 0, packetErrorStatus = 0;
            len = _clientCommand.receive(ref srcDevId,ref srcDevSeq,ref packetGid, ref packetCid, ref packetErrorStatus, ref buff, buff.Length, 1000);

            if(srcDevId != _deviceId)
                return STATUS.ERROR;
            if(packetGid != 0x05)
                return STATUS.ERROR;
            if(packetCid != 0x06)
                return STATUS.ERROR;
            if(packetErrorStatus != 0x00)
                return STATUS.ERROR;
            if(len != 4)
                return STATUS.ERROR;
            if(length < len)
                return STATUS.ERROR;

            data[0] = buff[0];
            data[1] = buff[1];
            data[2] = buff[2];
            data[3] = buff[3];

            return STATUS.OK;
        }

        /// <summary>
        /// Sends group 0x06, command 0x01 with no payload. On success it copies one event record of
        /// Events.EVENT_STRUCT_LENGTH bytes into data. A reply status of 0x01 is reported
        /// separately, as COMMAND_ERROR with its first payload byte in errorStatus. Any other
        /// non-zero status is ERROR.
        /// </summary>
        public STATUS command_events_journal_event_get(ref Byte errorStatus, ref Byte[] data, int length)
        {
            // errorStatus is cleared first, so it reads 0 on every return path except
            // COMMAND_ERROR.
            errorStatus = 0;
            if(_clientCommand.send(_deviceId, 0x00000000, 0x06, 0x01, null, 0) != ClientCommand.STATUS.OK)
                return STATUS.ERROR;

            Byte[] buff = new Byte[1000];
            int len = 0;
            UInt32 srcDevId = 0;
            UInt32 srcDevSeq = 0;
            Byte packetGid = 0, packetCid = 0, packetErrorStatus = 0;
            len = _clientCommand.receive( ref srcDevId, ref srcDevSeq, ref packetGid, ref packetCid, ref packetErrorStatus, ref buff, buff.Length, 1000);

            if(srcDevId != _deviceId)
                return STATUS.ERROR;
            if(packetGid != 0x06)
                return STATUS.ERROR;
            if(packetCid != 0x01)
                return STATUS.ERROR;
            // This branch runs before any length check. errorStatus is taken from the first reply
            // byte whatever the reply's length was.
            if(packetErrorStatus == 0x01)   //exemption for general error
            {
                errorStatus = buff[0];
                return STATUS.COMMAND_ERROR;
            }
            else if(packetErrorStatus != 0x00)      
                return STATUS.ERROR;
            // The payload must be exactly one record long. A reply with a status of 0 but a
            // partial or oversized record is rejected.
            if(len != Events.EVENT_STRUCT_LENGTH)
                return STATUS.ERROR;
            // length is the caller's declared capacity of data. It must be at least the record
            // length before the copy loop runs.
            if(length < len)
                return STATUS.ERROR;

            // The loop bound is the record length rather than len, although the two are equal once
            // the check above has passed.
            for(int i = 0 ;i < Events.EVENT_STRUCT_LENGTH; i++)
                data[i] = buff[i];

            return STATUS.OK;
        }
        /// <summary>
        /// Sends group 0x06, command 0x02 with no payload and checks only the reply header. It
        /// reads no event data itself.
        /// </summary>
        public STATUS command_events_journal_event_get_commit()
        {
            if(_clientCommand.send(_deviceId, 0x00000000, 0x06, 0x02, null, 0) != ClientCommand.STATUS.OK)
                return STATUS.ERROR;

            Byte[] buff = new Byte[1000];
            UInt32 srcDevId = 0;
            UInt32 srcDevSeq = 0;
            Byte packetGid = 0, packetCid = 0, packetErrorStatus = 0;

            _clientCommand.receive(ref srcDevId,ref srcDevSeq,ref packetGid,ref packetCid,ref packetErrorStatus, ref buff, buff.Length, 1000);

            if(srcDevId != _deviceId)
                return STATUS.ERROR;
            if(packetGid != 0x06)
                return STATUS.ERROR;
            if(packetCid != 0x02)
                return STATUS.ERROR;
            if(packetErrorStatus != 0x00)
                return STATUS.ERROR;

            return STATUS.OK;
        }
        /// <summary>
        /// Sends group 0x06, command 0x03 with no payload. Like the factory default command, it
        /// passes 30000 as the last receive argument.
        /// </summary>
        public STATUS command_events_journal_events_clear()
        {
             if(_clientCommand.send(_deviceId, 0x00000000, 0x06, 0x03, null, 0) != ClientCommand.STATUS.OK)
                return STATUS.ERROR;

            Byte[] buff = new Byte[1000];
            UInt32 srcDevId = 0;
            UInt32 srcDevSeq = 0;
            Byte packetGid = 0, packetCid = 0, packetErrorStatus = 0;

            _clientCommand.receive(ref srcDevId,ref srcDevSeq,ref packetGid,ref packetCid, ref packetErrorStatus, ref buff, buff.Length, 30000);
            
            if(srcDevId != _deviceId)
                return STATUS.ERROR;
            if(packetGid != 0x06)
                return STATUS.ERROR;
            if(packetCid != 0x03)
                return STATUS.ERROR;
            if(packetErrorStatus != 0x00)
                return STATUS.ERROR;

            return STATUS.OK;
        }

        /// <summary>
        /// Requires exactly four bytes and sends them unchanged as group 0x07, command 0x01. This
        /// method does not interpret their layout; it is whatever the device expects.
        /// </summary>
        public STATUS command_rtc_time_set(Byte[] data, int length)
        {
            if(length != 4)
                return STATUS.ERROR;
            if(_clientCommand.send(_deviceId, 0x00000000, 0x07, 0x01, data, 4) != ClientCommand.STATUS.OK)
                return STATUS.ERROR;

            Byte[] buff = new Byte[1000];
            UInt32 srcDevId = 0;
            UInt32 srcDevSeq = 0;
            Byte packetGid = 0, packetCid = 0, packetErrorStatus = 0;

            _clientCommand.receive(ref srcDevId,ref srcDevSeq,ref packetGid,ref packetCid, ref packetErrorStatus, ref buff, buff.Length, 1000);

            if(srcDevId != _deviceId)
                return STATUS.ERROR;
            if(packetGid != 0x07)
                return STATUS.ERROR;
            if(packetCid != 0x01)
                return STATUS.ERROR;
            if(packetErrorStatus != 0x00)
                return STATUS.ERROR;

            return STATUS.OK;
        }
        /// <summary>
        /// Sends group 0x07, command 0x02 and copies a four-byte reply into data[0..3]. The bytes
        /// are passed through without being decoded.
        /// </summary>
        public STATUS command_rtc_time_get(ref Byte[] data, int length)
        {
            if(_clientCommand.send(_deviceId, 0x00000000, 0x07, 0x02, null, 0) != ClientCommand.STATUS.OK)
                return STATUS.ERROR;

            Byte[] buff = new Byte[1000];
            int len = 0;
            UInt32 srcDevId = 0;
            UInt32 srcDevSeq = 0;
            Byte packetGid = 0, packetCid = 0, packetErrorStatus = 0;
            len = _clientCommand.receive(ref srcDevId,ref srcDevSeq,ref packetGid, ref packetCid, ref packetErrorStatus, ref buff, buff.Length, 1000);

            if(srcDevId != _deviceId)
                return STATUS.ERROR;
            if(packetGid != 0x07)
                return STATUS.ERROR;
            if(packetCid != 0x02)
                return STATUS.ERROR;
            if(packetErrorStatus != 0x00)
                return STATUS.ERROR;
            if(len != 4)
                return STATUS.ERROR;
            if(length < len)
                return STATUS.ERROR;

            data[0] = buff[0];
            data[1] = buff[1];
            data[2] = buff[2];
            data[3] = buff[3];  

            return STATUS.OK;
        }

        /// <summary>
        /// Sends group 0x08, command 0x01 and expects a one-byte reply. It stores that byte in
        /// batteryState only on success.
        /// </summary>
        public STATUS command_battery_state_get(ref Byte batteryState)
        {
            if(_clientCommand.send(_deviceId, 0x00000000, 0x08, 0x01, null, 0) != ClientCommand.STATUS.OK)
                return STATUS.ERROR;

            Byte[] buff = new Byte[1000];
            int len = 0;
            UInt32 srcDevId = 0;
            UInt32 srcDevSeq = 0;
            Byte packetGid = 0, packetCid = 0, packetErrorStatus = 0;
            len = _clientCommand.receive(ref srcDevId,ref srcDevSeq,ref packetGid, ref packetCid, ref packetErrorStatus, ref buff, buff.Length, 1000);

            if(srcDevId != _deviceId)
                return STATUS.ERROR;
            if(packetGid != 0x08)
                return STATUS.ERROR;
            if(packetCid != 0x01)
                return STATUS.ERROR;
            if(packetErrorStatus != 0x00)
                return STATUS.ERROR;
            // Exactly one byte is required; a reply with no payload is rejected rather than
            // treated as 0.
            if(len != 1)
                return STATUS.ERROR;

            batteryState = buff[0];
            
            return STATUS.OK;
        }

        /// <summary>
        /// Sends the format as a one-byte payload in group 0x09, command 0x01. Only the reply
        /// header is checked.
        /// </summary>
        public STATUS command_readers_wiegand_format_set(Byte format)
        {
            if(_clientCommand.send(_deviceId, 0x00000000, 0x09, 0x01, new Byte[] {format}, 1) != ClientCommand.STATUS.OK)
                return STATUS.ERROR;

            Byte[] buff = new Byte[1000];
            UInt32 srcDevId = 0;
            UInt32 srcDevSeq = 0;
            Byte packetGid = 0, packetCid = 0, packetErrorStatus = 0;

            _clientCommand.receive(ref srcDevId,ref srcDevSeq,ref packetGid, ref packetCid, ref packetErrorStatus, ref buff, buff.Length, 1000);

            if(srcDevId != _deviceId)
                return STATUS.ERROR;
            if(packetGid != 0x09)
                return STATUS.ERROR;
            if(packetCid != 0x01)
                return STATUS.ERROR;
            if(packetErrorStatus != 0x00)
                return STATUS.ERROR;

            return STATUS.OK;
        }
        /// <summary>
        /// Reads the single format byte back with command 0x02 in group 0x09. format is left
        /// unchanged unless the reply has exactly one byte and a status of 0.
        /// </summary>
        public STATUS command_readers_wiegand_format_get(ref Byte format)
        {
            if(_clientCommand.send(_deviceId, 0x00000000, 0x09, 0x02, null, 0) != ClientCommand.STATUS.OK)
                return STATUS.ERROR;

            Byte[] buff = new Byte[1000];
            int len = 0;
            UInt32 srcDevId = 0;
            UInt32 srcDevSeq = 0;
            Byte packetGid = 0, packetCid = 0, packetErrorStatus = 0;
            len = _clientCommand.receive(ref srcDevId,ref srcDevSeq,ref packetGid, ref packetCid, ref packetErrorStatus, ref buff, buff.Length, 1000);

            if(srcDevId != _deviceId)
                return STATUS.ERROR;
            if(packetGid != 0x09)
                return STATUS.ERROR;
            if(packetCid != 0x02)
                return STATUS.ERROR;
            if(packetErrorStatus != 0x00)
                return STATUS.ERROR;
            if(len != 1)
                return STATUS.ERROR;

            format = buff[0];

            return STATUS.OK;
        }

        /// <summary>
        /// Requires exactly four bytes and sends them as group 0x0A, command 0x01. Any reply status
        /// other than 0 returns ERROR.
        /// </summary>
        public STATUS command_db_user_id_write(Byte[] data, int length)
        {
            if(length != 4)
                return STATUS.ERROR;
            if(_clientCommand.send(_deviceId, 0x00000000, 0x0A, 0x01, data, 4) != ClientCommand.STATUS.OK)
                return STATUS.ERROR;

            Byte[] buff = new Byte[1000];
            UInt32 srcDevId = 0;
            UInt32 srcDevSeq = 0;
            Byte packetGid = 0, packetCid = 0, packetErrorStatus = 0;

            _clientCommand.receive(ref srcDevId,ref srcDevSeq,ref packetGid, ref packetCid, ref packetErrorStatus, ref buff, buff.Length, 1000);

            if(srcDevId != _deviceId)
                return STATUS.ERROR;
            if(packetGid != 0x0A)
                return STATUS.ERROR;
            if(packetCid != 0x01)
                return STATUS.ERROR;
            if(packetErrorStatus != 0x00)
                return STATUS.ERROR;

            return STATUS.OK;
        }
        /// <summary>
        /// Sends four bytes as group 0x0A, command 0x02. A reply status of 0x01 returns
        /// COMMAND_ERROR rather than ERROR, so callers can tell that reply apart from send
        /// failures, mismatched replies and other statuses.
        /// </summary>
        public STATUS command_db_user_id_find(Byte[] data, int length)
        {
            if(length != 4)
                return STATUS.ERROR;
            if(_clientCommand.send(_deviceId, 0x00000000, 0x0A, 0x02, data, 4) != ClientCommand.STATUS.OK)
                return STATUS.ERROR;

            Byte[] buff = new Byte[1000];
            UInt32 srcDevId = 0;
            UInt32 srcDevSeq = 0;
            Byte packetGid = 0, packetCid = 0, packetErrorStatus = 0;

            _clientCommand.receive(ref srcDevId,ref srcDevSeq,ref packetGid, ref packetCid, ref packetErrorStatus, ref buff, buff.Length, 1000);

            if(srcDevId != _deviceId)
                return STATUS.ERROR;
            if(packetGid != 0x0A)
                return STATUS.ERROR;
            if(packetCid != 0x02)
                return STATUS.ERROR;
            // This branch must come before the generic non-zero check below, or status 0x01 would
            // be reported as ERROR.
            if(packetErrorStatus == 0x01)
                return STATUS.COMMAND_ERROR;
            if(packetErrorStatus != 0x00)
                return STATUS.ERROR;

            return STATUS.OK;
        }
        /// <summary>
        /// Sends four bytes as group 0x0A, command 0x03. Unlike the find command, every non-zero
        /// reply status, including 0x01, returns ERROR.
        /// </summary>
        public STATUS command_db_user_id_delete(Byte[] data, int length)
        {
            if(length != 4)
                return STATUS.ERROR;
            if(_clientCommand.send(_deviceId, 0x00000000, 0x0A, 0x03, data, 4) != ClientCommand.STATUS.OK)
                return STATUS.ERROR;

            Byte[] buff = new Byte[1000];
            UInt32 srcDevId = 0;
            UInt32 srcDevSeq = 0;
            Byte packetGid = 0, packetCid = 0, packetErrorStatus = 0;

            _clientCommand.receive(ref srcDevId,ref srcDevSeq,ref packetGid, ref packetCid, ref packetErrorStatus, ref buff, buff.Length, 1000);

            if(srcDevId != _deviceId)
                return STATUS.ERROR;
            if(packetGid != 0x0A)
                return STATUS.ERROR;
            if(packetCid != 0x03)
                return STATUS.ERROR;
            if(packetErrorStatus != 0x00)
                return STATUS.ERROR;

            return STATUS.OK;
        }
        /// <summary>
        /// Sends group 0x0A, command 0x04 with no payload, and passes 3000 as the last receive
        /// argument instead of the usual 1000.
        /// </summary>
        public STATUS command_db_user_clear()
        {
            if(_clientCommand.send(_deviceId, 0x00000000, 0x0A, 0x04, null, 0) != ClientCommand.STATUS.OK)
                return STATUS.ERROR;

            Byte[] buff = new Byte[1000];
            UInt32 srcDevId = 0;
            UInt32 srcDevSeq = 0;
            Byte packetGid = 0, packetCid = 0, packetErrorStatus = 0;

            _clientCommand.receive(ref srcDevId,ref srcDevSeq,ref packetGid, ref packetCid, ref packetErrorStatus, ref buff, buff.Length, 3000);

            if(srcDevId != _deviceId)
                return STATUS.ERROR;
            if(packetGid != 0x0A)
                return STATUS.ERROR;
            if(packetCid != 0x04)
                return STATUS.ERROR;
            if(packetErrorStatus != 0x00)
                return STATUS.ERROR;

            return STATUS.OK;
        }

        /// <summary>
        /// Sends group 0x0B, command 0x01 and returns the single status byte through errorsStatus.
        /// It requires a payload of exactly one byte.
        /// </summary>
        public STATUS command_system_errors_status_get(ref Byte errorsStatus)
        {
            if(_clientCommand.send(_deviceId, 0x00000000, 0x0B, 0x01, null, 0) != ClientCommand.STATUS.OK)
                return STATUS.ERROR;

            Byte[] buff = new Byte[1000];
            int len = 0;
            UInt32 srcDevId = 0;
            UInt32 srcDevSeq = 0;
            Byte packetGid = 0, packetCid = 0, packetErrorStatus = 0;
            len = _clientCommand.receive(ref srcDevId, ref srcDevSeq, ref packetGid, ref packetCid, ref packetErrorStatus, ref buff, buff.Length, 1000);

            if(srcDevId != _deviceId)
                return STATUS.ERROR;
            if(packetGid != 0x0B)
                return STATUS.ERROR;
            if(packetCid != 0x01)
                return STATUS.ERROR;
            if(packetErrorStatus != 0x00)
                return STATUS.ERROR;
            if(len != 1)
                return STATUS.ERROR;

            errorsStatus = buff[0];
            return STATUS.OK;
        }
        /// <summary>
        /// Sends group 0x0B, command 0x02 with no payload and checks only the reply header.
        /// </summary>
        public STATUS command_system_errors_status_clear()
        {
            if(_clientCommand.send(_deviceId, 0x00000000, 0x0B, 0x02, null, 0) != ClientCommand.STATUS.OK)
                return STATUS.ERROR;

            Byte[] buff = new Byte[1000];
            UInt32 srcDevId = 0;
            UInt32 srcDevSeq = 0;
            Byte packetGid = 0, packetCid = 0, packetErrorStatus = 0;

            _clientCommand.receive(ref srcDevId,ref srcDevSeq,ref packetGid, ref packetCid, ref packetErrorStatus, ref buff, buff.Length, 1000);

            if(srcDevId != _deviceId)
                return STATUS.ERROR;
            if(packetGid != 0x0B)
                return STATUS.ERROR;
            if(packetCid != 0x02)
                return STATUS.ERROR;
            if(packetErrorStatus != 0x00)
                return STATUS.ERROR;

            return STATUS.OK;
        }

        /// <summary>
        /// Sends a two-byte payload, direction then passState, as group 0x0C, command 0x01. The
        /// byte order matters: the get method below sends direction alone.
        /// </summary>
        public STATUS command_pass_control_remote_pass_state_set(Byte direction, Byte passState)
        {
            if(_clientCommand.send(_deviceId, 0x00000000, 0x0C, 0x01, new Byte[] {direction, passState}, 2) != ClientCommand.STATUS.OK)
                return STATUS.ERROR;

            Byte[] buff = new Byte[1000];
            UInt32 srcDevId = 0;
            UInt32 srcDevSeq = 0;
            Byte packetGid = 0, packetCid = 0, packetErrorStatus = 0;

            _clientCommand.receive(ref srcDevId,ref srcDevSeq,ref packetGid, ref packetCid, ref packetErrorStatus, ref buff, buff.Length, 1000);

            if(srcDevId != _deviceId)
                return STATUS.ERROR;
            if(packetGid != 0x0C)
                return STATUS.ERROR;
            if(packetCid != 0x01)
                return STATUS.ERROR;
            if(packetErrorStatus != 0x00)
                return STATUS.ERROR;

            return STATUS.OK;
        }
        /// <summary>
        /// Sends direction as a one-byte payload under command 0x02 and expects exactly one byte
        /// back. That byte is written to passState only on success.
        /// </summary>
        public STATUS command_pass_control_remote_pass_state_get(Byte direction, ref Byte passState)
        {
            if(_clientCommand.send(_deviceId, 0x00000000, 0x0C, 0x02, new Byte[] {direction}, 1) != ClientCommand.STATUS.OK)
                return STATUS.ERROR;

            Byte[] buff = new Byte[1000];
            int len = 0;
            UInt32 srcDevId = 0;
            UInt32 srcDevSeq = 0;
            Byte packetGid = 0, packetCid = 0, packetErrorStatus = 0;
            len = _clientCommand.receive(ref srcDevId,ref srcDevSeq,ref packetGid, ref packetCid, ref packetErrorStatus, ref buff, buff.Length, 1000);

            if(srcDevId != _deviceId)
                return STATUS.ERROR;
            if(packetGid != 0x0C)
                return STATUS.ERROR;
            if(packetCid != 0x02)
                return STATUS.ERROR;
            if(packetErrorStatus != 0x00)
                return STATUS.ERROR;
            if(len != 1)
                return STATUS.ERROR;

            passState = buff[0];

            return STATUS.OK;
        }
        /// <summary>
        /// The timeout travels as a single byte, so its range is 0 to 255. It is sent as group
        /// 0x0C, command 0x03.
        /// </summary>
        public STATUS command_pass_control_remote_pass_timeout_set(Byte timeout)
        {
            if(_clientCommand.send(_deviceId, 0x00000000, 0x0C, 0x03, new Byte[] {timeout}, 1) != ClientCommand.STATUS.OK)
                return STATUS.ERROR;

            Byte[] buff = new Byte[1000];
            UInt32 srcDevId = 0;
            UInt32 srcDevSeq = 0;
            Byte packetGid = 0, packetCid = 0, packetErrorStatus = 0;

            _clientCommand.receive(ref srcDevId,ref srcDevSeq,ref packetGid, ref packetCid, ref packetErrorStatus, ref buff, buff.Length, 1000);

            if(srcDevId != _deviceId)
                return STATUS.ERROR;
            if(packetGid != 0x0C)
                return STATUS.ERROR;
            if(packetCid != 0x03)
                return STATUS.ERROR;
            if(packetErrorStatus != 0x00)
                return STATUS.ERROR;

            return STATUS.OK;
        }
        /// <summary>
        /// Reads the one-byte timeout back with command 0x04 in group 0x0C. timeout is unchanged if
        /// the reply has the wrong length or a non-zero status.
        /// </summary>
        public STATUS command_pass_control_remote_pass_timeout_get(ref Byte timeout)
        {
            if(_clientCommand.send(_deviceId, 0x00000000, 0x0C, 0x04, null, 0) != ClientCommand.STATUS.OK)
                return STATUS.ERROR;

            Byte[] buff = new Byte[1000];
            int len = 0;
            UInt32 srcDevId = 0;
            UInt32 srcDevSeq = 0;
            Byte packetGid = 0, packetCid = 0, packetErrorStatus = 0;
            len = _clientCommand.receive(ref srcDevId,ref srcDevSeq,ref packetGid, ref packetCid, ref packetErrorStatus, ref buff, buff.Length, 1000);

            if(srcDevId != _deviceId)
                return STATUS.ERROR;
            if(packetGid != 0x0C)
                return STATUS.ERROR;
            if(packetCid != 0x04)
                return STATUS.ERROR;
            if(packetErrorStatus != 0x00)
                return STATUS.ERROR;
            if(len != 1)
                return STATUS.ERROR;

            timeout = buff[0];

            return STATUS.OK;
        }

        /// <summary>
        /// Sends a one-byte timeout (0 to 255) as group 0x0D, command 0x01. Only the reply header
        /// is checked.
        /// </summary>
        public STATUS command_pass_control_user_pass_timeout_set(Byte timeout)
        {
            if(_clientCommand.send(_deviceId, 0x00000000, 0x0D, 0x01, new Byte[] {timeout}, 1) != ClientCommand.STATUS.OK)
                return STATUS.ERROR;

            Byte[] buff = new Byte[1000];
            UInt32 srcDevId = 0;
            UInt32 srcDevSeq = 0;
            Byte packetGid = 0, packetCid = 0, packetErrorStatus = 0;

            _clientCommand.receive(ref srcDevId,ref srcDevSeq,ref packetGid, ref packetCid, ref packetErrorStatus, ref buff, buff.Length, 1000);

            if(srcDevId != _deviceId)
                return STATUS.ERROR;
            if(packetGid != 0x0D)
                return STATUS.ERROR;
            if(packetCid != 0x01)
                return STATUS.ERROR;
            if(packetErrorStatus != 0x00)
                return STATUS.ERROR;

            return STATUS.OK;
        }
        /// <summary>
        /// Reads the group 0x0D timeout back with command 0x02 and requires exactly one payload
        /// byte.
        /// </summary>
        public STATUS command_pass_control_user_pass_timeout_get(ref Byte timeout)
        {
            if(_clientCommand.send(_deviceId, 0x00000000, 0x0D, 0x02, null, 0) != ClientCommand.STATUS.OK)
                return STATUS.ERROR;

            Byte[] buff = new Byte[1000];
            int len = 0;
            UInt32 srcDevId = 0;
            UInt32 srcDevSeq = 0;
            Byte packetGid = 0, packetCid = 0, packetErrorStatus = 0;
            len = _clientCommand.receive(ref srcDevId,ref srcDevSeq,ref packetGid, ref packetCid, ref packetErrorStatus, ref buff, buff.Length, 1000);

            if(srcDevId != _deviceId)
                return STATUS.ERROR;
            if(packetGid != 0x0D)
                return STATUS.ERROR;
            if(packetCid != 0x02)
                return STATUS.ERROR;
            if(packetErrorStatus != 0x00)
                return STATUS.ERROR;
            if(len != 1)
                return STATUS.ERROR;

            timeout = buff[0];

            return STATUS.OK;
        }

        /// <summary>
        /// Sends a one-byte timeout as group 0x0E, command 0x01. The reply's payload length is not
        /// checked.
        /// </summary>
        public STATUS command_pass_control_aux_break_signal_timeout_set(Byte timeout)
        {
            if(_clientCommand.send(_deviceId, 0x00000000, 0x0E, 0x01, new Byte[] {timeout}, 1) != ClientCommand.STATUS.OK)
                return STATUS.ERROR;

            Byte[] buff = new Byte[1000];
            UInt32 srcDevId = 0;
            UInt32 srcDevSeq = 0;
            Byte packetGid = 0, packetCid = 0, packetErrorStatus = 0;

            _clientCommand.receive(ref srcDevId,ref srcDevSeq,ref packetGid, ref packetCid, ref packetErrorStatus, ref buff, buff.Length, 1000);

            if(srcDevId != _deviceId)
                return STATUS.ERROR;
            if(packetGid != 0x0E)
                return STATUS.ERROR;
            if(packetCid != 0x01)
                return STATUS.ERROR;
            if(packetErrorStatus != 0x00)
                return STATUS.ERROR;

            return STATUS.OK;
        }
        /// <summary>
        /// Reads the group 0x0E timeout back with command 0x02. The single reply byte is written to
        /// timeout only after all five checks pass.
        /// </summary>
        public STATUS command_pass_control_aux_break_signal_timeout_get(ref Byte timeout)
        {
            if(_clientCommand.send(_deviceId, 0x00000000, 0x0E, 0x02, null, 0) != ClientCommand.STATUS.OK)
                return STATUS.ERROR;

            Byte[] buff = new Byte[1000];
            int len = 0;
            UInt32 srcDevId = 0;
            UInt32 srcDevSeq = 0;
            Byte packetGid = 0, packetCid = 0, packetErrorStatus = 0;
            len = _clientCommand.receive(ref srcDevId,ref srcDevSeq,ref packetGid, ref packetCid, ref packetErrorStatus, ref buff, buff.Length, 1000);

            if(srcDevId != _deviceId)
                return STATUS.ERROR;
            if(packetGid != 0x0E)
                return STATUS.ERROR;
            if(packetCid != 0x02)
                return STATUS.ERROR;
            if(packetErrorStatus != 0x00)
                return STATUS.ERROR;
            if(len != 1)
                return STATUS.ERROR;

            timeout = buff[0];

            return STATUS.OK;
        }

        /// <summary>
        /// Sends the type as one byte in group 0x0F, command 0x01. Any value from 0 to 255 is sent
        /// as given, with no range check.
        /// </summary>
        public STATUS command_indication_panel_stx_output_type_set(Byte type)
        {
            if(_clientCommand.send(_deviceId, 0x00000000, 0x0F, 0x01, new Byte[] {type}, 1) != ClientCommand.STATUS.OK)
                return STATUS.ERROR;

            Byte[] buff = new Byte[1000];
            UInt32 srcDevId = 0;
            UInt32 srcDevSeq = 0;
            Byte packetGid = 0, packetCid = 0, packetErrorStatus = 0;

            _clientCommand.receive(ref srcDevId,ref srcDevSeq,ref packetGid, ref packetCid, ref packetErrorStatus, ref buff, buff.Length, 1000);

            if(srcDevId != _deviceId)
                return STATUS.ERROR;
            if(packetGid != 0x0F)
                return STATUS.ERROR;
            if(packetCid != 0x01)
                return STATUS.ERROR;
            if(packetErrorStatus != 0x00)
                return STATUS.ERROR;

            return STATUS.OK;
        }
        /// <summary>
        /// Reads the group 0x0F type byte back with command 0x02 and requires a one-byte reply.
        /// </summary>
        public STATUS command_indication_panel_stx_output_type_get(ref Byte type)
        {
            if(_clientCommand.send(_deviceId, 0x00000000, 0x0F, 0x02, null, 0) != ClientCommand.STATUS.OK)
                return STATUS.ERROR;

            Byte[] buff = new Byte[1000];
            int len = 0;
            UInt32 srcDevId = 0;
            UInt32 srcDevSeq = 0;
            Byte packetGid = 0, packetCid = 0, packetErrorStatus = 0;
            len = _clientCommand.receive(ref srcDevId,ref srcDevSeq,ref packetGid, ref packetCid, ref packetErrorStatus, ref buff, buff.Length, 1000);

            if(srcDevId != _deviceId)
                return STATUS.ERROR;
            if(packetGid != 0x0F)
                return STATUS.ERROR;
            if(packetCid != 0x02)
                return STATUS.ERROR;
            if(packetErrorStatus != 0x00)
                return STATUS.ERROR;
            if(len != 1)
                return STATUS.ERROR;

            type = buff[0];

            return STATUS.OK;
        }

        /// <summary>
        /// Sends group 0x10, command 0x01 with no payload. It returns OK once a reply with the
        /// matching id, group, command and a status of 0 arrives.
        /// </summary>
        public STATUS command_turnstile_bar_release()
        {
            if(_clientCommand.send(_deviceId, 0x00000000, 0x10, 0x01, null, 0) != ClientCommand.STATUS.OK)
                return STATUS.ERROR;

            Byte[] buff = new Byte[1000];
            UInt32 srcDevId = 0;
            UInt32 srcDevSeq = 0;
            Byte packetGid = 0, packetCid = 0, packetErrorStatus = 0;

            _clientCommand.receive(ref srcDevId,ref srcDevSeq,ref packetGid, ref packetCid, ref packetErrorStatus, ref buff, buff.Length, 1000);

            if(srcDevId != _deviceId)
                return STATUS.ERROR;
            if(packetGid != 0x10)
                return STATUS.ERROR;
            if(packetCid != 0x01)
                return STATUS.ERROR;
            if(packetErrorStatus != 0x00)
                return STATUS.ERROR;

            return STATUS.OK;
        }

        /// <summary>
        /// Sends a one-byte timeout as group 0x11, command 0x01. This is the same set pattern the
        /// other timeout groups use.
        /// </summary>
        public STATUS command_wired_remote_iface_pass_timeout_set(Byte timeout)
        {
            if(_clientCommand.send(_deviceId, 0x00000000, 0x11, 0x01, new Byte[] {timeout}, 1) != ClientCommand.STATUS.OK)
                return STATUS.ERROR;

            Byte[] buff = new Byte[1000];
            UInt32 srcDevId = 0;
            UInt32 srcDevSeq = 0;
            Byte packetGid = 0, packetCid = 0, packetErrorStatus = 0;

            _clientCommand.receive(ref srcDevId,ref srcDevSeq,ref packetGid, ref packetCid, ref packetErrorStatus, ref buff, buff.Length, 1000);

            if(srcDevId != _deviceId)
                return STATUS.ERROR;
            if(packetGid != 0x11)
                return STATUS.ERROR;
            if(packetCid != 0x01)
                return STATUS.ERROR;
            if(packetErrorStatus != 0x00)
                return STATUS.ERROR;

            return STATUS.OK;
        }
        /// <summary>
        /// Reads the group 0x11 timeout back with command 0x02 and requires exactly one reply byte.
        /// </summary>
        public STATUS command_wired_remote_iface_pass_timeout_get(ref Byte timeout)
        {
            if(_clientCommand.send(_deviceId, 0x00000000, 0x11, 0x02, null, 0) != ClientCommand.STATUS.OK)
                return STATUS.ERROR;

            Byte[] buff = new Byte[1000];
            int len = 0;
            UInt32 srcDevId = 0;
            UInt32 srcDevSeq = 0;
            Byte packetGid = 0, packetCid = 0, packetErrorStatus = 0;
            len = _clientCommand.receive(ref srcDevId,ref srcDevSeq,ref packetGid, ref packetCid, ref packetErrorStatus, ref buff, buff.Length, 1000);

            if(srcDevId != _deviceId)
                return STATUS.ERROR;
            if(packetGid != 0x11)
                return STATUS.ERROR;
            if(packetCid != 0x02)
                return STATUS.ERROR;
            if(packetErrorStatus != 0x00)
                return STATUS.ERROR;
            if(len != 1)
                return STATUS.ERROR;

            timeout = buff[0];

            return STATUS.OK;
        }

        //Destructor
        ~Device()
        {
            // Finalization runs the same cleanup as an explicit deinit. After an explicit call,
            // the link's deinit and the id reset therefore happen a second time.
            deinit();
        }
    }
}
