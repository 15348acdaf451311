/*
 * Reads and writes a byte pass state for directions 0 and 1 of one device through its own Device.
 * Load and the Get button both run data_get, which reads direction 0 then direction 1 and fills
 * the two text boxes only when both reads succeed. Set parses both boxes as bytes before sending
 * anything, then writes direction 0 and then direction 1, stopping at the first failed command.
 * The status label shows ready or the error of the step that stopped.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace NorveVio
{
    /// <summary>
    /// Виртуальный ПДУ: состояние прохода по ПДУ для направлений 0 и 1. Состояние вводится и
    /// выводится числом (байт), без названий значений. Окно владеет одним Device, который
    /// освобождается кнопкой "Закрыть" или в Dispose.
    /// </summary>
    public class FormMenuItemDeviceAccessControlVRemote : Form
    {
        // Объект обмена с прибором
        private Device _device = null;

        // Конструктор
        public FormMenuItemDeviceAccessControlVRemote(int srcPort, int dstPort, string dstAddress, uint id)
        {
            InitializeComponent();
            // The Device must exist before Load fires, because the Load handler reads from it at
            // once.
            _device = new Device(srcPort, dstPort, dstAddress, id);
        }

        // Обработчик загрузки данных
        private void FormMenuItemDeviceAccessControlVRemote_Load(object sender, System.EventArgs e)
        {
            labelStatus.Text = "";

            // Fetching here makes the boxes show the device's current values as soon as the window
            // opens.
            if (data_get())
            {
                labelStatus.Text = "Готовность";
            }
            else
            {
                labelStatus.Text = "Ошибка получения параметров!";
            }
        }

        // Обработчик кнопки GET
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

        // Обработчик кнопки SET
        private void buttonSet_Click(object sender, System.EventArgs e)
        {
            Byte passState0;
            Byte passState1;
            labelStatus.Text = "";

            // Оба поля разбираются до отправки: при ошибке ввода на прибор ничего не уходит.
            try { passState0 = Convert.ToByte(textBoxDirection0.Text); }
            catch
            {
                labelStatus.Text = "Ошибка ввода данных!";
                return;
            }

            // Convert.ToByte accepts 0 to 255, so "7" gives 7, while "256" or "-1" overflows and
            // "a" is no number; each ends in the catch.
            try { passState1 = Convert.ToByte(textBoxDirection1.Text); }
            catch
            {
                labelStatus.Text = "Ошибка ввода данных!";
                return;
            }

            // Установка состояния прохода, направление 0
            if (_device.command_pass_control_remote_pass_state_set(0, passState0) != Device.STATUS.OK)
            {
                // A failure here stops before direction 1, so nothing on the device has changed.
                labelStatus.Text = "Ошибка установки параметров!";
                return;
            }

            // Установка состояния прохода, направление 1
            if (_device.command_pass_control_remote_pass_state_set(1, passState1) != Device.STATUS.OK)
            {
                // Direction 0 has already been written at this point, so a failure here leaves the
                // device with only the first new value.
                labelStatus.Text = "Ошибка установки параметров!";
                return;
            }

            labelStatus.Text = "Готовность";
        }

        // Обработчик кнопки закрытия окна
        private void buttonClose_Click(object sender, System.EventArgs e)
        {
            // Деинициализация
            _device.deinit();

            // OK carries no data; the form is hidden, not disposed, and Dispose later releases the
            // Device again.
            DialogResult = DialogResult.OK;
            this.Hide();
        }

        // Считать данные с прибора и вывести в поля окна
        private bool data_get()
        {
            // При ошибке чтения поля не меняются.
            byte passState0 = 0;
            // The zero starts only satisfy the ref parameters; a failed read returns before either
            // reaches a text box.
            byte passState1 = 0;

            // Чтение состояния прохода, направление 0
            if (_device.command_pass_control_remote_pass_state_get(0, ref passState0) != Device.STATUS.OK)
            {
                return false;
            }

            // Чтение состояния прохода, направление 1
            if (_device.command_pass_control_remote_pass_state_get(1, ref passState1) != Device.STATUS.OK)
            {
                // If direction 1 fails, the direction 0 value just read is discarded and both
                // boxes keep their previous text.
                return false;
            }

            // Вывод данных
            textBoxDirection0.Text = passState0.ToString();
            // Boxes are written only after both reads, so they always show a pair read in one
            // pass.
            textBoxDirection1.Text = passState1.ToString();
            return true;
        }

        #region Конструктор UI формы.

        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            // Guarded by disposing so a finalizer never calls into the Device; the call follows
            // any deinit already done by Close.
            if (disposing)
            {
                // Деинициализация и тогда, когда окно закрыто не кнопкой "Закрыть"
                _device.deinit();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.labelPassStateText = new System.Windows.Forms.Label();
            this.labelDirection0Text = new System.Windows.Forms.Label();
            this.textBoxDirection0 = new System.Windows.Forms.TextBox();
            this.labelDirection1Text = new System.Windows.Forms.Label();
            this.textBoxDirection1 = new System.Windows.Forms.TextBox();
            this.labelStatusText = new System.Windows.Forms.Label();
            this.labelStatus = new System.Windows.Forms.Label();
            this.buttonGet = new System.Windows.Forms.Button();
            this.buttonSet = new System.Windows.Forms.Button();
            this.buttonClose = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // labelPassStateText
            // 
            this.labelPassStateText.AutoSize = true;
            this.labelPassStateText.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.labelPassStateText.Location = new System.Drawing.Point(12, 9);
            this.labelPassStateText.Name = "labelPassStateText";
            this.labelPassStateText.Size = new System.Drawing.Size(119, 13);
            this.labelPassStateText.TabIndex = 0;
            this.labelPassStateText.Text = "Состояние прохода";
            // 
            // labelDirection0Text
            // 
            this.labelDirection0Text.AutoSize = true;
            this.labelDirection0Text.Location = new System.Drawing.Point(12, 34);
            this.labelDirection0Text.Name = "labelDirection0Text";
            this.labelDirection0Text.Size = new System.Drawing.Size(84, 13);
            this.labelDirection0Text.TabIndex = 1;
            this.labelDirection0Text.Text = "Направление 0:";
            // 
            // textBoxDirection0
            // 
            this.textBoxDirection0.Location = new System.Drawing.Point(102, 31);
            this.textBoxDirection0.Name = "textBoxDirection0";
            this.textBoxDirection0.Size = new System.Drawing.Size(156, 20);
            this.textBoxDirection0.TabIndex = 2;
            // 
            // labelDirection1Text
            // 
            this.labelDirection1Text.AutoSize = true;
            this.labelDirection1Text.Location = new System.Drawing.Point(12, 60);
            this.labelDirection1Text.Name = "labelDirection1Text";
            this.labelDirection1Text.Size = new System.Drawing.Size(84, 13);
            this.labelDirection1Text.TabIndex = 3;
            this.labelDirection1Text.Text = "Направление 1:";
            // 
            // textBoxDirection1
            // 
            this.textBoxDirection1.Location = new System.Drawing.Point(102, 57);
            this.textBoxDirection1.Name = "textBoxDirection1";
            this.textBoxDirection1.Size = new System.Drawing.Size(156, 20);
            this.textBoxDirection1.TabIndex = 4;
            // 
            // labelStatusText
            // 
            this.labelStatusText.AutoSize = true;
            this.labelStatusText.Location = new System.Drawing.Point(12, 88);
            this.labelStatusText.Name = "labelStatusText";
            this.labelStatusText.Size = new System.Drawing.Size(44, 13);
            this.labelStatusText.TabIndex = 5;
            this.labelStatusText.Text = "Статус:";
            // 
            // labelStatus
            // 
            this.labelStatus.AutoSize = true;
            this.labelStatus.Location = new System.Drawing.Point(56, 88);
            this.labelStatus.Name = "labelStatus";
            this.labelStatus.Size = new System.Drawing.Size(65, 13);
            this.labelStatus.TabIndex = 6;
            this.labelStatus.Text = "Готовность";
            // 
            // buttonGet
            // 
            this.buttonGet.Location = new System.Drawing.Point(12, 112);
            this.buttonGet.Name = "buttonGet";
            this.buttonGet.Size = new System.Drawing.Size(80, 23);
            this.buttonGet.TabIndex = 7;
            this.buttonGet.Text = "Получить";
            this.buttonGet.UseVisualStyleBackColor = true;
            this.buttonGet.Click += new System.EventHandler(this.buttonGet_Click);
            // 
            // buttonSet
            // 
            this.buttonSet.Location = new System.Drawing.Point(95, 112);
            this.buttonSet.Name = "buttonSet";
            this.buttonSet.Size = new System.Drawing.Size(80, 23);
            this.buttonSet.TabIndex = 8;
            this.buttonSet.Text = "Установить";
            this.buttonSet.UseVisualStyleBackColor = true;
            this.buttonSet.Click += new System.EventHandler(this.buttonSet_Click);
            // 
            // buttonClose
            // 
            this.buttonClose.Location = new System.Drawing.Point(178, 112);
            this.buttonClose.Name = "buttonClose";
            this.buttonClose.Size = new System.Drawing.Size(80, 23);
            this.buttonClose.TabIndex = 9;
            this.buttonClose.Text = "Закрыть";
            this.buttonClose.UseVisualStyleBackColor = true;
            this.buttonClose.Click += new System.EventHandler(this.buttonClose_Click);
            // 
            // FormMenuItemDeviceAccessControlVRemote
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(272, 147);
            this.ControlBox = false;
            this.Controls.Add(this.buttonClose);
            this.Controls.Add(this.buttonSet);
            this.Controls.Add(this.buttonGet);
            this.Controls.Add(this.labelStatus);
            this.Controls.Add(this.labelStatusText);
            this.Controls.Add(this.textBoxDirection1);
            this.Controls.Add(this.labelDirection1Text);
            this.Controls.Add(this.textBoxDirection0);
            this.Controls.Add(this.labelDirection0Text);
            this.Controls.Add(this.labelPassStateText);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.Name = "FormMenuItemDeviceAccessControlVRemote";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Управление доступом. Виртуальный ПДУ";
            this.Load += new System.EventHandler(this.FormMenuItemDeviceAccessControlVRemote_Load);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private Label labelPassStateText;
        private Label labelDirection0Text;
        private TextBox textBoxDirection0;
        private Label labelDirection1Text;
        private TextBox textBoxDirection1;
        private Label labelStatusText;
        private Label labelStatus;
        private Button buttonGet;
        private Button buttonSet;
        private Button buttonClose;

        #endregion
    }
}
