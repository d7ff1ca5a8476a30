/*
 * Holds a poll port group title on the client side and saves or deletes the group on the server.
 * The title setter checks the record's deleted state before writing and then reports the change by
 * property name. Saving sends a model built from the current Id and Title.
 */
using System.Threading.Tasks;
using Rallatro.Http;
using Rallatro.Interop;

namespace Rallatro.Poll
{
    /// <summary>
    /// Представляет группу портов опроса.
    /// </summary>
    public class PollPortGroup : EditableRecord
    {
        private string _title;

        /// <summary>
        /// Возвращает или задает наименование группы.
        /// </summary>
        public string Title
        {
            get { return _title; }
            set
            {
                EnsureNotDeleted();
                _title = value;
                // The property name is passed so the base record can note which value changed.
                SetModified(nameof(Title));
            }
        }

        internal PollPortGroup(string title, RallatroServer server) : base(server)
        {
            _title = title;
        }

        internal PollPortGroup(int id, string title, RallatroServer server) : base(id, server)
        {
            _title = title;
        }

        /// <inheritdoc />
        protected override Task<BaseSaveResponseParameters> SaveCore(SaveOptions options)
        {
            var model = new Models.PollPortGroup { Id = Id, Title = Title };
            // IsNewRecord picks the call, so a group not yet stored is created and a stored one is
            // updated under its Id.
            return IsNewRecord ? Client.CreatePollPortGroup(model) : Client.UpdatePollPortGroup(model);
        }

        /// <inheritdoc />
        protected override Task DeleteCore(bool force)
        {
            return Client.DeletePollPortGroup(Id);
        }
    }
}
