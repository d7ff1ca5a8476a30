using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;

namespace Rallatro.Core
{
    /// <summary>
    /// Представляет информацию о системах объекта учета.
    /// </summary>
    public class NodeSytemsInformation : INotifyPropertyChanged
    {
        /// <summary>
        /// Событие, возникающее при изменении значения свойства.
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged;

        private readonly Dictionary<SystemType, NodeSystem> _systems;
        /// <summary>
        /// Built once in the constructor from the dictionary values. The dictionary is never
        /// changed afterwards, so the two stay in step.
        /// </summary>
        internal IReadOnlyCollection<NodeSystem> List;

        /// <summary>
        /// Получает холодное водоснабжение.
        /// </summary>
        public NodeSystem ColdWater { get { return _systems[SystemType.ColdWater]; } }

        /// <summary>
        /// Получает горячее водоснабжение.
        /// </summary>
        public NodeSystem HotWater { get { return _systems[SystemType.HotWater]; } }

        /// <summary>
        /// Получает ЦО.
        /// </summary>
        public NodeSystem Heat { get { return _systems[SystemType.Heat]; } }

        /// <summary>
        /// Получает контроль НВ и ГВ.
        /// </summary>
        public NodeSystem Control { get { return _systems[SystemType.Control]; } }

        /// <summary>
        /// Получает электроснабжение.
        /// </summary>
        public NodeSystem Electricity { get { return _systems[SystemType.Electricity]; } }

        /// <summary>
        /// Получает газоснабжение.
        /// </summary>
        public NodeSystem Gas { get { return _systems[SystemType.Gas]; } }

        /// <summary>
        /// Получает пар.
        /// </summary>
        public NodeSystem Steam { get { return _systems[SystemType.Steam]; } }

        /// <summary>
        /// Получает канализациею.
        /// </summary>
        public NodeSystem Sewage { get { return _systems[SystemType.Sewage]; } }
        public bool IsModified {
            get
            {
                // True when any system has changes. Suppliers and other node data are not
                // included.
                return _systems.Values.Any(system => system.IsModified);
            }
        }

        internal NodeSytemsInformation(Node node)
        {
            _systems = new Dictionary<SystemType, NodeSystem>();
            // Systems come from SystemTypeDescriptor.List, not from every SystemType value. A type
            // missing from that list has no entry, and GetSystem throws KeyNotFoundException for
            // it.
            foreach (var item in SystemTypeDescriptor.List)
            {
                var nodeSystem = new NodeSystem(item.System, node);

                // Relays each system's modification event to listeners of this object.
                nodeSystem.PropertyChanged += System_PropertyChanged;

                _systems.Add(item.System, nodeSystem);
            }

            List = new ReadOnlyCollection<NodeSystem>(_systems.Values.ToList());
        }

        private void System_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            if (e.PropertyName != "IsModified")
                return;

            // The original event args are passed on, so the property name stays IsModified while
            // the sender becomes this object.
            PropertyChanged?.Invoke(this, e);
        }

        internal NodeSytemsInformation(Node node, MeasurePoint[] measurePoints)
            : this(node)
        {
            foreach (var item in measurePoints)
            {
                // Every point must be a RegularMeasurePoint, or the cast throws. AddInternal
                // leaves the systems unmodified.
                GetSystem(item.SystemType).AddInternal((RegularMeasurePoint)item);
            }
        }

        /// <summary>
        /// Возвращает систему указанного типа.
        /// </summary>
        public NodeSystem GetSystem(SystemType systemType)
        {
            return _systems[systemType];
        }

        /// <summary>
        /// Возвращает все точки учета для всех систем для узла учета
        /// </summary>
        public RegularMeasurePoint[] GetAllMeasurePoints()
        {
            var items = new List<RegularMeasurePoint>();
            foreach (var system in _systems.Values)
            {
                // Reads the internal lists directly. The result is a new array grouped by system.
                items.AddRange(system.MeasurePointsInternal);
            }
            return items.ToArray();
        }

        internal void SetUnmodified()
        {
            foreach (var item in _systems.Values) item.SetUnmodified();
        }
    }
}
