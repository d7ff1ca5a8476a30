using Rallatro.Models;
using System;
using RallatroUtils = Rallatro.Utils;

namespace Rallatro.Core
{
    /// <summary>
    /// Представляет модификацию модели оборудования.
    /// </summary>
    public sealed class EquipmentModelModification : ServerUniqueObject
    {
        /// <summary>Максимальная длина комментария.</summary>
        public const int MaxCommentLength = 1000;

        /// <summary>Максимальная длина класса точности.</summary>
        public const int MaxPrecisionClassLength = 4;

        /// <summary>
        /// This is the object sent to the server. Every setter writes straight into it, and
        /// SaveCore reads it through this property.
        /// </summary>
        internal Models.EquipmentModelModification BaseModel { get; private set; }

        /// <summary>
        /// Any setter sets this, even one that writes an unchanged value. It is cleared only
        /// through SetUnmodified.
        /// </summary>
        public bool IsModified { get; private set; }

        /// <summary>
        /// Модификация является стандартной (не удаляется и не редактируется). Присутствует только в уже
        /// созданных модельных рядах.
        /// </summary>
        public bool IsSystem => BaseModel.IsSystem;

        /// <summary>
        /// Комментарий. Длина не должна превышать 1000 символов.
        /// </summary>
        public string Comment
        {
            get => BaseModel.Comment;
            set
            {
                if (value == null)
                    throw new ArgumentNullException(nameof(value));

                if (value.Length > MaxCommentLength)
                    throw new ArgumentException($"Длина комментария не может превышать {MaxCommentLength} символов.", nameof(value));

                BaseModel.Comment = value;
                SetModified();
            }
        }

        /// <summary>
        /// Класс точности. Длина не должна превышать 4 символола.
        /// </summary>
        public string PrecisionClass
        {
            get => BaseModel.PrecisionClass;
            set
            {
                if (value == null)
                    throw new ArgumentNullException(nameof(value));

                // The limit is four characters, so "0,25" is accepted and "0,025" throws.
                if (value.Length > MaxPrecisionClassLength)
                    throw new ArgumentException($"Длина класса точности не может превышать {MaxPrecisionClassLength} символов.", nameof(value));

                BaseModel.PrecisionClass = value;
                SetModified();
            }
        }

        /// <summary>
        /// Номинальный диаметр (мм).
        /// </summary>
        public short NominalDiameter
        {
            get
            {
                return BaseModel.NominalDiameter;
            }
            set
            {
                // Zero is allowed. SaveCore writes 0 here when the model is not a flow sensor.
                if (value < 0)
                    throw new ArgumentException("Значение не может быть отрицательным.", nameof(value));

                BaseModel.NominalDiameter = value;
                SetModified();
            }
        }

        /// <summary>
        /// Относительная погрешность измерений.
        /// </summary>
        public float RelativeError
        {
            get
            {
                return BaseModel.RelativeError;
            }
            set
            {
                // Zero is allowed; negative values throw.
                if (value < 0)
                    throw new ArgumentException("Значение не может быть отрицательным.", nameof(value));

                BaseModel.RelativeError = value;
                SetModified();
            }
        }

        /// <summary>
        /// Нижняя граница диапазона измерений температуры (°C).
        /// </summary>
        public float TempSensorMin
        {
            get => BaseModel.TempSensorMin;
            set
            {
                // There is no range check here. SaveCore resets both temperature bounds to 0 when
                // the model is not a temperature sensor.
                BaseModel.TempSensorMin = value;
                SetModified();
            }
        }

        /// <summary>
        /// Верхняя граница диапазона измерений температуры (°C).
        /// </summary>
        public float TempSensorMax
        {
            get => BaseModel.TempSensorMax;
            set
            {
                BaseModel.TempSensorMax = value;
                SetModified();
            }
        }

        /// <summary>
        /// Нижняя граница диапазона измерений давления (кПа).
        /// </summary>
        public float PressSensorMin
        {
            get => BaseModel.PressSensorMin;
            set
            {
                BaseModel.PressSensorMin = value;
                SetModified();
            }
        }

