using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using Rallatro.Core;
using Rallatro.Core.Diag;
using Rallatro.Data;
using Rallatro.Diag;
using Rallatro.Poll;

namespace Rallatro.Interop {
    /// <summary>
    /// Информация о категории параметров учета.
    /// </summary>
    public class DataParameterCategoryDescriptorDTO {
        /// <summary>
        /// Категория параметров учета.
        /// </summary>
        public DataParameterCategory Category { get; set; }
        /// <summary>
        /// Заголовок категории параметров учета.
        /// </summary>
        [Required]
        public string Title { get; set; } = default!;
        /// <summary>
        /// Доступные единицы измерения параметров учета данной категории.
        /// </summary>
        public Unit[] ValidUnits { get; set; } = default!;
        /// <summary>
        /// Единицы измерения параметров учета данной категории по умолчанию.
        /// </summary>
        public Unit SystemUnit { get; set; }
    }

    /// <summary>
    /// Информация о параметре учета.
    /// </summary>
    public class DataParameterDescriptorDTO {
        /// <summary>
        /// Параметр учета.
        /// </summary>
        public DataParameter DataParameter { get; set; }
        /// <summary>
        /// Код параметра учета.
        /// </summary>
        public int Id { get; set; }
        /// <summary>
        /// Имя параметра учета, заданное пользователем.
        /// </summary>
        [Required]
        public string Name { get; set; } = default!;
        /// <summary>
        /// Заголовок параметра учета.
        /// </summary>
        [Required]
        public string Title { get; set; } = default!;
        /// <summary>
        /// Краткий заголовок параметра учета.
        /// </summary>
        [Required]
        public string ShortTitle { get; set; } = default!;
        /// <summary>
        /// Полный заголовок параметра учета.
        /// </summary>
        public string? FullTitle { get; set; }
        /// <summary>
        /// Тип электрического параметра.
        /// </summary>
        public ElectricValueType ElectricValueType { get; set; }
        /// <summary>
        /// Типы систем учета, которым присущ данный тип параметра.
        /// </summary>
        public SystemType[] SystemTypes { get; set; } = default!;
        /// <summary>
        /// Ресурсы учета, для которых возможно вычисление данного параметра.
        /// </summary>
        public ResourceKind[] ResourceKinds { get; set; } = default!;
        /// <summary>
        /// Категория параметров учета.
        /// </summary>
        public DataParameterCategory Category { get; set; }
        /// <summary>
        /// Признак, указывающий что параметр хранится в EAV таблице, а не в явном поле таблицы.
        /// </summary>
        public bool IsEav { get; set; }
        /// <summary>
        /// Имя поля параметра учета для использования в запросах к БД.
        /// </summary>
        public string FieldName { get; set; } = default!;
        /// <summary>
        /// Имя поля параметра учета для использования при построении отчетов.
        /// </summary>
        public string? ReportFieldName { get; set; }
        /// <summary>
        /// Признак, указывающий, что значение этого параметра можно суммировать.
        /// </summary>
        public bool IsAdditive { get; set; }
        public ElectricPhase ElectricPhase { get; set; }
        public WaterPipe WaterPipe { get; set; }
        /// <summary>
        /// Единицы измерения данного параметра по умолчанию.
        /// </summary>
        public Unit SystemUnit { get; set; }
        /// <summary>
        /// Nullable, unlike the required Title and ShortTitle above, so consumers must handle a
        /// missing unit caption.
        /// </summary>
        public string? SystemUnitTitle { get; set; }
        /// <summary>
        /// Является параметр рабочим временем устройства.
        /// </summary>
        public bool IsWorkTime { get; set; }
    }

    /// <summary>
    /// Parameters and Categories are null until assigned. Both descriptor types carry a
    /// DataParameterCategory, so a parameter's Category can be looked up among Categories.
    /// </summary>
    public class DataParametersDto {
        public ICollection<DataParameterDescriptorDTO> Parameters { get; set; } = default!;
        public ICollection<DataParameterCategoryDescriptorDTO> Categories { get; set; } = default!;
    }
}
