/*
 * Stores TFileRecord data in SQLite files. DFDuplicatesDB keeps a catalogue of files with sizes,
 * dates, hashes, image dimensions and deletion state. DFFileTrashDB keeps trash entries that pair
 * a trash path with the original path. Each class opens one connection in its constructor through
 * SetupDb, and every later load, insert, update or delete runs on that shared connection until
 * Dispose closes it. Bulk inserts commit in batches, advance a caller-owned progress counter and
 * stop when a caller-owned cancel flag is set.
 */
using System.Data;
using System.Diagnostics;
using System.IO;
using System.Text;
using RalroVo;
using System.Data.SQLite;
using System.Collections.Generic;
using System.Collections.Specialized;
using System;

namespace FentaVex.ImageLibrary
{
    /// <summary>
    /// Catalogue store whose single table keeps one row per id, with the file name in fn and the
    /// trash name in trashfn; construct it, call its methods, then Dispose it to close the
    /// connection.
    /// </summary>
    public class DFDuplicatesDB
    {
        #region Properties

        /// <summary>
        /// Opened once by the constructor and shared by every query; it stays open until
        /// Dispose(true).
        /// </summary>
        private SQLiteConnection mDbConnection;   
        public string Filename { get; private set; }     
        #endregion

        #region Constructor/Destructor

        /// <summary>
        /// Opens or creates the database right away, so an unusable path fails here rather than on
        /// the first query.
        /// </summary>
        public DFDuplicatesDB(string filename, bool deleteIfExists)
        {
            Filename = filename;
            mDbConnection = SetupDb(filename, deleteIfExists);
        }

        /// <summary>
        /// Only the managed connection is released; a call with false, as from the finalizer, does
        /// nothing.
        /// </summary>
        protected void Dispose(Boolean itIsSafeToAlsoFreeManagedObjects)
        {
            if (itIsSafeToAlsoFreeManagedObjects)
            {
                if (mDbConnection != null)
                {
                    mDbConnection.Close();
                    mDbConnection.Dispose();                    
                }
            }
        }

        public void Dispose()
        {
            Dispose(true);
            // Dispose(true) has already released the connection, so the finalizer's call is
            // skipped.
            GC.SuppressFinalize(this);
        }

        ~DFDuplicatesDB() { Dispose(false); }
        #endregion
        /// <summary>
        /// Setups the database.
        /// </summary>
        /// <param name="filename">Name of the file.</param>
        public SQLiteConnection SetupDb(string filename, bool deleteIfExists)
        {
            // Setting deleteIfExists to true forces a fresh, empty schema; false reuses an
            // existing file and its rows.
            SQLiteConnection result = null;

            if (File.Exists(filename) == true)
            {
                if (deleteIfExists == true)
                {
                    File.Delete(filename);
                }
            }
            // This is checked again after the optional delete, so a file that was just deleted
            // takes the create-and-schema path.
            if (File.Exists(filename) == false)
            {
                SQLiteConnection.CreateFile(filename);
                result = new SQLiteConnection(string.Format("Data source={0};",filename));
                result.Open();
                // The table is created as "Data" while queries use "data"; SQLite treats table
                // names without regard to case, so both refer to the same table.
                string sql = "CREATE  TABLE \"main\".\"Data\" (\"id\" VARCHAR PRIMARY KEY  NOT NULL  UNIQUE, \"fn\" varchar, \"trashfn\" varchar, \"filesize\" integer,  \"mdate\" datetime, \"cdate\" datetime, \"gid\" integer, \"hash\" integer, \"isdeleted\" integer, \"deletedstatus\" integer, \"imagewidth\" integer, \"imageheight\" integer, \"md5hash\" varchar)";
                SQLiteCommand cmd = new SQLiteCommand(sql, result);
                cmd.ExecuteNonQuery();
                cmd.Dispose();
            }
            else
            {
                // An existing file is opened as is, and its table is assumed to match the schema
                // created above.
                result = new SQLiteConnection(string.Format("Data source={0};",filename));
                result.Open();
            }
            return result;

        }
   
