/*
 * Models one editable balance group: a title, head and child measure point collections, and nested
 * groups, and each collection is built with a reference back to this group. The creating
 * constructor validates the title through its setter, while the loading constructors assign it
 * directly. SaveCore turns the group into an Id-only wire model and sends it to create or update
 * depending on IsNewRecord. SaveCore and DeleteCore both first check the manager's edit
 * permission. GetDataAsync fetches balance figures for a period and copies the record lists into
 * read-only collections.
 */
namespace Rallatro.Core
{
    using System;
    using Models;
    using System.Linq;
    using System.Threading.Tasks;
    using Analysis;
    using System.Collections.Generic;
    using System.Collections.ObjectModel;
    using Interop;
    using Http.Core;
    using Data;
    using BalanceGroupRecord = Rallatro.Analysis.BalanceGroupRecord;

    /// <summary>
    /// Представляет балансовую группу.
    /// </summary>
    public sealed class BalanceGroup : EditableRecord
    {
        /// <summary>
        /// The Title setter enforces this bound, so a 200-character title is accepted and a
        /// 201-character one throws.
        /// </summary>
        public const int MaxTitleLength = 200;

        private string title;

        #region Properties

        /// <summary>
        /// Возвращает или задает наименование группы.
        /// </summary>
        public string Title
        {
            get { return this.title; }
            set
            {
                // The deleted-state check runs before any value check.
                this.EnsureNotDeleted();

                if (value == null)
                {
                    throw new System.ArgumentNullException(nameof(value));
                }

                // Empty strings are rejected separately from null through ThrowHelper, but
                // whitespace-only titles pass.
                if (value.Length == 0)
                {
                    ThrowHelper.ThrowEmptyValueException(nameof(value));
                }

                if (value.Length > MaxTitleLength)
                {
                    throw new System.ArgumentException($"Длина наименования не может превышать {MaxTitleLength} символов.", nameof(value));
                }

                // The field is written and the record marked modified only after every check has
                // passed.
                this.title = value;
                this.SetModified();
            }
        }

        /// <summary>
        /// Возвращает коллекцию головных точек учета.
        /// </summary>
        public BalanceGroupMeasurePointCollection HeadMeasurePoints { get; private set; }

        /// <summary>
        /// Возвращает коллекцию дочерних точек учета.
        /// </summary>
        public BalanceGroupMeasurePointCollection ChildMeasurePoints { get; private set; }

        /// <summary>
        /// Возвращает коллекцию вложенных балансовых групп.
        /// </summary>
        public NestedBalanceGroupCollection NestedGroups { get; private set; }

        #endregion

        #region Constructors & destructor

        internal BalanceGroup(string title, RallatroServer server) : base(server)
        {
            // This goes through the Title setter, so a null, empty or overlong title throws before
            // any collection is created.
            this.Title = title;
            this.HeadMeasurePoints = new BalanceGroupMeasurePointCollection(this);
            this.ChildMeasurePoints = new BalanceGroupMeasurePointCollection(this);
            this.NestedGroups = new NestedBalanceGroupCollection(this);
            this.SetModified();
        }

        internal BalanceGroup(int id, string title, MeasurePoint[] headMeasurePoints, MeasurePoint[] childMeasurePoints, RallatroServer server) : base(id, server)
        {
            // This writes the field directly, skipping the setter's checks and SetModified, so a
            // title loaded from the server is taken as it is.
            this.title = title;
            this.HeadMeasurePoints = new BalanceGroupMeasurePointCollection(this, headMeasurePoints);
            this.ChildMeasurePoints = new BalanceGroupMeasurePointCollection(this, childMeasurePoints);
            // Nested groups start empty here; BalanceGroupManager fills them through AddRange once
            // every group in a response exists.
            this.NestedGroups = new NestedBalanceGroupCollection(this);
        }

        internal BalanceGroup(int id, string title, MeasurePoint[] headMeasurePoints, MeasurePoint[] childMeasurePoints, BalanceGroup[] nestedGroups, RallatroServer server) : this(id, title, headMeasurePoints, childMeasurePoints, server)
        {
            // Replaces the empty nested collection made by the chained constructor with one
            // holding the given groups.
            this.NestedGroups = new NestedBalanceGroupCollection(this, nestedGroups);
        }

