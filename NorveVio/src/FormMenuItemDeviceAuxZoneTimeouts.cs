/*
 * Reads and writes one device setting, the break-signal timeout of an auxiliary zone, through a
 * Device object made in the constructor from the given ports, address and id. Loading the window
 * and the Получить button both go through data_get, which shows the device value divided by ten as
 * whole seconds. Установить parses the text box, keeps 0 to 25, multiplies by ten and sends the
 * result. Each handler blanks the status label and then leaves a ready text or an error text. The
 * Device is deinitialized by the Закрыть button and also in Dispose.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace NorveVio
{
    /// <summary>
    /// Таймаут сигнала нарушения дополнительной зоны. В окне он в целых секундах, на приборе в
    /// десятых долях секунды (один байт), поэтому не больше 25 с. Окно владеет одним Device,
    /// который освобождается кнопкой "Закрыть" или в Dispose.
    /// </summary>
    public class FormMenuItemDeviceAuxZoneTimeouts : Form
    {
        // Объект обмена с прибором
        private Device _device = null;

        // Конструктор
        public FormMenuItemDeviceAuxZoneTimeouts(int srcPort, int dstPort, string dstAddress, uint id)
        {
            // Controls are built before the Device exists, and the Load handler that first uses
            // the Device runs only after the constructor returns.
            InitializeComponent();
            _device = new Device(srcPort, dstPort, dstAddress, id);
        }

        // Обработчик загрузки данных
        private void FormMenuItemDeviceAuxZoneTimeouts_Load(object sender, System.EventArgs e)
        {
            labelStatus.Text = "";

            // data_get returns false only when the device read is not OK, and the text box then
            // keeps its previous text.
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

            // This is the same read as on load, so the button refreshes the field from the device.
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
            Byte timeout;
            labelStatus.Text = "";

            // Convert.ToByte throws on empty text, non-digits, negatives and values above 255 (for
            // example "300"), and all of these are reported as an input error.
            try { timeout = Convert.ToByte(textBoxAuxBreakSignalTimeout.Text); }
            catch
            {
                labelStatus.Text = "Ошибка ввода данных!";
                return;
            }

            // Корректность параметров: 25 с = 250 десятых, больше в байт не помещается.
            if (timeout > 25)
            {
                // Without this check, 26 s would become 260 tenths, and the byte multiplication
                // below would wrap that to 4.
                labelStatus.Text = "Ошибка ввода данных!";
                return;
            }

            // Переводим секунды в десятые доли секунды.
            timeout *= 10;

            // Установка таймаута сигнала нарушения
            if (_device.command_pass_control_aux_break_signal_timeout_set(timeout) != Device.STATUS.OK)
            {
                // On a non-OK status the text box still shows the user's input, not the value
                // stored in the device.
                labelStatus.Text = "Ошибка установки параметров!";
                return;
            }

            // Success does not re-read the device, so Получить is what shows the value it actually
            // holds.
            labelStatus.Text = "Готовность";
        }

        // Обработчик кнопки закрытия окна
        private void buttonClose_Click(object sender, System.EventArgs e)
        {
            // Деинициализация
            _device.deinit();

            // The form is hidden rather than closed here, so Dispose, which also deinitializes the
            // Device, is left to whoever showed the window.
            DialogResult = DialogResult.OK;
            this.Hide();
        }

        // Считать данные с прибора и вывести в поля окна
        private bool data_get()
        {
            // При ошибке чтения поле не меняется.
            byte timeout = 0;

            // Чтение таймаута сигнала нарушения
            if (_device.command_pass_control_aux_break_signal_timeout_get(ref timeout) != Device.STATUS.OK)
            {
                return false;
            }

            // Вывод данных
            textBoxAuxBreakSignalTimeout.Text = (timeout / 10).ToString();  // Перевод десятых долей секунды в секунды
            // The integer division drops the tenths: a stored 73 shows as 7 and a stored 255 as
            // 25, so reading that 73 and setting it back writes 70.
            return true;
        }

        #region Конструктор UI формы.

        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// The Device is deinitialized only when disposing is true, so a finalizer call with false
        /// leaves it alone.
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
        /// Builds the fixed dialog: one input box, a status label and three buttons wired to the
        /// handlers above. ControlBox is off, so the title bar shows no close button.
        /// </summary>
        private void InitializeComponent()
        {
            this.labelAuxBreakSignalTimeoutText = new System.Windows.Forms.Label();
            this.textBoxAuxBreakSignalTimeout = new System.Windows.Forms.TextBox();
            this.labelStatusText = new System.Windows.Forms.Label();
            this.labelStatus = new System.Windows.Forms.Label();
            this.buttonGet = new System.Windows.Forms.Button();
            this.buttonSet = new System.Windows.Forms.Button();
            this.buttonClose = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // labelAuxBreakSignalTimeoutText
            // 
            this.labelAuxBreakSignalTimeoutText.AutoSize = true;
            this.labelAuxBreakSignalTimeoutText.Location = new System.Drawing.Point(12, 15);
            this.labelAuxBreakSignalTimeoutText.Name = "labelAuxBreakSignalTimeoutText";
            this.labelAuxBreakSignalTimeoutText.Size = new System.Drawing.Size(170, 13);
            this.labelAuxBreakSignalTimeoutText.TabIndex = 0;
            this.labelAuxBreakSignalTimeoutText.Text = "Таймаут сигнала нарушения, с:";
            // 
            // textBoxAuxBreakSignalTimeout
            // 
            this.textBoxAuxBreakSignalTimeout.Location = new System.Drawing.Point(185, 12);
            this.textBoxAuxBreakSignalTimeout.Name = "textBoxAuxBreakSignalTimeout";
            this.textBoxAuxBreakSignalTimeout.Size = new System.Drawing.Size(91, 20);
            this.textBoxAuxBreakSignalTimeout.TabIndex = 1;
            // 
            // labelStatusText
            // 
            this.labelStatusText.AutoSize = true;
            this.labelStatusText.Location = new System.Drawing.Point(12, 43);
            this.labelStatusText.Name = "labelStatusText";
            this.labelStatusText.Size = new System.Drawing.Size(44, 13);
            this.labelStatusText.TabIndex = 2;
            this.labelStatusText.Text = "Статус:";
            // 
            // labelStatus
            // 
            this.labelStatus.AutoSize = true;
            this.labelStatus.Location = new System.Drawing.Point(56, 43);
            this.labelStatus.Name = "labelStatus";
            this.labelStatus.Size = new System.Drawing.Size(65, 13);
            this.labelStatus.TabIndex = 3;
            this.labelStatus.Text = "Готовность";
            // 
            // buttonGet
            // 
            this.buttonGet.Location = new System.Drawing.Point(12, 67);
            this.buttonGet.Name = "buttonGet";
            this.buttonGet.Size = new System.Drawing.Size(84, 23);
            this.buttonGet.TabIndex = 4;
            this.buttonGet.Text = "Получить";
            this.buttonGet.UseVisualStyleBackColor = true;
            this.buttonGet.Click += new System.EventHandler(this.buttonGet_Click);
            // 
            // buttonSet
            // 
            this.buttonSet.Location = new System.Drawing.Point(102, 67);
            this.buttonSet.Name = "buttonSet";
            this.buttonSet.Size = new System.Drawing.Size(84, 23);
            this.buttonSet.TabIndex = 5;
            this.buttonSet.Text = "Установить";
            this.buttonSet.UseVisualStyleBackColor = true;
            this.buttonSet.Click += new System.EventHandler(this.buttonSet_Click);
            // 
            // buttonClose
            // 
            this.buttonClose.Location = new System.Drawing.Point(192, 67);
            this.buttonClose.Name = "buttonClose";
            this.buttonClose.Size = new System.Drawing.Size(84, 23);
            this.buttonClose.TabIndex = 6;
            this.buttonClose.Text = "Закрыть";
            this.buttonClose.UseVisualStyleBackColor = true;
            this.buttonClose.Click += new System.EventHandler(this.buttonClose_Click);
            // 
            // FormMenuItemDeviceAuxZoneTimeouts
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(290, 102);
            this.ControlBox = false;
            this.Controls.Add(this.buttonClose);
            this.Controls.Add(this.buttonSet);
            this.Controls.Add(this.buttonGet);
            this.Controls.Add(this.labelStatus);
            this.Controls.Add(this.labelStatusText);
            this.Controls.Add(this.textBoxAuxBreakSignalTimeout);
            this.Controls.Add(this.labelAuxBreakSignalTimeoutText);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.Name = "FormMenuItemDeviceAuxZoneTimeouts";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Дополнительная зона. Таймауты сигналов";
            this.Load += new System.EventHandler(this.FormMenuItemDeviceAuxZoneTimeouts_Load);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private Label labelAuxBreakSignalTimeoutText;
        private TextBox textBoxAuxBreakSignalTimeout;
        private Label labelStatusText;
        private Label labelStatus;
        private Button buttonGet;
        private Button buttonSet;
        private Button buttonClose;

        #endregion
    }
}
