using System;
using System.Threading.Tasks;
using Rallatro.Core;
using Rallatro.Http;

namespace Rallatro.Communal
{
	/// <summary>
	/// Служит для работы с элементами коммунальной подсистемы.
	/// </summary>
    public sealed class CommunalManager : ServerObject
    {
	    /// <summary>
	    /// The constructor is internal, so managers are created inside this assembly and are always
	    /// bound to a server.
	    /// </summary>
	    internal CommunalManager(RallatroServer server) : base(server) { }

        /// <summary>
        /// Создает новый объект "Дом".
        /// </summary>
	    /// <param name="title">Название дома.</param>
        /// <param name="address">Адрес дома.</param>
        public House NewHouse(string title, string address)
        {
            return new House(title, address, this.Server);
        }

        /// <summary>
        /// Passes String.Empty rather than null, so the house is created with an empty address.
        /// </summary>
        public House NewHouse(string title)
        {
            return this.NewHouse(title, String.Empty);
        }

        /// <summary>
        /// Асинхронно возвращает здание по его идентификатору.
        /// </summary>
        /// <param name="id">Идентификатор здания.</param>
		public async Task<House> GetHouseByIdAsync(int id)
		{
			// The direct cast throws InvalidCastException when the node with this id is not a
			// House. GetHouseById returns null in that case instead.
			return (House)await this.Server.Nodes.GetByIdAsync(id);
		}

		/// <summary>
		/// Асинхронно возвращает здание по его идентификатору.
		/// </summary>
		/// <param name="id">Идентификатор здания.</param>
		/// <param name="flags">Флаги информации, которая должна содержаться в объекте .</param>
		public async Task<House> GetHouseByIdAsync(int id, NodeInfoFlags flags)
		{
			return (House)await this.Server.Nodes.GetByIdAsync(id, flags);
		}

        /// <summary>
        /// Возвращает здание по его идентификатору.
        /// </summary>
        /// <param name="id">Идентификатор здания.</param>
        public House GetHouseById(int id)
        {
            // The "as" cast gives null when the node is not a House, so callers must check the
            // result.
            return this.Server.Nodes.GetById(id) as House;
        }

        /// <summary>
        /// Возвращает здание по его идентификатору.
        /// </summary>
        /// <param name="id">Идентификатор здания.</param>
        /// <param name="flags">Флаги информации, которая должна содержаться в объекте .</param>
        public House GetHouseById(int id, NodeInfoFlags flags)
        {
            return this.Server.Nodes.GetById(id, flags) as House;
        }
    }
}
