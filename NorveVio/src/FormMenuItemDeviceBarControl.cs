/*
 * Small WinForms dialog for a single device, identified by ports, address and id. The constructor
 * builds the controls and then opens the Device. The Set button sends a turnstile bar release
 * command and reports the result in labelStatus. The Close button releases the Device, sets
 * DialogResult to OK and hides the form instead of closing it. Dispose calls deinit again when
 * disposing, so deinit can run twice on one Device.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace NorveVio
{
    /// <summary>
    /// Dialog that releases the turnstile bar through its own Device. The Device is released when
    /// the dialog is closed, or in Dispose.
    /// </summary>
    public class FormMenuItemDeviceBarControl : Form
    {
        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.Button buttonClose;
        private System.Windows.Forms.Label labelStatus;
        private System.Windows.Forms.Label labelStatusText;
        private System.Windows.Forms.Button buttonSet;

        private Device _device;

        //-----------------------------------------------------------------------------------
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            // Releasing here covers forms that are disposed without ever going through
            // buttonClose_Click.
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
            this.buttonClose = new System.Windows.Forms.Button();
            this.labelStatus = new System.Windows.Forms.Label();
            this.labelStatusText = new System.Windows.Forms.Label();
            this.buttonSet = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // buttonClose
            // 
            this.buttonClose.Location = new System.Drawing.Point(158, 34);
            this.buttonClose.Name = "buttonClose";
            this.buttonClose.Size = new System.Drawing.Size(75, 23);
            this.buttonClose.TabIndex = 7;
            this.buttonClose.Text = "Закрыть";
            this.buttonClose.UseVisualStyleBackColor = true;
            this.buttonClose.Click += new System.EventHandler(this.buttonClose_Click);
            // 
            // labelStatus
            // 
            this.labelStatus.AutoSize = true;
            this.labelStatus.Location = new System.Drawing.Point(53, 9);
            this.labelStatus.Name = "labelStatus";
            this.labelStatus.Size = new System.Drawing.Size(65, 13);
            this.labelStatus.TabIndex = 6;
            this.labelStatus.Text = "Готовность";
            // 
            // labelStatusText
            // 
            this.labelStatusText.AutoSize = true;
            this.labelStatusText.Location = new System.Drawing.Point(12, 9);
            this.labelStatusText.Name = "labelStatusText";
            this.labelStatusText.Size = new System.Drawing.Size(44, 13);
            this.labelStatusText.TabIndex = 5;
            this.labelStatusText.Text = "Статус:";
            // 
            // buttonSet
            // 
            this.buttonSet.Location = new System.Drawing.Point(12, 34);
            this.buttonSet.Name = "buttonSet";
            this.buttonSet.Size = new System.Drawing.Size(140, 23);
            this.buttonSet.TabIndex = 4;
            this.buttonSet.Text = "Освободить проход";
            this.buttonSet.UseVisualStyleBackColor = true;
            this.buttonSet.Click += new System.EventHandler(this.buttonSet_Click);
            // 
            // FormMenuItemDeviceBarControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(247, 71);
            this.ControlBox = false;
            this.Controls.Add(this.buttonClose);
            this.Controls.Add(this.labelStatus);
            this.Controls.Add(this.labelStatusText);
            this.Controls.Add(this.buttonSet);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.Name = "FormMenuItemDeviceBarControl";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Управление планками";
            this.Load += new System.EventHandler(this.FormMenuItemDeviceBarControl_Load);
            this.ResumeLayout(false);
            this.PerformLayout();
        }
        //-----------------------------------------------------------------------------------
        public FormMenuItemDeviceBarControl(int srcPort, int dstPort, string dstAddress, uint id)
        {
            InitializeComponent();
            // The Device is created only after InitializeComponent has built the controls.
            _device = new Device(srcPort, dstPort, dstAddress, id);
        }
        //-----------------------------------------------------------------------------------
        private void FormMenuItemDeviceBarControl_Load(object sender, EventArgs e)
        {
            labelStatus.Text = "Готовность";
        }
        //-----------------------------------------------------------------------------------
        private void buttonSet_Click(object sender, EventArgs e)
        {
            labelStatus.Text = "";

            // The command runs on the UI thread, so the dialog does not respond until it returns.
            // Any status other than OK shows the error text ("Parameter setting error!").
            if (_device.command_turnstile_bar_release() != Device.STATUS.OK)
            {
                labelStatus.Text = "Ошибка установки параметров!";
            }
            else
            {
                labelStatus.Text = "Готовность";
            }
        }
        //-----------------------------------------------------------------------------------
        private void buttonClose_Click(object sender, EventArgs e)
        {
            // Releasing before Hide means a later Set click on this same form would use a Device
            // that has already been released.
            _device.deinit();

            this.DialogResult = DialogResult.OK;
            this.Hide();
        }
        //-----------------------------------------------------------------------------------
    }
}
