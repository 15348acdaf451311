/*
 * Lets the user write, look up and delete one numeric identifier on the controller, or clear all
 * of them. Each number handler parses the text box as a decimal unsigned 32-bit value and packs it
 * into four bytes, most significant byte first. It then issues one Device command and reports the
 * outcome in labelStatus; the clear-all handler sends no number. All handlers share the single
 * Device created in the constructor and run synchronously on the UI thread.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;

namespace NorveVio
{
    /// <summary>
    /// Edits the controller's user-identifier database through its own Device, built from the
    /// constructor's ports, address and id. The close button and Dispose call deinit on it.
    /// </summary>
    public class FormMenuItemDeviceDatabaseIdUser : Form
    {
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// The Device is created here, once per form, and every button handler uses this same
        /// instance.
        /// </summary>
        public FormMenuItemDeviceDatabaseIdUser(int srcPort, int dstPort, string dstAddress, uint id)
        {
            InitializeComponent();
            this._device = new Device(srcPort, dstPort, dstAddress, id);
        }

        private void FormMenuItemDeviceDatabaseIdUser_Load(object sender, EventArgs e)
        {
            labelStatus.Text = "Готовность";
        }

        private void buttonWrite_Click(object sender, EventArgs e)
        {
            // Blanking the status first means the label afterwards shows only this click's
            // outcome.
            labelStatus.Text = "";
            uint idValue = 0;

            try
            {
                // Empty text, non-digits, a sign or a value over 4294967295 throws here, and the
                // handler stops before anything is sent.
                idValue = System.Convert.ToUInt32(textBoxId.Text);
            }
            catch
            {
                labelStatus.Text = "Ошибка ввода данных";
                return;
            }

            // Packing by shifts does not depend on host byte order: 16909060 (0x01020304) becomes
            // 01 02 03 04, and each cast keeps only the low eight bits of the shifted value.
            byte[] buf = new byte[4];

            buf[0] = (byte)(idValue >> 24);
            buf[1] = (byte)(idValue >> 16);
            buf[2] = (byte)(idValue >> 8);
            buf[3] = (byte)(idValue & 0x000000FF);

            if (_device.command_db_user_id_write(buf, buf.Length) != Device.STATUS.OK)
            {
                labelStatus.Text = "Ошибка выполнения команды!";
                return;
            }

            labelStatus.Text = "Готовность";
        }

        /// <summary>
        /// Reads and encodes the number exactly as the write handler does, but interprets the
        /// returned status differently.
        /// </summary>
        private void buttonFind_Click(object sender, EventArgs e)
        {
            labelStatus.Text = "";
            uint idValue = 0;

            try
            {
                idValue = System.Convert.ToUInt32(textBoxId.Text);
            }
            catch
            {
                labelStatus.Text = "Ошибка ввода данных";
                return;
            }

            byte[] buf = new byte[4];

            buf[0] = (byte)(idValue >> 24);
            buf[1] = (byte)(idValue >> 16);
            buf[2] = (byte)(idValue >> 8);
            buf[3] = (byte)(idValue & 0x000000FF);

            // The find command has three meaningful answers: COMMAND_ERROR is read as the number
            // being absent, OK as present, and ERROR as a failed exchange. Any other status gets a
            // generic error text.
            switch (_device.command_db_user_id_find(buf, buf.Length))
            {
                case Device.STATUS.COMMAND_ERROR:
                    labelStatus.Text = "Номер не найден";
                    break;
                case Device.STATUS.OK:
                    labelStatus.Text = "Номер найден";
                    break;
                case Device.STATUS.ERROR:
                    labelStatus.Text = "Ошибка выполнения команды!";
                    break;
                default:
                    labelStatus.Text = "Ошибка!";
                    break;
            }
        }

        private void buttonDelete_Click(object sender, EventArgs e)
        {
            labelStatus.Text = "";
            uint idValue = 0;

            try
            {
                idValue = System.Convert.ToUInt32(textBoxId.Text);
            }
            catch
            {
                labelStatus.Text = "Ошибка ввода данных";
                return;
            }

            byte[] buf = new byte[4];

            buf[0] = (byte)(idValue >> 24);
            buf[1] = (byte)(idValue >> 16);
            buf[2] = (byte)(idValue >> 8);
            buf[3] = (byte)(idValue & 0x000000FF);

            // A failed delete leaves the error text; success restores the ready text.
            if (_device.command_db_user_id_delete(buf, buf.Length) != Device.STATUS.OK)
            {
                labelStatus.Text = "Ошибка выполнения команды!";
                return;
            }

            labelStatus.Text = "Готовность";
        }

        private void buttonDeleteAll_Click(object sender, EventArgs e)
        {
            labelStatus.Text = "";

            // Clears every identifier in one command, without reading the text box.
            if (_device.command_db_user_clear() != Device.STATUS.OK)
            {
                labelStatus.Text = "Ошибка выполнения команды!";
                return;
            }

            labelStatus.Text = "Готовность";
        }

        private void buttonClose_Click(object sender, EventArgs e)
        {
            // Deinitializes the Device before hiding; DialogResult OK is set whatever the earlier
            // commands returned.
            _device.deinit();
            this.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.Hide();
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
            this.textBoxId = new System.Windows.Forms.TextBox();
            this.labelStatusText = new System.Windows.Forms.Label();
            this.labelStatus = new System.Windows.Forms.Label();
            this.buttonWrite = new System.Windows.Forms.Button();
            this.buttonFind = new System.Windows.Forms.Button();
            this.buttonDelete = new System.Windows.Forms.Button();
            this.buttonDeleteAll = new System.Windows.Forms.Button();
            this.buttonClose = new System.Windows.Forms.Button();
            this.labelNumberText = new System.Windows.Forms.Label();
            this.SuspendLayout();
            // 
            // textBoxId
            // 
            this.textBoxId.Location = new System.Drawing.Point(62, 6);
            this.textBoxId.Name = "textBoxId";
            this.textBoxId.Size = new System.Drawing.Size(209, 20);
            this.textBoxId.TabIndex = 0;
            // 
            // labelStatusText
            // 
            this.labelStatusText.AutoSize = true;
            this.labelStatusText.Location = new System.Drawing.Point(12, 29);
            this.labelStatusText.Name = "labelStatusText";
            this.labelStatusText.Size = new System.Drawing.Size(44, 13);
            this.labelStatusText.TabIndex = 1;
            this.labelStatusText.Text = "Статус:";
            // 
            // labelStatus
            // 
            this.labelStatus.AutoSize = true;
            this.labelStatus.Location = new System.Drawing.Point(62, 29);
            this.labelStatus.Name = "labelStatus";
            this.labelStatus.Size = new System.Drawing.Size(65, 13);
            this.labelStatus.TabIndex = 2;
            this.labelStatus.Text = "Готовность";
            // 
            // buttonWrite
            // 
            this.buttonWrite.Location = new System.Drawing.Point(15, 60);
            this.buttonWrite.Name = "buttonWrite";
            this.buttonWrite.Size = new System.Drawing.Size(256, 23);
            this.buttonWrite.TabIndex = 3;
            this.buttonWrite.Text = "Записать";
            this.buttonWrite.UseVisualStyleBackColor = true;
            this.buttonWrite.Click += new System.EventHandler(this.buttonWrite_Click);
            // 
            // buttonFind
            // 
            this.buttonFind.Location = new System.Drawing.Point(15, 89);
            this.buttonFind.Name = "buttonFind";
            this.buttonFind.Size = new System.Drawing.Size(256, 23);
            this.buttonFind.TabIndex = 4;
            this.buttonFind.Text = "Найти";
            this.buttonFind.UseVisualStyleBackColor = true;
            this.buttonFind.Click += new System.EventHandler(this.buttonFind_Click);
            // 
            // buttonDelete
            // 
            this.buttonDelete.Location = new System.Drawing.Point(15, 118);
            this.buttonDelete.Name = "buttonDelete";
            this.buttonDelete.Size = new System.Drawing.Size(256, 23);
            this.buttonDelete.TabIndex = 5;
            this.buttonDelete.Text = "Удалить";
            this.buttonDelete.UseVisualStyleBackColor = true;
            this.buttonDelete.Click += new System.EventHandler(this.buttonDelete_Click);
            // 
            // buttonDeleteAll
            // 
            this.buttonDeleteAll.Location = new System.Drawing.Point(15, 147);
            this.buttonDeleteAll.Name = "buttonDeleteAll";
            this.buttonDeleteAll.Size = new System.Drawing.Size(256, 23);
            this.buttonDeleteAll.TabIndex = 6;
            this.buttonDeleteAll.Text = "Удалить всё";
            this.buttonDeleteAll.UseVisualStyleBackColor = true;
            this.buttonDeleteAll.Click += new System.EventHandler(this.buttonDeleteAll_Click);
            // 
            // buttonClose
            // 
            this.buttonClose.Location = new System.Drawing.Point(15, 176);
            this.buttonClose.Name = "buttonClose";
            this.buttonClose.Size = new System.Drawing.Size(256, 23);
            this.buttonClose.TabIndex = 7;
            this.buttonClose.Text = "Закрыть";
            this.buttonClose.UseVisualStyleBackColor = true;
            this.buttonClose.Click += new System.EventHandler(this.buttonClose_Click);
            // 
            // labelNumberText
            // 
            this.labelNumberText.AutoSize = true;
            this.labelNumberText.Location = new System.Drawing.Point(12, 9);
            this.labelNumberText.Name = "labelNumberText";
            this.labelNumberText.Size = new System.Drawing.Size(44, 13);
            this.labelNumberText.TabIndex = 8;
            this.labelNumberText.Text = "Номер:";
            // 
            // FormMenuItemDeviceDatabaseIdUser
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(283, 213);
            this.ControlBox = false;
            this.Controls.Add(this.labelNumberText);
            this.Controls.Add(this.buttonClose);
            this.Controls.Add(this.buttonDeleteAll);
            this.Controls.Add(this.buttonDelete);
            this.Controls.Add(this.buttonFind);
            this.Controls.Add(this.buttonWrite);
            this.Controls.Add(this.labelStatus);
            this.Controls.Add(this.labelStatusText);
            this.Controls.Add(this.textBoxId);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.Name = "FormMenuItemDeviceDatabaseIdUser";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "БД идентификаторов. Тип \"Пользовательский\"";
            this.Load += new System.EventHandler(this.FormMenuItemDeviceDatabaseIdUser_Load);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.TextBox textBoxId;
        private System.Windows.Forms.Label labelStatusText;
        private System.Windows.Forms.Label labelStatus;
        private System.Windows.Forms.Button buttonWrite;
        private System.Windows.Forms.Button buttonFind;
        private System.Windows.Forms.Button buttonDelete;
        private System.Windows.Forms.Button buttonDeleteAll;
        private System.Windows.Forms.Button buttonClose;
        private System.Windows.Forms.Label labelNumberText;
        private Device _device;
    }
}