        /// <summary>
        /// Reads every row into a new list, with the rows in the order SQLite returns them.
        /// </summary>
        public List<TFileRecord> LoadData()
        {
            List<TFileRecord> list = new List<TFileRecord>();
            using (SQLiteCommand cmd = new SQLiteCommand(mDbConnection))
            {
                cmd.CommandText = string.Format("select * from data");
                using (SQLiteDataReader reader = cmd.ExecuteReader())
                {
                    while (reader.Read())
                    {
                        // Values come back as strings keyed by column name, so each field below is
                        // parsed with Convert rather than read by type.
                        NameValueCollection data = reader.GetValues();
                        TFileRecord fr = new TFileRecord();
                        fr.id = data["id"];
                        fr.name = data["fn"];
                        fr.trashFilename = data["trashfn"];
                        fr.size = Convert.ToInt64(data["filesize"]);
                        fr.mdate = Convert.ToDateTime(data["mdate"]);
                        fr.cdate = Convert.ToDateTime(data["cdate"]);
                        fr.gid = Convert.ToInt32(data["gid"]);
                        fr.hash = Convert.ToUInt64(data["hash"]);
                        // isdeleted is stored as an integer, so a text of "1" gives true and "0"
                        // gives false.
                        fr.isDeleted = Convert.ToBoolean(Convert.ToByte(data["isdeleted"]));
                        fr.deletedStatus = (DeleteStatusEnum)Convert.ToByte(data["deletedstatus"]);
                        fr.imageSize.Width = Convert.ToInt32(data["imagewidth"]);
                        fr.imageSize.Height = Convert.ToInt32(data["imageheight"]);
                        fr.md5hash = data["md5hash"];

                        list.Add(fr);
                    }
                }
            }
            return list;
        }

        /// <summary>
        /// Writes or replaces each record by id. The loop commits after every maxCom records; for
        /// example, with 2500 records and maxCom 1000 it commits at 1000 and 2000, and the last 500
        /// are committed after the loop.
        /// </summary>
        public void InsertData(List<TFileRecord> list, ref bool isCanceled, ref Int64 prc, Int32 maxCom = 1000)
        {
            Int32 i = 0;
            Int32 i2 = 0;
            SQLiteTransaction transaction = mDbConnection.BeginTransaction();

			foreach (TFileRecord fr in list)
			{
				// The counter is raised before the cancel check, so the record seen at
				// cancellation is also counted.
				prc++;
				if (isCanceled == true)
				{
                    // Disposing the transaction without committing rolls back the rows written
                    // since the last commit, while batches already committed stay in the file.
                    transaction.Dispose();
					return;
				}

                using (SQLiteCommand cmd = mDbConnection.CreateCommand())
                {
                    // INSERT OR REPLACE means a record whose id already exists replaces the whole
                    // stored row.
                    cmd.CommandText = "INSERT OR REPLACE INTO data (id,fn,trashfn,filesize,mdate,cdate,gid,hash,isdeleted,deletedstatus,imagewidth,imageheight, md5hash) VALUES (@id,@fn,@trashfn,@filesize,@mdate,@cdate,@gid,@hash,@isdeleted,@deletedstatus,@imagewidth,@imageheight,@md5hash)";
                    cmd.Parameters.Add("@id", DbType.String).Value = fr.id;
                    cmd.Parameters.Add("@fn", DbType.String).Value = fr.name;
                    cmd.Parameters.Add("@trashfn", DbType.String).Value = fr.trashFilename;
                    cmd.Parameters.Add("@filesize", DbType.Int64).Value = fr.size;
                    cmd.Parameters.Add("@mdate", DbType.DateTime).Value = fr.mdate;
                    cmd.Parameters.Add("@cdate", DbType.DateTime).Value = fr.cdate;
                    cmd.Parameters.Add("@gid", DbType.Int32).Value = fr.gid;
                    cmd.Parameters.Add("@hash", DbType.UInt64).Value = fr.hash;
                    // The bool and the enum are bound as Byte, and LoadData reads them back
                    // through Convert.ToByte.
                    cmd.Parameters.Add("@isdeleted", DbType.Byte).Value = fr.isDeleted;
                    cmd.Parameters.Add("@deletedstatus", DbType.Byte).Value = fr.deletedStatus;
                    cmd.Parameters.Add("@imagewidth", DbType.Int32).Value = fr.imageSize.Width;
                    cmd.Parameters.Add("@imageheight", DbType.Int32).Value = fr.imageSize.Height;
                    cmd.Parameters.Add("@md5hash", DbType.String).Value = fr.md5hash;
                    cmd.ExecuteNonQuery();
                }
                i++;
				i2++;
				// A maxCom of 1 or less makes this true after every record, so each record is
				// committed on its own.
				if (i >= maxCom)
				{
					i = 0;
                    transaction.Commit();
                    transaction.Dispose();
                    transaction = mDbConnection.BeginTransaction();

				}
			}
			// When the record count is an exact multiple of maxCom, i is 0 here and the open
			// transaction has no writes, so it is only disposed.
			if (i > 0)
			{
                transaction.Commit();
            }

            transaction.Dispose();
            

        }

