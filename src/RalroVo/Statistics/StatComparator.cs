/*
 * Splits the visible members of filtered duplicate groups into a matching part and the rest, and
 * provides two-slice titles, values and legends for a chart. The base Calculate builds a filter
 * from "filterName>FilterValue" and tests each visible member. StatComparatorDupType instead
 * matches visible records whose md5hash is shared with another visible record, across all groups.
 * MatchedSet keeps the matched records; the base constructor does not create it, so each subclass
 * must create it before Calculate clears it.
 */
using System;
using System.Collections.Generic;
using FentaVex.Extensions;

namespace RalroVo.Statistics
{
	public class StatComparator
	{
		public HashSet<TFileRecord> MatchedSet;

		protected string filterName;
		public string FilterValue;
		public string FilterStr;

		public ulong MatchCount;
		public ulong UnMatchCount;

		public RalroVo.Filter.BaseFilter Filter;

		/// <summary>
		/// ao is not used here; subclasses set filterName, FilterValue and MatchedSet themselves.
		/// </summary>
		public StatComparator(ApplicationObject ao)
		{
		}

		public virtual void Calculate(TDuplicateGroups duplicateGroupsFiltered)
		{
			this.MatchedSet.Clear();
			this.MatchCount = 0;
			this.UnMatchCount = 0;

			// The filter is rebuilt on every run, so a changed FilterValue takes effect at the
			// next Calculate.
			this.FilterStr = string.Format("{0}>{1}", this.filterName , this.FilterValue);
			this.Filter = RalroVo.Filter.BaseFilter.CreateFilterFromFilterStr(this.FilterStr);
			foreach (TDuplicateGroup group in duplicateGroupsFiltered.groupList)
			{
				Filter.SetGroupMembers(group.Members);
				// Each group's visible members start as unmatched, and each match moves one of
				// them to MatchCount.
				this.UnMatchCount += (uint)(group.GetVisibleMemberCount());

				foreach (TFileRecord member in group.Members)
				{
					if (member.isVisible )
					{
						if (Filter.IsMatch(member))
						{
							MatchedSet.Add(member);
							this.MatchCount++;
							this.UnMatchCount--;
						}
					}
				}
			}
		}

		/// <summary>
		/// Two slices, in the same order as GetChartValues: the matching value first, then Others.
		/// </summary>
		public virtual System.Collections.IEnumerable GetChartTitles()
		{
			return new String []{FilterValue.FirstCharToUpper(), "Others"};
			
		}
		public virtual System.Collections.IEnumerable GetChartValues()
		{
			return new ulong[] { this.MatchCount, this.UnMatchCount };
		}

		/// <summary>
		/// The base has no image; the size comparators override this.
		/// </summary>
		public virtual System.Drawing.Image GetTagImage()
		{
			return null;
		}

		public virtual string[] GetChartLegends()
		{
			return new string[]{FilterValue.FirstCharToUpper()  + ": " + string.Format("{0}",this.MatchCount), "Others: " + string.Format("{0}",this.UnMatchCount)};
		}
	}

	#region other comparators

	public class StatComparatorDupType : StatComparator
	{
		public StatComparatorDupType(ApplicationObject ao)
			: base(ao)
		{
			this.MatchedSet = new HashSet<TFileRecord>();
		}

		/// <summary>
		/// Hashes are grouped over all groups together. With visible records hashed h, h, h and g,
		/// MatchCount is 3 and the g record stays in UnMatchCount. Visible records with an empty
		/// hash are only ever unmatched.
		/// </summary>
		public override void Calculate(TDuplicateGroups duplicateGroupsFiltered)
		{
			var dict = new Dictionary<string, List<TFileRecord>>();
			this.MatchedSet.Clear();
			this.MatchCount = 0;
			this.UnMatchCount = 0;

			foreach (TDuplicateGroup group in duplicateGroupsFiltered.groupList)
			{
				this.UnMatchCount += (uint)(group.GetVisibleMemberCount());

				foreach (TFileRecord member in group.Members)
				{
					if (member.isVisible  && !string.IsNullOrEmpty(member.md5hash))
					{
						if (!dict.ContainsKey(member.md5hash))
						{
							var list = new List<TFileRecord>();
							list.Add(member);
							dict.Add(member.md5hash, list);
						}
						else
						{
							var list = dict[member.md5hash];
							list.Add(member);
						}
					}
				}
			}

			// skip the keys with 1 record.
			foreach (KeyValuePair<string, List<TFileRecord>> pair in dict)
			{
				if (pair.Value.Count > 1)
				{
			    	foreach(TFileRecord rec in pair.Value)
			    	{
			    		this.MatchedSet.Add(rec);
			    	}
			    	
					this.MatchCount += ( uint)pair.Value.Count;
					this.UnMatchCount -= (uint)pair.Value.Count;
				    
				}
			}


		}
		
		public override System.Collections.IEnumerable GetChartTitles()
		{
			return new String []{"File copies", "Others"};
			
		}

		public override string[] GetChartLegends()
		{
			return new string[]{"File copies"+ ": " + string.Format("{0}",this.MatchCount), "Others: " + string.Format("{0}",this.UnMatchCount)};
		}
	}
	#endregion other comparators
}
