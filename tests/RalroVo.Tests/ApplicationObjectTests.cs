using System.Collections.Generic;
using System.IO;
using System.Linq;
using FentaVex.Database;
using Xunit;

namespace RalroVo.Tests
{
    public class ApplicationObjectTests
    {
        [Fact]
        public void CancelStopsASearch()
        {
            ApplicationObject ao = TestData.NewAppObject();
            ao.searchParameter.Folders.Add(TestData.SearchTree());
            ao.OnDuplicateFoundEventDelegate = (list, gid) => { };
            bool canceled;
            TestData.RunAndWait(ao, () => { ao.SearchDuplicates(); ao.CancelSearch(); }, out canceled);
            Assert.True(canceled);
        }

        [Fact]
        public void SimilarImagesOnlyLeavesOutAGroupOfCopiesOnly()
        {
            bool canceled = false;
            long prc = 0;
            ApplicationObject ao = TestData.NewAppObject();
            ao.filterParameter.IsDisplaySimilarDuplicatesOnly = true;
            using (DFDB db = new DFDB(Path.Combine(TestImages.NewFolder(), "search.dfdb"), true))
            {
                db.InsertOrReplace(new List<IDFDBObjectMapper>
                {
                    new TFileRecord { name = "/p/a.jpg", size = 5, md5hash = "m", hash = 1, gid = 1 },
                    new TFileRecord { name = "/q/a.jpg", size = 5, md5hash = "m", hash = 1, gid = 1 },
                    new TFileRecord { name = "/p/b.png", size = 9, hash = 6, gid = 2 },
                    new TFileRecord { name = "/q/b.jpg", size = 4, hash = 7, gid = 2 },
                }, ref canceled, ref prc);
                Assert.Equal(OnFinishEventEnum.OpenDB, TestData.RunAndWait(ao, () => ao.LoadLastSearch(db, "Opening"), out canceled));
            }
            Assert.Equal(2, ao.duplicateGroups.groupList.Count);
            Assert.Equal(new[] { "/p/b.png", "/q/b.jpg" }, ao.duplicateGroupsFiltered.GetAllRecords().Select(r => r.name).OrderBy(n => n));
        }
    }
}
