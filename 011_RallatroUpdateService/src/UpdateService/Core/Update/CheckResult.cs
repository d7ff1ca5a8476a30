using System;

namespace Rallatro.UpdateService.Core
{
    /// <summary>
    /// Представляет результат проверки обновлений.
    /// </summary>
    internal class CheckResult
    {
        /// <summary>
        /// Код результата проверки.
        /// </summary>
        public CheckResultCode Code { get; }

        /// <summary>
        /// Создает новый экземпляр класса.
        /// </summary>
        /// <param name="code"> Код результата проверки. </param>
        protected CheckResult(CheckResultCode code)
        {
            // Code is fixed by each subclass and never changes after construction.
            Code = code;
        }
    }

    /// <summary>
    /// Результат проверки: обновлений нет.
    /// </summary>
    internal class CheckResultNoUpdates : CheckResult
    {
        /// <summary>
        /// Carries no data beyond its code.
        /// </summary>
        public CheckResultNoUpdates()
            : base(CheckResultCode.NoUpdatesFound)
        {
        }
    }

    /// <summary>
    /// Результат проверки: доступно обновление продукта.
    /// </summary>
    internal class CheckResultProductUpdateAvailable : CheckResult
    {
        /// <summary>
        /// Источник обновления.
        /// </summary>
        public UpdateSource Source { get; private set; }

        /// <summary>
        /// Информация об обновлении.
        /// </summary>
        public UpdateInformation UpdateInformation { get; private set; }

        /// <summary>
        /// Требуется ли резервное копирование базы данных.
        /// </summary>
        public bool DataBaseBackupDemand { get; private set; }

        /// <summary>
        /// Создает новый экземпляр класса.
        /// </summary>
        /// <param name="source"> Источник обновления. </param>
        /// <param name="updateInfo"> Информация об обновлении. </param>
        /// <param name="dataBaseBackupDemand"> Требуется ли резервное копирование базы данных. </param>
        public CheckResultProductUpdateAvailable(UpdateSource source, UpdateInformation updateInfo, bool dataBaseBackupDemand)
            : base(CheckResultCode.ProductUpdateAvailable)
        {
            // Both references are required, so consumers can read Source and UpdateInformation
            // without null checks.
            if (source == null)
            {
                throw new ArgumentNullException(nameof(source));
            }

            if (updateInfo == null)
            {
                throw new ArgumentNullException(nameof(updateInfo));
            }

            this.Source = source;
            this.UpdateInformation = updateInfo;
            this.DataBaseBackupDemand = dataBaseBackupDemand;
        }
    }

    /// <summary>
    /// Результат проверки: требуется обновление службы обновления.
    /// </summary>
    internal class CheckResultSelfUpdateRequired : CheckResult
    {
        /// <summary>
        /// Источник обновления.
        /// </summary>
        public UpdateSource Source { get; private set; }

        /// <summary>
        /// Версия службы обновления.
        /// </summary>
        public Version UpdaterVersion { get; private set; }

        /// <summary>
        /// Дистрибутив службы обновления.
        /// </summary>
        public UpdateDistributionEntry Distribution { get; private set; }

        /// <summary>
        /// Подпись установщика.
        /// </summary>
        public byte[] InstallerSignature { get; private set; }

        /// <summary>
        /// Создает новый экземпляр класса.
        /// </summary>
        /// <param name="source"> Источник обновления. </param>
        /// <param name="updaterVersion"> Версия службы обновления. </param>
        /// <param name="installerSignature"> Подпись установщика. </param>
        /// <param name="distribution"> Дистрибутив службы обновления. </param>
        public CheckResultSelfUpdateRequired(UpdateSource source, Version updaterVersion, byte[] installerSignature, UpdateDistributionEntry distribution)
            : base(CheckResultCode.SelfUpdateRequired)
        {
            // All four arguments are required. The signature must be a non-null, non-empty array;
            // for example, new byte[0] is rejected with ArgumentException.
            if (source == null)
            {
                throw new ArgumentNullException(nameof(source));
            }

            if (updaterVersion == null)
            {
                throw new ArgumentNullException(nameof(updaterVersion));
            }

            if (installerSignature == null)
            {
                throw new ArgumentNullException(nameof(installerSignature));
            }

            if (installerSignature.Length == 0)
            {
                throw new ArgumentException("Подпись не может быть пустой.", nameof(installerSignature));
            }

            if (distribution == null)
            {
                throw new ArgumentNullException(nameof(distribution));
            }

            // The signature array is stored as given, without a copy, so later changes by the
            // caller show through InstallerSignature.
            this.Source = source;
            this.UpdaterVersion = updaterVersion;
            this.Distribution = distribution;
            this.InstallerSignature = installerSignature;
        }
    }
}
