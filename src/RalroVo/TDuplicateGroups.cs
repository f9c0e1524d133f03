/*
 * Maintains the list of duplicate groups plus ItemDict, an index from each record to the group
 * holding it. ItemDict is excluded from JSON, so it starts empty after deserialization. The
 * AddFileRecord overloads and RemoveRecord update both structures, while AddGroup and
 * FindByGroupId touch only the list. RenumberIds assigns ids 1..n in list order. RenumberViewIds
 * numbers only groups with a visible member: visible counts 2, 0, 3 give view ids 1, unchanged, 2.
 */
using System.Collections.Generic;
using System.Diagnostics;
using System.Security.Cryptography;
using System.Windows.Forms;

using Newtonsoft.Json;


using RalroVo.Statistics;
using System.Windows;
using FentaVex;
using FentaVex.Database;
using FentaVex.ImageLibrary;

namespace RalroVo
{
	public class TDuplicateGroups
	{
		public List<TDuplicateGroup> groupList = new List<TDuplicateGroup>();
		
		[JsonIgnore]
		public Dictionary<TFileRecord, TDuplicateGroup> ItemDict = new Dictionary<TFileRecord, TDuplicateGroup>();
		public void Clear()
		{
			foreach(TDuplicateGroup dg in groupList)
			{
				// Each group's Members is cleared as well, so any group reference held elsewhere
				// ends up empty.
				dg.Members.Clear();
			}
			
			groupList.Clear();
			ItemDict.Clear();
		}
		
		public List<TFileRecord> GetAllRecords()
		{
			List<TFileRecord> recs = new List<TFileRecord>();
			foreach (TDuplicateGroup dg in groupList)
			{
				foreach(TFileRecord rec in dg.Members)
				{
					recs.Add(rec);
				}
			}
			return recs;
		}
		
		public List<IDFDBObjectMapper> GetAllRecordsAsMapper()
		{
			List<IDFDBObjectMapper> recs = new List<IDFDBObjectMapper>();
			foreach (TDuplicateGroup dg in groupList)
			{
				foreach(TFileRecord rec in dg.Members)
				{
					recs.Add(rec);
				}
			}
			return recs;
		}		

		public TDuplicateGroup AddGroup(int groupId)
		{
			//no check
			TDuplicateGroup grp = null;

			// Does not look for an existing group with this id; if two groups share an id,
			// FindByGroupId returns the first one in the list.
			grp = new TDuplicateGroup();
			grp.GroupId = groupId;
			groupList.Add(grp);

			return grp;
		}		

		public TDuplicateGroup FindByGroupId(int groupId, bool isCreateIfNotExists)
		{
			// Linear search for the first match; when isCreateIfNotExists is false, a missing id
			// returns null.
			TDuplicateGroup gr = null;
			foreach(TDuplicateGroup grp in groupList)
			{
				if(grp.GroupId == groupId)
				{
					gr = grp;
					break;
				}
			}
			
			if(gr == null)
			{
				if(isCreateIfNotExists)
				{
					gr = new TDuplicateGroup();
					gr.GroupId = groupId;
					groupList.Add(gr);
				}
			}
			
			return gr;
		}

		public TDuplicateGroup AddFileRecord(int groupId, TFileRecord rec)
		{
			TDuplicateGroup g = null;

			// A record already in the index stays where it is and null is returned, even when
			// groupId names another group.
			if(ItemDict.ContainsKey(rec))
			{
				return g;
			}

			g = FindByGroupId(groupId, true);
			
			if(g!=null)
			{
					g.AddMember(rec);
					ItemDict.Add(rec, g);
			}
			
			return g;
		}
		
		public void AddFileRecord(TDuplicateGroup dg, TFileRecord rec)
		{
			dg.AddMember(rec);
			// This overload points the index at dg even if the record was indexed under another
			// group; that group's Members list is left as it was.
			if(ItemDict.ContainsKey(rec))
				ItemDict[rec] = dg;
			else
				ItemDict.Add(rec, dg);
		}
		
		public void AddFileRecordNoCheck(TDuplicateGroup dg, TFileRecord rec)
		{
			// Like the overload above, except dg can end up listing the record more than once.
			dg.AddMemberNoCheck(rec);
			if(ItemDict.ContainsKey(rec))
				ItemDict[rec] = dg;
			else
				ItemDict.Add(rec, dg);
		}
		
		public void RemoveRecord(TFileRecord rec)
		{
			// Records missing from the index are ignored.
			if(ItemDict.ContainsKey(rec))
			{
				TDuplicateGroup dg = ItemDict[rec];
				dg.Members.Remove(rec);
				ItemDict.Remove(rec);
			}
		}
		
		public void RenumberIds()
		{
			Trace.WriteLine("Renumber IDs");
			for(int i=0; i<groupList.Count; i++)
			{
				// Each GroupId setter also rewrites its members' gid.
				groupList[i].GroupId = i+1;
			}
		}

		public void RenumberViewIds()
		{
			// Groups with no visible member keep their previous ViewGroupId.
			int ngid = 0;
			for(int i=0; i<groupList.Count; i++)
			{
				if(groupList[i].GetVisibleMemberCount() > 0)
				{
					groupList[i].ViewGroupId = ngid+1;
					ngid += 1;
				}
			}
		}
	}
}
