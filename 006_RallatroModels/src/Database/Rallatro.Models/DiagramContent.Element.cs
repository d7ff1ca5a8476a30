using Rallatro.Data;
using Rallatro.Diag;
using Rallatro.Models.Annotations;
using Rallatro.Models.Diagrams.DiagramObjects;
using Rallatro.Utils;
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.Text.Json;

namespace Rallatro.Models
{
    /// <summary>
    /// Содержимое диаграммы/схемы/плана
    /// </summary>
    [DocIgnore]
    public class DiagramContent
    {
        /// <summary>
        /// Идентификатор составной части диаграммы/схемы/плана в классификаторе
        /// </summary>
        public int Id { get; set; }

        /// <summary>
        /// Идентификатор диаграммы/схемы/плана в классификаторе
        /// </summary>
        [Required]
        [EntityId]
        public int DiagramId { get; set; }

        /// <summary>
        /// Элементы диаграммы, схемы, плана
        /// </summary>
        [Required]
        public DiagramItems DiagramItems { get; set; }

        /// <summary>
        /// Векторная подложка для схем и планов в виде упакованного массива байтов
        /// </summary>
        public byte[]? VectorSubstrate { get; set; }

        /// <summary>
        /// Положение диаграммы, схемы, плана
        /// </summary>
        public DiagramPositionParameters? ViewPositionParameters { get; set; }

        /// <summary>
        /// Размер подложки плана, схемы или диаграммы
        /// </summary>
        public DiagramSubstrateSize SubstrateSize { get; set; }
    }

    /// <summary>
    /// Внешний вид объекта диаграммы
    /// </summary>
    public class DiagramItemObjectAppearance
    {
        /// <summary>
        /// Видимость
        /// </summary>
        public bool Visible { get; set; } = true;

        /// <summary>
        /// Цвет рамки
        /// </summary>
        public string BorderColor { get; set; } = "Black";

        /// <summary>
        /// Ширина границы
        /// </summary>
        public int BorderWidth { get; set; } = 1;

        /// <summary>
        /// Цвет заливки
        /// </summary>
        public string FillColor { get; set; } = "Transparent";
    }

    /// <summary>
    /// Внешний вид объекта диаграммы, отображающий текст
    /// </summary>
    public class DiagramItemObjectAppearanceText : DiagramItemObjectAppearance
    {
        /// <summary>
        /// Цвет фона по умолчанию белый - переопределяем из базового класса
        /// </summary>
        public DiagramItemObjectAppearanceText() : base() => FillColor = "White";

        /// <summary>
        /// Выравнивание текста
        /// </summary>
        public System.Drawing.StringAlignment TextAlignment { get; set; }

        /// <summary>
        /// Шрифт
        /// </summary>
        public string Font { get; set; } = "Arial, 10pt";

        /// <summary>
        /// Цвет шрифта
        /// </summary>
        public string FontColor { get; set; } = "Black";
    }

    /// <summary>
    /// Отступы в объекте с текстом
    /// </summary>
    public class DiagramItemPadding
    {
        /// <summary>
        /// Левый
        /// </summary>
        public int Left { get; set; }

        /// <summary>
        /// Верхний
        /// </summary>
        public int Top { get; set; }

        /// <summary>
        /// Правый
        /// </summary>
        public int Right { get; set; }

        /// <summary>
        /// Нижний
        /// </summary>
        public int Bottom { get; set; }
    }

    /// <summary>
    /// Кнопка для вызова хранимой процедуры
    /// </summary>
    public class DiagramButton : IDiagramObjectWithId, IDiagramObjectWithObjectAppearance
    {
        public int Id { get; set; }

        /// <summary>
        /// ExecuteString and Arguments have no defaults, so both are null on a new instance until
        /// assigned.
        /// </summary>
        public string ExecuteString { get; set; }

        public string[] Arguments { get; set; }

        public string Text { get; set; }

        /// <summary>
        /// Each point is a pair of doubles. The array has no initializer, and nothing here checks
        /// its length.
        /// </summary>
        public KeyValuePair<double, double>[] Points { get; set; }

