using Rallatro.Http.Inventory;
using Rallatro.Interop;
using Rallatro.Models;
using Rallatro.Models.Interop.Inventory;
using System;
using System.Threading.Tasks;

namespace Rallatro.Core
{
    /// <summary>
    /// Представляет инспектора -  специалиста по обследованию коммерческих узлов учёта
    /// </summary>
    public sealed class Inspector : EditableRecord
    {
        /// <summary>
        /// Возвращает максимальную длину ФИО инспектора
        /// </summary>
        public const Int32 MaxNameLength = 100;

        /// <summary>
        /// Возвращает максимальную длину поля должности
        /// </summary>
        public const Int32 MaxPostLength = 100;

        /// <summary>
        /// Возвращает максимальную длину контактного телефона
        /// </summary>
        public const Int32 MaxPhoneLength = 200;

        /// <summary>
        /// Возвращает максимальную длину контактного адреса электронной почты
        /// </summary>
        public const Int32 MaxEmailLength = 50;

        /// <summary>
        /// Возвращает максимальную длину комментария
        /// </summary>
        public const Int32 MaxCommentLength = 1000;

        /// <summary>
        /// The supplier object is held here, while the model keeps only its Id. Both are updated
        /// together in the Supplier setter.
        /// </summary>
        private Models.Inspector model;
        private Supplier supplier;


        /// <summary>
        /// Возвращает или задаёт ФИО инспектора
        /// </summary>
        public String Name
        {
            get { return model.Name; }
            set
            {
                // Every setter checks deletion first, then null, then length. A failed check
                // leaves the model unchanged and does not mark the record modified.
                EnsureNotDeleted();

                if (value == null)
                    throw new ArgumentNullException("value");

                // Name is the only text field that rejects an empty string. Post, Phone, Email and
                // Comment accept one.
                if (value.Length == 0)
                    ThrowHelper.ThrowEmptyValueException("value");

                // The limit counts UTF-16 chars, so a 100-char name is accepted and a 101-char
                // name throws.
                if (value.Length > MaxNameLength)
                    throw new ArgumentException("Длина ФИО не может превышать " + MaxNameLength + " символов.", "value");

                model.Name = value;
                SetModified();
            }
        }

        /// <summary>
        /// Возвращает или задаёт название должности инспектора
        /// </summary>
        public String Post
        {
            get { return model.Post; }
            set
            {
                EnsureNotDeleted();

                if (value == null)
                    throw new ArgumentNullException("value");

                if (value.Length > MaxPostLength)
                    throw new ArgumentException("Длина названия должности не может превышать " + MaxPostLength + " символов.", "value");

                model.Post = value;
                SetModified();
            }
        }

        /// <summary>
        /// Возвращает или задаёт телефон инспектора
        /// </summary>
        public String Phone
        {
            get { return model.Phone; }
            set
            {
                EnsureNotDeleted();

                if (value == null)
                    throw new ArgumentNullException("value");

                if (value.Length > MaxPhoneLength)
                    throw new ArgumentException("Длина номера телефона не может превышать " + MaxPhoneLength + " символов.", "value");

                model.Phone = value;
                SetModified();
            }
        }

        /// <summary>
        /// Возвращает или задаёт адрес электронной почты инспектора
        /// </summary>
        public String Email
        {
            get { return model.Email; }
            set
            {
                EnsureNotDeleted();

                if (value == null)
                    throw new ArgumentNullException("value");

                if (value.Length > MaxEmailLength)
                    throw new ArgumentException("Длина адреса электронной почты не может превышать " + MaxEmailLength + " символов.", "value");

                model.Email = value;
                SetModified();
            }
        }

        /// <summary>
        /// Возвращает или задаёт произвольный комментарий
        /// </summary>
        public String Comment
        {
            get { return model.Comment; }
            set
            {
                EnsureNotDeleted();

                if (value == null)
                    throw new ArgumentNullException("value");

                if (value.Length > MaxCommentLength)
                    throw new ArgumentException("Длина комментария не может превышать " + MaxCommentLength + " символов.", "value");

                model.Comment = value;
                SetModified();
            }
        }

        /// <summary>
        /// Возвращает или задаёт ресурсоснабжающую организации, в которой работает инспектор
        /// </summary>
        public Supplier Supplier
        {
            get { return supplier; }
            set
            {
                EnsureNotDeleted();
                if (value == null)
                    throw new ArgumentNullException("value");

                supplier = value;
                // Storing the object and its Id together keeps the model's SupplierId consistent
                // with Supplier.
                model.SupplierId = value.Id;
                SetModified();
            }
        }

        /// <summary>
        /// Создаёт экземпляр класса
        /// </summary>
        /// <param name="name">Имя нового инспектора</param>
        /// <param name="server">Сервер, в котором будет функционировать инспектор</param>
        internal Inspector(string name, RallatroServer server)
            : base(server)
        {
            // The optional text fields start as empty strings, which fits the non-null rule of
            // their setters. Supplier starts as null, so SaveCore throws until one is set.
            model = new Models.Inspector() { Name = name, Post = string.Empty, Comment = string.Empty, Email = string.Empty, Phone = string.Empty };
        }

        /// <summary>
        /// Создаёт экземпляр класса
        /// </summary>
        /// <param name="model">Модель инспектора</param>
        /// <param name="supplier">Ресурсоснабжающая организация</param>
        /// <param name="server">Сервер, в котором функционирует инспектор</param>
        internal Inspector(Models.Inspector model, Supplier supplier, RallatroServer server)
            : base(model.Id, server)
        {
            // A loaded inspector takes the server model and supplier as passed, without running
            // the setters' checks.
            this.model = model;
            this.supplier = supplier;
        }


        /// <summary>
        /// Сохраняет изменения, внесённые в инспектора
        /// </summary>
        /// <param name="options">Опции сохранения</param>
        /// <returns>Результат сохранения изменений</returns>
        protected override Task<Interop.BaseSaveResponseParameters> SaveCore(SaveOptions options)
        {
            // The permission check runs before the supplier check. Both throw before any request
            // is sent.
            if (!Server.Inspectors.IsEditAllowed)
                throw new PermissionDeniedException("Редактирование инспекторов запрещено для текущего пользователя.");

            if (this.Supplier == null)
                throw new InvalidOperationException("Ресурсоснабжающая организация должна быть задана.");

            // This keeps the model's Id in step with the record's Id before it goes to the server.
            model.Id = this.Id;

            // IsNewRecord selects whether the server creates the inspector or updates it.
            if (!IsNewRecord)
                return Client.UpdateInspector(model);
            else
                return Client.CreateInspector(model);
        }


        /// <summary>
        /// Удаляет текущего инспектора
        /// </summary>
        /// <param name="force">Указывает, удалять ли объект принудительно</param>
        protected override Task DeleteCore(bool force)
        {
            // Deleting needs the same edit permission as saving.
            if (!Server.Inspectors.IsEditAllowed)
                throw new PermissionDeniedException("Редактирование инспекторов запрещено для текущего пользователя.");

            return Client.DeleteInspector(this.Id);
        }

        /// <summary>
        /// Возвращает строковое представление инспектора
        /// </summary>
        /// <returns>Строковое представление инспектора</returns>
        public override string ToString()
        {
            return model.Name;
        }
    }
}
