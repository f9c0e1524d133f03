/*
 * Stores JPEG-encoded thumbnails keyed by guid in SQLite, in one of two places chosen by the
 * constructor: a Data table in a file this object creates or opens, or a deletedthumbnails table
 * added to a connection the caller already holds. TableName records which table every later query
 * targets. Filename stays null in the second case, which is how Dispose tells the two apart.
 * Images go in through imageToByteArray and SaveThumbnailToDB and come back through GetBytes and
 * byteArrayToImage. The stored width and height can be read without decoding the thumbnail.
 */
using System;
using System.Linq;
using System.Text;
using System.IO;
using RalroVo;
using System.Diagnostics;
using System.Windows.Forms;
using System.Drawing;
using System.Data.SQLite;
using System.Drawing.Imaging;

namespace FentaVex.ImageLibrary
{
    public class DFThumbnailDB : IDisposable
    {
        private SQLiteConnection mDbConnection;
        public string Filename { get; private set; }
        /// <summary>
        /// Set once Dispose has run, so a second Dispose call skips the close.
        /// </summary>
        public bool IsDead = false;
        /// <summary>
        /// Pasted into the SQL of every query below, so changing it retargets all of them.
        /// </summary>
        public string TableName;

        public DFThumbnailDB(string filename) : this(filename, false)
        {
        }

        public DFThumbnailDB(string filename, bool deleteIfExists)
        {
            this.IsDead = false;
            this.Filename = filename;
            mDbConnection = SetupThumbDb(filename,deleteIfExists);
            TableName = "Data";
        }

        /// <summary>
        /// Filename is left null here, which is what keeps Dispose from closing dbConn.
        /// </summary>
        public DFThumbnailDB(SQLiteConnection dbConn, bool deleteIfExists)
        {
            this.IsDead = false;
            mDbConnection = SetupThumbDb(dbConn, deleteIfExists);
            TableName = "deletedthumbnails";
        }

        /// <summary>
        /// Closes the connection this object opened itself; one handed in belongs to the caller.
        /// </summary>
        protected void Dispose(bool itIsSafeToAlsoFreeManagedObjects)
        {
            if (itIsSafeToAlsoFreeManagedObjects && Filename != null && mDbConnection != null)
            {
                mDbConnection.Close();
                mDbConnection.Dispose();
            }
        }

        public void Dispose()
        {
            // After the first call the finalizer is suppressed as well, and IsDead turns later
            // calls into no-ops.
            if (!this.IsDead)
            {
                Dispose(true);
                GC.SuppressFinalize(this);
            }
            this.IsDead = true;
        }

        ~DFThumbnailDB()
        {
            Dispose(false);
        }

        /// <summary>
        /// Creates deletedthumbnails, with the same five columns as the file table, when the
        /// connection lacks it; an existing table is reused as it is. The connection is passed to
        /// IsTableExists because mDbConnection is still unassigned while the constructor runs.
        /// </summary>
        public SQLiteConnection SetupThumbDb(SQLiteConnection dbConn,bool deleteIfExists)
        {
            SQLiteConnection rt = dbConn;

            if (!IsTableExists(rt, "deletedthumbnails"))
            {
                string sql = "CREATE  TABLE \"main\".\"deletedthumbnails\" (\"guid\" VARCHAR PRIMARY KEY  NOT NULL  UNIQUE," + 
                                                                    "\"filename\" varchar," +
                                                                    "\"thumbnail\" BLOB, \"imgwidth\" integer, \"imgheight\" integer)";
                SQLiteCommand command = new SQLiteCommand(sql, rt);
                command.ExecuteNonQuery();
                command.Dispose();
            }

            return rt;
        }

