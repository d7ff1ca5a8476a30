/*
 * Builds the names of the tables in a report DataSet and links those tables with DataRelations.
 * Each name comes from an enum description through EnumUtils.GetDescription, so changing a
 * description renames both tables and relations. The public AddRelations is the entry point: it
 * clears all relations, links the fixed parent tables, and then calls three private steps in
 * order: calculated tables, supplier tables, and a scan over every table. The scan finds tables by
 * substring matches against names from the Get...TableName helpers, so those helpers and the
 * matching must stay in step. Every relation is made with createConstraints false, so no unique or
 * foreign key constraints are added.
 */
using System;
using System.Data;
using Rallatro.Utils;

namespace Rallatro.Reports
{
    /// <summary>
    /// Вспомогательные методы для работы с отчетами.
    /// </summary>
    public static class NodeReportUtils
    {
        /// <summary>
        /// Типы энергоресурсов.
        /// </summary>
        public static readonly Rallatro.Core.SystemType[] SystemTypes = new Rallatro.Core.SystemType[] { Rallatro.Core.SystemType.Heat, Rallatro.Core.SystemType.HotWater, Rallatro.Core.SystemType.ColdWater, Rallatro.Core.SystemType.Steam, Rallatro.Core.SystemType.Gas, Rallatro.Core.SystemType.Electricity };

        /// <summary>
        /// Возвращает имя таблицы, содержащей архивные данные (архивы за период для отчетов по группе узлов или узлу с архивными данными).
        /// </summary>
        public static string ArchiveParentTableName { get { return "ArchiveParent"; } }

        /// <summary>
        /// Возвращает имя таблицы с итоговыми данными по всем энергоресурсам для архива.
        /// </summary>
        public static string NodeSummaryConsumptionTableName { get { return "NodeSummaryConsumption"; } }

        /// <summary>
        /// Возвращает имя таблицы с расчетными данными (полученными в результате расчетов расходов и потерь теплоносителя).
        /// </summary>
        public static string CalculatedValuesParentTableName { get { return "CalculatedValuesParent"; } }

        /// <summary>
        /// Возвращает имя таблицы с архивными расчетными данными (полученными в результате расчетов расходов и потерь теплоносителя).
        /// </summary>
        public static string CalculatedValuesArchiveParentTableName { get { return "CalculatedValuesArchiveParent"; } } 

        /// <summary>
        /// Возвращает имя таблицы расчетных расходов.
        /// </summary>
        public static string EstimatedConsumptionParentTableName { get { return Rallatro.Utils.EnumUtils.GetDescription(Common.TableDataType.EstimatedConsumption); } }

        /// <summary>
        /// Возвращает имя таблицы аварийных расходов.
        /// </summary>
        public static string ContingencyConsumptionParentTableName { get { return Rallatro.Utils.EnumUtils.GetDescription(Common.TableDataType.ContingencyConsumption); } }
        
        /// <summary>
        /// Возвращает имя таблицы значений без приборов учета.
        /// </summary>
        public static string WithoutDataConsumptionParentTableName { get { return Rallatro.Utils.EnumUtils.GetDescription(Common.TableDataType.WithoutDataConsumption); } }

        /// <summary>
        /// Возвращает имя таблицы последних расходов.
        /// </summary>
        public static string LastConsumptionParentTableName { get { return Rallatro.Utils.EnumUtils.GetDescription(Common.TableDataType.LastConsumption); } }

        /// <summary>
        /// Возвращает имя таблицы тепловых расходов.
        /// </summary>
        public static string ConsumptionParentTableName { get { return Rallatro.Utils.EnumUtils.GetDescription(Common.TableDataType.Consumption); } }
        
        /// <summary>
        /// Возвращает имя таблицы интегральных расходов.
        /// </summary>
        public static string TotalsParentTableName { get { return Rallatro.Utils.EnumUtils.GetDescription(Common.TableDataType.Totals); } }

        /// <summary>
        /// Возвращает имя таблицы с итоговыми данными по каналам учета для основных данных.
        /// </summary>
        public static string SummaryConsumptionParentTableName { get { return Rallatro.Utils.EnumUtils.GetDescription(Common.TableDataType.SummaryConsumption); } }

        /// <summary>
        /// Возвращает имя таблицы значений расходов и потерь на начало и конец интервала усреднения.
        /// </summary>
        public static string TotalsStartEndParentTableName { get { return Rallatro.Utils.EnumUtils.GetDescription(Common.TableDataType.TotalsStartEnd); } }

        /// <summary>
        /// Возвращает имя таблицы значений интегральных показателей по каналам учета на начало и конец суток (только для текущих данных).
        /// </summary>
        public static string TotalsCurrentStartEndParentTableName { get { return Rallatro.Utils.EnumUtils.GetDescription(Common.TableDataType.TotalsStartEndArchiveCurrent); } }

        /// <summary>
        /// Возвращает имя таблицы с итоговыми данными по всем точкам учета.
        /// </summary>
        public static string MeasurePointParentTableName { get { return Rallatro.Utils.EnumUtils.GetDescription(Common.TableDataType.MeasurePoint); } }

        /// <summary>
        /// Возвращает имя таблицы Среднесуточных потребления энергоресурса
        /// </summary>
        public static string AvgDayConsumptionParentTableName { get { return Rallatro.Utils.EnumUtils.GetDescription(Common.TableDataType.AvgDayValues); } }

        /// <summary>
        /// Возвращает имя таблицы с данными ресурсоснабжающих организаций.
        /// </summary>
        public static string RsoParentTableName { get { return Rallatro.Utils.EnumUtils.GetDescription(Common.TableDataType.RSO); } }


        /// <summary>
        /// Получает имя таблицы инспектора для внешнего прибора учета.
        /// </summary>
        /// <param name="systemType">Энергоресурс внешнего прибора учета.</param>
        /// <returns>Имя таблицы инспектора внешнего прибора учета.</returns>
        public static string GetInspectorTableName(Rallatro.Core.SystemType systemType)
        {
            // Gives "<Inspector description> (<system description>)". AddSupplierRelations uses
            // the same string as both the table name it looks for and the name of the relation it
            // adds.
            return Rallatro.Utils.EnumUtils.GetDescription(Common.TableDataType.Inspector) + " (" + Rallatro.Utils.EnumUtils.GetDescription(systemType) + ")";
        }
        
