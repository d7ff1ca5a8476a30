// File: Core/SensorModel.cs
using System;

using Rallatro.Security;
using Rallatro.Serialization;

namespace Rallatro.Core
{
    /// <summary>
    /// Представляет модель датчика в учетной системе.
    /// </summary>
    public sealed class SensorModel: EditableRecord
    {
        /// <summary>
        /// Максимально-допустимая длина наименования модели датчика.
        /// </summary>
        public const int MaxTitleLength = 100;

        /// <summary>
        /// Максимально-допустимая длина класса точности.
        /// </summary>
        public const int MaxPrecisionClassLength = 4;

        /// <summary>
        /// Backing fields hold the model's current values. Setters change them only after the
        /// record is checked as not deleted, and the loading constructor fills them directly.
        /// </summary>
        private string title;
        private Data.MeasuredParameter measuredParameter;
        private byte calibrationPeriod;
        private float relativeError;
        /// <summary>
        /// Starts as an empty string, so a model created through the short constructor has a
        /// precision class of length zero until one is set.
        /// </summary>
        private string precisionClass = "";
        private short innerDiameter;
        private float tmin;
        private float tmax;
        private float pmin;
        private float pmax;
        private float vmin;
        private float vmax;
        private float pulseWeight;

        /// <summary>
        /// Возвращает или задает наименование модели датчика.
        /// </summary>
        public string Title
        {
            get
            {
                return this.title;
            }
            set
            {
                // Every setter in this class calls EnsureNotDeleted first, so no field of a
                // deleted model can change, even when the new value would fail validation.
                this.EnsureNotDeleted();

                // The checks run in order: null first, then empty, then too long. A 101-character
                // title fails the third check because MaxTitleLength is 100, and a 100-character
                // title passes.
                if (value == null)
                {
                    throw new ArgumentNullException("value");
                }

                if (value.Length == 0)
                {
                    throw new ArgumentException("Наименование не может быть пустым.", "value");
                }

                if (value.Length > MaxTitleLength)
                {
                    throw new ArgumentException(
                        string.Format("Длина наименования не может превышать {0} символов.", MaxTitleLength),
                        "value");
                }

                // The field is written before SetModified, so the modified state is set only when
                // all three checks have passed.
                this.title = value;
                this.SetModified();
            }
        }

        /// <summary>
        /// Возвращает или задает измеряемый параметр.
        /// </summary>
        public Data.MeasuredParameter MeasuredParameter
        {
            get
            {
                return this.measuredParameter;
            }
            set
            {
                // Any value of the parameter is accepted here. Which pressure and volume limits
                // are sent on save depends on this value.
                this.EnsureNotDeleted();
                this.measuredParameter = value;
                this.SetModified();
            }
        }

        /// <summary>
        /// Возвращает или задает межповерочный интервал.
        /// </summary>
        public byte CalibrationPeriod
        {
            get
            {
                return this.calibrationPeriod;
            }
            set
            {
                // A byte holds 0 through 255, so no range check is needed beyond the type itself.
                this.EnsureNotDeleted();
                this.calibrationPeriod = value;
                this.SetModified();
            }
        }

        /// <summary>
        /// Возвращает или задает относительную погрешность.
        /// </summary>
        public float RelativeError
        {
            get
            {
                return this.relativeError;
            }
            set
            {
                this.EnsureNotDeleted();
                this.relativeError = value;
                this.SetModified();
            }
        }

        /// <summary>
        /// Возвращает или задает класс точности.
        /// </summary>
        public string PrecisionClass
        {
            get
            {
                return this.precisionClass;
            }
            set
            {
                this.EnsureNotDeleted();

                // Only the length is checked, against MaxPrecisionClassLength of 4. A
                // four-character value is accepted and a five-character value throws before the
                // field changes.
                if (value.Length > MaxPrecisionClassLength)
                {
                    throw new ArgumentException(
                        string.Format("Длина класса точности не может превышать {0} символов.", MaxPrecisionClassLength),
                        "value");
                }

                this.precisionClass = value;
                this.SetModified();
            }
        }

        /// <summary>
        /// Возвращает или задает внутренний диаметр.
        /// </summary>
        public short InnerDiameter
        {
            get
            {
                return this.innerDiameter;
            }
            set
            {
                // The diameter is a short and is sent unchanged on save, whatever the measured
                // parameter.
                this.EnsureNotDeleted();
                this.innerDiameter = value;
                this.SetModified();
            }
        }

        /// <summary>
        /// Возвращает или задает минимальную температуру.
        /// </summary>
        public float Tmin
        {
            get
            {
                return this.tmin;
            }
            set
            {
                // Temperature limits are not compared with each other, so Tmin may be set above
                // Tmax. Both are always sent on save.
                this.EnsureNotDeleted();
                this.tmin = value;
                this.SetModified();
            }
        }

