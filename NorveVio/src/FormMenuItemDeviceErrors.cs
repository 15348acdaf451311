/*
 * Shows the device's error status byte as a decimal number in a read-only box and lets the user
 * clear it. A Device is created in the constructor. Loading the window, Получить and Очистить all
 * read through data_get, and Очистить first sends the clear command and reads again only when that
 * succeeds. Each handler blanks the status label and then leaves either a ready text or an error
 * text naming the step that failed. The Device is deinitialized by the Закрыть button and also in
 * Dispose.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace NorveVio
{
    /// <summary>
    /// Диалог журнала ошибок: байт состояния ошибок прибора, только для чтения, и его очистка.
    /// Объект обмена с прибором создаётся в конструкторе и освобождается кнопкой "Закрыть" или в Dispose.
    /// </summary>
    public class FormMenuItemDeviceErrors : Form
    {
        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.Label labelErrorsStatusText;
        private System.Windows.Forms.TextBox textBoxErrorsStatus;
        private System.Windows.Forms.Label labelStatusText;
        private System.Windows.Forms.Label labelStatus;
        private System.Windows.Forms.Button buttonGet;
        private System.Windows.Forms.Button buttonClear;
        private System.Windows.Forms.Button buttonClose;

        // Объект обмена с прибором
        private Device _device;

        //-----------------------------------------------------------------------------------
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            // This sits in the disposing branch, so a finalizer run with disposing false never
            // calls into the Device.
            if (disposing)
            {
                // Деинициализация и тогда, когда окно закрыто не кнопкой "Закрыть"
                _device.deinit();
            }
            base.Dispose(disposing);
        }
        //-----------------------------------------------------------------------------------
        private void InitializeComponent()
        {
            this.labelErrorsStatusText = new System.Windows.Forms.Label();
            this.textBoxErrorsStatus = new System.Windows.Forms.TextBox();
            this.labelStatusText = new System.Windows.Forms.Label();
            this.labelStatus = new System.Windows.Forms.Label();
            this.buttonGet = new System.Windows.Forms.Button();
            this.buttonClear = new System.Windows.Forms.Button();
            this.buttonClose = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // labelErrorsStatusText
            // 
            this.labelErrorsStatusText.AutoSize = true;
            this.labelErrorsStatusText.Location = new System.Drawing.Point(12, 9);
            this.labelErrorsStatusText.Name = "labelErrorsStatusText";
            this.labelErrorsStatusText.Size = new System.Drawing.Size(95, 13);
            this.labelErrorsStatusText.TabIndex = 0;
            this.labelErrorsStatusText.Text = "Состояние ошибок:";
            // 
            // textBoxErrorsStatus
            // 
            this.textBoxErrorsStatus.Location = new System.Drawing.Point(120, 6);
            this.textBoxErrorsStatus.Name = "textBoxErrorsStatus";
            this.textBoxErrorsStatus.ReadOnly = true;
            this.textBoxErrorsStatus.Size = new System.Drawing.Size(174, 20);
            this.textBoxErrorsStatus.TabIndex = 1;
            // 
            // labelStatusText
            // 
            this.labelStatusText.AutoSize = true;
            this.labelStatusText.Location = new System.Drawing.Point(12, 35);
            this.labelStatusText.Name = "labelStatusText";
            this.labelStatusText.Size = new System.Drawing.Size(44, 13);
            this.labelStatusText.TabIndex = 2;
            this.labelStatusText.Text = "Статус:";
            // 
            // labelStatus
            // 
            this.labelStatus.AutoSize = true;
            this.labelStatus.Location = new System.Drawing.Point(62, 35);
            this.labelStatus.Name = "labelStatus";
            this.labelStatus.Size = new System.Drawing.Size(65, 13);
            this.labelStatus.TabIndex = 3;
            this.labelStatus.Text = "Готовность";
            // 
            // buttonGet
            // 
            this.buttonGet.Location = new System.Drawing.Point(12, 60);
            this.buttonGet.Name = "buttonGet";
            this.buttonGet.Size = new System.Drawing.Size(90, 23);
            this.buttonGet.TabIndex = 4;
            this.buttonGet.Text = "Получить";
            this.buttonGet.UseVisualStyleBackColor = true;
            this.buttonGet.Click += new System.EventHandler(this.buttonGet_Click);
            // 
            // buttonClear
            // 
            this.buttonClear.Location = new System.Drawing.Point(108, 60);
            this.buttonClear.Name = "buttonClear";
            this.buttonClear.Size = new System.Drawing.Size(90, 23);
            this.buttonClear.TabIndex = 5;
            this.buttonClear.Text = "Очистить";
            this.buttonClear.UseVisualStyleBackColor = true;
            this.buttonClear.Click += new System.EventHandler(this.buttonClear_Click);
            // 
            // buttonClose
            // 
            this.buttonClose.Location = new System.Drawing.Point(204, 60);
            this.buttonClose.Name = "buttonClose";
            this.buttonClose.Size = new System.Drawing.Size(90, 23);
            this.buttonClose.TabIndex = 6;
            this.buttonClose.Text = "Закрыть";
            this.buttonClose.UseVisualStyleBackColor = true;
            this.buttonClose.Click += new System.EventHandler(this.buttonClose_Click);
            // 
            // FormMenuItemDeviceErrors
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(307, 95);
            this.ControlBox = false;
            this.Controls.Add(this.buttonClose);
            this.Controls.Add(this.buttonClear);
            this.Controls.Add(this.buttonGet);
            this.Controls.Add(this.labelStatus);
            this.Controls.Add(this.labelStatusText);
            this.Controls.Add(this.textBoxErrorsStatus);
            this.Controls.Add(this.labelErrorsStatusText);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.Name = "FormMenuItemDeviceErrors";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Журнал ошибок";
            this.Load += new System.EventHandler(this.FormMenuItemDeviceErrors_Load);
            this.ResumeLayout(false);
            this.PerformLayout();
        }
        //-----------------------------------------------------------------------------------
        public FormMenuItemDeviceErrors(int srcPort, int dstPort, string dstAddress, uint id)
        {
            // Nothing here talks to the device yet, because the first exchange happens in the Load
            // handler.
            InitializeComponent();
            _device = new Device(srcPort, dstPort, dstAddress, id);
        }
        //-----------------------------------------------------------------------------------
        // Первоначальная загрузка данных
        private void FormMenuItemDeviceErrors_Load(object sender, EventArgs e)
        {
            labelStatus.Text = "";

            // A failed read on first load leaves the box empty, since nothing has written it yet.
            if (data_get())
            {
                labelStatus.Text = "Готовность";
            }
            else
            {
                labelStatus.Text = "Ошибка получения параметров!";
            }
        }
        //-----------------------------------------------------------------------------------
        // Считать состояние ошибок с прибора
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
        //-----------------------------------------------------------------------------------
        // Очистить состояние ошибок в приборе и считать его заново
        private void buttonClear_Click(object sender, EventArgs e)
        {
            labelStatus.Text = "";

            // Any non-OK status stops here without re-reading, so the box still shows the value
            // read before the clear was attempted.
            if (_device.command_system_errors_status_clear() != Device.STATUS.OK)
            {
                labelStatus.Text = "Ошибка выполнения команды!";
                return;
            }

            // Reading back right after a successful clear shows what the device now reports. If
            // this read fails, the result is shown as a read error even though the clear itself
            // succeeded.
            if (data_get())
            {
                labelStatus.Text = "Готовность";
            }
            else
            {
                labelStatus.Text = "Ошибка получения параметров!";
            }
        }
        //-----------------------------------------------------------------------------------
        // Закрыть окно
        private void buttonClose_Click(object sender, EventArgs e)
        {
            // Деинициализация
            _device.deinit();

            // The form is only hidden here, and its Dispose deinitializes the Device as well.
            DialogResult = DialogResult.OK;
            this.Hide();
        }
        //-----------------------------------------------------------------------------------
        // Читать байт состояния ошибок из прибора и вывести в поле окна
        private bool data_get()
        {
            // The zero is never shown, because the box is written only after an OK reply.
            Byte errorsStatus = 0;

            // При ошибке поле остаётся прежним.
            if (_device.command_system_errors_status_get(ref errorsStatus) != Device.STATUS.OK)
            {
                return false;
            }

            // The byte appears as an unsigned decimal from 0 to 255; for example, the byte 0x05 is
            // shown as "5".
            textBoxErrorsStatus.Text = errorsStatus.ToString();
            return true;
        }
        //-----------------------------------------------------------------------------------
    }
}
