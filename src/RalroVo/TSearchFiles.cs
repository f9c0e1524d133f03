/*
 * Walks a folder tree without recursion, using an explicit stack of directories, and collects the
 * files that pass a hidden-file test, a minimum-size test and either an extension set or a
 * caller-supplied delegate. The three methods share the same filtering and return their results as
 * a list of records, as same-size groups in a dictionary, or as plain path strings. Each method
 * sets the shared shouldBeAddedDelObj to null when the extension set contains "*.*", so the
 * delegate stays cleared for any later call on the same instance. Callers pass isCanceled, prc and
 * currentDir by ref: isCanceled is read as the walk proceeds, while prc and currentDir are written
 * as it goes.
 */
using System;
using System.Collections.Generic;
using System.Management;
using System.Windows.Forms;
using System.IO;
using System.Drawing.Imaging;
using PSTaskDialog;
using Microsoft.VisualBasic.Devices;
using NLog;
using Newtonsoft.Json;

namespace RalroVo
{
    public class TSearchFiles
    {
        /// <summary>
        /// Returns true to keep a file; when it is set, it decides alone and the extension set is
        /// not consulted for files still accepted.
        /// </summary>
        public delegate bool ShouldBeAddedDelegate(string fn, FileInfo fileInfo);

        public ShouldBeAddedDelegate shouldBeAddedDelObj { get; set; }

        public TSearchFiles()
        {
        }

        /// <summary>
        /// Returns null rather than a partial list if isCanceled becomes true. prc grows by one for
        /// each accepted file, and searchStat, when given, counts every file seen and every file
        /// accepted.
        /// </summary>
        public List<TFileRecord> GetFilesRecursive(string folderName, bool isSearchHidden, ref bool isCanceled, ref long prc, 
            ref string currentDir, SearchParameter searchParameter, DuplicateStatistic searchStat = null)
        {
            List<TFileRecord> originalFileList = new List<TFileRecord>();
            // A stack keeps the walk iterative, so deep trees cannot overflow the call stack;
            // subfolders are visited depth-first, the last one pushed being scanned first.
            Stack<string> dirs = new Stack<string>();

            dirs.Push(folderName);
            HashSet<string> extensions = searchParameter.GetExtensions();
            // "*.*" accepts every extension, and clearing the delegate makes the later extension
            // check the one that decides, which then passes for every file.
            if (extensions.Contains("*.*"))
                shouldBeAddedDelObj = null;

            while (dirs.Count > 0)
            {
                string currentDir2 = dirs.Pop();
                // Written before scanning, so the caller sees the folder in progress.
                currentDir = currentDir2;

                // One try covers the whole folder, so an exception thrown in the file loop also
                // skips pushing that folder's subfolders.
                try
                {
                    if (isCanceled) return null;

                    // get file name
                    string[] filesInFolder = Directory.GetFiles(currentDir2);
                    foreach (string fn in filesInFolder)
                    {                        
                        if (isCanceled) return null;

                        if (searchStat != null)
                            searchStat.SearchTotalFile++;

                        // Such files were already added to SearchTotalFile above, but they are
                        // never accepted.
                        if (Path.GetExtension(fn).ToLower() == ".ani")
                            continue; // bad .ANI files slow that code down!


                        bool isAccepted = true;
                        FileInfo fi = new FileInfo(fn);
                        if (!isSearchHidden && fi.Attributes.HasFlag(FileAttributes.Hidden))
                            isAccepted = false;

                        // A MinFileSize of zero or less turns this test off; with 1024, a
                        // 1000-byte file is rejected.
                        if (searchParameter.MinFileSize > 0 && fi.Length < searchParameter.MinFileSize)
                            isAccepted = false;

                        // The isAccepted guard on both branches keeps a file that the hidden or
                        // size test has rejected out of the delegate and out of the extension
                        // test. Extensions are compared lowercased with their leading dot, so
                        // "A.JPG" matches a set entry ".jpg".
                        if (shouldBeAddedDelObj != null && isAccepted != false)
                        {
                            if (!shouldBeAddedDelObj(fn, fi))
                                isAccepted = false;
                        }
                        else if (isAccepted && !extensions.Contains("*.*") && !extensions.Contains(Path.GetExtension(fn).ToLower()))
                            isAccepted = false;


                        if (isAccepted)
                        {
                            prc += 1;

                            // A record holds the full path, the byte length and both timestamps.
                            TFileRecord fileRecord = new TFileRecord();
                            fileRecord.name = fn;
                            fileRecord.size = fi.Length;
                            fileRecord.cdate = fi.CreationTime;
                            fileRecord.mdate = fi.LastWriteTime;

                            originalFileList.Add(fileRecord);

                            if (searchStat != null)
                                searchStat.SearchTotalImage++;
                        }
                    }

                    // get subfolders of the folder
                    string[] folders = Directory.GetDirectories(currentDir2);
                    foreach (string subdir in folders)
                    {
                        // FileInfo on a directory path still reads that directory's attributes,
                        // which is enough for the hidden test.
                        FileInfo fi = new FileInfo(subdir);
                        bool isGoodSubFolder = true;
                        if (!isSearchHidden && fi.Attributes.HasFlag(FileAttributes.Hidden))
                            isGoodSubFolder = false;

                        // Hidden subfolders are not descended into when isSearchHidden is false,
                        // so nothing beneath them is seen.
                        if (isGoodSubFolder)
                            dirs.Push(subdir);
                    }

                }
                catch  // Just Ignore UnauthorizedAccessException and IOException s
                { }
            }

            return originalFileList;
        }