        /// <summary>
        /// Unlike most objects in this file, the button's Appearance has no initializer, so it is
        /// null until set, and the interface member below then returns null as well.
        /// </summary>
        public DiagramItemObjectAppearanceText Appearance { get; set; }

        /// <summary>
        /// The explicit implementation exposes the text appearance as its base type. Interface
        /// callers get the same instance and must cast to reach the font and alignment fields.
        /// </summary>
        DiagramItemObjectAppearance IDiagramObjectWithObjectAppearance.Appearance => Appearance;

        public bool Locked { get; set; }
    }

    /// <summary>
    /// Эллипс, представленный в виде точек
    /// </summary>
    public class DiagramEllipse : IDiagramObjectWithNodeSignal, IDiagramObjectWithConditionalFormatting, IDiagramObjectWithObjectAppearance, IDiagramObjectWithId
    {
        public int Id { get; set; }

        /// <summary>
        /// Ellipse and rectangle keep position and size as X, Y, Width and Height rather than in
        /// Points.
        /// </summary>
        public double Width { get; set; }

        public double Height { get; set; }

        public double X { get; set; }

        public double Y { get; set; }

        public bool Locked { get; set; }

        /// <summary>
        /// Nullable. Null leaves the object without a linked node signal.
        /// </summary>
        public int? NodeSignalId { get; set; }

        /// <summary>Внешний вид при отсутствии сигнализации</summary>
        public DiagramItemObjectAppearance Appearance { get; set; } = new DiagramItemObjectAppearance();

        /// <summary>Внешний вид при неквитированной сигнализации</summary>
        public DiagramItemObjectAppearance AppearanceSignalingIsSet { get; set; } = new DiagramItemObjectAppearance();

        /// <summary>Внешний вид при квитированной сигнализации</summary>
        public DiagramItemObjectAppearance AppearanceSignalingIsUnset { get; set; } = new DiagramItemObjectAppearance();

        /// <summary>
        /// Ellipse is the only shape whose ConditionalFormatting starts as an empty array; the
        /// other objects start with null, so readers must handle both.
        /// </summary>
        public DiagramObjectConditionalFormatting[]? ConditionalFormatting { get; set; } = Array.Empty<DiagramObjectConditionalFormatting>();
    }

    /// <summary>
    /// Линия с фиксированными размерами объекта
    /// </summary>
    public class DiagramFixedSizeLink : IDiagramObjectWithId, IDiagramObjectWithObjectAppearance
    {
        public int Id { get; set; }

        public string UserEnteredText { get; set; }

        public KeyValuePair<double, double>[] Points { get; set; }

        public bool Locked { get; set; }

        /// <summary>
        /// A diagram identifier kept separately from Id, the object's own identifier. Keep the two
        /// apart when copying objects.
        /// </summary>
        public int DiagramId { get; set; }

        /// <summary>
        /// Uses the text appearance, so a new link gets a white fill from
        /// DiagramItemObjectAppearanceText rather than the base transparent fill.
        /// </summary>
        public DiagramItemObjectAppearanceText Appearance { get; set; } = new DiagramItemObjectAppearanceText();

        DiagramItemObjectAppearance IDiagramObjectWithObjectAppearance.Appearance => Appearance;
    }

    /// <summary>
    /// Текст с фиксированными размерами объекта
    /// </summary>
    public class DiagramFixedSizeText : IDiagramObjectWithParameter, IDiagramObjectWithMeasurePointId, IDiagramObjectWithNodeSignal, IDiagramObjectWithConditionalFormatting, IDiagramObjectWithObjectAppearance, IDiagramObjectWithId
    {
        public int Id { get; set; }

        public string UserEnteredText { get; set; }

        public DataParameter DataParameter { get; set; }

        public DeviceDataType DataType { get; set; }

        /// <summary>
        /// Same meaning as DiagramNodeDataParameterOption.IsTotals: whether the integrator value is
        /// requested for DataParameter.
        /// </summary>
        public bool IsTotals { get; set; }

        public bool IsDisplayedDateTime { get; set; }

        public int? NodeSignalId { get; set; }

