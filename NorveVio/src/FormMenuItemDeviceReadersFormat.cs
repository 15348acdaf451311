/*
 * Reads and writes the Wiegand format byte of the device's readers through Device, shown as a
 * decimal number in one text box. Load and Получить call data_get, which fills the box only when
 * the read returns STATUS.OK. Установить parses the box with Convert.ToByte and sends the byte
 * without reading it back. Each handler blanks labelStatus first and ends with Готовность or an
 * error text. buttonClose_Click calls deinit and hides the dialog.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace NorveVio
{
    /// <summary>
    /// Диалог формата сообщения считывателей: читает и устанавливает байт формата Wiegand.
    /// Значение показывается и вводится числом.
    /// </summary>
    public class FormMenuItemDeviceReadersFormat : Form
    {
        /// <summary>
        /// Nothing in this form assigns it, so it stays null and Dispose skips it.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            // True on every disposal, so after Закрыть deinit is called a second time on the same
            // Device.
            if (disposing)
            {
                // Деинициализация и тогда, когда окно закрыто не кнопкой "Закрыть"
                _device.deinit();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.labelWiegandFormatText = new System.Windows.Forms.Label();
            this.textBoxWiegandFormat = new System.Windows.Forms.TextBox();
            this.labelStatusText = new System.Windows.Forms.Label();
            this.labelStatus = new System.Windows.Forms.Label();
            this.buttonGet = new System.Windows.Forms.Button();
            this.buttonSet = new System.Windows.Forms.Button();
            this.buttonClose = new System.Windows.Forms.Button();

            this.SuspendLayout();

            // labelWiegandFormatText
            this.labelWiegandFormatText.AutoSize = true;
            this.labelWiegandFormatText.Location = new System.Drawing.Point(12, 9);
            this.labelWiegandFormatText.Name = "labelWiegandFormatText";
            this.labelWiegandFormatText.Size = new System.Drawing.Size(90, 13);
            this.labelWiegandFormatText.TabIndex = 0;
            this.labelWiegandFormatText.Text = "Формат Wiegand:";

            // textBoxWiegandFormat
            this.textBoxWiegandFormat.Location = new System.Drawing.Point(108, 6);
            this.textBoxWiegandFormat.Name = "textBoxWiegandFormat";
            this.textBoxWiegandFormat.Size = new System.Drawing.Size(186, 20);
            this.textBoxWiegandFormat.TabIndex = 1;

            // labelStatusText
            this.labelStatusText.AutoSize = true;
            this.labelStatusText.Location = new System.Drawing.Point(58, 34);
            this.labelStatusText.Name = "labelStatusText";
            this.labelStatusText.Size = new System.Drawing.Size(44, 13);
            this.labelStatusText.TabIndex = 2;
            this.labelStatusText.Text = "Статус:";

            // labelStatus
            this.labelStatus.AutoSize = true;
            this.labelStatus.Location = new System.Drawing.Point(108, 34);
            this.labelStatus.Name = "labelStatus";
            this.labelStatus.Size = new System.Drawing.Size(65, 13);
            this.labelStatus.TabIndex = 3;
            this.labelStatus.Text = "Готовность";

            // buttonGet
            this.buttonGet.Location = new System.Drawing.Point(12, 59);
            this.buttonGet.Name = "buttonGet";
            this.buttonGet.Size = new System.Drawing.Size(90, 23);
            this.buttonGet.TabIndex = 4;
            this.buttonGet.Text = "Получить";
            this.buttonGet.UseVisualStyleBackColor = true;
            this.buttonGet.Click += new System.EventHandler(this.buttonGet_Click);

            // buttonSet
            this.buttonSet.Location = new System.Drawing.Point(108, 59);
            this.buttonSet.Name = "buttonSet";
            this.buttonSet.Size = new System.Drawing.Size(90, 23);
            this.buttonSet.TabIndex = 5;
            this.buttonSet.Text = "Установить";
            this.buttonSet.UseVisualStyleBackColor = true;
            this.buttonSet.Click += new System.EventHandler(this.buttonSet_Click);

            // buttonClose
            this.buttonClose.Location = new System.Drawing.Point(204, 59);
            this.buttonClose.Name = "buttonClose";
            this.buttonClose.Size = new System.Drawing.Size(90, 23);
            this.buttonClose.TabIndex = 6;
            this.buttonClose.Text = "Закрыть";
            this.buttonClose.UseVisualStyleBackColor = true;
            this.buttonClose.Click += new System.EventHandler(this.buttonClose_Click);

            // FormMenuItemDeviceReadersFormat
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(307, 94);
            this.ControlBox = false;
            this.Controls.Add(this.buttonClose);
            this.Controls.Add(this.buttonSet);
            this.Controls.Add(this.buttonGet);
            this.Controls.Add(this.labelStatus);
            this.Controls.Add(this.labelStatusText);
            this.Controls.Add(this.textBoxWiegandFormat);
            this.Controls.Add(this.labelWiegandFormatText);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.Name = "FormMenuItemDeviceReadersFormat";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Считыватели. Формат сообщения";
            this.Load += new System.EventHandler(this.FormMenuItemDeviceReadersFormat_Load);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private Label labelWiegandFormatText;
        private TextBox textBoxWiegandFormat;
        private Label labelStatusText;
        private Label labelStatus;
        private Button buttonGet;
        private Button buttonSet;
        private Button buttonClose;

        // Объект обмена с прибором
        private Device _device = null;

        // Конструктор
        public FormMenuItemDeviceReadersFormat(int srcPort, int dstPort, string dstAddress, uint id)
        {
            InitializeComponent();
            // The Device is created before the form is shown, so the Load handler already has a
            // Device to read from.
            _device = new Device(srcPort, dstPort, dstAddress, id);
        }

        // Обработчик загрузки данных
        private void FormMenuItemDeviceReadersFormat_Load(object sender, System.EventArgs e)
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

        // Обработчик кнопки "Получить"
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

        // Обработчик кнопки "Установить"
        private void buttonSet_Click(object sender, System.EventArgs e)
        {
            Byte format;
            labelStatus.Text = "";

            // Пустой текст, не число и число вне 0..255 - ошибка ввода, в прибор ничего не уходит.
            try { format = Convert.ToByte(textBoxWiegandFormat.Text); }
            catch
            {
                // For example, " 3 " parses to 3, while "300" overflows and "abc" is not a number.
                labelStatus.Text = "Ошибка ввода данных!";
                return;
            }

            // On success the box keeps the typed text and is not read back, so Получить shows what
            // the device holds.
            if (_device.command_readers_wiegand_format_set(format) != Device.STATUS.OK)
            {
                labelStatus.Text = "Ошибка установки параметров!";
                return;
            }

            labelStatus.Text = "Готовность";
        }

        // Обработчик кнопки "Закрыть"
        private void buttonClose_Click(object sender, System.EventArgs e)
        {
            // Деинициализация
            _device.deinit();

            DialogResult = DialogResult.OK;
            this.Hide();
        }

        // Считать формат с прибора и вывести в поле окна
        private bool data_get()
        {
            // It starts at 0 but is shown only after STATUS.OK, so a failed read never writes this
            // 0 into the box.
            Byte format = 0;

            if (_device.command_readers_wiegand_format_get(ref format) != Device.STATUS.OK)
            {
                return false;
            }

            textBoxWiegandFormat.Text = format.ToString();
            return true;
        }
    }
}
