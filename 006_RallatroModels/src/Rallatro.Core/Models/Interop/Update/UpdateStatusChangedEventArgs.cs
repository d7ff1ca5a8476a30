using System;

namespace Rallatro.Interop.Update
{
    /// <summary>
    /// DownloadedBytes over TotalBytes gives download progress. For example, 5,242,880 of
    /// 20,971,520 bytes is 25%. Check TotalBytes for zero before dividing, because long division by
    /// zero throws.
    /// </summary>
    public class UpdateStatusChangedEventArgs : EventArgs
    {
        /// <summary>
        /// Действие обработчика обновлений.
        /// </summary>
        public UpdateSystemAction UpdateAction { get; set; }
        /// <summary>
        /// Код ошибки обновлений.
        /// </summary>
        public int ErrorCode { get; set; }
        /// <summary>
        /// Сообщение об ошибке обновлений.
        /// </summary>
        public string ErrorMessage { get; set; }
        /// <summary>
        /// Код завершения процесса самообновления.
        /// </summary>
        public int SelfUpdateExitCode { get; set; }
        /// <summary>
        /// Имя файла с установщиком.
        /// </summary>
        public string FileName { get; set; }
        /// <summary>
        /// Размер загруженой части установщика, в байтах.
        /// </summary>
        public long DownloadedBytes { get; set; }
        /// <summary>
        /// Полный размер установщика, в байтах.
        /// </summary>
        public long TotalBytes { get; set; }
        /// <summary>
        /// Скорость загрузки установщика.
        /// </summary>
        public int Speed { get; set; }
    }
}