        /// <summary>
        /// Добавляет отношения между таблицами.
        /// </summary>
        /// <param name="dataSet">Объект <see cref="T:System.Data.DataSet"/>, в котором необходимо добавить отношения между таблицами.</param>
        public static void AddRelations(DataSet dataSet)
        {
            // Clearing first lets the method run again on the same DataSet. Without it, adding a
            // relation whose name is already in the collection would throw.
            dataSet.Relations.Clear();
            //подключаем отношения для основных таблиц
            dataSet.Relations.Add(Rallatro.Utils.EnumUtils.GetDescription(Common.TableDataType.Consumption), dataSet.Tables[ArchiveParentTableName].Columns["DataDate"], dataSet.Tables[ConsumptionParentTableName].Columns["DataDate"], false);
            dataSet.Relations.Add(Rallatro.Utils.EnumUtils.GetDescription(Common.TableDataType.Totals), dataSet.Tables[ArchiveParentTableName].Columns["DataDate"], dataSet.Tables[TotalsParentTableName].Columns["DataDate"], false);

            //подключаем отношения для вспомогательных таблиц
            string strNodeTableName = Rallatro.Utils.EnumUtils.GetDescription(Common.TableDataType.Node);
            // The attribute link is added only when both the node table and the attribute table
            // are present. A report without them still gets all its other relations.
            string strAttributeTableName = Rallatro.Utils.EnumUtils.GetDescription(Common.TableDataType.Attribute);
            if(dataSet.Tables.Contains(strNodeTableName) && dataSet.Tables.Contains(strAttributeTableName))
            {
                DataTable tblNode = dataSet.Tables[strNodeTableName];
                DataTable tblAttribute = dataSet.Tables[strAttributeTableName];
                // This relation is named after the attribute table and joins the two tables on
                // NodeId.
                dataSet.Relations.Add(strAttributeTableName, tblNode.Columns["NodeId"], tblAttribute.Columns["NodeId"], false);
            }

            // The order matters. The final scan checks Relations.Contains before each Add, so any
            // name already created by the calculated or supplier steps is skipped instead of
            // causing a duplicate name error.
            AddCalculatedTablesRelations(dataSet);
            AddSupplierRelations(dataSet);
            AddConsumptionTablesRelations(dataSet);
        }

        /// <summary>
        /// Links ArchiveParent to CalculatedValuesArchiveParent by NodeId. It then hangs the
        /// estimated, average-day, summary, contingency and without-data parent tables under both
        /// calculated parents, again by NodeId. Each child gets two relations, one from each
        /// calculated parent. The archive-side names carry a trailing "_" because relation names
        /// must be unique within a DataSet.
        /// </summary>
        private static void AddCalculatedTablesRelations(DataSet dataSet)
        {
            // Not guarded: ArchiveParent and CalculatedValuesArchiveParent must both exist with a
            // NodeId column.
            dataSet.Relations.Add(CalculatedValuesArchiveParentTableName, dataSet.Tables[ArchiveParentTableName].Columns["NodeId"], dataSet.Tables[CalculatedValuesArchiveParentTableName].Columns["NodeId"], false);
            
            // Only the estimated consumption table is optional here. The average-day, summary,
            // contingency and without-data tables on the next lines are added unconditionally, so
            // they must be present.
            if (dataSet.Tables.Contains(EstimatedConsumptionParentTableName))
            {
                dataSet.Relations.Add(Rallatro.Utils.EnumUtils.GetDescription(Common.TableDataType.EstimatedConsumption) + "_", dataSet.Tables[CalculatedValuesArchiveParentTableName].Columns["NodeId"], dataSet.Tables[EstimatedConsumptionParentTableName].Columns["NodeId"], false);
            }
            
            // The "_" suffix keeps this name apart from the unsuffixed relation that the
            // CalculatedValuesParent block adds below for the same child table.
            dataSet.Relations.Add(Rallatro.Utils.EnumUtils.GetDescription(Common.TableDataType.AvgDayValues) + "_", dataSet.Tables[CalculatedValuesArchiveParentTableName].Columns["NodeId"], dataSet.Tables[AvgDayConsumptionParentTableName].Columns["NodeId"], false);
            dataSet.Relations.Add(Rallatro.Utils.EnumUtils.GetDescription(Common.TableDataType.SummaryConsumption) + "_", dataSet.Tables[CalculatedValuesArchiveParentTableName].Columns["NodeId"], dataSet.Tables[SummaryConsumptionParentTableName].Columns["NodeId"], false);
            dataSet.Relations.Add(Rallatro.Utils.EnumUtils.GetDescription(Common.TableDataType.ContingencyConsumption) + "_", dataSet.Tables[CalculatedValuesArchiveParentTableName].Columns["NodeId"], dataSet.Tables[ContingencyConsumptionParentTableName].Columns["NodeId"], false);
            dataSet.Relations.Add(Rallatro.Utils.EnumUtils.GetDescription(Common.TableDataType.WithoutDataConsumption) + "_", dataSet.Tables[CalculatedValuesArchiveParentTableName].Columns["NodeId"], dataSet.Tables[WithoutDataConsumptionParentTableName].Columns["NodeId"], false);

            // This is the second pass, with CalculatedValuesParent as the parent. Names here have
            // no suffix, so for example the estimated relation is named exactly like the estimated
            // parent table.
            if (dataSet.Tables.Contains(EstimatedConsumptionParentTableName))
            {
                dataSet.Relations.Add(Rallatro.Utils.EnumUtils.GetDescription(Common.TableDataType.EstimatedConsumption), dataSet.Tables[CalculatedValuesParentTableName].Columns["NodeId"], dataSet.Tables[EstimatedConsumptionParentTableName].Columns["NodeId"], false);
            }
            
            dataSet.Relations.Add(Rallatro.Utils.EnumUtils.GetDescription(Common.TableDataType.AvgDayValues), dataSet.Tables[CalculatedValuesParentTableName].Columns["NodeId"], dataSet.Tables[AvgDayConsumptionParentTableName].Columns["NodeId"], false);
            dataSet.Relations.Add(Rallatro.Utils.EnumUtils.GetDescription(Common.TableDataType.SummaryConsumption), dataSet.Tables[CalculatedValuesParentTableName].Columns["NodeId"], dataSet.Tables[SummaryConsumptionParentTableName].Columns["NodeId"], false);
            dataSet.Relations.Add(Rallatro.Utils.EnumUtils.GetDescription(Common.TableDataType.ContingencyConsumption), dataSet.Tables[CalculatedValuesParentTableName].Columns["NodeId"], dataSet.Tables[ContingencyConsumptionParentTableName].Columns["NodeId"], false);
            dataSet.Relations.Add(Rallatro.Utils.EnumUtils.GetDescription(Common.TableDataType.WithoutDataConsumption), dataSet.Tables[CalculatedValuesParentTableName].Columns["NodeId"], dataSet.Tables[WithoutDataConsumptionParentTableName].Columns["NodeId"], false);
        }

