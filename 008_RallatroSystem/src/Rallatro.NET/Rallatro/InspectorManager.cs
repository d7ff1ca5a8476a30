using Rallatro.Administration;
using Rallatro.Http.Inventory;
using Rallatro.Interop;
using System;
using System.Linq;
using System.Threading.Tasks;

namespace Rallatro.Core
{
    /// <summary>
    /// Предоставляет методы для управления инспекторами
    /// </summary>
    public sealed class InspectorManager : ServerObject
    {
        /// <summary>
        /// Возвращает значение, разрешено ли клиенту вносить изменения в состав зарегистрированных инспекторов
        /// </summary>
        public bool IsEditAllowed
        {
            // The permission is queried on every read rather than cached.
            get { return Server.IsPermissionGranted(AccessRight.EditInspector); }
        }

        /// <summary>
        /// Создаёт экземпляр класса
        /// </summary>
        /// <param name="server">Сервер</param>
        internal InspectorManager(RallatroServer server)
            : base(server)
        {

        }


        /// <summary>
        /// Создаёт нового инспектора
        /// </summary>
        /// <param name="name">ФИО инспектора</param>
        /// <returns>новый инспектор</returns>
        public Inspector NewInspector(string name)
        {
            // No permission check or request happens here. The edit permission is checked only
            // when the new inspector is saved.
            return new Inspector(name, Server);
        }

        /// <summary>
        /// Асинхронно возвращает инспектора по его идентификатору.
        /// Если инспектор с заданным идентификатором не найден, возвращает null.
        /// </summary>
        /// <param name="id">Идентификатор инспектора</param>
        /// <returns>инспектор</returns>
        public async Task<Inspector> GetByIdAsync(int id)
        {
            // Zero and negative ids are rejected before any request.
            if (id <= 0)
                throw new ArgumentException("Идентификатор инспектора задан неверно.", nameof(id));

            Models.Interop.Inventory.GetInspectorResponseParameters response = await Client.GetInspector(id).ConfigureAwait(false);
            Inspector inspector = null;

            // No inspector in the response means not found, and the method returns null.
            if (response.Inspector != null)
            {
                Supplier supplier = new Supplier(response.Supplier, Server);
                inspector = new Inspector(response.Inspector, supplier, Server);
            }

            return inspector;
        }

        /// <summary>
        /// Асинхронно возвращает список зарегистрированных инспекторов
        /// </summary>
        /// <returns>список инспекторов</returns>
        public async Task<Inspector[]> GetListAsync()
        {
            Models.Interop.Inventory.GetInspectorListResponseParameters response = await Client.GetInspectorsList().ConfigureAwait(false);
            // Suppliers are keyed by Id. ToDictionary throws on a duplicate supplier Id.
            // Inspectors that share a SupplierId share one Supplier instance.
            var suppliers = response.Suppliers.ToDictionary(key => key.Id, value => new Supplier(value, Server));
            // An inspector whose SupplierId is missing from the supplier list makes the indexer
            // throw KeyNotFoundException.
            return response.Inspectors.Select(x => new Inspector(x, suppliers[x.SupplierId], Server)).ToArray();
        }
    }
}
