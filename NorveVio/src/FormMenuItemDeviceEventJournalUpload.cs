/*
 * Empties the device's event journal into a UTF-8 text file, one line per event with fields joined
 * by ";". The user types a path or picks one through a save dialog. Выгрузить opens the file, and
 * journal_upload then repeats three steps: fetch one event, write and flush its line, send the
 * commit. It stops when the device answers COMMAND_ERROR with the journal-empty code. The status
 * label ends with the count saved, "Журнал пуст", or the text of the failing step. The Device
 * comes from the constructor and is deinitialized by Закрыть and in Dispose.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Text;
using System.Windows.Forms;

namespace NorveVio
{
    /// <summary>
    /// Диалог выгрузки журнала событий в текстовый файл: записи читаются по одной, каждая пишется
    /// строкой в файл и только после этого подтверждается в приборе, пока журнал не опустеет.
    /// Device освобождается кнопкой "Закрыть" или в Dispose.
    /// </summary>
    public class FormMenuItemDeviceEventJournalUpload : Form
    {
        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.Label labelFilePathText;
        private System.Windows.Forms.TextBox textBoxFilePath;
        private System.Windows.Forms.Button buttonFilePathSelect;
        private System.Windows.Forms.Label labelStatusText;
        private System.Windows.Forms.Label labelStatus;
        private System.Windows.Forms.Button buttonUpload;
        private System.Windows.Forms.Button buttonClose;

        // Разделитель полей записи в строке файла
        private const string FIELD_SEPARATOR = ";";

        // Объект обмена с прибором
        private Device _device;

        //-----------------------------------------------------------------------------------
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
        //-----------------------------------------------------------------------------------
        private void InitializeComponent()
        {
            this.labelFilePathText = new System.Windows.Forms.Label();
            this.textBoxFilePath = new System.Windows.Forms.TextBox();
            this.buttonFilePathSelect = new System.Windows.Forms.Button();
            this.labelStatusText = new System.Windows.Forms.Label();
            this.labelStatus = new System.Windows.Forms.Label();
            this.buttonUpload = new System.Windows.Forms.Button();
            this.buttonClose = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // labelFilePathText
            // 
            this.labelFilePathText.AutoSize = true;
            this.labelFilePathText.Location = new System.Drawing.Point(12, 9);
            this.labelFilePathText.Name = "labelFilePathText";
            this.labelFilePathText.Size = new System.Drawing.Size(39, 13);
            this.labelFilePathText.TabIndex = 0;
            this.labelFilePathText.Text = "Файл:";
            // 
            // textBoxFilePath
            // 
            this.textBoxFilePath.Location = new System.Drawing.Point(57, 6);
            this.textBoxFilePath.Name = "textBoxFilePath";
            this.textBoxFilePath.Size = new System.Drawing.Size(230, 20);
            this.textBoxFilePath.TabIndex = 1;
            // 
            // buttonFilePathSelect
            // 
            this.buttonFilePathSelect.Location = new System.Drawing.Point(293, 4);
            this.buttonFilePathSelect.Name = "buttonFilePathSelect";
            this.buttonFilePathSelect.Size = new System.Drawing.Size(30, 23);
            this.buttonFilePathSelect.TabIndex = 2;
            this.buttonFilePathSelect.Text = "…";
            this.buttonFilePathSelect.UseVisualStyleBackColor = true;
            this.buttonFilePathSelect.Click += new System.EventHandler(this.buttonFilePathSelect_Click);
            // 
            // labelStatusText
            // 
            this.labelStatusText.AutoSize = true;
            this.labelStatusText.Location = new System.Drawing.Point(12, 37);
            this.labelStatusText.Name = "labelStatusText";
            this.labelStatusText.Size = new System.Drawing.Size(44, 13);
            this.labelStatusText.TabIndex = 3;
            this.labelStatusText.Text = "Статус:";
            // 
            // labelStatus
            // 
            this.labelStatus.AutoSize = true;
            this.labelStatus.Location = new System.Drawing.Point(57, 37);
            this.labelStatus.Name = "labelStatus";
            this.labelStatus.Size = new System.Drawing.Size(65, 13);
            this.labelStatus.TabIndex = 4;
            this.labelStatus.Text = "Готовность";
            // 
            // buttonUpload
            // 
            this.buttonUpload.Location = new System.Drawing.Point(12, 62);
            this.buttonUpload.Name = "buttonUpload";
            this.buttonUpload.Size = new System.Drawing.Size(75, 23);
            this.buttonUpload.TabIndex = 5;
            this.buttonUpload.Text = "Выгрузить";
            this.buttonUpload.UseVisualStyleBackColor = true;
            this.buttonUpload.Click += new System.EventHandler(this.buttonUpload_Click);
            // 
            // buttonClose
            // 
            this.buttonClose.Location = new System.Drawing.Point(248, 62);
            this.buttonClose.Name = "buttonClose";
            this.buttonClose.Size = new System.Drawing.Size(75, 23);
            this.buttonClose.TabIndex = 6;
            this.buttonClose.Text = "Закрыть";
            this.buttonClose.UseVisualStyleBackColor = true;
            this.buttonClose.Click += new System.EventHandler(this.buttonClose_Click);
            // 
            // FormMenuItemDeviceEventJournalUpload
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(335, 97);
            this.ControlBox = false;
            this.Controls.Add(this.labelFilePathText);
            this.Controls.Add(this.textBoxFilePath);
            this.Controls.Add(this.buttonFilePathSelect);
            this.Controls.Add(this.labelStatusText);
            this.Controls.Add(this.labelStatus);
            this.Controls.Add(this.buttonUpload);
            this.Controls.Add(this.buttonClose);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.Name = "FormMenuItemDeviceEventJournalUpload";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Выгрузка журнала событий";
            this.Load += new System.EventHandler(this.FormMenuItemDeviceEventJournalUpload_Load);
            this.ResumeLayout(false);
            this.PerformLayout();
        }
        //-----------------------------------------------------------------------------------
        public FormMenuItemDeviceEventJournalUpload(int srcPort, int dstPort, string dstAddress, uint id)
        {
            // Controls are built first and the Device after; nothing reads the journal until
            // Выгрузить is pressed.
            InitializeComponent();
            _device = new Device(srcPort, dstPort, dstAddress, id);
        }
        //-----------------------------------------------------------------------------------
        private void FormMenuItemDeviceEventJournalUpload_Load(object sender, EventArgs e)
        {
            // Loading reads nothing from the device, because the journal is only read, and
            // committed, by Выгрузить.
            labelStatus.Text = "Готовность";
        }
        //-----------------------------------------------------------------------------------
        // Обработчик выбора файла для выгрузки
        private void buttonFilePathSelect_Click(object sender, EventArgs e)
        {
            using (SaveFileDialog saveFileDialog = new SaveFileDialog())
            {
                // The filter offers *.txt first, and with AddExtension and DefaultExt a name typed
                // without an extension gets ".txt" appended.
                saveFileDialog.Filter = "Текстовые файлы (*.txt)|*.txt|Все файлы (*.*)|*.*";
                saveFileDialog.DefaultExt = "txt";
                saveFileDialog.AddExtension = true;
                // Seeding FileName with the current text opens the dialog on the path already
                // typed.
                saveFileDialog.FileName = textBoxFilePath.Text;

                if (saveFileDialog.ShowDialog(this) == DialogResult.OK)
                {
                    // Cancelling the dialog leaves the box unchanged.
                    textBoxFilePath.Text = saveFileDialog.FileName;
                }
            }
        }
        //-----------------------------------------------------------------------------------
        // Обработчик выгрузки журнала
        private void buttonUpload_Click(object sender, EventArgs e)
        {
            labelStatus.Text = "";

            // The path is trimmed, so a path of only spaces counts as empty, and the trimmed path
            // is the one that is opened.
            string filePath = textBoxFilePath.Text.Trim();
            if (filePath.Length == 0)
            {
                labelStatus.Text = "Ошибка ввода данных!";
                return;
            }

            // Файл создаётся (или перезаписывается) до первого чтения из прибора, так что при
            // неверном пути ни одна запись журнала не подтверждается, а пустой журнал даёт пустой файл.
            StreamWriter writer;
            try
            {
                // Passing false overwrites an existing file instead of appending, and
                // UTF8Encoding(false) writes no byte-order mark. A bad path, a missing folder or
                // denied access throws here and is reported as an input error.
                writer = new StreamWriter(filePath, false, new UTF8Encoding(false));
            }
            catch
            {
                labelStatus.Text = "Ошибка ввода данных!";
                return;
            }

            // The using closes the writer on every return from journal_upload, including the error
            // returns, so lines already written stay in the file.
            using (writer)
            {
                labelStatus.Text = journal_upload(writer);
            }
        }
        //-----------------------------------------------------------------------------------
        private void buttonClose_Click(object sender, EventArgs e)
        {
            // Деинициализация
            _device.deinit();

            this.DialogResult = DialogResult.OK;
            this.Hide();
        }
        //-----------------------------------------------------------------------------------
        // Читать записи журнала до его опустошения и писать их в файл; даёт текст статуса.
        private string journal_upload(StreamWriter writer)
        {
            // count includes only events that were both written and committed.
            int count = 0;
            NorveVio.Events events = new NorveVio.Events();
            // One buffer of EVENT_STRUCT_LENGTH bytes is passed with its length on every call and
            // reused for each event.
            Byte[] data = new Byte[NorveVio.Events.EVENT_STRUCT_LENGTH];
            Byte errorStatus = 0;

            while (true)
            {
                // errorStatus is tested only together with COMMAND_ERROR. That status paired with
                // JOURNAL_EMPTY is the normal end, and any other non-OK status aborts the upload.
                Device.STATUS status = _device.command_events_journal_event_get(ref errorStatus, ref data, data.Length);

                if (status == Device.STATUS.COMMAND_ERROR && errorStatus == (byte)Device.EVENTS_JOURNAL_EVENT_GET_ERROR_STATUS.JOURNAL_EMPTY)
                {
                    // This is the loop's only normal exit, and count then holds how many events
                    // this run saved.
                    break;
                }
                if (status != Device.STATUS.OK)
                {
                    // Events committed before this point are already in the file.
                    return "Ошибка выполнения команды!";
                }

                // Запись сначала сохраняется в файле и только потом подтверждается в приборе,
                // чтобы сбой записи не стоил записи журнала.
                NorveVio.Events.EventStruct eventStruct = events.event_struct_get(data);
                try
                {
                    writer.WriteLine(events.event_parse(eventStruct, FIELD_SEPARATOR));
                    // Flushing after each line pushes it to the file before the commit below, so a
                    // committed event is not left only in the writer's buffer.
                    writer.Flush();
                }
                catch
                {
                    // Returning before the commit leaves this event unconfirmed on the device.
                    return "Ошибка записи в файл!";
                }

                if (_device.command_events_journal_event_get_commit() != Device.STATUS.OK)
                {
                    // At this point the event's line is already in the file, but the device did
                    // not confirm the event.
                    return "Ошибка выполнения команды!";
                }
                count++;
            }

            if (count == 0)
            {
                // This happens when the first request already reports JOURNAL_EMPTY, and the file
                // is then left empty.
                return "Журнал пуст";
            }
            // For example, three fetch-write-commit rounds followed by JOURNAL_EMPTY give
            // "Выгружено записей: 3".
            return "Выгружено записей: " + count.ToString();
        }
        //-----------------------------------------------------------------------------------
    }
}
