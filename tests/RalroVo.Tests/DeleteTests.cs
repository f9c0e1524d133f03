using System;
using System.Collections.Generic;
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
        /// Marks the named files and clicks Delete, answering Yes to the confirmation, noRecycleBin
        /// to the no-recycle-bin warning and No to any other question, then waits for a delete
        /// that it starts. Returns the kinds of dialog shown.
        /// </summary>
        static List<Type> DeleteMarked(MainForm form, DialogResult noRecycleBin, params string[] names)
        {
            ImageListView list = MainFormTests.Get<ImageListView>(form, "imageListView");
            foreach (ImageListViewItem item in list.Items.Where(i => names.Contains(Path.GetFileName(i.FileName))))
                item.Checked = true;
            ApplicationObject ao = MainFormTests.Get<ApplicationObject>(form, "AppObject");
            List<Type> shown = new List<Type>();
            Timer answer = new Timer { Interval = 50 };
            answer.Tick += (s, e) =>
            {
                foreach (Form dialog in Application.OpenForms.Cast<Form>().Where(f => f != form && f.Modal).ToList())
                {
                    shown.Add(dialog.GetType());
                    dialog.DialogResult = dialog is DeleteForm ? DialogResult.Yes : dialog is WarnNoRecycleBinForm ? noRecycleBin : DialogResult.No;
                }
            };
            answer.Start();
            // A delete that starts sets isFinished to false before the click returns.
            MainFormTests.Get<ToolStripButton>(form, "DeleteButton").PerformClick();
            MainFormTests.Pump(() => ao.searchStatus.isFinished);
            answer.Stop();
            return shown;
        }

        [Fact]
        public void DeletingTwoMarkedFilesAsksAboutTheMissingRecycleBinThenRemovesStoresLogsAndCountsThem()
        {
            string dir;
            MainForm form = SearchJobTests.SearchThroughMainForm(out dir);
            try
            {
                ApplicationObject ao = MainFormTests.Get<ApplicationObject>(form, "AppObject");
                string aCopy = Path.Combine(dir, "nested", "deep", "a_copy.jpg"), bSmall = Path.Combine(dir, "nested", "b_small.jpg");
                // No drive here has a recycle bin: Cancel and Skip this drive keep the files.
                Assert.Equal(new[] { typeof(DeleteForm), typeof(WarnNoRecycleBinForm) }, DeleteMarked(form, DialogResult.Cancel, "a_copy.jpg", "b_small.jpg"));
                DeleteMarked(form, DialogResult.Ignore);
                Assert.True(File.Exists(aCopy) && File.Exists(bSmall));
                Assert.Equal(0, ao.TrlRec.DeletedCount);

                Assert.Contains(typeof(WarnNoRecycleBinForm), DeleteMarked(form, DialogResult.OK));
                Assert.False(File.Exists(aCopy));
                Assert.False(File.Exists(bSmall));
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
                DeleteMarked(form, DialogResult.OK, "b_small.jpg");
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
