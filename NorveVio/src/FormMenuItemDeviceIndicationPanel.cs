/*
 * Reads and writes the STX output type of the device's indication panel, shown as a decimal number
 * in one text box. On Load and on Получить, data_get asks Device for the byte and fills the box.
 * Установить parses the box with Convert.ToByte and sends the byte without reading it back. Every
 * handler first blanks labelStatus and then sets either Готовность or an error text, so the label
 * shows the outcome of the last action. buttonClose_Click calls deinit on the Device and hides the
 * dialog with DialogResult.OK.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace NorveVio
{
    /// <summary>
    /// Диалог панели индикации: тип выхода STX, один байт, показывается числом. Объект обмена с
    /// прибором создаётся в конструкторе и освобождается кнопкой "Закрыть" или в Dispose.
    /// </summary>
    public class FormMenuItemDeviceIndicationPanel : Form
    {
        /// <summary>
        /// Nothing in this form adds anything to this container, so it stays null and Dispose skips
        /// it.
        /// </summary>
        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.Label labelStxOutputTypeText;
        private System.Windows.Forms.TextBox textBoxStxOutputType;
        private System.Windows.Forms.Label labelStatusText;
        private System.Windows.Forms.Label labelStatus;
        private System.Windows.Forms.Button buttonGet;
        private System.Windows.Forms.Button buttonSet;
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
            // True on every disposal, so after Закрыть deinit is reached a second time on the same
            // Device.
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
            this.labelStxOutputTypeText = new System.Windows.Forms.Label();
            this.textBoxStxOutputType = new System.Windows.Forms.TextBox();
            this.labelStatusText = new System.Windows.Forms.Label();
            this.labelStatus = new System.Windows.Forms.Label();
            this.buttonGet = new System.Windows.Forms.Button();
            this.buttonSet = new System.Windows.Forms.Button();
            this.buttonClose = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // labelStxOutputTypeText
            // 
            this.labelStxOutputTypeText.AutoSize = true;
            this.labelStxOutputTypeText.Location = new System.Drawing.Point(12, 9);
            this.labelStxOutputTypeText.Name = "labelStxOutputTypeText";
            this.labelStxOutputTypeText.Size = new System.Drawing.Size(90, 13);
            this.labelStxOutputTypeText.TabIndex = 0;
            this.labelStxOutputTypeText.Text = "Тип выхода STX:";
            // 
            // textBoxStxOutputType
            // 
            this.textBoxStxOutputType.Location = new System.Drawing.Point(120, 6);
            this.textBoxStxOutputType.Name = "textBoxStxOutputType";
            this.textBoxStxOutputType.Size = new System.Drawing.Size(174, 20);
            this.textBoxStxOutputType.TabIndex = 1;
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
            // buttonSet
            // 
            this.buttonSet.Location = new System.Drawing.Point(108, 60);
            this.buttonSet.Name = "buttonSet";
            this.buttonSet.Size = new System.Drawing.Size(90, 23);
            this.buttonSet.TabIndex = 5;
            this.buttonSet.Text = "Установить";
            this.buttonSet.UseVisualStyleBackColor = true;
            this.buttonSet.Click += new System.EventHandler(this.buttonSet_Click);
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
            // FormMenuItemDeviceIndicationPanel
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(307, 95);
            this.ControlBox = false;
            this.Controls.Add(this.buttonClose);
            this.Controls.Add(this.buttonSet);
            this.Controls.Add(this.buttonGet);
            this.Controls.Add(this.labelStatus);
            this.Controls.Add(this.labelStatusText);
            this.Controls.Add(this.textBoxStxOutputType);
            this.Controls.Add(this.labelStxOutputTypeText);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.Name = "FormMenuItemDeviceIndicationPanel";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Панель индикации";
            this.Load += new System.EventHandler(this.FormMenuItemDeviceIndicationPanel_Load);
            this.ResumeLayout(false);
            this.PerformLayout();
        }
        //-----------------------------------------------------------------------------------
        public FormMenuItemDeviceIndicationPanel(int srcPort, int dstPort, string dstAddress, uint id)
        {
            InitializeComponent();
            // The Device is built after the controls and before the form is shown, so the Load
            // handler can already use it.
            _device = new Device(srcPort, dstPort, dstAddress, id);
        }
        //-----------------------------------------------------------------------------------
        // Первоначальная загрузка данных
        private void FormMenuItemDeviceIndicationPanel_Load(object sender, EventArgs e)
        {
            labelStatus.Text = "";

            // This is the same read as Получить, so the box opens with the device's current value
            // instead of being empty.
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
        //-----------------------------------------------------------------------------------
        // Установить тип выхода STX в приборе
        private void buttonSet_Click(object sender, EventArgs e)
        {
            Byte type;
            labelStatus.Text = "";

            // Пустой текст, не число и значения вне 0..255 -> ошибка ввода, ничего не отправляется.
            try { type = Convert.ToByte(textBoxStxOutputType.Text); }
            catch
            {
                // Convert.ToByte accepts surrounding spaces, so " 12 " sends 12, while "256" and
                // "-1" overflow and "1.5" is not a number.
                labelStatus.Text = "Ошибка ввода данных!";
                return;
            }

            // Success only sets Готовность. The box keeps the typed text and is not read back, so
            // Получить is needed to see what the device holds.
            if (_device.command_indication_panel_stx_output_type_set(type) != Device.STATUS.OK)
            {
                labelStatus.Text = "Ошибка установки параметров!";
                return;
            }

            labelStatus.Text = "Готовность";
        }
        //-----------------------------------------------------------------------------------
        // Закрыть окно
        private void buttonClose_Click(object sender, EventArgs e)
        {
            // Деинициализация
            _device.deinit();

            // DialogResult OK is reported whatever the earlier get or set returned.
            DialogResult = DialogResult.OK;
            this.Hide();
        }
        //-----------------------------------------------------------------------------------
        // Читать тип выхода STX из прибора и вывести в поле окна
        private bool data_get()
        {
            Byte type = 0;

            // При ошибке поле остаётся прежним.
            if (_device.command_indication_panel_stx_output_type_get(ref type) != Device.STATUS.OK)
            {
                return false;
            }

            // The byte is written in decimal, so 5 becomes "5", the same form that Convert.ToByte
            // reads back in buttonSet_Click.
            textBoxStxOutputType.Text = type.ToString();
            return true;
        }
        //-----------------------------------------------------------------------------------
    }
}
