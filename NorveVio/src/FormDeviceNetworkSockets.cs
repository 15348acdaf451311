/*
 * Dialog that reads and writes the source port, destination port and destination IPv4 address of
 * the controller's three sockets. Three parallel arrays built in the constructor tie each socket
 * name to its row of text boxes, so data_get and buttonSet_Click work by index. data_get runs on
 * load and on the read button, and it fills the boxes only after every value is read.
 * buttonSet_Click checks every box before sending anything, then sends three commands per socket
 * in row order. The Device opened in the constructor is released by the close button or by
 * Dispose.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Net;
using System.Net.Sockets;
using System.Windows.Forms;

namespace NorveVio
{
    /// <summary>
    /// Диалог параметров сокетов прибора: для каждого сокета (поиск, команды, события) порт
    /// источника, порт назначения и IP адрес назначения. Объект Device освобождается кнопкой
    /// "Закрыть" или в Dispose.
    /// </summary>
    public class FormDeviceNetworkSockets : Form
    {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            if (disposing)
            {
                // Деинициализация и тогда, когда окно закрыто не кнопкой "Закрыть"
                _device.deinit();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.labelSrcPortText = new System.Windows.Forms.Label();
            this.labelDstPortText = new System.Windows.Forms.Label();
            this.labelDstIpAddressText = new System.Windows.Forms.Label();
            this.labelBroadcastText = new System.Windows.Forms.Label();
            this.labelCommandText = new System.Windows.Forms.Label();
            this.labelEventsText = new System.Windows.Forms.Label();
            this.textBoxBroadcastSrcPort = new System.Windows.Forms.TextBox();
            this.textBoxBroadcastDstPort = new System.Windows.Forms.TextBox();
            this.textBoxBroadcastDstIpAddress = new System.Windows.Forms.TextBox();
            this.textBoxCommandSrcPort = new System.Windows.Forms.TextBox();
            this.textBoxCommandDstPort = new System.Windows.Forms.TextBox();
            this.textBoxCommandDstIpAddress = new System.Windows.Forms.TextBox();
            this.textBoxEventsSrcPort = new System.Windows.Forms.TextBox();
            this.textBoxEventsDstPort = new System.Windows.Forms.TextBox();
            this.textBoxEventsDstIpAddress = new System.Windows.Forms.TextBox();
            this.labelStatusText = new System.Windows.Forms.Label();
            this.labelStatus = new System.Windows.Forms.Label();
            this.buttonGet = new System.Windows.Forms.Button();
            this.buttonSet = new System.Windows.Forms.Button();
            this.buttonClose = new System.Windows.Forms.Button();

            this.SuspendLayout();

            // labelSrcPortText
            this.labelSrcPortText.AutoSize = true;
            this.labelSrcPortText.Location = new System.Drawing.Point(107, 9);
            this.labelSrcPortText.Name = "labelSrcPortText";
            this.labelSrcPortText.Size = new System.Drawing.Size(84, 13);
            this.labelSrcPortText.TabIndex = 12;
            this.labelSrcPortText.Text = "Порт источника";

            // labelDstPortText
            this.labelDstPortText.AutoSize = true;
            this.labelDstPortText.Location = new System.Drawing.Point(203, 9);
            this.labelDstPortText.Name = "labelDstPortText";
            this.labelDstPortText.Size = new System.Drawing.Size(90, 13);
            this.labelDstPortText.TabIndex = 13;
            this.labelDstPortText.Text = "Порт назначения";

            // labelDstIpAddressText
            this.labelDstIpAddressText.AutoSize = true;
            this.labelDstIpAddressText.Location = new System.Drawing.Point(299, 9);
            this.labelDstIpAddressText.Name = "labelDstIpAddressText";
            this.labelDstIpAddressText.Size = new System.Drawing.Size(105, 13);
            this.labelDstIpAddressText.TabIndex = 14;
            this.labelDstIpAddressText.Text = "IP адрес назначения";

            // labelBroadcastText
            this.labelBroadcastText.AutoSize = true;
            this.labelBroadcastText.Location = new System.Drawing.Point(12, 31);
            this.labelBroadcastText.Name = "labelBroadcastText";
            this.labelBroadcastText.Size = new System.Drawing.Size(78, 13);
            this.labelBroadcastText.TabIndex = 15;
            this.labelBroadcastText.Text = "Сокет поиска:";

            // labelCommandText
            this.labelCommandText.AutoSize = true;
            this.labelCommandText.Location = new System.Drawing.Point(12, 57);
            this.labelCommandText.Name = "labelCommandText";
            this.labelCommandText.Size = new System.Drawing.Size(81, 13);
            this.labelCommandText.TabIndex = 16;
            this.labelCommandText.Text = "Сокет команд:";

            // labelEventsText
            this.labelEventsText.AutoSize = true;
            this.labelEventsText.Location = new System.Drawing.Point(12, 83);
            this.labelEventsText.Name = "labelEventsText";
            this.labelEventsText.Size = new System.Drawing.Size(85, 13);
            this.labelEventsText.TabIndex = 17;
            this.labelEventsText.Text = "Сокет событий:";

            // textBoxBroadcastSrcPort
            this.textBoxBroadcastSrcPort.Location = new System.Drawing.Point(110, 28);
            this.textBoxBroadcastSrcPort.Name = "textBoxBroadcastSrcPort";
            this.textBoxBroadcastSrcPort.Size = new System.Drawing.Size(90, 20);
            this.textBoxBroadcastSrcPort.TabIndex = 0;

            // textBoxBroadcastDstPort
            this.textBoxBroadcastDstPort.Location = new System.Drawing.Point(206, 28);
            this.textBoxBroadcastDstPort.Name = "textBoxBroadcastDstPort";
            this.textBoxBroadcastDstPort.Size = new System.Drawing.Size(90, 20);
            this.textBoxBroadcastDstPort.TabIndex = 1;

            // textBoxBroadcastDstIpAddress
            this.textBoxBroadcastDstIpAddress.Location = new System.Drawing.Point(302, 28);
            this.textBoxBroadcastDstIpAddress.Name = "textBoxBroadcastDstIpAddress";
            this.textBoxBroadcastDstIpAddress.Size = new System.Drawing.Size(110, 20);
            this.textBoxBroadcastDstIpAddress.TabIndex = 2;

            // textBoxCommandSrcPort
            this.textBoxCommandSrcPort.Location = new System.Drawing.Point(110, 54);
            this.textBoxCommandSrcPort.Name = "textBoxCommandSrcPort";
            this.textBoxCommandSrcPort.Size = new System.Drawing.Size(90, 20);
            this.textBoxCommandSrcPort.TabIndex = 3;

            // textBoxCommandDstPort
            this.textBoxCommandDstPort.Location = new System.Drawing.Point(206, 54);
            this.textBoxCommandDstPort.Name = "textBoxCommandDstPort";
            this.textBoxCommandDstPort.Size = new System.Drawing.Size(90, 20);
            this.textBoxCommandDstPort.TabIndex = 4;

            // textBoxCommandDstIpAddress
            this.textBoxCommandDstIpAddress.Location = new System.Drawing.Point(302, 54);
            this.textBoxCommandDstIpAddress.Name = "textBoxCommandDstIpAddress";
            this.textBoxCommandDstIpAddress.Size = new System.Drawing.Size(110, 20);
            this.textBoxCommandDstIpAddress.TabIndex = 5;

            // textBoxEventsSrcPort
            this.textBoxEventsSrcPort.Location = new System.Drawing.Point(110, 80);
            this.textBoxEventsSrcPort.Name = "textBoxEventsSrcPort";
            this.textBoxEventsSrcPort.Size = new System.Drawing.Size(90, 20);
            this.textBoxEventsSrcPort.TabIndex = 6;

            // textBoxEventsDstPort
            this.textBoxEventsDstPort.Location = new System.Drawing.Point(206, 80);
            this.textBoxEventsDstPort.Name = "textBoxEventsDstPort";
            this.textBoxEventsDstPort.Size = new System.Drawing.Size(90, 20);
            this.textBoxEventsDstPort.TabIndex = 7;

            // textBoxEventsDstIpAddress
            this.textBoxEventsDstIpAddress.Location = new System.Drawing.Point(302, 80);
            this.textBoxEventsDstIpAddress.Name = "textBoxEventsDstIpAddress";
            this.textBoxEventsDstIpAddress.Size = new System.Drawing.Size(110, 20);
            this.textBoxEventsDstIpAddress.TabIndex = 8;

            // labelStatusText
            this.labelStatusText.AutoSize = true;
            this.labelStatusText.Location = new System.Drawing.Point(12, 109);
            this.labelStatusText.Name = "labelStatusText";
            this.labelStatusText.Size = new System.Drawing.Size(44, 13);
            this.labelStatusText.TabIndex = 18;
            this.labelStatusText.Text = "Статус:";

            // labelStatus
            this.labelStatus.AutoSize = true;
            this.labelStatus.Location = new System.Drawing.Point(62, 109);
            this.labelStatus.Name = "labelStatus";
            this.labelStatus.Size = new System.Drawing.Size(65, 13);
            this.labelStatus.TabIndex = 19;
            this.labelStatus.Text = "Готовность";

            // buttonGet
            this.buttonGet.Location = new System.Drawing.Point(12, 132);
            this.buttonGet.Name = "buttonGet";
            this.buttonGet.Size = new System.Drawing.Size(90, 23);
            this.buttonGet.TabIndex = 9;
            this.buttonGet.Text = "Получить";
            this.buttonGet.UseVisualStyleBackColor = true;
            this.buttonGet.Click += new System.EventHandler(this.buttonGet_Click);

            // buttonSet
            this.buttonSet.Location = new System.Drawing.Point(108, 132);
            this.buttonSet.Name = "buttonSet";
            this.buttonSet.Size = new System.Drawing.Size(90, 23);
            this.buttonSet.TabIndex = 10;
            this.buttonSet.Text = "Установить";
            this.buttonSet.UseVisualStyleBackColor = true;
            this.buttonSet.Click += new System.EventHandler(this.buttonSet_Click);

            // buttonClose
            this.buttonClose.Location = new System.Drawing.Point(322, 132);
            this.buttonClose.Name = "buttonClose";
            this.buttonClose.Size = new System.Drawing.Size(90, 23);
            this.buttonClose.TabIndex = 11;
            this.buttonClose.Text = "Закрыть";
            this.buttonClose.UseVisualStyleBackColor = true;
            this.buttonClose.Click += new System.EventHandler(this.buttonClose_Click);

            // FormDeviceNetworkSockets
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(425, 167);
            this.ControlBox = false;
            this.Controls.Add(this.buttonClose);
            this.Controls.Add(this.buttonSet);
            this.Controls.Add(this.buttonGet);
            this.Controls.Add(this.labelStatus);
            this.Controls.Add(this.labelStatusText);
            this.Controls.Add(this.textBoxEventsDstIpAddress);
            this.Controls.Add(this.textBoxEventsDstPort);
            this.Controls.Add(this.textBoxEventsSrcPort);
            this.Controls.Add(this.textBoxCommandDstIpAddress);
            this.Controls.Add(this.textBoxCommandDstPort);
            this.Controls.Add(this.textBoxCommandSrcPort);
            this.Controls.Add(this.textBoxBroadcastDstIpAddress);
            this.Controls.Add(this.textBoxBroadcastDstPort);
            this.Controls.Add(this.textBoxBroadcastSrcPort);
            this.Controls.Add(this.labelEventsText);
            this.Controls.Add(this.labelCommandText);
            this.Controls.Add(this.labelBroadcastText);
            this.Controls.Add(this.labelDstIpAddressText);
            this.Controls.Add(this.labelDstPortText);
            this.Controls.Add(this.labelSrcPortText);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.Name = "FormDeviceNetworkSockets";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Сетевой интерфейс. Параметры сокетов";
            this.Load += new System.EventHandler(this.FormDeviceNetworkSockets_Load);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private Label labelSrcPortText;
        private Label labelDstPortText;
        private Label labelDstIpAddressText;
        private Label labelBroadcastText;
        private Label labelCommandText;
        private Label labelEventsText;
        private TextBox textBoxBroadcastSrcPort;
        private TextBox textBoxBroadcastDstPort;
        private TextBox textBoxBroadcastDstIpAddress;
        private TextBox textBoxCommandSrcPort;
        private TextBox textBoxCommandDstPort;
        private TextBox textBoxCommandDstIpAddress;
        private TextBox textBoxEventsSrcPort;
        private TextBox textBoxEventsDstPort;
        private TextBox textBoxEventsDstIpAddress;
        private Label labelStatusText;
        private Label labelStatus;
        private Button buttonGet;
        private Button buttonSet;
        private Button buttonClose;

        // Объект обмена с прибором
        private Device _device = null;

        // Сокеты прибора и их поля ввода, по одному элементу на строку формы
        private Device.SOCKET_NAMES[] _sockets;
        /// <summary>
        /// Index i in each of these arrays is the same socket as _sockets[i]; reordering one array
        /// without the others mixes up rows and sockets.
        /// </summary>
        private TextBox[] _textBoxesSrcPort;
        private TextBox[] _textBoxesDstPort;
        private TextBox[] _textBoxesDstIpAddress;

        // Конструктор
        public FormDeviceNetworkSockets(int srcPort, int dstPort, string dstAddress, uint id)
        {
            InitializeComponent();
            _device = new Device(srcPort, dstPort, dstAddress, id);

            // The order matches the rows from top to bottom, and the byte value of each name is
            // what the socket commands take.
            _sockets = new Device.SOCKET_NAMES[] { Device.SOCKET_NAMES.BROADCAST, Device.SOCKET_NAMES.COMMAND, Device.SOCKET_NAMES.EVENTS };
            _textBoxesSrcPort = new TextBox[] { textBoxBroadcastSrcPort, textBoxCommandSrcPort, textBoxEventsSrcPort };
            _textBoxesDstPort = new TextBox[] { textBoxBroadcastDstPort, textBoxCommandDstPort, textBoxEventsDstPort };
            _textBoxesDstIpAddress = new TextBox[] { textBoxBroadcastDstIpAddress, textBoxCommandDstIpAddress, textBoxEventsDstIpAddress };
        }

        // Первоначальная загрузка данных
        private void FormDeviceNetworkSockets_Load(object sender, EventArgs e)
        {
            // Reading at load means the dialog opens either with the controller's values or with
            // the error status and empty boxes.
            if (data_get())
            {
                labelStatus.Text = "Готовность";
            }
            else
            {
                labelStatus.Text = "Ошибка получения параметров!";
            }
        }

        // Считать текущие данные с прибора
        private void buttonGet_Click(object sender, EventArgs e)
        {
            labelStatus.Text = "";

            if (data_get())
            {
                labelStatus.Text = "Готовность";
            }
            else
            {
                labelStatus.Text = "Ошибка получения параметров!";
            }
        }

        // Установить текущие данные в приборе
        private void buttonSet_Click(object sender, EventArgs e)
        {
            labelStatus.Text = "";

            // Сначала разбираются все поля: при ошибке ввода в прибор не уходит ничего
            UInt16[] srcPorts = new UInt16[_sockets.Length];
            UInt16[] dstPorts = new UInt16[_sockets.Length];
            byte[][] dstIpAddresses = new byte[_sockets.Length][];
            for (int i = 0; i < _sockets.Length; i++)
            {
                try
                {
                    // An empty box, non-digits, a negative number or a value above 65535 all throw
                    // and end up in the catch.
                    srcPorts[i] = Convert.ToUInt16(_textBoxesSrcPort[i].Text);
                    dstPorts[i] = Convert.ToUInt16(_textBoxesDstPort[i].Text);
                }
                catch
                {
                    labelStatus.Text = "Ошибка ввода данных!";
                    return;
                }

                // Только полный адрес IPv4 (4 байта), который читается обратно тем же текстом
                IPAddress dstIpAddress;
                if (!IPAddress.TryParse(_textBoxesDstIpAddress[i].Text, out dstIpAddress) ||
                    dstIpAddress.AddressFamily != AddressFamily.InterNetwork ||
                    dstIpAddress.ToString() != _textBoxesDstIpAddress[i].Text)
                {
                    labelStatus.Text = "Ошибка ввода данных!";
                    return;
                }
                dstIpAddresses[i] = dstIpAddress.GetAddressBytes();
            }

            // Отправка по сокетам: порт источника, порт назначения, адрес назначения.
            // Значения, отправленные до ошибки, остаются в приборе.
            for (int i = 0; i < _sockets.Length; i++)
            {
                byte socket = (byte)_sockets[i];
                // The || chain stops at the first failure. If the COMMAND destination port fails,
                // BROADCAST is fully written, COMMAND keeps its new source port, and EVENTS is
                // untouched.
                if (_device.command_network_sockets_socket_source_port_set(socket, srcPorts[i]) != Device.STATUS.OK ||
                    _device.command_network_sockets_socket_destination_port_set(socket, dstPorts[i]) != Device.STATUS.OK ||
                    _device.command_network_sockets_socket_destination_ip_address_set(socket, dstIpAddresses[i], dstIpAddresses[i].Length) != Device.STATUS.OK)
                {
                    labelStatus.Text = "Ошибка установки параметров!";
                    return;
                }
            }

            labelStatus.Text = "Готовность";
        }

        // Закрыть окно
        private void buttonClose_Click(object sender, EventArgs e)
        {
            // Деинициализация
            _device.deinit();

            DialogResult = DialogResult.OK;
            // Hide keeps the form object; its Dispose calls deinit again when the owner disposes
            // it.
            this.Hide();
        }

        // Читать данные из прибора и записать в форму
        private bool data_get()
        {
            // Поля заполняются, только если прочитаны все значения всех сокетов
            UInt16[] srcPorts = new UInt16[_sockets.Length];
            UInt16[] dstPorts = new UInt16[_sockets.Length];
            byte[][] dstIpAddresses = new byte[_sockets.Length][];
            for (int i = 0; i < _sockets.Length; i++)
            {
                byte socket = (byte)_sockets[i];
                // A fresh 4-byte buffer per socket, and its length is the size asked of the
                // address read.
                dstIpAddresses[i] = new byte[4];
                if (_device.command_network_sockets_socket_source_port_get(socket, ref srcPorts[i]) != Device.STATUS.OK ||
                    _device.command_network_sockets_socket_destination_port_get(socket, ref dstPorts[i]) != Device.STATUS.OK ||
                    _device.command_network_sockets_socket_destination_ip_address_get(socket, ref dstIpAddresses[i], dstIpAddresses[i].Length) != Device.STATUS.OK)
                {
                    // Returning before the output loop leaves every box with its earlier text.
                    return false;
                }
            }

            // Вывод данных
            for (int i = 0; i < _sockets.Length; i++)
            {
                _textBoxesSrcPort[i].Text = srcPorts[i].ToString();
                _textBoxesDstPort[i].Text = dstPorts[i].ToString();
                _textBoxesDstIpAddress[i].Text = new IPAddress(dstIpAddresses[i]).ToString();
            }
            return true;
        }
    }
}