        /// <summary>
        /// First links the RSO table to the node table by NodeId. Then, for each of the six
        /// resources in SystemTypes, it builds a chain: the RSO table's "&lt;Resource&gt;Id" column
        /// joins the resource table's SystemTypeId column, and the resource table's SystemTypeId
        /// column joins the inspector table for that resource. Each link is added only when both of
        /// its tables exist.
        /// </summary>
        private static void AddSupplierRelations(DataSet dataSet)
        {
            //отношение между таблицей ресурсоснабжающих организаций и таблицей узлов
            string strNodeTableName = Rallatro.Utils.EnumUtils.GetDescription(Common.TableDataType.Node);
            string strRsoTableName = RsoParentTableName;
            // Both tables must exist. The relation is named after the RSO table.
            if (dataSet.Tables.Contains(strNodeTableName) && dataSet.Tables.Contains(strRsoTableName))
            {
                DataTable tblNode = dataSet.Tables[strNodeTableName];
                DataTable tblRso = dataSet.Tables[strRsoTableName];
                dataSet.Relations.Add(strRsoTableName, tblNode.Columns["NodeId"], tblRso.Columns["NodeId"], false);
            }

                //отношения между таблицами, содержащими данные внешних приборов учета и инспектора внешних приборов учета
            if (dataSet.Tables.Contains(RsoParentTableName) && dataSet.Tables.Contains(Rallatro.Utils.EnumUtils.GetDescription(Core.SystemType.Heat)))
                dataSet.Relations.Add(Rallatro.Utils.EnumUtils.GetDescription(Core.SystemType.Heat), dataSet.Tables[RsoParentTableName].Columns["HeatId"], dataSet.Tables[Rallatro.Utils.EnumUtils.GetDescription(Core.SystemType.Heat)].Columns["SystemTypeId"], false);
            // The inspector link depends only on the resource table and the inspector table. It is
            // added even when the RSO table is missing and the link above was skipped. Example for
            // Heat: RSO.HeatId → Heat.SystemTypeId → Inspector(Heat).SystemTypeId.
            if (dataSet.Tables.Contains(Rallatro.Utils.EnumUtils.GetDescription(Core.SystemType.Heat)) && dataSet.Tables.Contains(GetInspectorTableName(Core.SystemType.Heat)))
                dataSet.Relations.Add(GetInspectorTableName(Core.SystemType.Heat), dataSet.Tables[Rallatro.Utils.EnumUtils.GetDescription(Core.SystemType.Heat)].Columns["SystemTypeId"], dataSet.Tables[GetInspectorTableName(Core.SystemType.Heat)].Columns["SystemTypeId"], false);
            // Same two-step pattern for hot water. The parent column name is the resource name
            // plus "Id", so a new resource needs a matching RSO column and its own pair of checks.
            if (dataSet.Tables.Contains(RsoParentTableName) && dataSet.Tables.Contains(Rallatro.Utils.EnumUtils.GetDescription(Core.SystemType.HotWater)))
                dataSet.Relations.Add(Rallatro.Utils.EnumUtils.GetDescription(Core.SystemType.HotWater), dataSet.Tables[RsoParentTableName].Columns["HotWaterId"], dataSet.Tables[Rallatro.Utils.EnumUtils.GetDescription(Core.SystemType.HotWater)].Columns["SystemTypeId"], false);
            if (dataSet.Tables.Contains(Rallatro.Utils.EnumUtils.GetDescription(Core.SystemType.HotWater)) && dataSet.Tables.Contains(GetInspectorTableName(Core.SystemType.HotWater)))
                dataSet.Relations.Add(GetInspectorTableName(Core.SystemType.HotWater), dataSet.Tables[Rallatro.Utils.EnumUtils.GetDescription(Core.SystemType.HotWater)].Columns["SystemTypeId"], dataSet.Tables[GetInspectorTableName(Core.SystemType.HotWater)].Columns["SystemTypeId"], false);
            if (dataSet.Tables.Contains(RsoParentTableName) && dataSet.Tables.Contains(Rallatro.Utils.EnumUtils.GetDescription(Core.SystemType.ColdWater)))
                dataSet.Relations.Add(Rallatro.Utils.EnumUtils.GetDescription(Core.SystemType.ColdWater), dataSet.Tables[RsoParentTableName].Columns["ColdWaterId"], dataSet.Tables[Rallatro.Utils.EnumUtils.GetDescription(Core.SystemType.ColdWater)].Columns["SystemTypeId"], false);
            if (dataSet.Tables.Contains(Rallatro.Utils.EnumUtils.GetDescription(Core.SystemType.ColdWater)) && dataSet.Tables.Contains(GetInspectorTableName(Core.SystemType.ColdWater)))
                dataSet.Relations.Add(GetInspectorTableName(Core.SystemType.ColdWater), dataSet.Tables[Rallatro.Utils.EnumUtils.GetDescription(Core.SystemType.ColdWater)].Columns["SystemTypeId"], dataSet.Tables[GetInspectorTableName(Core.SystemType.ColdWater)].Columns["SystemTypeId"], false);
            if (dataSet.Tables.Contains(RsoParentTableName) && dataSet.Tables.Contains(Rallatro.Utils.EnumUtils.GetDescription(Core.SystemType.Steam)))
                dataSet.Relations.Add(Rallatro.Utils.EnumUtils.GetDescription(Core.SystemType.Steam), dataSet.Tables[RsoParentTableName].Columns["SteamId"], dataSet.Tables[Rallatro.Utils.EnumUtils.GetDescription(Core.SystemType.Steam)].Columns["SystemTypeId"], false);
            if (dataSet.Tables.Contains(Rallatro.Utils.EnumUtils.GetDescription(Core.SystemType.Steam)) && dataSet.Tables.Contains(GetInspectorTableName(Core.SystemType.Steam)))
                dataSet.Relations.Add(GetInspectorTableName(Core.SystemType.Steam), dataSet.Tables[Rallatro.Utils.EnumUtils.GetDescription(Core.SystemType.Steam)].Columns["SystemTypeId"], dataSet.Tables[GetInspectorTableName(Core.SystemType.Steam)].Columns["SystemTypeId"], false);
            if (dataSet.Tables.Contains(RsoParentTableName) && dataSet.Tables.Contains(Rallatro.Utils.EnumUtils.GetDescription(Core.SystemType.Gas)))
                dataSet.Relations.Add(Rallatro.Utils.EnumUtils.GetDescription(Core.SystemType.Gas), dataSet.Tables[RsoParentTableName].Columns["GasId"], dataSet.Tables[Rallatro.Utils.EnumUtils.GetDescription(Core.SystemType.Gas)].Columns["SystemTypeId"], false);
            if (dataSet.Tables.Contains(Rallatro.Utils.EnumUtils.GetDescription(Core.SystemType.Gas)) && dataSet.Tables.Contains(GetInspectorTableName(Core.SystemType.Gas)))
                dataSet.Relations.Add(GetInspectorTableName(Core.SystemType.Gas), dataSet.Tables[Rallatro.Utils.EnumUtils.GetDescription(Core.SystemType.Gas)].Columns["SystemTypeId"], dataSet.Tables[GetInspectorTableName(Core.SystemType.Gas)].Columns["SystemTypeId"], false);
            if (dataSet.Tables.Contains(RsoParentTableName) && dataSet.Tables.Contains(Rallatro.Utils.EnumUtils.GetDescription(Core.SystemType.Electricity)))
                dataSet.Relations.Add(Rallatro.Utils.EnumUtils.GetDescription(Core.SystemType.Electricity), dataSet.Tables[RsoParentTableName].Columns["ElectricityId"], dataSet.Tables[Rallatro.Utils.EnumUtils.GetDescription(Core.SystemType.Electricity)].Columns["SystemTypeId"], false);
            // Electricity is the last of the six SystemTypes entries. Each entry has exactly one
            // RSO link and one inspector link in this method.
            if (dataSet.Tables.Contains(Rallatro.Utils.EnumUtils.GetDescription(Core.SystemType.Electricity)) && dataSet.Tables.Contains(GetInspectorTableName(Core.SystemType.Electricity)))
                dataSet.Relations.Add(GetInspectorTableName(Core.SystemType.Electricity), dataSet.Tables[Rallatro.Utils.EnumUtils.GetDescription(Core.SystemType.Electricity)].Columns["SystemTypeId"], dataSet.Tables[GetInspectorTableName(Core.SystemType.Electricity)].Columns["SystemTypeId"], false);
        }

