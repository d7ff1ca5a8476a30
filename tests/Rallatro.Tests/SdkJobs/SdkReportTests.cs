using System.Linq;
using System.Threading.Tasks;
using Rallatro.Administration;
using Rallatro.Core;
using Rallatro.Http;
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
            await server.RestClient.CreateReport(new Models.Report { Title = "Ведомость учета", ReportType = ReportType.Summary, Entity = ReportEntity.Node, ReportTemplateId = template.Id });
            var node = server.Nodes.NewNode("Котельная 9");
            await node.SaveAsync();
            node = await server.Nodes.GetByIdAsync(node.Id, NodeInfoFlags.Reports);
            var nodeReport = node.Reports.Single();

            var task = server.ReportGeneratingTasks.NewReportGeneratingTask("Ведомость за месяц");
            task.Report = nodeReport.Report;
            task.Nodes.Add(node);
            task.MeasurePointSystems = SystemType.Heat;
            await task.SaveAsync();
            var tasks = await server.ReportGeneratingTasks.GetListAsync();
            var read = await server.ReportGeneratingTasks.GetByIdAsync(task.Id);

            Assert.Equal("Ведомость (форма)", nodeReport.ReportTemplate.Title);
            Assert.Equal("Ведомость за месяц", tasks.Single().Title);
            Assert.Equal("Ведомость учета", read.Report.Title);
            await server.DisconnectAsync();
        }
    }
}
