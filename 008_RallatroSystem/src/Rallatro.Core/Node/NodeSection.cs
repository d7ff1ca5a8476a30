/*
 * Wraps a node's section as an editable record. Each setter writes into the private model and
 * reports the changed property name through SetModified, and measure-point setters first check the
 * point, then keep both the object and its Id in the model. SaveCore copies the record Id and the
 * room list into the model and picks a create or update call on NodeSectionsClient; DeleteCore
 * deletes by Id. Rooms stays null until LoadRoomsAsync fills it for a house node, and until then
 * saving sends an empty room list.
 */
using Rallatro.Http.Api;
using Rallatro.Communal;
using Rallatro.Interop;
using Rallatro.Models.Annotations;
using System;
using System.Linq;
using System.Threading.Tasks;

namespace Rallatro.Core.Nodes
{
    [DocIgnore]
    public class NodeSection : EditableRecord
    {
        /// <summary>
        /// Holds the scalar properties and the measure-point Ids; the measure-point objects live in
        /// the private fields beside each property.
        /// </summary>
        private readonly Models.NodeSection _model;

        /// <summary>
        /// Получает объект, к которому относится секция
        /// </summary>
        public Node Node { get; private set; }

        /// <summary>
        /// Комнаты в секции
        /// </summary>
        public RoomCollection Rooms { get; private set; }

        /// <summary>
        /// Возвращает или задает наименование секции
        /// </summary>
        public string Title
        {
            get => _model.Title;
            set
            {
                // Null is rejected before the model changes, so a failed assignment leaves Title
                // and the modified state untouched.
                _model.Title = value ?? throw new ArgumentNullException(nameof(value));
                SetModified(nameof(Title));
            }
        }

        /// <summary>
        /// Возвращает или задает тип схемы присоединения
        /// </summary>
        public HeatSystemConnectionType HeatSystemConnectionType
        {
            get => _model.HeatSystemType;
            set
            {
                _model.HeatSystemType = value;
                SetModified(nameof(HeatSystemConnectionType));
            }
        }

        /// <summary>
        /// True only when the matching property holds an object; assigning null to the point makes
        /// these false.
        /// </summary>
        public bool HasHeatMeasurePoint => HeatMeasurePoint != null;

        public bool HasColdWaterMeasurePoint => ColdWaterMeasurePoint != null;

        public bool HasHotWaterMeasurePoint => HotWaterMeasurePoint != null;

        public bool HasHeatRechargeMeasurePoint => HeatRechargeMeasurePoint != null;

        public bool HasHotWaterRechargeMeasurePoint => HotWaterRechargeMeasurePoint != null;

        /// <summary>
        /// Получает или задает тепловой узел учета
        /// </summary>
        public MeasurePoint HeatMeasurePoint
        {
            get => _heatMeasurePoint;
            set
            {
                // Validation runs before any assignment, so a rejected point leaves the object,
                // the model Id and the modified state unchanged; null passes and clears both the
                // object and the Id.
                EnsureMeasurePointCanBeUsedInSection(value);
                _heatMeasurePoint = value;
                _model.HeatMeasurePointId = value?.Id;
                SetModified(nameof(HeatMeasurePoint));
            }
        }
        private MeasurePoint _heatMeasurePoint;

        /// <summary>
        /// Получает или задает узел учета ГВС
        /// </summary>
        public MeasurePoint HotWaterMeasurePoint
        {
            get => _hotWaterMeasurePoint;
            set
            {
                EnsureMeasurePointCanBeUsedInSection(value);
                _hotWaterMeasurePoint = value;
                _model.HotWaterMeasurePointId = value?.Id;
                SetModified(nameof(HotWaterMeasurePoint));
            }
        }
        private MeasurePoint _hotWaterMeasurePoint;

        /// <summary>
        /// Получает или задает узел учета ХВС
        /// </summary>
        public MeasurePoint ColdWaterMeasurePoint
        {
            get => _coldWaterMeasurePoint;
            set
            {
                EnsureMeasurePointCanBeUsedInSection(value);
                _coldWaterMeasurePoint = value;
                _model.ColdWaterMeasurePointId = value?.Id;
                SetModified(nameof(ColdWaterMeasurePoint));
            }
        }
        private MeasurePoint _coldWaterMeasurePoint;