        /// <summary>
        /// This generic form builds the column list from the record's own field map and writes into
        /// the named table, which must already have those columns.
        /// </summary>
        public void InsertData(List<TFileRecord> list, ref bool isCanceled, ref Int64 prc, string tableName, Int32 maxCom = 1000)
        {
            Int32 i = 0;
            Int32 i2 = 0;
            // Returning here skips the map lookup on list[0] and never opens a transaction.
            if (list.Count == 0)
            {
                return;
            }


            // The SQL text is built once from the first record's keys; every later record must
            // supply values under those same keys.
            Dictionary<string, object> map = list[0].GetObjectToSqlTableMap();

            StringBuilder sbFields = new StringBuilder();
            StringBuilder sbParams = new StringBuilder();

            int index = 0;
            // Comma-joins the keys; for example, keys id and fn give the fields "id,fn" and the
            // params "@id,@fn".
            foreach (string key in map.Keys)
            {
                if (index > 0)
                {
                    sbFields.Append(',');
                    sbParams.Append(',');
                }
                sbFields.Append(key);
                sbParams.Append("@" + key);
                index++;
            }

            // tableName and the keys go into the SQL text itself, so they must be valid
            // identifiers; only the values are bound as parameters.
            string sql = string.Format("insert or replace into {2} ({0}) values ({1})", sbFields.ToString(), sbParams.ToString(), tableName);

            Trace.WriteLine(sql);

            SQLiteTransaction transaction = mDbConnection.BeginTransaction();

            foreach (TFileRecord fr in list)
            {
                // Each record's own map supplies the values, and the SQL built above is reused
                // unchanged.
                map = fr.GetObjectToSqlTableMap();

                prc++;
                if (isCanceled == true)
                {
                    transaction.Dispose();
                    return;
                }

                using (SQLiteCommand cmd = mDbConnection.CreateCommand())
                {
                    cmd.CommandText = sql;
                    foreach (KeyValuePair<string, object> kvp in map)
                    {
                        // Parameter names are taken from the map keys as they stand, without a "@"
                        // prefix.
                        cmd.Parameters.AddWithValue(kvp.Key, kvp.Value);
                    }
                    

                    cmd.ExecuteNonQuery();
                }
                i++;
                i2++;
                // Batching and cancellation work as in the other InsertData overload.
                if (i >= maxCom)
                {
                    i = 0;
                    transaction.Commit();
                    transaction.Dispose();
                    transaction = mDbConnection.BeginTransaction();

                }
            }
            if (i > 0)
            {
                transaction.Commit();
            }

            transaction.Dispose();
        }


        /// <summary>
        /// Sets the deleted flag on every row whose fn matches item.name, so rows that share a file
        /// name all change together; other columns stay as they are.
        /// </summary>
        public void UpdateDeleted(TFileRecord item)
        {
            using (SQLiteCommand cmd = new SQLiteCommand(mDbConnection))
            {
                cmd.CommandText = string.Format("update data set isdeleted=@isdeleted where {0}=@val", "fn");
                // The bool is stored as 0 or 1, which matches the conversion used in LoadData.
                cmd.Parameters.Add("@isdeleted", DbType.Int32).Value = Convert.ToInt32(item.isDeleted);
                cmd.Parameters.Add("@val", DbType.String).Value = item.name;

                cmd.ExecuteNonQuery();
            }
        }


