using System;
using System.ComponentModel;

namespace NorveVio
{
    /// <summary>
    /// Listens for the events that a controller sends to its EVENTS socket's destination port, on a
    /// BackgroundWorker as ClientBroadcast does. Only 32-byte records from the given id are passed on.
    /// </summary>
    class ServerEvent
    {
        public delegate void MethodEventStructUpdated(Events.EventStruct eventStruct);
        public event MethodEventStructUpdated OnEventStructUpdated;

        private BackgroundWorker _worker;
        private NetChannel _channel;
        private UInt32 _id;
        //---------------------------------------------------
        public ServerEvent()
        {
            OnEventStructUpdated = (Events.EventStruct eventStruct) => { };
        }
        //---------------------------------------------------
        public void start(int port, UInt32 id)
        {
            stop();

            _id = id;
            _channel = new NetChannel(port, port, "127.0.0.1", false);
            _worker = new BackgroundWorker();
            _worker.DoWork += new DoWorkEventHandler(do_work);
            _worker.ProgressChanged += new ProgressChangedEventHandler(progress_changed);
            _worker.WorkerReportsProgress = true;
            _worker.WorkerSupportsCancellation = true;
            _worker.RunWorkerAsync(_channel);
        }
        //---------------------------------------------------
        public void stop()
        {
            if (_worker != null)
            {
                _worker.CancelAsync();
                _worker = null;
            }

            // Closing the socket frees the port at once, so a new start can bind it again.
            if (_channel != null)
            {
                _channel.deinit();
                _channel = null;
            }
        }
        //---------------------------------------------------
        private void do_work(object sender, DoWorkEventArgs e)
        {
            BackgroundWorker worker = sender as BackgroundWorker;
            NetChannel channel = (NetChannel)e.Argument;

            while (!worker.CancellationPending)
            {
                byte[] data = new byte[1000];
                UInt32 id = 0;
                UInt32 sndSeq = 0;
                int rPort = 0;
                string rIpAddress = "";

                int length = channel.receive(ref id, ref sndSeq, ref data, data.Length, ref rPort, ref rIpAddress, 100);
                if (length == Events.EVENT_STRUCT_LENGTH && id == _id)
                {
                    worker.ReportProgress(0, data);
                }
            }
        }
        //---------------------------------------------------
        private void progress_changed(object sender, ProgressChangedEventArgs e)
        {
            // A report that arrives after stop belongs to the previous controller.
            if (sender != _worker)
            {
                return;
            }

            Events eventProcessor = new Events();
            OnEventStructUpdated(eventProcessor.event_struct_get((byte[])e.UserState));
        }
    }
}
