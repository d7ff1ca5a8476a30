using System;

using Rallatro.Interop;

namespace Rallatro.Poll
{
    /// <summary>
    /// Представляет тип GSM-модема.
    /// </summary>
    public class ModemType : IModemType
    {
        /// <summary>
        /// Возвращает модель GSM-модема.
        /// </summary>
        public ModemModel Model { get; private set; }

        /// <summary>
        /// Возвращает наименование модели GSM-модема.
        /// </summary>
        public string Title { get; private set; }

        /// <summary>
        /// Возвращает канал связи, поддерживаемый GSM-модемом.
        /// </summary>
        public CommunicationLink CommLinkType { get; private set; }

        /// <summary>
        /// Возвращает список команд, поддерживаемых модемом.
        /// </summary>
        public ModemCommandType[] Commands { get; private set; }

        /// <summary>
        /// Получает параметры порта по умолчанию.
        /// </summary>
        public string PortSettings { get; private set; }

        /// <summary>
        /// Only the title is validated. Model, link type, command list and port settings are stored
        /// as given, so Commands and PortSettings may be null.
        /// </summary>
        internal ModemType(ModemModel model, string title, CommunicationLink commLinkType,
            ModemCommandType[] commandList, string portSettings)
        {
            if (title == null) { throw new ArgumentNullException("title"); }
            if (title.Length == 0) { ThrowHelper.ThrowEmptyValueException("title"); }

            Model = model;
            Title = title;
            CommLinkType = commLinkType;
            // The array is kept by reference, so later changes to the caller's array show through
            // Commands.
            Commands = commandList;
            PortSettings = portSettings;
        }

        /// <summary>
        /// Возвращает строковое представление экземпляра текущего объекта.
        /// </summary>
        /// <returns>Строковое представление экземпляра текущего объекта.</returns>
        public override string ToString()
        {
            // Never null or empty, because the constructor rejects both.
            return Title;
        }
    }
}
