namespace NorveVio
{
    partial class Form1
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(Form1));
            this.listDevices = new System.Windows.Forms.ListBox();
            this.groupBoxDevicesList = new System.Windows.Forms.GroupBox();
            this.broadcastStop = new System.Windows.Forms.Button();
            this.broadcastStart = new System.Windows.Forms.Button();
            this.mainMenu = new System.Windows.Forms.MenuStrip();
            this.searchParameters = new System.Windows.Forms.ToolStripMenuItem();
            this.udpPortSet = new System.Windows.Forms.ToolStripMenuItem();
            this.menuItemDevice = new System.Windows.Forms.ToolStripMenuItem();
            this.menuItemDeviceReboot = new System.Windows.Forms.ToolStripMenuItem();
            this.menuItemDeviceSerialNumber = new System.Windows.Forms.ToolStripMenuItem();
            this.menuItemDeviceParametersReset = new System.Windows.Forms.ToolStripMenuItem();
            this.menuItemDeviceNetwork = new System.Windows.Forms.ToolStripMenuItem();
            this.menuItemDeviceNetworkCommon = new System.Windows.Forms.ToolStripMenuItem();
            this.menuItemDeviceNetworkSockets = new System.Windows.Forms.ToolStripMenuItem();
            this.menuItemDeviceEventJournal = new System.Windows.Forms.ToolStripMenuItem();
            this.menuItemDeviceEventJournalUpload = new System.Windows.Forms.ToolStripMenuItem();
            this.menuItemDeviceEventJournalClear = new System.Windows.Forms.ToolStripMenuItem();
            this.menuItemDeviceRTC = new System.Windows.Forms.ToolStripMenuItem();
            this.menuItemDeviceReaders = new System.Windows.Forms.ToolStripMenuItem();
            this.menuItemDeviceReadersFormat = new System.Windows.Forms.ToolStripMenuItem();
            this.menuItemDeviceDatabaseId = new System.Windows.Forms.ToolStripMenuItem();
            this.menuItemDeviceDatabaseIdUser = new System.Windows.Forms.ToolStripMenuItem();
            this.menuItemDeviceErrors = new System.Windows.Forms.ToolStripMenuItem();
            this.menuItemDeviceAccessControl = new System.Windows.Forms.ToolStripMenuItem();
            this.menuItemDeviceAccessControlVRemote = new System.Windows.Forms.ToolStripMenuItem();
            this.menuItemDeviceAccessControlTimeouts = new System.Windows.Forms.ToolStripMenuItem();
            this.menuItemDeviceAuxZone = new System.Windows.Forms.ToolStripMenuItem();
            this.menuItemDeviceAuxZoneTimeouts = new System.Windows.Forms.ToolStripMenuItem();
            this.menuItemIndicationPanel = new System.Windows.Forms.ToolStripMenuItem();
            this.menuItemDeviceBarControl = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
            this.menuItemDeviceEventMonitor = new System.Windows.Forms.ToolStripMenuItem();
            this.menuItemHelp = new System.Windows.Forms.ToolStripMenuItem();
            this.menuItemHelpAbout = new System.Windows.Forms.ToolStripMenuItem();
            this.groupBoxDeviceInfo = new System.Windows.Forms.GroupBox();
            this.labelBattery = new System.Windows.Forms.Label();
            this.labelBatteryText = new System.Windows.Forms.Label();
            this.labelSerialNumber = new System.Windows.Forms.Label();
            this.labelSerialNumberText = new System.Windows.Forms.Label();
            this.labelFwVersion = new System.Windows.Forms.Label();
            this.labelFwVersionText = new System.Windows.Forms.Label();
            this.labelModelNumber = new System.Windows.Forms.Label();
            this.labelModelNumberText = new System.Windows.Forms.Label();
            this.labelGwAddress = new System.Windows.Forms.Label();
            this.labelSubnetMask = new System.Windows.Forms.Label();
            this.labelIpAddress = new System.Windows.Forms.Label();
            this.labelGwAddressText = new System.Windows.Forms.Label();
            this.labelSubnetMaskText = new System.Windows.Forms.Label();
            this.labelIpAddressText = new System.Windows.Forms.Label();
            this.pictureBoxCompanyLogo = new System.Windows.Forms.PictureBox();
            this.groupBoxDevicesList.SuspendLayout();
            this.mainMenu.SuspendLayout();
            this.groupBoxDeviceInfo.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxCompanyLogo)).BeginInit();
            this.SuspendLayout();
            // 
            // listDevices
            // 
            this.listDevices.Font = new System.Drawing.Font("Courier New", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.listDevices.FormattingEnabled = true;
            this.listDevices.ItemHeight = 16;
            this.listDevices.Location = new System.Drawing.Point(6, 19);
            this.listDevices.Name = "listDevices";
            this.listDevices.Size = new System.Drawing.Size(155, 132);
            this.listDevices.TabIndex = 3;
            this.listDevices.SelectedIndexChanged += new System.EventHandler(this.listDevices_SelectedIndexChanged);
            // 
            // groupBoxDevicesList
            // 
            this.groupBoxDevicesList.Controls.Add(this.broadcastStop);
            this.groupBoxDevicesList.Controls.Add(this.listDevices);
            this.groupBoxDevicesList.Controls.Add(this.broadcastStart);
            this.groupBoxDevicesList.Location = new System.Drawing.Point(12, 27);
            this.groupBoxDevicesList.Name = "groupBoxDevicesList";
            this.groupBoxDevicesList.Size = new System.Drawing.Size(167, 188);
            this.groupBoxDevicesList.TabIndex = 4;
            this.groupBoxDevicesList.TabStop = false;
            this.groupBoxDevicesList.Text = "Перечень устройств";
            // 
            // broadcastStop
            // 
            this.broadcastStop.Location = new System.Drawing.Point(85, 157);
            this.broadcastStop.Name = "broadcastStop";
            this.broadcastStop.Size = new System.Drawing.Size(76, 23);
            this.broadcastStop.TabIndex = 5;
            this.broadcastStop.Text = "Стоп";
            this.broadcastStop.UseVisualStyleBackColor = true;
            this.broadcastStop.Click += new System.EventHandler(this.broadcastStop_Click);
            // 
            // broadcastStart
            // 
            this.broadcastStart.Location = new System.Drawing.Point(6, 157);
            this.broadcastStart.Name = "broadcastStart";
            this.broadcastStart.Size = new System.Drawing.Size(76, 23);
            this.broadcastStart.TabIndex = 4;
            this.broadcastStart.Text = "Поиск";
            this.broadcastStart.UseVisualStyleBackColor = true;
            this.broadcastStart.Click += new System.EventHandler(this.broadcastStart_Click);
            // 
            // mainMenu
            // 
            this.mainMenu.BackColor = System.Drawing.SystemColors.MenuBar;
            this.mainMenu.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.searchParameters,
            this.menuItemDevice,
            this.menuItemHelp});
            this.mainMenu.Location = new System.Drawing.Point(0, 0);
            this.mainMenu.Name = "mainMenu";
            this.mainMenu.Size = new System.Drawing.Size(477, 24);
            this.mainMenu.TabIndex = 5;
            this.mainMenu.Text = "Параметры поиска";
            // 
            // searchParameters
            // 
            this.searchParameters.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.udpPortSet});
            this.searchParameters.Name = "searchParameters";
            this.searchParameters.Size = new System.Drawing.Size(125, 20);
            this.searchParameters.Text = "Параметры поиска";
            // 
            // udpPortSet
            // 
            this.udpPortSet.Name = "udpPortSet";
            this.udpPortSet.Size = new System.Drawing.Size(343, 22);
            this.udpPortSet.Text = "Порт назначения широковещательного запроса";
            this.udpPortSet.Click += new System.EventHandler(this.udpPortSet_Click);
            // 
            // menuItemDevice
            // 
            this.menuItemDevice.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.menuItemDeviceReboot,
            this.menuItemDeviceSerialNumber,
            this.menuItemDeviceParametersReset,
            this.menuItemDeviceNetwork,
            this.menuItemDeviceEventJournal,
            this.menuItemDeviceRTC,
            this.menuItemDeviceReaders,
            this.menuItemDeviceDatabaseId,
            this.menuItemDeviceErrors,
            this.menuItemDeviceAccessControl,
            this.menuItemDeviceAuxZone,
            this.menuItemIndicationPanel,
            this.menuItemDeviceBarControl,
            this.toolStripSeparator1,
            this.menuItemDeviceEventMonitor});
            this.menuItemDevice.Name = "menuItemDevice";
            this.menuItemDevice.Size = new System.Drawing.Size(82, 20);
            this.menuItemDevice.Text = "Устройство";
            // 
            // menuItemDeviceReboot
            // 
            this.menuItemDeviceReboot.Name = "menuItemDeviceReboot";
            this.menuItemDeviceReboot.Size = new System.Drawing.Size(198, 22);
            this.menuItemDeviceReboot.Text = "Перезагрузка";
            this.menuItemDeviceReboot.Click += new System.EventHandler(this.menuItemDeviceReboot_Click);
            // 
            // menuItemDeviceSerialNumber
            // 
            this.menuItemDeviceSerialNumber.Name = "menuItemDeviceSerialNumber";
            this.menuItemDeviceSerialNumber.Size = new System.Drawing.Size(198, 22);
            this.menuItemDeviceSerialNumber.Text = "Серийный номер";
            this.menuItemDeviceSerialNumber.Click += new System.EventHandler(this.menuItemDeviceSerialNumber_Click);
            // 
            // menuItemDeviceParametersReset
            // 
            this.menuItemDeviceParametersReset.Name = "menuItemDeviceParametersReset";
            this.menuItemDeviceParametersReset.Size = new System.Drawing.Size(198, 22);
            this.menuItemDeviceParametersReset.Text = "Сброс параметров";
            this.menuItemDeviceParametersReset.Click += new System.EventHandler(this.menuItemDeviceParametersReset_Click);
            // 
            // menuItemDeviceNetwork
            // 
            this.menuItemDeviceNetwork.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.menuItemDeviceNetworkCommon,
            this.menuItemDeviceNetworkSockets});
            this.menuItemDeviceNetwork.Name = "menuItemDeviceNetwork";
            this.menuItemDeviceNetwork.Size = new System.Drawing.Size(198, 22);
            this.menuItemDeviceNetwork.Text = "Сетевой интерфейс";
            // 
            // menuItemDeviceNetworkCommon
            // 
            this.menuItemDeviceNetworkCommon.Name = "menuItemDeviceNetworkCommon";
            this.menuItemDeviceNetworkCommon.Size = new System.Drawing.Size(184, 22);
            this.menuItemDeviceNetworkCommon.Text = "Общие параметры";
            this.menuItemDeviceNetworkCommon.Click += new System.EventHandler(this.menuItemDeviceNetworkCommon_Click);
            // 
            // menuItemDeviceNetworkSockets
            // 
            this.menuItemDeviceNetworkSockets.Name = "menuItemDeviceNetworkSockets";
            this.menuItemDeviceNetworkSockets.Size = new System.Drawing.Size(184, 22);
            this.menuItemDeviceNetworkSockets.Text = "Параметры сокетов";
            this.menuItemDeviceNetworkSockets.Click += new System.EventHandler(this.menuItemDeviceNetworkSockets_Click);
            // 
            // menuItemDeviceEventJournal
            // 
            this.menuItemDeviceEventJournal.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.menuItemDeviceEventJournalUpload,
            this.menuItemDeviceEventJournalClear});
            this.menuItemDeviceEventJournal.Name = "menuItemDeviceEventJournal";
            this.menuItemDeviceEventJournal.Size = new System.Drawing.Size(198, 22);
            this.menuItemDeviceEventJournal.Text = "Журнал событий";
            // 
            // menuItemDeviceEventJournalUpload
            // 
            this.menuItemDeviceEventJournalUpload.Name = "menuItemDeviceEventJournalUpload";
            this.menuItemDeviceEventJournalUpload.Size = new System.Drawing.Size(172, 22);
            this.menuItemDeviceEventJournalUpload.Text = "Выгрузить в файл";
            this.menuItemDeviceEventJournalUpload.Click += new System.EventHandler(this.menuItemDeviceEventJournalUpload_Click);
            // 
            // menuItemDeviceEventJournalClear
            // 
            this.menuItemDeviceEventJournalClear.Name = "menuItemDeviceEventJournalClear";
            this.menuItemDeviceEventJournalClear.Size = new System.Drawing.Size(172, 22);
            this.menuItemDeviceEventJournalClear.Text = "Очистить";
            this.menuItemDeviceEventJournalClear.Click += new System.EventHandler(this.menuItemDeviceEventJournalClear_Click);
            // 
            // menuItemDeviceRTC
            // 
            this.menuItemDeviceRTC.Name = "menuItemDeviceRTC";
            this.menuItemDeviceRTC.Size = new System.Drawing.Size(198, 22);
            this.menuItemDeviceRTC.Text = "Коррекция времени";
            this.menuItemDeviceRTC.Click += new System.EventHandler(this.menuItemDeviceRTC_Click);
            // 
            // menuItemDeviceReaders
            // 
            this.menuItemDeviceReaders.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.menuItemDeviceReadersFormat});
            this.menuItemDeviceReaders.Name = "menuItemDeviceReaders";
            this.menuItemDeviceReaders.Size = new System.Drawing.Size(198, 22);
            this.menuItemDeviceReaders.Text = "Считыватели";
            // 
            // menuItemDeviceReadersFormat
            // 
            this.menuItemDeviceReadersFormat.Name = "menuItemDeviceReadersFormat";
            this.menuItemDeviceReadersFormat.Size = new System.Drawing.Size(184, 22);
            this.menuItemDeviceReadersFormat.Text = "Формат сообщения";
            this.menuItemDeviceReadersFormat.Click += new System.EventHandler(this.menuItemDeviceReadersFormat_Click);
            // 
            // menuItemDeviceDatabaseId
            // 
            this.menuItemDeviceDatabaseId.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.menuItemDeviceDatabaseIdUser});
            this.menuItemDeviceDatabaseId.Name = "menuItemDeviceDatabaseId";
            this.menuItemDeviceDatabaseId.Size = new System.Drawing.Size(198, 22);
            this.menuItemDeviceDatabaseId.Text = "БД идентификаторов";
            // 
            // menuItemDeviceDatabaseIdUser
            // 
            this.menuItemDeviceDatabaseIdUser.Name = "menuItemDeviceDatabaseIdUser";
            this.menuItemDeviceDatabaseIdUser.Size = new System.Drawing.Size(211, 22);
            this.menuItemDeviceDatabaseIdUser.Text = "Тип \"Пользовательский\"";
            this.menuItemDeviceDatabaseIdUser.Click += new System.EventHandler(this.menuItemDeviceDatabaseIdUser_Click);
            // 
            // menuItemDeviceErrors
            // 
            this.menuItemDeviceErrors.Name = "menuItemDeviceErrors";
            this.menuItemDeviceErrors.Size = new System.Drawing.Size(198, 22);
            this.menuItemDeviceErrors.Text = "Журнал ошибок";
            this.menuItemDeviceErrors.Click += new System.EventHandler(this.menuItemDeviceErrors_Click);
            // 
            // menuItemDeviceAccessControl
            // 
            this.menuItemDeviceAccessControl.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.menuItemDeviceAccessControlVRemote,
            this.menuItemDeviceAccessControlTimeouts});
            this.menuItemDeviceAccessControl.Name = "menuItemDeviceAccessControl";
            this.menuItemDeviceAccessControl.Size = new System.Drawing.Size(198, 22);
            this.menuItemDeviceAccessControl.Text = "Управление доступом";
            // 
            // menuItemDeviceAccessControlVRemote
            // 
            this.menuItemDeviceAccessControlVRemote.Name = "menuItemDeviceAccessControlVRemote";
            this.menuItemDeviceAccessControlVRemote.Size = new System.Drawing.Size(177, 22);
            this.menuItemDeviceAccessControlVRemote.Text = "Виртуальный ПДУ";
            this.menuItemDeviceAccessControlVRemote.Click += new System.EventHandler(this.menuItemDeviceAccessControlVRemote_Click);
            // 
            // menuItemDeviceAccessControlTimeouts
            // 
            this.menuItemDeviceAccessControlTimeouts.Name = "menuItemDeviceAccessControlTimeouts";
            this.menuItemDeviceAccessControlTimeouts.Size = new System.Drawing.Size(177, 22);
            this.menuItemDeviceAccessControlTimeouts.Text = "Таймауты прохода";
            this.menuItemDeviceAccessControlTimeouts.Click += new System.EventHandler(this.menuItemDeviceAccessControlTimeouts_Click);
            // 
            // menuItemDeviceAuxZone
            // 
            this.menuItemDeviceAuxZone.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.menuItemDeviceAuxZoneTimeouts});
            this.menuItemDeviceAuxZone.Name = "menuItemDeviceAuxZone";
            this.menuItemDeviceAuxZone.Size = new System.Drawing.Size(198, 22);
            this.menuItemDeviceAuxZone.Text = "Дополнительная зона";
            // 
            // menuItemDeviceAuxZoneTimeouts
            // 
            this.menuItemDeviceAuxZoneTimeouts.Name = "menuItemDeviceAuxZoneTimeouts";
            this.menuItemDeviceAuxZoneTimeouts.Size = new System.Drawing.Size(183, 22);
            this.menuItemDeviceAuxZoneTimeouts.Text = "Таймауты сигналов";
            this.menuItemDeviceAuxZoneTimeouts.Click += new System.EventHandler(this.menuItemDeviceAuxZoneTimeouts_Click);
            // 
            // menuItemIndicationPanel
            // 
            this.menuItemIndicationPanel.Name = "menuItemIndicationPanel";
            this.menuItemIndicationPanel.Size = new System.Drawing.Size(198, 22);
            this.menuItemIndicationPanel.Text = "Панель индикации";
            this.menuItemIndicationPanel.Click += new System.EventHandler(this.menuItemIndicationPanel_Click);
            // 
            // menuItemDeviceBarControl
            // 
            this.menuItemDeviceBarControl.Name = "menuItemDeviceBarControl";
            this.menuItemDeviceBarControl.Size = new System.Drawing.Size(198, 22);
            this.menuItemDeviceBarControl.Text = "Управление планками";
            this.menuItemDeviceBarControl.Click += new System.EventHandler(this.menuItemDeviceBarControl_Click);
            // 
            // toolStripSeparator1
            // 
            this.toolStripSeparator1.Name = "toolStripSeparator1";
            this.toolStripSeparator1.Size = new System.Drawing.Size(195, 6);
            // 
            // menuItemDeviceEventMonitor
            // 
            this.menuItemDeviceEventMonitor.Name = "menuItemDeviceEventMonitor";
            this.menuItemDeviceEventMonitor.Size = new System.Drawing.Size(198, 22);
            this.menuItemDeviceEventMonitor.Text = "Монитор событий";
            this.menuItemDeviceEventMonitor.Click += new System.EventHandler(this.menuItemDeviceEventMonitor_Click);
            // 
            // menuItemHelp
            // 
            this.menuItemHelp.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.menuItemHelpAbout});
            this.menuItemHelp.Name = "menuItemHelp";
            this.menuItemHelp.Size = new System.Drawing.Size(65, 20);
            this.menuItemHelp.Text = "Справка";
            // 
            // menuItemHelpAbout
            // 
            this.menuItemHelpAbout.Name = "menuItemHelpAbout";
            this.menuItemHelpAbout.Size = new System.Drawing.Size(149, 22);
            this.menuItemHelpAbout.Text = "О программе";
            this.menuItemHelpAbout.Click += new System.EventHandler(this.menuItemHelpAbout_Click);
            // 
            // groupBoxDeviceInfo
            // 
            this.groupBoxDeviceInfo.Controls.Add(this.labelBattery);
            this.groupBoxDeviceInfo.Controls.Add(this.labelBatteryText);
            this.groupBoxDeviceInfo.Controls.Add(this.labelSerialNumber);
            this.groupBoxDeviceInfo.Controls.Add(this.labelSerialNumberText);
            this.groupBoxDeviceInfo.Controls.Add(this.labelFwVersion);
            this.groupBoxDeviceInfo.Controls.Add(this.labelFwVersionText);
            this.groupBoxDeviceInfo.Controls.Add(this.labelModelNumber);
            this.groupBoxDeviceInfo.Controls.Add(this.labelModelNumberText);
            this.groupBoxDeviceInfo.Controls.Add(this.labelGwAddress);
            this.groupBoxDeviceInfo.Controls.Add(this.labelSubnetMask);
            this.groupBoxDeviceInfo.Controls.Add(this.labelIpAddress);
            this.groupBoxDeviceInfo.Controls.Add(this.labelGwAddressText);
            this.groupBoxDeviceInfo.Controls.Add(this.labelSubnetMaskText);
            this.groupBoxDeviceInfo.Controls.Add(this.labelIpAddressText);
            this.groupBoxDeviceInfo.Location = new System.Drawing.Point(185, 27);
            this.groupBoxDeviceInfo.Name = "groupBoxDeviceInfo";
            this.groupBoxDeviceInfo.Size = new System.Drawing.Size(279, 151);
            this.groupBoxDeviceInfo.TabIndex = 5;
            this.groupBoxDeviceInfo.TabStop = false;
            this.groupBoxDeviceInfo.Text = "Краткая информация";
            // 
            // labelBattery
            // 
            this.labelBattery.AutoSize = true;
            this.labelBattery.Font = new System.Drawing.Font("Courier New", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.labelBattery.Location = new System.Drawing.Point(110, 115);
            this.labelBattery.Name = "labelBattery";
            this.labelBattery.Size = new System.Drawing.Size(32, 16);
            this.labelBattery.TabIndex = 13;
            this.labelBattery.Text = "Н/Д";
            // 
            // labelBatteryText
            // 
            this.labelBatteryText.AutoSize = true;
            this.labelBatteryText.Font = new System.Drawing.Font("Courier New", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.labelBatteryText.Location = new System.Drawing.Point(32, 115);
            this.labelBatteryText.Name = "labelBatteryText";
            this.labelBatteryText.Size = new System.Drawing.Size(72, 16);
            this.labelBatteryText.TabIndex = 12;
            this.labelBatteryText.Text = "Батарея:";
            // 
            // labelSerialNumber
            // 
            this.labelSerialNumber.AutoSize = true;
            this.labelSerialNumber.Font = new System.Drawing.Font("Courier New", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.labelSerialNumber.Location = new System.Drawing.Point(110, 99);
            this.labelSerialNumber.Name = "labelSerialNumber";
            this.labelSerialNumber.Size = new System.Drawing.Size(32, 16);
            this.labelSerialNumber.TabIndex = 11;
            this.labelSerialNumber.Text = "Н/Д";
            // 
            // labelSerialNumberText
            // 
            this.labelSerialNumberText.AutoSize = true;
            this.labelSerialNumberText.Font = new System.Drawing.Font("Courier New", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.labelSerialNumberText.Location = new System.Drawing.Point(48, 99);
            this.labelSerialNumberText.Name = "labelSerialNumberText";
            this.labelSerialNumberText.Size = new System.Drawing.Size(56, 16);
            this.labelSerialNumberText.TabIndex = 10;
            this.labelSerialNumberText.Text = "Номер:";
            // 
            // labelFwVersion
            // 
            this.labelFwVersion.AutoSize = true;
            this.labelFwVersion.Font = new System.Drawing.Font("Courier New", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.labelFwVersion.Location = new System.Drawing.Point(110, 83);
            this.labelFwVersion.Name = "labelFwVersion";
            this.labelFwVersion.Size = new System.Drawing.Size(32, 16);
            this.labelFwVersion.TabIndex = 9;
            this.labelFwVersion.Text = "Н/Д";
            // 
            // labelFwVersionText
            // 
            this.labelFwVersionText.AutoSize = true;
            this.labelFwVersionText.Font = new System.Drawing.Font("Courier New", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.labelFwVersionText.Location = new System.Drawing.Point(16, 83);
            this.labelFwVersionText.Name = "labelFwVersionText";
            this.labelFwVersionText.Size = new System.Drawing.Size(88, 16);
            this.labelFwVersionText.TabIndex = 8;
            this.labelFwVersionText.Text = "Версия ПО:";
            // 
            // labelModelNumber
            // 
            this.labelModelNumber.AutoSize = true;
            this.labelModelNumber.Font = new System.Drawing.Font("Courier New", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.labelModelNumber.Location = new System.Drawing.Point(110, 67);
            this.labelModelNumber.Name = "labelModelNumber";
            this.labelModelNumber.Size = new System.Drawing.Size(32, 16);
            this.labelModelNumber.TabIndex = 7;
            this.labelModelNumber.Text = "Н/Д";
            // 
            // labelModelNumberText
            // 
            this.labelModelNumberText.AutoSize = true;
            this.labelModelNumberText.Font = new System.Drawing.Font("Courier New", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.labelModelNumberText.Location = new System.Drawing.Point(40, 67);
            this.labelModelNumberText.Name = "labelModelNumberText";
            this.labelModelNumberText.Size = new System.Drawing.Size(64, 16);
            this.labelModelNumberText.TabIndex = 6;
            this.labelModelNumberText.Text = "Модель:";
            // 
            // labelGwAddress
            // 
            this.labelGwAddress.AutoSize = true;
            this.labelGwAddress.Font = new System.Drawing.Font("Courier New", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.labelGwAddress.Location = new System.Drawing.Point(110, 51);
            this.labelGwAddress.Name = "labelGwAddress";
            this.labelGwAddress.Size = new System.Drawing.Size(32, 16);
            this.labelGwAddress.TabIndex = 5;
            this.labelGwAddress.Text = "Н/Д";
            // 
            // labelSubnetMask
            // 
            this.labelSubnetMask.AutoSize = true;
            this.labelSubnetMask.Font = new System.Drawing.Font("Courier New", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.labelSubnetMask.Location = new System.Drawing.Point(110, 35);
            this.labelSubnetMask.Name = "labelSubnetMask";
            this.labelSubnetMask.Size = new System.Drawing.Size(32, 16);
            this.labelSubnetMask.TabIndex = 4;
            this.labelSubnetMask.Text = "Н/Д";
            // 
            // labelIpAddress
            // 
            this.labelIpAddress.AutoSize = true;
            this.labelIpAddress.Font = new System.Drawing.Font("Courier New", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.labelIpAddress.Location = new System.Drawing.Point(110, 19);
            this.labelIpAddress.Name = "labelIpAddress";
            this.labelIpAddress.Size = new System.Drawing.Size(32, 16);
            this.labelIpAddress.TabIndex = 3;
            this.labelIpAddress.Text = "Н/Д";
            // 
            // labelGwAddressText
            // 
            this.labelGwAddressText.AutoSize = true;
            this.labelGwAddressText.Font = new System.Drawing.Font("Courier New", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.labelGwAddressText.Location = new System.Drawing.Point(56, 51);
            this.labelGwAddressText.Name = "labelGwAddressText";
            this.labelGwAddressText.Size = new System.Drawing.Size(48, 16);
            this.labelGwAddressText.TabIndex = 2;
            this.labelGwAddressText.Text = "Шлюз:";
            // 
            // labelSubnetMaskText
            // 
            this.labelSubnetMaskText.AutoSize = true;
            this.labelSubnetMaskText.Font = new System.Drawing.Font("Courier New", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.labelSubnetMaskText.Location = new System.Drawing.Point(8, 35);
            this.labelSubnetMaskText.Name = "labelSubnetMaskText";
            this.labelSubnetMaskText.Size = new System.Drawing.Size(96, 16);
            this.labelSubnetMaskText.TabIndex = 1;
            this.labelSubnetMaskText.Text = "Маска сети:";
            // 
            // labelIpAddressText
            // 
            this.labelIpAddressText.AutoSize = true;
            this.labelIpAddressText.Font = new System.Drawing.Font("Courier New", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.labelIpAddressText.Location = new System.Drawing.Point(24, 19);
            this.labelIpAddressText.Name = "labelIpAddressText";
            this.labelIpAddressText.Size = new System.Drawing.Size(80, 16);
            this.labelIpAddressText.TabIndex = 0;
            this.labelIpAddressText.Text = "IP адрес:";
            // 
            // pictureBoxCompanyLogo
            // 
            this.pictureBoxCompanyLogo.Anchor = System.Windows.Forms.AnchorStyles.None;
            this.pictureBoxCompanyLogo.Image = ((System.Drawing.Image)(resources.GetObject("pictureBoxCompanyLogo.Image")));
            this.pictureBoxCompanyLogo.Location = new System.Drawing.Point(185, 184);
            this.pictureBoxCompanyLogo.Name = "pictureBoxCompanyLogo";
            this.pictureBoxCompanyLogo.Size = new System.Drawing.Size(279, 23);
            this.pictureBoxCompanyLogo.SizeMode = System.Windows.Forms.PictureBoxSizeMode.CenterImage;
            this.pictureBoxCompanyLogo.TabIndex = 6;
            this.pictureBoxCompanyLogo.TabStop = false;
            // 
            // Form1
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(477, 225);
            this.Controls.Add(this.pictureBoxCompanyLogo);
            this.Controls.Add(this.groupBoxDeviceInfo);
            this.Controls.Add(this.groupBoxDevicesList);
            this.Controls.Add(this.mainMenu);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "Form1";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "SYBEZO-290.02 Connect";
            this.Load += new System.EventHandler(this.Form1_Load);
            this.groupBoxDevicesList.ResumeLayout(false);
            this.mainMenu.ResumeLayout(false);
            this.mainMenu.PerformLayout();
            this.groupBoxDeviceInfo.ResumeLayout(false);
            this.groupBoxDeviceInfo.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxCompanyLogo)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.ListBox listDevices;
        private System.Windows.Forms.GroupBox groupBoxDevicesList;
        private System.Windows.Forms.MenuStrip mainMenu;
        private System.Windows.Forms.ToolStripMenuItem searchParameters;
        private System.Windows.Forms.ToolStripMenuItem udpPortSet;
        private System.Windows.Forms.GroupBox groupBoxDeviceInfo;
        private System.Windows.Forms.Label labelGwAddress;
        private System.Windows.Forms.Label labelSubnetMask;
        private System.Windows.Forms.Label labelIpAddress;
        private System.Windows.Forms.Label labelGwAddressText;
        private System.Windows.Forms.Label labelSubnetMaskText;
        private System.Windows.Forms.Label labelIpAddressText;
        private System.Windows.Forms.Button broadcastStop;
        private System.Windows.Forms.Button broadcastStart;
        private System.Windows.Forms.Label labelFwVersion;
        private System.Windows.Forms.Label labelFwVersionText;
        private System.Windows.Forms.Label labelModelNumber;
        private System.Windows.Forms.Label labelModelNumberText;
        private System.Windows.Forms.ToolStripMenuItem menuItemDevice;
        private System.Windows.Forms.ToolStripMenuItem menuItemDeviceSerialNumber;
        private System.Windows.Forms.ToolStripMenuItem menuItemDeviceParametersReset;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator1;
        private System.Windows.Forms.ToolStripMenuItem menuItemDeviceEventMonitor;
        private System.Windows.Forms.Label labelSerialNumber;
        private System.Windows.Forms.Label labelSerialNumberText;
        private System.Windows.Forms.ToolStripMenuItem menuItemDeviceReboot;
        private System.Windows.Forms.ToolStripMenuItem menuItemDeviceNetwork;
        private System.Windows.Forms.ToolStripMenuItem menuItemDeviceNetworkCommon;
        private System.Windows.Forms.ToolStripMenuItem menuItemDeviceNetworkSockets;
        private System.Windows.Forms.ToolStripMenuItem menuItemDeviceEventJournal;
        private System.Windows.Forms.ToolStripMenuItem menuItemDeviceEventJournalUpload;
        private System.Windows.Forms.ToolStripMenuItem menuItemDeviceEventJournalClear;
        private System.Windows.Forms.ToolStripMenuItem menuItemDeviceRTC;
        private System.Windows.Forms.Label labelBattery;
        private System.Windows.Forms.Label labelBatteryText;
        private System.Windows.Forms.ToolStripMenuItem menuItemDeviceReaders;
        private System.Windows.Forms.ToolStripMenuItem menuItemDeviceReadersFormat;
        private System.Windows.Forms.ToolStripMenuItem menuItemDeviceDatabaseId;
        private System.Windows.Forms.ToolStripMenuItem menuItemDeviceDatabaseIdUser;
        private System.Windows.Forms.ToolStripMenuItem menuItemDeviceErrors;
        private System.Windows.Forms.ToolStripMenuItem menuItemDeviceAccessControl;
        private System.Windows.Forms.ToolStripMenuItem menuItemDeviceAccessControlVRemote;
        private System.Windows.Forms.ToolStripMenuItem menuItemDeviceAccessControlTimeouts;
        private System.Windows.Forms.ToolStripMenuItem menuItemDeviceAuxZone;
        private System.Windows.Forms.ToolStripMenuItem menuItemDeviceAuxZoneTimeouts;
        private System.Windows.Forms.ToolStripMenuItem menuItemIndicationPanel;
        private System.Windows.Forms.ToolStripMenuItem menuItemDeviceBarControl;
        private System.Windows.Forms.PictureBox pictureBoxCompanyLogo;
        private System.Windows.Forms.ToolStripMenuItem menuItemHelp;
        private System.Windows.Forms.ToolStripMenuItem menuItemHelpAbout;
    }
}
