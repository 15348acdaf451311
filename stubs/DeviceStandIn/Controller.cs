// Stand-in for one access controller (a device), for running and testing NorveVio without the
// hardware: it is not the controller rebuilt. It keeps its state in memory and builds every reply
// from that state and the request.
using System;
using System.Collections.Generic;
using System.Diagnostics;

namespace DeviceStandIn
{
    public class Controller
    {
        public const byte STATUS_OK = 0x00;
        public const byte STATUS_ERROR = 0x01;
        public const byte STATUS_UNSUPPORTED = 0x02;
        public const byte JOURNAL_EMPTY = 0x02;

        public const byte EVENT_BAR_RELEASE = 0x01;
        public const byte EVENT_REMOTE_PASS_STATE = 0x02;

        private const int SOCKET_BROADCAST = 0;
        private const int SOCKET_COMMAND = 1;
        private const int SOCKET_EVENTS = 2;

        // Where it listens; stored network settings never move it.
        public readonly byte[] macAddress;
        public readonly string ipAddress;
        public readonly int commandPort;
        private readonly int _eventsPort;
        private readonly int _discoveryPort;

        private readonly object _lock = new object();
        private UInt32 _serial;
        private byte[] _ip, _mask, _gateway;
        private int[] _srcPorts, _dstPorts;
        private byte[][] _dstIps;
        private byte _wiegandFormat, _stxOutputType;
        private byte _remotePassTimeout, _userPassTimeout, _wiredRemotePassTimeout, _auxBreakSignalTimeout;
        private Dictionary<byte, byte> _passStates = new Dictionary<byte, byte>();
        private HashSet<UInt32> _userIds = new HashSet<UInt32>();
        private List<byte[]> _journal = new List<byte[]>();
        private UInt32 _eventNumber;
        private byte _errorsStatus;
        private UInt32 _clockSetValue;
        private Stopwatch _clockSince = Stopwatch.StartNew();
        private static readonly byte[] _modelNumber = { 0x00, 0x00, 0x01, 0x22 };
        private static readonly byte[] _fwVersion = { 1, 2, 0, 7 };
        private const byte BATTERY_STATE = 3;

        public Controller(string mac, UInt32 serial, string ipAddress, int commandPort, int eventsPort, int discoveryPort, byte errorsStatus)
        {
            macAddress = new byte[6];
            for (int i = 0; i < 6; i++)
            {
                macAddress[i] = Convert.ToByte(mac.Substring(i * 2, 2), 16);
            }
            _serial = serial;
            this.ipAddress = ipAddress;
            this.commandPort = commandPort;
            _eventsPort = eventsPort;
            _discoveryPort = discoveryPort;
            _errorsStatus = errorsStatus;
            settings_default_set();
        }

        public UInt32 serial_get()
        {
            lock (_lock) { return _serial; }
        }

        // The 20-byte answer to the discovery probe: MAC, IP, mask, gateway, command port.
        public byte[] discovery_reply_get()
        {
            lock (_lock)
            {
                List<byte> reply = new List<byte>(macAddress);
                reply.AddRange(System.Net.IPAddress.Parse(ipAddress).GetAddressBytes());
                reply.AddRange(_mask);
                reply.AddRange(_gateway);
                reply.Add((byte)(commandPort >> 8));
                reply.Add((byte)commandPort);
                return reply.ToArray();
            }
        }

        // Where an event goes: the EVENTS socket's destination; null unless it is on loopback.
        public System.Net.IPEndPoint events_destination_get()
        {
            lock (_lock)
            {
                if (_dstIps[SOCKET_EVENTS][0] != 127)
                {
                    return null;
                }
                return new System.Net.IPEndPoint(new System.Net.IPAddress(_dstIps[SOCKET_EVENTS]), _dstPorts[SOCKET_EVENTS]);
            }
        }