        /// <summary>
        /// Visits every table once and makes two independent decisions. Tables with a DataDate
        /// column, other than the four date parents, are linked under the Consumption or Totals
        /// parent when their name contains that description. Then an else-if chain sends
        /// per-measure-point tables to the private AddRelations overload by name fragment. The
        /// first fragment that matches wins, so the order of the chain decides where a name with
        /// several fragments goes.
        /// </summary>
        private static void AddConsumptionTablesRelations(DataSet dataSet)
        {
            // Holds the relation name for the current table. It is recomputed on every iteration
            // that needs it.
            string strRelationName;
            //дополнительно ищем все таблицы, содержащие DataDate
            foreach (DataTable tbl in dataSet.Tables)
            {
                // The excluded names are the tables already joined on DataDate in the public
                // AddRelations. Skipping them stops a parent being linked to itself or linked a
                // second time.
                if (tbl.Columns.Contains("DataDate"))
                {
                    if(tbl.TableName != NodeReportUtils.ArchiveParentTableName && tbl.TableName != NodeReportUtils.CalculatedValuesArchiveParentTableName &&
                        tbl.TableName != NodeReportUtils.ConsumptionParentTableName && tbl.TableName != NodeReportUtils.TotalsParentTableName)
                    {
                        // The relation name is the table name with underscores turned into spaces.
                        // For example, "<system>_Точка учета2 (<type>)" becomes "<system> Точка
                        // учета2 (<type>)".
                        strRelationName = tbl.TableName.Replace("_", " ");

                        // This is a plain substring test, so it catches any table whose name
                        // contains the Consumption description, not only tables built for the
                        // Consumption type.
                        if (tbl.TableName.IndexOf(Rallatro.Utils.EnumUtils.GetDescription(Common.TableDataType.Consumption)) != -1)
                        {
                            // The Contains check avoids a duplicate name exception. The table
                            // check avoids indexing a missing parent, which would give null.
                            if (!dataSet.Relations.Contains(strRelationName) && dataSet.Tables.Contains(ConsumptionParentTableName))
                            {
                                dataSet.Relations.Add(strRelationName, dataSet.Tables[ConsumptionParentTableName].Columns["DataDate"], tbl.Columns["DataDate"], false);
                            }
                        }
                        // If a name matched both the Consumption and Totals tests, the Totals
                        // branch finds the relation name already taken and adds nothing, so
                        // Consumption wins.
                        if (tbl.TableName.IndexOf(Rallatro.Utils.EnumUtils.GetDescription(Common.TableDataType.Totals)) != -1)
                        {
                            if (!dataSet.Relations.Contains(strRelationName) && dataSet.Tables.Contains(TotalsParentTableName))
                            {
                                dataSet.Relations.Add(strRelationName, dataSet.Tables[TotalsParentTableName].Columns["DataDate"], tbl.Columns["DataDate"], false);
                            }
                        }
                    }
                }
                // This chain runs for every table, whether or not it has DataDate. The "!=" test
                // keeps each parent table from being treated as its own child.
                if (tbl.TableName.IndexOf(Rallatro.Utils.EnumUtils.GetDescription(Common.TableDataType.TotalsStartEnd)) != -1 && tbl.TableName != NodeReportUtils.TotalsStartEndParentTableName)
                {
                    AddRelations(dataSet, tbl.TableName, NodeReportUtils.TotalsStartEndParentTableName, Rallatro.Common.TableDataType.TotalsStartEnd);
                }
                else if (tbl.TableName.IndexOf(Rallatro.Utils.EnumUtils.GetDescription(Common.TableDataType.TotalsStartEndArchiveCurrent)) != -1 && tbl.TableName != NodeReportUtils.TotalsCurrentStartEndParentTableName)
                {
                    AddRelations(dataSet, tbl.TableName, NodeReportUtils.TotalsCurrentStartEndParentTableName, Rallatro.Common.TableDataType.TotalsStartEndArchiveCurrent);
                }
                else if (tbl.TableName.IndexOf(Rallatro.Utils.EnumUtils.GetDescription(Common.TableDataType.AvgDayValues)) != -1 && tbl.TableName != NodeReportUtils.AvgDayConsumptionParentTableName)
                {
                    AddRelations(dataSet, tbl.TableName, NodeReportUtils.AvgDayConsumptionParentTableName, Rallatro.Common.TableDataType.AvgDayValues);
                }
                else if (tbl.TableName.IndexOf(Rallatro.Utils.EnumUtils.GetDescription(Common.TableDataType.SummaryConsumption)) != -1 && tbl.TableName != NodeReportUtils.SummaryConsumptionParentTableName)
                {
                    AddRelations(dataSet, tbl.TableName, NodeReportUtils.SummaryConsumptionParentTableName, Rallatro.Common.TableDataType.SummaryConsumption);
                }
                else if (tbl.TableName.IndexOf(Rallatro.Utils.EnumUtils.GetDescription(Common.TableDataType.EstimatedConsumption)) != -1 && tbl.TableName != NodeReportUtils.EstimatedConsumptionParentTableName)
                {
                    AddRelations(dataSet, tbl.TableName, NodeReportUtils.EstimatedConsumptionParentTableName, Rallatro.Common.TableDataType.EstimatedConsumption);
                }
                else if (tbl.TableName.IndexOf(Rallatro.Utils.EnumUtils.GetDescription(Common.TableDataType.ContingencyConsumption)) != -1 && tbl.TableName != NodeReportUtils.ContingencyConsumptionParentTableName)
                {
                    AddRelations(dataSet, tbl.TableName, NodeReportUtils.ContingencyConsumptionParentTableName, Rallatro.Common.TableDataType.ContingencyConsumption);
                }
                else if (tbl.TableName.IndexOf(Rallatro.Utils.EnumUtils.GetDescription(Common.TableDataType.WithoutDataConsumption)) != -1 && tbl.TableName != NodeReportUtils.WithoutDataConsumptionParentTableName)
                {
                    AddRelations(dataSet, tbl.TableName, NodeReportUtils.WithoutDataConsumptionParentTableName, Rallatro.Common.TableDataType.WithoutDataConsumption);
                }
                else if (tbl.TableName.IndexOf(Rallatro.Utils.EnumUtils.GetDescription(Common.TableDataType.LastConsumption)) != -1 && tbl.TableName != NodeReportUtils.LastConsumptionParentTableName)
                {
                    AddRelations(dataSet, tbl.TableName, NodeReportUtils.LastConsumptionParentTableName, Rallatro.Common.TableDataType.LastConsumption);
                }
                else if(tbl.TableName.IndexOf(Rallatro.Utils.EnumUtils.GetDescription(Common.TableDataType.MeasurePoint)) != -1 && tbl.TableName != NodeReportUtils.MeasurePointParentTableName)
                {
                    // A matching measure point table also becomes a parent for device and range
                    // tables, which are joined on MeasurePointID.
                    AddRelations(dataSet, tbl.TableName, NodeReportUtils.MeasurePointParentTableName, Rallatro.Common.TableDataType.MeasurePoint);

                    // Each helper call adds at most one relation. It takes the first table, in
                    // collection order, whose relation name is still unused. With several measure
                    // point tables, each one therefore gets the next unlinked device and range
                    // table in that order.
                    AddDeviceMeasurePointRelation(dataSet, tbl);
                    AddRangeMeasurePointRelation(dataSet, tbl);
                }
            }
        }

