// Stand-in for the access controllers (devices), for running NorveVio without the hardware: it is
// not the controller rebuilt. Usage: DeviceStandIn.exe [discovery port, 7000 when not given].
using System;
using System.Threading;

namespace DeviceStandIn
{
    class Program
    {
        static void Main(string[] args)
        {
            int discoveryPort = args.Length > 0 ? Convert.ToInt32(args[0]) : 7000;

            // Two controllers; both send their events to 127.0.0.1:7003 until the sockets dialog
            // changes that. The first starts with errors.
            new StandIn(discoveryPort,
                new Controller("0A0000000001", 1001, "127.0.0.2", 7001, 7003, discoveryPort, 0x05),
                new Controller("0A0000000002", 1002, "127.0.0.3", 7002, 7003, discoveryPort, 0x00));

            Console.WriteLine("Stand-in controllers answer discovery on 127.0.0.1:" + discoveryPort);
            Thread.Sleep(Timeout.Infinite);
        }
    }
}
