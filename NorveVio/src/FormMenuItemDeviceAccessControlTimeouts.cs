/*
 * Reads and writes three single-pass timeouts on the device through one Device object: for
 * Ethernet remote access control, for user-type identifiers and for the wired remote-panel
 * interface. Load and the Get button call data_get, which reads three byte values in tenths of a
 * second and shows them as whole seconds. The Set button parses each box as a byte, limits it to
 * 0–25 seconds and multiplies it by ten. It then sends the three values in the same fixed order
 * and stops at the first failure. Results appear in the status label.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace NorveVio
{
    /// <summary>
    /// Dialog for the single-pass timeouts of three access channels. The user works in whole
    /// seconds, while the device stores tenths of a second in one byte. It owns one Device,
    /// released by the Close button or in Dispose.
    /// </summary>
    public class FormMenuItemDeviceAccessControlTimeouts : Form
    {
        // Объект обмена с прибором
        private Device _device = null;

        // Конструктор
        public FormMenuItemDeviceAccessControlTimeouts(int srcPort, int dstPort, string dstAddress, uint id)
        {
            InitializeComponent();
            // The Device is created after the controls exist, so the Load handler can use it at
            // once.
            _device = new Device(srcPort, dstPort, dstAddress, id);
        }

        // Обработчик загрузки данных
        private void FormMenuItemDeviceAccessControlTimeouts_Load(object sender, System.EventArgs e)
        {
            labelStatus.Text = "";

            // Load fires before the dialog is first shown, so the boxes start filled from the
            // device, or the status shows the read error.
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
            Byte remote;
            Byte user;
            Byte wired;
            labelStatus.Text = "";

            // Convert.ToByte accepts only whole numbers from 0 to 255. An empty box, a fraction
            // such as "1.5", a negative value or "300" throws and is reported as an input error
            // before any value is sent.
            try { remote = Convert.ToByte(textBoxRemoteControlSubsystem.Text); }
            catch
            {
                labelStatus.Text = "Ошибка ввода данных!";
                return;
            }

            try { user = Convert.ToByte(textBoxUserControlSubsystem.Text); }
            catch
            {
                labelStatus.Text = "Ошибка ввода данных!";
                return;
            }

            try { wired = Convert.ToByte(textBoxWireRemoteControlSubsystem.Text); }
            catch
            {
                labelStatus.Text = "Ошибка ввода данных!";
                return;
            }

            // Корректность параметров -> проход ок
            if (remote > 25)
            {
                // The limit is 25 seconds because 25 × 10 = 250 still fits in a byte, while 26
                // would give 260, which does not.
                labelStatus.Text = "Ошибка ввода данных!";
                return;
            }

            // Корректность параметров -> проход ок
            if (user > 25)
            {
                labelStatus.Text = "Ошибка ввода данных!";
                return;
            }

            // Корректность параметров -> проход ок
            if (wired > 25)
            {
                labelStatus.Text = "Ошибка ввода данных!";
                return;
            }

            // Переводим секунды в десятые доли секунды.
            remote *= 10;
            // All three limits are checked before any multiplication, so every product here is at
            // most 250; for example, 7 s becomes 70 tenths.
            user *= 10;
            wired *= 10;

            // Установка таймаута прохода по ПДУ
            if (_device.command_pass_control_remote_pass_timeout_set(remote) == Device.STATUS.OK)
            {
                // не обрабатываем результат
            }
            else
            {
                labelStatus.Text = "Ошибка установки параметров!";
                return;
            }

            // Установка таймаута прохода индеф. идентификаторов.
            if (_device.command_pass_control_user_pass_timeout_set(user) == Device.STATUS.OK)
            {
                // не обрабатываем результат
            }
            else
            {
                // Sends are not rolled back. If the user or wired send fails, the values sent
                // before it stay written on the device.
                labelStatus.Text = "Ошибка установки параметров!";
                return;
            }

            // Установка таймаута прохода по кнопке подкл. провод. ПДУ
            if (_device.command_wired_remote_iface_pass_timeout_set(wired) == Device.STATUS.OK)
            {
                // не обрабатываем результат
            }
            else
            {
                labelStatus.Text = "Ошибка установки параметров!";
                return;
            }

            // The ready text appears only after all three sends have returned OK.
            labelStatus.Text = "Готовность";
        }

        // Обработчик кнопки закрытия окна
        private void buttonClose_Click(object sender, System.EventArgs e)
        {
            // Деинициализация
            _device.deinit();
            
            // Setting DialogResult ends a ShowDialog loop. Hide keeps the form undisposed, so the
            // form's later Dispose still runs its own cleanup.
            DialogResult = DialogResult.OK;
            this.Hide();
        }

        // Считать данные с прибора и вывести в поля окна
        private bool data_get()
        {
            byte remote = 0;
            byte user = 0;
            byte wired = 0;
            Device.STATUS result;

            // Чтение таймаута прохода по ПДУ
            result = _device.command_pass_control_remote_pass_timeout_get(ref remote);
            // Any failed read returns false at once and leaves all three boxes unchanged, since
            // they are written only after the last read.
            if (result != Device.STATUS.OK)
            {
                return false;
            }

            // Чтение таймаута прохода индеф. идентификаторов.
            result = _device.command_pass_control_user_pass_timeout_get(ref user);
            if (result != Device.STATUS.OK)
            {
                return false;
            }

            // Чтение таймаута прохода по кнопке подкл. провод. ПДУ
            result = _device.command_wired_remote_iface_pass_timeout_get(ref wired);
            if (result != Device.STATUS.OK)
            {
                return false;
            }

            // Вывод данных
            textBoxRemoteControlSubsystem.Text = (remote / 10).ToString();     // Перевод десятых долей секунды в секунды
            textBoxUserControlSubsystem.Text = (user / 10).ToString();         // Перевод десятых долей секунды в секунды
            textBoxWireRemoteControlSubsystem.Text = (wired / 10).ToString();  // Перевод десятых долей секунды в секунды
            return true;
        }

        #region Конструктор UI формы.

        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// The Device is deinitialized only on explicit disposal, when disposing is true; a
        /// finalizer call skips it.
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
        /// Lays out three bold headings, each with a seconds box, plus the status line and the Get,
        /// Set and Close buttons, and hooks Load to the first read.
        /// </summary>
        private void InitializeComponent()
        {
            this.labelStatusText = new System.Windows.Forms.Label();
            this.labelStatus = new System.Windows.Forms.Label();
            this.labelRemoteControlSubsystemText = new System.Windows.Forms.Label();
            this.labelRemoteControlSubsystemText2 = new System.Windows.Forms.Label();
            this.textBoxRemoteControlSubsystem = new System.Windows.Forms.TextBox();
            this.textBoxUserControlSubsystem = new System.Windows.Forms.TextBox();
            this.labelUserControlSubsystemText2 = new System.Windows.Forms.Label();
            this.labelUserControlSubsystemText = new System.Windows.Forms.Label();
            this.buttonGet = new System.Windows.Forms.Button();
            this.buttonSet = new System.Windows.Forms.Button();
            this.buttonClose = new System.Windows.Forms.Button();
            this.textBoxWireRemoteControlSubsystem = new System.Windows.Forms.TextBox();
            this.labelWireRemoteControlSubsystemText2 = new System.Windows.Forms.Label();
            this.labelWireRemoteControlSubsystemText = new System.Windows.Forms.Label();
            this.SuspendLayout();
            // 
            // labelStatusText
            // 
            this.labelStatusText.AutoSize = true;
            this.labelStatusText.Location = new System.Drawing.Point(138, 171);
            this.labelStatusText.Name = "labelStatusText";
            this.labelStatusText.Size = new System.Drawing.Size(44, 13);
            this.labelStatusText.TabIndex = 0;
            this.labelStatusText.Text = "Статус:";
            // 
            // labelStatus
            // 
            this.labelStatus.AutoSize = true;
            this.labelStatus.Location = new System.Drawing.Point(182, 171);
            this.labelStatus.Name = "labelStatus";
            this.labelStatus.Size = new System.Drawing.Size(65, 13);
            this.labelStatus.TabIndex = 1;
            this.labelStatus.Text = "Готовность";
            // 
            // labelRemoteControlSubsystemText
            // 
            this.labelRemoteControlSubsystemText.AutoSize = true;
            this.labelRemoteControlSubsystemText.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.labelRemoteControlSubsystemText.Location = new System.Drawing.Point(12, 9);
            this.labelRemoteControlSubsystemText.Name = "labelRemoteControlSubsystemText";
            this.labelRemoteControlSubsystemText.Size = new System.Drawing.Size(359, 13);
            this.labelRemoteControlSubsystemText.TabIndex = 2;
            this.labelRemoteControlSubsystemText.Text = "Интерфейс Ethernet. Дистанционное управление доступом";
            // 
            // labelRemoteControlSubsystemText2
            // 
            this.labelRemoteControlSubsystemText2.AutoSize = true;
            this.labelRemoteControlSubsystemText2.Location = new System.Drawing.Point(12, 31);
            this.labelRemoteControlSubsystemText2.Name = "labelRemoteControlSubsystemText2";
            this.labelRemoteControlSubsystemText2.Size = new System.Drawing.Size(170, 13);
            this.labelRemoteControlSubsystemText2.TabIndex = 3;
            this.labelRemoteControlSubsystemText2.Text = "Таймаут одиночного прохода, с:";
            // 
            // textBoxRemoteControlSubsystem
            // 
            this.textBoxRemoteControlSubsystem.Location = new System.Drawing.Point(185, 28);
            this.textBoxRemoteControlSubsystem.Name = "textBoxRemoteControlSubsystem";
            this.textBoxRemoteControlSubsystem.Size = new System.Drawing.Size(191, 20);
            this.textBoxRemoteControlSubsystem.TabIndex = 4;
            // 
            // textBoxUserControlSubsystem
            // 
            this.textBoxUserControlSubsystem.Location = new System.Drawing.Point(185, 84);
            this.textBoxUserControlSubsystem.Name = "textBoxUserControlSubsystem";
            this.textBoxUserControlSubsystem.Size = new System.Drawing.Size(191, 20);
            this.textBoxUserControlSubsystem.TabIndex = 7;
            // 
            // labelUserControlSubsystemText2
            // 
            this.labelUserControlSubsystemText2.AutoSize = true;
            this.labelUserControlSubsystemText2.Location = new System.Drawing.Point(12, 87);
            this.labelUserControlSubsystemText2.Name = "labelUserControlSubsystemText2";
            this.labelUserControlSubsystemText2.Size = new System.Drawing.Size(170, 13);
            this.labelUserControlSubsystemText2.TabIndex = 6;
            this.labelUserControlSubsystemText2.Text = "Таймаут одиночного прохода, с:";
            // 
            // labelUserControlSubsystemText
            // 
            this.labelUserControlSubsystemText.AutoSize = true;
            this.labelUserControlSubsystemText.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.labelUserControlSubsystemText.Location = new System.Drawing.Point(12, 65);
            this.labelUserControlSubsystemText.Name = "labelUserControlSubsystemText";
            this.labelUserControlSubsystemText.Size = new System.Drawing.Size(364, 13);
            this.labelUserControlSubsystemText.TabIndex = 5;
            this.labelUserControlSubsystemText.Text = "Доступ для идентификаторов с типом \"Пользовательский\"";
            // 
            // buttonGet
            // 
            this.buttonGet.Location = new System.Drawing.Point(12, 195);
            this.buttonGet.Name = "buttonGet";
            this.buttonGet.Size = new System.Drawing.Size(84, 23);
            this.buttonGet.TabIndex = 8;
            this.buttonGet.Text = "Получить";
            this.buttonGet.UseVisualStyleBackColor = true;
            this.buttonGet.Click += new System.EventHandler(this.buttonGet_Click);
            // 
            // buttonSet
            // 
            this.buttonSet.Location = new System.Drawing.Point(102, 195);
            this.buttonSet.Name = "buttonSet";
            this.buttonSet.Size = new System.Drawing.Size(84, 23);
            this.buttonSet.TabIndex = 9;
            this.buttonSet.Text = "Установить";
            this.buttonSet.UseVisualStyleBackColor = true;
            this.buttonSet.Click += new System.EventHandler(this.buttonSet_Click);
            // 
            // buttonClose
            // 
            this.buttonClose.Location = new System.Drawing.Point(292, 195);
            this.buttonClose.Name = "buttonClose";
            this.buttonClose.Size = new System.Drawing.Size(84, 23);
            this.buttonClose.TabIndex = 10;
            this.buttonClose.Text = "Закрыть";
            this.buttonClose.UseVisualStyleBackColor = true;
            this.buttonClose.Click += new System.EventHandler(this.buttonClose_Click);
            // 
            // textBoxWireRemoteControlSubsystem
            // 
            this.textBoxWireRemoteControlSubsystem.Location = new System.Drawing.Point(185, 139);
            this.textBoxWireRemoteControlSubsystem.Name = "textBoxWireRemoteControlSubsystem";
            this.textBoxWireRemoteControlSubsystem.Size = new System.Drawing.Size(191, 20);
            this.textBoxWireRemoteControlSubsystem.TabIndex = 13;
            // 
            // labelWireRemoteControlSubsystemText2
            // 
            this.labelWireRemoteControlSubsystemText2.AutoSize = true;
            this.labelWireRemoteControlSubsystemText2.Location = new System.Drawing.Point(12, 142);
            this.labelWireRemoteControlSubsystemText2.Name = "labelWireRemoteControlSubsystemText2";
            this.labelWireRemoteControlSubsystemText2.Size = new System.Drawing.Size(170, 13);
            this.labelWireRemoteControlSubsystemText2.TabIndex = 12;
            this.labelWireRemoteControlSubsystemText2.Text = "Таймаут одиночного прохода, с:";
            // 
            // labelWireRemoteControlSubsystemText
            // 
            this.labelWireRemoteControlSubsystemText.AutoSize = true;
            this.labelWireRemoteControlSubsystemText.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.labelWireRemoteControlSubsystemText.Location = new System.Drawing.Point(12, 120);
            this.labelWireRemoteControlSubsystemText.Name = "labelWireRemoteControlSubsystemText";
            this.labelWireRemoteControlSubsystemText.Size = new System.Drawing.Size(260, 13);
            this.labelWireRemoteControlSubsystemText.TabIndex = 11;
            this.labelWireRemoteControlSubsystemText.Text = "Интерфейс подключения проводного ПДУ";
            // 
            // FormMenuItemDeviceAccessControlTimeouts
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(391, 230);
            this.ControlBox = false;
            this.Controls.Add(this.textBoxWireRemoteControlSubsystem);
            this.Controls.Add(this.labelWireRemoteControlSubsystemText2);
            this.Controls.Add(this.labelWireRemoteControlSubsystemText);
            this.Controls.Add(this.buttonClose);
            this.Controls.Add(this.buttonSet);
            this.Controls.Add(this.buttonGet);
            this.Controls.Add(this.textBoxUserControlSubsystem);
            this.Controls.Add(this.labelUserControlSubsystemText2);
            this.Controls.Add(this.labelUserControlSubsystemText);
            this.Controls.Add(this.textBoxRemoteControlSubsystem);
            this.Controls.Add(this.labelRemoteControlSubsystemText2);
            this.Controls.Add(this.labelRemoteControlSubsystemText);
            this.Controls.Add(this.labelStatus);
            this.Controls.Add(this.labelStatusText);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.Name = "FormMenuItemDeviceAccessControlTimeouts";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Управление доступом. Таймауты прохода";
            this.Load += new System.EventHandler(this.FormMenuItemDeviceAccessControlTimeouts_Load);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        private Label labelStatusText;
        private Label labelStatus;
        private Label labelRemoteControlSubsystemText;
        private Label labelRemoteControlSubsystemText2;
        private TextBox textBoxRemoteControlSubsystem;
        private TextBox textBoxUserControlSubsystem;
        private Label labelUserControlSubsystemText2;
        private Label labelUserControlSubsystemText;
        private Button buttonGet;
        private Button buttonSet;
        private Button buttonClose;
        private TextBox textBoxWireRemoteControlSubsystem;
        private Label labelWireRemoteControlSubsystemText2;
        private Label labelWireRemoteControlSubsystemText;

        #endregion
    }
}
