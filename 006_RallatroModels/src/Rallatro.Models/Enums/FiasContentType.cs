namespace Rallatro.Interop
{
    /// <summary>
    /// Тип записи адресного объекта ФИАС.
    /// </summary>
    public enum FiasContentType
    {
        /// <summary>
        /// Другое.
        /// </summary>
        Other = 0,

        /// <summary>
        /// Район.
        /// </summary>
        Area = 1,

        /// <summary>
        /// Город/Населённый пункт.
        /// </summary>
        Locality = 2,

        /// <summary>
        /// Улица.
        /// </summary>
        Street = 3,

        /// <summary>
        /// Дом.
        /// </summary>
        House = 4,

        /// <summary>
        /// Местоположение.
        /// </summary>
        Location = 5,
    }
}