        /// <summary>
        /// Looks for a table whose name contains the Device description and whose relation name is
        /// not used yet. It links that table to the given measure point table by MeasurePointID and
        /// stops after the first Add. Both tables must have a MeasurePointID column.
        /// </summary>
        private static void AddDeviceMeasurePointRelation(DataSet dataSet, DataTable parentMeasurePointTable)
        {
            foreach (DataTable tbl in dataSet.Tables)
            {
                if (tbl.TableName.IndexOf(Rallatro.Utils.EnumUtils.GetDescription(Common.TableDataType.Device)) != -1)
                {
                    string relationName = tbl.TableName.Replace("_", " ");
                    // Device tables that already have a relation with their name are passed over,
                    // so the loop moves on to the next device table.
                    if (!dataSet.Relations.Contains(relationName))
                    {
                        dataSet.Relations.Add(relationName, parentMeasurePointTable.Columns["MeasurePointID"], tbl.Columns["MeasurePointID"], false);
                        break;
                    }
                }
            }
        }

        /// <summary>
        /// Same scheme as the device helper, but it matches the ReportDataSourceType.Range
        /// description. That is the suffix GetRangeTableName puts on range tables.
        /// </summary>
        private static void AddRangeMeasurePointRelation(DataSet dataSet, DataTable parentMeasurePointTable)
        {
            foreach (DataTable tbl in dataSet.Tables)
            {
                if (tbl.TableName.IndexOf(Rallatro.Utils.EnumUtils.GetDescription(Common.ReportDataSourceType.Range)) != -1)
                {
                    string relationName = tbl.TableName.Replace("_", " ");
                    if (!dataSet.Relations.Contains(relationName))
                    {
                        dataSet.Relations.Add(relationName, parentMeasurePointTable.Columns["MeasurePointID"], tbl.Columns["MeasurePointID"], false);
                        break;
                    }
                }
            }

        }

        /// <summary>
        /// Unlike the device and range helpers, this one and the three helpers below join on NodeId
        /// and not on MeasurePointID. The parent is whatever table AddRelations passes in, here the
        /// estimated consumption parent. The child is the first unlinked table whose name contains
        /// the ReportDataSourceType.EstimatedConsumption description.
        /// </summary>
        private static void AddEstimatedConsumptionMeasurePointRelation(DataSet dataSet, DataTable parentMeasurePointTable)
        {
            foreach (DataTable tbl in dataSet.Tables)
            {
                if (tbl.TableName.IndexOf(Rallatro.Utils.EnumUtils.GetDescription(Common.ReportDataSourceType.EstimatedConsumption)) != -1)
                {
                    string relationName = tbl.TableName.Replace("_", " ");
                    if (!dataSet.Relations.Contains(relationName))
                    {
                        dataSet.Relations.Add(relationName, parentMeasurePointTable.Columns["NodeId"], tbl.Columns["NodeId"], false);
                        break;
                    }
                }
            }
        }