        /// <summary>
        /// Updates only the hash, size, modification date and md5 columns, on every row where the
        /// column named by fieldName equals val; fieldName goes into the SQL text and must be a
        /// column of the data table.
        /// </summary>
        public void UpdateDb(string fieldName, string val, TFileRecord item)
        {
            using (SQLiteCommand cmd = new SQLiteCommand(mDbConnection))
            {
                cmd.CommandText = string.Format("update data set hash=@hash,filesize=@filesize,mdate=@moddate,md5hash=@md5hash where {0}=@val",fieldName);
                cmd.Parameters.Add("@hash", DbType.UInt64).Value = item.hash;
                cmd.Parameters.Add("@filesize", DbType.Int64).Value = item.size;
                cmd.Parameters.Add("@moddate", DbType.DateTime).Value = item.mdate;
                cmd.Parameters.Add("@md5hash", DbType.String).Value = item.md5hash;
                cmd.Parameters.Add("@val", DbType.String).Value = val;
             
                cmd.ExecuteNonQuery();
            }
        }

        /// <summary>
        /// Removes every row whose fieldName column equals val; if no row matches, nothing changes
        /// and no error is raised.
        /// </summary>
        public void DeleteFromDb(string fieldName, string val)
        {
            using (SQLiteCommand cmd = new SQLiteCommand(mDbConnection))
            {
                cmd.CommandText = string.Format("delete from data where {0}=@val", fieldName);
                cmd.Parameters.Add("@val", DbType.String).Value = val;
                cmd.ExecuteNonQuery();
            }
        }

        public List<string> GetDbFieldNameList(string tableName)
        {
            List<string> list = new List<string>();
            using (SQLiteCommand cmd = new SQLiteCommand("PRAGMA table_info(" + tableName + ");", mDbConnection))
            {
                DataTable reader = new DataTable();
                // Any error is swallowed, and the caller gets whatever names were collected, which
                // may be none.
                try
                {
                    SQLiteDataAdapter da = new SQLiteDataAdapter(cmd);
                    da.Fill(reader);

                    for (int i = 0; i < reader.Rows.Count; i++)
                    {
                        list.Add(reader.Rows[i]["name"].ToString());
                    }


                    return list;
                }
                catch (Exception)
                {
                }
            }
            return list;
        }

        /// <summary>
        /// Returns the first row where fieldName equals val as a map from column name to value, or
        /// an empty map when no row matches.
        /// </summary>
        public Dictionary<string, object> GetImageHash(string fieldName, string val)
        {
            Dictionary<string, object> hashData = new Dictionary<string, object>();

            // Column names are listed in declared order, and "select *" returns columns in that
            // same order, so position index lines up with name.
            List<string> columNames = GetDbFieldNameList("data");

            using (SQLiteCommand cmd = new SQLiteCommand(mDbConnection))
            {
                cmd.CommandText = string.Format("select * from data where {0}=@val", fieldName);
                cmd.Parameters.Add("@val", DbType.String).Value = val;
                using (SQLiteDataReader reader = cmd.ExecuteReader())
                {
                    while (reader.Read())
                    {
                        int index = 0;
                        foreach (string name in columNames)
                        {
                            // Null columns come back as DBNull rather than null.
                            hashData.Add(name, reader.GetValue(index));
                            index++;
                        }

                        // Only the first matching row is read, so adding the same keys twice
                        // cannot happen.
                        break;
                    }
                }
            }
            return hashData;
        }
    }

    /// <summary>
    /// Trash store whose rows pair a trash path with the file's original path, along with its size,
    /// dimensions and the time the row was written.
    /// </summary>
    public class DFFileTrashDB : IDisposable
    {
        #region Properties

        private SQLiteConnection mDbConnection;
        public string Filename { get; private set; }
        #endregion

        #region Constructor/Destructor

        public DFFileTrashDB(string filename, bool deleteIfExists)
        {
            Filename = filename;
            mDbConnection = SetupDb(filename, deleteIfExists);
        }