        /// <summary>
        /// Nullable. Null leaves the text without a measure point.
        /// </summary>
        public int? MeasurePointId { get; set; }

        public KeyValuePair<double, double>[] Points { get; set; }

        /// <summary>Внешний вид при отсутствии сигнализации</summary>
        public DiagramItemObjectAppearanceText Appearance { get; set; } = new DiagramItemObjectAppearanceText();

        /// <summary>Внешний вид при неквитированной сигнализации</summary>
        public DiagramItemObjectAppearanceText AppearanceSignalingIsSet { get; set; } = new DiagramItemObjectAppearanceText();

        /// <summary>Внешний вид при квитированной сигнализации</summary>
        public DiagramItemObjectAppearanceText AppearanceSignalingIsUnset { get; set; } = new DiagramItemObjectAppearanceText();

        /// <summary>Внешний вид при выходе значения прибора за границы</summary>
        public DiagramItemObjectAppearanceText AppearanceOperatingModeOutOfRange { get; set; } = new DiagramItemObjectAppearanceText();

        public bool Locked { get; set; }

        /// <summary>
        /// Typed as the text variant. The interface property below returns this same array as the
        /// base type, which works through array covariance. Storing a plain
        /// DiagramObjectConditionalFormatting into it through that view throws
        /// ArrayTypeMismatchException.
        /// </summary>
        public DiagramTextObjectConditionalFormatting[]? ConditionalFormatting { get; set; }

        DiagramObjectConditionalFormatting[]? IDiagramObjectWithConditionalFormatting.ConditionalFormatting
        {
            get
            {
                return ConditionalFormatting;
            }
        }

        DiagramItemObjectAppearance IDiagramObjectWithObjectAppearance.Appearance => Appearance;
    }

    /// <summary>
    /// One array per object kind. Every list starts empty rather than null, so a new instance can
    /// be enumerated directly, but each setter still accepts null.
    /// </summary>
    public class DiagramItems
    {
        public DiagramEllipse[] EllipsesList { get; set; } = Array.Empty<DiagramEllipse>();

        public DiagramLine[] LinesList { get; set; } = Array.Empty<DiagramLine>();

        public DiagramPicture[] PicturesList { get; set; } = Array.Empty<DiagramPicture>();

        public DiagramPolygon[] PolygonsList { get; set; } = Array.Empty<DiagramPolygon>();

        public DiagramPolyline[] PolylinesList { get; set; } = Array.Empty<DiagramPolyline>();

        public DiagramRectangle[] RectanglesList { get; set; } = Array.Empty<DiagramRectangle>();

        public DiagramState[] StatesList { get; set; } = Array.Empty<DiagramState>();

        public DiagramText[] TextsList { get; set; } = Array.Empty<DiagramText>();

        public DiagramFixedSizeText[] FixedSizeTextList { get; set; } = Array.Empty<DiagramFixedSizeText>();

        public DiagramNode[] DiagramNodes { get; set; } = Array.Empty<DiagramNode>();

        public DiagramButton[] ButtonsList { get; set; } = Array.Empty<DiagramButton>();

        public DiagramLink[] LinkList { get; set; } = Array.Empty<DiagramLink>();

        public DiagramFixedSizeLink[] FixedSizeLinkList { get; set; } = Array.Empty<DiagramFixedSizeLink>();
    }

    /// <summary>
    /// Линия, представленная в виде точек
    /// </summary>
    public class DiagramLine : IDiagramObjectWithNodeSignal, IDiagramObjectWithConditionalFormatting, IDiagramObjectWithObjectAppearance, IDiagramObjectWithId
    {
        public int Id { get; set; }

        public int? NodeSignalId { get; set; }

        /// <summary>
        /// Использует геодезическое сглаживание между точками
        /// </summary>
        public bool IsGeodesic { get; set; }

        public KeyValuePair<double, double>[] Points { get; set; }

        public bool Locked { get; set; }

        /// <summary>Внешний вид при отсутствии сигнализации</summary>
        public DiagramItemObjectAppearance Appearance { get; set; } = new DiagramItemObjectAppearance();

