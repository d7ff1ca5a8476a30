using System;
using Rallatro.Common;

namespace Rallatro
{
    /// <summary>
    /// Данные события изменения сущности на сервере.
    /// </summary>
    /// <typeparam name="T">Тип сущности.</typeparam>
    public class EntityChangedEventArgs<T> : EventArgs
    {
        /// <summary>
        /// Возвращает операцию, произведенную над сущностью.
        /// </summary>
        public EntityOperationType Operation { get; }

        /// <summary>
        /// Возвращает идентификатор сущности.
        /// </summary>
        public int EntityId { get; }

        /// <summary>
        /// Возвращает сущность после изменения или значение по умолчанию, если сущность удалена.
        /// </summary>
        public T Entity { get; }

        /// <summary>
        /// Инициализирует новый экземпляр класса <see cref="EntityChangedEventArgs{T}"/>.
        /// </summary>
        /// <param name="operation">Операция, произведенная над сущностью.</param>
        /// <param name="entityId">Идентификатор сущности.</param>
        /// <param name="entity">Сущность после изменения.</param>
        public EntityChangedEventArgs(EntityOperationType operation, int entityId, T entity)
        {
            Operation = operation;
            EntityId = entityId;
            Entity = entity;
        }
    }

    /// <summary>
    /// Создает данные события изменения сущности.
    /// </summary>
    public static class EntityChangedEventArgs
    {
        /// <summary>
        /// Создает данные события изменения сущности.
        /// </summary>
        /// <typeparam name="T">Тип сущности.</typeparam>
        /// <param name="operation">Операция, произведенная над сущностью.</param>
        /// <param name="entityId">Идентификатор сущности.</param>
        /// <param name="entity">Сущность после изменения.</param>
        public static EntityChangedEventArgs<T> Create<T>(EntityOperationType operation, int entityId, T entity = default(T))
        {
            return new EntityChangedEventArgs<T>(operation, entityId, entity);
        }
    }
}
