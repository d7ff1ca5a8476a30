// File: Core/ServicemanManager.cs
using System;

using Rallatro.Administration;
using Rallatro.Common;
using Rallatro.Data;
using Rallatro.Networking;
using Rallatro.Security;
using Rallatro.Serialization;

namespace Rallatro.Core
{
    /// <summary>
    /// Предоставляет методы для управления обслуживающими инженерами в учетной системе.
    /// </summary>
    public class ServicemanManager: ServerObject
    {
        /// <summary>
        /// One instance per server, created by that server. Every call goes through Server.
        /// </summary>
        internal ServicemanManager(RallatroServer server)
            : base(server)
        {
        }

        /// <summary>
        /// Создает нового обслуживающего инженера.
        /// </summary>
        /// <param name="name">
        /// Наименование обслуживающего инженера.
        /// </param>
        /// <param name="phone">
        /// Контактный телефон обслуживающего инженера.
        /// </param>
        /// <param name="email">
        /// Адрес электронной почты обслуживающего инженера.
        /// </param>
        /// <param name="comment">
        /// Комментарий обслуживающего инженера.
        /// </param>
        /// <param name="serviceCompany">
        /// Объект <see cref="Rallatro.Core.ServiceCompany">ServiceCompany</see>,
        /// соответствующий организации обслуживающего инженера.
        /// </param>
        /// <returns>Объект <see cref="Rallatro.Core.Serviceman">Serviceman</see>,
        /// соответствующий созданному обслуживающему инженеру.</returns>
        public Serviceman NewServiceman(string name, string phone, string email, string comment, ServiceCompany serviceCompany)
        {
            // Creates the engineer locally only, and nothing is sent until it is saved.
            return new Serviceman(name, phone, email, comment, serviceCompany, this.Server);
        }

        /// <summary>
        /// Возвращает признак того, разрешено ли выполнение метода <see cref="ServicemanManager.GetById">GetById</see>.
        /// </summary>
        public bool IsGetAllowed
        {
            get
            {
                // Reading is governed by an operation code. Creating, editing and deleting all
                // depend on the single EditServiceman right, so granting it enables all three.
                return this.Server.IsOperationAllowed(20247);
            }
        }

        /// <summary>
        /// Возвращает признак того, разрешено ли добавление обслуживающих инженеров.
        /// </summary>
        public bool IsNewAllowed
        {
            get
            {
                return this.Server.IsPermissionGranted(AccessRight.EditServiceman);
            }
        }

        /// <summary>
        /// Возвращает признак того, разрешено ли изменение и сохранение обслуживающих инженеров.
        /// </summary>
        public bool IsEditAllowed
        {
            get
            {
                return this.Server.IsPermissionGranted(AccessRight.EditServiceman);
            }
        }

        /// <summary>
        /// Возвращает признак того, разрешено ли выполнение методов удаления обслуживающих инженеров.
        /// </summary>
        public bool IsDeleteAllowed
        {
            get
            {
                return this.Server.IsPermissionGranted(AccessRight.EditServiceman);
            }
        }

        /// <summary>
        /// Синхронно получает информацию об обслуживающем инженере из учетной системы по его идентификатору.
        /// </summary>
        /// <param name="id">Идентификатор обслуживающего инженера, используемый системой для хранения объектов.</param>
        /// <returns>Созданный экземпляр <see cref="Rallatro.Core.Serviceman">Serviceman</see>.</returns>
        /// <exception cref="T:Rallatro.Networking.NetworkLayerException">
        /// Ошибка сетевого уровня или уровня приложения учетной системы.
        /// </exception>
        /// <exception cref="T:Rallatro.Security.PermissionDeniedException">
        /// Выполнение текущей операции запрещено для текущего пользователя.
        /// </exception>
        /// <exception cref="System.ArgumentException">
        /// Заданный идентификатор <paramref name="id"/> обслуживающего инженера меньше или равен нулю.
        /// </exception>
        public Serviceman GetById(int id)
        {
            // This check repeats the one in GetByIdAsync, and both fail with the same exception.
            if (!this.IsGetAllowed)
            {
                throw new PermissionDeniedException("Получение обслуживающего инженера запрещено для текущего пользователя.");
            }

            GetServicemanAsyncOperation op = this.GetByIdAsync(id, null, null);
            return op.EndGet();
        }

