/*
 * Serves as the main window that finds devices by UDP broadcast and opens settings dialogs for the
 * device that is picked. Search resets the current device, clears the list and starts
 * ClientBroadcast on the chosen port; each device it reports arrives through OnDeviceListUpdated,
 * and its MAC address is put at the top of the list, which stays disabled until Stop. Picking an
 * entry looks that MAC up in ClientBroadcast and hands the result to DeviceCurrent, whose update
 * and reset events refill the info labels and switch the Device menu on or off. The device command
 * handlers read the id, the command ports and the IP address from DeviceCurrent and pass them to a
 * modal dialog.
 */
using System;
using System.Windows.Forms;

namespace NorveVio
{
    public partial class Form1 : Form
    {
        //UDP-порт, на который формируется запрос
        private Int32 _clientBroadcastDstPort;
        //Текущий выбранный прибор
        private DeviceCurrent _deviceCurrent;
        //Клиент широковещательного поиска устройств
        private ClientBroadcast _clientBroadcast;
        // Окно монитора событий
        private FormDeviceEventRT formDeviceEventsRT;

        // Конструктор
        public Form1()
        {
            // Must run before the DeviceCurrent and ClientBroadcast handlers are attached below,
            // since those handlers write to the labels, list and menu that it creates.
            InitializeComponent();

            // Выбранный прибор
            this._deviceCurrent = new DeviceCurrent();
            // Refills the info labels and enables the Device menu whenever DeviceCurrent reports
            // new device data.
            this._deviceCurrent.OnDeviceUpdate += device_current_device_info_updated;
            // Works opposite the handler above: it clears the event monitor, refills the labels
            // and disables the Device menu.
            this._deviceCurrent.OnDeviceReset += device_current_device_info_reset;
            // Routes each event record reported for the current device to the event monitor window
            // as parsed text.
            this._deviceCurrent.OnServerEventEventStructUpdated += device_current_server_event_event_struct_updated;

            // Широковещательный поиск
            this._clientBroadcast = new ClientBroadcast();
            // Default destination port for the broadcast request. The menu dialog can change it,
            // and ClientBroadcast receives it only when Search is pressed.
            this._clientBroadcastDstPort = 7000;
            // Each reported device is added to listDevices by its MAC address, which later serves
            // as the key for device_info_get.
            this._clientBroadcast.OnDeviceListUpdated +=client_broadcast_device_list_updated;

            // Мониторинг событий
            this.formDeviceEventsRT = new FormDeviceEventRT();
        }

        // Обработка события: форма загружена
        private void Form1_Load(object sender, EventArgs e)
        {
            // Пункты управления
            this.menuItemDeviceSerialNumber.Visible = false;

            // Элементы управления
            this.listDevices.Enabled = false;
            // Search and Stop are kept as an exclusive pair: exactly one is enabled here and in
            // both button handlers, so start() and stop() can only alternate.
            this.broadcastStart.Enabled = true;
            this.broadcastStop.Enabled = false;

            // Сброс выбранного устройства
            this._deviceCurrent.reset();
        }

        // Обработка события нажатия на кнопку "Поиск"
        private void broadcastStart_Click(object sender, EventArgs e)
        {
            // Drops the previously selected device before the list it was picked from is cleared,
            // so no device from the old search stays current.
            this._deviceCurrent.reset();
            this.listDevices.Items.Clear();
            // The list stays disabled while the search runs and is enabled again only by Stop, so
            // a device can be picked only after the search has ended.
            this.listDevices.Enabled = false;
            // The port is pushed on every start, so a value changed through the menu takes effect
            // on the next search, not on one already running.
            this._clientBroadcast.destination_port_set(this._clientBroadcastDstPort);
            this._clientBroadcast.start();
            this.broadcastStart.Enabled = false;
            this.broadcastStop.Enabled = true;
        }

        // Обработка события нажатия на кнопку "Стоп"
        private void broadcastStop_Click(object sender, EventArgs e)
        {
            // Enabling the list after stop() leaves the collected entries selectable; they are
            // kept until the next Search clears them.
            this._clientBroadcast.stop();
            this.listDevices.Enabled = true;
            this.broadcastStart.Enabled = true;
            this.broadcastStop.Enabled = false;
        }

