/*
 * About dialog showing a logo image loaded from the form's resources, a fixed company line, and
 * the product name and version filled in when the form loads. The close button only hides the
 * form, so the same instance can be shown again.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;

namespace NorveVio
{
    public class FormMenuItemHelpAbout : Form
    {
        private System.ComponentModel.IContainer components = null;

        public FormMenuItemHelpAbout()
        {
            InitializeComponent();
        }

        private void FormMenuItemHelpAbout_Load(object sender, EventArgs e)
        {
            // Both values come from the assembly's product and version attributes and replace the
            // designer's placeholder texts.
            labelSoftwareName.Text = Application.ProductName;
            labelSoftwareVersion.Text = Application.ProductVersion;
        }

        private void buttonClose_Click(object sender, EventArgs e)
        {
            // Hide leaves the form undisposed, so whoever created it still has to dispose it.
            this.Hide();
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FormMenuItemHelpAbout));
            this.pictureBoxCompanyLogo = new System.Windows.Forms.PictureBox();
            this.labelCompanyName = new System.Windows.Forms.Label();
            this.labelSoftwareName = new System.Windows.Forms.Label();
            this.labelSoftwareVersion = new System.Windows.Forms.Label();
            this.buttonClose = new System.Windows.Forms.Button();
            this.labelSoftwareVersionText = new System.Windows.Forms.Label();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxCompanyLogo)).BeginInit();
            this.SuspendLayout();
            // 
            // pictureBoxCompanyLogo
            // 
            this.pictureBoxCompanyLogo.Image = ((System.Drawing.Image)(resources.GetObject("pictureBoxCompanyLogo.Image")));
            this.pictureBoxCompanyLogo.Location = new System.Drawing.Point(12, 12);
            this.pictureBoxCompanyLogo.Name = "pictureBoxCompanyLogo";
            this.pictureBoxCompanyLogo.Size = new System.Drawing.Size(177, 21);
            this.pictureBoxCompanyLogo.TabIndex = 0;
            this.pictureBoxCompanyLogo.TabStop = false;
            // 
            // labelCompanyName
            // 
            this.labelCompanyName.AutoSize = true;
            this.labelCompanyName.Location = new System.Drawing.Point(12, 62);
            this.labelCompanyName.Name = "labelCompanyName";
            this.labelCompanyName.Size = new System.Drawing.Size(158, 13);
            this.labelCompanyName.TabIndex = 1;
            this.labelCompanyName.Text = "ООО НПО \"Renrenia\" 2023 г.";
            // 
            // labelSoftwareName
            // 
            this.labelSoftwareName.AutoSize = true;
            this.labelSoftwareName.Location = new System.Drawing.Point(12, 36);
            this.labelSoftwareName.Name = "labelSoftwareName";
            this.labelSoftwareName.Size = new System.Drawing.Size(75, 13);
            this.labelSoftwareName.TabIndex = 2;
            this.labelSoftwareName.Text = "softwareName";
            // 
            // labelSoftwareVersion
            // 
            this.labelSoftwareVersion.AutoSize = true;
            this.labelSoftwareVersion.Location = new System.Drawing.Point(53, 49);
            this.labelSoftwareVersion.Name = "labelSoftwareVersion";
            this.labelSoftwareVersion.Size = new System.Drawing.Size(82, 13);
            this.labelSoftwareVersion.TabIndex = 3;
            this.labelSoftwareVersion.Text = "softwareVersion";
            // 
            // buttonClose
            // 
            this.buttonClose.Location = new System.Drawing.Point(95, 89);
            this.buttonClose.Name = "buttonClose";
            this.buttonClose.Size = new System.Drawing.Size(75, 23);
            this.buttonClose.TabIndex = 4;
            this.buttonClose.Text = "Закрыть";
            this.buttonClose.UseVisualStyleBackColor = true;
            this.buttonClose.Click += new System.EventHandler(this.buttonClose_Click);
            // 
            // labelSoftwareVersionText
            // 
            this.labelSoftwareVersionText.AutoSize = true;
            this.labelSoftwareVersionText.Location = new System.Drawing.Point(12, 49);
            this.labelSoftwareVersionText.Name = "labelSoftwareVersionText";
            this.labelSoftwareVersionText.Size = new System.Drawing.Size(44, 13);
            this.labelSoftwareVersionText.TabIndex = 5;
            this.labelSoftwareVersionText.Text = "Версия";
            // 
            // FormMenuItemHelpAbout
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(183, 124);
            this.ControlBox = false;
            this.Controls.Add(this.labelSoftwareVersionText);
            this.Controls.Add(this.buttonClose);
            this.Controls.Add(this.labelSoftwareVersion);
            this.Controls.Add(this.labelSoftwareName);
            this.Controls.Add(this.labelCompanyName);
            this.Controls.Add(this.pictureBoxCompanyLogo);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.Name = "FormMenuItemHelpAbout";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "О программе";
            this.Load += new System.EventHandler(this.FormMenuItemHelpAbout_Load);
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxCompanyLogo)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.PictureBox pictureBoxCompanyLogo;
        private System.Windows.Forms.Label labelCompanyName;
        private System.Windows.Forms.Label labelSoftwareName;
        private System.Windows.Forms.Label labelSoftwareVersion;
        private System.Windows.Forms.Button buttonClose;
        private System.Windows.Forms.Label labelSoftwareVersionText;
    }
}
