using System;
using System.Collections.Generic;
using System.Linq;
using Rallatro.Core;
using Rallatro.Models;
using Rallatro.Poll;
using EquipmentReadParameters = Rallatro.Models.EquipmentReadParameters;

namespace Rallatro.Interop
{
    /// <summary>
    /// Представление оборудования.
    /// </summary>
    public class EquipmentView : IUniqueObject
    {
        /// <summary>
        /// Код оборудования.
        /// </summary>
        public int Id { get; set; }

        /// <summary>
        /// Заводской номер.
        /// </summary>
        public string SerialNumber { get; set; }

        /// <summary>
        /// Комментарий.
        /// </summary>
        public string Comment { get; set; }
        /// <summary>
        /// Результат калибровки.
        /// </summary>
        public Nullable<Byte> CalibrationResult { get; set; }

        /// <summary>
        /// Дата ближайшей запланированной калибровки.
        /// </summary>
        public Nullable<DateTime> ScheduledCalibrationDate { get; set; }

        /// <summary>
        /// Дата последней калибровки.
        /// </summary>
        public Nullable<DateTime> LastCalibrationDate { get; set; }

        /// <summary>
        /// Адрес устройства в сети.
        /// </summary>
        public string NetworkAddress { get; set; }

        /// <summary>
        /// Наименование протокола.
        /// </summary>
        public string ProtocolTitle { get; set; }
        /// <summary>
        /// Наименование адаптера интерфейса.
        /// </summary>
        public string AdapterTitle { get; set; }

        /// <summary>
        /// Адрес адаптера интерфейса.
        /// </summary>
        public Nullable<Int32> AdapterAddress { get; set; }

        /// <summary>
        /// Интервал между обязательными калибровками, лет.
        /// 
        /// Например, для СПТВ - 6 или 8 лет в зависимости от модели.
        /// </summary>
        public int CalibrationInterval { get; set; }

        /// <summary>
        /// Устройство сбора данных для прямого подключения. Содержит данные только если оборудование является устройством сбора данных <c>(<see cref="EquipmentModelView.IsCommunicationDevice"/> = <b>true</b>)</c>.
        /// </summary>
        public CommDeviceView CommDevice { get; set; }

        /// <summary>
        /// Последние параметры чтения. Если чтения небыло - <c>null</c>.
        /// </summary>
        public EquipmentReadParameters LastReadParameters { get; set; }

        /// <summary>
        /// Модель оборудования.
        /// </summary>
        public EquipmentModelView Model { get; set; }

        /// <summary>
        /// Список узлов учета, связанных с оборудованием.
        /// </summary>
        public ICollection<EquipmentNodeRelationView> Nodes { get; set; }

        /// <summary>
        /// Список измерительных точек, связанных с оборудованием.
        /// </summary>
        public ICollection<EquipmentMeasurePointRelationView> MeasurePoints { get; set; }

        /// <summary>
        /// Список параметров соединения.
        /// </summary>
        public ICollection<EquipmentPollConnectionView> Connections { get; set; }
        /// <summary>
        /// Номер пломбы.
        /// </summary>
        public string SealNumber { get; set; }
        /// <summary>
        /// Государственный реестр средств измерений.
        /// </summary>
        public string StateRegisterNumber { get; set; }
        /// <summary>
        /// Лаборатория, которая произвела калибровку.
        /// </summary>
        public string CalibrationOrganization { get; set; }
        /// <summary>
        /// Дата, когда оборудование было в последний раз синхронизировано сервером поверок.
        /// </summary>
        public Nullable<DateTime> CalibrationSyncDate { get; set; }
        /// <summary>
        /// Метаданные.
        /// </summary>
        public EntityMetadata Metadata { get; set; }
        /// <summary>
        /// Modification.
        /// </summary>
        public String Modification { get; set; }

        /// <summary>
        /// Наименования привязанных узлов учета.
        /// </summary>
        /// <remarks>Формат: <c>"ИТП (ввод 1); ИТП (ввод 2)"</c>.</remarks>
        public string NodesTitles => string.Join("; ", (this.Nodes?.Select(x => x.Title)) ?? Array.Empty<string>());

        /// <summary>
        /// Сетевые адреса привязанных узлов учета.
        /// </summary>
        /// <remarks>Формат: <c>"1; 2"</c>.</remarks>
        public string NodesAddress => string.Join("; ", (this.Nodes?.Select(x => x.Address)) ?? Array.Empty<string>());

        /// <summary>
        /// Описания сигналов.
        /// </summary>
        public ICollection<SignalView> Signals { get; set; }

        /// <summary>
        /// Наименвание модели и серийный номер.
        /// </summary>
        /// <returns>Строка.</returns>
        public override string ToString()
        {
            // A null Model yields an empty title, and a null SerialNumber yields nothing after the
            // hash. For example, Title "X" with SerialNumber "123" gives "X #123", and no Model
            // gives " #123". The text is meant for display and is not guaranteed to be unique
            // across equipment.
            return $"{this.Model?.Title} #{this.SerialNumber}";
        }
    }

    /// <summary>
    /// Параметры соединения.
    /// </summary>
    public class EquipmentPollConnectionView
    {
        /// <summary>
        /// One poll connection of the equipment, as held in EquipmentView.Connections. No property
        /// here is validated or defaulted, so every string below may be null.
        /// </summary>
        public CommunicationLink Link { get; set; }
        /// <summary>
        /// Dial number kept as plain text. Its format is not checked here.
        /// </summary>
        public string DialNumber { get; set; }
        /// <summary>
        /// Internet address kept as plain text. It is not parsed here, so a host name or host with
        /// port is passed through unchanged.
        /// </summary>
        public string InternetAddress { get; set; }
        /// <summary>
        /// Identifier and title of the communication device are separate strings. Nothing here
        /// keeps them consistent with each other or with CommDeviceView.
        /// </summary>
        public string CommDeviceIdentifier { get; set; }
        public string CommDevice { get; set; }
    }
}