        // Обработка события "Информация о текущем устройстве изменена"
        void device_current_device_info_updated()
        {
            // Shared with the reset handler; the labels always show whatever DeviceCurrent's
            // getters return at this moment.
            this.device_short_info_set();
            // The Device menu is enabled here and disabled in the reset handler, so device
            // commands are reachable only between an update and the next reset.
            this.menuItemDevice.Enabled = true;
        }

        /// <summary>
        /// Handler for DeviceCurrent.OnDeviceReset.
        /// </summary>
        void device_current_device_info_reset()
        {
            // Events shown for the previous device are cleared, so the monitor doesn't mix them
            // with the events of the next one.
            this.formDeviceEventsRT.clear();
            // Refills the labels after the reset. What they show then depends entirely on what
            // DeviceCurrent's getters return when no device is set.
            this.device_short_info_set();
            this.menuItemDevice.Enabled = false;
        }

        // Обработка события "В перечне устройств появилось новое устройство"
        void client_broadcast_device_list_updated(ClientBroadcast.DeviceInfo deviceInfo)
        {
            // Inserting at index 0 puts the newest report at the top. The item text is the MAC
            // address exactly as device_info_get expects it back, so reformatting it for display
            // would break the lookup on selection.
            this.listDevices.Items.Insert(0, deviceInfo.macAddress);
        }

        // Обработка события "Выбранно новое устройство"
        private void listDevices_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Если есть выбранные в списке устройств
            if (this.listDevices.SelectedIndex >= 0)
            {
                // Считываем информацию по выделенному устройству
                ClientBroadcast.DeviceInfo deviceInfo = new ClientBroadcast.DeviceInfo();
                // The SelectedIndex guard above skips the no-selection case, such as after the
                // list is cleared. The item's MAC string is looked up in ClientBroadcast; if the
                // lookup returns false, DeviceCurrent is not updated and the previously shown
                // device stays current.
                if (true == this._clientBroadcast.device_info_get(this.listDevices.SelectedItem.ToString(), ref deviceInfo))
                {
                    // Обновляем информацию по устройству
                    this._deviceCurrent.update(deviceInfo);
                }
            }
        }

        // Обработка события меню "Порт назначения широковещательного запроса"
        private void udpPortSet_Click(object sender, EventArgs e)
        {
            // The dialog opens with the current port, so cancelling leaves the port as it was.
            FormIntValueSetDialog formIntValueSetDialog = new FormIntValueSetDialog("Номер порта", this._clientBroadcastDstPort);
            formIntValueSetDialog.ShowDialog(this);
            if (formIntValueSetDialog.DialogResult == DialogResult.OK)
            {
                // Taken only on OK; ClientBroadcast gets the new value at the next Search.
                this._clientBroadcastDstPort = formIntValueSetDialog.result;
            }
            // A form shown with ShowDialog is hidden, not disposed, when it closes, so it is
            // disposed here after its result has been read.
            formIntValueSetDialog.Dispose();
        }

        /// <summary>
        /// Copies seven values from DeviceCurrent into the value labels of the info group; their
        /// captions are fixed in the designer.
        /// </summary>
        private void device_short_info_set()
        {
            this.labelIpAddress.Text = this._deviceCurrent.ip_address_get();
            this.labelSubnetMask.Text = this._deviceCurrent.subnet_mask_get();
            this.labelGwAddress.Text = this._deviceCurrent.gw_address_get();
            this.labelModelNumber.Text = this._deviceCurrent.model_number_get();
            this.labelFwVersion.Text = this._deviceCurrent.fw_version_get();
            this.labelSerialNumber.Text = this._deviceCurrent.serial_number_get();
            this.labelBattery.Text = this._deviceCurrent.battery_status_get();
        }

        /// <summary>
        /// Handler for DeviceCurrent.OnServerEventEventStructUpdated. It forwards each record to
        /// the monitor window whether or not that window is shown.
        /// </summary>
        void device_current_server_event_event_struct_updated(Events.EventStruct eventStruct)
        {
            Events events = new Events();
            // The record is turned into text by Events.event_parse, with a single space as the
            // second argument, and the text is passed to the long-lived monitor form.
            this.formDeviceEventsRT.event_data_set(events.event_parse(eventStruct, " "));
        }

