/*
 * Writes a serial number to the device, then resets the device to factory settings and reboots it,
 * all from one press of Set. The number is typed as an unsigned decimal and sent as four bytes,
 * most significant byte first. _state becomes true only when all three commands succeed. The
 * Device is deinitialized by the Close button.
 */
using System;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Text;
using System.Windows.Forms;

namespace NorveVio
{
    public class FormDeviceSerialNumber : Form
    {
        // Если записаны новые данные, состояние будет true
        public bool _state;
        private Device _device = null;

        #region Конструктор UI формы.

        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.textBox1 = new System.Windows.Forms.TextBox();
            this.buttonSet = new System.Windows.Forms.Button();
            this.buttonCancel = new System.Windows.Forms.Button();
            this.labelStatusText = new System.Windows.Forms.Label();
            this.labelStatus = new System.Windows.Forms.Label();
            this.SuspendLayout();
            
            // textBox1
            this.textBox1.Location = new System.Drawing.Point(12, 12);
            this.textBox1.Name = "textBox1";
            this.textBox1.Size = new System.Drawing.Size(168, 20);
            this.textBox1.TabIndex = 0;
            
            // buttonSet
            this.buttonSet.Location = new System.Drawing.Point(12, 60);
            this.buttonSet.Name = "buttonSet";
            this.buttonSet.Size = new System.Drawing.Size(81, 23);
            this.buttonSet.TabIndex = 1;
            this.buttonSet.Text = "Установить";
            this.buttonSet.UseVisualStyleBackColor = true;
            this.buttonSet.Click += new System.EventHandler(this.buttonSet_Click);
            
            // buttonCancel
            this.buttonCancel.Location = new System.Drawing.Point(99, 60);
            this.buttonCancel.Name = "buttonCancel";
            this.buttonCancel.Size = new System.Drawing.Size(81, 23);
            this.buttonCancel.TabIndex = 3;
            this.buttonCancel.Text = "Закрыть";
            this.buttonCancel.UseVisualStyleBackColor = true;
            this.buttonCancel.Click += new System.EventHandler(this.buttonCancel_Click);
            
            // labelStatusText
            this.labelStatusText.AutoSize = true;
            this.labelStatusText.Location = new System.Drawing.Point(12, 35);
            this.labelStatusText.Name = "labelStatusText";
            this.labelStatusText.Size = new System.Drawing.Size(44, 13);
            this.labelStatusText.TabIndex = 6;
            this.labelStatusText.Text = "Статус:";
            
            // labelStatus
            this.labelStatus.AutoSize = true;
            this.labelStatus.Location = new System.Drawing.Point(53, 35);
            this.labelStatus.Name = "labelStatus";
            this.labelStatus.Size = new System.Drawing.Size(65, 13);
            this.labelStatus.TabIndex = 5;
            this.labelStatus.Text = "Готовность";
            
            // FormDeviceSerialNumber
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

        private TextBox textBox1;
        private Button buttonSet;
        private Button buttonCancel;
        private Label labelStatusText;
        private Label labelStatus;

        #endregion
        
        // Конструктор
        public FormDeviceSerialNumber(int srcPort, int dstPort, string dstAddress, uint id)
        {
            InitializeComponent();
            _state = false;
            _device = new Device(srcPort, dstPort, dstAddress, id);
        }

        // Обработчик загрузки формы
        private void FormDeviceSerialNumber_Load(object sender, System.EventArgs e)
        {
            // The box is cleared on every load, and nothing is read from the device.
            textBox1.Clear();
            labelStatus.Text = "Готовность";
        }

        // Обработчик кнопки закрыть
        private void buttonCancel_Click(object sender, System.EventArgs e)
        {
            // Деинициализация
            _device.deinit();
            DialogResult = DialogResult.OK;
            this.Hide();
        }

        // Обработчик кнопки установить
        private void buttonSet_Click(object sender, System.EventArgs e)
        {
            uint serial = 0;
            labelStatus.Text = "";
            Device.STATUS result;

            // Проверка параметра
            try { serial = Convert.ToUInt32(textBox1.Text); }
            catch
            {
                // Convert.ToUInt32 rejects an empty box, non-digits, a negative number or anything
                // above 4294967295. In that case no command is sent.
                labelStatus.Text = "Ошибка ввода!";
                return;
            }

            // Отправка данных
            byte[] bytes = new byte[4];
            // For example, 1000 gives {0xE8, 0x03, 0x00, 0x00} on a little-endian host and {0x00,
            // 0x00, 0x03, 0xE8} after the reverse below.
            bytes = BitConverter.GetBytes(serial);

            // Конвертируем LE в BigEndian
            Array.Reverse(bytes);
            result = _device.command_factory_number_serial_set(bytes, bytes.Length);
            if (result != Device.STATUS.OK)
            {
                labelStatus.Text = "Ошибка установки!";
                return;
            }

            // Сброс в заводские настройки
            result = _device.command_factory_settings_default_set();
            // The reset runs only after the number was accepted, and the reboot only after the
            // reset. Each failure stops the sequence with its own status text, and _state stays
            // false.
            if (result != Device.STATUS.OK)
            {
                labelStatus.Text = "Ошибка сброса!";
                return;
            }

            // Перезагрузка
            result = _device.command_common_reboot();
            if (result != Device.STATUS.OK)
            {
                labelStatus.Text = "Ошибка перезагрузки!";
                return;
            }

            labelStatus.Text = "Готовность";
            // Set only after the reboot command returns OK; the constructor starts it at false.
            _state = true;
        }
    }
}