        /// <summary>
        /// Получает или задает порядковый номер
        /// </summary>
        public byte OrderNumber
        {
            get => _model.OrderNumber;
            set
            {
                _model.OrderNumber = value;
                SetModified(nameof(OrderNumber));
            }
        }

        /// <summary>
        /// Получает или задает идентификатор типового отчета, ассоциированного с секцией
        /// </summary>
        public int? ReportTemplateId
        {
            get => _model.ReportTemplateId;

            set
            {
                _model.ReportTemplateId = value;
                SetModified(nameof(ReportTemplateId));
            }
        }

        /// <summary>
        /// Получает или задает точку учета, отслеживающую небаланс по СО
        /// </summary>
        public MeasurePoint HeatRechargeMeasurePoint
        {
            get => _heatRechargeMeasurePoint;
            set
            {
                EnsureMeasurePointCanBeUsedInSection(value);
                _heatRechargeMeasurePoint = value;
                _model.HeatRechargeMeasurePointId = value?.Id;
                SetModified(nameof(HeatRechargeMeasurePoint));
            }
        }
        private MeasurePoint _heatRechargeMeasurePoint;

        /// <summary>
        /// Получает или задает точку учета, отслеживающую небаланс по ГВС
        /// </summary>
        public MeasurePoint HotWaterRechargeMeasurePoint
        {
            get => _hotWaterRechargeMeasurePoint;
            set
            {
                EnsureMeasurePointCanBeUsedInSection(value);
                _hotWaterRechargeMeasurePoint = value;
                _model.HotWaterRechargeMeasurePointId = value?.Id;
                SetModified(nameof(HotWaterRechargeMeasurePoint));
            }
        }
        private MeasurePoint _hotWaterRechargeMeasurePoint;

        public MeasurePoint ElectricityMeasurePoint
        {
            get => _electricMeasurePoint;
            set
            {
                EnsureMeasurePointCanBeUsedInSection(value);
                _electricMeasurePoint = value;
                _model.ElectricityMeasurePointId = value?.Id;
                SetModified(nameof(ElectricityMeasurePoint));
            }
        }
        private MeasurePoint _electricMeasurePoint;

        /// <summary>
        /// Получает или задает резервную точку учета потребления электроэнергии
        /// </summary>
        public MeasurePoint BackupElectricityMeasurePoint
        {
            get => _backupElectricMeasurePoint;
            set
            {
                EnsureMeasurePointCanBeUsedInSection(value);
                _backupElectricMeasurePoint = value;
                _model.BackupElectricityMeasurePointId = value?.Id;
                SetModified(nameof(BackupElectricityMeasurePoint));
            }
        }
        private MeasurePoint _backupElectricMeasurePoint;

        /// <summary>
        /// Получает или задает значение, указывающее, находится ли ГВС в секции в открытой системе теплоснабжения.
        /// </summary>
        public bool IsOpenSystem
        {
            get => _model.IsOpenSystem;
            set
            {
                _model.IsOpenSystem = value;
                SetModified(nameof(IsOpenSystem));
            }
        }

        /// <summary>
        /// For a section not yet on the server: the model gets Id 0 and the node's Id, which
        /// CreateSectionAsync later receives.
        /// </summary>
        public NodeSection(Node node)
            : base(node.Server)
        {
            Node = node ?? throw new ArgumentNullException(nameof(node));
            _model = new Models.NodeSection
            {
                NodeId = node.Id,
                Id = 0
            };
            // Set through the properties rather than the model, so a new section already carries
            // modifications for both; 255 is the largest byte value, and NodeSectionCollection
            // renumbers sections from 1 when they are added.
            OrderNumber = 255;
            ReportTemplateId = 64;
        }

