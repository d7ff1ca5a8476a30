namespace Rallatro.Core
{
    /// <summary>
    /// Представляет параметры сохранения изменений атрибута.
    /// </summary>
	public class CustomAttributeSaveOptions : SaveOptions
    {
        /// <summary>
        /// Возвращает или задает значение, определяющее, следует ли выполнить
        /// заполнение шаблонов отчетов по умолчанию после сохранения атрибута.
        /// </summary>
        public bool UpdateReportTemplates { get; set; }
    }
}
