/*
 * Shows a fixed-size, read-only tool window with a monospaced, vertically scrolling text box, and
 * DebugLog writes lines of text into it. Each DebugLog opens its own window in its constructor,
 * with the source name added to the title. log_data_set appends to that window, and the finalizer
 * closes it on the thread that created it.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace NorveVio
{
    public class FormDebug : Form
    {
        private System.ComponentModel.IContainer components = null;

        public FormDebug()
        {
            InitializeComponent();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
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
            textBoxDebug = new System.Windows.Forms.TextBox();
            this.SuspendLayout();
            //
            // textBoxDebug
            //
            textBoxDebug.Font = new System.Drawing.Font("Courier New", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            textBoxDebug.Location = new System.Drawing.Point(12, 12);
            textBoxDebug.MaxLength = 32765;
            textBoxDebug.Multiline = true;
            textBoxDebug.Name = "textBoxDebug";
            textBoxDebug.ReadOnly = true;
            textBoxDebug.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
            textBoxDebug.Size = new System.Drawing.Size(581, 285);
            textBoxDebug.TabIndex = 0;
            //
            // FormDebug
            //
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(605, 309);
            this.Controls.Add(textBoxDebug);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedToolWindow;
            this.Name = "FormDebug";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Отладка";
            this.ResumeLayout(false);
            this.PerformLayout();

        }
        /// <summary>
        /// Public so that DebugLog can append to it directly.
        /// </summary>
        public System.Windows.Forms.TextBox textBoxDebug;
        #endregion
    }
    class DebugLog
    {
        private FormDebug formDebug;

        /// <summary>
        /// The title becomes the form's own title followed by " - (source)"; Show opens the window
        /// modelessly, so the caller keeps running.
        /// </summary>
        public DebugLog(string source)
        {
            formDebug = new FormDebug();
            formDebug.Text = formDebug.Text+" - (" + source + ")";
            formDebug.Show();
        }


        /// <summary>
        /// Appends s and then a line break; as with any WinForms control, call it on the thread
        /// that constructed this DebugLog.
        /// </summary>
        public void log_data_set(String s)
        {
            formDebug.textBoxDebug.AppendText(s);
            formDebug.textBoxDebug.AppendText(Environment.NewLine);
        }

        ~DebugLog()
        {
            // The finalizer runs on its own thread: the window is hidden and disposed on the thread
            // that made it, unless it is gone already.
            if (formDebug != null && formDebug.IsHandleCreated)
            {
                formDebug.BeginInvoke(new MethodInvoker(() =>
                {
                    formDebug.Hide();
                    formDebug.Dispose();
                }));
            }
        }
    }
}