        /// <summary>
        /// Same release rule as in DFDuplicatesDB: only a call with true closes the connection.
        /// </summary>
        protected void Dispose(Boolean itIsSafeToAlsoFreeManagedObjects)
        {
            if (itIsSafeToAlsoFreeManagedObjects)
            {
                if (mDbConnection != null)
                {
                    mDbConnection.Close();
                    mDbConnection.Dispose();
                }
            }
        }

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        ~DFFileTrashDB() { Dispose(false); }
        #endregion

        /// <summary>
        /// Setups the database.
        /// </summary>
        /// <param name="filename">Name of the file.</param>
        /// <param name="deleteIfExists">Whether an existing file is deleted first.</param>
        public SQLiteConnection SetupDb(string filename, bool deleteIfExists)
        {
            // Same open-or-create steps as DFDuplicatesDB.SetupDb, but with the trash schema.
            SQLiteConnection result = null;

            if (File.Exists(filename) == true)
            {
                if (deleteIfExists == true)
                {
                    File.Delete(filename);
                }
            }
            if (File.Exists(filename) == false)
            {
                SQLiteConnection.CreateFile(filename);
                result = new SQLiteConnection(string.Format("Data source={0};", filename));
                result.Open();
                // The column order here sets the ordinal positions that LoadData reads.
                string sql = "CREATE  TABLE \"main\".\"Data\" (\"id\" VARCHAR PRIMARY KEY  NOT NULL  UNIQUE, \"path\" varchar, \"originalpath\" varchar, \"filesize\" integer, \"imagewidth\" integer, \"imageheight\" integer, \"deldate\" datetime)";
                SQLiteCommand cmd = new SQLiteCommand(sql, result);
                cmd.ExecuteNonQuery();
                cmd.Dispose();
            }
            else
            {
                result = new SQLiteConnection(string.Format("Data source={0};", filename));
                result.Open();
            }
            
            return result;
        }

        /// <summary>
        /// Loads from database.
        /// </summary>
        public List<TFileRecord> LoadData()
        {
            // Reads by column position: 0 id, 1 path, 2 originalpath, 3 filesize, 4 width, 5
            // height; deldate is not loaded.
            List<TFileRecord> list = new List<TFileRecord>();
            using (SQLiteCommand cmd = new SQLiteCommand(mDbConnection))
            {
                cmd.CommandText = string.Format("select * from data");
                using (SQLiteDataReader reader = cmd.ExecuteReader())
                {
                    while (reader.Read())
                    {                      
                        TFileRecord fr = new TFileRecord();
                        fr.id = reader.GetString(0);
                        // The stored path goes to trashFilename and originalpath goes to name, the
                        // reverse of how InsertData takes them.
                        fr.trashFilename = reader.GetString(1);
                        fr.name = reader.GetString(2);
                        fr.size = reader.GetInt64(3);
                        fr.imageSize.Width = reader.GetInt32(4);
                        fr.imageSize.Height = reader.GetInt32(5);
                              
                        list.Add(fr);
                    }
                }
            }

            return list;

        }

        /// <summary>
        /// Same batched, cancelable INSERT OR REPLACE by id as in DFDuplicatesDB.InsertData,
        /// writing the trash columns instead.
        /// </summary>
        public void InsertData(List<TFileRecord> list,  ref bool isCanceled, ref Int64 prc, Int32 maxCom = 1000)
        {
            Int32 i = 0;
            Int32 i2 = 0;
            SQLiteTransaction transaction = mDbConnection.BeginTransaction();
			foreach (TFileRecord fr in list)
			{
				prc++;
				if (isCanceled == true)
				{
                    transaction.Dispose();
				    return;
				}

                using (SQLiteCommand cmd = mDbConnection.CreateCommand())
                {
                    cmd.CommandText = "INSERT OR REPLACE INTO data (id,path,originalpath,filesize,imagewidth,imageheight,deldate) VALUES (@id,@path,@originalpath,@filesize,@imagewidth,@imageheight,@deldate)";
                    cmd.Parameters.Add("@id", DbType.String).Value = fr.id;
                    // The record's trashFilename becomes path and its name becomes originalpath.
                    cmd.Parameters.Add("@path", DbType.String).Value = fr.trashFilename;
                    cmd.Parameters.Add("@originalpath", DbType.String).Value = fr.name;                    
                    cmd.Parameters.Add("@filesize", DbType.Int64).Value = fr.size;
                    cmd.Parameters.Add("@imagewidth", DbType.Int32).Value = fr.imageSize.Width;
                    cmd.Parameters.Add("@imageheight", DbType.Int32).Value = fr.imageSize.Height;
                    // The deletion date is the local time of this insert, not a value taken from
                    // the record.
                    cmd.Parameters.Add("@deldate", DbType.DateTime).Value = DateTime.Now;

                    cmd.ExecuteNonQuery();
                }
				i++;
				i2++;
				// Commits every maxCom records; leftover rows are committed after the loop when i
				// is above 0.
				if (i >= maxCom)
				{
					i = 0;
                    transaction.Commit();
                    transaction.Dispose();
                    transaction = mDbConnection.BeginTransaction();

				}
			}
			if (i > 0)
			{
                transaction.Commit();             
			}

            transaction.Dispose();

        }