        #endregion

        #region Methods

        protected override Task<BaseSaveResponseParameters> SaveCore(SaveOptions options)
        {
            // Permission is read from the server's balance group manager on every save, before the
            // model is built, so a denied user never reaches the client call.
            if (!this.Server.BalanceGroups.IsEditAllowed)
            {
                throw new PermissionDeniedException("Редактирование балансовых групп запрещено для текущего пользователя.");
            }

            // The wire model carries only Ids for measure points and nested groups, in the order
            // of each collection.
            var model = new Models.BalanceGroup
            {
                Id = this.Id,
                Title = this.Title,
                HeadMeasurePoints = this.HeadMeasurePoints.Select(n => n.Id).ToArray(),
                ChildMeasurePoints = this.ChildMeasurePoints.Select(n => n.Id).ToArray(),
                NestedGroups = this.NestedGroups.Select(n => n.Id).ToArray(),
            };

            // IsNewRecord picks the endpoint: existing records go to UpdateBalanceGroup and new
            // ones to CreateBalanceGroup.
            if (!this.IsNewRecord)
            {
                return this.Client.UpdateBalanceGroup(model);
            }
            else
            {
                return this.Client.CreateBalanceGroup(model);
            }
        }

        protected override Task DeleteCore(bool force)
        {
            // This is the same permission gate as in SaveCore.
            if (!this.Server.BalanceGroups.IsEditAllowed)
            {
                throw new PermissionDeniedException("Редактирование балансовых групп запрещено для текущего пользователя.");
            }

            return this.Client.DeleteBalanceGroup(Id.ToId());
        }

        /// <summary>
        /// Возвращает балансовые данные для указанного параметра за указанный период от точек учета, входящих в эту группу.
        /// </summary>
        /// <param name="dataType">
        /// Тип данных.
        /// </param>
        /// <param name="startDate">
        /// Начало периода.
        /// </param>
        /// <param name="endDate">
        /// Конец периода.
        /// </param>
        /// <returns>
        /// Балансовые данные.
        /// </returns>
        public async Task<BalanceGroupData> GetDataAsync(DeviceDataType dataType, DateTime startDate, DateTime endDate)
        {
            // The request sends this group's Id with the data type and period. The response totals
            // and imbalances are copied unchanged, and only the two record lists are converted.
            var response = await Client.GetBalanceGroupData(Id.ToId(), dataType, startDate, endDate).ConfigureAwait(false);

            return new BalanceGroupData
            {
                HeadConsumption = ConvertBalanceGroupRecordToFrameworkCollection(response.HeadConsumption),
                GroupConsumption = ConvertBalanceGroupRecordToFrameworkCollection(response.GroupConsumption),
                TotalHeadConsumption = response.TotalHeadConsumption,
                TotalGroupConsumption = response.TotalGroupConsumption,
                Imbalance = response.Imbalance,
                AbsoluteImbalance = response.AbsoluteImbalance,
                SelectedParameters = response.SelectedParameters
            };
        }

        /// <summary>
        /// Copies each interop record field by field into the Analysis record type; an empty input
        /// gives an empty read-only collection.
        /// </summary>
        private static ReadOnlyCollection<BalanceGroupRecord> ConvertBalanceGroupRecordToFrameworkCollection(
            IEnumerable<Interop.BalanceGroupRecord> recordList)
        {
            var result = new List<BalanceGroupRecord>();

            foreach (var item in recordList)
            {
                result.Add(new BalanceGroupRecord
                {
                    Title = item.Title,
                    Address = item.Address,
                    Data = item.Data,
                    NodeId = item.NodeId,
                    RoomId = item.RoomId
                });
            }

            // The result wraps an array, so callers cannot add or remove records.
            return new ReadOnlyCollection<BalanceGroupRecord>(result.ToArray());
        }

        #endregion

        #region Object overrides

        /// <summary>
        /// Возвращает наименование балансовой группы.
        /// </summary>
        /// <returns>
        /// Наименование балансовой группы.
        /// </returns>
        public override string ToString() => Title;

        #endregion
    }
}