        /// <summary>Внешний вид при неквитированной сигнализации</summary>
        public DiagramItemObjectAppearance AppearanceSignalingIsSet { get; set; } = new DiagramItemObjectAppearance();

        /// <summary>Внешний вид при квитированной сигнализации</summary>
        public DiagramItemObjectAppearance AppearanceSignalingIsUnset { get; set; } = new DiagramItemObjectAppearance();

        /// <summary>
        /// No initializer, so this is null on a new line object, unlike DiagramEllipse, which
        /// starts with an empty array.
        /// </summary>
        public DiagramObjectConditionalFormatting[]? ConditionalFormatting { get; set; }
    }

    /// <summary>
    /// Дополнительная ссылка для вызова других файлов диаграмм
    /// </summary>
    public class DiagramLink : IDiagramObjectWithId
    {
        /// <summary>
        /// Идентификатор диаграммы
        /// </summary>
        public int Id { get; set; }

        /// <summary>
        /// A second diagram identifier beside Id. The two are separate values and must not be
        /// merged when renumbering objects.
        /// </summary>
        public int DiagramId { get; set; }

        /// <summary>
        /// Текст ссылки
        /// </summary>
        public string LinkText { get; set; }

        public double X { get; set; }

        public double Y { get; set; }
    }

    /// <summary>
    /// Табличный объект на диаграммах
    /// </summary>
    public class DiagramNode : IDiagramObjectWithId, IDiagramObjectWithObjectAppearance, IDiagramObjectWithConditionalFormatting
    {
        public int Id { get; set; }

        /// <summary>
        /// A table object has only one Appearance and no signal or out-of-range variants, unlike
        /// the text objects.
        /// </summary>
        public KeyValuePair<double, double>[] Points { get; set; }

        public bool Locked { get; set; }

        public DiagramItemObjectAppearanceText Appearance { get; set; } = new DiagramItemObjectAppearanceText();

        /// <summary>
        /// Тип информационного запроса
        /// </summary>
        public DeviceDataType DataType { get; set; } = DeviceDataType.Hour;

        DiagramItemObjectAppearance IDiagramObjectWithObjectAppearance.Appearance => Appearance;

        /// <summary>
        /// Условное оформление текста - получение непосредственного списка условий
        /// </summary>
        public DiagramTextObjectConditionalFormatting[]? ConditionalFormatting { get; set; }

        /// <summary>
        /// Returns the same array as the text-typed property above. The covariance rule applies:
        /// store only DiagramTextObjectConditionalFormatting items.
        /// </summary>
        DiagramObjectConditionalFormatting[]? IDiagramObjectWithConditionalFormatting.ConditionalFormatting
        {
            get
            {
                return ConditionalFormatting;
            }
        }

        /// <summary>
        /// Условно сохраняемые параметры
        /// </summary>
        public DiagramNodeNodeParameters? NodeParameters { get; set; }

        /// <summary>
        /// Читабельная строка для заполнения значением в режиме работы
        /// </summary>
        public string StringForamt { get; set; }

        /// <summary>
        /// Максимальный размер таблицы
        /// </summary>
        public int MaxTableSize { get; set; } = 1000;
    }

    /// <summary>
    /// Параметр измерения и необходимость получения значения интегратора
    /// </summary>
    public class DiagramNodeDataParameterOption
    {
        /// <summary>
        /// Параметр измерений
        /// </summary>
        public DataParameter Value { get; set; }

        /// <summary>
        /// Признак необходимости получения интегратора
        /// </summary>
        public bool IsTotals { get; set; }

        /// <summary>
        /// Название параметра измерений
        /// </summary>
        public override string ToString()
        {
            // Short description of Value, then the suffix when IsTotals is set. The literal begins
            // with a space and the format adds another, giving two spaces before "(интегратор)".
            // When IsTotals is false, one trailing space remains.
            return $"{Value.GetShortDescription()} {(IsTotals ? " (интегратор)" : string.Empty)}";
        }
    }

    /// <summary>
    /// Настраиваемые пользовательские параметры диаграммы
    /// </summary>
    public class DiagramNodeNodeParameters
    {
        /// <summary>
        /// Идентификатор узла учета
        /// </summary>
        public int? NodeId { get; set; }

