/*
 * Sums counts and byte sizes over a set of duplicate groups: visible records, visible records
 * whose linked list item is checked, deleted records (with those whose status is InBucket counted
 * apart), and the duplicates beyond one kept file per group. Calculate first calls Reset and then
 * rebuilds every counter in one pass over each group's members. HardReset also clears the two
 * search totals, which Calculate never touches.
 */
using System.Collections.Generic;

using FentaVex.Extensions;
using System.Diagnostics;
using Manina.Windows.Forms;

namespace RalroVo
{
    public class DuplicateStatistic
    {
        /// <summary>
        /// Set from outside this class; only HardReset clears it, not Reset or Calculate.
        /// </summary>
        public uint SearchTotalFile { get; set; }
        public uint SearchTotalImage { get; set; }

        /// <summary>
        /// Counts only visible records, deleted or not.
        /// </summary>
        public int TotalItem { get; private set; }
        public long TotalItemSize { get; private set; }
        public int MarkedItem { get; private set; }
        public long MarkedItemSize { get; private set; }
        public int GroupCount { get; private set; }
        public int VisibleGroupCount { get; private set; }
        public int DuplicateCount { get; private set; }
        public long DuplicateSize { get; private set; }
        public int DeletedCount { get; private set; }
        public long DeletedSize { get; private set; }
        public int InBucketCount { get; private set; }
        public long InBucketSize { get; private set; }


        public StatisticChartType StatChartType;

        /// <summary>
        /// Zeros every derived counter but leaves the search totals and StatChartType as they are.
        /// </summary>
        public void Reset()
        {
            TotalItem = 0;
            TotalItemSize = 0;
            GroupCount = 0;
            DuplicateCount = 0;
            DuplicateSize = 0;

            DeletedCount = 0;
            DeletedSize = 0;

            InBucketCount = 0;
            InBucketSize = 0;

            MarkedItem = 0;
            MarkedItemSize = 0;

            VisibleGroupCount = 0;
        }

        public void HardReset()
        {
            Reset();

            this.SearchTotalFile = 0;
            this.SearchTotalImage = 0;
        }

        /// <summary>
        /// GroupCount counts every group, hidden or not, while VisibleGroupCount counts only groups
        /// with at least one visible member.
        /// </summary>
        public void Calculate(TDuplicateGroups groups)
        {
            List<TDuplicateGroup> list = groups.groupList;
            Reset();

            this.GroupCount = list.Count;
            Trace.WriteLine("(DuplicateStatistic) Group count = " + this.GroupCount);

            for (int i = 0; i < list.Count; i++)
            {
                // need at least 2 files per group, to be truly a collision
                long? minimumSize = null;
                int VisibleCount = 0;
                // Visibility and deletion are tallied separately, so a visible deleted record
                // counts in both TotalItem and DeletedCount.
                foreach (TFileRecord rec in list[i].Members)
                {
                    if (rec.isVisible)
                    {
                        VisibleCount++;

                        this.TotalItem += 1;
                        this.TotalItemSize += rec.size;

                        // A record counts as marked only if it has an ImageListViewItem under the
                        // key "imagelistviewitem" and that item is checked.
                        if (rec.LinkedObjectDict.ContainsKey("imagelistviewitem"))
                        {
                            ImageListViewItem item = (ImageListViewItem)rec.LinkedObjectDict["imagelistviewitem"];
                            if (item.Checked)
                            {
                                this.MarkedItem += 1;
                                this.MarkedItemSize += rec.size;
                            }
                        }
                    }

                    if (rec.isDeleted)
                    {
                        this.DeletedSize += rec.size;
                        this.DeletedCount += 1;

                        if (rec.deletedStatus == DeleteStatusEnum.InBucket)
                        {
                            this.InBucketCount += 1;
                            this.InBucketSize += rec.size;
                        }
                    }
                    else
                    {
                        // Every non-deleted record is added here, and the group's smallest one is
                        // taken out after the loop as the copy that is kept.
                        this.DuplicateSize += rec.size;
                        if (minimumSize == null)
                        {
                            minimumSize = rec.size;
                        }
                        else
                        {
                            if (rec.size < minimumSize)
                            {
                                minimumSize = rec.size;

                            }
                        }
                        this.DuplicateCount += 1;
                    }
                }
                // Example: non-deleted sizes 100, 300 and 200 give DuplicateSize 600 - 100 = 500
                // and DuplicateCount 3 - 1 = 2; a group whose records are all deleted leaves
                // minimumSize null and removes nothing.
                if (minimumSize != null)
                {
                    this.DuplicateSize -= (long)minimumSize;
                    this.DuplicateCount -= 1;
                }
                if (VisibleCount > 0)
                {
                    VisibleGroupCount += 1;
                }

            }
        }
    }
}
