using Rallatro.Core;
using System;

namespace Rallatro
{
    /// <summary>
    /// Предоставляет общую схему для объектов, ассоциированных с сервером и имеющих идентификатор.
    /// </summary>
    public class ServerUniqueObject : ServerObject, IUniqueObject
    {
        /// <summary>
        /// Значение, определяющее неверное значения идентификатора объекта.
        /// Данное значение соответствует делетнутому объекту.
        /// </summary>
        public const int InvalidRecordId = -1;

        /// <summary>
        /// Значение, определяющее наличие у объекта идентификатора по умолчанию.
        /// В данном варианте объект является новым и не сохранен на сервере.
        /// </summary>
        public const int NewRecordId = 0;

        /// <summary>
        /// Получает идентификатор объекта.
        /// </summary>
        public int Id { get; private set; }

        /// <summary>
        /// Возвращает значение, определяющее удален ли объект.
        /// </summary>
        public bool IsInvalidRecord
        {
            get { return Id == InvalidRecordId; }
        }

        /// <summary>
        /// Возвращает значение, определяющее не был ли объект сохранен на сервер.
        /// </summary>
        public bool IsNewRecord
        {
            get { return Id == NewRecordId; }
        }

        /// <summary>
        /// Инициализирует новый экземпляр класса RALLATRO.ServerUniqueObject для указанного сервера.
        /// </summary>
        /// <param name="server">Сервер, к которому относится данный объект.</param>
        protected internal ServerUniqueObject(RallatroServer server)
            : base(server)
        {
            // Id 0 marks an object not yet saved; IsNewRecord stays true until AssignIdentifier
            // runs.
            Id = NewRecordId;
        }

        /// <summary>
        /// Инициализирует новый экземпляр класса RALLATRO.ServerUniqueObject 
        /// для указанного идентификатора и сервера.
        /// </summary>
        /// <param name="id">Идентификатор объекта.</param>
        /// <param name="server">Сервер, к которому относится данный объект.</param>
        protected internal ServerUniqueObject(int id, RallatroServer server)
            : base(server)
        {
            // Loaded objects need positive ids, because 0 would read as new and -1 as deleted.
            if (id <= 0) { throw CreateInvalidIdentifierExeption(); }
            Id = id;
        }

        /// <summary>
        /// Проверяет завершено ли создание объекта и удален ли объект.
        /// </summary>
        protected void EnsureCreatedAndNotDeleted()
        {
            EnsureCreated();
            EnsureNotDeleted();
        }

        /// <summary>
        /// Проверяет завершено ли создание объекта.
        /// </summary>
        protected void EnsureCreated()
        {
            if (IsNewRecord)
            {
                throw new InvalidOperationException("Перед использованием экземпляра объекта, " +
                    "необходимо завершить его создание с помощью вызова Save().");
            }

            EnsureNotDeleted();
        }

        /// <summary>
        /// Проверяет был ли объект удален из базы данных.
        /// </summary>
        protected internal void EnsureNotDeleted()
        {
            if (IsInvalidRecord)
            {
                throw new InvalidOperationException("Объект удален и его дальнейшее использование невозможно.");
            }
        }

        /// <summary>
        /// Only positive ids are accepted, so assigning an id can never turn the object back into a
        /// new or deleted one.
        /// </summary>
        protected virtual void AssignIdentifier(int id)
        {
            if (id <= 0)
            {
                throw CreateInvalidIdentifierExeption();
            }

            Id = id;
        }

        /// <summary>
        /// Удаляет идентификатор с объекта.
        /// </summary>
        protected void RemoveIdentifier()
        {
            // After this, EnsureNotDeleted throws in every guarded member. Removed objects all
            // share id -1, so two removed objects of the same server compare equal.
            Id = InvalidRecordId;
        }

        private static Exception CreateInvalidIdentifierExeption()
        {
            return new ArgumentException("Идентификатор задан неверно. Идентификатор должен быть положительным числом.",
                "id");
        }

        /// <summary>
        /// Определяет равенство данного объекта с указанным.
        /// </summary>
        /// <param name="obj">Объект, с которым необходимо сравнить данный.</param>
        /// <returns>
        /// true - если объекты эквивалентны; иначе false.
        /// </returns>
        public override bool Equals(object obj)
        {
            // "as" gives null for any other type, so such objects are never equal.
            ServerUniqueObject unique = obj as ServerUniqueObject;

            if (unique == null)
            {
                return false;
            }

            return IsEqual(this, unique);
        }

        /// <summary>
        /// Возвращает хэк-код для данного объекта.
        /// </summary>
        /// <returns>Хэш-код данного объекта</returns>
        /// <filterpriority>2</filterpriority>
        public override int GetHashCode()
        {
            // The hash equals Id, so it changes when the object is saved (0 to a positive id) or
            // removed (to -1). Such an object should not stay in a hash set across those steps.
            return Id;
        }

        /// <summary>
        /// Определяет, равны ли два объекта.
        /// </summary>
        /// <param name="x">Первый объект.</param>
        /// <param name="y">Второй объект.</param>
        /// <returns>
        /// true if <paramref name="x"/> and <paramref name="y"/> are equal; otherwise, false.
        /// </returns>
        public static bool operator ==(ServerUniqueObject x, ServerUniqueObject y)
        {
            // Also covers the case where both sides are null.
            if (object.ReferenceEquals(x, y))
            {
                return true;
            }

            // The casts to object keep these null checks from calling this operator again.
            if (((object)x == null) || ((object)y == null))
            {
                return false;
            }

            return IsEqual(x, y);
        }

        /// <summary>
        /// Определяет, отличаются ли два объекта.
        /// </summary>
        /// <param name="x">Первый объект.</param>
        /// <param name="y">Второй объект.</param>
        /// <returns>
        /// true if <paramref name="x"/> and <paramref name="y"/> differ; otherwise, false.
        /// </returns>
        public static bool operator !=(ServerUniqueObject x, ServerUniqueObject y)
        {
            return !(x == y);
        }

        private static bool IsEqual(ServerUniqueObject left, ServerUniqueObject right)
        {
            // Two unsaved objects are equal only if they are the same instance. Otherwise id and
            // server must both match, and the concrete type is not compared.
            if (left.IsNewRecord && right.IsNewRecord)
            {
                return object.ReferenceEquals(left, right);
            }

            return left.Id == right.Id && left.BelongsTo(right.Server);
        }
    }
}
