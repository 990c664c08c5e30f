using System;
using System.IO;
using System.Linq;
using App.Storage;
using NorneZo.Data;
using Xunit;

namespace NorneZo.Tests
{
    public class TagListFileTests : IDisposable
    {
        private readonly string dir = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N"));

        public TagListFileTests()
        {
            Directory.CreateDirectory(dir);
        }

        public void Dispose()
        {
            Directory.Delete(dir, true);
        }

        private string Write(string name, string xml)
        {
            string path = Path.Combine(dir, name);
            File.WriteAllText(path, xml);
            return path;
        }

        [Fact]
        public void TagsSavedFromOneTabOpenTheSameInAnother()
        {
            string path = Path.Combine(dir, "list.xml");
            using (var editor = new TagEditorControl())
            {
                editor.RefreshTags();
                editor.TagContext.Tags.Add(new TagData { TagId = 1, TagName = "Speed", Device = "D", Address = "100", DataType = TagDataType.Int32, NumberOfArray = 3, IsMonitor = true, Comment = "a & b", DisplayFormat = TagDataDisplayFormat.HexadecimalReadable });
                editor.TagContext.Tags.Add(new TagData { TagId = 2, TagName = "Ok", Device = "M", Address = "7", DataType = TagDataType.Boolean, IsNotify = true, Comment = "" });
                editor.TagContext.Context.Settings.Address = "127.0.0.1";
                editor.TagContext.Context.Settings.Port = "5000";
                Assert.True(editor.Save(path));
            }

            using (var other = new TagEditorControl())
            {
                other.LoadFile(path);
                var tags = other.TagContext.Tags;
                Assert.Equal(new[] { "Speed", "Ok" }, tags.Select(t => t.TagName));
                Assert.Equal(new[] { 1, 2 }, tags.Select(t => t.TagId));
                Assert.Equal(new[] { "D", "M" }, tags.Select(t => t.Device));
                Assert.Equal(new[] { "100", "7" }, tags.Select(t => t.Address));
                Assert.Equal(new[] { TagDataType.Int32, TagDataType.Boolean }, tags.Select(t => t.DataType).ToArray());
                Assert.Equal(new[] { 3, 1 }, tags.Select(t => t.NumberOfArray));
                Assert.Equal(new[] { true, false }, tags.Select(t => t.IsMonitor));
                Assert.Equal(new[] { false, true }, tags.Select(t => t.IsNotify));
                Assert.Equal(new[] { "a & b", "" }, tags.Select(t => t.Comment));
                Assert.Equal(new[] { TagDataDisplayFormat.HexadecimalReadable, TagDataDisplayFormat.Decimal }, tags.Select(t => t.DisplayFormat).ToArray());
                Assert.Equal("127.0.0.1", other.TagContext.Context.Settings.Address);
                Assert.Equal("5000", other.TagContext.Context.Settings.Port);
            }
        }

        [Fact]
        public void MissingFileGivesAnEmptyListWithoutError()
        {
            string error = null;
            var tags = TagRepository.ReadTags(Path.Combine(dir, "none.xml"), ref error);
            Assert.Empty(tags);
            Assert.Equal(string.Empty, error);
        }

        [Fact]
        public void WrongRootIsRefused()
        {
            string path = Write("wrong.xml", "<Other><Tag><Name>x</Name></Tag></Other>");
            Assert.ThrowsAny<Exception>(() => new ProjectConfig().LoadFile(path));

            string error = null;
            Assert.Empty(TagRepository.ReadTags(path, ref error));
            Assert.NotEmpty(error);
        }

        [Fact]
        public void BadValueIsReportedAndEarlierTagsAreKept()
        {
            string root = NorneZo.Scripting.Data.XmlName.Root;
            string path = Write("bad.xml", "<" + root + "><Tag><Name>a</Name><Count>2</Count></Tag><Tag><Name>b</Name><Count>two</Count></Tag></" + root + ">");
            string error = null;
            var tags = TagRepository.ReadTags(path, ref error);
            Assert.NotEmpty(error);
            Assert.Equal("a", tags.Single().TagName);
            Assert.Equal(2, tags.Single().NumberOfArray);
        }
    }
}
