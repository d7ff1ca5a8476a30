/*
 * Lists removable, fixed and network drives in a combo box, reads every .K20 archive of the chosen
 * drive or folder through Archive.Get into Archives, keyed by full path, and shows the files in a
 * list with a preview grid. StartImport takes the checked archives that were read, saves the last
 * path, locks the controls and passes the archives with a date range to an Importer. The
 * Importer's events then fill in per-file results and advance the progress bar. Its completion
 * disposes it, unlocks the controls and raises ImportCompleted. Closing the form aborts an import
 * that is still running.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Rallatro.Utils;

namespace Rallatro.Plugins.ValtaVo
{
    /// <summary>
    /// Окно импорта: выбор диска или папки, список архивов .K20 с просмотром данных, импорт с ходом и результатом по файлам.
    /// </summary>
    internal partial class MainForm : Form
    {
        private readonly RallatroServer server;

        private Importer importer;

        /// <summary>
        /// Конструктор класса.
        /// </summary>
        /// <param name="server">Подключение к серверу.</param>
        internal MainForm(RallatroServer server)
        {
            this.server = server;
            InitializeComponent();

            foreach (DriveInfo drive in DriveInfo.GetDrives())
            {
                if (drive.DriveType != DriveType.Removable && drive.DriveType != DriveType.Fixed && drive.DriveType != DriveType.Network)
                    continue;
                LogicalDisk disk = new LogicalDisk() { DriveType = drive.DriveType, Name = drive.Name };
                // Reading VolumeLabel can throw IOException, for example on a drive that is not
                // ready; the drive is still listed, only without a label.
                try
                {
                    disk.VolumeLabel = drive.VolumeLabel;
                }
                catch (IOException)
                {
                }
                cmbSource.Items.Add(disk);
            }

            // Reopens the last folder used, but only when the setting is non-empty and the folder
            // still exists.
            string lastPath = SettingsLoader.Common.LastPath;
            if (!string.IsNullOrEmpty(lastPath) && Directory.Exists(lastPath))
                SetSource(lastPath);
        }

        /// <summary>
        /// Архивы выбранного диска или папки (файлы, которые не удалось прочитать, — со значением null).
        /// </summary>
        internal Dictionary<string, Archive> Archives { get; } = new Dictionary<string, Archive>();

        /// <summary>
        /// Выбирает диск или папку и читает ее архивы.
        /// </summary>
        /// <param name="path">Путь к диску или папке.</param>
        internal void SetSource(string path)
        {
            // Old results are cleared before the new folder is read, so if GetFiles fails the list
            // stays empty rather than stale.
            cmbSource.Text = path;
            lvFiles.Items.Clear();
            Archives.Clear();
            gridPreview.DataSource = null;

            string[] files;
            try
            {
                files = Directory.GetFiles(path);
            }
            catch (Exception ex) when (ex is IOException || ex is UnauthorizedAccessException || ex is ArgumentException)
            {
                MessageBox.Show(this, ex.Message, Text, MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }

            // Files are sorted by full path so the list order is stable. The filter repeats the
            // check in Archive.Get, so Get returns a read archive here rather than null; read
            // errors land in the catch.
            foreach (string file in files.OrderBy(x => x))
            {
                if (!Archive.CheckFileNameFormat(Path.GetFileName(file)) || !file.ToUpper().EndsWith("K20"))
                    continue;

                // Tag keeps the full path, which is the key into Archives and is matched against
                // the importer's result file name.
                ListViewItem item = new ListViewItem(Path.GetFileName(file)) { Tag = file };
                try
                {
                    Archive archive = Archive.Get(file);
                    Archives[file] = archive;
                    item.SubItems.Add(archive.DeviceName);
                    item.SubItems.Add(archive.DeviceSerialNumber);
                    item.SubItems.Add(archive.Type.GetDescription());
                    item.SubItems.Add(archive.DataPeriod);
                    // Column index 5 holds the import result; StartImport clears it and
                    // importer_ResultReceived writes it.
                    item.SubItems.Add("");
                    // Only readable archives start checked; StartImport drops null entries even if
                    // the user checks an unreadable one.
                    item.Checked = true;
                }
                catch (Exception ex)
                {
                    // A null entry keeps the unreadable file in the list while ShowPreview and
                    // StartImport skip it.
                    Archives[file] = null;
                    item.SubItems.Add("");
                    item.SubItems.Add("");
                    item.SubItems.Add("");
                    item.SubItems.Add("");
                    item.SubItems.Add("Архив не прочитан: " + ex.Message);
                }
                lvFiles.Items.Add(item);
            }

            // Counts only the archives that were read.
            lblStatus.Text = "Архивов: " + Archives.Count(x => x.Value != null);
        }

        /// <summary>
        /// Показывает данные выбранного архива.
        /// </summary>
        private void ShowPreview(string file)
        {
            Archive archive;
            if (file == null || !Archives.TryGetValue(file, out archive) || archive == null)
            {
                gridPreview.DataSource = null;
                return;
            }

            DataTable table = archive.GetDataForPreview();
            List<string> names = archive.GetParamNamesForPreview();
            gridPreview.DataSource = table;
            // Headers are assigned by position; the loop stops at the shorter of columns and
            // names, so extra columns keep their default header.
            for (int i = 0; i < gridPreview.Columns.Count && i < names.Count; i++)
                gridPreview.Columns[i].HeaderText = names[i];
        }

        /// <summary>
        /// Запускает импорт отмеченных архивов.
        /// </summary>
        internal void StartImport()
        {
            // Each list item has an Archives entry, because SetSource adds both together.
            List<Archive> archives = lvFiles.CheckedItems.Cast<ListViewItem>()
                .Select(x => Archives[(string)x.Tag]).Where(x => x != null).ToList();
            if (archives.Count == 0)
            {
                MessageBox.Show(this, "Отметьте архивы для импорта.", Text, MessageBoxButtons.OK, MessageBoxIcon.Information);
                return;
            }

            SaveLastPath();

            foreach (ListViewItem item in lvFiles.Items)
                item.SubItems[5].Text = "";
            // Maximum equals the archive count; each ProgressIncremented adds its
            // ProgressPercentage to the bar.
            progressBar.Maximum = archives.Count;
            progressBar.Value = 0;
            lblStatus.Text = "Импорт...";
            SetControlsEnabled(false);

            importer = new Importer(this, server);
            importer.ResultReceived += importer_ResultReceived;
            importer.ProgressIncremented += importer_ProgressIncremented;
            importer.Completed += importer_Completed;
            // EndDate covers the whole last day: picking the 10th gives the 10th 00:00 plus one
            // day minus one tick, which is the 10th 23:59:59.9999999.
            importer.Import(new Importer.ImportArgument()
            {
                Archives = archives,
                StartDate = dtpStart.Value.Date,
                EndDate = dtpEnd.Value.Date.AddDays(1).AddTicks(-1),
                OverwriteExisting = chkOverwrite.Checked
            });
        }

        private void SaveLastPath()
        {
            // The in-memory setting is always updated, but it is written to disk only when
            // SettingsPath is set; a write failure is only a warning and the import still runs.
            SettingsLoader.Common.LastPath = cmbSource.Text;
            if (string.IsNullOrEmpty(ValtaVo.SettingsPath))
                return;
            try
            {
                Directory.CreateDirectory(Path.GetDirectoryName(ValtaVo.SettingsPath));
                SettingsLoader.WriteSettingsToFile(ValtaVo.SettingsPath);
            }
            catch (Exception ex)
            {
                MessageBox.Show(this, ex.Message, Text, MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
        }

        /// <summary>
        /// Turned off while an import runs so the source, dates and overwrite option cannot change
        /// and a second import cannot start; importer_Completed turns them back on.
        /// </summary>
        private void SetControlsEnabled(bool enabled)
        {
            cmbSource.Enabled = enabled;
            btnFolder.Enabled = enabled;
            btnImport.Enabled = enabled;
            dtpStart.Enabled = enabled;
            dtpEnd.Enabled = enabled;
            chkOverwrite.Enabled = enabled;
        }

        private void importer_ResultReceived(object sender, Importer.ResultReceivedEventArgs e)
        {
            // событие приходит из потока импорта
            if (InvokeRequired)
            {
                // Runs this same handler again on the UI thread with the same arguments, then
                // leaves the worker-thread call.
                Invoke(new Importer.ResultReceivedEventHandler(importer_ResultReceived), sender, e);
                return;
            }

            foreach (ListViewItem item in lvFiles.Items)
            {
                // Matched by full path; the text turns red for any status other than Success.
                if ((string)item.Tag == e.FileName)
                {
                    item.SubItems[5].Text = e.Message;
                    item.ForeColor = e.ImportStatus == ImportStatus.Success ? SystemColors.WindowText : Color.Red;
                }
            }
        }

        private void importer_ProgressIncremented(object sender, ProgressChangedEventArgs e)
        {
            // Math.Min keeps Value within Maximum, because ProgressBar throws
            // ArgumentOutOfRangeException for a value above it.
            progressBar.Value = Math.Min(progressBar.Maximum, progressBar.Value + e.ProgressPercentage);
        }

        private void importer_Completed(object sender, RunWorkerCompletedEventArgs e)
        {
            // Setting the field to null stops OnFormClosing from aborting a finished importer and
            // lets the next StartImport create a new one.
            importer.Dispose();
            importer = null;
            SetControlsEnabled(true);

            // An error is reported even if the import was also cancelled.
            if (e.Error != null)
                lblStatus.Text = "Импорт прерван: " + e.Error.Message;
            else if (e.Cancelled)
                lblStatus.Text = "Импорт отменен";
            else
                lblStatus.Text = "Импорт завершен";

            // Subscribers are notified only after the controls and status text are updated.
            ImportCompleted?.Invoke(this, e);
        }

        /// <summary>
        /// Происходит по окончании импорта.
        /// </summary>
        internal event RunWorkerCompletedEventHandler ImportCompleted;

        private void btnFolder_Click(object sender, EventArgs e)
        {
            using (FolderBrowserDialog dialog = new FolderBrowserDialog())
            {
                dialog.Description = "Папка с архивами пульта Луч-МК";
                // The dialog starts at the current source only when that text is an existing
                // folder.
                if (Directory.Exists(cmbSource.Text))
                    dialog.SelectedPath = cmbSource.Text;
                if (dialog.ShowDialog(this) == DialogResult.OK)
                    SetSource(dialog.SelectedPath);
            }
        }

        private void cmbSource_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Only a chosen drive entry is a LogicalDisk; typed text is ignored here.
            LogicalDisk disk = cmbSource.SelectedItem as LogicalDisk;
            if (disk != null)
                SetSource(disk.Name);
        }

        private void lvFiles_SelectedIndexChanged(object sender, EventArgs e)
        {
            ShowPreview(lvFiles.SelectedItems.Count > 0 ? (string)lvFiles.SelectedItems[0].Tag : null);
        }

        private void btnImport_Click(object sender, EventArgs e)
        {
            StartImport();
        }

        protected override void OnFormClosing(FormClosingEventArgs e)
        {
            // Stops a running import before the form closes.
            if (importer != null)
                importer.Abort();
            base.OnFormClosing(e);
        }
    }
}
