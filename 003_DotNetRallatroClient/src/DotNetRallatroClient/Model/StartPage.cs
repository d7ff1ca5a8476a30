/*
 * Byte-backed start page choice with values 0 to 5 pinned explicitly; None has an empty
 * description, and the others carry Russian page titles.
 */
using System.ComponentModel;

namespace Rallatro
{
    public enum StartPage : byte
    {
        [Description("")]
        None = 0,

        [Description("Объекты учета")]
        NodeList = 1,

        [Description("Точки учета")]
        MeasurePointList = 2,

        [Description("Мнемосхемы")]
        Map = 3,

        [Description("Личный кабинет жильца")]
        TenantOffice = 4,

        [Description("Сводка текущих")]
        SummaryCurrentsMonitor = 5
    }

}
