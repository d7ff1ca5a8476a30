using System.ComponentModel;

namespace Rallatro.Administration
{
    /// <summary>
    /// Системная учетная запись.
    /// </summary>
    public enum SystemAccount 
    {
        /// <summary>
        /// Запись не задана.
        /// </summary>
        None = 0,

        /// <summary>
        /// Администратор.
        /// </summary>
        [DescriptionAttribute("Администратор")] 
        Administrator = 1,

        /// <summary>
        /// Служба опроса.
        /// </summary>
        [DescriptionAttribute("Служба опроса")] 
        PollHost = 2,
    }  
}
