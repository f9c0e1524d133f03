/*
 * Tests the model layer without a window. It covers the generic DFDB store's insert, partial
 * update and load of file records and saved searches. It also covers filters built from
 * "name>mode>value" rule strings and the recursive file search with its type, hidden-file and size
 * limits. Each test works in a fresh folder; the search test uses the generated search tree plus
 * two extra hidden pictures.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using FentaVex.Database;
using RalroVo.Filter;
using Xunit;

namespace RalroVo.Tests
{
    public class ModelTests
    {
        [Fact]
        public void StoreRoundTripsRecordsAndSearchAndUpdatesNamedColumns()
        {
            string fn = Path.Combine(TestImages.NewFolder(), "search.dfdb");
            TFileRecord big = new TFileRecord { name = "/p/a.jpg", size = 10, gid = 3, hash = 0x8000000000000001UL, md5hash = "m", imageSize = new Size(4, 3),
                mdate = new DateTime(2021, 1, 2, 3, 4, 5), cdate = new DateTime(2020, 1, 1), deletedStatus = DeleteStatusEnum.RecycleBin };
            TFileRecord other = new TFileRecord { name = "/p/b.jpg", size = 20, gid = 3, hash = 5 };
            SearchSave save = new SearchSave { Name = "trip", AppVersionInt = 1800, CreationDate = new DateTime(2022, 2, 2), IsExifAutoRotate = true };
            bool canceled = false;
            long prc = 0;
            using (DFDB db = new DFDB(fn, true))
            {
                // Two file records and then one saved search go through the same prc counter.
                db.InsertOrReplace(new List<IDFDBObjectMapper> { big, other }, ref canceled, ref prc);
                db.InsertOrReplace(new List<IDFDBObjectMapper> { save }, ref canceled, ref prc);
                big.isDeleted = true;
                big.size = 999;
                // Only the isdeleted column is written. The size of 999 set above stays out of the
                // file, so the reload expects 10.
                db.UpdateDb("fn", "/p/a.jpg", new HashSet<string> { "isdeleted" }, big);
                save.ModifiedDate = new DateTime(2023, 3, 3);
                // With a null key field and value, the modifieddate column of the saved search is
                // updated. There is only one such row, and the reload checks it.
                db.UpdateDb(null, null, new HashSet<string> { "modifieddate" }, save);
            }
            // prc counts the objects written by both InsertOrReplace calls, 2 + 1 = 3.
            Assert.Equal(3, prc);
            using (DFDB db = new DFDB(fn, false))
            {
                List<TFileRecord> recs = db.Load<TFileRecord>().OrderBy(r => r.name).ToList();
                Assert.Equal(2, recs.Count);
                // The top bit is set, so this checks that the hash comes back unsigned and not as
                // a negative long.
                Assert.Equal(0x8000000000000001UL, recs[0].hash);
                Assert.True(recs[0].isDeleted);
                Assert.Equal(10, recs[0].size);
                Assert.Equal(new Size(4, 3), recs[0].imageSize);
                Assert.Equal(new DateTime(2021, 1, 2, 3, 4, 5), recs[0].mdate);
                Assert.Equal(DeleteStatusEnum.RecycleBin, recs[0].deletedStatus);
                // The id held by the object after the insert must match the one loaded from the
                // file.
                Assert.Equal(big.id, recs[0].id);
                Assert.False(recs[1].isDeleted);
                SearchSave loaded = db.Load<SearchSave>().Single();
                Assert.Equal("trip", loaded.Name);
                Assert.True(loaded.IsExifAutoRotate);
                Assert.Equal(new DateTime(2023, 3, 3), loaded.ModifiedDate);
            }
        }

        /// <summary>
        /// Filter tests need only a path and a size, and size defaults to 1.
        /// </summary>
        static TFileRecord Rec(string name, long size = 1) { return new TFileRecord { name = name, size = size }; }

        /// <summary>
        /// Each case gives a rule string plus ';'-separated paths that must and must not match.
        /// "starts with" takes subfolders while "is" takes only the folder itself. Extension and
        /// name matches ignore case (a.JPG, img_1), and '|' joins several values. "Others" takes
        /// .xyz but not .nef.
        /// </summary>
        [Theory]
        [InlineData("FolderFilter>starts with>/photos/trip", "/photos/trip/a.jpg;/photos/trip/x/b.png", "/photos/other/c.jpg")]
        [InlineData("FolderFilter>is>/photos/trip", "/photos/trip/a.jpg", "/photos/trip/x/b.png;/photos/other/c.jpg")]
        [InlineData("FolderNameFilter>is>x", "/photos/trip/x/b.png", "/photos/trip/a.jpg")]
        [InlineData("FullnameFilter>contains>trip/a", "/photos/trip/a.jpg", "/photos/trip/x/b.png")]
        [InlineData("FilenameFilter>starts with>IMG", "/p/img_1.jpg", "/p/a_img.jpg")]
        [InlineData("FileExtensionFilter>is>.jpg", "/p/a.JPG;/p/b.jpg", "/p/c.png;/p/d")]
        [InlineData("FileExtensionFilter>is not>.jpg|.png", "/p/c.gif", "/p/a.jpg;/p/b.png")]
        [InlineData("ImageFormatFilter>is>JPEG|Others", "/p/a.jpeg;/p/b.xyz", "/p/c.png;/p/d.nef")]
        public void FilterFromItsRuleStringMatchesTheRightRecords(string rule, string matching, string notMatching)
        {
            BaseFilter filter = BaseFilter.CreateFilterFromFilterStr(rule);
            // The filter's type name must be the text before the first '>'.
            Assert.Equal(rule.Split('>')[0], filter.GetType().Name);
            foreach (string name in matching.Split(';'))
                Assert.True(filter.IsMatch(Rec(name)), name);
            foreach (string name in notMatching.Split(';'))
                Assert.False(filter.IsMatch(Rec(name)), name);
        }

        [Fact]
        public void SearchFindsOnlyChosenTypesSkipsHiddenAndSmallFiles()
        {
            string dir = TestData.SearchTree();
            // Two JPEGs hidden by a leading dot, one inside a dot folder and one by its own name.
            // Both are counted only when hidden files are searched, which takes find(true) from 6
            // to 8.
            TestImages.Draw(Path.Combine(dir, ".hidden", "h.jpg"), 50, 50, 1, System.Drawing.Imaging.ImageFormat.Jpeg);
            TestImages.Draw(Path.Combine(dir, ".h.jpg"), 50, 50, 1, System.Drawing.Imaging.ImageFormat.Jpeg);
            SearchParameter sp = new SearchParameter { ImageType = SearchImageType.Jpeg | SearchImageType.Png };
            bool canceled = false;
            long prc = 0;
            string current = "";
            // find reruns the search with the given hidden flag, cuts the folder and its separator
            // off each path, and sorts. The lists then compare as relative names.
            Func<bool, List<string>> find = hidden => new TSearchFiles().GetFilesRecursive(dir, hidden, ref canceled, ref prc, ref current, sp)
                .Select(r => r.name.Substring(dir.Length + 1)).OrderBy(n => n).ToList();

            Assert.Equal(new[] { "b.png", "copies/a.jpg", "copies/a_small.jpg", "nested/b_small.jpg", "nested/d.png", "nested/deep/a_copy.jpg" }, find(false));
            Assert.Equal(8, find(true).Count);

            // All types brings in notes.txt, which is not an image.
            sp.ImageType = SearchImageType.All;
            Assert.Contains("notes.txt", find(false));

            sp.ImageType = SearchImageType.Png;
            // The minimum is one byte over d.png's length, so d.png falls below it and only the
            // larger b.png stays.
            sp.MinFileSize = new FileInfo(Path.Combine(dir, "nested", "d.png")).Length + 1;
            Assert.Equal(new[] { "b.png" }, find(false));
        }
    }
}
