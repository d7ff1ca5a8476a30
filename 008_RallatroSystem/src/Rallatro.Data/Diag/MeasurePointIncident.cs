using System;

namespace Rallatro.Diag
{
    /// <summary>
    /// Представляет информацию о неисправности состояния измерительного канала точки учета.
    /// </summary>
    public class MeasurePointIncident : Incident
    {
        /// <summary>
        /// Only the identifier is held. The point itself is fetched on demand by GetMeasurePoint.
        /// </summary>
        int measurePointId;

        /// <summary>
        /// Возвращает тип объекта неисправности состояния канала.
        /// </summary>
        public override IncidentObjectType ObjectType
        {
            get { return IncidentObjectType.MeasurePoint; }
        }

        /// <summary>
        /// Возвращает идентификатор точки учета.
        /// </summary>
        public int MeasurePointId
        {
            get { return measurePointId; }
        }

        /// <summary>
        /// Every shared field goes to the base Incident. Only the measure point id is specific to
        /// this subclass.
        /// </summary>
        internal MeasurePointIncident(
            int id,
            int measurePointId,
            IncidentType type,
            DateTime startDate,
            DateTime endDate,
            DateTime diagDate,
            IncidentImportance importance,
            bool isClosed,
            string description,
            string address,
            string objectTitle,
            string shortDesc,
            RallatroServer server)
            : base(id, type, startDate, endDate, diagDate, importance, isClosed, description, address, objectTitle, shortDesc, server)
        {
            this.measurePointId = measurePointId;
        }

        /// <summary>
        /// Возвращает точку учета, к которой относится информация о неисправности состояния измерительного канала.
        /// </summary>
        /// <param name="flags">Флаги, определяющие необходимость загрузки дополнительной информации о точке учета.</param>
        /// <returns>Экземпляр класса <see cref="Rallatro.Core.MeasurePoint">MeasurePoint</see>,
        /// описывающий точку учета, для которой зарегистрирована данная неисправность состояния канала.
        /// </returns>
        public Core.MeasurePoint GetMeasurePoint(Core.MeasurePointInfoFlags flags)
        {
            // Each call makes a new Server.MeasurePoints.GetById request with the given flags, and
            // nothing is kept here. Its permission checks and network exceptions therefore reach
            // the caller. Two calls may return different objects if the point changed on the
            // server in between.
            return this.Server.MeasurePoints.GetById(this.measurePointId, flags);
        }
    }
}
