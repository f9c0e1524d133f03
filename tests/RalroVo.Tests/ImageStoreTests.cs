using System.Drawing;
using System.IO;
using FentaVex.ImageLibrary;
using Xunit;

namespace RalroVo.Tests
{
    public class ImageStoreTests
    {
        [Fact]
        public void ThumbnailStoreSavesAThumbnailAndReadsItBackWithItsImageSize()
        {
            string fn = Path.Combine(TestImages.NewFolder(), "thumbs.dfdb");
            using (DFThumbnailDB db = new DFThumbnailDB(fn))
            {
                Assert.True(db.SaveThumbnailToDB("g1", "/x/a.jpg", new Bitmap(40, 30), 800, 600));
                Image thumb = db.GetThumbnailFromDb("guid", "g1");
                Assert.Equal(new Size(40, 30), thumb.Size);
                Assert.Equal(new Size(800, 600), db.GetImageSizeFromDb("guid", "g1"));
                Assert.Null(db.GetThumbnailFromDb("guid", "g2"));
            }
        }
    }
}
