// File: Core/SensorModelManager.cs
using System;
using System.Data;

using Rallatro.Common;
using Rallatro.Interop;
using Rallatro.Networking;
using Rallatro.Security;
using Rallatro.Serialization;

namespace Rallatro.Core
{
    /// <summary>
    /// Предоставляет методы для управления моделями датчиков объекта в учетной системе.
    /// </summary>
    public sealed class SensorModelManager: ServerObject
    {
        /// <summary>
        /// Возвращает признак того, разрешено ли выполнение метода <see cref="SensorModelManager.GetById">GetById</see>.
        /// </summary>
        public bool IsGetAllowed
        {
            get
            {
                // Each read asks the server again. The code matches the one GetByIdAsync and
                // GetListAsync send, so permission and request stay consistent.
                return this.Server.IsOperationAllowed(20229);
            }
        }

        /// <summary>
        /// Возвращает признак того, разрешено ли выполнение метода <see cref="SensorModelManager.NewSensorModel">NewSensorModel</see>.
        /// </summary>
        public bool IsNewAllowed
        {
            get
            {
                return this.Server.IsOperationAllowed(20230);
            }
        }

        /// <summary>
        /// Возвращает признак того, разрешено ли изменение и сохранение существующих записей.
        /// </summary>
        public bool IsEditAllowed
        {
            get
            {
                return this.Server.IsOperationAllowed(20231);
            }
        }

        /// <summary>
        /// Возвращает признак того, разрешено ли выполнение методов удаления записей.
        /// </summary>
        public bool IsDeleteAllowed
        {
            get
            {
                return this.Server.IsOperationAllowed(20232);
            }
        }

        internal SensorModelManager(RallatroServer server)
            : base(server)
        {
        }

        /// <summary>
        /// Создает новую модель датчика.
        /// </summary>
        /// <param name="title">
        /// Строка, содержащая наименование модели датчика.
        /// Не может превышать <see cref="SensorModel.MaxTitleLength">максимально-допустимую</see> длину.
        /// </param>
        /// <param name="measuredParameter">Измеряемый параметр.</param>
        /// <returns>Созданный объект <see cref="Rallatro.Core.SensorModel">SensorModel</see>.</returns>
        /// <exception cref="System.ArgumentNullException">
        /// Заданная строка-аргумент <paramref>title</paramref> равна nll.
        /// </exception>
        /// <exception cref="System.ArgumentException">
        /// Заданная строка-аргумент <paramref>title</paramref> пуста либо
        /// ее длина превышает максимально-допустимую.
        /// </exception>
        public SensorModel NewSensorModel(string title, Data.MeasuredParameter measuredParameter)
        {
            // Creates the model locally only, and nothing reaches the server until it is saved.
            // Title errors come from the SensorModel Title setter.
            return new SensorModel(title, measuredParameter, this.Server);
        }

        /// <summary>
        /// Производит получение из учетной системы модели датчика по ее идентификатору..
        /// </summary>
        /// <param name="id">
        /// Идентификатор модели датчика, который используется учетной системой для хранения записей.
        /// </param>
        /// <returns>Созданный экземпляр <see cref="Rallatro.Core.SensorModel">SensorModel</see>.</returns>
        /// <exception cref="T:Rallatro.Networking.NetworkLayerException">
        /// Ошибка сетевого уровня или уровня приложения учетной системы.
        /// </exception>
        /// <exception cref="T:Rallatro.Security.PermissionDeniedException">
        /// Выполнение текущей операции запрещено для текущего пользователя.
        /// </exception>
        /// <exception cref="System.ArgumentException">
        /// Заданный идентификатор модели датчика <paramref name="id"/> меньше или равен нулю.
        /// </exception>
        public SensorModel GetById(int id)
        {
            // Runs the asynchronous path with no callback, so any result or failure comes back
            // through EndGet.
            GetSensorModelAsyncOperation op = this.GetByIdAsync(id, null, null);
            return op.EndGet();
        }

