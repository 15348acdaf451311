using System;
using System.Collections.Concurrent;
using System.Runtime.ExceptionServices;
using System.Threading;
using System.Windows.Forms;
using Xunit;

// The stand-in binds fixed loopback ports and the forms share one message loop: one test at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace NorveVio.Tests
{
    /// <summary>Drives real forms: finds their controls and pumps messages until a condition holds.</summary>
    static class FormTest
    {
        private static readonly BlockingCollection<Action> _uiWork = new BlockingCollection<Action>();

        static FormTest()
        {
            Thread ui = new Thread(() => { foreach (Action work in _uiWork.GetConsumingEnumerable()) work(); });
            ui.IsBackground = true;
            ui.SetApartmentState(ApartmentState.STA);
            ui.Start();
        }

        /// <summary>
        /// Runs the work on the one thread that owns every form: under Mono, forms made on another
        /// thread get no messages.
        /// </summary>
        public static void run(Action work)
        {
            Exception failure = null;
            ManualResetEventSlim done = new ManualResetEventSlim();
            _uiWork.Add(() =>
            {
                try { work(); }
                catch (Exception e) { failure = e; }
                done.Set();
            });
            done.Wait();
            if (failure != null)
            {
                ExceptionDispatchInfo.Capture(failure).Throw();
            }
        }

        public static T control<T>(Form form, string name) where T : Control
        {
            return (T)form.Controls.Find(name, true)[0];
        }

        public static string text(Form form, string name)
        {
            return form.Controls.Find(name, true)[0].Text;
        }

        public static void click(Form form, string name)
        {
            control<Button>(form, name).PerformClick();
        }

        public static ToolStripMenuItem menu_item(Form form, string name)
        {
            return menu_item(((MenuStrip)form.Controls.Find("mainMenu", true)[0]).Items, name);
        }

        private static ToolStripMenuItem menu_item(ToolStripItemCollection items, string name)
        {
            foreach (ToolStripItem item in items)
            {
                ToolStripMenuItem menuItem = item as ToolStripMenuItem;
                ToolStripMenuItem found = menuItem == null ? null : menuItem.Name == name ? menuItem : menu_item(menuItem.DropDownItems, name);
                if (found != null)
                {
                    return found;
                }
            }
            return null;
        }

        /// <summary>Pumps messages until the condition holds or the time runs out; gives the condition.</summary>
        public static bool wait_until(Func<bool> condition, int milliseconds = 5000)
        {
            DateTime deadline = DateTime.Now.AddMilliseconds(milliseconds);
            while (!condition() && DateTime.Now < deadline)
            {
                Application.DoEvents();
                Thread.Sleep(10);
            }
            return condition();
        }

        /// <summary>Pumps messages for a while, for work that must not happen.</summary>
        public static void pump(int milliseconds)
        {
            wait_until(() => false, milliseconds);
        }
    }
}