        /// <summary>
        /// Handles one command (group, command, payload). Gives the reply's status and payload, the
        /// id the reply carries, and the event record the command logged (or null).
        /// </summary>
        public byte command_handle(byte group, byte command, byte[] payload, ref UInt32 replyId, out byte[] reply, out byte[] eventRecord)
        {
            lock (_lock)
            {
                reply = new byte[0];
                eventRecord = null;
                int need = payload_length_get(group, command);
                if (need < 0)
                {
                    return STATUS_UNSUPPORTED;
                }
                if (payload.Length < need)
                {
                    return STATUS_ERROR;
                }

                switch ((group << 8) | command)
                {
                    case 0x0101: reply = (byte[])_fwVersion.Clone(); break;
                    case 0x0102: break;
                    case 0x0103: reply = (byte[])_modelNumber.Clone(); break;
                    case 0x0301: _serial = uint32_get(payload, 0); replyId = _serial; break;
                    case 0x0302: reply = uint32_bytes(_serial); break;
                    case 0x0303: settings_default_set(); break;
                    case 0x0401: _ip = copy(payload, 0, 4); break;
                    case 0x0402: _mask = copy(payload, 0, 4); break;
                    case 0x0403: _gateway = copy(payload, 0, 4); break;
                    case 0x0404: reply = (byte[])_ip.Clone(); break;
                    case 0x0405: reply = (byte[])_mask.Clone(); break;
                    case 0x0406: reply = (byte[])_gateway.Clone(); break;
                    case 0x0501:
                    case 0x0502:
                    case 0x0503:
                    case 0x0504:
                    case 0x0505:
                    case 0x0506:
                        if (payload[0] > SOCKET_EVENTS)
                        {
                            return STATUS_ERROR;
                        }
                        reply = socket_command(command, payload);
                        break;
                    case 0x0601:
                        if (_journal.Count == 0)
                        {
                            reply = new byte[] { JOURNAL_EMPTY };
                            return STATUS_ERROR;
                        }
                        reply = (byte[])_journal[0].Clone();
                        break;
                    case 0x0602: if (_journal.Count > 0) _journal.RemoveAt(0); break;
                    case 0x0603: _journal.Clear(); break;
                    case 0x0701: _clockSetValue = uint32_get(payload, 0); _clockSince = Stopwatch.StartNew(); break;
                    case 0x0702: reply = uint32_bytes(clock_get()); break;
                    case 0x0801: reply = new byte[] { BATTERY_STATE }; break;
                    case 0x0901: _wiegandFormat = payload[0]; break;
                    case 0x0902: reply = new byte[] { _wiegandFormat }; break;
                    case 0x0A01: _userIds.Add(uint32_get(payload, 0)); break;
                    case 0x0A02:
                        if (!_userIds.Contains(uint32_get(payload, 0)))
                        {
                            return STATUS_ERROR;
                        }
                        break;
                    case 0x0A03:
                        if (!_userIds.Remove(uint32_get(payload, 0)))
                        {
                            return STATUS_ERROR;
                        }
                        break;
                    case 0x0A04: _userIds.Clear(); break;
                    case 0x0B01: reply = new byte[] { _errorsStatus }; break;
                    case 0x0B02: _errorsStatus = 0; break;
                    case 0x0C01:
                        _passStates[payload[0]] = payload[1];
                        eventRecord = event_log(EVENT_REMOTE_PASS_STATE, payload[0]);
                        break;
                    case 0x0C02:
                        byte passState = 0;
                        _passStates.TryGetValue(payload[0], out passState);
                        reply = new byte[] { passState };
                        break;
                    case 0x0C03: _remotePassTimeout = payload[0]; break;
                    case 0x0C04: reply = new byte[] { _remotePassTimeout }; break;
                    case 0x0D01: _userPassTimeout = payload[0]; break;
                    case 0x0D02: reply = new byte[] { _userPassTimeout }; break;
                    case 0x0E01: _auxBreakSignalTimeout = payload[0]; break;
                    case 0x0E02: reply = new byte[] { _auxBreakSignalTimeout }; break;
                    case 0x0F01: _stxOutputType = payload[0]; break;
                    case 0x0F02: reply = new byte[] { _stxOutputType }; break;
                    case 0x1001: eventRecord = event_log(EVENT_BAR_RELEASE, 0); break;
                    case 0x1101: _wiredRemotePassTimeout = payload[0]; break;
                    case 0x1102: reply = new byte[] { _wiredRemotePassTimeout }; break;
                }
                return STATUS_OK;
            }
        }

