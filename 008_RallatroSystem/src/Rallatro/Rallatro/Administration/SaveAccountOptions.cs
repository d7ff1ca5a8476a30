using Rallatro.Interop;

namespace Rallatro.Administration
{
    /// <summary>
    /// Задает параметры сохранения учетной записи.
    /// </summary>
    public class SaveAccountOptions : Rallatro.SaveOptions
    {
        /// <summary>
        /// Request parameters carried along with the save options for an account.
        /// </summary>
        public AccountEditRequestParameters RequestParameters { get; set; }
    }
}
