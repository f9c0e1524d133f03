using System.IO;
using System.Linq;
using System.Windows.Forms;
using Manina.Windows.Forms;
using Xunit;

namespace RalroVo.Tests
{
    public class DeleteTests
    {
        /// <summary>
        /// Marks the named files and clicks Delete, answering Yes to the confirmation and No to
        /// any other question, then waits for the delete to finish.
        /// </summary>
        static void DeleteMarked(MainForm form, params string[] names)
        {
            ImageListView list = MainFormTests.Get<ImageListView>(form, "imageListView");
            foreach (ImageListViewItem item in list.Items.Where(i => names.Contains(Path.GetFileName(i.FileName))))
                item.Checked = true;
            ApplicationObject ao = MainFormTests.Get<ApplicationObject>(form, "AppObject");
            ao.searchStatus.isFinished = false;
            Timer answer = new Timer { Interval = 50 };
            answer.Tick += (s, e) =>
            {
                foreach (Form dialog in Application.OpenForms.Cast<Form>().Where(f => f != form && f.Modal).ToList())
                    dialog.DialogResult = dialog is DeleteForm ? DialogResult.Yes : DialogResult.No;
            };
            answer.Start();
            MainFormTests.Get<ToolStripButton>(form, "DeleteButton").PerformClick();
            MainFormTests.Pump(() => ao.searchStatus.isFinished);
            answer.Stop();
        }

        [Fact]
        public void DeletingTwoMarkedFilesRemovesStoresLogsAndCountsThem()
        {
            string dir;
            MainForm form = SearchJobTests.SearchThroughMainForm(out dir);
            try
            {
                ApplicationObject ao = MainFormTests.Get<ApplicationObject>(form, "AppObject");
                DeleteMarked(form, "a_copy.jpg", "b_small.jpg");
                Assert.False(File.Exists(Path.Combine(dir, "nested", "deep", "a_copy.jpg")));
                Assert.False(File.Exists(Path.Combine(dir, "nested", "b_small.jpg")));
                Assert.True(File.Exists(Path.Combine(dir, "copies", "a.jpg")));
                var deleted = ao.CurrentAppDatabases.DuplicateDB.Load<TFileRecord>().Where(r => r.isDeleted).Select(r => Path.GetFileName(r.name)).OrderBy(n => n);
                Assert.Equal(new[] { "a_copy.jpg", "b_small.jpg" }, deleted);
                Assert.Equal(2, ao.CurrentAppDatabases.DuplicateDB.LoadLog(false).Count);
                Assert.Equal(2, ao.TrlRec.DeletedCount);
                Assert.Equal(2, ao.duplicateStat.DeletedCount);
            }
            finally
            {
                MainFormTests.Close(form);
            }
        }

        [Fact]
        public void DeleteRefusesOnceTheTrialLimitIsReached()
        {
            string dir;
            MainForm form = SearchJobTests.SearchThroughMainForm(out dir);
            try
            {
                ApplicationObject ao = MainFormTests.Get<ApplicationObject>(form, "AppObject");
                ao.TrlRec.DeletedCount = ao.TrlRec.TrLimit;
                DeleteMarked(form, "b_small.jpg");
                Assert.True(File.Exists(Path.Combine(dir, "nested", "b_small.jpg")));
                Assert.Empty(ao.CurrentAppDatabases.DuplicateDB.LoadLog(false));
            }
            finally
            {
                MainFormTests.Close(form);
            }
        }
    }
}
