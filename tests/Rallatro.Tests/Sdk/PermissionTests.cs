using System.Threading.Tasks;
using Rallatro.Administration;
using Rallatro.Core;
using Rallatro.Utils;
using Xunit;

namespace Rallatro.Tests.Sdk
{
    public class PermissionTests
    {
        [Fact]
        public async Task SupplierSave_WithoutGrantedRight_IsDeniedBeforeAnyRequest()
        {
            var server = new RallatroServer();
            var supplier = server.Suppliers.NewSupplier("Водоканал", SystemType.ColdWater);

            var ex = await Assert.ThrowsAsync<PermissionDeniedException>(() => supplier.SaveAsync());

            Assert.Contains(AccessRight.EditSupplier.GetDescription(), ex.Message);
            Assert.True(supplier.IsNewRecord);
        }

    }
}
