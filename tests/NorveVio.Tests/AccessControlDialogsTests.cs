using System;
using System.Windows.Forms;
using DeviceStandIn;
using Xunit;

namespace NorveVio.Tests
{
    /// <summary>Access control dialogs against a stand-in controller: timeouts, bar release, user ids.</summary>
    public class AccessControlDialogsTests : IDisposable
    {
        private const int DISCOVERY_PORT = 7320;
        private const int COMMAND_PORT = 7321;
        private const int EVENTS_PORT = 7323;
        private const int SRC_PORT = 7330;
        private const uint SERIAL = 7321;

        private readonly StandIn _standIn;

        public AccessControlDialogsTests()
        {
            _standIn = new StandIn(DISCOVERY_PORT,
                new Controller("0A0000007321", SERIAL, "127.0.0.2", COMMAND_PORT, EVENTS_PORT, DISCOVERY_PORT, 0x00));
        }

        public void Dispose()
        {
            _standIn.Dispose();
        }

        // Shows the dialog, runs the work on it and always closes it ("Закрыть" frees the source port).
        private static void with_dialog(Form form, Action<Form> work)
        {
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

        private static FormMenuItemDeviceAccessControlTimeouts timeouts_dialog()
        {
            return new FormMenuItemDeviceAccessControlTimeouts(SRC_PORT, COMMAND_PORT, "127.0.0.2", SERIAL);
        }

        private static string[] timeouts_get(Form f)
        {
            return new[] { FormTest.text(f, "textBoxRemoteControlSubsystem"), FormTest.text(f, "textBoxUserControlSubsystem"),
                FormTest.text(f, "textBoxWireRemoteControlSubsystem") };
        }

        private static void timeouts_enter(Form f, string remote, string user, string wired)
        {
            FormTest.control<TextBox>(f, "textBoxRemoteControlSubsystem").Text = remote;
            FormTest.control<TextBox>(f, "textBoxUserControlSubsystem").Text = user;
            FormTest.control<TextBox>(f, "textBoxWireRemoteControlSubsystem").Text = wired;
            FormTest.click(f, "buttonSet");
        }

        [Fact]
        public void Timeouts_set_in_seconds_are_read_back_by_a_fresh_dialog() => FormTest.run(() =>
        {
            with_dialog(timeouts_dialog(), f =>
            {
                Assert.Equal(new[] { "5", "5", "5" }, timeouts_get(f));
                // In tenths, 3, 12 and 25 s go out as 30, 120 and 250, each within a byte.
                timeouts_enter(f, "3", "12", "25");
                Assert.Equal("Готовность", FormTest.text(f, "labelStatus"));
            });

            with_dialog(timeouts_dialog(), f => Assert.Equal(new[] { "3", "12", "25" }, timeouts_get(f)));
        });

        [Fact]
        public void Bar_release_is_ready_and_the_controller_sends_the_event() => FormTest.run(() =>
        {
            NetChannel events = new NetChannel(EVENTS_PORT, EVENTS_PORT, "127.0.0.1", false);
            try
            {
                with_dialog(new FormMenuItemDeviceBarControl(SRC_PORT, COMMAND_PORT, "127.0.0.2", SERIAL), f =>
                {
                    FormTest.click(f, "buttonSet");
                    Assert.Equal("Готовность", FormTest.text(f, "labelStatus"));
                });

                uint id = 0, sndSeq = 0;
                int port = 0;
                string address = "";
                byte[] data = new byte[1000];
                Assert.Equal(32, events.receive(ref id, ref sndSeq, ref data, data.Length, ref port, ref address, 1000));
                Assert.Equal(SERIAL, id);
                Assert.Equal(1, data[8]);
            }
            finally
            {
                events.deinit();
            }
        });

        [Fact]
        public void User_ids_are_written_found_deleted_one_by_one_and_all_at_once() => FormTest.run(() =>
        {
            with_dialog(new FormMenuItemDeviceDatabaseIdUser(SRC_PORT, COMMAND_PORT, "127.0.0.2", SERIAL), f =>
            {
                TextBox id = FormTest.control<TextBox>(f, "textBoxId");
                Func<string, string, string> press = (text, button) =>
                {
                    id.Text = text;
                    FormTest.click(f, button);
                    return FormTest.text(f, "labelStatus");
                };

                Assert.Equal("Готовность", press("305419896", "buttonWrite"));
                Assert.Equal("Готовность", press("17", "buttonWrite"));
                Assert.Equal("Номер найден", press("305419896", "buttonFind"));
                Assert.Equal("Готовность", press("305419896", "buttonDelete"));
                Assert.Equal("Номер не найден", press("305419896", "buttonFind"));
                Assert.Equal("Номер найден", press("17", "buttonFind"));
                Assert.Equal("Готовность", press("17", "buttonDeleteAll"));
                Assert.Equal("Номер не найден", press("17", "buttonFind"));
            });
        });

        [Fact]
        public void Input_errors_show_the_status_and_send_nothing() => FormTest.run(() =>
        {
            // 26 s does not fit a byte in tenths; it is the last field, so nothing may go out before the check.
            with_dialog(timeouts_dialog(), f =>
            {
                // 26 s would be 260 tenths, over a byte's 255. The valid 9 s before it (90 tenths)
                // must not be written either, and the read-back of 5, 5, 5 shows that.
                timeouts_enter(f, "9", "9", "26");
                Assert.Equal("Ошибка ввода данных!", FormTest.text(f, "labelStatus"));
                FormTest.click(f, "buttonGet");
                Assert.Equal(new[] { "5", "5", "5" }, timeouts_get(f));
            });

            with_dialog(new FormMenuItemDeviceDatabaseIdUser(SRC_PORT, COMMAND_PORT, "127.0.0.2", SERIAL), f =>
            {
                // "12a" is not a number, so each button has to stop at the input check. This
                // dialog's message has no exclamation mark, unlike the timeouts dialog's.
                FormTest.control<TextBox>(f, "textBoxId").Text = "12a";
                foreach (string button in new[] { "buttonWrite", "buttonFind", "buttonDelete" })
                {
                    FormTest.click(f, button);
                    Assert.Equal("Ошибка ввода данных", FormTest.text(f, "labelStatus"));
                }
            });
        });
    }
}