        /// <summary>
        /// Uses the same layout as the connection overload, but in table Data of its own file;
        /// deleteIfExists removes the file first, so a new empty table is created.
        /// </summary>
        public SQLiteConnection SetupThumbDb(string filename,bool deleteIfExists)
        {
            SQLiteConnection rt = null;

            if (System.IO.File.Exists(filename))
            {
                if (deleteIfExists)
                {
                    System.IO.File.Delete(filename);
                }
            }

            // Checked again after a possible delete, so a file that was just removed takes the
            // create branch.
            if (!System.IO.File.Exists(filename))
            {
                SQLiteConnection.CreateFile(filename);

                rt = new SQLiteConnection(String.Format("Data source={0};", filename));
                rt.Open();

                //Create table
                string sql = "CREATE  TABLE \"main\".\"Data\" (\"guid\" VARCHAR PRIMARY KEY  NOT NULL  UNIQUE," + 
                                                              "\"filename\" varchar,\"thumbnail\" BLOB, " +
                                                              "\"imgwidth\" integer, \"imgheight\" integer)";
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
        /// Copies ordinal 0 of the current row into one array in 2048-byte steps, stopping when the
        /// reader returns 0 bytes. A 5000-byte blob is read as 2048, 2048 and 904 bytes, and then 0
        /// ends the loop. Any query feeding this must therefore put the blob first in its select
        /// list.
        /// </summary>
        public byte[] GetBytes(SQLiteDataReader reader)
        {
            const int CHUNK_SIZE = 2048;
            byte[] buffer = new byte[CHUNK_SIZE];
            long bytesRead;
            long fieldOffset = 0;
            using (System.IO.MemoryStream stream = new System.IO.MemoryStream())
            {
                while ((bytesRead = reader.GetBytes(0, fieldOffset, buffer, 0, buffer.Length)) > 0)
                {
                    stream.Write(buffer, 0, (int)bytesRead);
                    fieldOffset += bytesRead;
                }
                return stream.ToArray();
            }
        }

        public Image byteArrayToImage(byte[] byteArrayIn)
        {
            // The stream is not disposed, because GDI+ needs the source stream to stay open for
            // the life of an Image made by FromStream.
            MemoryStream ms = new MemoryStream(byteArrayIn);
            Image returnImage = Image.FromStream(ms);
            return returnImage;
        }

        public byte[] imageToByteArray(Image imageIn)
        {
            MemoryStream ms = new MemoryStream();
            // Each thumbnail is re-encoded as JPEG, whatever format the image had.
            imageIn.Save(ms, ImageFormat.Jpeg);
            return ms.ToArray();
        }

        /// <summary>
        /// Takes ownership of img and disposes it once it is encoded, so callers must not use it
        /// afterwards. Returns false when anything throws, such as a second insert with the same
        /// guid, which breaks the primary key.
        /// </summary>
        public bool SaveThumbnailToDB(string guid,string filename, Image img,int imgwidth,int imgheight)
        {
            try
            {
                using (SQLiteCommand command2 = new SQLiteCommand(mDbConnection))
                {
                    byte[] arr = imageToByteArray(img);
                    img.Dispose();

                    command2.CommandText = String.Format("INSERT INTO {0} (guid,filename,thumbnail,imgwidth,imgheight) VALUES (@guid,@fn,@thumb,@imgwidth,@imgheight)",TableName);

                    command2.Parameters.Add("@guid", System.Data.DbType.String).Value = guid;
                    command2.Parameters.Add("@fn", System.Data.DbType.String).Value = filename;
                    command2.Parameters.Add("@thumb", System.Data.DbType.Binary).Value = arr;
                    command2.Parameters.Add("@imgwidth", System.Data.DbType.Int32).Value = imgwidth;
                    command2.Parameters.Add("@imgheight", System.Data.DbType.Int32).Value = imgheight;

                    command2.ExecuteNonQuery();
                }

                return true;
            }
            catch (Exception e)
            {

            }

            return false;
        }

        public void DeleteFromDb(string fieldName, string val)
        {
            using (SQLiteCommand command2 = new SQLiteCommand(mDbConnection))
            {
                // fieldName fills {0} and TableName fills {1}; fieldName goes into the SQL text,
                // so it must name a column of that table.
                command2.CommandText = String.Format("delete from {1} where {0}=@val", fieldName,TableName);
                command2.Parameters.Add("@val", System.Data.DbType.String).Value = val;

                command2.ExecuteNonQuery();
            }
        }

        public bool IsColumnExists(string columnName)
        {
            bool rt = false;

            try
            {
                using (SQLiteCommand command = new SQLiteCommand(mDbConnection))
                {
                    command.CommandText = String.Format("PRAGMA table_info('{0}');",TableName);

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
        /// Looks the name up in sqlite_master, so HasRows is true exactly when a table of that name
        /// exists; errors are traced and read as false.
        /// </summary>
        public bool IsTableExists(SQLiteConnection dbConn,String tableName)
        {
            bool rt = false;
            try
            {
                using (SQLiteCommand command = new SQLiteCommand(dbConn))
                {
                    command.CommandText = "SELECT name FROM sqlite_master WHERE type='table' AND name=@name;";
                    command.Parameters.Add("@name", System.Data.DbType.String).Value = tableName;
                    Trace.WriteLine("IsTableExists > " + command.CommandText );
                    using (SQLiteDataReader reader = command.ExecuteReader())
                    {
                        rt = reader.HasRows;
                    }
                }
            }
            catch (Exception e)
            {
                Trace.WriteLine(e.Message);
            }

            Trace.WriteLine("IsTableExists > " + rt);
            return rt;
        }

        /// <summary>
        /// Returns null when no row matches; when several match, the last blob read wins. The
        /// select names only thumbnail, which GetBytes expects at ordinal 0.
        /// </summary>
        public Image GetThumbnailFromDb(string fieldName, string val)
        {
            Image rt = null;

            using (SQLiteCommand myCommand = new SQLiteCommand(mDbConnection))
            {
                myCommand.CommandText = String.Format("select thumbnail from {1} where {0}=@val", fieldName,TableName);
                myCommand.Parameters.Add("@val", System.Data.DbType.String).Value = val;
                using (SQLiteDataReader reader = myCommand.ExecuteReader())
                {
                    byte[] outvar = null;

                    while (reader.Read())
                    {
                        outvar = GetBytes(reader);
                    }

                    if (outvar != null)
                    {
                        rt = byteArrayToImage(outvar);
                    }
                }
            }

            return rt;
        }

        /// <summary>
        /// Returns Size(0, 0) when no row matches. A row whose values cannot be read as 32-bit
        /// integers is passed over by the catch, keeping the values read so far.
        /// </summary>
        public Size GetImageSizeFromDb(string fieldName, string val)
        {
            int imgwidth=0;
            int imgheight=0;

            using (SQLiteCommand myCommand = new SQLiteCommand(mDbConnection))
            {
                string strCmd = String.Format("select imgwidth,imgheight from {1} where {0}=@val", fieldName,TableName);
                myCommand.CommandText = strCmd;
                myCommand.Parameters.Add("@val", System.Data.DbType.String).Value = val;
                using (SQLiteDataReader reader = myCommand.ExecuteReader())
                {
                    while (reader.Read())
                    {
                        try{
                        imgwidth = reader.GetInt32(0);
                        imgheight = reader.GetInt32(1);
                        }
                        catch (Exception ex)
                        {
                        
                        }
                    }
                }
            }

            return new Size(imgwidth, imgheight);
        }
    }
}
