using System;

namespace Rallatro.Core
{
    /// <summary>
    /// Аргументы события, связанного с сущностью: ее идентификатор и сама сущность.
    /// </summary>
    /// <typeparam name="T">Тип сущности.</typeparam>
    public class EntityEventArgs<T> : EventArgs
    {
        /// <summary>
        /// Идентификатор сущности.
        /// </summary>
        public Int32 Id
        {
            get;
            private set;
        }

        /// <summary>
        /// Сущность на клиенте.
        /// </summary>
        public T Entity
        {
            get;
            private set;
        }

        /// <summary>
        /// Инициализация аргументов события.
        /// </summary>
        /// <param name="id">Идентификатор сущности.</param>
        /// <param name="entity">Сущность на клиенте.</param>
        public EntityEventArgs(Int32 id, T entity)
        {
            this.Id = id;
            this.Entity = entity;
        }
    }
}