        /// <summary>
        /// Updates only the size and image dimensions on rows where the column named by fieldName
        /// equals val; the paths and the deletion date stay as they are.
        /// </summary>
        public void UpdateDb(string fieldName, string val, TFileRecord item)
        {
            using (SQLiteCommand cmd = new SQLiteCommand(mDbConnection))
            {
                cmd.CommandText = string.Format("update data set filesize=@filesize,imagewidth=@imagewidth,imageheight=@imageheight where {0}=@val", fieldName);
                cmd.Parameters.Add("@filesize", DbType.Int64).Value = item.size;
                cmd.Parameters.Add("@imagewidth", DbType.Int32).Value = item.imageSize.Width;
                cmd.Parameters.Add("@imageheight", DbType.Int32).Value = item.imageSize.Height;
                cmd.Parameters.Add("@val", DbType.String).Value = val;

                cmd.ExecuteNonQuery();
            }
        }

        /// <summary>
        /// Deletes every matching row; fieldName goes into the SQL text as a column name.
        /// </summary>
        public void DeleteFromDb(string fieldName, string val)
        {
            using (SQLiteCommand cmd = new SQLiteCommand(mDbConnection))
            {
                cmd.CommandText = string.Format("delete from data where {0}=@val", fieldName);
                cmd.Parameters.Add("@val", DbType.String).Value = val;
                cmd.ExecuteNonQuery();
            }
        }

        /// <summary>
        /// Returns the column names in declared order, or the names collected so far if reading
        /// fails.
        /// </summary>
        public List<string> GetDbFieldNameList(string tableName)
        {
            List<string> list = new List<string>();
            using (SQLiteCommand cmd = new SQLiteCommand("PRAGMA table_info(" + tableName + ");", mDbConnection))
            {
                DataTable reader = new DataTable();
                try
                {
                    SQLiteDataAdapter da = new SQLiteDataAdapter(cmd);
                    da.Fill(reader);

                    for (int i = 0; i < reader.Rows.Count; i++)
                    {
                        list.Add(reader.Rows[i]["name"].ToString());
                    }


                    return list;
                }
                catch (Exception)
                {
                }
            }
            return list;
        }

        /// <summary>
        /// Returns the first matching row keyed by column name, or an empty map when no row
        /// matches; values line up by position as in the DFDuplicatesDB version.
        /// </summary>
        public Dictionary<string, object> GetImageHash(string fieldName, string val)
        {
            Dictionary<string, object> hashData = new Dictionary<string, object>();

            List<string> columNames = GetDbFieldNameList("data");

            using (SQLiteCommand cmd = new SQLiteCommand(mDbConnection))
            {
                cmd.CommandText = string.Format("select * from data where {0}=@val", fieldName);
                cmd.Parameters.Add("@val", DbType.String).Value = val;
                using  (SQLiteDataReader reader = cmd.ExecuteReader())
                {
                    while (reader.Read())
                    {
                        int index = 0;
                        foreach (string name in columNames)
                        {
                            hashData.Add(name, reader.GetValue(index));
                            index++;
                        }

                        break;
                    }
                }
            }
            return hashData;
        }
    }

}
