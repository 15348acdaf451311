using System;
using System.Windows.Forms;
using DeviceStandIn;
using Xunit;

namespace NorveVio.Tests
{
    /// <summary>Виртуальный ПДУ и таймаут сигнала дополнительной зоны против контроллера-заменителя.</summary>
    public class VRemoteAndAuxZoneDialogsTests : IDisposable
    {
        private const int DISCOVERY_PORT = 7300;
        private const int COMMAND_PORT = 7301;
        private const int EVENTS_PORT = 7303;
        private const int SRC_PORT = 7310;
        private const uint SERIAL = 1301;

        private StandIn _standIn;

        public VRemoteAndAuxZoneDialogsTests()
        {
            _standIn = new StandIn(DISCOVERY_PORT,
                new Controller("0A0000001301", SERIAL, "127.0.0.2", COMMAND_PORT, EVENTS_PORT, DISCOVERY_PORT, 0x00));
        }

        public void Dispose()
        {
            _standIn.Dispose();
        }

        // Показывает окно, выполняет работу и всегда закрывает его кнопкой "Закрыть" (освобождает порт).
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

        [Fact]
        public void Remote_pass_state_set_for_one_direction_reads_back_and_sends_an_event() => FormTest.run(() =>
        {
            // Bound before the dialog opens, since a UDP datagram reaching an unbound port is
            // lost; the event caused by Set is read only after the dialog has closed.
            NetChannel events = new NetChannel(EVENTS_PORT, EVENTS_PORT, "127.0.0.1", false);
            try
            {
                with_dialog(new FormMenuItemDeviceAccessControlVRemote(SRC_PORT, COMMAND_PORT, "127.0.0.2", SERIAL), f =>
                {
                    // Both directions start at 0 in a fresh StandIn; only direction 1 is changed,
                    // so the read-back below also shows direction 0 left untouched.
                    Assert.Equal("0", FormTest.text(f, "textBoxDirection0"));
                    Assert.Equal("0", FormTest.text(f, "textBoxDirection1"));
                    FormTest.control<TextBox>(f, "textBoxDirection1").Text = "3";
                    FormTest.click(f, "buttonSet");
                    Assert.Equal("Готовность", FormTest.text(f, "labelStatus"));
                });

                UInt32 id = 0, sndSeq = 0;
                byte[] data = new byte[1000];
                int port = 0;
                string address = "";
                // The Set must have produced one 32-byte record carrying the controller's serial
                // as its id.
                Assert.Equal(32, events.receive(ref id, ref sndSeq, ref data, data.Length, ref port, ref address, 1000));
                Assert.Equal(SERIAL, id);
            }
            finally
            {
                events.deinit();
            }

            // A second dialog loads the values from the controller again, so 3 here shows the Set
            // reached the StandIn and not just the text box.
            with_dialog(new FormMenuItemDeviceAccessControlVRemote(SRC_PORT, COMMAND_PORT, "127.0.0.2", SERIAL), f =>
            {
                Assert.Equal("0", FormTest.text(f, "textBoxDirection0"));
                Assert.Equal("3", FormTest.text(f, "textBoxDirection1"));
            });
        });

        [Fact]
        public void Aux_break_signal_timeout_set_in_seconds_reads_back() => FormTest.run(() =>
        {
            with_dialog(new FormMenuItemDeviceAuxZoneTimeouts(SRC_PORT, COMMAND_PORT, "127.0.0.2", SERIAL), f =>
            {
                // 5 is the StandIn's starting value; the box shows seconds.
                Assert.Equal("5", FormTest.text(f, "textBoxAuxBreakSignalTimeout"));
                FormTest.control<TextBox>(f, "textBoxAuxBreakSignalTimeout").Text = "12";
                FormTest.click(f, "buttonSet");
                Assert.Equal("Готовность", FormTest.text(f, "labelStatus"));
            });

            with_dialog(new FormMenuItemDeviceAuxZoneTimeouts(SRC_PORT, COMMAND_PORT, "127.0.0.2", SERIAL), f =>
            {
                Assert.Equal("12", FormTest.text(f, "textBoxAuxBreakSignalTimeout"));
            });
        });

        [Fact]
        public void Bad_input_shows_the_input_error_and_sets_nothing() => FormTest.run(() =>
        {
            // Направление 0 верное, направление 1 нет: не уходит ни одно из двух.
            with_dialog(new FormMenuItemDeviceAccessControlVRemote(SRC_PORT, COMMAND_PORT, "127.0.0.2", SERIAL), f =>
            {
                FormTest.control<TextBox>(f, "textBoxDirection0").Text = "1";
                // 256 is one past the range of a byte.
                FormTest.control<TextBox>(f, "textBoxDirection1").Text = "256";
                FormTest.click(f, "buttonSet");
                Assert.Equal("Ошибка ввода данных!", FormTest.text(f, "labelStatus"));
                // Get reloads from the controller: 0 for direction 0 shows its valid 1 was not
                // sent either.
                FormTest.click(f, "buttonGet");
                Assert.Equal("0", FormTest.text(f, "textBoxDirection0"));
            });

            // 26 с = 260 десятых не помещается в байт.
            with_dialog(new FormMenuItemDeviceAuxZoneTimeouts(SRC_PORT, COMMAND_PORT, "127.0.0.2", SERIAL), f =>
            {
                FormTest.control<TextBox>(f, "textBoxAuxBreakSignalTimeout").Text = "26";
                FormTest.click(f, "buttonSet");
                Assert.Equal("Ошибка ввода данных!", FormTest.text(f, "labelStatus"));
                FormTest.click(f, "buttonGet");
                // Still the starting 5 after Get, so the rejected 26 wrote nothing.
                Assert.Equal("5", FormTest.text(f, "textBoxAuxBreakSignalTimeout"));
            });
        });
    }
}
