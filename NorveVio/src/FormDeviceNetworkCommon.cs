/*
 * Reads and writes the device's IPv4 address, subnet mask and gateway through one Device object
 * and shows them as three dotted-decimal text boxes. On load and on the Get button, data_get asks
 * the device for each value in turn as four bytes and fills the boxes. It stops at the first
 * failed request. The Set button checks all three boxes before anything is sent, then sends the
 * address, mask and gateway in that order, each as four bytes. Every outcome is shown as text in
 * the status label.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using System.Net;
using System.Net.Sockets;

namespace NorveVio
{
    /// <summary>
    /// Dialog for the device's IPv4 address, subnet mask and gateway. It owns one Device, created
    /// in the constructor and released by the Close button or in Dispose.
    /// </summary>
    public class FormDeviceNetworkCommon : Form
    {
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// The container and the Device are touched only when disposing is true; a finalizer call,
        /// with disposing false, goes straight to the base class.
        /// </summary>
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
        
        /// <summary>
        /// Builds the fixed-size dialog with three labelled text boxes, a status line and the Get,
        /// Set and Close buttons, and hooks the Load event to the first read from the device.
        /// </summary>
        private void InitializeComponent()
        {
            this.labelIpAddressText = new System.Windows.Forms.Label();
            this.labelGwAddressText = new System.Windows.Forms.Label();
            this.labelSubnetMaskText = new System.Windows.Forms.Label();
            this.labelStatusText = new System.Windows.Forms.Label();
            this.labelStatus = new System.Windows.Forms.Label();
            this.buttonClose = new System.Windows.Forms.Button();
            this.buttonGet = new System.Windows.Forms.Button();
            this.buttonSet = new System.Windows.Forms.Button();
            this.textBoxIpAddress = new System.Windows.Forms.TextBox();
            this.textBoxSubnetMask = new System.Windows.Forms.TextBox();
            this.textBoxGwAddress = new System.Windows.Forms.TextBox();
            
            this.SuspendLayout();

            // labelIpAddressText
            this.labelIpAddressText.AutoSize = true;
            this.labelIpAddressText.Location = new System.Drawing.Point(37, 9);
            this.labelIpAddressText.Name = "labelIpAddressText";
            this.labelIpAddressText.Size = new System.Drawing.Size(53, 13);
            this.labelIpAddressText.TabIndex = 0;
            this.labelIpAddressText.Text = "IP адрес:";
            
            // labelGwAddressText
            this.labelGwAddressText.AutoSize = true;
            this.labelGwAddressText.Location = new System.Drawing.Point(12, 57);
            this.labelGwAddressText.Name = "labelGwAddressText";
            this.labelGwAddressText.Size = new System.Drawing.Size(78, 13);
            this.labelGwAddressText.TabIndex = 1;
            this.labelGwAddressText.Text = "Адрес шлюза:";
            
            // labelSubnetMaskText
            this.labelSubnetMaskText.AutoSize = true;
            this.labelSubnetMaskText.Location = new System.Drawing.Point(47, 33);
            this.labelSubnetMaskText.Name = "labelSubnetMaskText";
            this.labelSubnetMaskText.Size = new System.Drawing.Size(43, 13);
            this.labelSubnetMaskText.TabIndex = 2;
            this.labelSubnetMaskText.Text = "Маска:";
            
            // labelStatusText
            this.labelStatusText.AutoSize = true;
            this.labelStatusText.Location = new System.Drawing.Point(46, 82);
            this.labelStatusText.Name = "labelStatusText";
            this.labelStatusText.Size = new System.Drawing.Size(44, 13);
            this.labelStatusText.TabIndex = 3;
            this.labelStatusText.Text = "Статус:";

            //labelStatus
            this.labelStatus.AutoSize = true;
            this.labelStatus.Location = new System.Drawing.Point(96, 82);
            this.labelStatus.Name = "labelStatus";
            this.labelStatus.Size = new System.Drawing.Size(65, 13);
            this.labelStatus.TabIndex = 4;
            this.labelStatus.Text = "Готовность";

            // buttonClose
            this.buttonClose.Location = new System.Drawing.Point(204, 107);
            this.buttonClose.Name = "buttonClose";
            this.buttonClose.Size = new System.Drawing.Size(90, 23);
            this.buttonClose.TabIndex = 6;
            this.buttonClose.Text = "Закрыть";
            this.buttonClose.UseVisualStyleBackColor = true;
            this.buttonClose.Click += new System.EventHandler(this.buttonClose_Click);

            // buttonGet
            this.buttonGet.Location = new System.Drawing.Point(12, 107);
            this.buttonGet.Name = "buttonGet";
            this.buttonGet.Size = new System.Drawing.Size(90, 23);
            this.buttonGet.TabIndex = 7;
            this.buttonGet.Text = "Получить";
            this.buttonGet.UseVisualStyleBackColor = true;
            this.buttonGet.Click += new System.EventHandler(this.buttonGet_Click);

            // buttonSet
            this.buttonSet.Location = new System.Drawing.Point(108, 107);
            this.buttonSet.Name = "buttonSet";
            this.buttonSet.Size = new System.Drawing.Size(90, 23);
            this.buttonSet.TabIndex = 8;
            this.buttonSet.Text = "Установить";
            this.buttonSet.UseVisualStyleBackColor = true;
            this.buttonSet.Click += new System.EventHandler(this.buttonSet_Click);

            // textBoxIpAddress
            this.textBoxIpAddress.Location = new System.Drawing.Point(96, 6);
            this.textBoxIpAddress.Name = "textBoxIpAddress";
            this.textBoxIpAddress.Size = new System.Drawing.Size(198, 20);
            this.textBoxIpAddress.TabIndex = 9;

            // textBoxSubnetMask
            this.textBoxSubnetMask.Location = new System.Drawing.Point(96, 30);
            this.textBoxSubnetMask.Name = "textBoxSubnetMask";
            this.textBoxSubnetMask.Size = new System.Drawing.Size(198, 20);
            this.textBoxSubnetMask.TabIndex = 10;

            // textBoxGwAddress
            this.textBoxGwAddress.Location = new System.Drawing.Point(96, 54);
            this.textBoxGwAddress.Name = "textBoxGwAddress";
            this.textBoxGwAddress.Size = new System.Drawing.Size(198, 20);
            this.textBoxGwAddress.TabIndex = 11;
            
            // FormDeviceNetworkCommon
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(307, 142);
            this.ControlBox = false;
            this.Controls.Add(this.textBoxGwAddress);
            this.Controls.Add(this.textBoxSubnetMask);
            this.Controls.Add(this.textBoxIpAddress);
            this.Controls.Add(this.buttonSet);
            this.Controls.Add(this.buttonGet);
            this.Controls.Add(this.buttonClose);
            this.Controls.Add(this.labelStatus);
            this.Controls.Add(this.labelStatusText);
            this.Controls.Add(this.labelSubnetMaskText);
            this.Controls.Add(this.labelGwAddressText);
            this.Controls.Add(this.labelIpAddressText);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.Name = "FormDeviceNetworkCommon";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Сетевой интерфейс. Общие параметры";
            this.Load += new System.EventHandler(this.FormDeviceNetworkCommon_Load);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private Label labelIpAddressText;
        private Label labelGwAddressText;
        private Label labelSubnetMaskText;
        private Label labelStatusText;
        private Label labelStatus;
        private Button buttonClose;
        private Button buttonGet;
        private Button buttonSet;
        private TextBox textBoxIpAddress;
        private TextBox textBoxSubnetMask;
        private TextBox textBoxGwAddress;

        // Объект обмена с прибором
        private Device _device = null;

        // Конструктор
        public FormDeviceNetworkCommon(int srcPort, int dstPort, string dstAddress, uint id)
        {
            InitializeComponent();
            // The Device is created after the controls exist, so the Load handler and every button
            // handler can use _device right away.
            _device = new Device(srcPort, dstPort, dstAddress, id);
        }
        
        // Первоначальная загрузка данных
        private void FormDeviceNetworkCommon_Load(object sender, System.EventArgs e)
        {
			// Load fires before the dialog is first shown, so the boxes open either with the
			// device's current values or with the read-error text.
			if (data_get())
			{
				labelStatus.Text = "Готовность";
			}
			else
			{
				labelStatus.Text = "Ошибка получения параметров!";
			}
		}
		
		// Считать текущие данные с прибора.
		private void buttonGet_Click(object sender, System.EventArgs e)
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
		
        // Установить текущие данные в приборе.
        private void buttonSet_Click(object sender, System.EventArgs e)
        {
            labelStatus.Text = "";

            // Только полный адрес IPv4: TryParse принимает и IPv6, и неполный адрес ("10.1" даёт
            // 10.0.0.1), поэтому адрес должен читаться обратно тем же текстом.
            IPAddress ipAddress;
            try
            {
                if (!IPAddress.TryParse(textBoxIpAddress.Text, out ipAddress) ||
                    ipAddress.AddressFamily != AddressFamily.InterNetwork || ipAddress.ToString() != textBoxIpAddress.Text)
                {
                    labelStatus.Text = "Ошибка ввода данных!";
                    return;
                }
            }
            catch
            {
                // Any exception raised while parsing is reported the same way as a rejected text,
                // and nothing is sent to the device.
                labelStatus.Text = "Ошибка ввода данных!";
                return;
            }

            IPAddress subnetMask;
            try
            {
                if (!IPAddress.TryParse(textBoxSubnetMask.Text, out subnetMask) ||
                    subnetMask.AddressFamily != AddressFamily.InterNetwork || subnetMask.ToString() != textBoxSubnetMask.Text)
                {
                    labelStatus.Text = "Ошибка ввода данных!";
                    return;
                }
            }
            catch
            {
                labelStatus.Text = "Ошибка ввода данных!";
                return;
            }

            IPAddress gwAddress;
            try
            {
                if (!IPAddress.TryParse(textBoxGwAddress.Text, out gwAddress) ||
                    gwAddress.AddressFamily != AddressFamily.InterNetwork || gwAddress.ToString() != textBoxGwAddress.Text)
                {
                    labelStatus.Text = "Ошибка ввода данных!";
                    return;
                }
            }
            catch
            {
                labelStatus.Text = "Ошибка ввода данных!";
                return;
            }

            byte[] bytesIpAddress = ipAddress.GetAddressBytes();
            byte[] bytesSubnetMask = subnetMask.GetAddressBytes();
            byte[] bytesGwAddress = gwAddress.GetAddressBytes();

            // Отправка IP-адреса
            if (_device.command_network_common_ip_address_set(bytesIpAddress, bytesIpAddress.Length) != Device.STATUS.OK)
            {
                labelStatus.Text = "Ошибка установки параметров!";
                return;
            }

            // Отправка маски подсети
            if (_device.command_network_common_subnet_mask_set(bytesSubnetMask, bytesSubnetMask.Length) != Device.STATUS.OK)
            {
                // Sends are not undone. If the mask or gateway send fails, the IP address already
                // sent stays written on the device.
                labelStatus.Text = "Ошибка установки параметров!";
                return;
            }

            // Отправка адреса шлюза
            if (_device.command_network_common_gateway_address_set(bytesGwAddress, bytesGwAddress.Length) != Device.STATUS.OK)
            {
                labelStatus.Text = "Ошибка установки параметров!";
                return;
            }

            // The ready text appears only after all three sends have returned OK.
            labelStatus.Text = "Готовность";
        }

        // Закрыть окно
        private void buttonClose_Click(object sender, System.EventArgs e)
        {
            // Деинициализация
            _device.deinit();

            // Setting DialogResult ends the modal loop of a form shown with ShowDialog. Hide
            // leaves the form undisposed, so its later Dispose still runs the cleanup above.
            DialogResult = DialogResult.OK;
            this.Hide();
        }

        // Читать данные из прибора и записать в форму
        private bool data_get()
        {
            Device.STATUS result;
            // Each buffer holds the four bytes of one IPv4 value, and its length is passed with it
            // as the expected size.
            byte[] ipAddress = new byte[4];
            byte[] subnetMask = new byte[4];
            byte[] gwAddress = new byte[4];

            // Чтение IP-адреса
            result = _device.command_network_common_ip_address_get(ref ipAddress, ipAddress.Length);
            // A failed read returns at once. All three boxes keep their previous text, because
            // they are written only after every read succeeds.
            if (result != Device.STATUS.OK)
            {
                return false;
            }

            // Чтение маски подсети
            result = _device.command_network_common_subnet_mask_get(ref subnetMask, subnetMask.Length);
            if (result != Device.STATUS.OK)
            {
                return false;
            }

            // Чтение адреса шлюза
            result = _device.command_network_common_gateway_address_get(ref gwAddress, gwAddress.Length);
            if (result != Device.STATUS.OK)
            {
                return false;
            }

            // Вывод данных
            textBoxIpAddress.Text = ipAddress[0].ToString() + "." +
                                    ipAddress[1].ToString() + "." +
                                    ipAddress[2].ToString() + "." +
                                    ipAddress[3].ToString();
            // The dotted-decimal text built here matches what IPAddress.ToString gives for IPv4,
            // so values just read pass the round-trip check in buttonSet_Click unchanged.
            textBoxSubnetMask.Text = subnetMask[0].ToString() + "." +
                                     subnetMask[1].ToString() + "." +
                                     subnetMask[2].ToString() + "." +
                                     subnetMask[3].ToString();
            textBoxGwAddress.Text = gwAddress[0].ToString() + "." +
                                    gwAddress[1].ToString() + "." +
                                    gwAddress[2].ToString() + "." +
                                    gwAddress[3].ToString();
            // Returns true only when all three reads returned OK.
            return true;
        }
    }
}