        /// <summary>
        /// Выполняет асинхронное получение информации об обслуживающем инженере из учетной системы
        /// по его идентификатору.
        /// </summary>
        /// <param name="id">Идентификатор обслуживающего инженера, используемый системой для хранения объектов.</param>
        /// <param name="callback">Метод, которому передается уведомление о завершении асинхронной операции.</param>
        /// <param name="userState">Объект, содержащий состояние асинхронной операции.</param>
        /// <returns>Созданный экземпляр <see cref="Rallatro.Core.GetServicemanAsyncOperation">GetServicemanAsyncOperation</see>,
        /// который связан с данной операцией.</returns>
        /// <exception cref="T:Rallatro.Networking.NetworkLayerException">
        /// Ошибка сетевого уровня или уровня приложения учетной системы.
        /// </exception>
        /// <exception cref="T:Rallatro.Security.PermissionDeniedException">
        /// Выполнение текущей операции запрещено для текущего пользователя.
        /// </exception>
        /// <exception cref="System.ArgumentException">
        /// Заданный идентификатор <paramref name="id"/> обслуживающего инженера меньше или равен нулю.
        /// </exception>
        public GetServicemanAsyncOperation GetByIdAsync(int id, AsyncOperationCallback callback, object userState)
        {
            if (!this.IsGetAllowed)
            {
                throw new PermissionDeniedException("Получение обслуживающего инженера запрещено для текущего пользователя.");
            }

            // Permission is checked before the id, so a caller without the right gets
            // PermissionDeniedException even when the id is invalid.
            if (id <= 0)
            {
                throw new ArgumentException("Идентификатор обслуживающего инженера задан неверно.", "id");
            }

            // Fetching one engineer and fetching the list send the same code and the same
            // parameter type. Only the Id set here tells them apart, and the list leaves it at its
            // default.
            Interop.BaseGetRequestParameters requestParams = new Interop.BaseGetRequestParameters();
            requestParams.Id = id;

            GetServicemanAsyncOperation getOp = new GetServicemanAsyncOperation(
                callback,
                userState,
                this.Server.SynchronizeInvoke);
            try
            {
                this.Server.ExecuteRequestAsyncInternal(
                    20247,
                    SerializationHelper.ToPropertyBag(requestParams),
                    new AsyncOperationCallback(this.GetByIdCallback),
                    getOp);
            }
            catch
            {
                getOp.Cleanup();
                throw;
            }

            return getOp;
        }

        private void GetByIdCallback(AsyncOperation asyncOperation)
        {
            GetServicemanAsyncOperation getOp = (GetServicemanAsyncOperation)asyncOperation.UserState;

            Serviceman result = null;
            try
            {
                PropertyBag response = ((ExecuteRequestAsyncOperation)asyncOperation).EndExecuteRequest();
                Interop.GetServicemanResponseParameters responseParams =
                    (Interop.GetServicemanResponseParameters)SerializationHelper.FromPropertyBag(response);

                // Any failure while reading or converting the reply, company included, ends the
                // operation with that exception instead of a result.
                Interop.ServicemanObject servicemanObject = responseParams.Serviceman;
                result = new Serviceman(
                    servicemanObject.Id,
                    servicemanObject.Name,
                    servicemanObject.Phone,
                    servicemanObject.Email,
                    servicemanObject.Comment,
                    this.Server.ServiceCompanies.ServiceCompanyObjectToServiceCompany(servicemanObject.ServiceCompany),
                    this.Server);
            }
            catch (Exception ex)
            {
                getOp.SetCompleted(ex, null);
                return;
            }

            getOp.SetCompleted(null, result);
        }

        /// <summary>
        /// Выполняет синхронное получение из учетной системы списка всех обслуживающих инженеров.
        /// </summary>
        /// <returns>Массив объектов <see cref="Rallatro.Core.Serviceman">Serviceman</see>.</returns>
        /// <exception cref="T:Rallatro.Networking.NetworkLayerException">
        /// Ошибка сетевого уровня или уровня приложения учетной системы.
        /// </exception>
        /// <exception cref="T:Rallatro.Security.PermissionDeniedException">
        /// Выполнение текущей операции запрещено для текущего пользователя.
        /// </exception>
        public Serviceman[] GetList()
        {
            GetServicemanListAsyncOperation op = this.GetListAsync(null, null);
            return op.EndGetList();
        }

