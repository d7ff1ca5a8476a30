namespace Rallatro.Core
{
    /// <summary>
    /// Данные, хранимые на сервере для оборудования.
    /// </summary>
    public interface IEquipmentData
    {
    }
}
