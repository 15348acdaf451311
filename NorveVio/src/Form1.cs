/*
 * Runs the main window: it finds devices by a broadcast search, keeps the one picked from the list
 * in a DeviceCurrent object, and opens dialogs that send commands to that device. Search resets
 * that object, clears the list and starts ClientBroadcast; each reported device is added to the
 * list by its MAC address, and Stop makes the list selectable. Picking an item looks up its
 * DeviceInfo by that MAC text and passes it to DeviceCurrent.update. The DeviceCurrent event
 * handlers refresh the info labels and enable or disable the Device menu, and each Device menu
 * handler passes the current id, command ports and IP address to a modal dialog.
 */
using System;

using System.Windows.Forms;

namespace NorveVio
{
    public partial class Form1 : Form
    {
        /* параметры */
        int _clientBroadcastDstPort; // порт назначения широковещательного запроса

        /* устройство */
        private DeviceCurrent _deviceCurrent; // обработчик общих функций устройства

        /* широковещательный запрос */
        private ClientBroadcast _clientBroadcast; // обработчик широковеещательных запросов

        /* мои диалоги */
        FormDeviceEventRT formDeviceEventsRT; // окно мониторинга событий

        //---------------------------------------------------------------
        public Form1()
        {
            /* autogenerate function */
            InitializeComponent();

            /* создаем обработчик текущего устройства */
            _deviceCurrent = new DeviceCurrent();
            // Subscribed in the constructor, before Form1_Load calls reset, so that reset and
            // every later one reach these handlers; in this class they are the only code that
            // enables or disables the Device menu.
            _deviceCurrent.OnDeviceUpdate += device_current_device_info_updated;
            _deviceCurrent.OnDeviceReset += device_current_device_info_reset;
            // Device events reach the monitor window through this handler whether or not that
            // window is currently shown.
            _deviceCurrent.OnServerEventEventStructUpdated += device_current_server_event_event_struct_updated;

            /* создаем обработчик широковещательных запросов */
            _clientBroadcast = new ClientBroadcast();
            // Only read when Search is pressed; udpPortSet_Click may change it between searches.
            _clientBroadcastDstPort = 7000; // порт назначения широковещательного запроса по умолчанию
            // Raised once per reported device; the handler keeps only the MAC text in listDevices,
            // and the full DeviceInfo is asked from _clientBroadcast again when an entry is
            // selected.
            _clientBroadcast.OnDeviceListUpdated += client_broadcast_device_list_updated;

            /* мои диалоги */
            formDeviceEventsRT = new FormDeviceEventRT();
        }
        //---------------------------------------------------------------
        private void Form1_Load(object sender, EventArgs e)
        {
            // скрыть часть меню
            menuItemDeviceSerialNumber.Visible = false;
            
            // список устройств сделать не редактируемым
            listDevices.Enabled = false;
            // кнопка поиска запроса активна
            broadcastStart.Enabled = true;
            // кнопка завершения поиска не активна
            broadcastStop.Enabled = false;

            // сброс текущего устройства
            _deviceCurrent.reset();
        }
        //---------------------------------------------------------------
        private void broadcastStart_Click(object sender, EventArgs e)
        {
            // очистить буфер текущего устройства
            _deviceCurrent.reset();

            // Entries from an earlier search are dropped, so the list holds only devices reported
            // during this search; _deviceCurrent was reset just above, so no earlier pick stays
            // current.
            listDevices.Items.Clear(); // удалить все
            // The list stays disabled while the search runs, so no entry can be picked until Stop
            // is pressed.
            listDevices.Enabled = false; // сделать не активным
            // The port is read at each start, so a port changed through the menu applies from the
            // next search on.
            _clientBroadcast.destination_port_set(_clientBroadcastDstPort); // задать номер порта назначения
            _clientBroadcast.start(); // запуск таймера
            // кнопка поиска неактивна
            broadcastStart.Enabled = false;
            // кнопка завершения поиска активна
            broadcastStop.Enabled = true;
        }
        //---------------------------------------------------------------
        private void broadcastStop_Click(object sender, EventArgs e)
        {
            _clientBroadcast.stop(); // остановка таймера
            // Devices found during the search become selectable only from this point.
            listDevices.Enabled = true; // список устройств стал активным
            // кнопка поиска активна, кнопка завершения поиска не активна
            broadcastStart.Enabled = true;
            // Start and Stop are always toggled together, so at any time only one of them is
            // enabled and start is not called twice without a stop in between.
            broadcastStop.Enabled = false;
        }
        //---------------------------------------------------------------
        private void device_current_device_info_updated()
        {
            // The labels are filled from _deviceCurrent's getters, so they show whatever it
            // returns right after the update.
            device_short_info_set();
            // активировать пункт главного меню для текущего устройства
            menuItemDevice.Enabled = true;
        }
        //---------------------------------------------------------------
        private void device_current_device_info_reset()
        {
            // The monitor is cleared first, so it starts empty when a different device becomes
            // current.
            formDeviceEventsRT.clear();
            // Same label refresh as on update; the labels show whatever the getters return after
            // the reset.
            device_short_info_set();
            // деятивировать пункт главного меню текущего устройства
            menuItemDevice.Enabled = false;
        }
        //---------------------------------------------------------------
        private void client_broadcast_device_list_updated( ClientBroadcast.DeviceInfo deviceInfo )
        {
            // добавить устройство в list Devices
            // insert вставляет в начало списка
            listDevices.Items.Insert( 0, deviceInfo.macAddress );
        }
        //---------------------------------------------------------------
        private void listDevices_SelectedIndexChanged(object sender, EventArgs e)
        {
            // ListBox reports -1 when nothing is selected, for example once Items.Clear in
            // broadcastStart has emptied it, and SelectedItem would then be null.
            if( listDevices.SelectedIndex >= 0 ) // что то выбрано ?
            {
                /* Get Device Info */
                ClientBroadcast.DeviceInfo deviceInfo = new ClientBroadcast.DeviceInfo();

                // The displayed MAC text is the lookup key; when the call returns false nothing is
                // passed on, so the labels and menu stay as they were. If the same MAC was
                // inserted twice, both entries give the same lookup.
                if( _clientBroadcast.device_info_get( listDevices.SelectedItem.ToString(), ref deviceInfo ) )
                {
                    // Labels and the Device menu are not changed here; they change in
                    // device_current_device_info_updated, the handler of
                    // _deviceCurrent.OnDeviceUpdate.
                    _deviceCurrent.update( deviceInfo );
                }
            }
        }
        //---------------------------------------------------------------
        private void udpPortSet_Click(object sender, EventArgs e)
        {
            // The dialog opens with the current port as its start value.
            FormIntValueSetDialog dialog = new FormIntValueSetDialog( "Номер порта", _clientBroadcastDstPort );
            dialog.ShowDialog( this );
            // Only OK copies dialog.result; closing the dialog any other way keeps the previous
            // port.
            if( dialog.DialogResult == System.Windows.Forms.DialogResult.OK )
            {
                _clientBroadcastDstPort = dialog.result;
            }
            // A form shown with ShowDialog is not disposed when it closes, so it is released here;
            // every dialog handler below follows the same pattern.
            dialog.Dispose();
        }
        //---------------------------------------------------------------

