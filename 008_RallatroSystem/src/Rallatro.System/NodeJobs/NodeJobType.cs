using System.Threading.Tasks;
using Rallatro.Http;
using Rallatro.Interop;

namespace Rallatro.Core
{
    /// <summary>
    /// Класс описывает тип работ для оборудования управления созданием записей для журнала работ для оборудования.
    /// Для получения этого объекта следует обращаться к методам NewNodeJobType и GetNodeJobTypeListAsync свойства NodeJobs текущего сервера.
    /// </summary>
    public sealed class NodeJobType : EditableRecord
    {
		/// <summary>
		/// Title is editable. IsSystem is read-only and comes from the server model.
		/// </summary>
		private readonly Models.NodeJobType _model;

        /// <summary>
        /// Наименование типа работ.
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

        /// <summary>
        /// Если true - то это системный тип работ.
        /// </summary>
        public bool IsSystem
        {
            get
            {
                return _model.IsSystem;
            }
        }

        internal NodeJobType(Models.NodeJobType model, RallatroServer server)
            : base(model.Id, server)
        {
			_model = model;
        }

        /// <summary>
        /// Creates an unsaved type. The title is not validated, so null or empty are kept as given.
        /// </summary>
        internal NodeJobType(string title, RallatroServer server)
            : base(server)
        {
            _model = new Models.NodeJobType { Title = title };;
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
				return Client.CreateNodeJobType(_model);
			}
			
			return Client.UpdateNodeJobType(_model);
		}

		protected override Task DeleteCore(bool force)
		{
			// The id is passed as is, and the force flag is not sent.
			return Client.DeleteNodeJobType(Id);
		}
	}
}
