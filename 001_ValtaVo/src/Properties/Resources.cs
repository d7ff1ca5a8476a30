using System.Drawing;

namespace Rallatro.Plugins.ValtaVo.Properties
{
    /// <summary>
    /// Ресурсы модуля.
    /// </summary>
    internal static class Resources
    {
        /// <summary>
        /// Значок пункта меню «Импорт данных с пульта Луч-МК» (пустой, 16x16).
        /// </summary>
        internal static Bitmap beam
        {
            get { return new Bitmap(16, 16); }
        }
    }
}