        /// <summary>
        /// Возвращает или задает максимальную температуру.
        /// </summary>
        public float Tmax
        {
            get
            {
                return this.tmax;
            }
            set
            {
                this.EnsureNotDeleted();
                this.tmax = value;
                this.SetModified();
            }
        }

        /// <summary>
        /// Возвращает или задает минимальное давление.
        /// </summary>
        public float Pmin
        {
            get
            {
                return this.pmin;
            }
            set
            {
                // The pressure limits are stored for any parameter, but SaveCore sends them only
                // when the measured parameter is Press or Volume.
                this.EnsureNotDeleted();
                this.pmin = value;
                this.SetModified();
            }
        }

        /// <summary>
        /// Возвращает или задает максимальное давление.
        /// </summary>
        public float Pmax
        {
            get
            {
                return this.pmax;
            }
            set
            {
                this.EnsureNotDeleted();
                this.pmax = value;
                this.SetModified();
            }
        }

        /// <summary>
        /// Возвращает или задает минимальный объем.
        /// </summary>
        public float Vmin
        {
            get
            {
                return this.vmin;
            }
            set
            {
                // The volume limits are stored for any parameter, but SaveCore sends them only
                // when the measured parameter is Volume.
                this.EnsureNotDeleted();
                this.vmin = value;
                this.SetModified();
            }
        }

        /// <summary>
        /// Возвращает или задает максимальный объем.
        /// </summary>
        public float Vmax
        {
            get
            {
                return this.vmax;
            }
            set
            {
                this.EnsureNotDeleted();
                this.vmax = value;
                this.SetModified();
            }
        }

        /// <summary>
        /// Возвращает или задает вес импульса.
        /// </summary>
        public float PulseWeight
        {
            get
            {
                return this.pulseWeight;
            }
            set
            {
                this.EnsureNotDeleted();
                this.pulseWeight = value;
                this.SetModified();
            }
        }

        /// <summary>
        /// This constructor builds an unsaved model. It assigns through the properties, so a null,
        /// empty or over-long title throws here. It then calls SetModified so the new model is
        /// marked for saving.
        /// </summary>
        internal SensorModel(string title, Data.MeasuredParameter measuredParameter, RallatroServer server)
            : base(server)
        {
            this.Title = title;
            this.MeasuredParameter = measuredParameter;
            this.SetModified();
        }

        /// <summary>
        /// This constructor rebuilds a model from stored data. It writes the fields directly, so it
        /// skips the title and precision-class checks and does not call SetModified.
        /// </summary>
        internal SensorModel(
            int id,
            string title,
            Data.MeasuredParameter measuredParameter,
            byte calibrationPeriod,
            float relativeError,
            string precisionClass,
            short innerDiameter,
            float tmin,
            float tmax,
            float pmin,
            float pmax,
            float vmin,
            float vmax,
            float pulseWeight,
            RallatroServer server)
            : base(id, server)
        {
            this.title = title;
            this.measuredParameter = measuredParameter;
            this.calibrationPeriod = calibrationPeriod;
            this.relativeError = relativeError;
            this.precisionClass = precisionClass;
            this.innerDiameter = innerDiameter;
            this.tmin = tmin;
            this.tmax = tmax;
            this.pmin = pmin;
            this.pmax = pmax;
            this.vmin = vmin;
            this.vmax = vmax;
            this.pulseWeight = pulseWeight;
        }

