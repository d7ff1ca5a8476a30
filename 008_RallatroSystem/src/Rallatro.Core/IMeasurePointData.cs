namespace Rallatro.Core
{
    /// <summary>
    /// Данные точки учета, хранимые на сервере.
    /// </summary>
    public interface IMeasurePointData
    {
    }
}