        /// <summary>
        /// For a section loaded from the server; the measure-point properties start null, as only
        /// their Ids are in the model.
        /// </summary>
        public NodeSection(Models.NodeSection model, Node node)
            : base(model.Id, node.Server)
        {
            Node = node ?? throw new ArgumentNullException(nameof(node));
            _model = model ?? throw new ArgumentNullException(nameof(model));
        }

        protected override Task<BaseSaveResponseParameters> SaveCore(SaveOptions options)
        {
            // The record Id is copied into the model before each request, so the body carries the
            // current Id.
            _model.Id = Id;

            // Rooms are sent only for a house whose rooms were loaded; otherwise an empty array is
            // sent, not null.
            if ((Rooms == null) || (Node.Type != NodeType.House))
            {
                _model.Rooms = Array.Empty<Models.Room>();
            }
            else
            {
                _model.Rooms = Rooms.Select(x => x.GetModel()).ToArray();
            }

            var client = new NodeSectionsClient(Client);
            // New records are created under the owning node's Id; existing ones are updated by
            // their own Id.
            if (IsNewRecord)
            {
                return client.CreateSectionAsync(_model.NodeId, _model);
            }
            return client.UpdateSectionAsync(_model.Id, _model);
        }

        protected override Task DeleteCore(bool force)
        {
            // Keeps the model Id in step with the record, as SaveCore does, before the delete
            // request.
            _model.Id = Id;
            return new NodeSectionsClient(Client).DeleteSectionAsync(Id);
        }

        /// <summary>
        /// Null passes so properties can be cleared. A point of another node is refused by
        /// comparing the node Id with the point model's NodeId, and a point still flagged as new is
        /// refused, since the section model stores only the point's Id.
        /// </summary>
        private void EnsureMeasurePointCanBeUsedInSection(MeasurePoint measurePoint)
        {
            if (measurePoint == null)
            {
                return;
            }

            if (Node.Id != measurePoint.Model.NodeId)
            {
                throw new InvalidOperationException($"Точка учёта {measurePoint.Title} не принадлежит объекту {Node.FullTitle}");
            }

            if (measurePoint.IsNewRecord)
            {
                throw new InvalidOperationException("В секции можно добавлять только точки учёта, создание которых завершено.");
            }
        }

        /// <summary>
        /// Sections match on Id, Title and OrderNumber together; two unsaved sections with Id 0,
        /// the same title and order number 3 compare equal. List lookups such as
        /// NodeSectionCollection.Remove and IndexOf use this. Other objects go to base.Equals.
        /// </summary>
        public override bool Equals(object obj)
        {
            if (obj is NodeSection section)
            {
                return (this.Id == section.Id)
                    && (this.Title == section.Title)
                    && (this.OrderNumber == section.OrderNumber);
            }
            return base.Equals(obj);
        }

        public override int GetHashCode()
        {
            // Uses only Id, which equal sections always share, so the hash agrees with Equals.
            return this.Id;
        }

        /// <summary>
        /// Only for a house node. House rooms are refreshed first so the lookup below sees current
        /// rooms, then Rooms is replaced by a new collection; an unsaved section (Id 0 or less)
        /// returns with it empty.
        /// </summary>
        public async Task LoadRoomsAsync()
        {
            if (Node.Type != NodeType.House)
            {
                throw new InvalidOperationException("Операция разрешена только для жилого дома.");
            }

            var house = (House)Node;

            await house.RefreshAsync(NodeInfoFlags.Rooms);
            Rooms = new RoomCollection(house);

            var client = new NodeSectionsClient(Client);

            if (Id <= 0)
            {
                return;
            }
            // The section's room list comes from the server; each entry is matched by Id against
            // the house rooms, and entries with no match are skipped.
            var info = await client.GetSectionWithInfoAsync(Id);
            if (info.NodeSection.Rooms == null)
            {
                return;
            }

            foreach (var sectionRoom in info.NodeSection.Rooms)
            {
                var room = house.Rooms.FirstOrDefault(x => x.Id == sectionRoom.Id);
                if (room != null)
                {
                    Rooms.Add(room);
                }
            }

            // Rooms just loaded are marked unmodified so they do not count as user edits.
            Rooms.SetUnmodified();
        }

        public override string ToString() => Title;
    }
}
