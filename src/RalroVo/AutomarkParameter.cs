/*
 * Decides, one group of duplicate file records at a time, which records to mark. The criterion is
 * either a single rule (file size, creation or modification date, pixel area, folder prefix,
 * extension) or a list of property filters. AutoMark and AutoMarkByProperty each pass over the
 * group twice: first to pick a reference record and note whether anything matched, then to build
 * one (record, flag) pair per record, where true means mark. Options live in public fields set
 * before the call, and AutoMark rewrites Folder and ImageFormat into a normalized form that later
 * calls reuse. The two Get methods fill sorted lists of the extensions and mapped image formats
 * seen across all groups of the application object.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.IO;

namespace RalroVo
{
    /// <summary>
    /// One instance carries every auto-mark option together with the marking logic that reads them.
    /// </summary>
    public class AutomarkParameter
    {
        public AutoMarkByEnum AutoMarkBy;
        public AutoMarkByValueOptionEnum AutoMarkByOption;
        public AutoMarkActionOptionEnum AutoMarkActionOption;
        public AutoMarkOtherActionOptionEnum AutoMarkOtherActionOption;
        public AutoMarkScopeOptionEnum AutoMarkScopeOption;

        /// <summary>
        /// When true, every record except the reference is marked; when false, each record is
        /// judged on its own against the reference's value or against the folder or format test.
        /// </summary>
        public bool IsMarkAllButOne;
        /// <summary>
        /// When true and no record in a group produced a match, every record in that group gets
        /// false.
        /// </summary>
        public bool DontMarkUnmatchedGroups;
        /// <summary>
        /// When true and a call would mark every record, the first record is forced to false so one
        /// stays unmarked.
        /// </summary>
        public bool IsProtectAnImage;
        /// <summary>
        /// Path prefix for the Folder criterion, compared case-insensitively; AutoMark appends a
        /// trailing backslash if missing and keeps that change.
        /// </summary>
        public string Folder;
        /// <summary>
        /// Extension for the ImageFormat criterion; AutoMark prefixes a dot if missing, and returns
        /// null when it is empty.
        /// </summary>
        public string ImageFormat;
        /// <summary>
        /// Filled by GetImageFormatSet with distinct mapped format names, sorted.
        /// </summary>
        public List<string> ImageFormatList;

        /// <summary>
        /// Filled by GetImageExtensionSet with distinct lower-cased extensions, dot included,
        /// sorted.
        /// </summary>
        public List<string> ImageExtensionList;
        public ApplicationObject AppObject;

        /// <summary>
        /// Used only by AutoMarkByProperty; a record passes only when every filter's IsMatch is
        /// true.
        /// </summary>
        public List<RalroVo.Filter.BaseFilter> PropertyFilter;

        /// <summary>
        /// Defaults to marking by smaller file size with all-but-one, so each group keeps its
        /// largest file, with unmatched groups and a last remaining image protected; ao supplies
        /// the groups the Get methods scan.
        /// </summary>
        public AutomarkParameter(ApplicationObject ao)
        {
            this.AutoMarkBy = AutoMarkByEnum.SmallerFileSize;
            this.IsMarkAllButOne = true;
            this.DontMarkUnmatchedGroups = true;
            this.AutoMarkByOption = AutoMarkByValueOptionEnum.Is;
            this.IsProtectAnImage = true;
            this.ImageFormatList = new List<string>();
            this.ImageExtensionList = new List<string>();
            PropertyFilter = new List<RalroVo.Filter.BaseFilter>();
            this.AppObject = ao;
            this.AutoMarkActionOption = AutoMarkActionOptionEnum.Mark;
            this.AutoMarkOtherActionOption = AutoMarkOtherActionOptionEnum.Unmark;
            this.AutoMarkScopeOption = AutoMarkScopeOptionEnum.AllGroups;
        }

        /// <summary>
        /// Each list is cleared and rebuilt, so calling again after the groups change replaces the
        /// old contents.
        /// </summary>
        public void GetImageFormatAndExtensionSet()
        {
            GetImageFormatSet();
            GetImageExtensionSet();
        }

        public void GetImageFormatSet()
        {
            // Lookups use the lower-cased extension with its leading dot, as Path.GetExtension
            // returns it; extensions absent from the map are skipped.
            Dictionary<string, string> exToImageFormatMapperDict = SearchParameter.GetExtensionToImageFormatMapperDict();

            ImageFormatList.Clear();
            HashSet<string> imageFormatHash = new HashSet<string>();

            string extension;
            // Walks every member of every duplicate group, so the list covers all groups, not one.
            foreach (TDuplicateGroup tDuplicateGroup in (this.AppObject.duplicateGroups.groupList))
            {
                foreach (TFileRecord tfilerecord in tDuplicateGroup.Members)
                {
                    extension = Path.GetExtension(tfilerecord.name).ToLower();
                    if (!string.IsNullOrEmpty(extension) && exToImageFormatMapperDict.ContainsKey(extension))
                    {
                        extension = exToImageFormatMapperDict[extension];
                        if (!imageFormatHash.Contains(extension))
                        {
                            imageFormatHash.Add(extension);
                        }
                    }
                }
            }
            foreach (string v in imageFormatHash)
            {
                ImageFormatList.Add(v);
            }
            // The hash set has no order of its own, so the list is sorted with the default string
            // ordering.
            ImageFormatList.Sort();
        }

        /// <summary>
        /// Same walk as GetImageFormatSet but keeps raw extensions, e.g. "photo.JPG" contributes
        /// ".jpg"; files without an extension add nothing.
        /// </summary>
        public void GetImageExtensionSet()
        {
            ImageExtensionList.Clear();
            HashSet<string> imageFormatHash = new HashSet<string>();

            string extension;
            foreach (TDuplicateGroup tDuplicateGroup in (this.AppObject.duplicateGroups.groupList))
            {
                foreach (TFileRecord tfilerecord in tDuplicateGroup.Members)
                {
                    extension = Path.GetExtension(tfilerecord.name).ToLower();
                    if (!string.IsNullOrEmpty(extension) && !imageFormatHash.Contains(extension))
                    {
                        imageFormatHash.Add(extension);
                    }
                }
            }
            foreach (string v in imageFormatHash)
            {
                ImageExtensionList.Add(v);
            }
            ImageExtensionList.Sort();
        }

        /// <summary>
        /// Pixel area; widening Width to long before multiplying avoids int overflow, e.g. 50000 x
        /// 50000 = 2,500,000,000, beyond int.MaxValue.
        /// </summary>
        private long CalculateSizeArea(System.Drawing.Size size)
        {
            return (long)size.Width * size.Height;
        }

        /// <summary>
        /// Returns one pair per record, in rList order; an empty rList gives an empty list. The
        /// first loop chooses current, the reference record that stays unmarked under
        /// IsMarkAllButOne. The second loop turns that choice into the flags.
        /// </summary>
        public List<Tuple<TFileRecord, bool>> AutoMark(List<TFileRecord> rList)
        {
            List<Tuple<TFileRecord,bool>> ret = new List<Tuple<TFileRecord, bool>>();
            TFileRecord current = null;

            // Shared by the whole group and never reset, so one differing record or one folder or
            // format hit is enough for the group to count as matched.
            bool match = false;
            // With the trailing backslash, the prefix test below cannot accept a sibling folder
            // whose name merely starts with the same text, e.g. C:\A\ does not prefix C:\AB\x.jpg.
            if (this.AutoMarkBy == AutoMarkByEnum.Folder && this.Folder[this.Folder.Length - 1] != '\\')
            {
                this.Folder += '\\';
            }

            if (this.AutoMarkBy == AutoMarkByEnum.ImageFormat)
            {
                if (this.ImageFormat.Length > 0)
                {
                    if (this.ImageFormat[0] != '.')
                    {
                        this.ImageFormat = '.' + this.ImageFormat;
                    }
                }
                else
                {
                    // An empty format cannot be tested, so the group gets null rather than an
                    // empty list.
                    return null;
                }
            }

            foreach (TFileRecord tFileRecord in rList)
            {
                // In this loop keep means "make this record the new reference", not the final
                // flag.
                bool keep = false;
                if (this.AutoMarkBy == AutoMarkByEnum.Folder)
                {
                    // A name no longer than the prefix cannot lie inside the folder; it is neither
                    // a match nor a candidate before the Is inversion.
                    if (tFileRecord.name.Length > this.Folder.Length)
                    {
                        if (tFileRecord.name.Substring(0, this.Folder.Length).ToLower() == this.Folder.ToLower())
                        {
                            match = true;
                        }
                        else
                        {
                            keep = true;
                        }
                    }
                    else
                    {
                        keep = false;
                    }

                    // With Is the sense flips: a record inside the folder becomes the reference,
                    // and so does a name too short to hold the prefix.
                    if (this.AutoMarkByOption == AutoMarkByValueOptionEnum.Is)
                    {
                        keep = !keep;
                    }

                    // Later candidates overwrite earlier ones, so the last qualifying record wins.
                    if (keep)
                    {
                        current = tFileRecord;
                    }
                }

                // Same scheme as the folder test, comparing the upper-cased extension with
                // ImageFormat exactly as stored.
                if (this.AutoMarkBy == AutoMarkByEnum.ImageFormat)
                {
                    // match using only the extension for now.
                    string ext = Path.GetExtension(tFileRecord.name).ToUpper();
                    if (!string.IsNullOrEmpty(ext))
                    {
                        if (ext == this.ImageFormat)
                        {
                            match = true;
                        }
                        else
                        {
                            keep = true;
                        }
                    }
                    else
                    {
                        keep = false;
                    }

                    if (this.AutoMarkByOption == AutoMarkByValueOptionEnum.Is)
                    {
                        keep = !keep;
                    }

                    if (keep)
                    {
                        current = tFileRecord;
                    }
                }

                // If no reference exists yet this record becomes it; otherwise it is compared with
                // the running reference.
                if (current == null)
                {
                    current = tFileRecord;
                }
                else
                {
                    // For the ordering criteria, keep means this record replaces the reference.
                    // With IsMarkAllButOne ties also replace it, so the last of equal extremes
                    // survives; without it the first does. E.g. sizes 10, 30, 30 under
                    // SmallerFileSize: all-but-one ends on the third record, otherwise on the
                    // second.
                    switch (this.AutoMarkBy)
                    {
                        case (AutoMarkByEnum.SmallerFileSize):
                            if (this.IsMarkAllButOne && tFileRecord.size >= current.size) { keep = true; }
                            if (!this.IsMarkAllButOne && tFileRecord.size > current.size) { keep = true; }

                            // Any inequality with the running reference counts as a match; a group
                            // of identical sizes never sets it.
                            if (tFileRecord.size > current.size || tFileRecord.size < current.size) { match = true; }

                        break;
                        case (AutoMarkByEnum.BiggerFileSize):
                            if (this.IsMarkAllButOne && tFileRecord.size <= current.size) { keep = true; }
                            if (!this.IsMarkAllButOne && tFileRecord.size < current.size) { keep = true; }

                            if (tFileRecord.size > current.size || tFileRecord.size < current.size) { match = true; }

                        break;

                        case (AutoMarkByEnum.OlderCreated):
                            if (this.IsMarkAllButOne && tFileRecord.cdate.CompareTo(current.cdate) >= 0) { keep = true; }
                            if (!this.IsMarkAllButOne && tFileRecord.cdate.CompareTo(current.cdate) > 0) { keep = true; }

                            if (tFileRecord.cdate.CompareTo(current.cdate) > 0 || tFileRecord.cdate.CompareTo(current.cdate) < 0) { match = true; }

                        break;
                        case (AutoMarkByEnum.NewerCreated):
                            if (this.IsMarkAllButOne && tFileRecord.cdate.CompareTo(current.cdate) <= 0) { keep = true; }
                            if (!this.IsMarkAllButOne && tFileRecord.cdate.CompareTo(current.cdate) < 0) { keep = true; }

                            if (tFileRecord.cdate.CompareTo(current.cdate) > 0 || tFileRecord.cdate.CompareTo(current.cdate) < 0) { match = true; }

                        break;

                        case (AutoMarkByEnum.OlderModified):
                            if (this.IsMarkAllButOne && tFileRecord.mdate.CompareTo(current.mdate) >= 0) { keep = true; }
                            if (!this.IsMarkAllButOne && tFileRecord.mdate.CompareTo(current.mdate) > 0) { keep = true; }

                            if (tFileRecord.mdate.CompareTo(current.mdate) > 0 || tFileRecord.mdate.CompareTo(current.mdate) < 0) { match = true; }

                        break;
                        case (AutoMarkByEnum.NewerModified):
                            if (this.IsMarkAllButOne && tFileRecord.mdate.CompareTo(current.mdate) <= 0) { keep = true; }
                            if (!this.IsMarkAllButOne && tFileRecord.mdate.CompareTo(current.mdate) < 0) { keep = true; }

                            if (tFileRecord.mdate.CompareTo(current.mdate) > 0 || tFileRecord.mdate.CompareTo(current.mdate) < 0) { match = true; }

                        break;

                        // Ranked by area, so 100x400 and 200x200 tie.
                        case (AutoMarkByEnum.SmallerImageSize):
                            if (this.IsMarkAllButOne && CalculateSizeArea(tFileRecord.imageSize).CompareTo(CalculateSizeArea(current.imageSize)) >= 0) { keep = true; }
                            if (!this.IsMarkAllButOne && CalculateSizeArea(tFileRecord.imageSize).CompareTo(CalculateSizeArea(current.imageSize)) > 0) { keep = true; }

                            if (CalculateSizeArea(tFileRecord.imageSize).CompareTo(CalculateSizeArea(current.imageSize)) > 0 || CalculateSizeArea(tFileRecord.imageSize).CompareTo(CalculateSizeArea(current.imageSize)) < 0) { match = true; }

                            break;
                        case (AutoMarkByEnum.BiggerImageSize):
                            if (this.IsMarkAllButOne && CalculateSizeArea(tFileRecord.imageSize).CompareTo(CalculateSizeArea(current.imageSize)) <= 0) { keep = true; }
                            if (!this.IsMarkAllButOne && CalculateSizeArea(tFileRecord.imageSize).CompareTo(CalculateSizeArea(current.imageSize)) < 0) { keep = true; }

                            if (CalculateSizeArea(tFileRecord.imageSize).CompareTo(CalculateSizeArea(current.imageSize)) > 0 || CalculateSizeArea(tFileRecord.imageSize).CompareTo(CalculateSizeArea(current.imageSize)) < 0) { match = true; }

                            break;

                        // Folder and ImageFormat land here; their keep was decided above and is
                        // applied again below.
                        default:
                        break;
                    }

                    if (keep)
                    {
                        current = tFileRecord;
                    }
                }
            }

            // current is null only for an empty rList.
            if (current != null)
            {
                foreach (TFileRecord tFileRecord in rList)
                {
                    bool keep = true;
                    if (this.DontMarkUnmatchedGroups == true)
                    {
                        if (match == false)
                        {
                            keep = false;
                        }
                    }

                    if (keep == false)
                    {

                    }
                    else if (this.IsMarkAllButOne)
                    {
                        // Records are compared by reference, so only the chosen reference object
                        // is left unmarked.
                        if (current == tFileRecord)
                        {
                            keep = false;
                        }
                    }
                    else
                    {
                        // Each record is marked unless it equals the reference on the chosen
                        // criterion, so every record tied with the extreme stays unmarked, e.g.
                        // sizes 10, 30, 30 mark only the 10.
                        switch (this.AutoMarkBy)
                        {
                            case (AutoMarkByEnum.SmallerFileSize):
                            case (AutoMarkByEnum.BiggerFileSize):
                                if (tFileRecord.size == current.size)
                                {
                                    keep = false;
                                }

                                break;

                            case (AutoMarkByEnum.OlderCreated):
                            case (AutoMarkByEnum.NewerCreated):
                                if (tFileRecord.cdate.CompareTo(current.cdate) == 0) { keep = false; }

                                break;

                            case (AutoMarkByEnum.OlderModified):
                            case (AutoMarkByEnum.NewerModified):
                                if (tFileRecord.mdate.CompareTo(current.mdate) == 0) { keep = false; }

                                break;
                            case (AutoMarkByEnum.SmallerImageSize):
                            case (AutoMarkByEnum.BiggerImageSize):
                                if (CalculateSizeArea(tFileRecord.imageSize) == CalculateSizeArea(current.imageSize)) { keep = false; }

                                break;
                            // Folder ignores the reference: a record inside Folder keeps true and
                            // others false, and Is inverts that, so records inside the folder stay
                            // unmarked.
                            case (AutoMarkByEnum.Folder):
                                if (tFileRecord.name.Length > this.Folder.Length)
                                {
                                    if (tFileRecord.name.Substring(0, this.Folder.Length).ToLower() != this.Folder.ToLower())
                                    {
                                        keep = false;
                                    }
                                }
                                else
                                {
                                    keep = false;
                                }
                                
                                if (this.AutoMarkByOption == AutoMarkByValueOptionEnum.Is)
                                {
                                    keep = !keep;
                                }

                                break;
                            // A record whose upper-cased extension equals ImageFormat keeps true;
                            // Is inverts it, as in the folder case.
                            case (AutoMarkByEnum.ImageFormat):
                                // match using only the extension for now.
                                string ext = Path.GetExtension(tFileRecord.name).ToUpper();
                                if (!string.IsNullOrEmpty(ext))
                                {
                                    if (ext != this.ImageFormat)
                                    {
                                        keep = false;
                                    }
                                }
                                else
                                {
                                    keep = false;
                                }

                                if (this.AutoMarkByOption == AutoMarkByValueOptionEnum.Is)
                                {
                                    keep = !keep;
                                }

                                break;
                            default:
                                break;
                        }
                    }

                    ret.Add(new Tuple<TFileRecord, bool>(tFileRecord, keep));
                }
            }

            // If every flag is true, the first record is put back with false so the group is never
            // fully marked; Tuple is immutable, hence the remove and insert.
            if (ret.Count > 0 && this.IsProtectAnImage == true)
            {
                bool allTrue = true;
                foreach (var x in ret)
                {
                    if (x.Item2 == false)
                    {
                        allTrue = false;
                        break;
                    }
                }

                if (allTrue)
                {
                    var accepted = ret[0].Item1;
                    ret.RemoveAt(0);

                    ret.Insert(0, new Tuple<TFileRecord, bool> (accepted, false));
                }
            }

            return ret;
        }

        /// <summary>
        /// Same two-pass shape as AutoMark, but the test is the conjunction of PropertyFilter,
        /// steered by AutoMarkActionOption and AutoMarkOtherActionOption. An empty PropertyFilter
        /// lets every record pass, and an empty rList gives an empty list.
        /// </summary>
        public List<Tuple<TFileRecord, bool>> AutoMarkByProperty(List<TFileRecord> rList)
        {

            List<Tuple<TFileRecord, bool>> ret = new List<Tuple<TFileRecord, bool>>();
            TFileRecord current = null;

            bool match = false;

            // Comparator filters receive the whole group before any IsMatch call, so this loop
            // must run first.
            foreach (RalroVo.Filter.BaseFilter prop in this.PropertyFilter)
            {
                if (prop is RalroVo.Filter.ComparatorFilter)
                {
                    (prop as RalroVo.Filter.ComparatorFilter).SetGroupMembers(rList);
                }
            }

            foreach (TFileRecord tFileRecord in rList)
            {
                bool keep = true;
                // Stops at the first failing filter; keep is true only when all filters match.
                foreach (RalroVo.Filter.BaseFilter prop in this.PropertyFilter)
                {
                    bool justMatch = prop.IsMatch(tFileRecord);
                    keep = keep && justMatch;
                    if (!keep)
                    {
                        break;
                    }
                }

                if (keep)
                {
                    match = true;
                }

                // With Keep, the last passing record becomes the reference; with Mark, the last
                // failing one does, and under all-but-one that reference is the record left
                // unmarked.
                if (keep && this.AutoMarkActionOption == AutoMarkActionOptionEnum.Keep)
                {
                    current = tFileRecord;
                }

                if (!keep && this.AutoMarkActionOption == AutoMarkActionOptionEnum.Mark)
                {
                    current = tFileRecord;
                }

                // The first record seeds the reference so a group with no qualifying record still
                // has one.
                if (current == null)
                {
                    current = tFileRecord;
                }
            }

            foreach (TFileRecord tFileRecord in rList)
            {
                bool keep = true;
                if (this.DontMarkUnmatchedGroups == true)
                {
                    if (match == false)
                    {
                        keep = false;
                    }
                }

                if (keep == false)
                {

                }
                else if (this.IsMarkAllButOne)
                {
                    if (current == tFileRecord)
                    {
                        keep = false;
                    }
                }
                else
                {
                    // A record is marked only when every filter result, after the inversion below,
                    // is true.
                    foreach (RalroVo.Filter.BaseFilter prop in this.PropertyFilter)
                    {
                        bool justMatch = prop.IsMatch(tFileRecord);
                        // Invert the match of non-comparator filters when the action is to keep
                        if (this.AutoMarkActionOption == AutoMarkActionOptionEnum.Keep && !(prop is RalroVo.Filter.ComparatorFilter)) { justMatch = !justMatch; }
                        keep = keep && justMatch;
                        if (!keep)
                        {
                            break;
                        }
                    }
                }

                // Covers every unmarked record, including those of unmatched groups. The cast
                // requires LinkedObjectDict to hold an ImageListViewItem under this key.
                if (!keep && this.AutoMarkOtherActionOption == AutoMarkOtherActionOptionEnum.Ignore)
                {
                    // look at the checkbox state of this item to determine whether to check or uncheck it.
                    var imlvItem = (Manina.Windows.Forms.ImageListViewItem)(tFileRecord.LinkedObjectDict["imagelistviewitem"]);
                    keep = imlvItem.Checked;
                }
                ret.Add(new Tuple<TFileRecord, bool>(tFileRecord, keep));
            }

            // Same protection as in AutoMark: if every flag is true, the first record is put back
            // with false.
            if (ret.Count > 0 && this.IsProtectAnImage == true)
            {
                bool allTrue = true;
                foreach (var x in ret)
                {
                    if (x.Item2 == false)
                    {
                        allTrue = false;
                        break;
                    }
                }

                if (allTrue)
                {
                    var accepted = ret[0].Item1;
                    ret.RemoveAt(0);

                    ret.Insert(0, new Tuple<TFileRecord, bool>(accepted, false));
                }
            }
            return ret;
        }
    }
}