        /// <summary>
        /// Groups accepted files by byte length in fileDict, which the caller owns and may fill
        /// over several calls. uniqueFNHashSet carries the paths already met across those calls, so
        /// roots that overlap add no file twice. On cancel the method returns early and leaves
        /// whatever was added so far.
        /// </summary>
        public void GetFilesRecursive(Dictionary<long, List<TFileRecord>> fileDict, HashSet<string> uniqueFNHashSet,
            string folderName, bool isSearchHidden, ref bool isCanceled, ref long prc,
            ref string currentDir, SearchParameter searchParameter)
        {
            Stack<string> dirs = new Stack<string>();

            dirs.Push(folderName);
            HashSet<string> extensions = searchParameter.GetExtensions();
            if (extensions.Contains("*.*"))
                shouldBeAddedDelObj = null;

            while (dirs.Count > 0)
            {
                string currentDir2 = dirs.Pop();
                currentDir = currentDir2;

                try
                {
                    if (isCanceled) return;

                    // get file name
                    string[] filesInFolder = Directory.GetFiles(currentDir2);
                    foreach (string fn in filesInFolder)
                    {
                        if (isCanceled) return;

                        // The path is recorded before the .ani and filter tests, so a rejected
                        // file is also marked as seen and is skipped at once on later calls.
                        if (uniqueFNHashSet.Contains(fn))
                            continue; // file name already exists in the Dictionary
                        else
                            uniqueFNHashSet.Add(fn);

                        if (Path.GetExtension(fn).ToLower() == ".ani")
                            continue; // bad .ANI files slow that code down!


                        bool isAccepted = true;
                        FileInfo fi = new FileInfo(fn);
                        if (!isSearchHidden && fi.Attributes.HasFlag(FileAttributes.Hidden))
                            isAccepted = false;

                        if (searchParameter.MinFileSize > 0 && fi.Length < searchParameter.MinFileSize)
                            isAccepted = false;

                        if (shouldBeAddedDelObj != null && isAccepted != false)
                        {
                            if (!shouldBeAddedDelObj(fn, fi))
                                isAccepted = false;
                        }
                        else if (isAccepted && !extensions.Contains("*.*") && !extensions.Contains(Path.GetExtension(fn).ToLower()))
                            isAccepted = false;


                        if (isAccepted)
                        {
                            prc += 1;

                            TFileRecord fileRecord = new TFileRecord();
                            fileRecord.name = fn;
                            fileRecord.size = fi.Length;
                            fileRecord.cdate = fi.CreationTime;
                            fileRecord.mdate = fi.LastWriteTime;

                            // The first file of a given size starts a new list; later ones join
                            // it. For example, two 2048-byte files end up together under key 2048.
                            if (!fileDict.ContainsKey(fileRecord.size))
                            {
                                List<TFileRecord> sameSizeFiles = new List<TFileRecord>();
                                sameSizeFiles.Add(fileRecord);
                                fileDict.Add(fileRecord.size, sameSizeFiles);
                            }
                            else
                            {
                                List<TFileRecord> sameSizeFiles = fileDict[fileRecord.size];
                                sameSizeFiles.Add(fileRecord);
                            }
                        }
                    }

                    // get subfolders of the folder
                    string[] folders = Directory.GetDirectories(currentDir2);
                    foreach (string subdir in folders)
                    {
                        FileInfo fi = new FileInfo(subdir);
                        bool isGoodSubFolder = true;
                        if (!isSearchHidden && fi.Attributes.HasFlag(FileAttributes.Hidden))
                            isGoodSubFolder = false;

                        if (isGoodSubFolder)
                            dirs.Push(subdir);
                    }

                }
                catch  // Just Ignore UnauthorizedAccessException and IOException s
                { }
            }
        }


