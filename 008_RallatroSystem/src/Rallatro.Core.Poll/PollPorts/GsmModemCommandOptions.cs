namespace Rallatro.Poll
{
    /// <summary>
    /// Параметры команды для GSM-модема.
    /// </summary>
    public class GsmModemCommandOptions
    {
        /// <summary>
        /// Возвращает параметры по умолчанию.
        /// </summary>
        public static readonly GsmModemCommandOptions Default = new GsmModemCommandOptions();

        /// <summary>
        /// Получает или задает значение, определяющее разрешено ли добавлять запросы в очередь, 
        /// если порт не является контролируемым на данный момент.
        /// </summary>
        public bool AllowEnqueue { get; set; } = true;
    }
}
