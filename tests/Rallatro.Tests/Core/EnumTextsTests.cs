/*
 * Checks how enum values get display texts and how flag values are built and split. Descriptions
 * come from resource strings and attributes through the GetDescription and GetShortDescription
 * extensions of EnumUtils. ConstructFlags ORs a sequence into one value, and DeconstructFlags
 * splits it back under a filter.
 */
using System.Linq;
using Rallatro.Core;
using Rallatro.Core.LanguageResources;
using Rallatro.Data;
using Rallatro.Utils;
using Xunit;

namespace Rallatro.Tests.Core
{
    public class EnumTextsTests
    {
        [Fact]
        public void Descriptions_ComeFromAttributesAndResources()
        {
            Assert.Equal("Теплоснабжение", Messages.SystemType_Heat);
            // The extension and the resource string give the same text, so the description is read
            // from resources.
            Assert.Equal("Теплоснабжение", SystemType.Heat.GetDescription());
            Assert.Equal("Регулирование", EnumUtils.GetDescription(SystemType.Control));
            Assert.Equal("T2", DataParameter.T_out.GetShortDescription());
        }

        [Fact]
        public void ShortDescription_FallsBackToDescriptionThenName()
        {
            // With no short description, the full description is returned.
            Assert.Equal("Теплоснабжение", SystemType.Heat.GetShortDescription());
            // A combined value has no description of its own, so the member names are joined with
            // ", ".
            Assert.Equal("Heat, Gas", (SystemType.Heat | SystemType.Gas).GetDescription());
        }

        [Fact]
        public void Flags_AreConstructedAndDeconstructed()
        {
            var flags = new[] { SystemType.Heat, SystemType.Gas }.ConstructFlags();

            Assert.Equal(SystemType.Heat | SystemType.Gas, flags);
            // The predicate drops None, which would otherwise appear because every value contains
            // zero bits.
            Assert.Equal(new[] { SystemType.Heat, SystemType.Gas }, flags.DeconstructFlags(x => x != SystemType.None).ToArray());
            // An empty sequence gives None, the zero value.
            Assert.Equal(SystemType.None, EnumUtils.ConstructFlags(new SystemType[0]));
        }
    }
}
