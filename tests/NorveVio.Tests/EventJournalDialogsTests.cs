using System;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using System.Windows.Forms;
using DeviceStandIn;
using Xunit;

namespace NorveVio.Tests
{
    /// <summary>Журнал событий: выгрузка в файл и очистка через диалоги против стенда.</summary>
    public class EventJournalDialogsTests : IDisposable
    {
        private const int DISCOVERY_PORT = 7240, COMMAND_PORT = 7241, EVENTS_PORT = 7243, SRC_PORT = 7250;
        private const string ADDRESS = "127.0.0.2";
        private const uint SERIAL = 7241;

        private StandIn _standIn;
        /// <summary>
        /// A new GUID per test instance keeps the file apart from other runs; Dispose deletes it,
        /// and File.Delete does nothing when the file was never made.
        /// </summary>
        private readonly string _filePath = Path.Combine(Path.GetTempPath(), "journal-" + Guid.NewGuid().ToString("N") + ".txt");

        public EventJournalDialogsTests()
        {
            _standIn = new StandIn(DISCOVERY_PORT, new Controller("0A0000007241", SERIAL, ADDRESS, COMMAND_PORT, EVENTS_PORT, DISCOVERY_PORT, 0x00));
        }

        public void Dispose()
        {
            _standIn?.Dispose();
            File.Delete(_filePath);
        }

        // Три записи журнала: освобождение планки, удалённое состояние прохода, снова планка.
        private static void events_make()
        {
            Device device = new Device(SRC_PORT, COMMAND_PORT, ADDRESS, SERIAL);
            try
            {
                Assert.Equal(Device.STATUS.OK, device.command_turnstile_bar_release());
                Assert.Equal(Device.STATUS.OK, device.command_pass_control_remote_pass_state_set(1, 1));
                Assert.Equal(Device.STATUS.OK, device.command_turnstile_bar_release());
            }
            finally
            {
                device.deinit();
            }
        }

        // Открывает диалог, выполняет работу и всегда закрывает его кнопкой "Закрыть".
        private static void dialog_use(Form form, Action work)
        {
            form.Show();
            try { work(); }
            finally
            {
                FormTest.click(form, "buttonClose");
                form.Dispose();
            }
        }

        private string upload()
        {
            string status = null;
            var form = new FormMenuItemDeviceEventJournalUpload(SRC_PORT, COMMAND_PORT, ADDRESS, SERIAL);
            dialog_use(form, () =>
            {
                FormTest.control<TextBox>(form, "textBoxFilePath").Text = _filePath;
                FormTest.click(form, "buttonUpload");
                status = FormTest.text(form, "labelStatus");
            });
            return status;
        }

        [Fact]
        public void Upload_writes_one_line_per_record_in_order_and_empties_the_journal() => FormTest.run(() =>
        {
            events_make();

            Assert.Equal("Выгружено записей: 3", upload());
            // Each line splits on ';' into five fields; field 0 counts the records 1, 2, 3 and
            // field 2 is 1 for both bar releases and 2 for the remote pass state, matching the
            // order of events_make.
            string[][] fields = File.ReadAllLines(_filePath).Select(line => line.Split(';')).ToArray();
            Assert.All(fields, f => Assert.Equal(5, f.Length));
            Assert.Equal(new[] { "1 1", "2 2", "3 1" }, fields.Select(f => f[0] + " " + f[2]));

            // A second upload finds nothing, which shows the first one emptied the journal, and it
            // leaves the file empty instead of keeping the earlier three lines.
            Assert.Equal("Журнал пуст", upload());
            Assert.Equal("", File.ReadAllText(_filePath));
        });

        [Fact]
        public void Upload_with_an_empty_path_is_an_input_error() => FormTest.run(() =>
        {
            var form = new FormMenuItemDeviceEventJournalUpload(SRC_PORT, COMMAND_PORT, ADDRESS, SERIAL);
            dialog_use(form, () =>
            {
                // The path box is left empty, so the click must stop at input checking.
                FormTest.click(form, "buttonUpload");
                Assert.Equal("Ошибка ввода данных!", FormTest.text(form, "labelStatus"));
            });
        });

        [Fact]
        public void Clear_empties_the_journal() => FormTest.run(() =>
        {
            events_make();

            var form = new FormDeviceEventJournalClear(SRC_PORT, COMMAND_PORT, ADDRESS, SERIAL);
            dialog_use(form, () =>
            {
                FormTest.click(form, "buttonSet");
                Assert.Equal("Готовность", FormTest.text(form, "labelStatus"));
            });

            // Upload after clear reporting an empty journal is the proof that clear removed the
            // three records.
            Assert.Equal("Журнал пуст", upload());
            Assert.Equal("", File.ReadAllText(_filePath));
        });

        [Fact]
        public void Upload_stops_on_an_error_other_than_an_empty_journal()
        {
            // На месте стенда — узел, который на любую команду отвечает статусом 1 с уточнением
            // 0x01 (общая ошибка), а не 0x02 (журнал пуст).
            _standIn.Dispose();
            _standIn = null;
            Socket socket = new Socket(AddressFamily.InterNetwork, SocketType.Dgram, ProtocolType.Udp);
            socket.Bind(new IPEndPoint(IPAddress.Parse(ADDRESS), COMMAND_PORT));
            int requests = 0;
            bool running = true;
            Thread peer = new Thread(() =>
            {
                byte[] buffer = new byte[2048];
                while (Volatile.Read(ref running))
                {
                    // Poll waits at most 100000 microseconds, 0.1 s, so the loop rechecks running
                    // often and Join in finally returns soon after running is cleared.
                    if (!socket.Poll(100000, SelectMode.SelectRead)) continue;
                    EndPoint sender = new IPEndPoint(IPAddress.Any, 0);
                    int length = socket.ReceiveFrom(buffer, ref sender);
                    // Datagrams shorter than 16 bytes are skipped without counting; the reply
                    // reads request bytes up to offset 14.
                    if (length < 16) continue;
                    Interlocked.Increment(ref requests);
                    // The reply copies bytes 13 and 14 and the 32-bit values at offsets 0 and 8
                    // from the request, then adds the two error bytes described above.
                    byte[] body = { buffer[13], buffer[14], 0x01, 0x01 };
                    socket.SendTo(StandIn.frame(1, Controller.uint32_get(buffer, 0), Controller.uint32_get(buffer, 8), body), sender);
                }
            });
            peer.Start();
            try
            {
                FormTest.run(() => Assert.Equal("Ошибка выполнения команды!", upload()));
                // Exactly one request: upload must give up after the first error rather than ask
                // again.
                Assert.Equal(1, Volatile.Read(ref requests));
                // ReadAllText would throw if no file had been made; an empty file shows the failed
                // upload wrote no record.
                Assert.Equal("", File.ReadAllText(_filePath));
            }
            finally
            {
                Volatile.Write(ref running, false);
                peer.Join();
                socket.Close();
            }
        }
    }
}
