/*
 * Discovers devices on the local network by broadcasting a probe over a NetChannel and decoding
 * 20-byte replies into DeviceInfo records. Call destination_port_set before start, because start
 * passes the stored port to the worker as its argument. do_work runs on the BackgroundWorker
 * thread and only sends, receives and decodes. It hands each record to progress_changed through
 * ReportProgress. progress_changed owns _devicesList: it adds records not seen before and raises
 * OnDeviceListUpdated for each one. The list is cleared at every start, so it holds only replies
 * from the current run.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.ComponentModel;

namespace NorveVio
{
    /// <summary>
    /// Discovery broadcasts a fixed ASCII probe from local port 1000 to 255.255.255.255, or to the
    /// address in NORVEVIO_BROADCAST_ADDRESS when that is set. It then
    /// collects fixed-size replies on a BackgroundWorker until stopped.
    /// </summary>
    class ClientBroadcast
    {

        /// <summary>
        /// One decoded reply. Address fields are uppercase hex strings with no separators, not
        /// dotted notation.
        /// </summary>
        public struct DeviceInfo
        {
            public string macAddress;
            public string ipAddress;
            public string subnetMask;
            public string gwAddress;
            public int commandPort;
        }

        public delegate void MethodDeviceListUpdated(DeviceInfo deviceInfo);
        public event MethodDeviceListUpdated OnDeviceListUpdated;

        public List<DeviceInfo> _devicesList;
        private BackgroundWorker worker;
        private int _dstPort;
        //---------------------------------------------------
        public ClientBroadcast()
        {
            worker = new BackgroundWorker();
            worker.ProgressChanged += new ProgressChangedEventHandler(progress_changed);
            worker.DoWork += new DoWorkEventHandler(do_work);
            worker.RunWorkerCompleted += new RunWorkerCompletedEventHandler(work_completed);
            worker.WorkerReportsProgress = true;
            worker.WorkerSupportsCancellation = true;

            // An empty handler lets progress_changed raise the event without a null check when
            // nothing has subscribed.
            OnDeviceListUpdated = (DeviceInfo deviceInfo) => { };//добавление пустого делегата

            _devicesList = new List<DeviceInfo>();
            _devicesList.Clear();
        }

        public void destination_port_set(int port)
        {
            _dstPort = port;
        }

        //---------------------------------------------------
        public void start()
        {
            // A start while a run is active is ignored, so the list is not cleared under a running
            // worker.
            if (!worker.IsBusy)
            {
                _devicesList.Clear();
                worker.RunWorkerAsync(_dstPort);
            }
        }
        //---------------------------------------------------
        public void stop()
        {
            // Cancellation is always supported here. The loop sees the request only between
            // receives, about one 100 ms receive timeout later.
            if (worker.WorkerSupportsCancellation)
            {
                worker.CancelAsync();
            }
        }
        //---------------------------------------------------
        public bool device_info_get(string macAddress, ref DeviceInfo deviceInfo)
        {
            // Linear search that returns the first record whose MAC string matches exactly.
            // deviceInfo is left unchanged when nothing matches.
            foreach (DeviceInfo el in _devicesList)
            {
                if (el.macAddress == macAddress)
                {
                    deviceInfo = el;
                    return true;
                }
            }

            return false;
        }
        //---------------------------------------------------
        private void do_work(object sender, DoWorkEventArgs e)
        {
            BackgroundWorker worker = sender as BackgroundWorker;
            NetChannel channel = new NetChannel(1000, (int)e.Argument, Environment.GetEnvironmentVariable("NORVEVIO_BROADCAST_ADDRESS") ?? "255.255.255.255", true);

            DeviceInfo deviceInfo = new DeviceInfo();
            
            // The probe's exact bytes are what is sent on each run.
            byte[] dataBuffer = System.Text.Encoding.ASCII.GetBytes("DeviceDiscoveryRaldezo[SYBEZO-290]");

            // If the probe cannot be sent, the channel is released and the run ends without
            // setting Cancel.
            if (channel.send(dataBuffer, dataBuffer.Length) != NetChannel.STATUS.OK)
            {
                channel.deinit();
                return;
            }

            while (true)
            {
                // Cancellation is checked once per iteration, so a stop is noticed after the
                // current receive returns or times out.
                if (worker.CancellationPending == true)
                {
                    e.Cancel = true;
                    break;
                }

                // A fresh buffer on each pass keeps bytes from an earlier reply out of the current
                // one.
                byte[] recvBytes = new byte[100];
                int rPort = 0;
                string rIpAddress = "";

                // Only replies of exactly 20 bytes are decoded: MAC 6, IP 4, mask 4, gateway 4,
                // port 2. Any other length, including a timeout, is skipped and the loop
                // continues.
                if (channel.receive(ref recvBytes, recvBytes.Length, ref rPort, ref rIpAddress, 100) == (6 + 4 + 4 + 4 + 2)) //если получен пакет нужной длины
                {
                    // For example, IP bytes C0 A8 01 0A give "C0-A8-01-0A" and then "C0A8010A"
                    // once the dashes are removed.
                    deviceInfo.macAddress = (BitConverter.ToString(recvBytes, 0, 6)).Replace("-", string.Empty);
                    deviceInfo.ipAddress = (BitConverter.ToString(recvBytes, 6, 4)).Replace("-", string.Empty);
                    deviceInfo.subnetMask = (BitConverter.ToString(recvBytes, 10, 4)).Replace("-", string.Empty);
                    deviceInfo.gwAddress = (BitConverter.ToString(recvBytes, 14, 4)).Replace("-", string.Empty);

                    // The port is read big-endian from bytes 18 and 19. For example, 0x1F and 0x90
                    // give 0x1F90 = 8080.
                    deviceInfo.commandPort = 0;
                    deviceInfo.commandPort |= recvBytes[18];
                    deviceInfo.commandPort <<= 8;
                    deviceInfo.commandPort |= recvBytes[19];

                    // DeviceInfo is a struct, so boxing it into UserState copies it. Reusing
                    // deviceInfo on the next pass does not alter a report already queued.
                    worker.ReportProgress(0, deviceInfo);
                }
            }

            channel.deinit();
        }
        //------------------------------------------------
        void progress_changed(object sender, ProgressChangedEventArgs e)
        {
            DeviceInfo deviceInfo = (DeviceInfo)e.UserState;

            // Contains compares structs field by field. A repeat reply is dropped, but a device
            // whose IP, mask, gateway or port changed is added as a new entry.
            if (!_devicesList.Contains(deviceInfo))
            { 
                _devicesList.Add(deviceInfo);
                OnDeviceListUpdated(deviceInfo);
            }
        }
        //------------------------------------------------
        void work_completed(object sender, RunWorkerCompletedEventArgs e)
        {
            if (e.Cancelled == true)
            {
                return;
            }
        }
        //------------------------------------------------
        ~ClientBroadcast()
        {
            // Requests cancellation when the object is finalized, so a running worker does not
            // keep polling.
            stop();
        }
    }
}
