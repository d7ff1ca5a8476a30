using System;
using System.ComponentModel.DataAnnotations;
using System.Text.Json.Serialization;
using Rallatro.Diag;

namespace Rallatro.Interop
{
    public class RoomsBatchOperations
    {
        /// <summary>
        /// Validation rejects a null or empty list. The empty-array initializer only keeps the
        /// property non-null before binding.
        /// </summary>
        [Required]
        [MinLength(1)]
        public int[] Rooms { get; set; } = Array.Empty<int>();

        /// <summary>
        /// Идентификатор МКД
        /// </summary>
        public int HouseId { get; set; }

        /// <summary>
        /// Id соединения с SignalR клиентом, который получает информацию о состоянии групповой операции
        /// </summary>
        public string ProgressConnectionId { get; set; }

        /// <summary>
        /// Диагностика для варианта учета Индивидуальный квартирный учет
        /// </summary>
        public DiagParam[] DiagSettings { get; set; }
    }
}
