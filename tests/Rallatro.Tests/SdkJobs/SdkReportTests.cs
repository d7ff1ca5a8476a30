/*
 * Checks reporting objects through both SDK objects and the REST client. A saved template backs a
 * report created over REST, a parameter property, and a parameter value. A node reloaded with its
 * reports exposes that report, and a report-generating task is built on it. The second test saves
 * a parameter, changes it, and looks it up by property Id and by property name.
 */
using System.Linq;
using System.Threading.Tasks;
using Rallatro.Administration;
using Rallatro.Core;
using Rallatro.Http;
using Rallatro.Http.Reporting;
using Rallatro.Reports;
using Xunit;

namespace Rallatro.Tests.SdkJobs
{
    public class SdkReportTests : IClassFixture<StandInFixture>
    {
        private readonly StandInFixture _standIn;

        public SdkReportTests(StandInFixture standIn) { _standIn = standIn; }

        [Fact]
        public async Task ReportTemplate_NodeReport_AndGeneratingTask_AreSavedAndReadBack()
        {
            var server = await _standIn.ConnectAsync();
            var template = new ReportTemplate(server) { Title = "Ведомость (форма)", IsUser = true, Type = ReportType.Summary, Entity = ReportEntity.Node };
            await template.SaveAsync();
            // The report is created over REST and points at the saved template. Only its Id is
            // kept.
            var reportId = (await server.RestClient.CreateReport(new Models.Report { Title = "Ведомость учета", ReportType = ReportType.Summary, Entity = ReportEntity.Node, ReportTemplateId = template.Id })).Id;
            var property = new ReportParameterProperty(server) { ParameterName = "Ответственный", Comment = "", ReportType = ReportType.Summary, ReportEntity = ReportEntity.Node };
            await property.SaveAsync();
            // The value is bound to the report and property Ids saved just above, so it is read
            // back through the node's report.
            await new ReportParameter(reportId, property.Id, "Иванов И. И.", server).SaveAsync();
            var node = server.Nodes.NewNode("Котельная 9");
            await node.SaveAsync();
            // A second node with an address, which the template-usage list is expected to show
            // last.
            await server.Nodes.NewNode("Котельная 10", "ул. Мира, 10").SaveAsync();
            // Reloaded with NodeInfoFlags.Reports, so node.Reports is filled. Single expects
            // exactly one report for this node.
            node = await server.Nodes.GetByIdAsync(node.Id, NodeInfoFlags.Reports);
            var nodeReport = node.Reports.Single();

            var task = server.ReportGeneratingTasks.NewReportGeneratingTask("Ведомость за месяц");
            task.Report = nodeReport.Report;
            // The task runs the node's report for this node and for heat systems only.
            task.Nodes.Add(node);
            task.MeasurePointSystems = SystemType.Heat;
            await task.SaveAsync();
            var tasks = await server.ReportGeneratingTasks.GetListAsync();
            var read = await server.ReportGeneratingTasks.GetByIdAsync(task.Id);
            var usage = await server.RestClient.GetReportTemplateUsage(template.Id);
            var newTemplate = await server.RestClient.GetNewReportTemplate(new Models.ReportTemplate { Title = "Новая форма", ReportType = ReportType.Summary, ReportEntity = ReportEntity.Node });

            Assert.Equal("Ведомость (форма)", nodeReport.ReportTemplate.Title);
            Assert.Equal("Иванов И. И.", nodeReport.Report.ReportParameters.Single().Value);
            Assert.Equal("Ведомость за месяц", tasks.Single().Title);
            Assert.Equal("Ведомость учета", read.Report.Title);
            // Usage is expected to list both nodes in the order they were created.
            Assert.Equal(new[] { "Котельная 9", "Котельная 10" }, usage.Select(u => u.ObjectTitle));
            Assert.Equal("ул. Мира, 10", usage.Last().ObjectAddress);
            // Id 0 shows the returned template was not saved, and the template list still holds
            // only the first one.
            Assert.Equal((0, "Новая форма", ReportType.Summary), (newTemplate.Id, newTemplate.Title, newTemplate.ReportType));
            Assert.Single(await server.RestClient.GetReportTemplates());
            await server.DisconnectAsync();
        }

        [Fact]
        public async Task ReportParameter_IsSavedThenChanged_AndReadByProperty()
        {
            var server = await _standIn.ConnectAsync();
            // This report has no template.
            var reportId = (await server.RestClient.CreateReport(new Models.Report { Title = "Акт допуска", ReportType = ReportType.Act, Entity = ReportEntity.Node })).Id;
            var property = new ReportParameterProperty(server) { ParameterName = "Договор", Comment = "", ReportType = ReportType.Act, ReportEntity = ReportEntity.Node };
            await property.SaveAsync();

            var parameter = new ReportParameter(reportId, property.Id, "№ 15", server);
            await parameter.SaveAsync();
            parameter.Value = "№ 16";
            // The second save is expected to update the same parameter, so the lookups below
            // return its Id with the new value.
            await parameter.SaveAsync();
            var byId = await server.RestClient.GetReportParameterByPropertyId(reportId, property.Id);
            // Looking up by property name is expected to give the same result as looking up by
            // property Id.
            var byName = await server.RestClient.GetReportParameterByPropertyName(reportId, "Договор");

            Assert.Equal((parameter.Id, "№ 16"), (byId.Id, byId.Value));
            Assert.Equal("№ 16", byName.Value);
            await server.DisconnectAsync();
        }
    }
}