        /// <summary>
        /// Параметры измерений по идентификаторам точек учета
        /// </summary>
        public Dictionary<int, DiagramNodeDataParameterOption[]>? MeasurePointDataParameters { get; set; }

        /// <summary>
        /// Парамтеры измерений, общие для всех точек учета
        /// </summary>
        public DiagramNodeDataParameterOption[]? CommonDataParameters { get; set; }
    }

    public class DiagramNodeObjectDataContainer
    {
        /// <summary>
        /// Nullable dictionary keyed by int; callers must handle null as well as an empty map.
        /// </summary>
        public Dictionary<int, DiagramNodeObjectDataRecord>? MeasurePointsWithData { get; set; }
    }

    /// <summary>
    /// Информация для объекта диаграммы для по точке учета
    /// </summary>
    public class DiagramNodeObjectDataRecord
    {
        /// <summary>
        /// Интегратор
        /// </summary>
        public Dictionary<DataParameter, DataParameterValue>? TotalsList { get; set; }

        /// <summary>
        /// Мгновенные значения
        /// </summary>
        public Dictionary<DataParameter, DataParameterValue>? ConsumptionList { get; set; }
    }

    /// <summary>
    /// Изменения внешнего вида объекта диаграммы
    /// </summary>
    public class DiagramObjectAppearanceChanged
    {
        /// <summary>
        /// Идентификатор объекта диаграммы
        /// </summary>
        public int DiagramObjectId { get; set; }

        /// <summary>
        /// Внешний вид для объекта
        /// </summary>
        public DiagramItemObjectAppearance ObjectAppearance { get; set; }

        /// <summary>
        /// Внешний вид текста для объекта
        /// </summary>
        public DiagramItemObjectAppearanceText ObjectAppearanceText { get; set; }
    }

    /// <summary>
    /// Параметры изменений для объектов диаграммы
    /// </summary>
    public class DiagramObjectChangeParameters
    {
        /// <summary>
        /// Идентификатор схемы
        /// </summary>
        public int DiagramId { get; set; }

        /// <summary>
        /// Both parts are nullable, so one change may carry appearance, text, both or neither.
        /// </summary>
        public DiagramObjectAppearanceChanged? ObjectAppearance { get; set; }

        public DiagramObjectTextChanged? TextParameters { get; set; }
    }

    /// <summary>
    /// Параметры условного форматирования для объекта диаграммы
    /// </summary>
    public class DiagramObjectConditionalFormatting
    {
        /// <summary>
        /// Virtual so the text subclass can return its text appearance from this getter.
        /// </summary>
        public virtual DiagramItemObjectAppearance ObjectAppearance { get; set; }

        public string Title { get; set; }

        public string Expression { get; set; }
    }

    /// <summary>
    /// Параметры изменения информации текстового объекта диаграммы
    /// </summary>
    public class DiagramObjectTextChanged
    {
        /// <summary>
        /// Идентификатор текстового объекта диаграммы
        /// </summary>
        public int DiagramObjectId { get; set; }

        public DiagramObjectTextParameters? Parameters { get; set; }

        public DiagramNodeObjectDataContainer? NodeObjectDataContainer { get; set; }
    }

    /// <summary>
    /// Параметры объекта типа текст
    /// </summary>
    public class DiagramObjectTextParameters
    {
        /// <summary>
        /// Строка с информацией
        /// </summary>
        public string? Text { get; set; }

        /// <summary>
        /// Признак недостоверности данных
        /// </summary>
        public bool IsBad { get; set; }

        /// <summary>
        /// Признак расчетности данных
        /// </summary>
        public bool IsCalc { get; set; }
    }

    /// <summary>
    /// Графическое изображение на диаграммах
    /// </summary>
    public class DiagramPicture : IDiagramObjectWithNodeSignal, IDiagramObjectWithConditionalFormatting, IDiagramObjectWithObjectAppearance, IDiagramObjectWithId
    {
        public int Id { get; set; }

        public byte[] Image { get; set; }

        public KeyValuePair<double, double>[] Points { get; set; }

        public bool Locked { get; set; }

