using Rallatro.Data;
using Rallatro.Models;
using Rallatro.Models.Annotations;
using Rallatro.Poll;
using System.Text.Json.Serialization;

namespace Rallatro.Interop
{
    /// <summary>
    /// Параметры опроса автоматических счетчиков для групповой операции.
    /// </summary>
    public class MeasurePointAutoPollBatchParameters
    {
        /// <summary>
        /// Среда передачи.
        /// </summary>
        public CommunicationLink LinkType { get; set; }

        /// <summary>
        /// Опрашиваемые данные.
        /// </summary>
        public DeviceDataType RequestedDataMask { get; set; }

        /// <summary>
        /// Дата начала опроса.
        /// </summary>
        public System.DateTime StartDate { get; set; }

        /// <summary>
        /// Флаг разрешения на запуск программы GprsController.exe после выполнения групповой операции БП (если перезапуск находится в состоянии «ПЕРЕЗАПУСК ЗАКАЗАН» или «ЗАПУЩЕН»),
        /// в противном случае запуск не осуществляется.
        /// </summary>
        public bool IsGprsControllerStarted { get; set; }

        /// <summary>
        /// Plain bool with no nullable form, so a request that omits this flag binds as false and
        /// cannot be told apart from an explicit false; the nullable pattern used in the batch edit
        /// parameters is not used here.
        /// </summary>
        public bool PerformTimeCorrection { get; set; }

        /// <summary>
        /// Опрос по заданию по умолчанию
        /// </summary>
        public bool IsDefault { get; set; }

        /// <summary>
        /// График заданий на опрос автоматического счетчика
        /// по умолчанию с параметрами собственного опроса точки учета.
        /// </summary>
        public UpdatePollTaskScheduleRequestParameters Schedule { get; set; }
    }
}
