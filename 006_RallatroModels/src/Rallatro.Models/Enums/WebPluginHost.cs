namespace Rallatro.Interop
{
    /// <summary>
    /// Место веб-интерфейса, где показывается действие плагина.
    /// </summary>
    public enum WebPluginHost
    {
        /// <summary>
        /// Карточка узла учёта.
        /// </summary>
        Node = 0,

        /// <summary>
        /// Карточка точки учёта.
        /// </summary>
        MeasurePoint = 1,

        /// <summary>
        /// Главное меню.
        /// </summary>
        Menu = 2,
    }
}
