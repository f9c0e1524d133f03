/*
 * TFileRecord holds one file's metadata (name, size, dates, hashes, deletion state, image
 * dimensions) and carries it to and from a database row. GetObjectToSqlTableMap pairs short column
 * names with field values, and Parse reads those names back from a NameValueCollection. DeleteItem
 * marks the record deleted and passes the deletion to every object in LinkedObjectDict. Per-run
 * bookkeeping lives in tempObjs, which the constructor creates and PurgeTempObjs drops.
 */
using System;
using System.Drawing;
using System.Collections.Specialized;
using System.Runtime.InteropServices;
using System.Collections.Generic;

using FentaVex.Database;

using Newtonsoft.Json;

namespace RalroVo
{
    [Serializable]
    public class TFileRecord : IRecordLink, IDFDBObjectMapper
    {

        #region Properties

        // Properties
        public string name = "";
        public string trashFilename = "";
        public long size = 0;
        public DateTime mdate; // modified date
        public DateTime cdate; // created date
        public int gid = 0;
        public int vgid = 0;
        public UInt64 hash = 0;
        public string md5hash = "";

        public bool isDeleted = false;
        public bool isRemoved = false;
        /// <summary>
        /// Marked JsonIgnore and absent from the column map, so this flag lives only in memory.
        /// </summary>
        [JsonIgnore]
        public bool isAutoRemovedNoDup = false;
        public bool isVisible = true;

        // Delete Status
        public DeleteStatusEnum deletedStatus = DeleteStatusEnum.NotSet;

        // Image Size
        public Size imageSize = new Size(0, 0);

        // ID
        public string id = Guid.NewGuid().ToString();

        // Temporary Objects
        [JsonIgnore]
        public TFileRecord_Temporary tempObjs;
        
        /// <summary>
        /// Not written to JSON; the values here are the objects DeleteItem forwards deletion to.
        /// </summary>
        [JsonIgnore]
        public Dictionary<string, object> LinkedObjectDict = new Dictionary<string,object>();

        #endregion

        public TFileRecord()
        {
            // A new record starts flagged as modified and not yet inserted into the database.
            tempObjs = new TFileRecord_Temporary();
            tempObjs.IsAddedToResult = false;
            tempObjs.isModified = true;
            tempObjs.isInsertToDB = false;
        }

        public void PurgeTempObjs()
        {
            // After this, tempObjs is null, so any later use of its members must check for null
            // first.
            this.tempObjs = null;
        }

        /// <summary>
        /// Marks the record deleted and passes the deletion on to what is linked to it.
        /// </summary>
        public void DeleteItem(object self, TFileRecord rec)
        {
            isDeleted = true;
            // Iterates over a copy of the values, so a linked object that changes LinkedObjectDict
            // inside its own DeleteItem does not break this loop.
            foreach (object linked in new List<object>(LinkedObjectDict.Values))
            {
                IRecordLink link = linked as IRecordLink;
                // Skips the caller, and passes this record as the new caller, so deletion does not
                // bounce straight back to where it came from.
                if (link != null && link != self)
                {
                    link.DeleteItem(this, rec);
                }
            }
        }

        #region IDFDBObjectMapper Members

        public Dictionary<string, object> GetObjectToSqlTableMap()
        {
            Dictionary<string, object> ret = new Dictionary<string, object>(12);
            ret.Clear();
            ret.Add("id", id);
            ret.Add("fn", name);
            ret.Add("trashfn", trashFilename);
            ret.Add("filesize", size);
            ret.Add("mdate", mdate);
            ret.Add("cdate", cdate);
            ret.Add("gid", gid);
            ret.Add("hash", hash);
            ret.Add("isdeleted", isDeleted);
            // Stored as the enum value; Parse reads it back through Convert.ToByte.
            ret.Add("deletedstatus", deletedStatus);
            ret.Add("imagewidth", imageSize.Width);
            ret.Add("imageheight", imageSize.Height);
            ret.Add("md5hash", md5hash);
            ret.Add("imagesize", imageSize);
            return ret;
        }

        public string GetTableName()
        {
            return "duplicate";
        }

        public string GetPrimaryFieldName()
        {
            return "id";
        }

        public void Parse(NameValueCollection dbRec)
        {
            // A field is set only when its key is present; any other field keeps its current
            // value.
            HashSet<string> keys = new HashSet<string>(dbRec.AllKeys);

            if (keys.Contains("id"))
            {
                id = dbRec["id"];
            }
            if (keys.Contains("fn"))
            {
                name = dbRec["fn"];
            }
            if (keys.Contains("trashfn"))
            {
                trashFilename = dbRec["trashfn"];
            }
            if (keys.Contains("filesize"))
            {
                size = Convert.ToInt64(dbRec["filesize"]);
            }
            if (keys.Contains("mdate"))
            {
                mdate = Convert.ToDateTime(dbRec["mdate"]);
            }
            if (keys.Contains("cdate"))
            {
                cdate = Convert.ToDateTime(dbRec["cdate"]);
            }
            if (keys.Contains("gid"))
            {
                gid = Convert.ToInt32(dbRec["gid"]);
            }
            if (keys.Contains("hash"))
            {
                // Parsed as signed and then cast, so hashes above long.MaxValue round-trip through
                // their negative form; for example, "-1" becomes 18446744073709551615.
                hash = (UInt64)long.Parse(dbRec["hash"]);
            }
            if (keys.Contains("isdeleted"))
            {
                // Expects a numeric flag: "0" gives false and "1" gives true, while text such as
                // "True" makes Convert.ToByte throw.
                isDeleted = Convert.ToBoolean(Convert.ToByte(dbRec["isdeleted"]));
            }
            if (keys.Contains("deletedstatus"))
            {
                deletedStatus = (DeleteStatusEnum)Convert.ToByte(dbRec["deletedstatus"]);
            }
            if (keys.Contains("imagewidth"))
            {
                // Size is a struct, and this in-place write works because imageSize is a field,
                // not a property.
                imageSize.Width = Convert.ToInt32(dbRec["imagewidth"]);
            }
            if (keys.Contains("imageheight"))
            {
                imageSize.Height = Convert.ToInt32(dbRec["imageheight"]);
            }
            if (keys.Contains("md5hash"))
            {
                md5hash = dbRec["md5hash"];
            }
        }

        #endregion
    }
}
