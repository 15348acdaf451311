/*
 * Window that shows a running log of event lines, adding one line per call to event_data_set and
 * emptying it on clear. A close by the user is turned into a hide, so the same instance and its
 * text remain to be shown again.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;

namespace NorveVio
{
    /// <summary>
    /// Event monitor: one line for each event the current controller sends. Form1 makes it once, so
    /// closing it only hides it.
    /// </summary>
    public class FormDeviceEventRT : Form
    {
        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.TextBox textBoxEvents;

        public FormDeviceEventRT()
        {
            InitializeComponent();
        }

        public void event_data_set(string s)
        {
            // AppendText moves to the end of the box, so the newest line stays in view.
            textBoxEvents.AppendText(s);
            textBoxEvents.AppendText(Environment.NewLine);
        }

        public void clear()
        {
            textBoxEvents.Clear();
        }

        private void FormDeviceEventRT_FormClosing(object sender, FormClosingEventArgs e)
        {
            // Only a close by the user is cancelled; other reasons, such as application exit,
            // close the form normally.
            if (e.CloseReason == CloseReason.UserClosing)
            {
                e.Cancel = true;
                this.Hide();
            }
        }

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
            this.textBoxEvents = new System.Windows.Forms.TextBox();
            this.SuspendLayout();
            // 
            // textBoxEvents
            // 
            this.textBoxEvents.Dock = System.Windows.Forms.DockStyle.Fill;
            this.textBoxEvents.Font = new System.Drawing.Font("Courier New", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.textBoxEvents.Multiline = true;
            this.textBoxEvents.Name = "textBoxEvents";
            this.textBoxEvents.ReadOnly = true;
            this.textBoxEvents.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
            this.textBoxEvents.TabIndex = 0;
            // 
            // FormDeviceEventRT
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(500, 300);
            this.Controls.Add(this.textBoxEvents);
            this.Name = "FormDeviceEventRT";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Монитор событий";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.FormDeviceEventRT_FormClosing);
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
