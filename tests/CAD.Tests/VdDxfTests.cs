/*
 * Tests the lookups of vdDXF's block table and image list: a known name or handle is found, and an
 * unknown one gives an empty string, false or null.
 */
using vdDXF;
using Xunit;

namespace CAD.Tests
{
    public class VdDxfTests
    {
        [Fact]
        public void Block_table_and_image_lists_find_their_entries()
        {
            RecordList blocks = new RecordList();
            blocks.Add(new BlkRecord("*Model_Space", "1F"));
            blocks.Add(new BlkRecord("DOOR", "2A"));
            Assert.Equal("2A", blocks.FindHandleFromBlockTable("DOOR"));
            Assert.Equal("", blocks.FindHandleFromBlockTable("WINDOW"));

            ImageRecordList images = new ImageRecordList();
            images.Add(new ImageRecord("30", "31", "logo", "logo.png"));
            Assert.True(images.FindHandle("30"));
            // Only the first handle given to ImageRecord, 30, is found by FindHandle; the second,
            // 31, is not.
            Assert.False(images.FindHandle("31"));
            Assert.Equal("logo.png", images.FindDefName("logo").ImageFilename);
            Assert.Null(images.FindDefName("map"));
        }
    }
}
