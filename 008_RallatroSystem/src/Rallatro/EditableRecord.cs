using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using Rallatro.Interop;

namespace Rallatro
{
    /// <summary>
    /// Предоставляет общую схему для объектов сервера, которые можно изменять, сохранять и удалять.
    /// </summary>
    /// <remarks>
    /// Новый объект (<see cref="ServerUniqueObject.IsNewRecord"/>) создается на сервере при первом сохранении и
    /// получает идентификатор из ответа сервера. Удаленный объект (<see cref="ServerUniqueObject.IsInvalidRecord"/>)
    /// дальше использовать нельзя.
    /// </remarks>
    public abstract class EditableRecord : ServerUniqueObject
    {
        private bool _isModified;
        private readonly HashSet<string> _modifiedProperties = new HashSet<string>();

        /// <summary>
        /// Возвращает значение, показывающее, изменен ли объект после последнего сохранения или загрузки.
        /// </summary>
        public virtual bool IsModified => _isModified;

        /// <summary>
        /// Возвращает значение, показывающее, изменено ли свойство с указанным именем.
        /// </summary>
        /// <param name="propertyName">Имя свойства.</param>
        protected bool IsPropertyModified(string propertyName) => _modifiedProperties.Contains(propertyName);

        /// <summary>
        /// Инициализирует новый (не сохраненный на сервере) объект.
        /// </summary>
        /// <param name="server">Сервер, к которому относится объект.</param>
        protected internal EditableRecord(RallatroServer server)
            : base(server)
        {
        }

        /// <summary>
        /// Инициализирует объект, существующий на сервере.
        /// </summary>
        /// <param name="id">Идентификатор объекта.</param>
        /// <param name="server">Сервер, к которому относится объект.</param>
        protected internal EditableRecord(int id, RallatroServer server)
            : base(id, server)
        {
        }

        /// <summary>
        /// Помечает объект как измененный.
        /// </summary>
        protected void SetModified()
        {
            _isModified = true;
        }

        /// <summary>
        /// Помечает объект как измененный и запоминает имя измененного свойства.
        /// </summary>
        /// <param name="propertyName">Имя измененного свойства.</param>
        protected void SetModified(string propertyName)
        {
            _modifiedProperties.Add(propertyName);
            SetModified();
        }

        /// <summary>
        /// Сбрасывает признак изменения объекта.
        /// </summary>
        protected virtual void SetUnmodified()
        {
            _isModified = false;
            _modifiedProperties.Clear();
        }

        /// <summary>
        /// Сохраняет объект на сервере: создает новый или записывает изменения существующего.
        /// </summary>
        /// <returns>Задача, представляющая выполняемую асинхронную операцию.</returns>
        public Task SaveAsync() => SaveAsync(null);

        /// <summary>
        /// Сохраняет объект на сервере: создает новый или записывает изменения существующего.
        /// </summary>
        /// <param name="options">Параметры сохранения.</param>
        /// <returns>Задача, представляющая выполняемую асинхронную операцию.</returns>
        public async Task SaveAsync(SaveOptions options)
        {
            EnsureNotDeleted();

            if (!IsNewRecord && !IsModified)
            {
                return;
            }

            DefaultSaveHandler(await SaveCore(options).ConfigureAwait(false));
        }

        /// <summary>
        /// Обрабатывает ответ сервера на сохранение: данные ответа, идентификатор нового объекта, сброс признака изменения.
        /// </summary>
        /// <param name="response">Ответ сервера на сохранение (null - только сброс признака изменения).</param>
        protected void DefaultSaveHandler(BaseSaveResponseParameters response)
        {
            if (response != null)
            {
                ProcessSaveResponseData(response);
                if (IsNewRecord)
                {
                    AssignIdentifier(response.Id);
                }
            }

            SetUnmodified();
        }

        /// <summary>
        /// Удаляет объект с сервера.
        /// </summary>
        /// <returns>Задача, представляющая выполняемую асинхронную операцию.</returns>
        public Task DeleteAsync() => DeleteAsync(false);

        /// <summary>
        /// Удаляет объект с сервера.
        /// </summary>
        /// <param name="force">Удалить, даже если сервер требует подтверждения (объект используется).</param>
        /// <returns>Задача, представляющая выполняемую асинхронную операцию.</returns>
        public async Task DeleteAsync(bool force)
        {
            EnsureCreated();

            await DeleteCore(force).ConfigureAwait(false);

            RemoveIdentifier();
            SetUnmodified();
        }

        /// <summary>
        /// Отправляет на сервер запрос создания или изменения объекта.
        /// </summary>
        /// <param name="options">Параметры сохранения.</param>
        /// <returns>Ответ сервера, содержащий идентификатор сохраненного объекта.</returns>
        protected abstract Task<BaseSaveResponseParameters> SaveCore(SaveOptions options);

        /// <summary>
        /// Отправляет на сервер запрос удаления объекта.
        /// </summary>
        /// <param name="force">Удалить, даже если сервер требует подтверждения.</param>
        /// <returns>Задача, представляющая выполняемую асинхронную операцию.</returns>
        protected abstract Task DeleteCore(bool force);

        /// <summary>
        /// Обрабатывает ответ сервера на сохранение до присвоения идентификатора новому объекту.
        /// </summary>
        /// <param name="response">Ответ сервера.</param>
        protected internal virtual void ProcessSaveResponseData(BaseSaveResponseParameters response)
        {
        }
    }
}
