using System.Resources;

namespace Rallatro.Core.LanguageResources
{
    /// <summary>
    /// Строки интерфейса (ресурс Messages.resx): тексты значений перечислений для атрибута LocalizedDescription.
    /// </summary>
    public static class Messages
    {
        private static ResourceManager resourceManager;

        /// <summary>
        /// Диспетчер ресурсов этого класса.
        /// </summary>
        public static ResourceManager ResourceManager
        {
            get
            {
                if (resourceManager == null)
                    resourceManager = new ResourceManager("Rallatro.Core.LanguageResources.Messages", typeof(Messages).Assembly);
                return resourceManager;
            }
        }

        /// <summary>
        /// Активная мощность
        /// </summary>
        public static string DataParameterCategory_ActivePower => ResourceManager.GetString(nameof(DataParameterCategory_ActivePower));

        /// <summary>
        /// Ток
        /// </summary>
        public static string DataParameterCategory_ElectricCurrent => ResourceManager.GetString(nameof(DataParameterCategory_ElectricCurrent));

        /// <summary>
        /// Частота
        /// </summary>
        public static string DataParameterCategory_Frequency => ResourceManager.GetString(nameof(DataParameterCategory_Frequency));

        /// <summary>
        /// Фазовый угол
        /// </summary>
        public static string DataParameterCategory_PhaseAngle => ResourceManager.GetString(nameof(DataParameterCategory_PhaseAngle));

        /// <summary>
        /// Коэффициент мощности
        /// </summary>
        public static string DataParameterCategory_PowerFactor => ResourceManager.GetString(nameof(DataParameterCategory_PowerFactor));

        /// <summary>
        /// Реактивная мощность
        /// </summary>
        public static string DataParameterCategory_ReactivePower => ResourceManager.GetString(nameof(DataParameterCategory_ReactivePower));

        /// <summary>
        /// Напряжение
        /// </summary>
        public static string DataParameterCategory_Voltage => ResourceManager.GetString(nameof(DataParameterCategory_Voltage));

        /// <summary>
        /// Активная электроэнергия
        /// </summary>
        public static string DataParameterDescriptor_ActiveElectricalEnergy => ResourceManager.GetString(nameof(DataParameterDescriptor_ActiveElectricalEnergy));

        /// <summary>
        /// Полная мощность
        /// </summary>
        public static string DataParameterDescriptor_ApparentElectricPower => ResourceManager.GetString(nameof(DataParameterDescriptor_ApparentElectricPower));

        /// <summary>
        /// Реактивная электроэнергия
        /// </summary>
        public static string DataParameterDescriptor_ReactiveElectricalEnergy => ResourceManager.GetString(nameof(DataParameterDescriptor_ReactiveElectricalEnergy));

        /// <summary>
        /// Активная электроэнергия (+) по сумме тарифов
        /// </summary>
        public static string DataParameter_Ap => ResourceManager.GetString(nameof(DataParameter_Ap));

        /// <summary>
        /// Активная электроэнергия (+) по 1-му тарифу
        /// </summary>
        public static string DataParameter_Ap1 => ResourceManager.GetString(nameof(DataParameter_Ap1));

        /// <summary>
        /// Активная электроэнергия (+) по 2-му тарифу
        /// </summary>
        public static string DataParameter_Ap2 => ResourceManager.GetString(nameof(DataParameter_Ap2));

        /// <summary>
        /// Суточное
        /// </summary>
        public static string ElectricPowerAveraging_Daily => ResourceManager.GetString(nameof(ElectricPowerAveraging_Daily));

        /// <summary>
        /// По умолчанию
        /// </summary>
        public static string ElectricPowerAveraging_Default => ResourceManager.GetString(nameof(ElectricPowerAveraging_Default));

        /// <summary>
        /// Получасовое
        /// </summary>
        public static string ElectricPowerAveraging_HalfHourly => ResourceManager.GetString(nameof(ElectricPowerAveraging_HalfHourly));

        /// <summary>
        /// Часовое
        /// </summary>
        public static string ElectricPowerAveraging_Hourly => ResourceManager.GetString(nameof(ElectricPowerAveraging_Hourly));

        /// <summary>
        /// Ошибка
        /// </summary>
        public static string NodeState_Error => ResourceManager.GetString(nameof(NodeState_Error));

        /// <summary>
        /// Неизвестно
        /// </summary>
        public static string NodeState_None => ResourceManager.GetString(nameof(NodeState_None));

        /// <summary>
        /// Норма
        /// </summary>
        public static string NodeState_Normal => ResourceManager.GetString(nameof(NodeState_Normal));

        /// <summary>
        /// Предупреждение
        /// </summary>
        public static string NodeState_Warning => ResourceManager.GetString(nameof(NodeState_Warning));

        /// <summary>
        /// ХВС
        /// </summary>
        public static string SystemType_ColdWater => ResourceManager.GetString(nameof(SystemType_ColdWater));

        /// <summary>
        /// Электроснабжение
        /// </summary>
        public static string SystemType_Electricity => ResourceManager.GetString(nameof(SystemType_Electricity));

        /// <summary>
        /// Газоснабжение
        /// </summary>
        public static string SystemType_Gas => ResourceManager.GetString(nameof(SystemType_Gas));

        /// <summary>
        /// Теплоснабжение
        /// </summary>
        public static string SystemType_Heat => ResourceManager.GetString(nameof(SystemType_Heat));

        /// <summary>
        /// ГВС
        /// </summary>
        public static string SystemType_HotWater => ResourceManager.GetString(nameof(SystemType_HotWater));

        /// <summary>
        /// Не определено
        /// </summary>
        public static string SystemType_None => ResourceManager.GetString(nameof(SystemType_None));

        /// <summary>
        /// Водоотведение
        /// </summary>
        public static string SystemType_Sewage => ResourceManager.GetString(nameof(SystemType_Sewage));

        /// <summary>
        /// Пароснабжение
        /// </summary>
        public static string SystemType_Steam => ResourceManager.GetString(nameof(SystemType_Steam));
    }
}
