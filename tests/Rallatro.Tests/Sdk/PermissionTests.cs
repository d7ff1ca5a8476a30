/*
 * Checks that saving an object is refused with PermissionDeniedException when the session lacks
 * the matching access right. The first test uses a RallatroServer created without ConnectAsync.
 * The others connect as "operator" through the StandInFixture, which xUnit shares across the class
 * via IClassFixture.
 */
using System.Threading.Tasks;
using Rallatro.Administration;
using Rallatro.Core;
using Rallatro.Reports;
using Rallatro.Tests.SdkJobs;
using Rallatro.Utils;
using Xunit;

namespace Rallatro.Tests.Sdk
{
    public class PermissionTests : IClassFixture<StandInFixture>
    {
        private readonly StandInFixture _standIn;

        public PermissionTests(StandInFixture standIn) { _standIn = standIn; }

        [Fact]
        public async Task SupplierSave_WithoutGrantedRight_IsDeniedBeforeAnyRequest()
        {
            // The server is created directly and never connected, so it holds no granted rights.
            var server = new RallatroServer();
            var supplier = server.Suppliers.NewSupplier("Водоканал", SystemType.ColdWater);

            var ex = await Assert.ThrowsAsync<PermissionDeniedException>(() => supplier.SaveAsync());

            // The message must include the description text of the right that was missing.
            Assert.Contains(AccessRight.EditSupplier.GetDescription(), ex.Message);
            // The supplier is still a new record, which shows the save never completed.
            Assert.True(supplier.IsNewRecord);
        }

        [Fact]
        public async Task ReportTemplateSave_ByOperatorWhoOnlyViewsReports_IsDenied()
        {
            var server = await _standIn.ConnectAsync("operator", "operator");
            var template = new ReportTemplate(server) { Title = "Ведомость", IsUser = true, Type = ReportType.Summary, Entity = ReportEntity.Node };

            // The operator holds the view right for prepared reports, which proves viewing does
            // not imply the right to edit templates.
            Assert.True(server.IsPermissionGranted(AccessRight.ViewPreparedReport));
            var ex = await Assert.ThrowsAsync<PermissionDeniedException>(() => template.SaveAsync());
            Assert.Contains("Редактирование отчетных форм запрещено", ex.Message);
            await server.DisconnectAsync();
        }

        [Fact]
        public async Task MeasurePointSave_ByOperatorWhoOnlyViewsData_IsDenied()
        {
            // An admin session creates and saves the node so the operator has an existing node to
            // attach a point to.
            var admin = await _standIn.ConnectAsync();
            var node = admin.Nodes.NewNode("Котельная 30");
            await node.SaveAsync();
            var server = await _standIn.ConnectAsync("operator", "operator");
            var point = (await server.Nodes.GetByIdAsync(node.Id)).NewMeasurePoint("ХВС", SystemType.ColdWater);

            var ex = await Assert.ThrowsAsync<PermissionDeniedException>(() => point.SaveAsync());

            Assert.Contains("Редактирование точек учета запрещено", ex.Message);
            // Listing through the admin session confirms the denied point was not stored.
            Assert.Empty(await admin.MeasurePoints.GetListByNodeAsync(node.Id));
            await server.DisconnectAsync();
            await admin.DisconnectAsync();
        }
    }
}
