/*
 * Shows the device clock beside the computer clock and sets the device clock from the computer.
 * data_get puts the computer time into its box, then reads four bytes through Device and decodes
 * them against _epoch. Load and Получить call data_get alone, while Установить encodes
 * DateTime.Now into four bytes, sends them and then calls data_get. The encoding in
 * buttonSet_Click and the decoding in data_get share the epoch and byte order, so they must change
 * together. Each action blanks labelStatus and ends with Готовность or an error text.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace NorveVio
{
    /// <summary>
    /// Диалог коррекции времени: показывает время прибора рядом со временем компьютера и
    /// устанавливает в приборе время компьютера. Время прибора - четыре байта, секунды от
    /// 1970-01-01 00:00:00 без пересчёта часового пояса, старший байт первым.
    /// </summary>
    public class FormMenuItemDeviceRTC : Form
    {
        /// <summary>
        /// This is never assigned here, so it stays null and Dispose passes over it.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            // This also runs after Закрыть, which has already called deinit on the same Device.
            if (disposing)
            {
                // Деинициализация и тогда, когда окно закрыто не кнопкой "Закрыть"
                _device.deinit();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.labelDeviceTimeText = new System.Windows.Forms.Label();
            this.labelComputerTimeText = new System.Windows.Forms.Label();
            this.textBoxDeviceTime = new System.Windows.Forms.TextBox();
            this.textBoxComputerTime = new System.Windows.Forms.TextBox();
            this.labelStatusText = new System.Windows.Forms.Label();
            this.labelStatus = new System.Windows.Forms.Label();
            this.buttonGet = new System.Windows.Forms.Button();
            this.buttonSet = new System.Windows.Forms.Button();
            this.buttonClose = new System.Windows.Forms.Button();

            this.SuspendLayout();

            // labelDeviceTimeText
            this.labelDeviceTimeText.AutoSize = true;
            this.labelDeviceTimeText.Location = new System.Drawing.Point(30, 9);
            this.labelDeviceTimeText.Name = "labelDeviceTimeText";
            this.labelDeviceTimeText.Size = new System.Drawing.Size(84, 13);
            this.labelDeviceTimeText.TabIndex = 0;
            this.labelDeviceTimeText.Text = "Время прибора:";

            // labelComputerTimeText
            this.labelComputerTimeText.AutoSize = true;
            this.labelComputerTimeText.Location = new System.Drawing.Point(12, 33);
            this.labelComputerTimeText.Name = "labelComputerTimeText";
            this.labelComputerTimeText.Size = new System.Drawing.Size(102, 13);
            this.labelComputerTimeText.TabIndex = 1;
            this.labelComputerTimeText.Text = "Время компьютера:";

            // textBoxDeviceTime
            this.textBoxDeviceTime.Location = new System.Drawing.Point(120, 6);
            this.textBoxDeviceTime.Name = "textBoxDeviceTime";
            this.textBoxDeviceTime.ReadOnly = true;
            this.textBoxDeviceTime.Size = new System.Drawing.Size(174, 20);
            this.textBoxDeviceTime.TabIndex = 2;

            // textBoxComputerTime
            this.textBoxComputerTime.Location = new System.Drawing.Point(120, 30);
            this.textBoxComputerTime.Name = "textBoxComputerTime";
            this.textBoxComputerTime.ReadOnly = true;
            this.textBoxComputerTime.Size = new System.Drawing.Size(174, 20);
            this.textBoxComputerTime.TabIndex = 3;

            // labelStatusText
            this.labelStatusText.AutoSize = true;
            this.labelStatusText.Location = new System.Drawing.Point(70, 58);
            this.labelStatusText.Name = "labelStatusText";
            this.labelStatusText.Size = new System.Drawing.Size(44, 13);
            this.labelStatusText.TabIndex = 4;
            this.labelStatusText.Text = "Статус:";

            // labelStatus
            this.labelStatus.AutoSize = true;
            this.labelStatus.Location = new System.Drawing.Point(120, 58);
            this.labelStatus.Name = "labelStatus";
            this.labelStatus.Size = new System.Drawing.Size(65, 13);
            this.labelStatus.TabIndex = 5;
            this.labelStatus.Text = "Готовность";

            // buttonGet
            this.buttonGet.Location = new System.Drawing.Point(12, 83);
            this.buttonGet.Name = "buttonGet";
            this.buttonGet.Size = new System.Drawing.Size(90, 23);
            this.buttonGet.TabIndex = 6;
            this.buttonGet.Text = "Получить";
            this.buttonGet.UseVisualStyleBackColor = true;
            this.buttonGet.Click += new System.EventHandler(this.buttonGet_Click);

            // buttonSet
            this.buttonSet.Location = new System.Drawing.Point(108, 83);
            this.buttonSet.Name = "buttonSet";
            this.buttonSet.Size = new System.Drawing.Size(90, 23);
            this.buttonSet.TabIndex = 7;
            this.buttonSet.Text = "Установить";
            this.buttonSet.UseVisualStyleBackColor = true;
            this.buttonSet.Click += new System.EventHandler(this.buttonSet_Click);

            // buttonClose
            this.buttonClose.Location = new System.Drawing.Point(204, 83);
            this.buttonClose.Name = "buttonClose";
            this.buttonClose.Size = new System.Drawing.Size(90, 23);
            this.buttonClose.TabIndex = 8;
            this.buttonClose.Text = "Закрыть";
            this.buttonClose.UseVisualStyleBackColor = true;
            this.buttonClose.Click += new System.EventHandler(this.buttonClose_Click);

            // FormMenuItemDeviceRTC
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(307, 118);
            this.ControlBox = false;
            this.Controls.Add(this.buttonClose);
            this.Controls.Add(this.buttonSet);
            this.Controls.Add(this.buttonGet);
            this.Controls.Add(this.labelStatus);
            this.Controls.Add(this.labelStatusText);
            this.Controls.Add(this.textBoxComputerTime);
            this.Controls.Add(this.textBoxDeviceTime);
            this.Controls.Add(this.labelComputerTimeText);
            this.Controls.Add(this.labelDeviceTimeText);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.Name = "FormMenuItemDeviceRTC";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Коррекция времени";
            this.Load += new System.EventHandler(this.FormMenuItemDeviceRTC_Load);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private Label labelDeviceTimeText;
        private Label labelComputerTimeText;
        private TextBox textBoxDeviceTime;
        private TextBox textBoxComputerTime;
        private Label labelStatusText;
        private Label labelStatus;
        private Button buttonGet;
        private Button buttonSet;
        private Button buttonClose;

        // Начало отсчёта времени прибора
        private static readonly DateTime _epoch = new DateTime(1970, 1, 1, 0, 0, 0);
        /// <summary>
        /// The format is day.month.year with 24-hour time, and both boxes use it so the two clocks
        /// read in the same layout.
        /// </summary>
        private const string TIME_FORMAT = "dd.MM.yyyy HH:mm:ss";

        // Объект обмена с прибором
        private Device _device = null;

        // Конструктор
        public FormMenuItemDeviceRTC(int srcPort, int dstPort, string dstAddress, uint id)
        {
            InitializeComponent();
            _device = new Device(srcPort, dstPort, dstAddress, id);
        }

        // Обработчик загрузки данных
        private void FormMenuItemDeviceRTC_Load(object sender, System.EventArgs e)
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

        // Обработчик кнопки "Установить": время компьютера -> прибор, затем чтение обратно
        private void buttonSet_Click(object sender, System.EventArgs e)
        {
            labelStatus.Text = "";

            // Секунды от 1970-01-01 00:00:00 по местному времени компьютера, как их читает журнал событий.
            UInt32 seconds = (UInt32)(DateTime.Now - _epoch).TotalSeconds;
            // The split is big-endian: seconds 0x12345678 gives bytes 0x12, 0x34, 0x56, 0x78. Each
            // Byte cast keeps only the low eight bits of its shift.
            Byte[] data = new Byte[4];
            data[0] = (Byte)(seconds >> 24);
            data[1] = (Byte)(seconds >> 16);
            data[2] = (Byte)(seconds >> 8);
            data[3] = (Byte)(seconds);

            // If the send fails, data_get is skipped and both boxes keep their earlier values.
            if (_device.command_rtc_time_set(data, data.Length) != Device.STATUS.OK)
            {
                labelStatus.Text = "Ошибка установки параметров!";
                return;
            }

            // Reading back right after the write shows, in the device box, what the device reports
            // once the write is done.
            if (data_get())
            {
                labelStatus.Text = "Готовность";
            }
            else
            {
                labelStatus.Text = "Ошибка получения параметров!";
            }
        }

        // Обработчик кнопки "Закрыть"
        private void buttonClose_Click(object sender, System.EventArgs e)
        {
            // Деинициализация
            _device.deinit();

            DialogResult = DialogResult.OK;
            this.Hide();
        }

        // Считать время прибора и вывести его рядом с текущим временем компьютера
        private bool data_get()
        {
            Byte[] data = new Byte[4];

            // The computer time is taken before the request, so this box is filled even when the
            // read fails.
            textBoxComputerTime.Text = DateTime.Now.ToString(TIME_FORMAT);

            if (_device.command_rtc_time_get(ref data, data.Length) != Device.STATUS.OK)
            {
                return false;
            }

            // This reverses the split in buttonSet_Click: bytes 0x12, 0x34, 0x56, 0x78 give
            // 0x12345678.
            UInt32 seconds = ((UInt32)data[0] << 24) | ((UInt32)data[1] << 16) | ((UInt32)data[2] << 8) | data[3];
            // AddSeconds counts from _epoch, so 90061 seconds shows as one day, one hour, one
            // minute and one second after it.
            textBoxDeviceTime.Text = _epoch.AddSeconds(seconds).ToString(TIME_FORMAT);
            return true;
        }
    }
}