        /// <summary>
        /// Выполняет асинхронное сохранение модели датчика в учетной системе.
        /// </summary>
        /// <param name="callback">Метод, которому передается уведомление о завершении асинхронной операции.</param>
        /// <param name="userState">Объект, содержащий состояние асинхронной операции.</param>
        /// <returns>Объект, связанный с данной операцией.</returns>
        protected override SaveAsyncOperation SaveCore(AsyncOperationCallback callback, object userState)
        {
            // Permission is checked before the request is built. A new record needs creation
            // rights and an existing one needs edit rights. A denied check throws
            // PermissionDeniedException and sends nothing.
            if (this.IsNewRecord)
            {
                if (!this.Server.SensorModels.IsNewAllowed)
                {
                    throw new PermissionDeniedException("Создание моделей датчиков запрещено для текущего пользователя.");
                }
            }
            else if (!this.Server.SensorModels.IsEditAllowed)
            {
                throw new PermissionDeniedException("Изменение моделей датчиков запрещено для текущего пользователя.");
            }

            Interop.SensorEditRequestParameters requestParams = new Interop.SensorEditRequestParameters();
            // Id is set only for an existing record. For a new record it keeps its default, and
            // request 20230 creates the model.
            if (!this.IsNewRecord)
            {
                requestParams.Id = this.Id;
            }

            requestParams.Title = this.Title;
            requestParams.MeasuredParameterId = this.MeasuredParameter;
            requestParams.CalibrationPeriod = this.CalibrationPeriod;
            requestParams.RelativeError = this.RelativeError;
            requestParams.PrecisionClass = this.PrecisionClass;
            requestParams.Tmin = this.Tmin;
            requestParams.Tmax = this.Tmax;

            // Pressure limits are sent only for Press or Volume models, and zeros are sent for
            // every other parameter. For example, a Press model with Pmin 1 and Pmax 16 sends 1
            // and 16 but sends Vmin and Vmax as 0. The fields on this object keep their stored
            // values.
            if (requestParams.MeasuredParameterId == Data.MeasuredParameter.Press
                || requestParams.MeasuredParameterId == Data.MeasuredParameter.Volume)
            {
                requestParams.Pmin = this.Pmin;
                requestParams.Pmax = this.Pmax;
            }
            else
            {
                requestParams.Pmin = 0f;
                requestParams.Pmax = 0f;
            }

            // Volume limits are sent only for Volume models. A Volume model therefore sends both
            // its pressure and volume limits.
            if (requestParams.MeasuredParameterId == Data.MeasuredParameter.Volume)
            {
                requestParams.Vmin = this.Vmin;
                requestParams.Vmax = this.Vmax;
            }
            else
            {
                requestParams.Vmin = 0f;
                requestParams.Vmax = 0f;
            }

            requestParams.InnerDiameter = this.InnerDiameter;
            requestParams.PulseWeight = this.PulseWeight;

            // The returned operation is created before the request. It is passed as the request's
            // user state so that DefaultSaveCallback can complete it when the server answers.
            SaveAsyncOperation saveOp = new SaveAsyncOperation(callback, userState, this.Server.SynchronizeInvoke);
            try
            {
                // The request codes match the operation codes in SensorModelManager: 20230 for
                // IsNewAllowed and 20231 for IsEditAllowed. The code chosen here must stay in line
                // with the permission checked above.
                int requestId = this.IsNewRecord ? 20230 : 20231;
                this.Server.ExecuteRequestAsyncInternal(
                    requestId,
                    SerializationHelper.ToPropertyBag(requestParams),
                    new AsyncOperationCallback(this.DefaultSaveCallback),
                    saveOp);
            }
            catch
            {
                // If starting the request throws, the operation is cleaned up and the same
                // exception is rethrown. The caller then gets the exception and never receives an
                // operation object.
                saveOp.Cleanup();
                throw;
            }

            return saveOp;
        }

        /// <summary>
        /// Выполняет асинхронное удаление модели датчика из учетной системы.
        /// </summary>
        /// <param name="force">Признак принудительного удаления.</param>
        /// <param name="callback">Метод, которому передается уведомление о завершении асинхронной операции.</param>
        /// <param name="userState">Объект, содержащий состояние асинхронной операции.</param>
        /// <returns>Объект, связанный с данной операцией.</returns>
        protected override DeleteAsyncOperation DeleteCore(bool force, AsyncOperationCallback callback, object userState)
        {
            // Deleting needs delete rights whether or not the record is new. The check runs before
            // any request object is created.
            if (!this.Server.SensorModels.IsDeleteAllowed)
            {
                throw new PermissionDeniedException("Удаление моделей датчиков запрещено для текущего пользователя.");
            }

            Interop.BaseDeleteRequestParameters requestParams = new Interop.BaseDeleteRequestParameters();
            // Only the identifier is sent. Code 20232 matches the operation code that
            // SensorModelManager.IsDeleteAllowed checks.
            requestParams.Id = this.Id;

            // As with saving, the operation is created first and given to DefaultDeleteCallback as
            // user state, and it is cleaned up if sending fails.
            DeleteAsyncOperation deleteOp = new DeleteAsyncOperation(callback, userState, this.Server.SynchronizeInvoke);
            try
            {
                this.Server.ExecuteRequestAsyncInternal(
                    20232,
                    SerializationHelper.ToPropertyBag(requestParams),
                    new AsyncOperationCallback(this.DefaultDeleteCallback),
                    deleteOp);
            }
            catch
            {
                deleteOp.Cleanup();
                throw;
            }

            return deleteOp;
        }

        /// <summary>
        /// Возвращает строковое представление объекта.
        /// </summary>
        /// <returns>Строковое представление объекта.</returns>
        public override string ToString()
        {
            // Returns the title field as stored, so lists show a model by its name. For a model
            // from the loading constructor, this is the raw value from the server.
            return this.title;
        }
    }
}
