/*
 * Identifies built-in account groups with explicit values 1 to 5 (administrators, servicemen,
 * operators, guests, tenants) and 0 for none.
 */
using System.ComponentModel;

namespace Rallatro.Administration
{
    public enum SystemAccountGroup
    {
        None = 0,
        [Description("Администраторы")]
        Administrators = 1,
        [Description("Обслуживающие")]
        Servicemen = 2,
        [Description("Диспетчеры")]
        Operators = 3,
        [Description("Посетители")]
        Guests = 4,
        [Description("Жильцы")]
        Tenants = 5
    }
}