        // Обработка события меню "Монитор событий"
        private void menuItemDeviceEventMonitor_Click(object sender, EventArgs e)
        {
            // Shows the single monitor instance created in the constructor without blocking the
            // main window. It is not recreated per click, so data passed to it earlier and not
            // cleared by a reset is still there.
            this.formDeviceEventsRT.Show();
        }

        // Обработка события меню "Серийный номер"
        private void menuItemDeviceSerialNumber_Click(object sender, EventArgs e)
        {
            // Form1_Load hides this menu item, so this handler runs only if the item is made
            // visible elsewhere. The id, both command ports and the IP address are read from
            // DeviceCurrent at click time and handed to the dialog.
            UInt32 deviceSourceSerialNumber = this._deviceCurrent.id_get();
            Int32 commandSrcPort = this._deviceCurrent.command_src_port_get();
            Int32 commandDstPort = this._deviceCurrent.command_dst_port_get();
            string deviceIpAddress = this._deviceCurrent.ip_address_get();
            FormDeviceSerialNumber formDeviceSerialNumber = new FormDeviceSerialNumber(commandSrcPort, commandDstPort, deviceIpAddress, deviceSourceSerialNumber);
            formDeviceSerialNumber.ShowDialog(this);
            if(formDeviceSerialNumber.DialogResult == DialogResult.OK)
            {
                // Only an OK close with _state true resets the current device; any other outcome
                // keeps it selected.
                if (true == formDeviceSerialNumber._state)
                {
                    this._deviceCurrent.reset();
                }
            }
            // Disposed after both result fields have been read.
            formDeviceSerialNumber.Dispose();
        }

        // Обработка события меню "Перезагрузка"
        private void menuItemDeviceReboot_Click(object sender, EventArgs e)
        {
            // Same four values and the same pattern as the serial number handler; here the success
            // flag is named _result.
            UInt32 deviceSourceSerialNumber = this._deviceCurrent.id_get();
            Int32 commandSrcPort = this._deviceCurrent.command_src_port_get();
            Int32 commandDstPort = this._deviceCurrent.command_dst_port_get();
            string deviceIpAddress = this._deviceCurrent.ip_address_get();
            FormDeviceReboot formDeviceReboot = new FormDeviceReboot(commandSrcPort, commandDstPort, deviceIpAddress, deviceSourceSerialNumber);
            formDeviceReboot.ShowDialog(this);
            if (formDeviceReboot.DialogResult == DialogResult.OK)
            {
                if (true == formDeviceReboot._result)
                {
                    // After a reboot the dialog reports as done, the current device is reset, so
                    // it has to be picked again from the list.
                    this._deviceCurrent.reset();
                }
            }
            formDeviceReboot.Dispose();
        }
        
        // Обработка события меню "Сброс параметров"
        private void menuItemDeviceParametersReset_Click(object sender, EventArgs e)
        {
            // Same pattern again; this form reports success through formResult.
            UInt32 deviceSourceSerialNumber = this._deviceCurrent.id_get();
            Int32 commandSrcPort = this._deviceCurrent.command_src_port_get();
            Int32 commandDstPort = this._deviceCurrent.command_dst_port_get();
            string deviceIpAddress = this._deviceCurrent.ip_address_get();
            FormDeviceParametersReset formDeviceParametersReset = new FormDeviceParametersReset(commandSrcPort, commandDstPort, deviceIpAddress, deviceSourceSerialNumber);
            formDeviceParametersReset.ShowDialog(this);
            if (formDeviceParametersReset.DialogResult == DialogResult.OK)
            {
                if (true == formDeviceParametersReset.formResult)
                {
                    // Reset happens only when the dialog closes with OK and formResult is true.
                    this._deviceCurrent.reset();
                }
            }
            formDeviceParametersReset.Dispose();
        }

