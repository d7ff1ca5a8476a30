using Rallatro.Core;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;

namespace Rallatro.Models
{
    /// <summary>
    /// Адресная группа домофона
    /// </summary>
    [Rallatro.Models.Annotations.DocIgnore]
    public class NodeSection
    {
        public int Id
        {
            get;
            set;
        }

        public EntityIdentifier<NodeSection> GetId()
        {
            // Wraps the current Id value; later changes to Id do not affect an identifier already
            // returned.
            return new EntityIdentifier<NodeSection>(this.Id);
        }

        /// <summary>
        /// Идентификатор объекта учета 
        /// </summary>
        [Annotations.EntityId]
        public int NodeId
        {
            get;
            set;
        }

        /// <summary>
        /// Порядковый номер в адресной группе
        /// </summary>
        public byte OrderNumber
        {
            // A byte, so positions run from 0 to 255.
            get;
            set;
        }

        /// <summary>
        /// Наименование
        /// </summary>
        [Required]
        [StringLength(100, MinimumLength = 1)]
        public string Title { get; set; }

        /// <summary>
        /// Тип подключения системы отопления
        /// </summary>
        public HeatSystemConnectionType HeatSystemType
        {
            get;
            set;
        }

        /// <summary>
        /// Идентификатор точки учета теплоэнергии
        /// </summary>
        [Annotations.EntityId]
        public int? HeatMeasurePointId
        {
            // Each measure point id in this class is optional; null means the section has no point
            // of that kind.
            get;
            set;
        }

        /// <summary>
        /// Идентификатор точки учета горячей воды
        /// </summary>
        [Annotations.EntityId]
        public int? HotWaterMeasurePointId
        {
            get;
            set;
        }

        /// <summary>
        /// Идентификатор точки учета холодной воды
        /// </summary>
        [Annotations.EntityId]
        public int? ColdWaterMeasurePointId
        {
            get;
            set;
        }

        /// <summary>
        /// Идентификатор точки учета теплоэнергии из т.п
        /// </summary>
        [Annotations.EntityId]
        public int? HeatRechargeMeasurePointId
        {
            get;
            set;
        }

        /// <summary>
        /// Идентификатор точки учета горячей воды из т.п
        /// </summary>
        [Annotations.EntityId]
        public int? HotWaterRechargeMeasurePointId
        {
            get;
            set;
        }

        /// <summary>
        /// Идентификатор точки учета электроэнергии
        /// </summary>
        [Annotations.EntityId]
        public int? ElectricityMeasurePointId
        {
            get;
            set;
        }

        /// <summary>
        /// Идентификатор точки учета резервной электроэнергии
        /// </summary>
        [Annotations.EntityId]
        public int? BackupElectricityMeasurePointId
        {
            get;
            set;
        }

        /// <summary>
        /// Есть открытый водоразбор
        /// </summary>
        public bool IsOpenSystem
        {
            get;
            set;
        }

        /// <summary>
        /// Идентификатор шаблона отчета
        /// </summary>
        [Annotations.EntityId]
        public int? ReportTemplateId { get; set; } = 64;

        /// <summary>
        /// Not initialized, so null until assigned or loaded.
        /// </summary>
        public ICollection<Room> Rooms { get; set; }

        public override string ToString()
        {
            return Title;
        }
    }
}