        /// <summary>
        /// Average-day variant: it takes the first table containing the
        /// ReportDataSourceType.AvgDayValues description that has no relation yet, joins it by
        /// NodeId and stops.
        /// </summary>
        private static void AddAvgDayConsumptionMeasurePointRelation(DataSet dataSet, DataTable parentMeasurePointTable)
        {
            foreach (DataTable tbl in dataSet.Tables)
            {
                if (tbl.TableName.IndexOf(Rallatro.Utils.EnumUtils.GetDescription(Common.ReportDataSourceType.AvgDayValues)) != -1)
                {
                    string relationName = tbl.TableName.Replace("_", " ");
                    if (!dataSet.Relations.Contains(relationName))
                    {
                        dataSet.Relations.Add(relationName, parentMeasurePointTable.Columns["NodeId"], tbl.Columns["NodeId"], false);
                        break;
                    }
                }
            }
        }

        /// <summary>
        /// Contingency variant with the same rules: first unlinked match only, joined by NodeId.
        /// The parent table must have a NodeId column.
        /// </summary>
        private static void AddContingencyConsumptionMeasurePointRelation(DataSet dataSet, DataTable parentMeasurePointTable)
        {
            foreach (DataTable tbl in dataSet.Tables)
            {
                if (tbl.TableName.IndexOf(Rallatro.Utils.EnumUtils.GetDescription(Common.ReportDataSourceType.ContingencyConsumption)) != -1)
                {
                    string relationName = tbl.TableName.Replace("_", " ");
                    if (!dataSet.Relations.Contains(relationName))
                    {
                        dataSet.Relations.Add(relationName, parentMeasurePointTable.Columns["NodeId"], tbl.Columns["NodeId"], false);
                        break;
                    }
                }
            }
        }

        /// <summary>
        /// Without-data variant. It matches the ReportDataSourceType.WithoutDataConsumption
        /// description, the suffix GetWithoutDataConsumptionTableName appends.
        /// </summary>
        private static void AddWithoutDataConsumptionMeasurePointRelation(DataSet dataSet, DataTable parentMeasurePointTable)
        {
            foreach (DataTable tbl in dataSet.Tables)
            {
                if (tbl.TableName.IndexOf(Rallatro.Utils.EnumUtils.GetDescription(Common.ReportDataSourceType.WithoutDataConsumption)) != -1)
                {
                    string relationName = tbl.TableName.Replace("_", " ");
                    if (!dataSet.Relations.Contains(relationName))
                    {
                        dataSet.Relations.Add(relationName, parentMeasurePointTable.Columns["NodeId"], tbl.Columns["NodeId"], false);
                        break;
                    }
                }
            }
        }

        /// <summary>
        /// Summary variant. Each call from AddRelations links one more summary table, so a run of
        /// summary tables is linked one per visited child.
        /// </summary>
        private static void AddSummaryConsumptionMeasurePointRelation(DataSet dataSet, DataTable parentMeasurePointTable)
        {
            foreach (DataTable tbl in dataSet.Tables)
            {
                if (tbl.TableName.IndexOf(Rallatro.Utils.EnumUtils.GetDescription(Common.ReportDataSourceType.SummaryConsumption)) != -1)
                {
                    string relationName = tbl.TableName.Replace("_", " ");
                    if (!dataSet.Relations.Contains(relationName))
                    {
                        dataSet.Relations.Add(relationName, parentMeasurePointTable.Columns["NodeId"], tbl.Columns["NodeId"], false);
                        break;
                    }
                }
            }
        }
        
        /// <summary>
        /// Works out the resource and measure point number that a per-point child table name
        /// encodes. For five types it hands off to the NodeId helpers. For every other type it
        /// joins the parent's MeasurePointID&lt;type&gt;&lt;n&gt; column to the child's
        /// MeasurePointID column. The whole method does nothing when a relation named after the
        /// child already exists.
        /// </summary>
        private static void AddRelations(DataSet dataSet, string childTableName, string parentTableName, Common.TableDataType tableDataType)
        {
            string strRelationName = childTableName.Replace("_", " ");
            if (!dataSet.Relations.Contains(strRelationName))
            {
                // Probing: the first system type whose name occurs in the child name is kept. For
                // it, numbers 1 to MaxMeasurePointsCountPerLicense are tried by building
                // GetTableName(type, j, tableDataType) and testing for it as a substring. Example:
                // "ArchiveParent.<t>.<sys>_Точка учета2 (<t>)" contains "<sys>_Точка учета2
                // (<t>)", so i becomes 2. The trailing " (" stops number 1 from matching "Точка
                // учета12".
                Rallatro.Core.SystemType systemType = Core.SystemType.None;
                int i = 0;
                int j;
                foreach (Rallatro.Core.SystemType currentSystemType in SystemTypes)
                {
                    if (currentSystemType != Core.SystemType.None)
                    {
                        // Once a type has been chosen, later types are not tested, even if no
                        // number was found for it. In that case i stays 0.
                        if(systemType == Core.SystemType.None && childTableName.IndexOf(GetSystemName(currentSystemType)) != -1)
                        {
                            systemType = currentSystemType;
                            for (j = 1; j <= Core.Node.MaxMeasurePointsCountPerLicense; j++)
                            {
                                string tableName = GetTableName(systemType, j, tableDataType);
                                if (childTableName.IndexOf(tableName) != -1)
                                {
                                    i = j;
                                    break;
                                }
                            }
                        }
                        // The search ends as soon as both the type and the number are known.
                        if (systemType != Core.SystemType.None && i > 0)
                            break;
                    }
                }

                // The summary, estimated, average-day, contingency and without-data branches
                // ignore the type and number found above. Each links the next unlinked table of
                // its kind by NodeId, which need not be this child table.
                if(tableDataType == Common.TableDataType.SummaryConsumption)
                {
                    AddSummaryConsumptionMeasurePointRelation(dataSet, dataSet.Tables[parentTableName]);
                }
                else if (tableDataType == Common.TableDataType.EstimatedConsumption)
                {
                    AddEstimatedConsumptionMeasurePointRelation(dataSet, dataSet.Tables[parentTableName]);
                }
                else if (tableDataType == Common.TableDataType.AvgDayValues)
                {
                    AddAvgDayConsumptionMeasurePointRelation(dataSet, dataSet.Tables[parentTableName]);
                }
                else if (tableDataType == Common.TableDataType.ContingencyConsumption)
                {
                    AddContingencyConsumptionMeasurePointRelation(dataSet, dataSet.Tables[parentTableName]);
                }
                else if (tableDataType == Common.TableDataType.WithoutDataConsumption)
                {
                    AddWithoutDataConsumptionMeasurePointRelation(dataSet, dataSet.Tables[parentTableName]);
                }
                else if (!dataSet.Relations.Contains(strRelationName) && systemType != Core.SystemType.None && i != 0 && dataSet.Tables[parentTableName].Columns.Contains(GetRelationColumnName(systemType, i)))
                {
                    dataSet.Relations.Add(strRelationName, dataSet.Tables[parentTableName].Columns[GetRelationColumnName(systemType, i)], dataSet.Tables[childTableName].Columns["MeasurePointID"], false);
                }
            }
        }