        /// <summary>
        /// Returns only paths, and takes the hidden flag from searchParameter instead of a separate
        /// argument. Like the first method, it returns null on cancel.
        /// </summary>
        public List<string> GetFilesRecursiveFNOnly(string folderName, ref bool isCanceled, ref long prc,
            ref string currentDir, SearchParameter searchParameter,
            HashSet<string> excludedFileList,   // full of file names that needs to be excluded
            DuplicateStatistic searchStat = null)
        {
            List<string> originalFileList = new List<string>();
            Stack<string> dirs = new Stack<string>();

            dirs.Push(folderName);
            HashSet<string> extensions = searchParameter.GetExtensions();
            if (extensions.Contains("*.*"))
                shouldBeAddedDelObj = null;

            while (dirs.Count > 0)
            {
                string currentDir2 = dirs.Pop();
                currentDir = currentDir2;

                try
                {
                    if (isCanceled) return null;

                    // get file name
                    string[] filesInFolder = Directory.GetFiles(currentDir2);
                    foreach (string fn in filesInFolder)
                    {                        
                        if (isCanceled) return null;

                        if (searchStat != null)
                            searchStat.SearchTotalFile++;

                        if (Path.GetExtension(fn).ToLower() == ".ani")
                            continue; // bad .ANI files slow that code down!


                        bool isAccepted = true;
                        FileInfo fi = new FileInfo(fn);
                        // Here searchParameter.IsSearchHidden is read directly, not an argument
                        // passed in.
                        if (!searchParameter.IsSearchHidden && fi.Attributes.HasFlag(FileAttributes.Hidden))
                            isAccepted = false;

                        if (searchParameter.MinFileSize > 0 && fi.Length < searchParameter.MinFileSize)
                            isAccepted = false;

                        if (shouldBeAddedDelObj != null && isAccepted != false)
                        {
                            if (!shouldBeAddedDelObj(fn, fi))
                                isAccepted = false;
                        }
                        else if (isAccepted && !extensions.Contains("*.*") && !extensions.Contains(Path.GetExtension(fn).ToLower()))
                            isAccepted = false;


                        if (isAccepted)
                        {
                            // With no exclusion set, every accepted file is added.
                            if (excludedFileList == null)
                            {
                                originalFileList.Add(fn);
                                prc += 1;
                            }
                            else if (!excludedFileList.Contains(fn.ToLower()))
                            {
                                originalFileList.Add(fn);
                                prc += 1;
                            }

                            // This counts accepted files whether or not they were excluded, so
                            // SearchTotalImage can exceed the list's length while prc matches it.
                            if (searchStat != null)
                                searchStat.SearchTotalImage++;

                        }
                    }

                    // get subfolders of the folder
                    string[] folders = Directory.GetDirectories(currentDir2);
                    foreach (string subdir in folders)
                    {
                        FileInfo fi = new FileInfo(subdir);
                        bool isGoodSubFolder = true;
                        // Hidden subfolders are left out on the same rule as hidden files, so the
                        // setting applies to the whole subtree.
                        if (!searchParameter.IsSearchHidden && fi.Attributes.HasFlag(FileAttributes.Hidden))
                            isGoodSubFolder = false;

                        if (isGoodSubFolder)
                            dirs.Push(subdir);
                    }

                }
                catch  // Just Ignore UnauthorizedAccessException and IOException s
                { }
            }

            // The list is in the order the folders were popped from the stack, not sorted.
            return originalFileList;
        }  


    }
}
