using Rallatro.Core;
using Rallatro.Data;
using Rallatro.Diag;
using Rallatro.Models;
using Rallatro.Models.Annotations;
using Rallatro.Utils;
using Incident = Rallatro.Models.Incident;

namespace Rallatro.Interop
{
    public class IncidentView : IUniqueObject
    {
        /// <summary>
        /// Taken from the wrapped incident, so reading Id throws if Incident is null.
        /// </summary>
        public int Id
        {
            get
            {
                return Incident.Id;
            }
        }

        /// <summary>
        /// ИС
        /// </summary>
        public Incident Incident { get; set; }

        /// <summary>
        /// Название сервисной компании
        /// </summary>
        public string ServiceCompanyTitle { get; set; }

        /// <summary>
        /// Имя инженера сервисной компании, устранявшего причину ИС
        /// </summary>
        public string ServicemanName { get; set; }

        /// <summary>
        /// Тип системы для точки учета
        /// </summary>
        public SystemType? MeasurePointSystemType { get; set; }

        /// <summary>
        /// Название типа ИС
        /// </summary>
        public string IncidentTypeDescription { get; set; }

        /// <summary>
        /// Информация о связанном оборудовании
        /// </summary>
        public string DeviceDescription { get; set; }

        public IncidentView(Incident incident)
        {
            Incident = incident;
            // Dereferences incident, so a null argument throws here. The description is computed
            // once. Assigning Incident later does not refresh it.
            IncidentTypeDescription = incident.IncidentType.GetDescription();
        }
    }
}
