using System;
using System.Globalization;
using System.Windows.Forms;
using DeviceStandIn;
using Xunit;

namespace NorveVio.Tests
{
    /// <summary>Диалоги коррекции времени и формата сообщения считывателей против заглушки контроллера.</summary>
    public class ClockAndReadersDialogsTests : IDisposable
    {
        private const int DISCOVERY_PORT = 7260;
        private const int COMMAND_PORT = 7261;
        private const int EVENTS_PORT = 7263;
        private const int SRC_PORT = 7270;
        private const uint SERIAL = 4261;

        private StandIn _standIn;

        public ClockAndReadersDialogsTests()
        {
            _standIn = new StandIn(DISCOVERY_PORT,
                new Controller("0A00000000A4", SERIAL, "127.0.0.2", COMMAND_PORT, EVENTS_PORT, DISCOVERY_PORT, 0x00));
        }

        public void Dispose()
        {
            _standIn.Dispose();
        }

        // Открывает диалог, выполняет работу и всегда закрывает его кнопкой "Закрыть".
        private static void with_dialog<T>(Func<T> make, Action<T> work) where T : Form
        {
            T form = make();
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

        private static DateTime time_parse(string text)
        {
            // ParseExact throws FormatException on text in any other form, which fails the test
            // just as a wrong time would.
            return DateTime.ParseExact(text, "dd.MM.yyyy HH:mm:ss", CultureInfo.InvariantCulture);
        }

        [Fact]
        public void Clock_set_gives_the_controller_the_computer_time() => FormTest.run(() =>
        {
            Func<FormMenuItemDeviceRTC> make = () => new FormMenuItemDeviceRTC(SRC_PORT, COMMAND_PORT, "127.0.0.2", SERIAL);

            with_dialog(make, f =>
            {
                Assert.Equal("Готовность", FormTest.text(f, "labelStatus"));
                Assert.Equal(1970, time_parse(FormTest.text(f, "textBoxDeviceTime")).Year);
                FormTest.click(f, "buttonSet");
                Assert.Equal("Готовность", FormTest.text(f, "labelStatus"));
            });

            with_dialog(make, f =>
            {
                Assert.Equal("Готовность", FormTest.text(f, "labelStatus"));
                TimeSpan difference = time_parse(FormTest.text(f, "textBoxDeviceTime")) - DateTime.Now;
                Assert.True(Math.Abs(difference.TotalSeconds) < 5, "разница " + difference);
                TimeSpan shown = time_parse(FormTest.text(f, "textBoxComputerTime")) - DateTime.Now;
                Assert.True(Math.Abs(shown.TotalSeconds) < 5, "время компьютера " + shown);

                // Часы прибора идут дальше; при неверном порядке байтов лишняя секунда сдвинула бы старший байт.
                FormTest.pump(1100);
                FormTest.click(f, "buttonGet");
                difference = time_parse(FormTest.text(f, "textBoxDeviceTime")) - DateTime.Now;
                Assert.True(Math.Abs(difference.TotalSeconds) < 5, "после «Получить» разница " + difference);
            });
        });

        [Fact]
        public void Readers_format_set_reads_back_in_a_fresh_dialog() => FormTest.run(() =>
        {
            Func<FormMenuItemDeviceReadersFormat> make = () => new FormMenuItemDeviceReadersFormat(SRC_PORT, COMMAND_PORT, "127.0.0.2", SERIAL);

            with_dialog(make, f =>
            {
                Assert.Equal("26", FormTest.text(f, "textBoxWiegandFormat"));
                FormTest.control<TextBox>(f, "textBoxWiegandFormat").Text = "34";
                FormTest.click(f, "buttonSet");
                Assert.Equal("Готовность", FormTest.text(f, "labelStatus"));
            });

            with_dialog(make, f =>
            {
                Assert.Equal("Готовность", FormTest.text(f, "labelStatus"));
                Assert.Equal("34", FormTest.text(f, "textBoxWiegandFormat"));
            });
        });

        [Fact]
        public void Readers_format_that_is_not_a_byte_is_an_input_error() => FormTest.run(() =>
        {
            with_dialog(() => new FormMenuItemDeviceReadersFormat(SRC_PORT, COMMAND_PORT, "127.0.0.2", SERIAL), f =>
            {
                // 256 is one past the largest byte, 255, so the dialog has to reject it before
                // anything is sent.
                FormTest.control<TextBox>(f, "textBoxWiegandFormat").Text = "256";
                FormTest.click(f, "buttonSet");
                Assert.Equal("Ошибка ввода данных!", FormTest.text(f, "labelStatus"));

                // В прибор ничего не ушло.
                FormTest.click(f, "buttonGet");
                Assert.Equal("26", FormTest.text(f, "textBoxWiegandFormat"));
            });
        });
    }
}
