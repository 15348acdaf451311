/*
 * Holds the controller picked from the broadcast list and reads its details over the command
 * socket. update takes a DeviceInfo from the broadcast, converts its hex addresses, and reads
 * serial number, model, firmware and battery through a short-lived Device. It then releases that
 * Device and starts the event listener on the events port the controller reports. reset stops the
 * listener and puts every field back to the not-available text. Listener records are passed on
 * through OnServerEventEventStructUpdated, while OnDeviceUpdate and OnDeviceReset carry no data,
 * since the values are read through the getters.
 */
using System;

namespace NorveVio
{
    /// <summary>
    /// The controller picked in the list: its short information, the ports and id that every device
    /// dialog is opened with, and the listener for the events it sends.
    /// </summary>
    class DeviceCurrent
    {
        public delegate void MethodDeviceUpdate();
        public event MethodDeviceUpdate OnDeviceUpdate;
        public event MethodDeviceUpdate OnDeviceReset;

        public delegate void MethodServerEventEventStructUpdated(Events.EventStruct eventStruct);
        public event MethodServerEventEventStructUpdated OnServerEventEventStructUpdated;

        // Local port of the command sockets; no port of a controller on this machine takes it.
        private const int COMMAND_SRC_PORT = 7100;
        /// <summary>
        /// Text each string field holds until its command succeeds; info_clear restores it on every
        /// update and reset.
        /// </summary>
        private const string NOT_AVAILABLE = "Н/Д";

        private string _ipAddress;
        private string _subnetMask;
        private string _gwAddress;
        private string _modelNumber;
        private string _fwVersion;
        private string _serialNumber;
        private string _batteryStatus;
        /// <summary>
        /// Taken from the serial number read and handed to the event listener; it stays 0 when that
        /// read fails.
        /// </summary>
        private UInt32 _id;
        private int _commandDstPort;

        /// <summary>
        /// One listener lives as long as this object; update and reset stop it, and update starts
        /// it again only when the events port is read.
        /// </summary>
        private ServerEvent _serverEvent;
        //---------------------------------------------------
        public DeviceCurrent()
        {
            // Empty handlers let the events be raised with no null check, even when nothing has
            // subscribed.
            OnDeviceUpdate = () => { };
            OnDeviceReset = () => { };
            OnServerEventEventStructUpdated = (Events.EventStruct eventStruct) => { };

            _serverEvent = new ServerEvent();
            // Relays each listener record to this object's own event, so subscribers need not
            // follow the listener across updates.
            _serverEvent.OnEventStructUpdated += (Events.EventStruct eventStruct) => { OnServerEventEventStructUpdated(eventStruct); };

            info_clear();
        }
        //---------------------------------------------------
        public void update(ClientBroadcast.DeviceInfo deviceInfo)
        {
            // Stopping and clearing first means a failed command leaves its field at the
            // not-available text rather than the previous controller's value.
            _serverEvent.stop();
            info_clear();

            // address_get throws on a bad hex string; update then ends before OnDeviceUpdate, with
            // the fields cleared and the listener stopped.
            _ipAddress = address_get(deviceInfo.ipAddress);
            _subnetMask = address_get(deviceInfo.subnetMask);
            _gwAddress = address_get(deviceInfo.gwAddress);
            _commandDstPort = deviceInfo.commandPort;

            // The id is not known yet: a controller answers id 0 as well as its serial number.
            Device device = new Device(COMMAND_SRC_PORT, _commandDstPort, _ipAddress, 0);
            // One 4-byte buffer serves the serial, model and firmware reads; each result is taken
            // only when its status is OK.
            byte[] data = new byte[4];
            byte battery = 0;
            UInt16 eventsPort = 0;

            if (device.command_factory_number_serial_get(ref data, data.Length) == Device.STATUS.OK)
            {
                // Bytes {0x00, 0x00, 0x30, 0x39} give id 12345, which becomes both the serial
                // number text and the listener's id.
                _id = uint32_get(data);
                _serialNumber = _id.ToString();
            }
            if (device.command_common_model_number_get(ref data, data.Length) == Device.STATUS.OK)
            {
                _modelNumber = uint32_get(data).ToString();
            }
            if (device.command_common_fw_version_get(ref data, data.Length) == Device.STATUS.OK)
            {
                _fwVersion = data[0] + "." + data[1] + "." + data[2] + "." + data[3];
            }
            if (device.command_battery_state_get(ref battery) == Device.STATUS.OK)
            {
                _batteryStatus = battery.ToString();
            }
            // Read while the Device is still open; its status is kept so that the listener can be
            // started after deinit.
            Device.STATUS eventsPortStatus = device.command_network_sockets_socket_destination_port_get((byte)Device.SOCKET_NAMES.EVENTS, ref eventsPort);

            // Each dialog binds the same source port, so this Device lets it go first.
            device.deinit();

            if (eventsPortStatus == Device.STATUS.OK)
            {
                _serverEvent.start(eventsPort, _id);
            }

            // Raised even when every command failed; only the addresses and command port then
            // differ from the not-available text.
            OnDeviceUpdate();
        }
        //---------------------------------------------------
        public void reset()
        {
            _serverEvent.stop();
            info_clear();
            OnDeviceReset();
        }
        //---------------------------------------------------
        public string ip_address_get() { return _ipAddress; }
        public string subnet_mask_get() { return _subnetMask; }
        public string gw_address_get() { return _gwAddress; }
        public string model_number_get() { return _modelNumber; }
        public string fw_version_get() { return _fwVersion; }
        public string serial_number_get() { return _serialNumber; }
        public string battery_status_get() { return _batteryStatus; }
        public UInt32 id_get() { return _id; }
        public int command_src_port_get() { return COMMAND_SRC_PORT; }
        public int command_dst_port_get() { return _commandDstPort; }
        //---------------------------------------------------
        private void info_clear()
        {
            _ipAddress = NOT_AVAILABLE;
            _subnetMask = NOT_AVAILABLE;
            _gwAddress = NOT_AVAILABLE;
            _modelNumber = NOT_AVAILABLE;
            _fwVersion = NOT_AVAILABLE;
            _serialNumber = NOT_AVAILABLE;
            _batteryStatus = NOT_AVAILABLE;
            _id = 0;
            _commandDstPort = 0;
        }
        //---------------------------------------------------
        // ClientBroadcast gives an address as 8 hex digits, "7F000001" for 127.0.0.1.
        private string address_get(string hex)
        {
            UInt32 address = Convert.ToUInt32(hex, 16);
            return (address >> 24) + "." + ((address >> 16) & 0xFF) + "." + ((address >> 8) & 0xFF) + "." + (address & 0xFF);
        }
        //---------------------------------------------------
        private UInt32 uint32_get(byte[] data)
        {
            // Most significant byte first, so {0x00, 0x01, 0x02, 0x03} gives 66051.
            return ((UInt32)data[0] << 24) | ((UInt32)data[1] << 16) | ((UInt32)data[2] << 8) | data[3];
        }
    }
}
