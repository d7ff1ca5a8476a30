using Rallatro.Core;
using Rallatro.Data;
using Rallatro.Diag;
using Rallatro.Models.Annotations;
using System.ComponentModel.DataAnnotations;

namespace Rallatro.Poll
{
    /// <summary>
    /// Ошибка чтения архива Устройства
    /// </summary>
    public class ArchiveErrorEventArgs : DevicePollEventArgs
    {
        /// <summary>
        /// Тип архива
        /// </summary>
        public DeviceDataType ArchiveType;
        /// <summary>
        /// Описание ошибки
        /// </summary>
        public string Description;
    }
}
