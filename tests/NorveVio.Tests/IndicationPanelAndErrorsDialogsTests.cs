using System;
using System.Windows.Forms;
using DeviceStandIn;
using Xunit;

namespace NorveVio.Tests
{
    /// <summary>Диалоги "Панель индикации" и "Журнал ошибок" против стенда контроллера.</summary>
    public class IndicationPanelAndErrorsDialogsTests : IDisposable
    {
        private const int SRC_PORT = 7290;
        private const int COMMAND_PORT = 7281;
        private const uint SERIAL = 2801;

        private StandIn _standIn;

        public IndicationPanelAndErrorsDialogsTests()
        {
            _standIn = new StandIn(7280,
                new Controller("0A0000002801", SERIAL, "127.0.0.2", COMMAND_PORT, 7283, 7280, 0x05));
        }

        public void Dispose()
        {
            _standIn.Dispose();
        }

        // Открывает диалог, выполняет действие и всегда закрывает его кнопкой "Закрыть".
        private static void with_dialog(Func<Form> make, Action<Form> work)
        {
            Form form = make();
            // Show sits inside try so a failure while loading still reaches the close and Dispose
            // in finally.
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

        private static Form indication_panel()
        {
            return new FormMenuItemDeviceIndicationPanel(SRC_PORT, COMMAND_PORT, "127.0.0.2", SERIAL);
        }

        private static Form errors()
        {
            return new FormMenuItemDeviceErrors(SRC_PORT, COMMAND_PORT, "127.0.0.2", SERIAL);
        }

        [Fact]
        public void Indication_panel_shows_the_type_and_a_set_type_reads_back() => FormTest.run(() =>
        {
            with_dialog(indication_panel, f =>
            {
                Assert.Equal("Готовность", FormTest.text(f, "labelStatus"));
                Assert.Equal("0", FormTest.text(f, "textBoxStxOutputType"));

                FormTest.control<TextBox>(f, "textBoxStxOutputType").Text = "2";
                FormTest.click(f, "buttonSet");
                Assert.Equal("Готовность", FormTest.text(f, "labelStatus"));
            });

            // A new dialog reads the type from the controller again, so the 2 here came back from
            // the controller, not from the first dialog's box.
            with_dialog(indication_panel, f =>
            {
                Assert.Equal("2", FormTest.text(f, "textBoxStxOutputType"));
            });
        });

        [Fact]
        public void Indication_panel_rejects_text_that_is_not_a_byte() => FormTest.run(() =>
        {
            with_dialog(indication_panel, f =>
            {
                // 256 is one past the largest byte value, so the entry is refused.
                FormTest.control<TextBox>(f, "textBoxStxOutputType").Text = "256";
                FormTest.click(f, "buttonSet");
                Assert.Equal("Ошибка ввода данных!", FormTest.text(f, "labelStatus"));

                // Reading back 0 shows the refused value never reached the controller.
                FormTest.click(f, "buttonGet");
                Assert.Equal("0", FormTest.text(f, "textBoxStxOutputType"));
            });
        });

        [Fact]
        public void Errors_shows_the_status_and_clear_zeroes_it() => FormTest.run(() =>
        {
            with_dialog(errors, f =>
            {
                Assert.Equal("Готовность", FormTest.text(f, "labelStatus"));
                Assert.Equal("5", FormTest.text(f, "textBoxErrorsStatus"));
                // Read-only, so the status changes only through the clear button.
                Assert.True(FormTest.control<TextBox>(f, "textBoxErrorsStatus").ReadOnly);

                FormTest.click(f, "buttonClear");
                Assert.Equal("Готовность", FormTest.text(f, "labelStatus"));
                Assert.Equal("0", FormTest.text(f, "textBoxErrorsStatus"));
            });

            with_dialog(errors, f =>
            {
                Assert.Equal("0", FormTest.text(f, "textBoxErrorsStatus"));
            });
        });
    }
}
