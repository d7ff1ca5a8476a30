namespace Rallatro.Interop
{
    public class Viewport
    {
        /// <summary>
        /// Подогнать отчет под слои.
        /// </summary>
        public bool AutoFit { get; set; }

        /// <summary>
        /// The defaults fit the report to one page wide at a scale of 1.0.
        /// </summary>
        public int AutoFitToPagesWidth { get; set; } = 1;
        public float ScaleFactor { get; set; } = 1.0f;
    }
}
