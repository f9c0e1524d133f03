/*
 * Holds the program's shared state and runs its long jobs. The constructor loads the settings and
 * two record files from the per-user app-data folder. The store methods open search files and keep
 * CurrentAppDatabases pointing at the one in use. SearchDuplicates, FilterDuplicates,
 * SortDuplicates and LoadLastSearch each reset searchStatus with their progress stages and then
 * run on a worker thread through RunTask. They move from stage to stage with NextProgress and stop
 * when the shared isCanceled field is set. Results go to duplicateGroups, the filtered view to
 * duplicateGroupsFiltered, and each shown group and each job's end are reported through the
 * delegate fields.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Security.Cryptography;
using System.Threading;
using System.Threading.Tasks;
using FentaVex.Database;
using FentaVex.ImageHash;
using FentaVex.ImageLibrary;
using FentaVex.Progress;

namespace RalroVo
{
    /// <summary>
    /// The databases in use: the current search and its store of deleted-image thumbnails.
    /// </summary>
    public class CurrentAppDatabases
    {
        public DFDB DuplicateDB;
        /// <summary>
        /// ResetAllDB disposes and clears it. It may run on the same connection as DuplicateDB when
        /// both were opened on one file.
        /// </summary>
        public DFThumbnailDB DeletedThumbnailDB;
    }

    /// <summary>
    /// The program's state: settings, licence records, stores, parameters and results, and the
    /// search, filter, sort and load work, each run on a worker thread.
    /// </summary>
    public class ApplicationObject
    {
        /// <summary>
        /// Called on the worker thread, once for each group in the filtered list, with that group's
        /// members and its GroupId.
        /// </summary>
        public delegate void DuplicateFoundEventDelegate(List<TFileRecord> duplicateList, int groupNumber);
        /// <summary>
        /// Called on the worker thread when a job ends. isCanceled is also true when the job threw
        /// an exception.
        /// </summary>
        public delegate void SearchFinishedEventDelegate(OnFinishEventEnum eventType, bool isCanceled);

        public const string AppName = "RalroVo";
        /// <summary>
        /// Holds major times 1000 plus minor. GetFullAppName shows 1800 as 1.800, since 1800/1000
        /// is 1 and 1800%1000 is 800. Each new search also stores this value in its SearchSave.
        /// </summary>
        public int AppVersionInt = 1800;

        public string AppDataFolder;
        public string appSettingsFn;
        public AppSettings appSettings;
        public string AppVersionFn;
        public string CFn;
        public string LastSearchDBFn;
        public string DeletedImageThumbnailsDBFn = "deletedImageThumbs.dfdb";

        public RgRec RgnRec;
        public TrRec TrlRec;

        public SearchParameter searchParameter = new SearchParameter();
        public FilterParameter filterParameter = new FilterParameter();
        public SortParameter sortParameter = new SortParameter();
        public AutomarkParameter autoMarkParameter;
        /// <summary>
        /// The saved search's own row. A new search, opening a file with isLoadSearchSave and
        /// ResetAllDB each replace it.
        /// </summary>
        public SearchSave searchSave = new SearchSave();
        // One long-lived object: the progress controller keeps this reference.
        public ProgressStatus searchStatus = new ProgressStatus();
        /// <summary>
        /// All groups found or loaded. duplicateGroupsFiltered holds the groups the filter lets
        /// through, sharing the same TFileRecord objects; ReportGroups reports that set and
        /// CalculateStat counts it.
        /// </summary>
        public TDuplicateGroups duplicateGroups = new TDuplicateGroups();
        public TDuplicateGroups duplicateGroupsFiltered = new TDuplicateGroups();
        public DuplicateStatistic duplicateStat = new DuplicateStatistic();

        // A field, because it is passed by ref.
        public bool isCanceled;
        public bool isExiting;
        public bool isPo;
        public bool isC;
        public string Ppn = "";
        public int SessionDeleteCount;

        // Lower-case root of every file in the results, and whether its drive has a recycle bin.
        public Dictionary<string, bool> RecycleBinStatusDict = new Dictionary<string, bool>();
        public Dictionary<string, bool> RecycleBinSkipDict = new Dictionary<string, bool>();

        /// <summary>
        /// InitLastSearchDB opens it once, and ResetAllDB leaves it open. Each new search disposes
        /// it and recreates its file empty.
        /// </summary>
        public DFDB lastSearchDB;
        public CurrentAppDatabases CurrentAppDatabases = new CurrentAppDatabases();

        public DuplicateFoundEventDelegate OnDuplicateFoundEventDelegate;
        public SearchFinishedEventDelegate OnSearchFinished;
        /// <summary>
        /// Receives every record of the results together with searchStatus for the thumbnail stage.
        /// It runs on the worker thread, so the end of the search is reported only after it
        /// returns.
        /// </summary>
        public Action<List<TFileRecord>, ProgressStatus> OnGetBigThumbnail;
        /// <summary>
        /// Receives the database, the search's name and the file name.
        /// </summary>
        public Action<DFDB, string, string> OnCurrentDatabaseChangedEventDelegate;
        public Action<DFThumbnailDB, string> OnCurrentThumbDatabaseChangedEventDelegate;

        public ApplicationObject()
        {
            // The folder is named after the program inside the per-user local application data
            // folder. CreateDirectory does nothing when the folder already exists.
            AppDataFolder = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), AppName);
            Directory.CreateDirectory(AppDataFolder);
            appSettingsFn = Path.Combine(AppDataFolder, "settings.json");
            // With no settings file, defaults are used. Settings are written back only by
            // SaveAllData.
            appSettings = File.Exists(appSettingsFn) ? AppSettings.LoadFromFile(appSettingsFn) : new AppSettings();
            AppVersionFn = Path.Combine(AppDataFolder, "version.dat");
            CFn = Path.Combine(AppDataFolder, "c.dat");
            LastSearchDBFn = Path.Combine(AppDataFolder, "lastsearch.dfdb");

            RgnRec = new RgRec(AppDataFolder);
            // Each record loads from the path it reports in FnTr, and SaveAllData writes it back
            // to the same path.
            RgnRec.LoadFromFile(RgnRec.FnTr);
            TrlRec = new TrRec(AppDataFolder);
            TrlRec.LoadFromFile(TrlRec.FnTr);

            // Receives this object, after the other fields above are set.
            autoMarkParameter = new AutomarkParameter(this);
        }

        #region Helpers
        public string GetFullAppName(bool isShowSearchName)
        {
            string name = string.Format("{0} {1}.{2}", AppName, AppVersionInt / 1000, AppVersionInt % 1000);
            // The search name is added only when asked and when the current searchSave has one,
            // giving, for example, "RalroVo 1.800 - Holiday".
            if (isShowSearchName && !string.IsNullOrEmpty(searchSave.Name))
            {
                name += " - " + searchSave.Name;
            }
            return name;
        }

        /// <summary>
        /// Adds the trailing separator; the empty folder, which stands for all, stays empty.
        /// </summary>
        public static string Folderize(string folder)
        {
            // With Windows separators, C:\Photos becomes C:\Photos\ and C:\Photos\ stays as it is.
            if (folder != "" && !folder.EndsWith(Path.DirectorySeparatorChar.ToString()))
            {
                folder += Path.DirectorySeparatorChar;
            }
            return folder;
        }

        public static string FileSizeToString(long size)
        {
            return Manina.Windows.Forms.Utility.FormatSize(size);
        }

        public static void TraceMessage(string message)
        {
            Trace.WriteLine(message);
        }

        public string GetTempThumbDBFn()
        {
            return LastSearchDBFn;
        }

        public void SaveAllData()
        {
            // Until this runs, changes to the settings and both records made since loading exist
            // only in memory.
            appSettings.SaveToFile(appSettingsFn);
            RgnRec.SaveToFile(RgnRec.FnTr);
            TrlRec.SaveToFile(TrlRec.FnTr);
        }

        public void CalculateStat()
        {
            // Counts only the filtered groups, so the statistics follow what the filter shows.
            duplicateStat.Calculate(duplicateGroupsFiltered);
        }

        /// <summary>
        /// Opens one of the maker's pages: its hidden address, decrypted, followed by the query.
        /// </summary>
        private void OpenHiddenAddress(string hiddenAddress, string query)
        {
            try
            {
                // Only a CryptographicException from decryption is caught and traced. Any
                // exception from Process.Start itself reaches the caller.
                Process.Start(RgnRec.DecryptStr(hiddenAddress) + query);
            }
            catch (CryptographicException ex)
            {
                TraceMessage(ex.Message);
            }
        }

        public void BuyNow(string source)
        {
            // Adds the caller's text as a query, so the source "menu" gives "?source=menu".
            OpenHiddenAddress(RgnRec.bsAddr, "?source=" + source);
        }

        public void ContactUs()
        {
            OpenHiddenAddress(RgnRec.cAddr, "");
        }
        #endregion

        #region Stores
        public void InitLastSearchDB()
        {
            // Opened at most once, keeping any content already in the file, so repeated calls
            // share one connection.
            if (lastSearchDB == null)
            {
                lastSearchDB = new DFDB(LastSearchDBFn, false);
            }
        }

        public bool IsUsingLastSearchDB()
        {
            // Compares references. It is true only while the current search is the very object
            // opened as the last-search store.
            return CurrentAppDatabases.DuplicateDB != null && CurrentAppDatabases.DuplicateDB == lastSearchDB;
        }

        /// <summary>
        /// Closes the current search (keeping the last-search store open) and empties the results.
        /// </summary>
        public void ResetAllDB()
        {
            if (CurrentAppDatabases.DeletedThumbnailDB != null)
            {
                CurrentAppDatabases.DeletedThumbnailDB.Dispose();
                CurrentAppDatabases.DeletedThumbnailDB = null;
            }
            // The last-search store stays open because lastSearchDB still refers to it and later
            // calls reuse it. Any other search file is disposed here.
            if (CurrentAppDatabases.DuplicateDB != null && CurrentAppDatabases.DuplicateDB != lastSearchDB)
            {
                CurrentAppDatabases.DuplicateDB.Dispose();
            }
            CurrentAppDatabases.DuplicateDB = null;
            duplicateGroups = new TDuplicateGroups();
            duplicateGroupsFiltered = new TDuplicateGroups();
            searchSave = new SearchSave();
        }

        /// <summary>
        /// Makes the file the current search. isSaveAs names the search and stamps it modified.
        /// </summary>
        public DFDB OpenDFDBSetAsCurrent(string fn, bool deleteIfExists = false, string name = null, bool isLastSearchDB = false,
            bool isLoadSearchSave = true, bool isSilent = false, bool isSaveAs = false)
        {
            DFDB db;
            // On this path fn and deleteIfExists are ignored and the shared last-search connection
            // is reused.
            if (isLastSearchDB)
            {
                InitLastSearchDB();
                db = lastSearchDB;
            }
            else
            {
                db = new DFDB(fn, deleteIfExists);
            }
            // The previous current store is replaced here but not disposed.
            CurrentAppDatabases.DuplicateDB = db;
            if (isLoadSearchSave)
            {
                // A file with no saved-search row gives a fresh SearchSave. Load creates the table
                // first when it is missing.
                searchSave = db.Load<SearchSave>().FirstOrDefault() ?? new SearchSave();
            }
            if (isSaveAs)
            {
                searchSave.Name = name;
                searchSave.ModifiedDate = DateTime.Now;
                // With a null key every row of the table is updated, and only these two columns
                // are written. The names must match keys in SearchSave's column map, or UpdateDb
                // finds no values and returns. An empty table gets no row, because an update never
                // inserts one.
                db.UpdateDb(null, null, new HashSet<string> { "name", "modifieddate" }, searchSave);
            }
            if (!isSilent && OnCurrentDatabaseChangedEventDelegate != null)
            {
                // A name passed in wins over the stored one. On a plain open the name is null, so
                // the stored name is reported.
                OnCurrentDatabaseChangedEventDelegate(db, name ?? searchSave.Name, fn);
            }
            return db;
        }

        /// <summary>
        /// Opens the store of deleted-image thumbnails. A search from version 1730 on keeps it
        /// inside its own file, so the current search's file is opened on its connection.
        /// </summary>
        public DFThumbnailDB OpenThumbDBSetAsCurrent(string fn, bool deleteIfExists = false)
        {
            DFDB current = CurrentAppDatabases.DuplicateDB;
            // Filename is compared as an exact string, so the same file written with a different
            // spelling or case gets a second connection of its own.
            DFThumbnailDB db = (current != null && current.Filename == fn)
                ? new DFThumbnailDB(current.Connection, deleteIfExists)
                : new DFThumbnailDB(fn, deleteIfExists);
            // The previous thumbnail store is replaced here without being disposed.
            CurrentAppDatabases.DeletedThumbnailDB = db;
            if (OnCurrentThumbDatabaseChangedEventDelegate != null)
            {
                OnCurrentThumbDatabaseChangedEventDelegate(db, fn);
            }
            return db;
        }

        public void InsertLogToDB(string action, string fn, bool isUserAction)
        {
            // Nothing is logged when the search log is turned off in settings or when no search is
            // open.
            if (appSettings.IsDisableSearchLog || CurrentAppDatabases.DuplicateDB == null)
            {
                return;
            }
            CurrentAppDatabases.DuplicateDB.InsertLog(action, fn);
        }
        #endregion

        #region Work
        /// <summary>
        /// Starts work on a worker thread, and reports its end through OnSearchFinished.
        /// </summary>
        private void RunTask(OnFinishEventEnum kind, Action work)
        {
            // Cleared before the task starts, so a cancel left over from an earlier job does not
            // stop this one. CancelSearch sets it from another thread.
            isCanceled = false;
            // LongRunning asks the scheduler to give the job its own thread rather than tying up a
            // pool thread.
            Task.Factory.StartNew(() =>
            {
                try
                {
                    work();
                }
                catch (Exception ex)
                {
                    TraceMessage(kind + " failed: " + ex);
                    // A job that throws is reported as canceled, so the finish handler sees a
                    // failure the same way as a user cancel. Only the trace tells them apart.
                    isCanceled = true;
                }
                // Set in every case (success, cancel or failure) and always before the finish
                // handler runs.
                searchStatus.isFinished = true;
                if (OnSearchFinished != null)
                {
                    OnSearchFinished(kind, isCanceled);
                }
            }, TaskCreationOptions.LongRunning);
        }

        private void StartProgress(params ProgressPartition[] partitions)
        {
            // Reset before the stages are added, so the list holds only this job's stages. The job
            // then steps through them with NextProgress.
            searchStatus.Reset();
            searchStatus.progressPartitionList.AddRange(partitions);
        }

        private void NextProgress(long total)
        {
            // Starts the next stage: the counter goes back to zero, the stage's total is set and
            // the position moves on. If the file walk finds 120 images, the comparing stage then
            // runs from 0 to 120.
            searchStatus.ProgressValue = 0;
            searchStatus.TotalCount = total;
            searchStatus.CurrentProgressPos += 1;
        }

        public void CancelSearch()
        {
            // Only sets the flag. The worker notices it at its next check, so the job ends some
            // time after this returns.
            isCanceled = true;
        }

        public void SearchDuplicates()
        {
            // Works on a copy, so changes made in the UI while the search runs do not reach it.
            SearchParameter sp = new SearchParameter();
            sp.Clone(searchParameter);
            // The stage weights add up to 100 (10+60+10+5+15). The search calls NextProgress once
            // for each stage after the first: comparing, saving, listing (inside ReportGroups) and
            // thumbnails.
            StartProgress(new ProgressPartition("Searching files {0}: {2}", 10, true),
                new ProgressPartition("Comparing images {0}/{1}", 60, false),
                new ProgressPartition("Saving {0}/{1}", 10, false),
                new ProgressPartition("Listing {0}/{1}", 5, false),
                new ProgressPartition("Making thumbnails {0}/{1}", 15, false));
            RunTask(OnFinishEventEnum.Scan, () => SearchTask(sp));
        }

        private void SearchTask(SearchParameter sp)
        {
            // The statistics are cleared here and then handed to each folder's file walk.
            duplicateStat.HardReset();
            // 1. the files, each once even when folders overlap
            Dictionary<string, TFileRecord> files = new Dictionary<string, TFileRecord>();
            foreach (string folder in sp.Folders)
            {
                List<TFileRecord> found = new TSearchFiles().GetFilesRecursive(folder, sp.IsSearchHidden, ref isCanceled, ref searchStatus.ProgressValue,
                    ref searchStatus.currentDir, sp, duplicateStat);
                // A null list or a cancel ends the whole search early. The earlier duplicateGroups
                // and the last-search file stay as they were.
                if (found == null || isCanceled)
                    return;
                foreach (TFileRecord rec in found)
                    files[Path.GetFullPath(rec.name)] = rec;
            }
            List<TFileRecord> all = files.Values.ToList();
            NextProgress(all.Count);

            // 2. the hashes and image sizes; 3. the MD5 of files that share their size
            HashSet<long> sharedSizes = new HashSet<long>(all.GroupBy(r => r.size).Where(g => g.Count() > 1).Select(g => g.Key));
            // Called once, before any hash is computed on the parallel threads.
            ImageHashCalculator.CalculateDCT();
            using (DFImageHashDB hashDB = new DFImageHashDB(Path.Combine(AppDataFolder, "imagehash.dfdb"), false))
            {
                foreach (TFileRecord rec in all)
                {
                    DFImageHashDB.dbData cached = hashDB.GetImageHashData("filename", rec.name);
                    rec.tempObjs.isDBRecExists = cached.isexist;
                    ulong hash = sp.IsAutoRotateExif ? cached.rotatedhash : cached.hash;
                    // A cached hash is reused only when it exists, is not zero, and the file's
                    // size and modification time (to within one second) still match. The rotated
                    // hash is chosen when EXIF auto-rotation is on. Any other file is marked to be
                    // hashed and written back.
                    if (cached.isexist && hash != 0 && cached.filesize == rec.size && Math.Abs((cached.mdate - rec.mdate).TotalSeconds) < 1)
                    {
                        rec.hash = hash;
                        // A null stored MD5 becomes an empty string, which every later step reads
                        // as having no MD5.
                        rec.md5hash = cached.md5hash ?? "";
                        rec.imageSize = new System.Drawing.Size(cached.imgwidth, cached.imgheight);
                    }
                    else
                    {
                        rec.tempObjs.isInsertToDB = true;
                    }
                }
                ParallelOptions po = new ParallelOptions { MaxDegreeOfParallelism = sp.GetDegreeOfParallelism() };
                // Each iteration changes only its own record. The progress counter is shared
                // across threads, hence the Interlocked increment.
                Parallel.ForEach(all, po, (rec, state) =>
                {
                    if (isCanceled)
                    {
                        // Stop ends the loop once running iterations finish. The check after the
                        // loop then returns before anything is saved.
                        state.Stop();
                        return;
                    }
                    if (rec.tempObjs.isInsertToDB)
                    {
                        rec.hash = ImageHashCalculator.GetImageHash(rec.name, sp.IsAutoRotateExif);
                        object size;
                        if (ImageHashCalculator.GetImageMetadata(rec.name).TryGetValue("size", out size))
                            rec.imageSize = (System.Drawing.Size)size;
                    }
                    // A cached MD5 is kept. GetMD5 gives an empty string on an IOException, so
                    // that file cannot join an exact-copy group.
                    if (sharedSizes.Contains(rec.size) && string.IsNullOrEmpty(rec.md5hash))
                    {
                        rec.md5hash = GetMD5(rec.name);
                    }
                    Interlocked.Increment(ref searchStatus.ProgressValue);
                });
                if (isCanceled)
                    return;
                long prc = 0;
                // Writes the hashes back to the cache. A cancel can stop the write midway, and prc
                // only counts records here.
                hashDB.InsertHashes(all, ref isCanceled, ref prc, sp.IsAutoRotateExif);
            }

            // 4. the groups: exact copies first, joined by the images similar to them, then similar images among the rest
            List<List<TFileRecord>> groups = new List<List<TFileRecord>>();
            HashSet<TFileRecord> grouped = new HashSet<TFileRecord>();
            // Exact copies share both size and MD5, joined into one key such as "2048:" followed
            // by the hash. Records without an MD5 are left out.
            foreach (var copies in all.Where(r => r.md5hash != "").GroupBy(r => r.size + ":" + r.md5hash).Where(g => g.Count() > 1))
            {
                groups.Add(copies.ToList());
                grouped.UnionWith(copies);
            }
            // Records with hash 0 take no part in any similarity comparison.
            List<TFileRecord> rest = all.Where(r => !grouped.Contains(r) && r.hash != 0).ToList();
            foreach (List<TFileRecord> copies in groups.Where(g => g[0].hash != 0))
            {
                // Each copy group is compared only through its first member. An image joins the
                // first copy group within SimThreshold of that member, and images already joined
                // are left out of later groups because the list is built after each union.
                List<TFileRecord> similar = rest.Where(r => !grouped.Contains(r) && ImageHashCalculator.HashDistance(copies[0].hash, r.hash) <= sp.SimThreshold).ToList();
                copies.AddRange(similar);
                grouped.UnionWith(similar);
            }
            // This is a single greedy pass. rest[i] collects only the later ungrouped images
            // within SimThreshold of itself, so two members may be further apart from each other
            // than the threshold. With threshold 4, distances A–B 3, A–C 4 and B–C 7 still put A,
            // B and C in one group.
            for (int i = 0; i < rest.Count; i++)
            {
                if (grouped.Contains(rest[i]))
                    continue;
                List<TFileRecord> similar = new List<TFileRecord> { rest[i] };
                for (int j = i + 1; j < rest.Count; j++)
                {
                    if (!grouped.Contains(rest[j]) && ImageHashCalculator.HashDistance(rest[i].hash, rest[j].hash) <= sp.SimThreshold)
                        similar.Add(rest[j]);
                }
                // A lone image forms no group. Later scans only look forward, so it stays
                // ungrouped.
                if (similar.Count > 1)
                {
                    groups.Add(similar);
                    grouped.UnionWith(similar);
                }
            }
            TDuplicateGroups result = new TDuplicateGroups();
            foreach (List<TFileRecord> members in groups)
            {
                // Groups are numbered 1, 2, 3 in the order found, and RenumberIds runs after the
                // sort.
                TDuplicateGroup g = result.AddGroup(result.groupList.Count + 1);
                foreach (TFileRecord rec in members)
                    result.AddFileRecord(g, rec);
            }
            SortGroups(result, true);
            result.RenumberIds();
            duplicateGroups = result;
            UpdateRecycleBinStatus();
            // Cancel is checked here only after grouping, so the new groups are already in
            // duplicateGroups even when saving is skipped.
            if (isCanceled)
                return;

            // 5. the results and the search into the last-search store
            searchSave = new SearchSave { AppVersionInt = AppVersionInt, CreationDate = DateTime.Now, ModifiedDate = DateTime.Now, IsExifAutoRotate = sp.IsAutoRotateExif };
            List<TFileRecord> records = duplicateGroups.GetAllRecords();
            NextProgress(records.Count);
            // If the old store is the current one, the current reference is cleared first so it
            // never points at a disposed object. The file is then recreated empty, so it holds
            // only this search.
            if (lastSearchDB != null)
            {
                if (CurrentAppDatabases.DuplicateDB == lastSearchDB)
                    CurrentAppDatabases.DuplicateDB = null;
                lastSearchDB.Dispose();
                lastSearchDB = null;
            }
            lastSearchDB = new DFDB(LastSearchDBFn, true);
            // InsertOrReplace adds one to searchStatus.ProgressValue per record, which feeds the
            // saving stage.
            lastSearchDB.InsertOrReplace(duplicateGroups.GetAllRecordsAsMapper(), ref isCanceled, ref searchStatus.ProgressValue);
            long one = 0;
            // A separate call is needed because InsertOrReplace writes to the one table named by
            // the first object. "one" is a throwaway counter.
            lastSearchDB.InsertOrReplace(new List<IDFDBObjectMapper> { searchSave }, ref isCanceled, ref one);
            // Becomes current without reloading searchSave, since the in-memory row was just
            // written.
            OpenDFDBSetAsCurrent(LastSearchDBFn, isLastSearchDB: true, isLoadSearchSave: false);
            if (isCanceled)
                return;

            // Uses the live filterParameter rather than a copy as FilterDuplicates does.
            duplicateGroupsFiltered = Filter(duplicateGroups, filterParameter);
            ReportGroups(duplicateGroupsFiltered);

            // 6. the thumbnails
            NextProgress(records.Count);
            if (OnGetBigThumbnail != null)
                OnGetBigThumbnail(records, searchStatus);
        }

        private static string GetMD5(string fn)
        {
            try
            {
                using (MD5 md5 = MD5.Create())
                using (FileStream stream = File.OpenRead(fn))
                {
                    // Lower-case hex without dashes, 32 characters long for MD5.
                    return BitConverter.ToString(md5.ComputeHash(stream)).Replace("-", "").ToLower();
                }
            }
            catch (IOException)
            {
                return "";
            }
        }

        private void UpdateRecycleBinStatus()
        {
            foreach (TFileRecord rec in duplicateGroups.GetAllRecords())
            {
                // Keyed by the lower-cased root, so C:\ and c:\ share one entry. A root is checked
                // only the first time it is seen.
                string root = Path.GetPathRoot(rec.name).ToLower();
                // Windows keeps a $Recycle.Bin folder at the root of each drive that has a bin.
                if (!RecycleBinStatusDict.ContainsKey(root))
                    RecycleBinStatusDict.Add(root, Directory.Exists(Path.Combine(root, "$Recycle.Bin")));
            }
        }

        /// <summary>
        /// The members of a group that are byte-identical copies of another member.
        /// </summary>
        private static List<TFileRecord> GetFileCopies(TDuplicateGroup g)
        {
            // For each member this counts matches over the whole group, so a group of n members
            // takes n² comparisons. A member with an empty MD5 is never a copy. MD5s a, a, b give
            // the first two members.
            return g.Members.Where(r => r.md5hash != "" && g.Members.Count(o => o.md5hash == r.md5hash && o.size == r.size) > 1).ToList();
        }

        /// <summary>
        /// The groups, and in each the members, that the filter shows, in a new collection that
        /// holds the same records.
        /// </summary>
        private TDuplicateGroups Filter(TDuplicateGroups source, FilterParameter fp)
        {
            TDuplicateGroups result = new TDuplicateGroups();
            foreach (TDuplicateGroup g in source.groupList)
            {
                List<TFileRecord> copies = GetFileCopies(g);
                // A group is exact when every member is a copy of another, as when all three
                // members share both size and MD5.
                bool isExact = copies.Count == g.Members.Count;
                if ((fp.IsDisplayFileCopiesOnly && copies.Count == 0) || (fp.IsDisplaySimilarDuplicatesOnly && isExact))
                    continue;
                List<TFileRecord> members = fp.IsDisplayFileCopiesOnly ? copies : g.Members;
                if (!isExact)
                    members = members.Where(r => ImageHashCalculator.HashDistance(r.hash, members[0].hash) <= fp.HashThreshold).ToList();
                if (members.Count < 2)
                    continue;
                // FilterFolder is matched against the lower-cased name, so it only matches when it
                // is lower case itself. An empty FilterFolder matches every record.
                Func<TFileRecord, bool> matches = r => fp.FilterFolder == "" || r.name.ToLower().StartsWith(fp.FilterFolder);
                // Each rule gets the whole group through SetGroupMembers before any match runs.
                // "before" captures the previous predicate so that each new closure calls that
                // predicate rather than itself.
                foreach (Filter.BaseFilter rule in fp.Rules.Values)
                {
                    rule.SetGroupMembers(members);
                    Func<TFileRecord, bool> before = matches;
                    matches = r => before(r) && rule.IsMatch(r);
                }
                List<TFileRecord> kept = members.Where(matches).ToList();
                if (kept.Count == 0)
                    continue;
                TDuplicateGroup ng = result.AddGroup(g.GroupId);
                // In group mode the whole group is kept when any member matches. Otherwise only
                // the matching members are kept.
                foreach (TFileRecord rec in fp.IsFilterGroupMode ? members : kept)
                {
                    // The new list shows the image again until the view's hide rules run on it.
                    rec.isVisible = true;
                    rec.isAutoRemovedNoDup = false;
                    result.AddFileRecordNoCheck(ng, rec);
                }
            }
            SortGroups(result, false);
            return result;
        }

        /// <summary>
        /// Orders the groups and, with isSortMembers, the images in each by sortParameter, then
        /// numbers the visible groups. The filtered list keeps the images in the order of
        /// duplicateGroups, which a column click sorts.
        /// </summary>
        private void SortGroups(TDuplicateGroups groups, bool isSortMembers)
        {
            // The folder of the first member stands for the group. An empty group sorts as "".
            Func<TDuplicateGroup, string> folderOf = g => g.Members.Count == 0 ? "" : Path.GetDirectoryName(g.Members[0].name);
            // Any other SortBy value keeps the current group order.
            switch (sortParameter.SortBy)
            {
                case SortParameter.SortByEnum.TotalFileSize: groups.groupList = groups.groupList.OrderByDescending(g => g.GetTotalFilesize()).ToList(); break;
                case SortParameter.SortByEnum.DuplicateCount: groups.groupList = groups.groupList.OrderByDescending(g => g.Members.Count).ToList(); break;
                case SortParameter.SortByEnum.Folder: groups.groupList = groups.groupList.OrderBy(g => folderOf(g), StringComparer.OrdinalIgnoreCase).ToList(); break;
            }
            if (isSortMembers)
            {
                foreach (TDuplicateGroup g in groups.groupList)
                {
                    switch (sortParameter.ImageSortBy)
                    {
                        case SortParameter.ImageSortByEnum.FileSize: g.Members = g.Members.OrderByDescending(r => r.size).ToList(); break;
                        case SortParameter.ImageSortByEnum.Folder: g.Members = g.Members.OrderBy(r => r.name, StringComparer.OrdinalIgnoreCase).ToList(); break;
                        // The product is computed as long because a 40000 by 60000 image, 2.4
                        // billion pixels, would overflow int.
                        case SortParameter.ImageSortByEnum.ImageSize: g.Members = g.Members.OrderByDescending(r => (long)r.imageSize.Width * r.imageSize.Height).ToList(); break;
                    }
                }
            }
            groups.RenumberViewIds();
        }

        private void ReportGroups(TDuplicateGroups groups)
        {
            // Reporting is its own progress stage and counts one per group reported.
            NextProgress(groups.groupList.Count);
            foreach (TDuplicateGroup g in groups.groupList)
            {
                // A cancel stops the reporting partway through. Groups reported before it stay
                // with the handler.
                if (isCanceled)
                    return;
                if (OnDuplicateFoundEventDelegate != null)
                    OnDuplicateFoundEventDelegate(g.Members, g.GroupId);
                searchStatus.ProgressValue++;
            }
        }

        public void FilterDuplicates()
        {
            // The parameters are copied, with a new rule dictionary, so edits to filterParameter
            // during the job do not reach it. The rule objects themselves are shared.
            FilterParameter fp = new FilterParameter
            {
                HashThreshold = filterParameter.HashThreshold,
                IsDisplayFileCopiesOnly = filterParameter.IsDisplayFileCopiesOnly,
                IsDisplaySimilarDuplicatesOnly = filterParameter.IsDisplaySimilarDuplicatesOnly,
                FilterFolder = filterParameter.FilterFolder,
                IsFilterGroupMode = filterParameter.IsFilterGroupMode,
                Rules = new Dictionary<string, Filter.BaseFilter>(filterParameter.Rules),
            };
            StartProgress(new ProgressPartition("Filtering", 0, true), new ProgressPartition("Filtering {0}/{1}", 100, false));
            RunTask(OnFinishEventEnum.Filter, () =>
            {
                duplicateGroupsFiltered = Filter(duplicateGroups, fp);
                ReportGroups(duplicateGroupsFiltered);
            });
        }

        public void SortDuplicates()
        {
            StartProgress(new ProgressPartition("Sorting", 0, true), new ProgressPartition("Sorting {0}/{1}", 100, false));
            RunTask(OnFinishEventEnum.Sort, () =>
            {
                // Sorting duplicateGroups as well keeps later filtering in the new order, because
                // Filter copies member order from its source.
                SortGroups(duplicateGroups, true);
                SortGroups(duplicateGroupsFiltered, true);
                ReportGroups(duplicateGroupsFiltered);
            });
        }

        /// <summary>
        /// Loads the records and the search from db, rebuilds the groups by their ids and shows
        /// them.
        /// </summary>
        public void LoadLastSearch(DFDB db, string title)
        {
            StartProgress(new ProgressPartition(title, 0, true), new ProgressPartition(title + " {0}/{1}", 100, false));
            RunTask(OnFinishEventEnum.OpenDB, () =>
            {
                // Each record carries its group id in gid. Grouping by gid and ordering by key
                // rebuilds the saved groups, so gids 2, 1, 2 give group 1 with one record and then
                // group 2 with two.
                List<TFileRecord> records = db.Load<TFileRecord>();
                searchSave = db.Load<SearchSave>().FirstOrDefault() ?? new SearchSave();
                TDuplicateGroups result = new TDuplicateGroups();
                foreach (var members in records.GroupBy(r => r.gid).OrderBy(g => g.Key))
                {
                    TDuplicateGroup g = result.AddGroup(members.Key);
                    foreach (TFileRecord rec in members)
                        result.AddFileRecord(g, rec);
                }
                // Unlike a new search, ids are not renumbered here, so the stored gids stay the
                // group ids.
                SortGroups(result, true);
                duplicateGroups = result;
                UpdateRecycleBinStatus();
                // Filters with the live filterParameter and reports the result as the job's last
                // stage.
                duplicateGroupsFiltered = Filter(duplicateGroups, filterParameter);
                ReportGroups(duplicateGroupsFiltered);
            });
        }
        #endregion
    }
}
