/*
 * Keeps image hash records in a SQLite file, one row per filename in table Data, plus a sys table
 * that holds a schema version. The constructor opens or creates the file, adds the four later
 * columns when they are missing, then seeds sys. InsertHashes writes scanned records in batched
 * transactions, filling either the hash or the rotatedhash column. UpdateDb, DeleteFromDb and the
 * two readers find rows by whichever column is passed as fieldName. All work runs on the one
 * connection held in mDbConnection, which Dispose closes.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Data.SQLite;
using RalroVo;
using System.IO;
using System.Diagnostics;

namespace FentaVex.ImageLibrary
{
    class DFImageHashDB : IDisposable
    {
        /// <summary>
        /// The single connection used by every query; it is opened in the constructor and stays
        /// open until Dispose.
        /// </summary>
        SQLiteConnection mDbConnection;
        public string Filename { get; private set; }

        /// <summary>
        /// With deleteIfExists true any existing file is discarded, so the object starts with an
        /// empty Data table; with false the file and its rows are reused.
        /// </summary>
        public DFImageHashDB(string filename,bool deleteIfExists)
        {
            this.Filename = filename;
            // The connection must exist before AddColumn and SetupSysTable run, because both issue
            // commands on mDbConnection.
            mDbConnection = SetupThumbDb(filename,deleteIfExists);
            // Added in this order, so that GetImageHashData's ordinals match.
            AddColumn("imgwidth", "integer");
            AddColumn("imgheight", "integer");
            AddColumn("exiforientation", "integer");
            AddColumn("rotatedhash", "integer");
            SetupSysTable();
        }

        /// <summary>
        /// Stored in sys only when no "version" row exists yet, so a file that already has one
        /// keeps its stored number.
        /// </summary>
        const int DBVersion = 1;

        /// <summary>
        /// Creates the sys(key, value) table that GetDBVersion reads, with its "version" row.
        /// </summary>
        void SetupSysTable()
        {
            using (SQLiteCommand command = new SQLiteCommand(mDbConnection))
            {
                command.CommandText = "CREATE TABLE IF NOT EXISTS sys (key varchar PRIMARY KEY NOT NULL, value integer)";
                command.ExecuteNonQuery();
                // OR IGNORE keeps an existing "version" row, since key is the primary key, so
                // reopening a file leaves its version unchanged.
                command.CommandText = "INSERT OR IGNORE INTO sys (key, value) VALUES ('version', @version)";
                command.Parameters.Add("@version", System.Data.DbType.Int32).Value = DBVersion;
                command.ExecuteNonQuery();
            }
        }

        /// <summary>
        /// The connection is closed only when this is called with true, from Dispose; the finalizer
        /// passes false and leaves it alone.
        /// </summary>
        protected void Dispose(bool itIsSafeToAlsoFreeManagedObjects)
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

        ~DFImageHashDB()
        {
            Dispose(false);
        }

        /// <summary>
        /// A new file gets only the five base columns; the constructor adds the imgwidth,
        /// imgheight, exif orientation and rotatedhash columns through AddColumn.
        /// </summary>
        public SQLiteConnection SetupThumbDb(string filename, bool deleteIfExists)
        {
            SQLiteConnection rt = null;

            if (System.IO.File.Exists(filename))
            {
                if (deleteIfExists)
                {
                    System.IO.File.Delete(filename);
                }
            }

            // Checked again after the delete, so a file that was just removed takes the create
            // branch and gets a fresh Data table.
            if (!System.IO.File.Exists(filename))
            {
                SQLiteConnection.CreateFile(filename);

                rt = new SQLiteConnection(String.Format("Data source={0};", filename));
                rt.Open();

                //Create table
                string sql = "CREATE  TABLE \"main\".\"Data\" (\"filename\" VARCHAR PRIMARY KEY  NOT NULL  UNIQUE, \"hash\" integer,\"filesize\" integer,\"moddate\" datetime,\"md5hash\" varchar)";
                // filename is the primary key, so each path holds at most one row, and INSERT OR
                // REPLACE in InsertHashes resolves conflicts on it.
                SQLiteCommand command = new SQLiteCommand(sql, rt);
                command.ExecuteNonQuery();
                command.Dispose();
            }
            else
            {
                rt = new SQLiteConnection(String.Format("Data source={0};", filename));
                rt.Open();
            }

            return rt;
        }

        /// <summary>
        /// Scans sys for the row whose key (ordinal 0) is "version" and returns its value (ordinal
        /// 1). Returns 0 when no such row exists or when the query throws, since every exception is
        /// swallowed.
        /// </summary>
        public int GetDBVersion()
        {
            int rt = 0;

            try
            {
            using (SQLiteCommand command = new SQLiteCommand(mDbConnection))
            {
            command.CommandText = String.Format("select * from sys");

            using (SQLiteDataReader reader = command.ExecuteReader())
            {
            while (reader.Read())
            {
                string name = reader.GetString(0);
                if (name == "version")
                {
                    rt = reader.GetInt32(1);
                    break;
                }
            }
            }
            }
            }
            catch (Exception e)
            {

            }

            return rt;
        }

        public int AddColumn(string columnName, string columnType,string defaultVal="")
        {
            int rt = 0;
            bool isExists = false;
            
            try
            {
            using (SQLiteCommand command = new SQLiteCommand(mDbConnection))
            {
            command.CommandText = String.Format("PRAGMA table_info('Data');");

            using (SQLiteDataReader reader = command.ExecuteReader())
            {
            while (reader.Read())
            {
                string dbColumnName = reader.GetString(1);
                if (columnName == dbColumnName)
                {
                    isExists = true;
                    break;
                }
            }
            }
            }

            if (!isExists)
            {
                using (SQLiteCommand command2 = new SQLiteCommand(mDbConnection))
                {
                // For AddColumn("rotatedhash", "integer") this builds ALTER TABLE 'Data' ADD
                // COLUMN 'rotatedhash' integer; columnName and columnType go into the SQL text
                // unbound, so they must be a plain name and a type.
                command2.CommandText = String.Format("ALTER TABLE 'Data' ADD COLUMN '{0}' {1};", columnName, columnType);
                if (!String.IsNullOrEmpty(defaultVal))
                {
                    // defaultVal is pasted after "default" exactly as given; an empty string means
                    // no default clause at all.
                    command2.CommandText = String.Format("ALTER TABLE 'Data' ADD COLUMN '{0}' {1} default {2};", columnName, columnType,defaultVal);
                }
                    Trace.WriteLine(command2.CommandText);
                command2.ExecuteNonQuery();
                rt = 1;
                }
            }
            }
            catch (Exception e)
            {

            }

            return rt;
        }

        /// <summary>
        /// Uses the same table_info scan as AddColumn but changes nothing; a failed query reads as
        /// false.
        /// </summary>
        public bool IsColumnExists(string columnName)
        {
            bool rt = false;

            try
            {
            using (SQLiteCommand command = new SQLiteCommand(mDbConnection))
            {
            command.CommandText = String.Format("PRAGMA table_info('Data');");

            using (SQLiteDataReader reader = command.ExecuteReader())
            {
            while (reader.Read())
            {
                string dbColumnName = reader.GetString(1);
                if (columnName == dbColumnName)
                {
                    rt = true;
                    break;
                }
            }
            }
            }
            }
            catch (Exception e)
            {

            }

            return rt;
        }
        
        /// <summary>
        /// Writes each record flagged isInsertToDB, grouping writes into transactions of maxCom
        /// records. prc is raised for every item visited, written or not, so the caller's variable
        /// tracks progress, and isCanceled is checked before each item. With maxCom 1000 and 2500
        /// written records, commits happen after the 1000th and 2000th writes, and the last 500 are
        /// committed after the loop.
        /// </summary>
        public void InsertHashes(List<TFileRecord> list, ref bool isCanceled, ref long prc, bool isRotated, int maxCom = 1000)
        {
            // commitCounter counts writes in the open batch; readdCounter counts all writes in
            // this call, for the first-command trace and the final report.
            int commitCounter = 0;
            int readdCounter = 0;

            SQLiteTransaction transaction = mDbConnection.BeginTransaction();

            foreach (TFileRecord item in list)
            {
                prc++;

                // Disposing without Commit rolls back only the current batch; batches committed
                // earlier in this call stay in the file.
                if (isCanceled)
                {
                    transaction.Dispose();
                    return;
                }

                if (item.tempObjs.isInsertToDB)
                {
                    SQLiteCommand command2 = mDbConnection.CreateCommand();

                    try
                    {

                    // An existing row is updated in place, so whichever hash column isRotated does
                    // not select keeps its stored value.
                    if (item.tempObjs.isDBRecExists)
                    {
                        if (!isRotated)
                        {
                            command2.CommandText = "update data set hash=@hash,filesize=@filesize,moddate=@moddate,md5hash=@md5hash,imgwidth=@imgwidth,imgheight=@imgheight where filename=@fn";
                        }
                        else
                        {
                            command2.CommandText = "update data set rotatedhash=@hash,filesize=@filesize,moddate=@moddate,md5hash=@md5hash,imgwidth=@imgwidth,imgheight=@imgheight where filename=@fn";
                        }
                    }
                    else
                    {
                        // For a new filename either insert form fills only one of hash and
                        // rotatedhash, and the other stays NULL, which the readers turn into 0. If
                        // a row with that filename does exist, OR REPLACE deletes it and inserts a
                        // new one, so columns not listed come back NULL.
                        if (!isRotated)
                        {
                            command2.CommandText = "INSERT OR REPLACE INTO data (filename,hash,filesize,moddate,md5hash,imgwidth,imgheight) VALUES (@fn,@hash,@filesize,@moddate,@md5hash,@imgwidth,@imgheight)";
                        }
                        else
                        {
                            command2.CommandText = "INSERT OR REPLACE INTO data (filename,rotatedhash,filesize,moddate,md5hash,imgwidth,imgheight) VALUES (@fn,@hash,@filesize,@moddate,@md5hash,@imgwidth,@imgheight)";
                        }
                    }

                    command2.Parameters.Add("@fn", System.Data.DbType.String).Value = item.name;
                    // The same @hash value goes to hash or rotatedhash, depending on the statement
                    // chosen above.
                    command2.Parameters.Add("@hash", System.Data.DbType.UInt64).Value = item.hash;
                    command2.Parameters.Add("@filesize", System.Data.DbType.Int64).Value = item.size;
                    command2.Parameters.Add("@moddate", System.Data.DbType.DateTime).Value = item.mdate;
                    command2.Parameters.Add("@md5hash", System.Data.DbType.String).Value = item.md5hash;
                    command2.Parameters.Add("@imgwidth", System.Data.DbType.String).Value = item.imageSize.Width;
                    command2.Parameters.Add("@imgheight", System.Data.DbType.String).Value = item.imageSize.Height;
                    command2.ExecuteNonQuery();
                    readdCounter++;

                    // Only the first written command's SQL is traced, once per call rather than
                    // once per record.
                    if (readdCounter == 1)
                    {
                        Trace.WriteLine(command2.CommandText);
                    }

                    }
                    finally
                    {
                        if (command2 != null) command2.Dispose();
                    }

                    // Only written records count toward a batch, so skipped items never trigger a
                    // commit.
                    commitCounter++;
                }

                if (commitCounter >= maxCom)
                {
                    commitCounter = 0;
                    transaction.Commit();
                    transaction.Dispose();
                    transaction = mDbConnection.BeginTransaction();
                }
            }

            // When the number of writes is an exact multiple of maxCom, the last batch was already
            // committed inside the loop and the fresh transaction is empty, so it is only
            // disposed.
            if (commitCounter > 0)
            {
                //There are commands that haven't been committed yet.
                transaction.Commit();
            }

            transaction.Dispose();
            Console.WriteLine("(InsertHashes) Inserted " + readdCounter + " to db");
        }
        
        /// <summary>
        /// Rewrites hash, filesize, moddate and md5hash on every row where fieldName equals val,
        /// leaving image size, rotatedhash and exiforientation untouched. fieldName goes into the
        /// SQL text, so it must be a Data column name.
        /// </summary>
        public void UpdateDb(string fieldName, string val, TFileRecord item)
        {
            using (SQLiteCommand command2 = new SQLiteCommand(mDbConnection))
            {
                command2.CommandText = String.Format("update data set hash=@hash,filesize=@filesize,moddate=@moddate,md5hash=@md5hash where {0}=@val", fieldName);

                command2.Parameters.Add("@hash", System.Data.DbType.UInt64).Value = item.hash;
                command2.Parameters.Add("@filesize", System.Data.DbType.Int64).Value = item.size;
                command2.Parameters.Add("@moddate", System.Data.DbType.DateTime).Value = item.mdate;
                command2.Parameters.Add("@md5hash", System.Data.DbType.String).Value = item.md5hash;
                command2.Parameters.Add("@val", System.Data.DbType.String).Value = val;

                command2.ExecuteNonQuery();
            }
        }

        /// <summary>
        /// Removes every row whose fieldName column equals val; when no row matches, nothing is
        /// removed and no error is raised.
        /// </summary>
        public void DeleteFromDb(string fieldName, string val)
        {
            using (SQLiteCommand command2 = new SQLiteCommand(mDbConnection))
            {
                command2.CommandText = String.Format("delete from data where {0}=@val", fieldName);
                command2.Parameters.Add("@val", System.Data.DbType.String).Value = val;

                command2.ExecuteNonQuery();
            }
        }

        /// <summary>
        /// One Data row as GetImageHashData reads it; isexist tells whether any row matched, and
        /// when it is false the other fields keep their default zero or null.
        /// </summary>
        public struct dbData
        {
            public UInt64 hash;
            public long filesize;
            public DateTime mdate;
            public string md5hash;
            public int imgwidth;
            public int imgheight;
            public sbyte exiforientation;
            public UInt64 rotatedhash;
            public bool isexist;
        }

        /// <summary>
        /// Ordinals follow the table layout: 1 hash, 2 filesize, 3 moddate, 4 md5hash, 5 imgwidth,
        /// 6 imgheight, 8 rotatedhash. When several rows match, each overwrites the previous, so
        /// the last row read is returned; a NULL hash or rotatedhash stays 0.
        /// </summary>
        public dbData GetImageHashData(string fieldName, string val)
        {
            dbData rt;
            rt = default(dbData);

            using (SQLiteCommand myCommand = new SQLiteCommand(mDbConnection))
            {
                myCommand.CommandText = String.Format("select * from data where {0}=@val", fieldName);
                myCommand.Parameters.Add("@val", System.Data.DbType.String).Value = val;

                using (SQLiteDataReader reader = myCommand.ExecuteReader())
                {
                    rt.isexist = reader.HasRows;
                    while (reader.Read())
                    {
                        if (!reader.IsDBNull(1))
                        {
                            // The cast is unchecked by default, so a negative stored value becomes
                            // a large unsigned one with the same bits.
                            rt.hash = (UInt64)reader.GetInt64(1);
                        }
                        rt.filesize = reader.GetInt64(2);
                        rt.mdate = reader.GetDateTime(3);
                        rt.md5hash = reader.GetString(4);
                        rt.imgwidth = reader.GetInt32(5);
                        rt.imgheight = reader.GetInt32(6);
                        if (!reader.IsDBNull(8))
                        {
                            rt.rotatedhash = (UInt64)reader.GetInt64(8);
                        }
                    }
                }
            }

            return rt;
        }

        /// <summary>
        /// An eight-item tuple holds its eighth item in Rest, so rotatedhash is Rest.Item1. Reads
        /// the row the way GetImageHashData does; exiforientation stays -1 when it is NULL.
        /// </summary>
        public Tuple<UInt64,long,DateTime,string,int,int,int,Tuple<UInt64>> GetImageHash(string fieldName, string val)
        {
            UInt64 hash=0;    
            long filesize=0;
            int imgwidth=0;
            int imgheight=0;
            int exifOrientation=-1;
            UInt64 rotatedhash = 0;
            // With no matching row every value keeps these starting values, so modDate is then the
            // current time rather than a stored date.
            DateTime modDate = DateTime.Now;
            string md5hash = "";

            using (SQLiteCommand myCommand = new SQLiteCommand(mDbConnection))
            {
                myCommand.CommandText = String.Format("select * from data where {0}=@val", fieldName);
                myCommand.Parameters.Add("@val", System.Data.DbType.String).Value = val;

                using (SQLiteDataReader reader = myCommand.ExecuteReader())
                {
                    while (reader.Read())
                    {
                        if (!reader.IsDBNull(1))
                            hash = (UInt64)reader.GetInt64(1);
                        filesize = reader.GetInt64(2);
                        modDate = reader.GetDateTime(3);
                        md5hash = reader.GetString(4);
                        imgwidth = reader.GetInt32(5);
                        imgheight = reader.GetInt32(6);
                        if (!reader.IsDBNull(7))
                            exifOrientation = reader.GetInt32(7);
                        if (!reader.IsDBNull(8))
                            rotatedhash = (UInt64)reader.GetInt64(8);
                    }
                }
            }

            return new Tuple<UInt64,long,DateTime,string,int,int,int,Tuple<UInt64>>(hash,filesize,modDate,md5hash,imgwidth,imgheight,exifOrientation,new Tuple<UInt64>(rotatedhash));
        }
    }
}
