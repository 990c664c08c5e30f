using App.Storage;
using Xunit;

namespace NorneZo.Tests
{
    public class HiddenValueTests
    {
        [Fact]
        public void NumberTablesAreReadFromTheEmbeddedResource()
        {
            // Placeholder table: every entry is its own index (shared/hidden-values.md rule 2).
            Assert.Equal(0, ResourceTables.GetIntAt(0));
            Assert.Equal(2057, ResourceTables.GetIntAt(2057));
            Assert.Equal(3L, ResourceTables.GetLongAt(3));
            Assert.Equal(8f, ResourceTables.GetFloatAt(8));
            Assert.Equal(0d, ResourceTables.GetDoubleAt(0));
        }
    }
}
