using Rallatro.Http;
using System.Linq;
using System.Collections.Generic;
using System.Threading.Tasks;
using System;

namespace Rallatro.Divisions
{
    /// <summary>
    /// Предоставляет набор методов для работы с объектом "Подразделение".
    /// </summary>
    public class DivisionManager : ServerObject
    {
        internal DivisionManager(RallatroServer server)
           : base(server)
        {
        }

        /// <summary>
        /// Создает экземпляр класса <see cref="Division"/> с заданным именем.
        /// </summary>
        /// <param name="title">Имя подразделения.</param>
        public Division NewDivision(string title)
        {
            return new Division(title, Server);
        }

        /// <summary>
        /// Получает массив всех подразделений, доступных для текущего пользователя (с учетом привязок).
        /// </summary>
        public Task<Division[]> GetListAsync()
        {
            // A null id loads every division visible to the user.
            return GetListAsync(null);
        }

        /// <summary>
        /// Получает подразделение по идентификатору.
        /// </summary>
        public async Task<Division> GetById(int id)
        {
            // The id branch of GetListAsync always builds a one-element array, so First returns
            // the requested division.
            return (await GetListAsync(id).ConfigureAwait(false)).First();
        }

        /// <summary>
        /// A null id requests the full list; any other value requests that single division only.
        /// </summary>
        private async Task<Division[]> GetListAsync(int? id)
        {
            Models.Division[] divisions;
            if (id != null)
            {
                var model = await Client.GetDivisionById(id.Value).ConfigureAwait(false);
                divisions = new[] { model };
            }
            else
            {
                divisions = await Client.GetDivisions().ConfigureAwait(false);
            }
            // Each server model is wrapped in its own Division bound to this server.
            var list = new List<Division>(divisions.Length);
            foreach (var item in divisions)
            {
                list.Add(new Division(item, Server));
            }
            return list.ToArray();
        }
    }
}
