/*
 * TBucket gives each drive root a folder where files get fresh GUID names, and AppSession builds a
 * timestamped working folder that holds a trash file and a duplicates database. For a path,
 * GetBucketFileName takes its root and asks GetBucketLocation for the mapped folder; on a miss it
 * calls CreateBucket, which makes and records the folder. The bucketLocations map, keyed by root
 * string, is the only state shared between these calls.
 */
using System;
using System.Collections.Generic;
using System.IO;
using FentaVex.ImageLibrary;



namespace RalroVo
{
    public class TBucket
    {
        public Dictionary<string, string> bucketLocations;

        public TBucket()
        {
            bucketLocations = new Dictionary<string, string>();
        }

        /// <summary>
        /// Returns null unless the root is at least two characters and already mapped; a root such
        /// as "C:\" has length 3.
        /// </summary>
        public string GetBucketLocation(string path)
        {
            string driveStr = null;
            string bucketLocation = null;

            driveStr = Path.GetPathRoot(path);
            if (driveStr.Length >= 2 && bucketLocations.ContainsKey(driveStr))
                bucketLocation = bucketLocations[driveStr];

            return bucketLocation;

        }

        /// <summary>
        /// Example: "D:\pics\a.jpg" gives root "D:\" and extension ".jpg", so the result is
        /// "D:\$RalroVo.Bucket\&lt;guid&gt;.jpg". It is null when no bucket can be made for the
        /// root.
        /// </summary>
        public string GetBucketFileName(string path, string dataFolderName)
        {
            string fileName = null;
            string driveStr = null;
            string ext = null;

            driveStr = Path.GetPathRoot(path);

            ext = Path.GetExtension(path);
            string hiddenFolder = GetBucketLocation(driveStr);


            if (hiddenFolder == null)
            {
                hiddenFolder = this.CreateBucket(driveStr, dataFolderName);
            }


            if (hiddenFolder != null)
            {
                fileName = Path.Combine(hiddenFolder, Guid.NewGuid().ToString() + ext);
            }
            return fileName;
        }

        /// <summary>
        /// Dictionary.Add throws if the root is already mapped, unlike CreateBucket, which
        /// overwrites.
        /// </summary>
        public void AddBucketLocation(string driveStr, string path)
        {
            this.bucketLocations.Add(driveStr, path);
        }

        public static bool IsBasicLetter(char c)
        {
            if ((c >= 'a' && c <= 'z') || (c >= 'A' && c <= 'Z'))
                return true;
            else
                return false;
        }

        /// <summary>
        /// Only a root starting with an ASCII letter gets a bucket; otherwise null is returned and
        /// nothing is recorded.
        /// </summary>
        public string CreateBucket(string driveStr, string alternateFolderName)
        {
            string folderName = "$RalroVo.Bucket";

            string bucketLocation = null;
            if (TBucket.IsBasicLetter(driveStr[0]))
            {

                try
                {
                    bucketLocation = Path.Combine(driveStr, folderName);

                    if (!Directory.Exists(bucketLocation))
                    {
                        Directory.CreateDirectory(bucketLocation);

                        var dinfo = new DirectoryInfo(bucketLocation);
                        // The folder is hidden only when it is newly created; an existing folder
                        // keeps its attributes.
                        dinfo.Attributes |= FileAttributes.Hidden;
                    }
                }
                catch (Exception)
                {
                    // If the drive root cannot be used, the fallback is the alternate folder plus
                    // the drive letter, e.g. "data\D". Exceptions here are not caught.
                    bucketLocation = Path.Combine(alternateFolderName, Convert.ToString(driveStr[0]));

                    if (!Directory.Exists(bucketLocation))
                    {
                        Directory.CreateDirectory(bucketLocation);

                        var dinfo = new DirectoryInfo(bucketLocation);
                        dinfo.Attributes |= FileAttributes.Hidden;
                    }
                }

            }

            if (!string.IsNullOrEmpty(bucketLocation))
            {
                this.bucketLocations[driveStr] = bucketLocation;
            }

            return bucketLocation;
        }

    }






    public class AppSession
    {
        public string Name;

        public string BaseFolder;
        public string WorkingFolder;

        public FileTrash ImageTrash;
        public DFDuplicatesDB DuplicateDb;


        string imageTrashFn = "trash.dfdb";
        string imageDuplicateDbFn = "duplicates.dfdb";
        public AppSession(string baseFolder)
        {
            this.BaseFolder = baseFolder;
            // Because names have one-second resolution, two sessions started in the same second
            // share a folder; CreateDirectory succeeds when the folder already exists.
            this.Name = DateTime.Now.ToString("yyyyMMdd-HHmmss");
            this.WorkingFolder = Path.Combine(BaseFolder, Name + @"\");
            Directory.CreateDirectory(WorkingFolder);

            // Temporary trash 
            this.ImageTrash = new FileTrash(Path.Combine(WorkingFolder, imageTrashFn));
            this.DuplicateDb = new DFDuplicatesDB(Path.Combine(WorkingFolder, imageDuplicateDbFn), false);



        }




    }



}
