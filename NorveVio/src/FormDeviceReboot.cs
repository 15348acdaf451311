/*
 * Confirms and sends a reboot command to one device through a Device made from the caller's ports,
 * address and id. The reboot button sends the command. On success it sets _result, calls deinit
 * and hides with DialogResult.OK. On failure it shows an error and keeps the dialog open for
 * another try. Close also calls deinit and returns DialogResult.OK, so callers check _result to
 * learn whether the reboot was sent.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace NorveVio
{
    /// <summary>
    /// Диалог перезагрузки устройства: спрашивает подтверждение и отправляет команду перезагрузки
    /// через свой Device. _result сообщает вызывающему, что команда выполнена.
    /// </summary>
    public class FormDeviceReboot : Form
    {
        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.Label labelQuestion;
        private System.Windows.Forms.Label labelStatusText;
        private System.Windows.Forms.Label labelStatus;
        private System.Windows.Forms.Button buttonSet;
        private System.Windows.Forms.Button buttonClose;

        // Объект обмена с прибором
        private Device _device;
        // Признак выполненной перезагрузки
        public bool _result;

        //-----------------------------------------------------------------------------------
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            // Guarded by disposing so the device is released only on an explicit Dispose, not from
            // a finalizer; it runs even after the Close or reboot handler has released it.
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
            this.labelQuestion = new System.Windows.Forms.Label();
            this.labelStatusText = new System.Windows.Forms.Label();
            this.labelStatus = new System.Windows.Forms.Label();
            this.buttonSet = new System.Windows.Forms.Button();
            this.buttonClose = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // labelQuestion
            // 
            this.labelQuestion.AutoSize = true;
            this.labelQuestion.Location = new System.Drawing.Point(12, 9);
            this.labelQuestion.Name = "labelQuestion";
            this.labelQuestion.Size = new System.Drawing.Size(150, 13);
            this.labelQuestion.TabIndex = 0;
            this.labelQuestion.Text = "Перезагрузить устройство?";
            // 
            // labelStatusText
            // 
            this.labelStatusText.AutoSize = true;
            this.labelStatusText.Location = new System.Drawing.Point(12, 32);
            this.labelStatusText.Name = "labelStatusText";
            this.labelStatusText.Size = new System.Drawing.Size(44, 13);
            this.labelStatusText.TabIndex = 1;
            this.labelStatusText.Text = "Статус:";
            // 
            // labelStatus
            // 
            this.labelStatus.AutoSize = true;
            this.labelStatus.Location = new System.Drawing.Point(53, 32);
            this.labelStatus.Name = "labelStatus";
            this.labelStatus.Size = new System.Drawing.Size(65, 13);
            this.labelStatus.TabIndex = 2;
            this.labelStatus.Text = "Готовность";
            // 
            // buttonSet
            // 
            this.buttonSet.Location = new System.Drawing.Point(12, 57);
            this.buttonSet.Name = "buttonSet";
            this.buttonSet.Size = new System.Drawing.Size(110, 23);
            this.buttonSet.TabIndex = 3;
            this.buttonSet.Text = "Перезагрузить";
            this.buttonSet.UseVisualStyleBackColor = true;
            this.buttonSet.Click += new System.EventHandler(this.buttonSet_Click);
            // 
            // buttonClose
            // 
            this.buttonClose.Location = new System.Drawing.Point(128, 57);
            this.buttonClose.Name = "buttonClose";
            this.buttonClose.Size = new System.Drawing.Size(105, 23);
            this.buttonClose.TabIndex = 4;
            this.buttonClose.Text = "Закрыть";
            this.buttonClose.UseVisualStyleBackColor = true;
            this.buttonClose.Click += new System.EventHandler(this.buttonClose_Click);
            // 
            // FormDeviceReboot
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(247, 94);
            this.ControlBox = false;
            this.Controls.Add(this.labelQuestion);
            this.Controls.Add(this.labelStatusText);
            this.Controls.Add(this.labelStatus);
            this.Controls.Add(this.buttonSet);
            this.Controls.Add(this.buttonClose);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.Name = "FormDeviceReboot";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Перезагрузка устройства";
            this.Load += new System.EventHandler(this.FormDeviceReboot_Load);
            this.ResumeLayout(false);
            this.PerformLayout();
        }
        //-----------------------------------------------------------------------------------
        public FormDeviceReboot(int srcPort, int dstPort, string dstAddress, uint id)
        {
            InitializeComponent();
            // False until a reboot command returns OK; Close never changes it.
            _result = false;
            _device = new Device(srcPort, dstPort, dstAddress, id);
        }
        //-----------------------------------------------------------------------------------
        // Обработчик загрузки формы
        private void FormDeviceReboot_Load(object sender, EventArgs e)
        {
            labelStatus.Text = "Готовность";
        }
        //-----------------------------------------------------------------------------------
        // Обработчик кнопки подтверждения перезагрузки
        private void buttonSet_Click(object sender, EventArgs e)
        {
            labelStatus.Text = "";

            // A non-OK status leaves _result false and skips deinit, so the same Device is reused
            // on a retry.
            if (_device.command_common_reboot() != Device.STATUS.OK)
            {
                // Диалог остаётся открытым, _result не меняется.
                labelStatus.Text = "Ошибка выполнения команды!";
                return;
            }

            labelStatus.Text = "Готовность";
            // Set before deinit and hiding, so the flag is already true when the caller regains
            // control.
            _result = true;

            // После перезагрузки диалог закрывается сам.
            _device.deinit();
            // Both buttons set OK, so DialogResult alone cannot tell a reboot from a plain close;
            // hiding instead of closing leaves _result readable.
            this.DialogResult = DialogResult.OK;
            this.Hide();
        }
        //-----------------------------------------------------------------------------------
        // Обработчик кнопки закрытия
        private void buttonClose_Click(object sender, EventArgs e)
        {
            // Releases the device without sending anything.
            _device.deinit();

            this.DialogResult = DialogResult.OK;
            this.Hide();
        }
        //-----------------------------------------------------------------------------------
    }
}
