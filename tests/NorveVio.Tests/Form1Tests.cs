using System;
using System.Windows.Forms;
using DeviceStandIn;
using Xunit;

namespace NorveVio.Tests
{
    /// <summary>The main window against two stand-in controllers: search, selection, event monitor.</summary>
    public class Form1Tests : IDisposable
    {
        private StandIn _standIn;
        private Form1 _form;

        public Form1Tests()
        {
            Environment.SetEnvironmentVariable("NORVEVIO_BROADCAST_ADDRESS", "127.0.0.1");
            // Two controllers with different addresses, serials and command ports, so selection
            // and the event monitor can tell them apart.
            _standIn = new StandIn(7000,
                new Controller("0A0000000001", 1001, "127.0.0.2", 7001, 7003, 7000, 0x05),
                new Controller("0A0000000002", 1002, "127.0.0.3", 7002, 7003, 7000, 0x00));
            FormTest.run(() =>
            {
                _form = new Form1();
                _form.Show();
            });
        }

        public void Dispose()
        {
            // A new search forgets the selection, which stops the event listener.
            FormTest.run(() =>
            {
                FormTest.click(_form, "broadcastStart");
                FormTest.click(_form, "broadcastStop");
                FormTest.pump(300);
                _form.Dispose();
            });
            _standIn.Dispose();
        }

        private ListBox search()
        {
            ListBox list = FormTest.control<ListBox>(_form, "listDevices");
            FormTest.click(_form, "broadcastStart");
            // Returns once both controllers are listed, or after the 5-second default without
            // failing; the callers' asserts catch a short list.
            FormTest.wait_until(() => list.Items.Count == 2);
            FormTest.click(_form, "broadcastStop");
            // Pumping after stop gives any late answer time to show up, so callers see the settled
            // list.
            FormTest.pump(300);
            return list;
        }

        [Fact]
        public void Search_lists_every_controller_and_stop_enables_the_list() => FormTest.run(() =>
        {
            ListBox list = search();

            // The second controller comes first in the list, so the items are compared in reversed
            // order.
            Assert.Equal(new[] { "0A0000000001", "0A0000000002" }, new[] { (string)list.Items[1], (string)list.Items[0] });
            Assert.True(list.Enabled);
        });

        [Fact]
        public void Selecting_a_controller_fills_the_short_information() => FormTest.run(() =>
        {
            ListBox list = search();

            list.SelectedItem = "0A0000000002";
            Assert.Equal("127.0.0.3", FormTest.text(_form, "labelIpAddress"));
            Assert.Equal("255.0.0.0", FormTest.text(_form, "labelSubnetMask"));
            Assert.Equal("127.0.0.1", FormTest.text(_form, "labelGwAddress"));
            Assert.Equal("290", FormTest.text(_form, "labelModelNumber"));
            Assert.Equal("1.2.0.7", FormTest.text(_form, "labelFwVersion"));
            Assert.Equal("1002", FormTest.text(_form, "labelSerialNumber"));
            Assert.Equal("3", FormTest.text(_form, "labelBattery"));
            // Selecting a controller enables the device menu; the new search below disables it
            // again and resets the labels to Н/Д.
            Assert.True(FormTest.menu_item(_form, "menuItemDevice").Enabled);

            list.SelectedItem = "0A0000000001";
            Assert.Equal("127.0.0.2", FormTest.text(_form, "labelIpAddress"));
            Assert.Equal("1001", FormTest.text(_form, "labelSerialNumber"));

            FormTest.click(_form, "broadcastStart");
            Assert.Equal("Н/Д", FormTest.text(_form, "labelSerialNumber"));
            Assert.False(FormTest.menu_item(_form, "menuItemDevice").Enabled);
            FormTest.click(_form, "broadcastStop");
        });

        [Fact]
        public void Port_dialog_refuses_text_and_sets_the_port_of_the_next_search() => FormTest.run(() =>
        {
            string inputError = null;
            // The udpPortSet click does not return while the value dialog is open, so this Windows
            // Forms timer, ticking inside the dialog's message loop, does the typing.
            Timer driver = new Timer { Interval = 50 };
            driver.Tick += (sender, e) =>
            {
                foreach (Form open in Application.OpenForms)
                {
                    if (open is FormIntValueSetDialog && open.Visible)
                    {
                        // Stopped on the first tick that finds the dialog, so it is filled in only
                        // once.
                        driver.Stop();
                        // Non-numeric text is refused with an error and the dialog stays open for
                        // the second try with 7009.
                        FormTest.control<TextBox>(open, "textBoxValue").Text = "семь";
                        FormTest.click(open, "buttonOk");
                        inputError = FormTest.text(open, "labelStatus");
                        FormTest.control<TextBox>(open, "textBoxValue").Text = "7009";
                        FormTest.click(open, "buttonOk");
                        return;
                    }
                }
            };
            driver.Start();
            FormTest.menu_item(_form, "udpPortSet").PerformClick();
            Assert.Equal("Ошибка ввода данных!", inputError);

            // Nothing listens on 7009, so the list stays empty.
            ListBox list = FormTest.control<ListBox>(_form, "listDevices");
            FormTest.click(_form, "broadcastStart");
            FormTest.pump(1000);
            FormTest.click(_form, "broadcastStop");
            Assert.Empty(list.Items);
        });

        [Fact]
        public void Event_monitor_shows_the_events_of_the_selected_controller_only() => FormTest.run(() =>
        {
            search().SelectedItem = "0A0000000001";
            FormTest.menu_item(_form, "menuItemDeviceEventMonitor").PerformClick();
            Form monitor = Application.OpenForms["FormDeviceEventRT"];
            TextBox events = FormTest.control<TextBox>(monitor, "textBoxEvents");

            foreach (string address in new[] { "127.0.0.3", "127.0.0.2" })
            {
                FormMenuItemDeviceBarControl bar = new FormMenuItemDeviceBarControl(7100, address == "127.0.0.2" ? 7001 : 7002, address, address == "127.0.0.2" ? 1001u : 1002u);
                bar.Show();
                FormTest.click(bar, "buttonSet");
                FormTest.click(bar, "buttonClose");
                bar.Dispose();
            }

            Assert.True(FormTest.wait_until(() => events.Lines.Length > 1));
            FormTest.pump(300);
            Assert.Equal(2, events.Lines.Length);
            // Only the start and end of the first line are checked, leaving its middle free.
            Assert.StartsWith("1 01.01.1970 ", events.Lines[0]);
            Assert.EndsWith(" 1 0 0", events.Lines[0]);
            monitor.Close();
        });
    }
}
