/*
 * Dialog that programs a device's serial number: it parses a decimal number, sends it to the
 * Device built in the constructor, then restores default settings and reboots the device. The
 * three commands run in that order, and the first failure stops the sequence with its own status
 * message. _state starts false and becomes true only after all three succeed. Nothing sets it back
 * to false, so the caller can read it after the dialog hides. The Device is deinitialized by the
 * close button and in Dispose.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;

namespace NorveVio
{
    public class FormDeviceSerialNumber : Form
    {
        private System.ComponentModel.IContainer components = null;
        private Device _device;
        public Boolean _state;

        public FormDeviceSerialNumber(int srcPort, int dstPort, string dstAddress, uint id)
        {
            InitializeComponent();
            _state = false;
            this._device = new Device(srcPort, dstPort, dstAddress, id);
        }

        private void FormDeviceSerialNumber_Load(object sender, EventArgs e)
        {
            textBox1.Clear();
            labelStatus.Text = "Готовность";
        }

        private void buttonCancel_Click(object sender, EventArgs e)
        {
            _device.deinit();
            // The form stays alive after hiding; only Dispose releases it.
            this.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.Hide();
        }

        private void buttonSet_Click(object sender, EventArgs e)
        {
            uint serialNumber = 0;
            labelStatus.Text = "";

            try
            {
                // Empty text, non-digits, a minus sign or a value above 4294967295 throws here,
                // which shows the input error and sends nothing.
                serialNumber = System.Convert.ToUInt32(textBox1.Text);
            }
            catch
            {
                labelStatus.Text = "Ошибка ввода!";
                return;
            }

            // On a little-endian host GetBytes yields the low byte first, and the reverse sends
            // the high byte first: 305419896 (0x12345678) goes out as 12 34 56 78.
            byte[] num = BitConverter.GetBytes(serialNumber);
            Array.Reverse(num);

            if (_device.command_factory_number_serial_set(num, num.Length) != Device.STATUS.OK)
            {
                labelStatus.Text = "Ошибка установки!";
                return;
            }

            if (_device.command_factory_settings_default_set() != Device.STATUS.OK)
            {
                labelStatus.Text = "Ошибка сброса!";
                return;
            }

            if (_device.command_common_reboot() != Device.STATUS.OK)
            {
                labelStatus.Text = "Ошибка перезагрузки!";
                return;
            }

            labelStatus.Text = "Готовность";
            _state = true;
        }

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

        #region Код, автоматически созданный конструктором форм Windows

        /// <summary>
        /// Требуемый метод для поддержки конструктора — не изменяйте 
        /// содержимое этого метода с помощью редактора кода.
        /// </summary>
        private void InitializeComponent()
        {
            this.textBox1 = new System.Windows.Forms.TextBox();
            this.buttonSet = new System.Windows.Forms.Button();
            this.buttonCancel = new System.Windows.Forms.Button();
            this.labelStatusText = new System.Windows.Forms.Label();
            this.labelStatus = new System.Windows.Forms.Label();
            this.SuspendLayout();
            // 
            // textBox1
            // 
            this.textBox1.Location = new System.Drawing.Point(12, 12);
            this.textBox1.Name = "textBox1";
            this.textBox1.Size = new System.Drawing.Size(168, 20);
            this.textBox1.TabIndex = 0;
            // 
            // buttonSet
            // 
            this.buttonSet.Location = new System.Drawing.Point(12, 60);
            this.buttonSet.Name = "buttonSet";
            this.buttonSet.Size = new System.Drawing.Size(81, 23);
            this.buttonSet.TabIndex = 1;
            this.buttonSet.Text = "Установить";
            this.buttonSet.UseVisualStyleBackColor = true;
            this.buttonSet.Click += new System.EventHandler(this.buttonSet_Click);
            // 
            // buttonCancel
            // 
            this.buttonCancel.Location = new System.Drawing.Point(99, 60);
            this.buttonCancel.Name = "buttonCancel";
            this.buttonCancel.Size = new System.Drawing.Size(81, 23);
            this.buttonCancel.TabIndex = 3;
            this.buttonCancel.Text = "Закрыть";
            this.buttonCancel.UseVisualStyleBackColor = true;
            this.buttonCancel.Click += new System.EventHandler(this.buttonCancel_Click);
            // 
            // labelStatusText
            // 
            this.labelStatusText.AutoSize = true;
            this.labelStatusText.Location = new System.Drawing.Point(12, 35);
            this.labelStatusText.Name = "labelStatusText";
            this.labelStatusText.Size = new System.Drawing.Size(44, 13);
            this.labelStatusText.TabIndex = 6;
            this.labelStatusText.Text = "Статус:";
            // 
            // labelStatus
            // 
            this.labelStatus.AutoSize = true;
            this.labelStatus.Location = new System.Drawing.Point(53, 35);
            this.labelStatus.Name = "labelStatus";
            this.labelStatus.Size = new System.Drawing.Size(65, 13);
            this.labelStatus.TabIndex = 5;
            this.labelStatus.Text = "Готовность";
            // 
            // FormDeviceSerialNumber
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(191, 97);
            this.ControlBox = false;
            this.Controls.Add(this.labelStatusText);
            this.Controls.Add(this.labelStatus);
            this.Controls.Add(this.buttonCancel);
            this.Controls.Add(this.buttonSet);
            this.Controls.Add(this.textBox1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.Name = "FormDeviceSerialNumber";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Установка серийного номера";
            this.Load += new System.EventHandler(this.FormDeviceSerialNumber_Load);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.TextBox textBox1;
        private System.Windows.Forms.Button buttonSet;
        private System.Windows.Forms.Button buttonCancel;
        private System.Windows.Forms.Label labelStatusText;
        private System.Windows.Forms.Label labelStatus;

    }
}