        public int? NodeSignalId { get; set; }

        /// <summary>Внешний вид при отсутствии сигнализации</summary>
        public DiagramItemObjectAppearance Appearance { get; set; } = new DiagramItemObjectAppearance();

        /// <summary>Внешний вид при неквитированной сигнализации</summary>
        public DiagramItemObjectAppearance AppearanceSignalingIsSet { get; set; } = new DiagramItemObjectAppearance();

        /// <summary>Внешний вид при квитированной сигнализации</summary>
        public DiagramItemObjectAppearance AppearanceSignalingIsUnset { get; set; } = new DiagramItemObjectAppearance();

        public DiagramObjectConditionalFormatting[]? ConditionalFormatting { get; set; }
    }

    /// <summary>
    /// Многоугольник, представленный в виде точек
    /// </summary>
    public class DiagramPolygon : IDiagramObjectWithNodeSignal, IDiagramObjectWithConditionalFormatting, IDiagramObjectWithObjectAppearance, IDiagramObjectWithId
    {
        public int Id { get; set; }

        public KeyValuePair<double, double>[] Points { get; set; }

        public bool Locked { get; set; }

        public int? NodeSignalId { get; set; }

        /// <summary>Внешний вид при отсутствии сигнализации</summary>
        public DiagramItemObjectAppearance Appearance { get; set; } = new DiagramItemObjectAppearance();

        /// <summary>Внешний вид при неквитированной сигнализации</summary>
        public DiagramItemObjectAppearance AppearanceSignalingIsSet { get; set; } = new DiagramItemObjectAppearance();

        /// <summary>Внешний вид при квитированной сигнализации</summary>
        public DiagramItemObjectAppearance AppearanceSignalingIsUnset { get; set; } = new DiagramItemObjectAppearance();

        public DiagramObjectConditionalFormatting[]? ConditionalFormatting { get; set; }
    }

    /// <summary>
    /// Ломаная линия, представленная в виде точек
    /// </summary>
    public class DiagramPolyline : IDiagramObjectWithNodeSignal, IDiagramObjectWithConditionalFormatting, IDiagramObjectWithObjectAppearance, IDiagramObjectWithId
    {
        public int Id { get; set; }

        /// <summary>
        /// Использует геодезическое сглаживание между точками
        /// </summary>
        public bool IsGeodesic { get; set; }

        public KeyValuePair<double, double>[] Points { get; set; }

        public bool Locked { get; set; }

        public int? NodeSignalId { get; set; }

        /// <summary>Внешний вид при отсутствии сигнализации</summary>
        public DiagramItemObjectAppearance Appearance { get; set; } = new DiagramItemObjectAppearance();

        /// <summary>Внешний вид при неквитированной сигнализации</summary>
        public DiagramItemObjectAppearance AppearanceSignalingIsSet { get; set; } = new DiagramItemObjectAppearance();

        /// <summary>Внешний вид при квитированной сигнализации</summary>
        public DiagramItemObjectAppearance AppearanceSignalingIsUnset { get; set; } = new DiagramItemObjectAppearance();

        public DiagramObjectConditionalFormatting[]? ConditionalFormatting { get; set; }
    }

    /// <summary>
    /// Прямоугольник, представленный в виде точек
    /// </summary>
    public class DiagramRectangle : IDiagramObjectWithNodeSignal, IDiagramObjectWithConditionalFormatting, IDiagramObjectWithObjectAppearance, IDiagramObjectWithId
    {
        public int Id { get; set; }

        public double Width { get; set; }

        public double Height { get; set; }

        public double X { get; set; }

        public double Y { get; set; }

        public bool Locked { get; set; }

        public int? NodeSignalId { get; set; }

        /// <summary>Внешний вид при отсутствии сигнализации</summary>
        public DiagramItemObjectAppearance Appearance { get; set; } = new DiagramItemObjectAppearance();

        /// <summary>Внешний вид при неквитированной сигнализации</summary>
        public DiagramItemObjectAppearance AppearanceSignalingIsSet { get; set; } = new DiagramItemObjectAppearance();

