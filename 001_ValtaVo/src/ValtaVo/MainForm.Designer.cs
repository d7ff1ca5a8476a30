using System;
using System.Drawing;
using System.Windows.Forms;

namespace Rallatro.Plugins.ValtaVo
{
    partial class MainForm
    {
        private Label lblSource;
        private ComboBox cmbSource;
        private Button btnFolder;
        private ListView lvFiles;
        private DataGridView gridPreview;
        private Label lblPeriod;
        private DateTimePicker dtpStart;
        private DateTimePicker dtpEnd;
        private CheckBox chkOverwrite;
        private Button btnImport;
        private ProgressBar progressBar;
        private Label lblStatus;

        private void InitializeComponent()
        {
            lblSource = new Label() { Text = "Диск или папка:", Location = new Point(8, 12), AutoSize = true };
            cmbSource = new ComboBox() { Location = new Point(110, 8), Width = 480, Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right };
            cmbSource.SelectedIndexChanged += cmbSource_SelectedIndexChanged;
            btnFolder = new Button() { Text = "Папка...", Location = new Point(600, 7), Width = 90, Anchor = AnchorStyles.Top | AnchorStyles.Right };
            btnFolder.Click += btnFolder_Click;

            lvFiles = new ListView()
            {
                Location = new Point(8, 40), Size = new Size(682, 170), View = View.Details, CheckBoxes = true, FullRowSelect = true,
                HideSelection = false, MultiSelect = false, Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right
            };
            lvFiles.Columns.Add("Файл", 110);
            lvFiles.Columns.Add("Прибор", 100);
            lvFiles.Columns.Add("Серийный номер", 100);
            lvFiles.Columns.Add("Архив", 80);
            lvFiles.Columns.Add("Период", 140);
            lvFiles.Columns.Add("Результат", 250);
            lvFiles.SelectedIndexChanged += lvFiles_SelectedIndexChanged;

            gridPreview = new DataGridView()
            {
                Location = new Point(8, 218), Size = new Size(682, 190), ReadOnly = true, AllowUserToAddRows = false,
                AllowUserToDeleteRows = false, RowHeadersVisible = false,
                Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right
            };

            lblPeriod = new Label() { Text = "Период импорта:", Location = new Point(8, 422), AutoSize = true, Anchor = AnchorStyles.Bottom | AnchorStyles.Left };
            dtpStart = new DateTimePicker() { Location = new Point(110, 418), Width = 110, Format = DateTimePickerFormat.Short, Value = new DateTime(2000, 1, 1), Anchor = AnchorStyles.Bottom | AnchorStyles.Left };
            dtpEnd = new DateTimePicker() { Location = new Point(230, 418), Width = 110, Format = DateTimePickerFormat.Short, Value = DateTime.Today, Anchor = AnchorStyles.Bottom | AnchorStyles.Left };
            chkOverwrite = new CheckBox() { Text = "Перезаписать существующие данные", Location = new Point(350, 420), AutoSize = true, Anchor = AnchorStyles.Bottom | AnchorStyles.Left };
            btnImport = new Button() { Text = "Импорт", Location = new Point(600, 417), Width = 90, Anchor = AnchorStyles.Bottom | AnchorStyles.Right };
            btnImport.Click += btnImport_Click;

            progressBar = new ProgressBar() { Location = new Point(8, 450), Size = new Size(682, 16), Anchor = AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right };
            lblStatus = new Label() { Location = new Point(8, 472), Size = new Size(682, 18), Anchor = AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right };

            ClientSize = new Size(698, 496);
            Controls.AddRange(new Control[] { lblSource, cmbSource, btnFolder, lvFiles, gridPreview, lblPeriod, dtpStart, dtpEnd, chkOverwrite, btnImport, progressBar, lblStatus });
            Text = "Импорт данных с пульта Луч-МК";
            StartPosition = FormStartPosition.CenterParent;
            MinimumSize = new Size(600, 400);
        }
    }
}
