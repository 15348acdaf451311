using System;
using System.Windows.Forms;
using DeviceStandIn;
using Xunit;

namespace NorveVio.Tests
{
    /// <summary>The network dialogs against one stand-in controller: common parameters and sockets.</summary>
    public class NetworkDialogsTests : IDisposable
    {
        private const int SRC_PORT = 7230;
        private const int COMMAND_PORT = 7221;
        private const uint SERIAL = 2201;

        /// <summary>
        /// Name parts of the sockets dialog's boxes: each socket has textBox{name}SrcPort,
        /// textBox{name}DstPort and textBox{name}DstIpAddress.
        /// </summary>
        private static readonly string[] SOCKETS = { "Broadcast", "Command", "Events" };

        private StandIn _standIn;

        public NetworkDialogsTests()
        {
            _standIn = new StandIn(7220, new Controller("0A0000002201", SERIAL, "127.0.0.2", COMMAND_PORT, 7223, 7220, 0x00));
        }

        public void Dispose()
        {
            _standIn.Dispose();
        }

        // Opens the dialog (its Load reads the controller), runs the work, always closes it.
        private static void with_dialog(Func<Form> make, Action<Form> work)
        {
            Form form = make();
            try
            {
                form.Show();
                work(form);
            }
            finally
            {
                FormTest.click(form, "buttonClose");
                form.Dispose();
            }
        }

        private static void type(Form form, string name, string text)
        {
            FormTest.control<TextBox>(form, name).Text = text;
        }

        [Fact]
        public void Common_parameters_read_on_load_set_and_reject_a_malformed_address() => FormTest.run(() =>
        {
            Func<Form> make = () => new FormDeviceNetworkCommon(SRC_PORT, COMMAND_PORT, "127.0.0.2", SERIAL);

            with_dialog(make, f =>
            {
                Assert.Equal("Готовность", FormTest.text(f, "labelStatus"));
                Assert.Equal("127.0.0.2", FormTest.text(f, "textBoxIpAddress"));
                Assert.Equal("255.0.0.0", FormTest.text(f, "textBoxSubnetMask"));
                Assert.Equal("127.0.0.1", FormTest.text(f, "textBoxGwAddress"));

                // All three fields change, so the second dialog can tell the new values from the
                // loaded ones.
                type(f, "textBoxIpAddress", "127.0.0.5");
                type(f, "textBoxSubnetMask", "255.255.0.0");
                type(f, "textBoxGwAddress", "127.0.0.9");
                FormTest.click(f, "buttonSet");
                Assert.Equal("Готовность", FormTest.text(f, "labelStatus"));
            });

            with_dialog(make, f =>
            {
                // An octet of 300 is over 255, so the address does not parse at all.
                type(f, "textBoxIpAddress", "127.0.0.300");
                FormTest.click(f, "buttonSet");
                Assert.Equal("Ошибка ввода данных!", FormTest.text(f, "labelStatus"));

                // A short form and an IPv6 address parse too, but are not a full IPv4 address.
                type(f, "textBoxIpAddress", "127.0.0.5");
                type(f, "textBoxGwAddress", "127.0.7");
                FormTest.click(f, "buttonSet");
                Assert.Equal("Ошибка ввода данных!", FormTest.text(f, "labelStatus"));
                type(f, "textBoxGwAddress", "127.0.0.9");
                type(f, "textBoxSubnetMask", "ffff::");
                FormTest.click(f, "buttonSet");
                Assert.Equal("Ошибка ввода данных!", FormTest.text(f, "labelStatus"));

                // Get shows the first dialog's values: none of the three refused sets reached the
                // controller.
                FormTest.click(f, "buttonGet");
                Assert.Equal("Готовность", FormTest.text(f, "labelStatus"));
                Assert.Equal("127.0.0.5", FormTest.text(f, "textBoxIpAddress"));
                Assert.Equal("255.255.0.0", FormTest.text(f, "textBoxSubnetMask"));
                Assert.Equal("127.0.0.9", FormTest.text(f, "textBoxGwAddress"));
            });
        });

        [Fact]
        public void Each_socket_sets_its_own_values_and_bad_input_sends_nothing() => FormTest.run(() =>
        {
            Func<Form> make = () => new FormDeviceNetworkSockets(SRC_PORT, COMMAND_PORT, "127.0.0.2", SERIAL);

            // Distinct values per socket: socket i gets ports 8100+i / 8200+i and address 127.0.1.i.
            with_dialog(make, f =>
            {
                Assert.Equal("Готовность", FormTest.text(f, "labelStatus"));
                for (int i = 0; i < SOCKETS.Length; i++)
                {
                    type(f, "textBox" + SOCKETS[i] + "SrcPort", (8100 + i).ToString());
                    type(f, "textBox" + SOCKETS[i] + "DstPort", (8200 + i).ToString());
                    type(f, "textBox" + SOCKETS[i] + "DstIpAddress", "127.0.1." + i);
                }
                FormTest.click(f, "buttonSet");
                Assert.Equal("Готовность", FormTest.text(f, "labelStatus"));
            });

            with_dialog(make, f =>
            {
                // Valid new values first, the bad one last: nothing may reach the controller.
                type(f, "textBoxBroadcastSrcPort", "9000");
                type(f, "textBoxCommandDstIpAddress", "127.0.2.1");
                // 65536 is one past the largest UDP port, 65535.
                type(f, "textBoxEventsDstPort", "65536");
                FormTest.click(f, "buttonSet");
                Assert.Equal("Ошибка ввода данных!", FormTest.text(f, "labelStatus"));

                type(f, "textBoxEventsDstPort", "9001");
                // Letters make the address unparsable.
                type(f, "textBoxEventsDstIpAddress", "127.0.1.x");
                FormTest.click(f, "buttonSet");
                Assert.Equal("Ошибка ввода данных!", FormTest.text(f, "labelStatus"));

                // 127.1 is a short form, like 127.0.7 in the other test.
                type(f, "textBoxEventsDstIpAddress", "127.1");
                FormTest.click(f, "buttonSet");
                Assert.Equal("Ошибка ввода данных!", FormTest.text(f, "labelStatus"));

                FormTest.click(f, "buttonGet");
                Assert.Equal("Готовность", FormTest.text(f, "labelStatus"));
                for (int i = 0; i < SOCKETS.Length; i++)
                {
                    Assert.Equal((8100 + i).ToString(), FormTest.text(f, "textBox" + SOCKETS[i] + "SrcPort"));
                    Assert.Equal((8200 + i).ToString(), FormTest.text(f, "textBox" + SOCKETS[i] + "DstPort"));
                    Assert.Equal("127.0.1." + i, FormTest.text(f, "textBox" + SOCKETS[i] + "DstIpAddress"));
                }
            });
        });
    }
}
