namespace Rallatro.Core
{
    using Models;

    /// <summary>
    /// Представляет адаптер канала связи.
    /// </summary>
    public class Adapter : ServerUniqueObject
    {
        #region Properties

        /// <summary>
        /// Возвращает идентификатор адаптера.
        /// </summary>
        public AdapterModel Model => (AdapterModel)this.Id;

        /// <summary>
        /// Возвращает наименование адаптера.
        /// </summary>
        public string Title { get; private set; }

        /// <summary>
        /// Set only by the constructor, so it stays fixed for the adapter's lifetime.
        /// </summary>
        public bool IsAddressRequired { get; private set; }

        #endregion

        #region Constructors & destructor

        /// <summary>
        /// The model value is also the object id passed to the base, so Model and Id always convert
        /// into each other.
        /// </summary>
        internal Adapter(AdapterModel model, string title, bool isAddressRequired, RallatroServer server)
            : base((int)model, server)
        {
            this.Title = title;
            this.IsAddressRequired = isAddressRequired;
        }

        #endregion

        #region Object overrides

        /// <summary>
        /// Возвращает наименование адаптера.
        /// </summary>
        /// <returns>
        /// Наименование адаптера.
        /// </returns>
        public override string ToString() => this.Title;

        #endregion
    }
}