        #region Методы для обеспечения обратной совместимости при запросе данных о наименовании таблиц

        /// <summary>
        /// Получает имя столбца родительской таблицы для отношения с таблицами точки учета.
        /// </summary>
        /// <param name="systemType">Тип энергоресурса точки учета.</param>
        /// <param name="i">Номер точки учета.</param>
        /// <returns>Имя столбца для отношения с таблицами точки учета.</returns>
        public static string GetRelationColumnName(Rallatro.Core.SystemType systemType, int i)
        {
            // The type value and the point number are written side by side with no separator. For
            // example, (int)systemType 2 with i 3 gives "MeasurePointID23".
            return string.Format("MeasurePointID{0:0}{1:0}", (int)systemType, i);
        }

        /// <summary>
        /// Возвращает имя таблицы, содержащей данные точки учета.
        /// </summary>
        /// <param name="systemType">Энергоресурс точки учета.</param>
        /// <param name="measurepointNumber">Номер точки учета.</param>
        /// <param name="tableDataType">Тип таблицы данных.</param>
        /// <returns>Имя таблицы, содержащей данные точки учета.</returns>
        public static string GetTableName(Rallatro.Core.SystemType systemType, int measurepointNumber, Common.TableDataType tableDataType)
        {
            // The pattern is "<system>_<point> (<type>)". For example, point 2 gives
            // "<system>_Точка учета2 (<type>)". AddRelations rebuilds this exact string to find
            // the point number, so both must use the same format.
            return GetSystemName(systemType) +  "_" + GetMeasurePointTableName(measurepointNumber) + " (" + Rallatro.Utils.EnumUtils.GetDescription(tableDataType) + ")";
        }

        /// <summary>
        /// Получает имя таблицы с данными приборов учета.
        /// </summary>
        /// <param name="systemType">Энергоресурс точки учета.</param>
        /// <param name="measurepointNumber">Номер точки учета.</param>
        /// <returns>Имя таблицы с данными приборов учета.</returns>
        public static string GetDeviceTableName(Rallatro.Core.SystemType systemType, int measurepointNumber)
        {
            // The Device suffix comes from TableDataType.Device, the same description that
            // AddDeviceMeasurePointRelation searches for.
            return GetSystemName(systemType) + "_" + NodeReportUtils.GetMeasurePointTableName(measurepointNumber) + " (" + Rallatro.Utils.EnumUtils.GetDescription(Common.TableDataType.Device) + ")";
        }

        /// <summary>
        /// Получает имя таблицы с данными диапазонов настройки каналов учета.
        /// </summary>
        /// <param name="systemType">Энергоресурс точки учета.</param>
        /// <param name="measurepointNumber">Номер точки учета.</param>
        /// <returns>Имя таблицы с данными диапазонов настройки каналов учета.</returns>
        public static string GetRangeTableName(Rallatro.Core.SystemType systemType, int measurepointNumber)
        {
            // Range tables take their suffix from ReportDataSourceType rather than TableDataType.
            // AddRangeMeasurePointRelation matches on the same enum.
            return GetSystemName(systemType) + "_" + NodeReportUtils.GetMeasurePointTableName(measurepointNumber) + " (" + Rallatro.Utils.EnumUtils.GetDescription(Common.ReportDataSourceType.Range) + ")";
        }

        /// <summary>
        /// Получает имя таблицы с данными расчетных расходов.
        /// </summary>
        /// <param name="systemType">Энергоресурс точки учета.</param>
        /// <param name="measurepointNumber">Номер точки учета.</param>
        /// <returns>Имя таблицы с данными расчетных расходов.</returns>
        public static string GetEstimatedConsumptionTableName(Rallatro.Core.SystemType systemType, int measurepointNumber)
        {
            // Uses ReportDataSourceType.EstimatedConsumption, which is what
            // AddEstimatedConsumptionMeasurePointRelation looks for.
            return GetSystemName(systemType) + "_" + NodeReportUtils.GetMeasurePointTableName(measurepointNumber) + " (" + Rallatro.Utils.EnumUtils.GetDescription(Common.ReportDataSourceType.EstimatedConsumption) + ")";
        }

        /// <summary>
        /// Получает имя таблицы с данными аварийных расходов.
        /// </summary>
        /// <param name="systemType">Энергоресурс точки учета.</param>
        /// <param name="measurepointNumber">Номер точки учета.</param>
        /// <returns>Имя таблицы с данными аварийных расходов.</returns>
        public static string GetContingencyConsumptionTableName(Rallatro.Core.SystemType systemType, int measurepointNumber)
        {
            // Same pattern with the ReportDataSourceType.ContingencyConsumption suffix, matched by
            // the contingency NodeId helper.
            return GetSystemName(systemType) + "_" + NodeReportUtils.GetMeasurePointTableName(measurepointNumber) + " (" + Rallatro.Utils.EnumUtils.GetDescription(Common.ReportDataSourceType.ContingencyConsumption) + ")";
        }

