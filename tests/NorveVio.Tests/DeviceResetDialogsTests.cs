using System;
using System.Windows.Forms;
using DeviceStandIn;
using Xunit;

namespace NorveVio.Tests
{
    /// <summary>Reboot, parameter reset and serial number dialogs against one stand-in controller.</summary>
    public class DeviceResetDialogsTests : IDisposable
    {
        private const int DISCOVERY_PORT = 7200;
        private const int COMMAND_PORT = 7201;
        private const int EVENTS_PORT = 7203;
        private const int SRC_PORT = 7210;
        /// <summary>
        /// The serial the dialogs address; the serial test moves the controller away from it, which
        /// is why the last request made with it fails.
        /// </summary>
        private const uint SERIAL = 2001;
        private const string ADDRESS = "127.0.0.2";

        private Controller _controller;
        private StandIn _standIn;

        public DeviceResetDialogsTests()
        {
            // Kept in a field so the serial test can read the controller's state directly through
            // serial_get, without a network request.
            _controller = new Controller("0A0000000201", SERIAL, ADDRESS, COMMAND_PORT, EVENTS_PORT, DISCOVERY_PORT, 0x00);
            _standIn = new StandIn(DISCOVERY_PORT, _controller);
        }

        public void Dispose()
        {
            _standIn.Dispose();
        }

        [Fact]
        public void Reboot_confirmed_sets_the_result_and_hides_the_dialog() => FormTest.run(() =>
        {
            var f = new FormDeviceReboot(SRC_PORT, COMMAND_PORT, ADDRESS, SERIAL);
            f.Show();
            try
            {
                // After a confirmed reboot the dialog hides itself with DialogResult.OK, so the
                // close click in finally acts on a hidden form.
                FormTest.click(f, "buttonSet");

                Assert.Equal("Готовность", FormTest.text(f, "labelStatus"));
                Assert.True(f._result);
                Assert.Equal(DialogResult.OK, f.DialogResult);
                Assert.False(f.Visible);
            }
            finally
            {
                FormTest.click(f, "buttonClose");
                f.Dispose();
            }
        });

        // Sets all three pass timeouts to seconds (or only reads them when null); gives the remote one.
        private string timeouts(string seconds)
        {
            var f = new FormMenuItemDeviceAccessControlTimeouts(SRC_PORT, COMMAND_PORT, ADDRESS, SERIAL);
            f.Show();
            try
            {
                // With null nothing is typed or sent, so the helper only reports what the dialog
                // loaded from the controller.
                if (seconds != null)
                {
                    FormTest.control<TextBox>(f, "textBoxRemoteControlSubsystem").Text = seconds;
                    FormTest.control<TextBox>(f, "textBoxUserControlSubsystem").Text = seconds;
                    FormTest.control<TextBox>(f, "textBoxWireRemoteControlSubsystem").Text = seconds;
                    FormTest.click(f, "buttonSet");
                }
                Assert.Equal("Готовность", FormTest.text(f, "labelStatus"));
                return FormTest.text(f, "textBoxRemoteControlSubsystem");
            }
            finally
            {
                FormTest.click(f, "buttonClose");
                f.Dispose();
            }
        }

        [Fact]
        public void Parameters_reset_restores_the_default_pass_timeout() => FormTest.run(() =>
        {
            // The first call stores 10 and the second reads it back, so the final read of 5 can
            // only come from the reset.
            timeouts("10");
            Assert.Equal("10", timeouts(null));

            var f = new FormDeviceParametersReset(SRC_PORT, COMMAND_PORT, ADDRESS, SERIAL);
            f.Show();
            try
            {
                FormTest.click(f, "buttonSet");

                Assert.Equal("Готовность", FormTest.text(f, "labelStatus"));
                Assert.True(f.formResult);
                Assert.False(f.Visible);
            }
            finally
            {
                FormTest.click(f, "buttonClose");
                f.Dispose();
            }

            // 50 десятых секунды по умолчанию.
            Assert.Equal("5", timeouts(null));
        });

        [Fact]
        public void Serial_number_set_answers_to_the_new_serial_only_and_rejects_bad_input() => FormTest.run(() =>
        {
            var f = new FormDeviceSerialNumber(SRC_PORT, COMMAND_PORT, ADDRESS, SERIAL);
            f.Show();
            try
            {
                // The first attempt contains a letter, so it must fail as an input error and leave
                // the controller's serial at 2001.
                TextBox input = FormTest.control<TextBox>(f, "textBox1");
                input.Text = "20x2";
                FormTest.click(f, "buttonSet");
                Assert.Equal("Ошибка ввода!", FormTest.text(f, "labelStatus"));
                Assert.False(f._state);
                Assert.Equal(SERIAL, _controller.serial_get());

                input.Text = "5005";
                FormTest.click(f, "buttonSet");
                Assert.Equal("Готовность", FormTest.text(f, "labelStatus"));
                Assert.True(f._state);
            }
            finally
            {
                FormTest.click(f, "buttonCancel");
                f.Dispose();
            }

            // A device built with serial 0 still gets an answer after the change; the four bytes
            // hold 5005 with the most significant byte first: 0x13 * 256 + 0x8D = 4864 + 141 =
            // 5005.
            byte[] serial = new byte[4];
            Device any = new Device(SRC_PORT, COMMAND_PORT, ADDRESS, 0);
            Device.STATUS status = any.command_factory_number_serial_get(ref serial, serial.Length);
            any.deinit();
            Assert.Equal(Device.STATUS.OK, status);
            Assert.Equal(new byte[] { 0x00, 0x00, 0x13, 0x8D }, serial);

            // With the old serial 2001 the same request now gets ERROR, so the controller no
            // longer answers to it.
            Device old = new Device(SRC_PORT, COMMAND_PORT, ADDRESS, SERIAL);
            status = old.command_factory_number_serial_get(ref serial, serial.Length);
            old.deinit();
            Assert.Equal(Device.STATUS.ERROR, status);
        });
    }
}
