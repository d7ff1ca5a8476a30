/*
 * Exposes the database backup settings over a model object and marks itself modified whenever any
 * setter runs. The internal constructor keeps a reference to an existing model, while the public
 * one starts from a new model. Either way, edits go straight into Model, and SetUnmodified only
 * clears the flag.
 */
namespace Rallatro.Administration
{
    using Rallatro.Models;
    using System;

    /// <summary>
    /// Параметры резервного копирования базы данных
    /// </summary>
    public class SystemParametersBackupDatabase
    {
        internal Rallatro.Models.SystemParametersBackupDatabase Model { get; private set; }

        public bool IsModified { get; private set; }
        
        internal SystemParametersBackupDatabase(Rallatro.Models.SystemParametersBackupDatabase backupDatabaseParametersModel)
        {
            if (backupDatabaseParametersModel == null) throw new ArgumentNullException(nameof(backupDatabaseParametersModel));
            this.Model = backupDatabaseParametersModel;
        }

        public SystemParametersBackupDatabase()
        {
            this.Model = new Models.SystemParametersBackupDatabase();
        }

        /// <summary>
        /// Директория сохранения резервных копий
        /// </summary>
        public string BackupDirectory
        {
            get => this.Model.BackupDirectory;
            set
            {
                this.SetModified();
                this.Model.BackupDirectory = value;
            }
        }

        /// <summary>
        /// Количество сохраняемых резервных копий
        /// </summary>
        public byte BackupCount
        {
            // Stored as a byte, so at most 255 copies can be configured.
            get => this.Model.BackupCount;
            set
            {
                this.SetModified();
                this.Model.BackupCount = value;
            }
        }

        /// <summary>
        /// Проверять резервную копию после создания
        /// </summary>
        public bool VerifyAfterBackup
        {
            get => this.Model.VerifyAfterBackup;
            set
            {
                // Here the model is written before the flag is set. No event is involved, so the
                // order has no visible effect.
                this.Model.VerifyAfterBackup = value;
                SetModified();
            }
        }

        /// <summary>
        /// Расписание автоматического резервирования базы данных
        /// </summary>
        public Schedule Schedule
        {
            // Only assigning a new Schedule flags a change; altering the returned schedule object
            // in place leaves IsModified false.
            get => this.Model.Schedule;
            set
            {
                this.SetModified();
                this.Model.Schedule = value;
            }
        }

        private void SetModified()
        {
            IsModified = true;
        }

        internal void SetUnmodified()
        {
            IsModified = false;
        }

    }
}
