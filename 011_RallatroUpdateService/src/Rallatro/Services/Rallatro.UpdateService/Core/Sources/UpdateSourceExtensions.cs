namespace Rallatro.UpdateService.Core.Sources
{
    static class UpdateSourceExtensions
    {
        /// <summary>
        /// Истина, если это пре-релиз ЛЭРС УЧЕТ.
        /// </summary>
        public static bool IsPreRelease(this UpdateSource source)
        {
            // False for null and for any source that is not UpdateSourceRallatro.
            var rallatro = source as UpdateSourceRallatro;
            return rallatro != null && rallatro.IsPreRelease;
        }
    }
}