        /// <summary>
        /// Выполняет асинхронное получение обслуживающих инженеров из учетной системы.
        /// </summary>
        /// <param name="callback">Метод, которому передается уведомление о завершении асинхронной операции.</param>
        /// <param name="userState">Объект, содержащий состояние асинхронной операции.</param>
        /// <returns>Созданный экземпляр <see cref="Rallatro.Core.GetServicemanListAsyncOperation">GetServicemanListAsyncOperation</see>,
        /// который связан с данной операцией.</returns>
        /// <exception cref="T:Rallatro.Networking.NetworkLayerException">
        /// Ошибка сетевого уровня или уровня приложения учетной системы.
        /// </exception>
        /// <exception cref="T:Rallatro.Security.PermissionDeniedException">
        /// Выполнение текущей операции запрещено для текущего пользователя.
        /// </exception>
        public GetServicemanListAsyncOperation GetListAsync(AsyncOperationCallback callback, object userState)
        {
            if (!this.IsGetAllowed)
            {
                throw new PermissionDeniedException("Получение обслуживающих инженеров запрещено для текущего пользователя.");
            }

            Interop.BaseGetRequestParameters requestParams = new Interop.BaseGetRequestParameters();

            GetServicemanListAsyncOperation getOp = new GetServicemanListAsyncOperation(
                callback,
                userState,
                this.Server.SynchronizeInvoke);
            try
            {
                this.Server.ExecuteRequestAsyncInternal(
                    20247,
                    SerializationHelper.ToPropertyBag(requestParams),
                    new AsyncOperationCallback(this.GetListCallback),
                    getOp);
            }
            catch
            {
                getOp.Cleanup();
                throw;
            }

            return getOp;
        }

        private void GetListCallback(AsyncOperation asyncOperation)
        {
            GetServicemanListAsyncOperation getOp = (GetServicemanListAsyncOperation)asyncOperation.UserState;

            // The result starts as an empty array, so a null or empty list in the reply completes
            // with an empty array rather than null.
            Serviceman[] result = new Serviceman[0];
            try
            {
                PropertyBag response = ((ExecuteRequestAsyncOperation)asyncOperation).EndExecuteRequest();
                Interop.GetServicemanListResponseParameters responseParams =
                    (Interop.GetServicemanListResponseParameters)SerializationHelper.FromPropertyBag(response);

                if (responseParams.Servicemen != null && responseParams.Servicemen.Length > 0)
                {
                    result = new Serviceman[responseParams.Servicemen.Length];
                    for (int i = 0; i < responseParams.Servicemen.Length; i++)
                    {
                        Interop.ServicemanObject servicemanObject = responseParams.Servicemen[i];

                        // An engineer whose reply has no company gets a null ServiceCompany.
                        Core.ServiceCompany serviceCompany = null;
                        if (servicemanObject.ServiceCompany != null)
                        {
                            serviceCompany = this.Server.ServiceCompanies.ServiceCompanyObjectToServiceCompany(servicemanObject.ServiceCompany);
                        }

                        result[i] = new Serviceman(
                            servicemanObject.Id,
                            servicemanObject.Name,
                            servicemanObject.Phone,
                            servicemanObject.Email,
                            servicemanObject.Comment,
                            serviceCompany,
                            this.Server);
                    }
                }
            }
            catch (Exception ex)
            {
                // A failure on any item discards everything converted before it. The caller gets
                // only the exception.
                getOp.SetCompleted(ex, null);
                return;
            }

            // This call stays outside the try, so a failure inside SetCompleted is not reported
            // through it a second time.
            getOp.SetCompleted(null, result);
        }

        /// <summary>
        /// Does the same conversion as the list loop, and a missing company also becomes null here.
        /// A null argument throws ArgumentNullException.
        /// </summary>
        internal Serviceman ServicemanObjectToServiceman(Interop.ServicemanObject serviceman)
        {
            if (serviceman == null)
            {
                throw new ArgumentNullException("serviceman");
            }

            Core.ServiceCompany serviceCompany = null;
            if (serviceman.ServiceCompany != null)
            {
                serviceCompany = this.Server.ServiceCompanies.ServiceCompanyObjectToServiceCompany(serviceman.ServiceCompany);
            }

            return new Serviceman(
                serviceman.Id,
                serviceman.Name,
                serviceman.Phone,
                serviceman.Email,
                serviceman.Comment,
                serviceCompany,
                this.Server);
        }
    }
}
