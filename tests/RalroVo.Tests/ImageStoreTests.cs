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
    

        [Fact]
        public void HashStoreRoundTripsARecordWithItsSizeAndRotatedHash()
        {
            string fn = Path.Combine(TestImages.NewFolder(), "hashes.dfdb");
            TFileRecord rec = new TFileRecord { name = "/x/a.jpg", hash = 0xF00000000000000FUL, size = 1234, md5hash = "abc", imageSize = new Size(640, 480) };
            rec.mdate = new System.DateTime(2020, 5, 6, 7, 8, 9);
            rec.tempObjs.isInsertToDB = true;
            bool canceled = false;
            long prc = 0;
            using (DFImageHashDB db = new DFImageHashDB(fn, false))
            {
                db.InsertHashes(new System.Collections.Generic.List<TFileRecord> { rec }, ref canceled, ref prc, false);
                rec.hash = 77;
                rec.tempObjs.isDBRecExists = true;
                db.InsertHashes(new System.Collections.Generic.List<TFileRecord> { rec }, ref canceled, ref prc, true);
            }
            using (DFImageHashDB db = new DFImageHashDB(fn, false))
            {
                DFImageHashDB.dbData data = db.GetImageHashData("filename", "/x/a.jpg");
                Assert.True(data.isexist);
                Assert.Equal(0xF00000000000000FUL, data.hash);
                Assert.Equal(77UL, data.rotatedhash);
                Assert.Equal(1234, data.fz);
                Assert.Equal(640, data.imgwidth);
                Assert.Equal(480, data.imgheight);
                Assert.Equal(1, db.GetDBVersion());
                Assert.False(db.GetImageHashData("filename", "/x/b.jpg").isexist);
            }
        }
    }
}