        // Обработка события меню "Общие параметры"
        private void menuItemDeviceNetworkCommon_Click(object sender, EventArgs e)
        {
            // Unlike reboot and parameter reset, no result is checked after this dialog: the
            // current device stays selected whatever the dialog did.
            UInt32 deviceSourceSerialNumber = this._deviceCurrent.id_get();
            Int32 commandSrcPort = this._deviceCurrent.command_src_port_get();
            Int32 commandDstPort = this._deviceCurrent.command_dst_port_get();
            string deviceIpAddress = this._deviceCurrent.ip_address_get();
            FormDeviceNetworkCommon formDeviceNetworkCommon = new FormDeviceNetworkCommon(commandSrcPort, commandDstPort, deviceIpAddress, deviceSourceSerialNumber);
            formDeviceNetworkCommon.ShowDialog(this);
            // Disposed straight after the modal dialog returns.
            formDeviceNetworkCommon.Dispose();
        }

        // Обработка события меню "Параметры сокетов"
        private void menuItemDeviceNetworkSockets_Click(object sender, EventArgs e)
        {
            // The sockets dialog gets the same four values; its outcome is not read.
            UInt32 deviceSourceSerialNumber = this._deviceCurrent.id_get();
            Int32 commandSrcPort = this._deviceCurrent.command_src_port_get();
            Int32 commandDstPort = this._deviceCurrent.command_dst_port_get();
            string deviceIpAddress = this._deviceCurrent.ip_address_get();
            FormDeviceNetworkSockets formDeviceNetworkSockets = new FormDeviceNetworkSockets(commandSrcPort, commandDstPort, deviceIpAddress, deviceSourceSerialNumber);
            formDeviceNetworkSockets.ShowDialog(this);
            formDeviceNetworkSockets.Dispose();
        }

        // Обработка события меню "Выгрузить в файл"
        private void menuItemDeviceEventJournalUpload_Click(object sender, EventArgs e)
        {
            // The journal upload dialog gets the id, the command ports and the IP address; its
            // outcome is not read, so the current device stays selected.
            UInt32 deviceSourceSerialNumber = this._deviceCurrent.id_get();
            Int32 commandSrcPort = this._deviceCurrent.command_src_port_get();
            Int32 commandDstPort = this._deviceCurrent.command_dst_port_get();
            string deviceIpAddress = this._deviceCurrent.ip_address_get();
            FormMenuItemDeviceEventJournalUpload formMenuItemDeviceEventJournalUpload = new FormMenuItemDeviceEventJournalUpload(commandSrcPort, commandDstPort, deviceIpAddress, deviceSourceSerialNumber);
            formMenuItemDeviceEventJournalUpload.ShowDialog(this);
            formMenuItemDeviceEventJournalUpload.Dispose();
        }

        // Обработка события меню "Очистить"
        private void menuItemDeviceEventJournalClear_Click(object sender, EventArgs e)
        {
            // The values are read at click time, so the dialog targets whichever device is current
            // at that moment.
            UInt32 deviceSourceSerialNumber = this._deviceCurrent.id_get();
            Int32 commandSrcPort = this._deviceCurrent.command_src_port_get();
            Int32 commandDstPort = this._deviceCurrent.command_dst_port_get();
            string deviceIpAddress = this._deviceCurrent.ip_address_get();
            FormDeviceEventJournalClear formDeviceEventJournalClear = new FormDeviceEventJournalClear(commandSrcPort, commandDstPort, deviceIpAddress, deviceSourceSerialNumber);
            formDeviceEventJournalClear.ShowDialog(this);
            formDeviceEventJournalClear.Dispose();
        }

        // Обработка события меню "Коррекция времени"
        private void menuItemDeviceRTC_Click(object sender, EventArgs e)
        {
            // The time correction dialog follows the same no-result pattern as the network
            // dialogs.
            UInt32 deviceSourceSerialNumber = this._deviceCurrent.id_get();
            Int32 commandSrcPort = this._deviceCurrent.command_src_port_get();
            Int32 commandDstPort = this._deviceCurrent.command_dst_port_get();
            string deviceIpAddress = this._deviceCurrent.ip_address_get();
            FormMenuItemDeviceRTC formMenuItemDeviceRtc = new FormMenuItemDeviceRTC(commandSrcPort, commandDstPort, deviceIpAddress, deviceSourceSerialNumber);
            formMenuItemDeviceRtc.ShowDialog(this);
            formMenuItemDeviceRtc.Dispose();
        }

