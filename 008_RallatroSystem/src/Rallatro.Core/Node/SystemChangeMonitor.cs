/*
 * Keeps a node's loaded measure-point systems in step with server-side measure-point changes. The
 * constructor subscribes to the server's MeasurePointChanged event and Dispose unsubscribes; until
 * Dispose is called the server event keeps a reference to the monitor. Each notification is
 * ignored unless the node's Systems information has been loaded, and is then routed to update, add
 * or remove logic by operation type.
 */
using System;
using System.Linq;

namespace Rallatro.Core.Nodes
{
    /// <summary>
    /// Отслеживает изменения систем ИПУ и КПУ в реальном времени
    /// </summary>
    public class SystemChangeMonitor : IDisposable
    {
        private Node _node;

        private RallatroServer Server => _node.Server;

        private NodeSytemsInformation NodeSystems => _node.Systems;

        /// <summary>
        /// Конструктор монитора системы учета
        /// </summary>
        public SystemChangeMonitor(Node node)
        {
            _node = node ?? throw new ArgumentNullException(nameof(node));
            // Refused for an unsaved node; the handler re-checks this on each event as well.
            if (node.IsNewRecord)
            {
                throw new InvalidOperationException("Отслеживание изменений возможно только для созданного объекта учёта.");
            }

            Server.MeasurePoints.MeasurePointChanged += MeasurePoints_MeasurePointChanged;
        }

        public void Dispose()
        {
            Server.MeasurePoints.MeasurePointChanged -= MeasurePoints_MeasurePointChanged;
        }

        private void MeasurePoints_MeasurePointChanged(object sender, MeasurePointChangedEventArgs e)
        {
            // Without loaded Systems information there are no lists to keep in step, so the change
            // is ignored.
            if (_node.IsNewRecord || !_node.AvailableInfo.HasFlag(NodeInfoFlags.Systems))
            {
                return;
            }

            switch (e.Operation)
            {
                case Common.EntityOperationType.Updated:
                    // Only regular measure points are placed in systems; other types are ignored
                    // for new and updated events, while deletions are handled by Id alone.
                    if (e.MeasurePoint is RegularMeasurePoint)
                    {
                        ProcessUpdatedMeasurePoint((RegularMeasurePoint)e.MeasurePoint);
                    }
                    break;

                case Common.EntityOperationType.New:
                    if (e.MeasurePoint is RegularMeasurePoint)
                    {
                        ProcessNewMeasurePoint((RegularMeasurePoint)e.MeasurePoint);
                    }
                    break;

                case Common.EntityOperationType.Deleted:
                    ProcessDeletedMeasurePoint(e.MeasurePointId);
                    break;
            }
        }

        /// <summary>
        /// The first system holding the Id is used. Example: point 17 moves from node 5 to node 8.
        /// A monitor on node 5 finds it, sees NodeId 8 and removes it; a monitor on node 8 does not
        /// find it and adds it to the system for its SystemType.
        /// </summary>
        private void ProcessUpdatedMeasurePoint(RegularMeasurePoint measurePoint)
        {
            bool found = false;

            foreach (var system in NodeSystems.List)
            {
                var existsMeasurePoint = system.MeasurePoints.FirstOrDefault(x => x.Id == measurePoint.Id);
                if (existsMeasurePoint != null)
                {
                    if (measurePoint.NodeId == _node.Id)
                    {
                        system.UpdateMeasurePoint(existsMeasurePoint, measurePoint);
                    }
                    else
                    {
                        system.RemoveInternal(existsMeasurePoint);
                    }
                    found = true;
                    break;
                }
            }

            if (!found && measurePoint.NodeId == _node.Id)
            {
                NodeSystems.GetSystem(measurePoint.SystemType).NewInternal(measurePoint);
            }
        }

        private void ProcessDeletedMeasurePoint(int measurePointId)
        {
            foreach (var system in NodeSystems.List)
            {
                var existsMeasurePoint = system.MeasurePoints.FirstOrDefault(x => x.Id == measurePointId);
                if (existsMeasurePoint != null)
                {
                    system.RemoveInternal(existsMeasurePoint);
                    return;
                }
            }
        }

        private void ProcessNewMeasurePoint(RegularMeasurePoint measurePoint)
        {
            if (measurePoint.NodeId == _node.Id)
            {
                NodeSystems.GetSystem(measurePoint.SystemType).NewInternal(measurePoint);
            }
        }
    }
}
