/*
 * Checks the catalogue of built-in data parameters and user-defined ones. Each built-in parameter
 * has a descriptor with a category, a system unit, texts and a pipe. The shared store finds
 * descriptors by name and filters them by system type. A user descriptor is built with an id above
 * the user start id and is treated as an EAV field.
 */
using System.Linq;
using Rallatro.Core;
using Rallatro.Data;
using Xunit;

namespace Rallatro.Tests.Core
{
    public class DataParameterCatalogueTests
    {
        [Fact]
        public void Descriptor_HasCategoryUnitAndTexts()
        {
            // Static lookup by enum value; the store below is reached through the Instance
            // singleton.
            var descriptor = DataParameterDescriptor.Get(DataParameter.T_in);

            Assert.Equal(DataParameterCategory.Temperature, descriptor.Category);
            Assert.Equal(Unit.CelsiusDegree, descriptor.SystemUnit);
            Assert.Equal("°C", descriptor.SystemUnitTitle);
            Assert.Equal("Температура в подающей магистрали", descriptor.Title);
            // The full title is the short name, " - ", then the title.
            Assert.Equal("T1 - Температура в подающей магистрали", descriptor.FullTitle);
            Assert.Equal(WaterPipe.Flow, descriptor.WaterPipe);
            Assert.Equal(ResourceKind.Water, descriptor.ResourceKinds);
        }

        [Fact]
        public void Store_FindsByNameAndSelectsBySystem()
        {
            // Lookup is by enum member name as a string; an unknown name returns false rather than
            // throwing.
            Assert.True(DataParameterDescriptor.Instance.TryGet("Q_in", out var q));
            Assert.Equal(DataParameterCategory.Heat, q.Category);
            Assert.False(DataParameterDescriptor.Instance.TryGet("NoSuchParameter", out _));

            // Gas parameters include DensityStd but exclude Ap, so filtering is per system type
            // and not the whole catalogue.
            var gas = DataParameterDescriptor.Instance.GetSystemParameters(SystemType.Gas);
            Assert.Contains(gas, x => x.DataParameter == DataParameter.DensityStd);
            Assert.DoesNotContain(gas, x => x.DataParameter == DataParameter.Ap);
        }

        [Fact]
        public void UserDescriptor_IsEavWithUserFieldName()
        {
            // Ids for user descriptors must start above UserDescriptorStartId.
            var descriptor = DataParameterDescriptor.FromUser(DataParameterDescriptor.UserDescriptorStartId + 1, "Udp", "Давление",
                "Pu", SystemType.Heat, DataParameterCategory.Pressure);

            Assert.True(descriptor.IsUser);
            Assert.True(descriptor.IsEav);
            // The report field name is "__u_" plus the user field name.
            Assert.Equal("__u_Udp", descriptor.ReportFieldName);
            // Only Heat was given as the system, yet the resource kind comes out as Water.
            Assert.Equal(ResourceKind.Water, descriptor.ResourceKinds);
        }
    }
}