        // Обработка события меню "Формат сообщения"
        private void menuItemDeviceReadersFormat_Click(object sender, EventArgs e)
        {
            // Uses the same four values as the other device commands, so a change to how
            // DeviceCurrent exposes them affects all these handlers alike.
            UInt32 deviceSourceSerialNumber = this._deviceCurrent.id_get();
            Int32 commandSrcPort = this._deviceCurrent.command_src_port_get();
            Int32 commandDstPort = this._deviceCurrent.command_dst_port_get();
            string deviceIpAddress = this._deviceCurrent.ip_address_get();
            FormMenuItemDeviceReadersFormat formMenuItemDeviceReadersFormat = new FormMenuItemDeviceReadersFormat(commandSrcPort, commandDstPort, deviceIpAddress, deviceSourceSerialNumber);
            formMenuItemDeviceReadersFormat.ShowDialog(this);
            formMenuItemDeviceReadersFormat.Dispose();
        }

        // Обработка события меню "Тип "Пользовательский""
        private void menuItemDeviceDatabaseIdUser_Click(object sender, EventArgs e)
        {
            // The outcome is not read, so nothing in the main window changes after this dialog
            // closes.
            UInt32 deviceSourceSerialNumber = this._deviceCurrent.id_get();
            Int32 commandSrcPort = this._deviceCurrent.command_src_port_get();
            Int32 commandDstPort = this._deviceCurrent.command_dst_port_get();
            string deviceIpAddress = this._deviceCurrent.ip_address_get();
            FormMenuItemDeviceDatabaseIdUser formMenuItemDeviceDatabaseIdUser = new FormMenuItemDeviceDatabaseIdUser(commandSrcPort, commandDstPort, deviceIpAddress, deviceSourceSerialNumber);
            formMenuItemDeviceDatabaseIdUser.ShowDialog(this);
            formMenuItemDeviceDatabaseIdUser.Dispose();
        }

        // Обработка события меню "Журнал ошибок"
        private void menuItemDeviceErrors_Click(object sender, EventArgs e)
        {
            // The error journal dialog is given the same addressing values and is disposed once it
            // closes.
            UInt32 deviceSourceSerialNumber = this._deviceCurrent.id_get();
            Int32 commandSrcPort = this._deviceCurrent.command_src_port_get();
            Int32 commandDstPort = this._deviceCurrent.command_dst_port_get();
            string deviceIpAddress = this._deviceCurrent.ip_address_get();
            FormMenuItemDeviceErrors formMenuItemDeviceErrors = new FormMenuItemDeviceErrors(commandSrcPort, commandDstPort, deviceIpAddress, deviceSourceSerialNumber);
            formMenuItemDeviceErrors.ShowDialog(this);
            formMenuItemDeviceErrors.Dispose();
        }

        // Обработка события меню "Виртуальный ПДУ"
        private void menuItemDeviceAccessControlVRemote_Click(object sender, EventArgs e)
        {
            // The virtual remote dialog is modal, so the main window is blocked until it closes.
            UInt32 deviceSourceSerialNumber = this._deviceCurrent.id_get();
            Int32 commandSrcPort = this._deviceCurrent.command_src_port_get();
            Int32 commandDstPort = this._deviceCurrent.command_dst_port_get();
            string deviceIpAddress = this._deviceCurrent.ip_address_get();
            FormMenuItemDeviceAccessControlVRemote formMenuItemDeviceAccessControlVRemote = new FormMenuItemDeviceAccessControlVRemote(commandSrcPort, commandDstPort, deviceIpAddress, deviceSourceSerialNumber);
            formMenuItemDeviceAccessControlVRemote.ShowDialog(this);
            formMenuItemDeviceAccessControlVRemote.Dispose();
        }

