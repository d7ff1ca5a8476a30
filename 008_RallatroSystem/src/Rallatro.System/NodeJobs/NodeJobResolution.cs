using System.Threading.Tasks;
using Rallatro.Http.Core;
using Rallatro.Interop;

namespace Rallatro.Core
{
    /// <summary>
    /// Класс описывает резолюцию работы для оборудования управления созданием записей для журнала работ для оборудования.
    /// Для получения этого объекта следует обращаться к методам NewResolution и GetResolutionList свойства NodeJobs текущего сервера.
    /// </summary>
    public sealed class NodeJobResolution : EditableRecord
    {
		/// <summary>
		/// Title is the only editable field. It is stored in this model and sent as a whole on
		/// save.
		/// </summary>
		private readonly Models.NodeJobResolution _model;

        /// <summary>
        /// Название резолюции.
        /// </summary>
        public string Title
        {
            get
            {
                return _model.Title;
            }
            set
            {
                _model.Title = value;
                SetModified();
            }
        }
		

        internal NodeJobResolution(Models.NodeJobResolution model, RallatroServer server)
            : base(model.Id, server)
        {
			_model = model;
        }

        /// <summary>
        /// Creates an unsaved resolution. The title is not validated, so null or empty are kept as
        /// given.
        /// </summary>
        internal NodeJobResolution(string title, RallatroServer server)
            : base(server)
        {
			_model = new Models.NodeJobResolution { Title = title };
        }

        /// <summary>
        /// Представляет объект в виде строки.
        /// </summary>
        /// <returns>Строка, представляющая объект.</returns>
        public override string ToString()
        {
            return Title;
        }

		protected override Task<BaseSaveResponseParameters> SaveCore(SaveOptions options)
		{
			this.EnsureNotDeleted();
			// The record's Id is copied into the model before both create and update.
			_model.Id = Id;
			if (IsNewRecord)
			{
                return Client.CreateNodeJobResolution(_model);
			}
			return Client.UpdateNodeJobResolution(_model);
		}

		protected override Task DeleteCore(bool force)
		{
			// Unlike NodeJob and NodeJobType, the force flag is passed on to the server here.
			return Client.DeleteNodeJobResolution(Id.ToId(), force);
		}
	}
}