        // Payload bytes each command takes; -1 for a pair the controller does not know.
        private static int payload_length_get(byte group, byte command)
        {
            switch ((group << 8) | command)
            {
                case 0x0301: case 0x0401: case 0x0402: case 0x0403: case 0x0701:
                case 0x0A01: case 0x0A02: case 0x0A03:
                    return 4;
                case 0x0501: case 0x0502:
                    return 3;
                case 0x0503:
                    return 5;
                case 0x0504: case 0x0505: case 0x0506: case 0x0901: case 0x0C02: case 0x0C03:
                case 0x0D01: case 0x0E01: case 0x0F01: case 0x1101:
                    return 1;
                case 0x0C01:
                    return 2;
                case 0x0101: case 0x0102: case 0x0103: case 0x0302: case 0x0303: case 0x0404:
                case 0x0405: case 0x0406: case 0x0601: case 0x0602: case 0x0603: case 0x0702:
                case 0x0801: case 0x0902: case 0x0A04: case 0x0B01: case 0x0B02: case 0x0C04:
                case 0x0D02: case 0x0E02: case 0x0F02: case 0x1001: case 0x1102:
                    return 0;
            }
            return -1;
        }

        private byte[] socket_command(byte command, byte[] payload)
        {
            int socket = payload[0];
            switch (command)
            {
                case 0x01: _srcPorts[socket] = (payload[1] << 8) | payload[2]; break;
                case 0x02: _dstPorts[socket] = (payload[1] << 8) | payload[2]; break;
                case 0x03: _dstIps[socket] = copy(payload, 1, 4); break;
                case 0x04: return new byte[] { (byte)(_srcPorts[socket] >> 8), (byte)_srcPorts[socket] };
                case 0x05: return new byte[] { (byte)(_dstPorts[socket] >> 8), (byte)_dstPorts[socket] };
                case 0x06: return (byte[])_dstIps[socket].Clone();
            }
            return new byte[0];
        }

        // Factory settings; the serial number, the user ids and the journal stay.
        private void settings_default_set()
        {
            _ip = System.Net.IPAddress.Parse(ipAddress).GetAddressBytes();
            _mask = new byte[] { 255, 0, 0, 0 };
            _gateway = new byte[] { 127, 0, 0, 1 };
            _srcPorts = new int[] { _discoveryPort, commandPort, commandPort };
            _dstPorts = new int[] { 1000, 0, _eventsPort };
            _dstIps = new byte[][] { new byte[] { 127, 0, 0, 1 }, new byte[] { 127, 0, 0, 1 }, new byte[] { 127, 0, 0, 1 } };
            _wiegandFormat = 26;
            _stxOutputType = 0;
            _remotePassTimeout = 50;
            _userPassTimeout = 50;
            _wiredRemotePassTimeout = 50;
            _auxBreakSignalTimeout = 50;
            _passStates.Clear();
        }

        // Seconds since 1970-01-01 00:00:00; it runs on from the value last set (0 until then).
        private UInt32 clock_get()
        {
            return _clockSetValue + (UInt32)_clockSince.Elapsed.TotalSeconds;
        }

        // The 32-byte record: number, time, code, direction, user id, the rest zero.
        private byte[] event_log(byte code, byte direction)
        {
            byte[] record = new byte[32];
            _eventNumber++;
            Array.Copy(uint32_bytes(_eventNumber), 0, record, 0, 4);
            Array.Copy(uint32_bytes(clock_get()), 0, record, 4, 4);
            record[8] = code;
            record[9] = direction;
            _journal.Add(record);
            return record;
        }

        private static byte[] copy(byte[] data, int offset, int length)
        {
            byte[] result = new byte[length];
            Array.Copy(data, offset, result, 0, length);
            return result;
        }

        public static UInt32 uint32_get(byte[] data, int offset)
        {
            return ((UInt32)data[offset] << 24) | ((UInt32)data[offset + 1] << 16) | ((UInt32)data[offset + 2] << 8) | data[offset + 3];
        }

        public static byte[] uint32_bytes(UInt32 value)
        {
            return new byte[] { (byte)(value >> 24), (byte)(value >> 16), (byte)(value >> 8), (byte)value };
        }
    }
}