        /// <summary>
        /// Получает имя таблицы со значениями без приборов учета.
        /// </summary>
        /// <param name="systemType">Энергоресурс точки учета.</param>
        /// <param name="measurepointNumber">Номер точки учета.</param>
        /// <returns>Имя таблицы со значениями без приборов учета.</returns>
        public static string GetWithoutDataConsumptionTableName(Rallatro.Core.SystemType systemType, int measurepointNumber)
        {
            // Same pattern with the ReportDataSourceType.WithoutDataConsumption suffix.
            return GetSystemName(systemType) + "_" + NodeReportUtils.GetMeasurePointTableName(measurepointNumber) + " (" + Rallatro.Utils.EnumUtils.GetDescription(Common.ReportDataSourceType.WithoutDataConsumption) + ")";
        }

        /// <summary>
        /// Возвращает имя таблицы, содержащей данные последних расходов.
        /// </summary>
        /// <param name="systemType">Энергоресурс точки учета.</param>
        /// <param name="measurepointNumber">Номер точки учета.</param>
        /// <returns>Имя таблицы, содержащей данные последних расходов.</returns>
        public static string GetLastConsumptionTableName(Rallatro.Core.SystemType systemType, int measurepointNumber)
        {
            // Takes its suffix from ReportDataSourceType.LastConsumption. The scan, however,
            // dispatches on the TableDataType.LastConsumption description.
            return GetSystemName(systemType) +  "_" + GetMeasurePointTableName(measurepointNumber) + " (" + Rallatro.Utils.EnumUtils.GetDescription(Common.ReportDataSourceType.LastConsumption) + ")";
        }

        /// <summary>
        /// Возвращает имя таблицы, содержащей данные Среднесуточные потребления энергоресурса
        /// </summary>
        /// <param name="systemType">Энергоресурс точки учета.</param>
        /// <param name="measurepointNumber">Номер точки учета.</param>
        /// <returns>Имя таблицы, содержащей данные среднесуточных потреблений энергоресурса</returns>
        public static string GetAvgDayTableName(Rallatro.Core.SystemType systemType, int measurepointNumber)
        {
            // Same pattern with the ReportDataSourceType.AvgDayValues suffix, matched by the
            // average-day NodeId helper.
            return GetSystemName(systemType) + "_" + GetMeasurePointTableName(measurepointNumber) + " (" + Rallatro.Utils.EnumUtils.GetDescription(Common.ReportDataSourceType.AvgDayValues) + ")";
        }

        /// <summary>
        /// Возвращает имя таблицы, содержащей данные с итоговыми данными по каналам учета.
        /// </summary>
        /// <param name="systemType">Энергоресурс точки учета.</param>
        /// <param name="measurepointNumber">Номер точки учета.</param>
        /// <returns>Имя таблицы, содержащей данные с итоговыми данными по каналам учета.</returns>
        public static string GetSummaryConsumptionTableName(Rallatro.Core.SystemType systemType, int measurepointNumber)
        {
            // Same pattern with the ReportDataSourceType.SummaryConsumption suffix, matched by the
            // summary NodeId helper.
            return GetSystemName(systemType) +  "_" + GetMeasurePointTableName(measurepointNumber) + " (" + Rallatro.Utils.EnumUtils.GetDescription(Common.ReportDataSourceType.SummaryConsumption) + ")";
        }

        /// <summary>
        /// Создает имя таблицы, содержащей архивные данные для точки учета.
        /// </summary>
        /// <param name="systemType">Тип энергоресурса.</param>
        /// <param name="measurepointNumber">Номер точки учета.</param>
        /// <param name="tableDataType">Тип архивной таблицы.</param>
        /// <returns>Имя таблицы, содержащей архивные данные для точки учета.</returns>
        public static string GetArchiveConsumptionTableName(Rallatro.Core.SystemType systemType, int measurepointNumber, Common.TableDataType tableDataType)
        {
            // Gives "ArchiveParent.<type>.<system>_<point> (<type>)". Its tail is exactly the
            // GetTableName result, which lets the probe in AddRelations read the number from
            // archive table names too.
            return ArchiveParentTableName + "." + Rallatro.Utils.EnumUtils.GetDescription(tableDataType) + "." + GetSystemName(systemType)  + "_" + GetMeasurePointTableName(measurepointNumber) + " (" + 
                Rallatro.Utils.EnumUtils.GetDescription(tableDataType) + ")";
        }

        /// <summary>
        /// Возвращает имя таблицы для заданной системы и точки учета.
        /// </summary>
        /// <param name="systemType">Тип системы.</param>
        /// <param name="i">Номер точки учета.</param>
        /// <returns>Имя таблицы для заданной системы и точки учета.</returns>
        public static string GetTableName(Rallatro.Core.SystemType systemType, int i)
        {
            // Without a type argument the name defaults to the Consumption type.
            return GetTableName(systemType, i, Common.TableDataType.Consumption);
        }

        /// <summary>
        /// Возвращает имя таблицы для заданной системы и точки учета.
        /// </summary>
        /// <param name="systemType">Тип системы.</param>
        /// <param name="i">Номер точки учета.</param>
        /// <returns>Имя таблицы для заданной системы и точки учета.</returns>
        public static string GetTableName(int systemType,int i)
        {
            // The int goes through byte before becoming SystemType, so only its low 8 bits count.
            // In an unchecked context, 257 becomes 1.
            return GetTableName((Rallatro.Core.SystemType)(byte)systemType, i);
        }
        
        /// <summary>
        /// Возвращает имя таблицы для соотвествующей точки учета.
        /// </summary>
        /// <param name="i">Номер точки учета.</param>
        /// <returns>Имя таблицы для соотвествующей точки учета.</returns>
        public static string GetMeasurePointTableName(int i)
        {
            // For i ≤ 0 no number is added, which gives just "Точка учета". The probe in
            // AddRelations starts at 1, so such names never yield a point number. For i = 3 the
            // result is "Точка учета3".
            string strRet = "Точка учета";
            if(i > 0)
                strRet += i.ToString();

            return strRet;
        }

        /// <summary>
        /// Возвращает имя энергоресурса для таблиц.
        /// </summary>
        /// <param name="systemType">Энергоресурс точки учета.</param>
        /// <returns>Имя для таблиц с данными энергоресурса.</returns>
        public static string GetSystemName(Rallatro.Core.SystemType systemType)
        {
            // Every resource part of a table or relation name comes from this description, so
            // renaming a SystemType description changes which tables are found.
            return Rallatro.Utils.EnumUtils.GetDescription(systemType);
        }

        #endregion Методы для обеспечения обратной совместимости при запросе данных о наименовании таблиц
    }
}
