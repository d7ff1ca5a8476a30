using System;
using Rallatro.Interop;

namespace Rallatro.Framework.Interop
{
    /// <summary>
    /// Содержит расширяющие методы для классов организации иерархии компонентов системы (обработки ответов сервера) 
    /// </summary>
    public static class ViewExtensions
    {
        /// <summary>
        /// Метод расширения для класса <see cref="NodeView"/>.
        /// Создает новый экземпляр класса <see cref="Core.Node"/>, который представляет собой производный от него класс в зависимости от типа объекта, заданного переменной view
        /// </summary>
        /// <param name="view">Созданный объект </param>
        /// <param name="server">Соединение с сервером.</param>
        public static Core.Node AsFramework(this NodeView view, RallatroServer server)
        {
            // Only the fields present in the view are copied. Other model fields keep their
            // defaults.
            var m = new Models.Node
            {
                Id = view.Id,
                Title = view.Title,
                Address = view.Address,
                Type = view.Type,
                State = view.State,
                Number = view.Number
            };
            // The view type picks the concrete class: House and PowerSource get their own types,
            // and a plain Node gets the base type.
            switch (view.Type)
            {
                case Core.NodeType.Node:
                    return new Core.Node(m, server);
                case Core.NodeType.House:
                    return new Communal.House(m, server);
                case Core.NodeType.PowerSource:
                    return new Core.PowerSource(m, server);
            }

            // Any other NodeType throws ArgumentOutOfRangeException, with "Type" as the parameter
            // name.
            throw new ArgumentOutOfRangeException("Type");
        }

        /// <summary>
        /// Метод расширения для класса <see cref="MeasurePointView"/>.
        /// Создает новый экземпляр класса <see cref="Core.MeasurePoint"/>
        /// </summary>
        /// <param name="view">Объект, экземпляр класса которого будет создан </param>
        /// <param name="server">Соединение с сервером.</param>
        public static Core.MeasurePoint AsFramework(this MeasurePointView view, RallatroServer server)
        {
            // The view's Number maps to ServiceNumber, and the selected parameter list starts
            // empty.
            var m = new Models.MeasurePoint
            {
                Id = view.Id,
                ServiceNumber = view.Number,
                ServicingStatusId = view.ServicingStatus.Id,
                DeviceId = view.DeviceId,
                Title = view.Title,
                Address = view.Address,
                FullTitle = view.FullTitle,
                NodeId = view.NodeId,
                SelectedParamsList = Array.Empty<Data.DataParameter>(),
                State = view.State,
                SystemType = view.SystemType,
            };

            // A RegularMeasurePoint is created whatever the view's SystemType is.
            return new Core.RegularMeasurePoint(m, new Core.ServicingStatus.ServicingStatus(view.ServicingStatus, server), server);
        }

        /// <summary>
        /// Метод расширения для класса <see cref="EquipmentView"/>.
        /// Создает новый экземпляр класса <see cref="Core.Equipment"/>
        /// </summary>
        /// <param name="view">Объект, экземпляр класса которого будет создан </param>
        /// <param name="server">Соединение с сервером.</param>
        public static Core.Equipment AsFramework(this EquipmentView view, RallatroServer server)
        {
            var m = new Models.Equipment
            {
                Id = view.Id,
                SerialNumber = view.SerialNumber,
            };
            // The equipment model is built from its title only. Only Id and SerialNumber come from
            // the view itself.
            return new Core.Equipment(m, new Core.EquipmentModel(view.Model.Title, server), server);
        }
    }
}