        //---------------------------------------------------------------
        private void device_short_info_set()
        {
            // Seven labels, each filled from one getter of _deviceCurrent; until the first refresh
            // they keep the designer text "Н/Д".
            labelIpAddress.Text = _deviceCurrent.ip_address_get();
            labelSubnetMask.Text = _deviceCurrent.subnet_mask_get();
            labelGwAddress.Text = _deviceCurrent.gw_address_get();
            labelModelNumber.Text = _deviceCurrent.model_number_get();
            labelFwVersion.Text = _deviceCurrent.fw_version_get();
            labelSerialNumber.Text = _deviceCurrent.serial_number_get();
            labelBattery.Text = _deviceCurrent.battery_status_get();
        }
        //---------------------------------------------------------------
        private void device_current_server_event_event_struct_updated( Events.EventStruct eventStruct )
        {
            /* вывод события */
            Events eventProcessor = new Events();
            // A new Events object parses each event and the text goes to formDeviceEventsRT even
            // while that window is hidden.
            formDeviceEventsRT.event_data_set( eventProcessor.event_parse( eventStruct, " " ) );
        }
        //---------------------------------------------------------------
        private void menuItemDeviceEventMonitor_Click(object sender, EventArgs e)
        {
            // Modeless Show of the single instance created in the constructor, so the main window
            // stays usable while events keep arriving.
            formDeviceEventsRT.Show();
        }

