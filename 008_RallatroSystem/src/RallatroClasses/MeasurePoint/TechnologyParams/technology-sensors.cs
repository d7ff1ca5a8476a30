using Rallatro.Data;
using System;

namespace Rallatro.Core
{
    /// <summary>
    /// Предоставляет доступ к параметрам технологии для датчика, устанавливаемого на трубопроводе теплосети.
    /// </summary>
    /// <remarks>
    /// При создании нового датчика необходимо указать измеряемый им параметр.
    /// </remarks>
    public class Sensor
    {
        private Equipment _equipment;

        /// <summary>
        /// Set only by the Equipment setter. The constructors leave it false.
        /// </summary>
        internal bool IsModified { get; private set; }

        /// <summary>
        /// Описывает характеристики параметра по энергоресурсам и типу трубопровода.
        /// </summary>
        /// <remarks>
        /// Значение даннго свойства устанавливается при создании объекта.
        /// </remarks>
        public DataParameterDescriptor ParameterDescriptor { get; private set; }

        /// <summary>
        /// Тип параметра.
        /// </summary>
        public DataParameter Parameter
        {
            get
            {
                return ParameterDescriptor.DataParameter;
            }
        }

        /// <summary>
        /// Категория параметра.
        /// </summary>
        public DataParameterCategory ParameterCategory
        {
            get
            {
                return ParameterDescriptor.Category;
            }
        }

        /// <summary>
        /// Возвращает <b>true</b>, если параметр датчика не относится к обратному трубопроводу.
        /// </summary>
        public bool IsSupplyChannel
        {
            get
            {
                // Any pipe other than Return counts as supply, including parameters with no pipe
                // direction, such as V, T and P.
                return ParameterDescriptor.WaterPipe != WaterPipe.Return;
            }
        }

        /// <summary>
        /// Возвращает или устанавливает объект оборудования, к которому привязан текущий датчик.
        /// </summary>
        public Equipment Equipment
        {
            get
            {
                return _equipment;
            }
            set
            {
                _equipment = value;
                IsModified = true;
            }
        }

        /// <summary>
        /// Инициализирует новый экземпляр класса <b>Sensor</b>.
        /// </summary>
        internal Sensor(DataParameter parameter)
            : this(parameter, null)
        { }

        /// <summary>
        /// Инициализирует новый экземпляр класса <b>Sensor</b> и привязывает его к указанному оборудованию.
        /// </summary>
        /// <param name="parameter">Тип параметра, измеряемого датчиком.</param>
        /// <param name="equipment">Объект оборудования, к которому будет привязан создаваемый датчик.</param>
        /// <exception cref="ArgumentOutOfRangeException">Параметр <paramref name="parameter"/> указан неверно.</exception>
        public Sensor(DataParameter parameter, Equipment equipment = null)
        {
            // Only these parameters are allowed. Any other value throws before a descriptor is
            // looked up, so ParameterDescriptor is never set for it.
            if (parameter != DataParameter.V_in && parameter != DataParameter.V_out && parameter != DataParameter.T_in &&
                parameter != DataParameter.T_out && parameter != DataParameter.P_in && parameter != DataParameter.P_out &&
                parameter != DataParameter.V && parameter != DataParameter.P && parameter != DataParameter.T &&
                parameter != DataParameter.I && parameter != DataParameter.IA &&
                parameter != DataParameter.IB && parameter != DataParameter.IC &&
                parameter != DataParameter.U && parameter != DataParameter.UA &&
                parameter != DataParameter.UB && parameter != DataParameter.UC &&
                parameter != DataParameter.P_delta)
                throw new ArgumentOutOfRangeException("parameter", parameter, "Данный параметр не может измерятся датчиком.");

            ParameterDescriptor = DataParameterDescriptor.Get(parameter);
            // The field is assigned directly, so equipment given at construction does not mark the
            // sensor modified.
            _equipment = equipment;
        }
    }
}
