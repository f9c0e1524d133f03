/*
 * Holds the metadata row written when search results are saved to the database, and maps it to and
 * from the saveinfo table. GetObjectToSqlTableMap turns the fields into column/value pairs for
 * writing. Parse fills the fields back from a record read as strings, using the same lowercase
 * column names. Clone gives a field-by-field copy.
 */
using System;
using System.Collections.Generic;
using System.Collections.Specialized;

using FentaVex.Database;

namespace RalroVo
{
    /// <summary>
    /// This class represents the meta info table when user save result to the database
    /// </summary>
    public class SearchSave : IDFDBObjectMapper, ICloneable
    {
        public string Name;
        public int AppVersionInt;

        public DateTime CreationDate;
        public DateTime ModifiedDate;

        public bool IsExifAutoRotate;

        public static string GetDBTableName()
        {
            return "saveinfo";
        }

        /// <summary>
        /// Name starts empty, so a fresh instance maps an empty name rather than null; the dates
        /// stay at DateTime.MinValue until they are set.
        /// </summary>
        public SearchSave()
        {
            Name = "";
            IsExifAutoRotate = false;
        }

        #region ICloneable Members

        /// <summary>
        /// Each field is a value type or an immutable string, so the copy shares no mutable state
        /// with the original.
        /// </summary>
        public object Clone()
        {
            return new SearchSave()
            {
                Name = Name,
                AppVersionInt = AppVersionInt,
                CreationDate = CreationDate,
                ModifiedDate = ModifiedDate,
                IsExifAutoRotate = IsExifAutoRotate
            };
        }

        #endregion

        #region IDFDBObjectMapper Members

        /// <summary>
        /// Keys must match the column names Parse reads, so renaming one side alone breaks the
        /// round trip.
        /// </summary>
        public Dictionary<string, object> GetObjectToSqlTableMap()
        {
            return new Dictionary<string, object>(3)
            {
                { "name", Name },
                { "appversionint", AppVersionInt },

                { "creationdate", CreationDate },
                { "modifieddate", ModifiedDate },

                { "isexifautorotate", IsExifAutoRotate }
            };
        }

        public string GetTableName()
        {
            return GetDBTableName();
        }

        public string GetPrimaryFieldName()
        {
            // No field is named as primary key for this table.
            return null;
        }

        public void Parse(NameValueCollection dbRec)
        {
            // The set uses the default case-sensitive comparer, so a column counts as present only
            // when its name matches exactly in lowercase; absent columns leave the current field
            // values unchanged.
            HashSet<string> keys = new HashSet<string>(dbRec.AllKeys);
            if (keys.Contains("name"))
            {
                Name = dbRec["name"];
            }

            if (keys.Contains("appversionint"))
            {
                AppVersionInt = System.Convert.ToInt32(dbRec["appversionint"]);
            }

            if (keys.Contains("creationdate"))
            {
                CreationDate = System.Convert.ToDateTime(dbRec["creationdate"]);
            }

            if (keys.Contains("modifieddate"))
            {
                ModifiedDate = System.Convert.ToDateTime(dbRec["modifieddate"]);
            }

            if (keys.Contains("isexifautorotate"))
            {
                // The flag is read as an integer first, so "1" gives true and "0" gives false;
                // text such as "True" makes ToInt32 throw a FormatException.
                IsExifAutoRotate = System.Convert.ToBoolean(System.Convert.ToInt32(dbRec["isexifautorotate"]));
            }
        }

        #endregion
    }
}
