/*
 * Represents one group of duplicate file records. Setting GroupId or ViewGroupId copies the value
 * onto each current member's gid or vgid, so members added later keep their old ids until a setter
 * runs again. AddMember refuses a record already present, and AddMemberNoCheck does not. The query
 * methods sum file sizes, count visible members, or list members neither deleted nor removed.
 */
using System;
using System.Collections.Generic;
using RalroVo;
using FentaVex.Database;
using Newtonsoft.Json;
using Manina.Windows.Forms;

namespace RalroVo
{
	public class TDuplicateGroup
	{
		public List<TFileRecord> Members = new List<TFileRecord>();
		private int  mGroupId;
		public int GroupId 
		{
			get{ return mGroupId;}
			set{ mGroupId = value;
				foreach(TFileRecord rec in Members)
				{
					rec.gid = value;
				}
			}
		}
		
		private int  mVGroupId;
		public int ViewGroupId
		{
			get{ return mVGroupId;}
			set{ 
				mVGroupId = value;
				foreach(TFileRecord rec in Members)
				{
					rec.vgid = value;
				}
			}
		}
		
		/// <summary>
		/// Random identifier generated per instance, independent of GroupId.
		/// </summary>
		public string Uid = Guid.NewGuid().ToString();
		
		public bool AddMember(TFileRecord record)
		{
			bool isSuccess = false;
			
			// Contains compares with Equals and scans the whole list, so each add costs time
			// linear in the member count.
			if(!Members.Contains(record))
			{
				Members.Add(record);
				isSuccess = true;
			}
			
			return isSuccess;
		}
		
		public void AddMemberNoCheck(TFileRecord record)
		{
				Members.Add(record);
			
		}
		
		public long GetTotalFilesize()
		{
			long filesize = 0;
			foreach(TFileRecord rec in Members)
			{
				filesize += rec.size;
			}
			return filesize;
		}
		
		public int GetVisibleMemberCount()
		{
			int count = 0;
			foreach(TFileRecord rec in Members)
			{
				if(rec.isVisible)
				{
					count += 1;
				}
			}
			return count;
		}
		
		/// <summary>
		/// Not Deleted and Not Removed Item
		/// </summary>
		/// <returns></returns>
		public List<TFileRecord> GetUnprocessedMember()
		{
			List<TFileRecord> lst = new List<TFileRecord>();
			foreach(TFileRecord rec in Members)
			{
				if(!rec.isDeleted && !rec.isRemoved)
				{
				lst.Add(rec);}
			}

			return lst;
		}
	}
}
