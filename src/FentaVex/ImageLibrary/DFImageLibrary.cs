/*
 * Keeps a library of image files under a base folder. Each AddFiles call copies a batch of files
 * into a new dated, GUID-named folder beneath Src and records them in the SQLite database
 * Library.dfdb, with one Folder row per batch and one Main row per file. The constructor opens
 * that database through SetupDb and also opens a separate thumbnail database, and Dispose releases
 * both. Stored file names are relative to the base path, so a stored file is located by joining
 * its name to LibraryBasePath.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Data.SQLite;
using System.IO;

namespace FentaVex.ImageLibrary
{
    // This class has basically 2 function, one is for user to group the files, the second is for us to quickly find them
    class DFImageLibrary:IDisposable
    {


        /// <summary>
        /// Stays open for the object's whole life; every insert in AddFiles runs on it, and Dispose
        /// closes it.
        /// </summary>
        SQLiteConnection mLibraryDbConn;        
        DFThumbnailDB mThumbnailDB;
        /// <summary>
        /// Full path of Library.dfdb, built by the constructor from the library path.
        /// </summary>
        string mDBFilename;

        public string LibraryBasePath { get; private set; }
        public DFThumbnailDB ThumbnailDB { get; private set; }

        /// <summary>
        /// With deleteIfExists true, an existing file is removed first, so the second check then
        /// takes the create branch; otherwise an existing file is just opened. The returned
        /// connection is already open in both branches.
        /// </summary>
        SQLiteConnection SetupDb(string filename, bool deleteIfExists)
        {
            SQLiteConnection dbconn = null;
            if (File.Exists(filename))
            {
                if (deleteIfExists)
                {
                    File.Delete(filename);
                }
            }

            if (!File.Exists(filename))
            {

                SQLiteConnection.CreateFile(filename);
                dbconn = new SQLiteConnection(string.Format("Data source={0};", filename));
                dbconn.Open();

                // Main holds one row per stored file, and its folderid matches the folderid of the
                // Folder row written for the same batch.
                string cmd = "CREATE  TABLE \"main\".\"Main\" (\"guid\" VARCHAR PRIMARY KEY  NOT NULL  UNIQUE, \"filename\" VARCHAR, \"folderid\" varchar,\"dateAdded\" datetime,\"title\" varchar,\"oriname\" varchar)";
                ExecuteSQLCommandNonQuery(dbconn, cmd);


                cmd = "CREATE  TABLE \"main\".\"Folder\" (\"folderid\" VARCHAR PRIMARY KEY  NOT NULL  UNIQUE, \"name\" VARCHAR,\"orilocation\" varchar)";
                ExecuteSQLCommandNonQuery(dbconn, cmd);
            }
            else
            {
                dbconn = new SQLiteConnection(string.Format("Data source={0};", filename));
                dbconn.Open();
            }
            return dbconn;
        }
        /// <summary>
        /// Only the managed branch does any work, so the finalizer's call with false releases
        /// nothing.
        /// </summary>
        protected void Dispose(bool itIsSafeToAlsoFreeManagedObjects)
        {
            if (itIsSafeToAlsoFreeManagedObjects)
            {
                if (mLibraryDbConn != null)
                {
                    mLibraryDbConn.Close();
                    mLibraryDbConn.Dispose();
                }

                mThumbnailDB.Dispose();

            }
        }
        public void Dispose()
        {
            this.Dispose(true);
            GC.SuppressFinalize(this);
        }
        ~DFImageLibrary()
        {
            this.Dispose(false);
        }

        /// <summary>
        /// libPath is joined to file names by plain concatenation, so it must end with a directory
        /// separator; for example "C:\Lib\" gives "C:\Lib\Library.dfdb".
        /// </summary>
        public DFImageLibrary(string libPath)
        {
            LibraryBasePath = libPath;
            mThumbnailDB = new DFThumbnailDB(libPath + "Thumbnails.dfdb",false);
            ThumbnailDB = mThumbnailDB;
            

            mDBFilename = libPath + "Library.dfdb";
            // An existing Library.dfdb is opened as it is; a new one gets empty Main and Folder
            // tables.
            mLibraryDbConn = SetupDb(mDBFilename, false);
        }

        void ExecuteSQLCommandNonQuery(System.Data.Common.DbConnection conn, string cmd)
        {
            SQLiteCommand command3 = new SQLiteCommand(cmd, conn as SQLiteConnection);
            command3.ExecuteNonQuery();
            command3.Dispose();
        }

        /// <summary>
        /// Builds the path of filespec relative to folder through Uri.MakeRelativeUri; for example
        /// "C:\Lib\Src\a\1.jpg" against "C:\Lib" yields "Src\a\1.jpg".
        /// </summary>
        string GetRelativePath(string filespec, string folder)
        {
            System.Uri pathUri = new System.Uri(filespec);
            // Without the trailing separator, Uri treats the folder's last segment as a file name,
            // and the result would start with that folder's name.
            if (!folder.EndsWith(System.IO.Path.DirectorySeparatorChar.ToString()))
            {
                folder += System.IO.Path.DirectorySeparatorChar;
            }
            System.Uri folderUri = new System.Uri(folder);



            // MakeRelativeUri returns escaped text with forward slashes, so the slashes are turned
            // back into separators and escapes such as %20 are undone.
            return System.Uri.UnescapeDataString(folderUri.MakeRelativeUri(pathUri).ToString().Replace('/',System.IO.Path.DirectorySeparatorChar));
        }
        /// <summary>
        /// Add files into the library, file more or less target the same movie folder
        /// </summary>
        public void AddFiles(List<string> files)
        {
            int index = 0;

            // The batch's folder name and original location come from the first file only, so the
            // list must hold at least one path.
            string targetFolderFullName = Path.GetDirectoryName(files[0]);
            string targetFolderName = targetFolderFullName.TrimEnd(Path.DirectorySeparatorChar).Split('\\').Last();
            
            // create target folder first
            DateTime now = DateTime.Now;
            Guid folderid = Guid.NewGuid();
            // Each call gets a fresh GUID folder, so the numbered copies below are written into a
            // new, empty directory.
            string targetPicSaveFolder = LibraryBasePath + "Src\\" + now.Year + "\\" + now.Month + "\\" + now.Day + "\\" + folderid + "\\";
            
            if (!Directory.Exists(targetPicSaveFolder))
            {
                Directory.CreateDirectory(targetPicSaveFolder);
            }

            // start to save the files
            SQLiteCommand folderCommand = new SQLiteCommand(mLibraryDbConn);
            folderCommand.CommandText = "insert into Folder values(@folderid,@name,@orilocation)";
            folderCommand.Parameters.Add("@folderid", System.Data.DbType.String).Value = folderid.ToString();
            folderCommand.Parameters.Add("@name", System.Data.DbType.String).Value = targetFolderName;
            folderCommand.Parameters.Add("@orilocation", System.Data.DbType.String).Value = targetFolderFullName;
            folderCommand.ExecuteNonQuery();
            folderCommand.Dispose();


            foreach (string file in files)
            {
                index++;
                string ext = System.IO.Path.GetExtension(file);
                // Files are renamed to their 1-based position plus the original extension, so a
                // third file "b.png" is saved as "3.png".
                string saveFullName = targetPicSaveFolder + index + ext;

                File.Copy(file, saveFullName);
                string fn = file.Split('\\').Last();
                // The title is the text before the first dot, so "beach.day.jpg" gives "beach".
                string title = fn.Split('.').First();

                // preserve the original time
                DateTime ct = File.GetCreationTime(file);
                // Both times are read from the source and set on the copy, so the copy carries the
                // source file's creation and last write times.
                DateTime mt = File.GetLastWriteTime(file);
                File.SetCreationTime(saveFullName, ct);
                File.SetLastWriteTime(saveFullName, mt);


                // Main stores this path relative to the library base, not the absolute one.
                saveFullName = GetRelativePath(saveFullName, LibraryBasePath);

                // add db
                Guid guid = Guid.NewGuid();
                SQLiteCommand command = new SQLiteCommand(mLibraryDbConn);

                command.CommandText = "insert into Main values(@guid,@fn,@folderid,@datea,@title,@oriname)";
                command.Parameters.Add("@guid", System.Data.DbType.String).Value = guid;
                command.Parameters.Add("@fn", System.Data.DbType.String).Value = saveFullName;
                command.Parameters.Add("@folderid", System.Data.DbType.String).Value = folderid;
                // Every row in a batch gets the same dateAdded, taken before the folder was
                // created, so it matches the date parts of the folder path.
                command.Parameters.Add("@datea", System.Data.DbType.DateTime).Value = now;
                command.Parameters.Add("@title", System.Data.DbType.String).Value = title;
                command.Parameters.Add("@oriname", System.Data.DbType.String).Value = fn;
                command.ExecuteNonQuery();
                command.Dispose();

            }


        }

    }
}