        // Обработка события меню "Таймауты прохода"
        private void menuItemDeviceAccessControlTimeouts_Click(object sender, EventArgs e)
        {
            // Passage timeouts follow the same pattern; the current device stays selected
            // afterwards.
            UInt32 deviceSourceSerialNumber = this._deviceCurrent.id_get();
            Int32 commandSrcPort = this._deviceCurrent.command_src_port_get();
            Int32 commandDstPort = this._deviceCurrent.command_dst_port_get();
            string deviceIpAddress = this._deviceCurrent.ip_address_get();
            FormMenuItemDeviceAccessControlTimeouts formMenuItemDeviceAccessControlTimeouts = new FormMenuItemDeviceAccessControlTimeouts(commandSrcPort, commandDstPort, deviceIpAddress, deviceSourceSerialNumber);
            formMenuItemDeviceAccessControlTimeouts.ShowDialog(this);
            formMenuItemDeviceAccessControlTimeouts.Dispose();
        }

        // Обработка события меню "Таймауты сигналов"
        private void menuItemDeviceAuxZoneTimeouts_Click(object sender, EventArgs e)
        {
            // The aux zone signal timeouts dialog gets the same four values; its result is
            // ignored.
            UInt32 deviceSourceSerialNumber = this._deviceCurrent.id_get();
            Int32 commandSrcPort = this._deviceCurrent.command_src_port_get();
            Int32 commandDstPort = this._deviceCurrent.command_dst_port_get();
            string deviceIpAddress = this._deviceCurrent.ip_address_get();
            FormMenuItemDeviceAuxZoneTimeouts formMenuItemDeviceAuxZoneTimeouts = new FormMenuItemDeviceAuxZoneTimeouts(commandSrcPort, commandDstPort, deviceIpAddress, deviceSourceSerialNumber);
            formMenuItemDeviceAuxZoneTimeouts.ShowDialog(this);
            formMenuItemDeviceAuxZoneTimeouts.Dispose();
        }

        // Обработка события меню "Панель индикации"
        private void menuItemIndicationPanel_Click(object sender, EventArgs e)
        {
            // The indication panel dialog is built and shown like the other device commands.
            UInt32 deviceSourceSerialNumber = this._deviceCurrent.id_get();
            Int32 commandSrcPort = this._deviceCurrent.command_src_port_get();
            Int32 commandDstPort = this._deviceCurrent.command_dst_port_get();
            string deviceIpAddress = this._deviceCurrent.ip_address_get();
            FormMenuItemDeviceIndicationPanel formMenuItemDeviceIndicationPanel = new FormMenuItemDeviceIndicationPanel(commandSrcPort, commandDstPort, deviceIpAddress, deviceSourceSerialNumber);
            formMenuItemDeviceIndicationPanel.ShowDialog(this);
            formMenuItemDeviceIndicationPanel.Dispose();
        }

        // Обработка события меню "Управление планками"
        private void menuItemDeviceBarControl_Click(object sender, EventArgs e)
        {
            // The bar control dialog gets the same four values and its outcome is not read.
            UInt32 deviceSourceSerialNumber = this._deviceCurrent.id_get();
            Int32 commandSrcPort = this._deviceCurrent.command_src_port_get();
            Int32 commandDstPort = this._deviceCurrent.command_dst_port_get();
            string deviceIpAddress = this._deviceCurrent.ip_address_get();
            FormMenuItemDeviceBarControl formMenuItemDeviceBarControl = new FormMenuItemDeviceBarControl(commandSrcPort, commandDstPort, deviceIpAddress, deviceSourceSerialNumber);
            formMenuItemDeviceBarControl.ShowDialog(this);
            formMenuItemDeviceBarControl.Dispose();
        }

        // Обработка события меню "О программе"
        private void menuItemHelpAbout_Click(object sender, EventArgs e)
        {
            // The only modal dialog here built without device data, so it works even when no
            // device is selected.
            FormMenuItemHelpAbout formMenuItemHelpAbout = new FormMenuItemHelpAbout();
            formMenuItemHelpAbout.ShowDialog(this);
            // Disposed like every other modal dialog opened from this window.
            formMenuItemHelpAbout.Dispose();
        }
    }
}
