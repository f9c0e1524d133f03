using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using RalroVo.Filter;
using Xunit;

namespace RalroVo.Tests
{
    public class ApplicationObjectTests
    {
        static List<List<string>> Groups(TDuplicateGroups groups, string dir)
        {
            return groups.groupList.Select(g => g.Members.Select(r => Path.GetFileName(r.name)).OrderBy(n => n).ToList())
                .OrderBy(g => g[0]).ToList();
        }

        static ApplicationObject Searched(out string dir)
        {
            ApplicationObject ao = TestData.NewAppObject();
            dir = TestData.SearchTree();
            ao.searchParameter.Folders.Add(dir);
            bool canceled;
            Assert.Equal(OnFinishEventEnum.Scan, TestData.RunAndWait(ao, ao.SearchDuplicates, out canceled));
            Assert.False(canceled);
            return ao;
        }

        [Fact]
        public void SearchGroupsExactCopiesAndAResizedCopy()
        {
            string dir;
            List<int> reported = new List<int>();
            ApplicationObject ao = Searched(out dir);
            var expected = new List<List<string>> { new List<string> { "a.jpg", "a_copy.jpg", "a_small.jpg" }, new List<string> { "b.png", "b_small.jpg" } };
            Assert.Equal(expected, Groups(ao.duplicateGroups, dir));
            Assert.Equal(expected, Groups(ao.duplicateGroupsFiltered, dir));
            Assert.True(ao.IsUsingLastSearchDB());
            Assert.Equal(5, ao.lastSearchDB.Load<TFileRecord>().Count);
            Assert.Contains("/", ao.RecycleBinStatusDict.Keys);
        }

        [Fact]
        public void CancelStopsASearch()
        {
            ApplicationObject ao = TestData.NewAppObject();
            ao.searchParameter.Folders.Add(TestData.SearchTree());
            ao.OnDuplicateFoundEventDelegate = (list, gid) => { };
            bool canceled;
            TestData.RunAndWait(ao, () => { ao.SearchDuplicates(); ao.CancelSearch(); }, out canceled);
            Assert.True(canceled);
            Assert.Empty(ao.duplicateGroupsFiltered.groupList);
        }

        [Fact]
        public void FilterKeepsOnlyExactCopiesThenLoadRestoresTheGroups()
        {
            string dir;
            ApplicationObject ao = Searched(out dir);
            List<int> reported = new List<int>();
            ao.OnDuplicateFoundEventDelegate = (list, gid) => reported.Add(list.Count);
            ao.filterParameter.IsDisplayFileCopiesOnly = true;
            bool canceled;
            Assert.Equal(OnFinishEventEnum.Filter, TestData.RunAndWait(ao, ao.FilterDuplicates, out canceled));
            Assert.Equal(new List<List<string>> { new List<string> { "a.jpg", "a_copy.jpg" } }, Groups(ao.duplicateGroupsFiltered, dir));
            Assert.Equal(new[] { 2 }, reported);

            ao.filterParameter.IsDisplayFileCopiesOnly = false;
            ao.filterParameter.IsFilterGroupMode = false;
            ao.filterParameter.FilterFolder = ApplicationObject.Folderize(Path.Combine(dir, "nested")).ToLower();
            TestData.RunAndWait(ao, ao.FilterDuplicates, out canceled);
            Assert.Equal(new List<List<string>> { new List<string> { "a_copy.jpg" }, new List<string> { "b_small.jpg" } }, Groups(ao.duplicateGroupsFiltered, dir));

            ApplicationObject fresh = TestData.NewAppObject();
            fresh.filterParameter.IsDisplaySimilarDuplicatesOnly = true;
            Assert.Equal(OnFinishEventEnum.OpenDB, TestData.RunAndWait(fresh, () => fresh.LoadLastSearch(ao.lastSearchDB, "Opening"), out canceled));
            Assert.Equal(2, fresh.duplicateGroups.groupList.Count);
            Assert.Equal(new List<List<string>> { new List<string> { "a.jpg", "a_copy.jpg", "a_small.jpg" }, new List<string> { "b.png", "b_small.jpg" } }, Groups(fresh.duplicateGroupsFiltered, dir));
        }

        [Fact]
        public void AutoMarkByPropertyMarksAllButTheLargest()
        {
            ApplicationObject ao = TestData.NewAppObject();
            AutomarkParameter amp = ao.autoMarkParameter;
            amp.PropertyFilter.Add(BaseFilter.CreateFilterFromFilterStr("FilesizeComparatorFilter>smaller"));
            var recs = new List<TFileRecord> { new TFileRecord { name = "/a", size = 5 }, new TFileRecord { name = "/b", size = 9 }, new TFileRecord { name = "/c", size = 7 } };
            var marks = amp.AutoMarkByProperty(recs).ToDictionary(t => t.Item1.name, t => t.Item2);
            Assert.Equal(new Dictionary<string, bool> { { "/a", true }, { "/b", false }, { "/c", true } }, marks);
        }

        [Fact]
        public void TrialStaysInForce()
        {
            ApplicationObject ao = TestData.NewAppObject();
            Assert.NotEqual(ao.RgnRec.trueRes, ao.RgnRec.intNullMe(ao.RgnRec.SN));
            Assert.NotEqual(ao.RgnRec.trueRes, ao.RgnRec.intNullMe(";( c`e F-1234-5678-ABCD"));
            Assert.Equal(30, ao.TrlRec.TrLimit);
            Assert.Throws<System.Security.Cryptography.CryptographicException>(() => ao.RgnRec.DecryptStr(ao.RgnRec.bsAddr));
        }
    }
}
