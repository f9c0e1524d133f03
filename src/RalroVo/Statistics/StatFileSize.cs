/*
 * Sets up a StatComparator for file size. The constructor sets FilterValue to "smaller", builds
 * the filter from "FilesizeComparatorFilter>smaller" and creates MatchedSet. GetTagImage picks the
 * "smaller" bitmap, or the bigger one for any other value.
 */
using System.Collections.Generic;
using RalroVo.Properties;
using System.Drawing;

namespace RalroVo.Statistics
{
    public class StatFileSize : StatComparator
    {
		public StatFileSize(ApplicationObject ao)
			: base(ao)
		{
			this.filterName = "FilesizeComparatorFilter";
			this.FilterValue = "smaller";
			this.FilterStr = string.Format("{0}>{1}", this.filterName , this.FilterValue);
			this.MatchedSet = new HashSet<TFileRecord>();
			this.Filter =  RalroVo.Filter.BaseFilter.CreateFilterFromFilterStr(this.FilterStr);
		}
		

		/// <summary>
		/// Returns a new Bitmap copy on every call.
		/// </summary>
		public override System.Drawing.Image GetTagImage()
		{
			if (FilterValue == "smaller")
			{
				return new Bitmap(Resources.stat_filesize_smaller);
			}
			else
			{
				return new Bitmap(Resources.stat_filesize_bigger);
			}
		}
    }
}