        /// <summary>
        /// Верхняя граница диапазона измерений давления(кПа).
        /// </summary>
        public float PressSensorMax
        {
            get => BaseModel.PressSensorMax;
            set
            {
                BaseModel.PressSensorMax = value;
                SetModified();
            }
        }

        /// <summary>
        /// Нижняя граница диапазона измерений расхода (м<span style="vertical-align:super">3</span>/ч или пользовательские единицы измерения).
        /// </summary>
        public float FlowSensorMin
        {
            get => BaseModel.FlowSensorMin;
            set
            {
                BaseModel.FlowSensorMin = value;
                SetModified();
            }
        }

        /// <summary>
        /// Верхняя граница диапазона измерений расхода (м<span style="vertical-align:super">3</span>/ч или пользовательские единицы измерения).
        /// </summary>
        public float FlowSensorMax
        {
            get => BaseModel.FlowSensorMax;
            set
            {
                BaseModel.FlowSensorMax = value;
                SetModified();
            }
        }

        /// <summary>
        /// Длина измерительного участка (мм).
        /// </summary>
        public float MeasureLength
        {
            get => BaseModel.MeasureLength;
            set
            {
                BaseModel.MeasureLength = value;
                SetModified();
            }
        }

        /// <summary>
        /// Номинальная статическая характеристика.
        /// </summary>
        public string NominalStaticCharacteristic
        {
            get => BaseModel.NominalStaticCharacteristic;
            set
            {
                // Unlike Comment and PrecisionClass, this setter does not refuse null.
                BaseModel.NominalStaticCharacteristic = value;
                SetModified();
            }
        }

        /// <summary>
        /// Коэффициент преобразования.
        /// </summary>
        public float TransformationRatio
        {
            get => BaseModel.TransformationRatio;
            set
            {
                // SaveCore resets this to 0 unless the model is a current or voltage transformer.
                BaseModel.TransformationRatio = value;
                SetModified();
            }
        }

        /// <summary>
        /// Нижняя граница диапазона измерений перепада давления (кПа).
        /// </summary>
        public float PressDropSensorMin
        {
            get => BaseModel.PressDropSensorMin;
            set
            {
                BaseModel.PressDropSensorMin = value;
                SetModified();
            }
        }

        /// <summary>
        /// Верхняя граница диапазона измерений перепада давления (кПа).
        /// </summary>
        public float PressDropSensorMax
        {
            get => BaseModel.PressDropSensorMax;
            set
            {
                BaseModel.PressDropSensorMax = value;
                SetModified();
            }
        }

        public string Title
        {
            get => BaseModel.Title;
            set
            {
                BaseModel.Title = value;
                SetModified();
            }
        }

        /// <summary>
        /// The strings start empty, which matches the non-null rule of the Comment and
        /// PrecisionClass setters. The id is assigned later through SetIdentifier, after the owning
        /// model is created.
        /// </summary>
        public EquipmentModelModification(RallatroServer server) : base(server)
        {
            BaseModel = new Models.EquipmentModelModification
            {
                Comment = string.Empty,
                NominalStaticCharacteristic = string.Empty,
                PrecisionClass = string.Empty
            };
        }

        /// <summary>
        /// The given model is wrapped by reference, so edits go into that same object.
        /// </summary>
        internal EquipmentModelModification(Models.EquipmentModelModification model, RallatroServer server) : base(model.Id, server)
        {
            BaseModel = model;
        }

        private void SetModified()
        {
            IsModified = true;
        }

        internal void SetUnmodified()
        {
            IsModified = false;
        }

        /// <summary>
        /// EquipmentModel.ProcessSaveResponseData calls this with the id returned for a newly
        /// created modification.
        /// </summary>
        internal void SetIdentifier(int id) => AssignIdentifier(id);

        public override string ToString() => BaseModel.ToString();
    }
}