        /// <summary>Внешний вид при квитированной сигнализации</summary>
        public DiagramItemObjectAppearance AppearanceSignalingIsUnset { get; set; } = new DiagramItemObjectAppearance();

        public DiagramObjectConditionalFormatting[]? ConditionalFormatting { get; set; }
    }

    /// <summary>
    /// Объект, отображающий данные в виде иконок
    /// </summary>
    public class DiagramState : IDiagramObjectWithMeasurePointId, IDiagramObjectWithId
    {
        /// <summary>
        /// Carries only placement, lock state and a measure point, with no appearance, signal or
        /// formatting.
        /// </summary>
        public int Id { get; set; }

        public KeyValuePair<double, double>[] Points { get; set; }

        public bool Locked { get; set; }

        public int? MeasurePointId { get; set; }
    }

    /// <summary>
    /// Текст, отображающий данные без фиксированных размеров
    /// </summary>
    public class DiagramText : IDiagramObjectWithNodeSignal, IDiagramObjectWithParameter, IDiagramObjectWithMeasurePointId, IDiagramObjectWithConditionalFormatting, IDiagramObjectWithObjectAppearance, IDiagramObjectWithId
    {
        public int Id { get; set; }

        /// <summary>
        /// Only this text type has padding. Null means no padding was set.
        /// </summary>
        public DiagramItemPadding? Padding { get; set; }

        public string UserEnteredText { get; set; }

        /// <summary>
        /// Positioned by a single X/Y point with no fixed size, unlike DiagramFixedSizeText, which
        /// uses Points.
        /// </summary>
        public double X { get; set; }

        public double Y { get; set; }

        public bool Locked { get; set; }

        public DataParameter DataParameter { get; set; }

        public bool IsTotals { get; set; }

        public bool IsDisplayedDateTime { get; set; }

        public DeviceDataType DataType { get; set; }

        public int? NodeSignalId { get; set; }

        public int? MeasurePointId { get; set; }

        /// <summary>Внешний вид при отсутствии сигнализации</summary>
        public DiagramItemObjectAppearanceText Appearance { get; set; } = new DiagramItemObjectAppearanceText();

        /// <summary>Внешний вид при неквитированной сигнализации</summary>
        public DiagramItemObjectAppearanceText AppearanceSignalingIsSet { get; set; } = new DiagramItemObjectAppearanceText();

        /// <summary>Внешний вид при квитированной сигнализации</summary>
        public DiagramItemObjectAppearanceText AppearanceSignalingIsUnset { get; set; } = new DiagramItemObjectAppearanceText();

        /// <summary>Внешний вид при выходе значения прибора за границы</summary>
        public DiagramItemObjectAppearanceText AppearanceOperatingModeOutOfRange { get; set; } = new DiagramItemObjectAppearanceText();

        /// <summary>
        /// Условное оформление текста
        /// </summary>
        public DiagramTextObjectConditionalFormatting[]? ConditionalFormatting { get; set; }

        /// <summary>
        /// Same array as ConditionalFormatting, seen through the base type. Only text formatting
        /// items may be stored in it.
        /// </summary>
        DiagramObjectConditionalFormatting[]? IDiagramObjectWithConditionalFormatting.ConditionalFormatting
        {
            get
            {
                return ConditionalFormatting;
            }
        }

        DiagramItemObjectAppearance IDiagramObjectWithObjectAppearance.Appearance => Appearance;
    }

    /// <summary>
    /// Параметры условного форматирования для объекта диаграммы-текста
    /// </summary>
    public class DiagramTextObjectConditionalFormatting : DiagramObjectConditionalFormatting
    {
        /// <summary>
        /// Nullable. When it is null, ObjectAppearance below also returns null.
        /// </summary>
        public DiagramItemObjectAppearanceText? ObjectAppearanceText { get; set; }

        /// <summary>
        /// Only the getter is overridden. Assigning ObjectAppearance on this type runs the
        /// inherited setter, which writes the base field, so the getter still returns
        /// ObjectAppearanceText. Set ObjectAppearanceText instead.
        /// </summary>
        public override DiagramItemObjectAppearance ObjectAppearance => ObjectAppearanceText;
    }
}
