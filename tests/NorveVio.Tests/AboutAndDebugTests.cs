using System;
using System.Runtime.CompilerServices;
using System.Windows.Forms;
using Xunit;

namespace NorveVio.Tests
{
    /// <summary>The windows that need no controller: the about box and the debug log.</summary>
    public class AboutAndDebugTests
    {
        [Fact]
        public void About_box_shows_the_product_name_and_version() => FormTest.run(() =>
        {
            FormMenuItemHelpAbout about = new FormMenuItemHelpAbout();
            about.Show();
            Assert.Equal("NorveVio", FormTest.text(about, "labelSoftwareName"));
            Assert.Equal("1.0.0", FormTest.text(about, "labelSoftwareVersion"));
            FormTest.click(about, "buttonClose");
            Assert.False(about.Visible);
            about.Dispose();
        });

        [Fact]
        public void DebugLog_opens_a_titled_window_and_adds_lines() => FormTest.run(() =>
        {
            DebugLog log = new DebugLog("udp");
            log.log_data_set("первая");
            log.log_data_set("вторая");

            Form window = Application.OpenForms["FormDebug"];
            Assert.Equal("Отладка - (udp)", window.Text);
            Assert.Equal(new[] { "первая", "вторая", "" }, FormTest.control<TextBox>(window, "textBoxDebug").Lines);
            window.Dispose();
        });

        [MethodImpl(MethodImplOptions.NoInlining)]
        private static void debug_log_drop()
        {
            new DebugLog("gc").log_data_set("строка");
        }

        [Fact]
        public void DebugLog_dropped_closes_its_window_on_the_window_thread() => FormTest.run(() =>
        {
            // Without the hand-over, the finalizer calls the window from its own thread and blocks
            // while this thread waits for it; the check makes that call fail at once instead.
            Control.CheckForIllegalCrossThreadCalls = true;
            try
            {
                debug_log_drop();
                GC.Collect();
                GC.WaitForPendingFinalizers();
                Assert.True(FormTest.wait_until(() => Application.OpenForms["FormDebug"] == null));
            }
            finally
            {
                Control.CheckForIllegalCrossThreadCalls = false;
            }
        });
    }
}