        //---------------------------------------------------------------
        private void menuItemDeviceSerialNumber_Click(object sender, EventArgs e)
        {
            // данные устройства
            uint device_id = _deviceCurrent.id_get();
            // Form1_Load hides this menu item, so this handler runs only once the item is made
            // visible again. The four values are read at click time, so the dialog targets the
            // device last passed to _deviceCurrent; being value types and an immutable string,
            // they cannot change while the dialog is open.
            int device_command_src_port = _deviceCurrent.command_src_port_get();
            int device_command_dst_port = _deviceCurrent.command_dst_port_get();
            string device_ip_address = _deviceCurrent.ip_address_get();

            // Source port, destination port, IP address and id, in this order; every device dialog
            // below takes the same four values in the same order.
            FormDeviceSerialNumber dialog = new FormDeviceSerialNumber(device_command_src_port, device_command_dst_port, device_ip_address, device_id);
            dialog.ShowDialog( this );
            // OK alone is not enough, the dialog's _state flag must also be true; only then is
            // _deviceCurrent.reset() called, the same reset that Search and Form1_Load use.
            if( dialog.DialogResult == System.Windows.Forms.DialogResult.OK && dialog._state )
            {
                _deviceCurrent.reset();
            }
            dialog.Dispose();
        }

        //---------------------------------------------------------------
        private void menuItemDeviceReboot_Click(object sender, EventArgs e)
        {
            // данные устройства
            uint device_id = _deviceCurrent.id_get();
            int device_command_src_port = _deviceCurrent.command_src_port_get();
            int device_command_dst_port = _deviceCurrent.command_dst_port_get();
            string device_ip_address = _deviceCurrent.ip_address_get();

            FormDeviceReboot deviceRebootDialog = new FormDeviceReboot( device_command_src_port, device_command_dst_port, device_ip_address, device_id );
            deviceRebootDialog.ShowDialog( this );
            // As for the serial number, the current device is reset only after OK with a true
            // _result; a cancelled dialog keeps it.
            if( deviceRebootDialog.DialogResult == System.Windows.Forms.DialogResult.OK && deviceRebootDialog._result )
            {
                _deviceCurrent.reset();
            }
            // Disposed on every path, whether or not the reset ran.
            deviceRebootDialog.Dispose();
        }
        //---------------------------------------------------------------
        private void menuItemDeviceParametersReset_Click(object sender, EventArgs e)
        {
            // данные устройства
            uint device_id = _deviceCurrent.id_get();
            int device_command_src_port = _deviceCurrent.command_src_port_get();
            int device_command_dst_port = _deviceCurrent.command_dst_port_get();
            string device_ip_address = _deviceCurrent.ip_address_get();

            FormDeviceParametersReset deviceParametersResetDialog = new FormDeviceParametersReset( device_command_src_port, device_command_dst_port, device_ip_address, device_id );
            deviceParametersResetDialog.ShowDialog( this );
            // Here the success flag is formResult; the three handlers that reset after a dialog
            // each read a differently named flag, so match the name to the dialog class when
            // editing.
            if( deviceParametersResetDialog.DialogResult == System.Windows.Forms.DialogResult.OK && deviceParametersResetDialog.formResult )
            {
                _deviceCurrent.reset();
            }
            deviceParametersResetDialog.Dispose();
        }
        //---------------------------------------------------------------
        private void menuItemDeviceNetworkCommon_Click(object sender, EventArgs e)
        {
            // данные устройства
            uint device_id = _deviceCurrent.id_get();
            int device_command_src_port = _deviceCurrent.command_src_port_get();
            int device_command_dst_port = _deviceCurrent.command_dst_port_get();
            string device_ip_address = _deviceCurrent.ip_address_get();

            // Unlike reboot or parameter reset, no result is checked and _deviceCurrent is not
            // reset afterwards, so the labels keep the values known before the dialog even if
            // settings were changed through it.
            FormDeviceNetworkCommon formDeviceNetworkCommonDialog = new FormDeviceNetworkCommon( device_command_src_port, device_command_dst_port, device_ip_address, device_id );
            formDeviceNetworkCommonDialog.ShowDialog( this );
            formDeviceNetworkCommonDialog.Dispose();
        }
        //---------------------------------------------------------------
        private void menuItemDeviceNetworkSockets_Click(object sender, EventArgs e)
        {
            // данные устройства
            uint device_id = _deviceCurrent.id_get();
            int device_command_src_port = _deviceCurrent.command_src_port_get();
            int device_command_dst_port = _deviceCurrent.command_dst_port_get();
            string device_ip_address = _deviceCurrent.ip_address_get();

            // Nothing is read back from this dialog after ShowDialog returns; only the four device
            // values flow into it.
            FormDeviceNetworkSockets formDeviceNetworkSocketsDialog = new FormDeviceNetworkSockets( device_command_src_port, device_command_dst_port, device_ip_address, device_id );
            formDeviceNetworkSocketsDialog.ShowDialog( this );
            formDeviceNetworkSocketsDialog.Dispose();
        }
        //---------------------------------------------------------------
        private void menuItemDeviceEventJournalUpload_Click(object sender, EventArgs e)
        {
            // данные устройства
            uint device_id = _deviceCurrent.id_get();
            int device_command_src_port = _deviceCurrent.command_src_port_get();
            int device_command_dst_port = _deviceCurrent.command_dst_port_get();
            string device_ip_address = _deviceCurrent.ip_address_get();

            // Runs modally with this form as owner, so the handler continues only after the dialog
            // closes, and then disposes it.
            FormMenuItemDeviceEventJournalUpload formMenuItemDeviceEventJournalUploadDialog = new FormMenuItemDeviceEventJournalUpload( device_command_src_port, device_command_dst_port, device_ip_address, device_id );
            formMenuItemDeviceEventJournalUploadDialog.ShowDialog( this );
            formMenuItemDeviceEventJournalUploadDialog.Dispose();
        }
        //---------------------------------------------------------------
        private void menuItemDeviceEventJournalClear_Click(object sender, EventArgs e)
        {
            // данные устройства
            uint device_id = _deviceCurrent.id_get();
            int device_command_src_port = _deviceCurrent.command_src_port_get();
            int device_command_dst_port = _deviceCurrent.command_dst_port_get();
            string device_ip_address = _deviceCurrent.ip_address_get();

            // No reset follows, so the current device and its labels stay as they were after this
            // dialog.
            FormDeviceEventJournalClear formMenuItemDeviceEventJournalClearDialog = new FormDeviceEventJournalClear( device_command_src_port, device_command_dst_port, device_ip_address, device_id );
            formMenuItemDeviceEventJournalClearDialog.ShowDialog( this );
            formMenuItemDeviceEventJournalClearDialog.Dispose();
        }
        //---------------------------------------------------------------
        private void menuItemDeviceRTC_Click(object sender, EventArgs e)
        {
            // данные устройства
            uint device_id = _deviceCurrent.id_get();
            // The Device menu is disabled by the reset handler and enabled by the update handler,
            // which normally keeps this and the other device handlers from running before a device
            // is picked.
            int device_command_src_port = _deviceCurrent.command_src_port_get();
            int device_command_dst_port = _deviceCurrent.command_dst_port_get();
            string device_ip_address = _deviceCurrent.ip_address_get();

            FormMenuItemDeviceRTC formMenuItemDeviceRTCDialog = new FormMenuItemDeviceRTC( device_command_src_port, device_command_dst_port, device_ip_address, device_id );
            formMenuItemDeviceRTCDialog.ShowDialog( this );
            formMenuItemDeviceRTCDialog.Dispose();
        }
        //---------------------------------------------------------------
        private void menuItemDeviceReadersFormat_Click(object sender, EventArgs e)
        {
            // данные устройства
            uint device_id = _deviceCurrent.id_get();
            int device_command_src_port = _deviceCurrent.command_src_port_get();
            int device_command_dst_port = _deviceCurrent.command_dst_port_get();
            string device_ip_address = _deviceCurrent.ip_address_get();

            // A new dialog instance is built on each click, so this form keeps nothing entered in
            // an earlier opening.
            FormMenuItemDeviceReadersFormat formMenuItemDeviceReadersFormatDialog = new FormMenuItemDeviceReadersFormat( device_command_src_port, device_command_dst_port, device_ip_address, device_id );
            formMenuItemDeviceReadersFormatDialog.ShowDialog( this );
            formMenuItemDeviceReadersFormatDialog.Dispose();
        }
        //---------------------------------------------------------------
        private void menuItemDeviceDatabaseIdUser_Click(object sender, EventArgs e)
        {
            // данные устройства
            uint device_id = _deviceCurrent.id_get();
            int device_command_src_port = _deviceCurrent.command_src_port_get();
            int device_command_dst_port = _deviceCurrent.command_dst_port_get();
            string device_ip_address = _deviceCurrent.ip_address_get();

            // Same four values as the other device dialogs; the result of ShowDialog is ignored.
            FormMenuItemDeviceDatabaseIdUser formMenuItemDeviceDatabaseIdUserDialog = new FormMenuItemDeviceDatabaseIdUser( device_command_src_port, device_command_dst_port, device_ip_address, device_id );
            formMenuItemDeviceDatabaseIdUserDialog.ShowDialog( this );
            formMenuItemDeviceDatabaseIdUserDialog.Dispose();
        }
        //---------------------------------------------------------------
        private void menuItemDeviceErrors_Click(object sender, EventArgs e)
        {
            // данные устройства
            uint device_id = _deviceCurrent.id_get();
            int device_command_src_port = _deviceCurrent.command_src_port_get();
            int device_command_dst_port = _deviceCurrent.command_dst_port_get();
            string device_ip_address = _deviceCurrent.ip_address_get();

            // Result ignored as well; _deviceCurrent and the labels stay unchanged.
            FormMenuItemDeviceErrors formMenuItemDeviceErrorsDialog = new FormMenuItemDeviceErrors( device_command_src_port, device_command_dst_port, device_ip_address, device_id );
            formMenuItemDeviceErrorsDialog.ShowDialog( this );
            formMenuItemDeviceErrorsDialog.Dispose();
        }
        //---------------------------------------------------------------
        private void menuItemDeviceAccessControlVRemote_Click(object sender, EventArgs e)
        {
            // данные устройства
            uint device_id = _deviceCurrent.id_get();
            int device_command_src_port = _deviceCurrent.command_src_port_get();
            int device_command_dst_port = _deviceCurrent.command_dst_port_get();
            string device_ip_address = _deviceCurrent.ip_address_get();

            // Built from the values read just above at click time, not from values stored when the
            // device was picked.
            FormMenuItemDeviceAccessControlVRemote formMenuItemDeviceAccessControlVRemoteDialog = new FormMenuItemDeviceAccessControlVRemote( device_command_src_port, device_command_dst_port, device_ip_address, device_id );
            formMenuItemDeviceAccessControlVRemoteDialog.ShowDialog( this );
            formMenuItemDeviceAccessControlVRemoteDialog.Dispose();
        }
        //---------------------------------------------------------------
        private void menuItemDeviceAccessControlTimeouts_Click(object sender, EventArgs e)
        {
            // данные устройства
            uint device_id = _deviceCurrent.id_get();
            int device_command_src_port = _deviceCurrent.command_src_port_get();
            int device_command_dst_port = _deviceCurrent.command_dst_port_get();
            string device_ip_address = _deviceCurrent.ip_address_get();

            // Modal like the others; the main window waits here until the dialog closes.
            FormMenuItemDeviceAccessControlTimeouts formMenuItemDeviceAccessControlTimeoutsDialog = new FormMenuItemDeviceAccessControlTimeouts( device_command_src_port, device_command_dst_port, device_ip_address, device_id );
            formMenuItemDeviceAccessControlTimeoutsDialog.ShowDialog( this );
            formMenuItemDeviceAccessControlTimeoutsDialog.Dispose();
        }
        //---------------------------------------------------------------
        private void menuItemDeviceAuxZoneTimeouts_Click(object sender, EventArgs e)
        {
            // данные устройства
            uint device_id = _deviceCurrent.id_get();
            int device_command_src_port = _deviceCurrent.command_src_port_get();
            int device_command_dst_port = _deviceCurrent.command_dst_port_get();
            string device_ip_address = _deviceCurrent.ip_address_get();

            // Same construction, modal show and dispose as the other device dialogs, with no reset
            // afterwards.
            FormMenuItemDeviceAuxZoneTimeouts formMenuItemDeviceAuxZoneTimeoutsDialog = new FormMenuItemDeviceAuxZoneTimeouts( device_command_src_port, device_command_dst_port, device_ip_address, device_id );
            formMenuItemDeviceAuxZoneTimeoutsDialog.ShowDialog( this );
            formMenuItemDeviceAuxZoneTimeoutsDialog.Dispose();
        }
        //---------------------------------------------------------------
        private void menuItemIndicationPanel_Click(object sender, EventArgs e)
        {
            // данные устройства
            uint device_id = _deviceCurrent.id_get();
            int device_command_src_port = _deviceCurrent.command_src_port_get();
            int device_command_dst_port = _deviceCurrent.command_dst_port_get();
            string device_ip_address = _deviceCurrent.ip_address_get();

            // The dialog is released right after it closes; nothing from it is kept in this form.
            FormMenuItemDeviceIndicationPanel formMenuItemDeviceIndicationPanelDialog = new FormMenuItemDeviceIndicationPanel( device_command_src_port, device_command_dst_port, device_ip_address, device_id );
            formMenuItemDeviceIndicationPanelDialog.ShowDialog( this );
            formMenuItemDeviceIndicationPanelDialog.Dispose();
        }
        //---------------------------------------------------------------
        private void menuItemDeviceBarControl_Click(object sender, EventArgs e)
        {
            // данные устройства
            uint device_id = _deviceCurrent.id_get();
            int device_command_src_port = _deviceCurrent.command_src_port_get();
            int device_command_dst_port = _deviceCurrent.command_dst_port_get();
            string device_ip_address = _deviceCurrent.ip_address_get();

            // Last of the device dialogs; like most of them it does not touch _deviceCurrent after
            // closing.
            FormMenuItemDeviceBarControl formMenuItemDeviceBarControlDialog = new FormMenuItemDeviceBarControl( device_command_src_port, device_command_dst_port, device_ip_address, device_id );
            formMenuItemDeviceBarControlDialog.ShowDialog( this );
            formMenuItemDeviceBarControlDialog.Dispose();
        }
        //---------------------------------------------------------------
        private void menuItemHelpAbout_Click(object sender, EventArgs e)
        {
            // Needs no device data, so it works while the Device menu is disabled; it is reached
            // from the Help menu.
            FormMenuItemHelpAbout formMenuItemHelpAboutDialog = new FormMenuItemHelpAbout();
            formMenuItemHelpAboutDialog.ShowDialog( this );
            formMenuItemHelpAboutDialog.Dispose();
        }
        //---------------------------------------------------------------
    }
}
