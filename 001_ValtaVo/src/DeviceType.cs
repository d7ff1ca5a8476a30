namespace Rallatro.Plugins.ValtaVo
{
    /// <summary>
    /// Тип устройства
    /// </summary>
    public enum DeviceType
    {
        /// <summary>
        /// Эльф
        /// </summary>
        Elf,

        /// <summary>
        /// Карат
        /// </summary>
        Karat
    }
}
