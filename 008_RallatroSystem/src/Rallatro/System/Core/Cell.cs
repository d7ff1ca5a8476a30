namespace Rallatro.Core
{
    using Data;
    using Models;

    /// <summary>
    /// Представляет ячейку данных прибора.
    /// </summary>
    public sealed class Cell
    {
        /// <summary>
        /// Every property reads from this model; the Cell keeps no state of its own.
        /// </summary>
        private readonly Models.Cell _model;

        #region Properties

        /// <summary>
        /// Возвращает идентификатор.
        /// </summary>
        public int Id => _model.Id;

        /// <summary>
        /// Возвращает название.
        /// </summary>
        public string Name => _model.Name;

        /// <summary>
        /// Возвращает тип данных ячейки.
        /// </summary>
        public DeviceDataType DataType => _model.DataType;

        /// <summary>
        /// Возвращает код драйвера.
        /// </summary>
        public string DriverCode => _model.DriverCode;

        #endregion

        #region Constructors & destructor

        /// <summary>
        /// Stores the model as given. FromModel is the public route to this constructor.
        /// </summary>
        internal Cell(Models.Cell model)
        {
            _model = model;
        }

        #endregion

        /// <summary>
        /// Создает объект Cell на основании соответствующей модели.
        /// </summary>
        /// <param name="model">
        /// Модель.
        /// </param>
        /// <remarks>
        /// Данный метод предназначен для использования только в библиотеке. 
        /// Не предназначен для использования в сторонних программах.
        /// </remarks>
        public static Cell FromModel(Models.Cell model) => new Cell(model);

        #region Object overrides

        /// <summary>
        /// Возвращает название ячейки.
        /// </summary>
        /// <returns>
        /// Название ячейки.
        /// </returns>
        public override string ToString() => Name;

        #endregion
    }
}
