/*
 * Exercises the SQLite-backed stores, each in a fresh folder. These are the thumbnail store, the
 * hash store, the duplicates, trash and library stores, and the list adaptor that serves
 * thumbnails out of the thumbnail store. Each test writes through one store object and reads back
 * through the same object, a reopened one, or a raw SQLite query. That way, each value is checked
 * after passing through the store's own conversions.
 */
using System.Collections.Generic;
using System.Data.SQLite;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Threading;
using FentaVex.ImageLibrary;
using FentaVex.ImageListview.Adaptors;
using Manina.Windows.Forms;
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
                // The stored image size, 800x600, differs from the bitmap's own 40x30, so the two
                // reads below can tell the thumbnail size and the recorded size apart.
                Assert.True(db.SaveThumbnailToDB("g1", "/x/a.jpg", new Bitmap(40, 30), 800, 600));
                Image thumb = db.GetThumbnailFromDb("guid", "g1");
                Assert.Equal(new Size(40, 30), thumb.Size);
                Assert.Equal(new Size(800, 600), db.GetImageSizeFromDb("guid", "g1"));
                // A guid that was never saved gives null rather than an error.
                Assert.Null(db.GetThumbnailFromDb("guid", "g2"));
            }
        }
    

        [Fact]
        public void HashStoreRoundTripsARecordWithItsSizeAndRotatedHash()
        {
            string fn = Path.Combine(TestImages.NewFolder(), "hashes.dfdb");
            // The hash has both its top and bottom bits set, so it lies above long.MaxValue and
            // the round trip shows that such a value survives the database.
            TFileRecord rec = new TFileRecord { name = "/x/a.jpg", hash = 0xF00000000000000FUL, size = 1234, md5hash = "abc", imageSize = new Size(640, 480) };
            rec.mdate = new System.DateTime(2020, 5, 6, 7, 8, 9);
            // The first InsertHashes runs with this flag set and a final false. The second sets
            // isDBRecExists and passes true. The reads below expect the second call to put 77 into
            // rotatedhash while the first hash stays in hash.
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
            // Reopening the file shows that the values were written out, not just held by the
            // first object.
            using (DFImageHashDB db = new DFImageHashDB(fn, false))
            {
                DFImageHashDB.dbData data = db.GetImageHashData("filename", "/x/a.jpg");
                Assert.True(data.isexist);
                Assert.Equal(0xF00000000000000FUL, data.hash);
                Assert.Equal(77UL, data.rotatedhash);
                Assert.Equal(1234, data.filesize);
                Assert.Equal(640, data.imgwidth);
                Assert.Equal(480, data.imgheight);
                // A store created here reports version 1.
                Assert.Equal(1, db.GetDBVersion());
                var row = db.GetImageHash("filename", "/x/a.jpg");
                Assert.Equal(0xF00000000000000FUL, row.Item1);
                // GetImageHash returns a tuple long enough to have Rest, and its eighth element,
                // Rest.Item1, carries the rotated hash.
                Assert.Equal(77UL, row.Rest.Item1);
                Assert.False(db.GetImageHashData("filename", "/x/b.jpg").isexist);
            }
        }

        [Fact]
        public void ListAdaptorRebuildsACachedThumbnailSmallerThanTheRequest()
        {
            string dir = TestImages.NewFolder();
            using (DFThumbnailDB db = new DFThumbnailDB(Path.Combine(dir, "thumbs.dfdb")))
            {
                // Only the thumbnail store is given. The other two collaborators are null, and the
                // semaphore lets one caller in at a time.
                DFImageListAdaptor adaptor = new DFImageListAdaptor(null, db, null, new Semaphore(1, 1));
                ImageListViewItem a = new ImageListViewItem(TestImages.Draw(Path.Combine(dir, "a.png"), 1000, 800, 1, ImageFormat.Png)) { Tag = new TFileRecord() };
                ImageListViewItem b = new ImageListViewItem(TestImages.Draw(Path.Combine(dir, "b.png"), 1000, 800, 2, ImageFormat.Png)) { Tag = new TFileRecord() };
                // Only b gets a cached 512x410 thumbnail, saved under its file name. Both 900x900
                // requests still return width 900 from the 1000x800 sources, so a cached thumbnail
                // smaller than the request is rebuilt rather than returned.
                db.SaveThumbnailToDB("b", b.FileName, new Bitmap(512, 410), 512, 512);
                Assert.Equal(900, adaptor.GetThumbnail(a, new Size(900, 900), UseEmbeddedThumbnails.Auto, true, false).Width);
                Assert.Equal(900, adaptor.GetThumbnail(b, new Size(900, 900), UseEmbeddedThumbnails.Auto, true, false).Width);
            }
        }

        [Fact]
        public void DuplicatesTrashAndLibraryStoresKeepWhatTheyWereGiven()
        {
            // The trailing separator lets store file names be appended directly, and
            // DFImageLibrary takes this folder and keeps its Library.dfdb there.
            string dir = TestImages.NewFolder() + Path.DirectorySeparatorChar;
            TFileRecord rec = new TFileRecord { id = "1", name = "/x/a.jpg", trashFilename = "/t/1.jpg", hash = 12345, size = 10, md5hash = "abc", imageSize = new Size(4, 3) };
            bool canceled = false;
            long prc = 0;
            DFDuplicatesDB duplicates = new DFDuplicatesDB(dir + "dups.dfdb", false);
            duplicates.InsertData(new List<TFileRecord> { rec }, ref canceled, ref prc);
            Assert.Equal(12345UL, duplicates.LoadData()[0].hash);
            duplicates.Dispose();
            using (DFFileTrashDB db = new DFFileTrashDB(dir + "trash.dfdb", false))
            {
                db.InsertData(new List<TFileRecord> { rec }, ref canceled, ref prc);
                rec.size = 20;
                // Updating by id after raising size from 10 to 20 must rewrite the existing row,
                // and the load sees 20.
                db.UpdateDb("id", "1", rec);
                Assert.Equal(20, db.LoadData()[0].size);
            }
            using (DFImageLibrary library = new DFImageLibrary(dir))
                library.AddFiles(new List<string> { TestImages.Draw(dir + "a.png", 10, 10, 1, ImageFormat.Png) });
            // Opening and disposing a second library on the same folder must still leave exactly
            // the one row in Main, counted through SQLite itself.
            new DFImageLibrary(dir).Dispose();
            using (SQLiteConnection conn = new SQLiteConnection("Data source=" + dir + "Library.dfdb"))
            using (SQLiteCommand cmd = new SQLiteCommand("select count(*) from Main", conn))
            {
                conn.Open();
                // SQLite returns count(*) as a long, hence 1L.
                Assert.Equal(1L, cmd.ExecuteScalar());
            }
        }
    }
}
