/*
 * Lists the field of activity of a legal entity, each member with a Description giving its Russian
 * display text; None is 0, so an unset field reads as None.
 */
using System.ComponentModel;

namespace Rallatro.Activation
{
    /// <summary>
    ///     Сфера деятельности юридического лица.
    /// </summary>
    public enum ActivityField
    {
        [Description("Не задана")]
        None,
        [Description("Энергоснабжающая организация")]
        EnergySupplyCompany,
        [Description("Сервисная организация")]
        ServiceCompany,
        [Description("Энергосбыт")]
        EnergySaleCompany,
        [Description("Управляющая компания")]
        ManagementCompany,
        [Description("Производственное предприятие")]
        ManufacturingCompany
    }
}