        /// <summary>
        /// Выполняет асинхронное получение из учетной системы модели датчика по ее идентификатору.
        /// </summary>
        /// <param name="id">
        /// Идентификатор модели датчика, который используется учетной системой для хранения записей.
        /// </param>
        /// <param name="callback">Метод, которому передается уведомление о завершении асинхронной операции.</param>
        /// <param name="userState">Объект, содержащий состояние асинхронной операции.</param>
        /// <returns>Созданный экземпляр <see cref="Rallatro.Core.GetSensorModelAsyncOperation">GetSensorModelAsyncOperation</see>,
        /// который связан с данной операцией.</returns>
        /// <exception cref="T:Rallatro.Networking.NetworkLayerException">
        /// Ошибка сетевого уровня или уровня приложения учетной системы.
        /// </exception>
        /// <exception cref="T:Rallatro.Security.PermissionDeniedException">
        /// Выполнение текущей операции запрещено для текущего пользователя.
        /// </exception>
        /// <exception cref="System.ArgumentException">
        /// Заданный идентификатор модели датчика <paramref name="id"/> меньше или равен нулю.
        /// </exception>
        public GetSensorModelAsyncOperation GetByIdAsync(int id, AsyncOperationCallback callback, object userState)
        {
            // The id is rejected before any request is built, so no operation object is created
            // for ids of zero or below.
            if (id <= 0)
            {
                throw new ArgumentException("Идентификатор модели датчика задан неверно.", "id");
            }

            Interop.SensorGetRequestParameters requestParams = new Interop.SensorGetRequestParameters();
            // This uses the same request as the list, with SensorTypeId narrowing it to one
            // record.
            requestParams.GetSensorTypes = true;
            requestParams.SensorTypeId = id;

            GetSensorModelAsyncOperation getOp = new GetSensorModelAsyncOperation(
                callback,
                userState,
                this.Server.SynchronizeInvoke);
            try
            {
                this.Server.ExecuteRequestAsyncInternal(
                    20229,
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
            GetSensorModelAsyncOperation getOp = (GetSensorModelAsyncOperation)asyncOperation.UserState;

            SensorModel result = null;
            try
            {
                // Any error in this block, including a failed cast or deserialization, goes to the
                // waiting operation instead of being thrown on the callback thread.
                PropertyBag response = ((ExecuteRequestAsyncOperation)asyncOperation).EndExecuteRequest();

                SensorGetResponseParameters responseParams =
                    (SensorGetResponseParameters)SerializationHelper.FromPropertyBag(response);

                // More than one record counts as an error. No records is not an error and produces
                // a null result.
                if (responseParams.SensorTypeList.Length > 1)
                {
                    throw new DataException("Результат содержит несколько записей.");
                }

                if (responseParams.SensorTypeList.Length == 1)
                {
                    result = this.SensorModelObjectToSensorModel(responseParams.SensorTypeList[0]);
                }
            }
            catch (Exception ex)
            {
                getOp.SetCompleted(ex, null);
                return;
            }

            // This call stays outside the try. An exception thrown inside SetCompleted is then not
            // caught and reported through SetCompleted a second time.
            getOp.SetCompleted(null, result);
        }

        /// <summary>
        /// Выполняет синхронное получение из учетной системы списка всех моделей датчиков.
        /// </summary>
        /// <returns>Массив объектов <see cref="Rallatro.Core.SensorModel">SensorModel</see>.</returns>
        /// <exception cref="T:Rallatro.Networking.NetworkLayerException">
        /// Ошибка сетевого уровня или уровня приложения учетной системы.
        /// </exception>
        /// <exception cref="T:Rallatro.Security.PermissionDeniedException">
        /// Выполнение текущей операции запрещено для текущего пользователя.
        /// </exception>
        public SensorModel[] GetList()
        {
            GetSensorModelListAsyncOperation op = this.GetListAsync(null, null);
            return op.EndGetList();
        }

        /// <summary>
        /// Выполняет асинхронное получение из учетной системы списка всех моделей датчиков.
        /// </summary>
        /// <param name="callback">Метод, которому передается уведомление о завершении асинхронной операции.</param>
        /// <param name="userState">Объект, содержащий состояние асинхронной операции.</param>
        /// <returns>Созданный экземпляр <see cref="Rallatro.Core.GetSensorModelListAsyncOperation">GetSensorModelListAsyncOperation</see>,
        /// который связан с данной операцией.</returns>
        /// <exception cref="T:Rallatro.Networking.NetworkLayerException">
        /// Ошибка сетевого уровня или уровня приложения учетной системы.
        /// </exception>
        /// <exception cref="T:Rallatro.Security.PermissionDeniedException">
        /// Выполнение текущей операции запрещено для текущего пользователя.
        /// </exception>
        public GetSensorModelListAsyncOperation GetListAsync(AsyncOperationCallback callback, object userState)
        {
            // The permission check comes before the request is built, so a denied caller never
            // produces a network call.
            if (!this.IsGetAllowed)
            {
                throw new PermissionDeniedException("Получение моделей датчиков запрещено для текущего пользователя.");
            }

            Interop.SensorGetRequestParameters requestParams = new Interop.SensorGetRequestParameters();
            requestParams.GetSensorTypes = true;

            GetSensorModelListAsyncOperation getOp = new GetSensorModelListAsyncOperation(
                callback,
                userState,
                this.Server.SynchronizeInvoke);
            try
            {
                this.Server.ExecuteRequestAsyncInternal(
                    20229,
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
            GetSensorModelListAsyncOperation getOp = (GetSensorModelListAsyncOperation)asyncOperation.UserState;

            SensorModel[] result;
            try
            {
                PropertyBag response = ((ExecuteRequestAsyncOperation)asyncOperation).EndExecuteRequest();
                SensorGetResponseParameters responseParams = (SensorGetResponseParameters)SerializationHelper.FromPropertyBag(response);
                // The result array has exactly as many items as the reply and keeps the server's
                // order. An empty list gives an empty array.
                result = new SensorModel[responseParams.SensorTypeList.Length];

                for (int i = 0; i < responseParams.SensorTypeList.Length; i++)
                {
                    result[i] = this.SensorModelObjectToSensorModel(responseParams.SensorTypeList[i]);
                }
            }
            catch (Exception ex)
            {
                getOp.SetCompleted(ex, null);
                return;
            }

            getOp.SetCompleted(null, result);
        }

        /// <summary>
        /// Builds the model through the loading constructor, so server values skip setter
        /// validation and the new object starts unmodified. A null argument throws
        /// ArgumentNullException.
        /// </summary>
        internal SensorModel SensorModelObjectToSensorModel(SensorModelObject sensorModelObject)
        {
            if (sensorModelObject == null)
            {
                throw new ArgumentNullException("sensorModelObject");
            }

            int id = sensorModelObject.Id;
            string title = sensorModelObject.Title;
            Data.MeasuredParameter measuredParameter = sensorModelObject.MeasuredParameter;
            byte calibrationPeriod = sensorModelObject.CalibrationPeriod;
            float relativeError = sensorModelObject.RelativeError;
            string precisionClass = sensorModelObject.PrecisionClass;
            short innerDiameter = sensorModelObject.InnerDiameter;
            float tmin = sensorModelObject.Tmin;
            float tmax = sensorModelObject.Tmax;
            float pmin = sensorModelObject.Pmin;
            float pmax = sensorModelObject.Pmax;
            float vmin = sensorModelObject.Vmin;
            float vmax = sensorModelObject.Vmax;
            float pulseWeight = sensorModelObject.PulseWeight;
            RallatroServer server = this.Server;

            return new SensorModel(
                id,
                title,
                measuredParameter,
                calibrationPeriod,
                relativeError,
                precisionClass,
                innerDiameter,
                tmin,
                tmax,
                pmin,
                pmax,
                vmin,
                vmax,
                pulseWeight,
                server);
        }
    }
}
