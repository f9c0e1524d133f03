/*
 * Builds filters that decide, per TFileRecord, whether a file is matched, and turns them to and
 * from text lines of the form "ClassName>mode>value". BaseFilter carries the string round-trip:
 * ToString writes three '>'-separated fields through the UI properties, and
 * CreateFilterFromFilterStr reads the class name back and hands the whole line to SetFromString.
 * Comparator filters match relative to the rest of a group, so SetGroupMembers must run on the
 * group before IsMatch is asked about its members. String and extension filters match each record
 * on its own, against a fixed text or a set of extensions.
 */
using System;
using System.Collections.Generic;
using System.Data.SQLite;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using System.Text.RegularExpressions;
using RalroVo.Filter;

namespace RalroVo.Filter
{
	public class BaseFilter
	{
		protected bool    isIncluded;
		protected string  mUiTitle;
		
		/// <summary>
		/// Splits on '&gt;' and uses only the first token, prefixed with this namespace, as the
		/// type name. The type needs a public parameterless constructor for
		/// Activator.CreateInstance. The whole line, not just the tail, then goes to SetFromString,
		/// which skips token 0. For example, "FilenameFilter&gt;contains&gt;log" yields a
		/// FilenameFilter in "contains" mode with the value "log".
		/// </summary>
		public static BaseFilter CreateFilterFromFilterStr(string filterStr)
		{
		    BaseFilter filter = null;
		    string[] arrStr = filterStr.Split('>');
		    string className = arrStr[0];
			className = "RalroVo.Filter." + className;
		    Type classType = Type.GetType(className);
		    filter = (BaseFilter)Activator.CreateInstance(classType);
		    filter.SetFromString(filterStr);
            return filter;
		}
		
		/// <summary>
		/// Entries must equal class names in RalroVo.Filter, because CreateFilterFromFilterStr
		/// builds types from these names.
		/// </summary>
		public static string[] FilterNameList =
		{
			"CreationDateComparatorFilter",
			"FilesizeComparatorFilter",
			"ModifiedDateComparatorFilter",
			"FileNameLengthComparatorFilter",
			"FileExtensionFilter",
			"FilenameFilter",
			"FilenameWithoutExtFilter",
			"FolderFilter",
			"FullnameFilter",
			"ImageFormatFilter",
			"ImageSizeComparatorFilter",
			"FolderNameFilter",
		};
		
		
		//==============================================
		// Filter Core Functions
		//==============================================
		public virtual bool IsMatch(TFileRecord rec)
		{
			// Matches nothing unless a subclass overrides it.
			return false;
		}
		
		/// <summary>
		/// Comparator subclasses use this to derive their reference value from the group; filters
		/// that match records one at a time leave it empty.
		/// </summary>
		public virtual void SetGroupMembers(List<TFileRecord> recList)
		{
		}

		//==============================================
		// Constructor & Creator
		//==============================================
		public BaseFilter(bool isIncluded)
		{
			this.isIncluded = isIncluded;
		}
		
		/// <summary>
		/// val is accepted but not stored here; subclasses keep the value themselves if they need
		/// it.
		/// </summary>
		public BaseFilter(object val, string uititle, bool isIncluded)
		{
			this.isIncluded = isIncluded;
			mUiTitle = uititle;
		}
		
		public virtual void SetFilterValue(object val)
		{
		}

		//==============================================
		// UI Functions
		//==============================================
		public virtual IEnumerable<string> GetUIValueOption()
		{
			return null;
		}
		
		public virtual void InitializeUIMatchModeMap()
		{
		}
		
		public virtual void SetUIValue(string val)
		{
		}
		
		public virtual string GetUIValue()
		{
		    return null;
		}
		
		public virtual string GetUITitle()
		{
			return mUiTitle;
		}
		public string UITitle
		{
			get { return GetUITitle(); }
		}
		
		public virtual string GetUIFilterMatchMode()
		{
			return null;
		}

		public virtual void SetUIFilterMatchMode(string str)
		{
		}

		// for serialization
		public string UIFilterMatchModeStr
		{
			get
			{
				return GetUIFilterMatchMode();
			}
			set
			{
				SetUIFilterMatchMode(value);
			}
		}
		
		public string UIValue
		{
			get
			{
				return GetUIValue();
			}
			set
			{
				SetUIValue(value);
			}
		}

		public override string ToString()
		{
			// Produces "Name>mode>value". A value that itself contains '>' is cut at that
			// character when read back, because SetFromString takes only token 2.
			return string.Format("{0}>{1}>{2}", this.GetType().Name, UIFilterMatchModeStr, UIValue);
		}
		
		/// <summary>
		/// Missing tokens leave the current mode and value as they were, so "FilenameFilter" alone
		/// keeps the constructor defaults.
		/// </summary>
		public virtual void SetFromString(string str)
		{
			var ftoken = str.Split('>');
			if (ftoken.Count() > 1)
				UIFilterMatchModeStr = ftoken[1];
			if (ftoken.Count() > 2)
				UIValue = ftoken[2];
		}
	}
	
	public class ComparatorFilter : BaseFilter
	{
		public enum MatchMode
		{
			Smaller, Bigger,
		};
		public MatchMode FilterMatchMode;
		
		protected string mFileRecordValMapStr;
	
		/// <summary>
		/// Maps display strings to modes; the reverse map is filled from it, so both always hold
		/// the same pairs.
		/// </summary>
		protected Dictionary<string, MatchMode> MatchModeMapDict;
		protected Dictionary<MatchMode, string> ReverseMatchModeMapDict;
				
		// constructor
		public ComparatorFilter(string str, string UITitle, string fileRecordValMapStr, bool isIncluded) : base(str, UITitle, isIncluded)
		{
			mFileRecordValMapStr = fileRecordValMapStr;
			FilterMatchMode = MatchMode.Smaller;
			
			// Both dictionaries must exist before InitializeUIMatchModeMap runs. The base
			// constructor calls that virtual method, so a subclass override fills them before its
			// own constructor body runs.
			MatchModeMapDict = new Dictionary<string, MatchMode>();
			ReverseMatchModeMapDict = new Dictionary<MatchMode, string>();
			InitializeUIMatchModeMap();
		}
				
		// MatchMode Related
		public virtual int ReverseFilterMatchMode()
		{
			// Flips the mode as an int that GetReversedClone casts back: Smaller (0) gives 1,
			// which is Bigger, and Bigger gives 0.
			if (FilterMatchMode == MatchMode.Smaller)
				return 1;
			return 0;
		}
		
		/// <summary>
		/// Makes a fresh instance through the parameterless constructor, copies UIValue and flips
		/// the mode. The reference value is not carried over, so the clone needs its own
		/// SetGroupMembers call before IsMatch.
		/// </summary>
		public static ComparatorFilter GetReversedClone(ComparatorFilter source)
		{
			string className = source.GetType().FullName;
		    Type classType = Type.GetType(className);
			ComparatorFilter dest = (ComparatorFilter)Activator.CreateInstance(classType);
			dest.UIValue = source.UIValue;
			dest.FilterMatchMode = (MatchMode)source.ReverseFilterMatchMode();
			return dest;
		}
		
		public void GetReverseMatchModeMap()
		{
			foreach(KeyValuePair<string, MatchMode> kvp in MatchModeMapDict)
			{
				ReverseMatchModeMapDict.Add(kvp.Value, kvp.Key);
			}
		}

		// for UI Display
		public override IEnumerable<string> GetUIValueOption()
		{
			return new string[] { "smaller", "bigger" };
		}

		public override void InitializeUIMatchModeMap()
		{
			MatchModeMapDict.Add("smaller", MatchMode.Smaller);
			MatchModeMapDict.Add("bigger", MatchMode.Bigger);
			GetReverseMatchModeMap();
		}

		public override string GetUIFilterMatchMode()
		{
			return ReverseMatchModeMapDict[FilterMatchMode];
		}
		public override void SetUIFilterMatchMode(string str)
		{
			// The Dictionary indexer throws KeyNotFoundException for a string that is not a key.
			// StringFilter instead ignores unknown strings.
			FilterMatchMode = MatchModeMapDict[str];
		}
	}
	
	public class DateComparatorFilter : ComparatorFilter
	{
	    public bool IsIgnoreSub;
	    public DateComparatorIgnoreMinEnum IgnoreSubValue;
		
		/// <summary>
		/// Holds the group's reference date. A default DateTime here means "not set yet".
		/// </summary>
		DateTime refDate = new DateTime();
		
		// constructor
		public DateComparatorFilter(object fn, string uititle, string fileRecordValMapStr, bool isIncluded) : base((string)fn, uititle, fileRecordValMapStr, isIncluded)
		{
			IsIgnoreSub = true;
			IgnoreSubValue = DateComparatorIgnoreMinEnum.Minute;
		}
		
		/// <summary>
		/// The switch picks the unit passed to Truncate from IgnoreSubValue. A value outside the
		/// four cases returns the date unchanged.
		/// </summary>
		public DateTime TruncateDateTime(DateTime recDate)
		{
			DateTime adjustedDate = recDate;
			switch (IgnoreSubValue)
			{
				case DateComparatorIgnoreMinEnum.Second: adjustedDate = recDate.Truncate(TimeSpan.FromSeconds(1)); break;
				case DateComparatorIgnoreMinEnum.Minute: adjustedDate = recDate.Truncate(TimeSpan.FromMinutes(1)); break;
				case DateComparatorIgnoreMinEnum.Hour:   adjustedDate = recDate.Truncate(TimeSpan.FromHours(1)); break;
				case DateComparatorIgnoreMinEnum.Day:    adjustedDate = recDate.Truncate(TimeSpan.FromDays(1)); break;
			}
			return adjustedDate;
		}
		
		/// <summary>
		/// In Smaller ("older") mode this keeps the latest date of the group, and in Bigger
		/// ("newer") mode the earliest. For example, with dates 10:00, 12:00 and 11:00 in older
		/// mode, refDate ends at 12:00, and IsMatch then accepts 10:00 and 11:00 but not 12:00.
		/// </summary>
		public override void SetGroupMembers(List<TFileRecord> recList)
		{
			refDate = new DateTime();
			DateTime defaultDT = new DateTime();
			foreach(TFileRecord rec in recList)
			{
				// The record's map must hold a DateTime under this key ("cdate" or "mdate"); the
				// cast throws otherwise.
				DateTime recDate = (DateTime)rec.GetObjectToSqlTableMap()[mFileRecordValMapStr];
				if (IsIgnoreSub)
					recDate = TruncateDateTime(recDate);
				
				// A record whose date equals default(DateTime) after truncation also takes this
				// branch, so the next record replaces it as the reference.
				if (refDate == defaultDT)
				{
					refDate = recDate;
				}
				else
				{
					if (FilterMatchMode == MatchMode.Smaller)
					{
						if (recDate.CompareTo(refDate) > 0)
						{
							refDate = recDate;
						}
					}
					else if (FilterMatchMode == MatchMode.Bigger)
					{
						if (recDate.CompareTo(refDate) < 0)
						{
							refDate = recDate;
						}
					}
				}
			}
		}
		
		public virtual bool IsMatch(DateTime dt)
		{
			// The comparison is strict, so the record that set refDate never matches itself. Dates
			// that tie with it after truncation do not match either.
			return (
				  (FilterMatchMode == MatchMode.Smaller && dt.CompareTo(refDate) < 0)
				  || (FilterMatchMode == MatchMode.Bigger && dt.CompareTo(refDate) > 0)
				);
		}
		
		public override bool IsMatch(TFileRecord rec)
		{
			DateTime dt = (DateTime)rec.GetObjectToSqlTableMap()[mFileRecordValMapStr];
			// Records are truncated the same way as in SetGroupMembers, so both sides of the
			// comparison use the same precision.
			if (IsIgnoreSub)
				dt = TruncateDateTime(dt);
			
			return IsMatch(dt);
		}
		
		public override IEnumerable<string> GetUIValueOption()
		{
			return new string[] { "older", "newer" };
		}

		/// <summary>
		/// Replaces the base "smaller"/"bigger" keys, so date filters read and write
		/// "older"/"newer" in their text lines.
		/// </summary>
		public override void InitializeUIMatchModeMap()
		{
			MatchModeMapDict.Add("older", MatchMode.Smaller);
			MatchModeMapDict.Add("newer", MatchMode.Bigger);
			GetReverseMatchModeMap();
		}

		public override string GetUIFilterMatchMode()
		{
			return ReverseMatchModeMapDict[FilterMatchMode];
		}
		public override void SetUIFilterMatchMode(string str)
		{
			FilterMatchMode = MatchModeMapDict[str];
		}

		public enum DateComparatorIgnoreMinEnum
		{
			Second, Minute, Hour, Day
		};
		
		public override string ToString()
		{
			// The third field holds the truncation unit, not a value; its presence is what marks
			// IsIgnoreSub on reading.
			if (IsIgnoreSub)
				return string.Format("{0}>{1}>{2}", this.GetType().Name, UIFilterMatchModeStr, IgnoreSubValue.ToString());
			
			return string.Format("{0}>{1}", this.GetType().Name, UIFilterMatchModeStr);
		}
		
		public override void SetFromString(string str)
		{
			var ftoken = str.Split('>');
			// Unlike the base version, this reads token 1 without a length check, so a line with
			// only a class name throws IndexOutOfRangeException.
			UIFilterMatchModeStr = ftoken[1];
			if (ftoken.Count() > 2)
			{
				IsIgnoreSub = true;
				// Case-insensitive. If parsing fails, TryParse leaves IgnoreSubValue at its
				// default, Second, while IsIgnoreSub stays true.
				Enum.TryParse(ftoken[2], true, out IgnoreSubValue);
			}
			else
				IsIgnoreSub = false;
		}
	}

	public class CreationDateComparatorFilter : DateComparatorFilter
	{
		public CreationDateComparatorFilter() : base(null, "compare creation date", "cdate", true)
		{
		}
	}
	
	public class ModifiedDateComparatorFilter : DateComparatorFilter
	{
		public ModifiedDateComparatorFilter() : base(null, "compare modified date", "mdate", true)
		{
		}
	}
	
	class FilesizeComparatorFilter : ComparatorFilter
	{
		/// <summary>
		/// -1 means "no reference yet"; an empty group leaves it at -1.
		/// </summary>
		private long refSize;
		
		// constructor
		public FilesizeComparatorFilter() : base("", "compare file size", "filesize", true)
		{
			refSize = -1;
		}
		
		/// <summary>
		/// Same scheme as the date filter: in Smaller mode the reference becomes the largest size
		/// in the group, so every file smaller than the largest matches. For sizes 5, 9 and 7 the
		/// reference is 9, and the files of size 5 and 7 match.
		/// </summary>
		public override void SetGroupMembers(List<TFileRecord> recList)
		{
			refSize = -1;
			foreach (TFileRecord rec in recList)
			{
				if (refSize == -1)
					refSize = rec.size;
				else
				{
					if (FilterMatchMode == MatchMode.Smaller)
					{
						if (rec.size > refSize)
							refSize = rec.size;
					}
					else if (FilterMatchMode == MatchMode.Bigger)
					{
						if (rec.size < refSize)
							refSize = rec.size;
					}
				}
			}
		}
		
		public override bool IsMatch(TFileRecord rec)
		{
			long recSize = rec.size;
			return (
				  (FilterMatchMode == MatchMode.Smaller && recSize < refSize)
				  || (FilterMatchMode == MatchMode.Bigger && recSize > refSize)
				);
		}
	}

	class FileNameLengthComparatorFilter : ComparatorFilter
	{
		private long refSize;

		// constructor
		public FileNameLengthComparatorFilter() : base("", "compare file name", "fn", true)
		{
			refSize = -1;
		}

		public override void SetGroupMembers(List<TFileRecord> recList)
		{
			refSize = -1;
			foreach (TFileRecord rec in recList)
			{
				// Path.GetFileName strips any directory part, so only the name's own characters
				// are counted.
				int recFnLength = Path.GetFileName(rec.name).Length;
				if (refSize == -1)
					refSize = recFnLength;
				else
				{
					if (FilterMatchMode == MatchMode.Smaller)
					{
						if (recFnLength > refSize)
							refSize = recFnLength;
					}
					else if (FilterMatchMode == MatchMode.Bigger)
					{
						if (recFnLength < refSize)
							refSize = recFnLength;
					}
				}
			}
		}

		public override bool IsMatch(TFileRecord rec)
		{
			int recFnLength = Path.GetFileName(rec.name).Length;
			return (
				  (FilterMatchMode == MatchMode.Smaller && recFnLength < refSize)
				  || (FilterMatchMode == MatchMode.Bigger && recFnLength > refSize)
				);
		}

		public override IEnumerable<string> GetUIValueOption()
		{
			return new string[]
			{
				"shorter", "longer"
			};
		}

		public override void InitializeUIMatchModeMap()
		{
			MatchModeMapDict.Add("shorter", MatchMode.Smaller);
			MatchModeMapDict.Add("longer", MatchMode.Bigger);
			GetReverseMatchModeMap();
		}
	}

	public class ImageSizeComparatorFilter : ComparatorFilter
	{
		private long refSize;
		
		// constructor
		public ImageSizeComparatorFilter() : base("", "compare image size", "imagesize", true)
		{
			refSize = -1;
		}
		
		public override void SetGroupMembers(List<TFileRecord> recList)
		{
			refSize = -1;
			foreach (TFileRecord rec in recList)
			{
				// Compares pixel area. A 100x50 image gives 5000, so it counts as smaller than a
				// 80x80 image at 6400.
				long recSize = rec.imageSize.Width * rec.imageSize.Height;
				if (refSize == -1)
					refSize = recSize;
				else
				{
					if (FilterMatchMode == MatchMode.Smaller)
					{
						if (recSize > refSize)
							refSize = recSize;
					}
					else if (FilterMatchMode == MatchMode.Bigger)
					{
						if (recSize < refSize)
							refSize = recSize;
					}
				}
			}
		}
		
		public override bool IsMatch(TFileRecord rec)
		{
			long recSize = rec.imageSize.Width * rec.imageSize.Height;
			return (
				  (FilterMatchMode == MatchMode.Smaller && recSize < refSize)
				  || (FilterMatchMode == MatchMode.Bigger && recSize > refSize)
				);
		}
	}

	public class ExtensionFilter : BaseFilter
	{
		/// <summary>
		/// Stored in lower case so the lookup in IsMatch can ignore case.
		/// </summary>
		private HashSet<string> exts;
		
		public ExtensionFilter(IEnumerable<string> extList, bool isIncluded):	base(isIncluded)
		{
			exts = new HashSet<string>();
		    foreach (var ext in extList)
		    {
		    	exts.Add(ext.ToLower());
		    }
		}
		
		public bool IsSubfolder(string parentPath, string childPath)
		{
		    bool ret = true;
		    if (childPath.Length < parentPath.Length)
		        ret = false;
		    else
		    {
		        ret = childPath.Substring(0, parentPath.Length) == parentPath;
		    }
		    return ret;
		}
		
		public override bool IsMatch(TFileRecord rec)
		{
	    	// returns false when the file extension is not registered
		    string ext = Path.GetExtension(rec.name);if (ext == null) return false;
	        return exts.Contains(ext.ToLower());
		}
	}
	
	public class StringFilter : BaseFilter
	{
		public enum MatchMode
		{
			Contain, NotContain, Is, IsNot, StartWith, NotStartWith, EndWith, NotEndWith,
		};
		public MatchMode FilterMatchMode;
		protected string mStr;
		protected string mFileRecordValMapStr;
		
		Dictionary<string, MatchMode> MatchModeMapDict;
		Dictionary<MatchMode, string> ReverseMatchModeMapDict;
		
		// constructor
		public StringFilter(string str, string UITitle, string fileRecordValMapStr, bool isIncluded) : base(str, UITitle, isIncluded)
		{
			mStr = str;
			mFileRecordValMapStr = fileRecordValMapStr;
			FilterMatchMode = MatchMode.Contain;

			this.MatchModeMapDict = new Dictionary<string, MatchMode>();
			this.ReverseMatchModeMapDict = new Dictionary<MatchMode, string>();
			InitializeUIMatchModeMap();
		}
		
		public override void SetFilterValue(object val)
		{
			this.mStr = (string)val;
		}
		
		public virtual bool IsMatch(string str)
		{
			bool ret = false;
			string srcStr = str;
			
			string targetStr = "";
			// A pattern that already contains '*' is used as written in every mode, and the
			// Contain modes do not wrap it again.
			if (mStr.Contains("*"))
			{
				targetStr = mStr;
			}
			else
			{
				switch (FilterMatchMode)
				{
					case MatchMode.Contain:
					// For the Contain modes a plain value is wrapped in '*', so "log" becomes
					// "*log*" and is handed to Wildcard.
					case MatchMode.NotContain: targetStr = string.Format("*{0}*", mStr); break;
					case MatchMode.StartWith:
					case MatchMode.NotStartWith: targetStr = mStr; break;
					case MatchMode.EndWith:
					case MatchMode.NotEndWith: targetStr = mStr; break;
					case MatchMode.Is:
					case MatchMode.IsNot: targetStr = mStr; break;
				}
			}
			
			// Both sides are lowered here, so the Is, StartWith and EndWith checks ignore case as
			// well.
			targetStr = targetStr.ToLower();
			srcStr = srcStr.ToLower();

			if (FilterMatchMode == MatchMode.Is || FilterMatchMode == MatchMode.IsNot)
			{
				ret = (targetStr == srcStr);
				if (FilterMatchMode == MatchMode.IsNot)
					ret = !ret;
			}

			else if (FilterMatchMode == MatchMode.StartWith || FilterMatchMode == MatchMode.NotStartWith)
			{
				// The length check comes first so Substring never gets a range past the end. For
				// example, "abc" against "ABCD" lowers to "abc" and "abcd", and the first three
				// characters match.
				ret = (
					targetStr.Length <= srcStr.Length &&
					srcStr.Substring(0, targetStr.Length) == targetStr);

				if (FilterMatchMode == MatchMode.NotStartWith)
					ret = !ret;
			}
			else if (FilterMatchMode == MatchMode.EndWith || FilterMatchMode == MatchMode.NotEndWith)
			{
				// The start index srcStr.Length - targetStr.Length takes the tail of the source:
				// for "photo.JPG" and ".jpg" it is 5, giving ".jpg".
				ret = (
					targetStr.Length <= srcStr.Length &&
					srcStr.Substring(srcStr.Length - targetStr.Length, targetStr.Length) == targetStr);
				
				if (FilterMatchMode == MatchMode.NotEndWith)
					ret = !ret;
			}
			else
			{
				// Only the Contain and NotContain modes reach this branch, where the match is left
				// to Wildcard with IgnoreCase.
				Wildcard reg = new Wildcard(targetStr, RegexOptions.IgnoreCase);
				ret = reg.IsMatch(srcStr);
				if (FilterMatchMode == MatchMode.NotContain)
					ret = !ret;
			}
			return ret;
		}
		
		public override bool IsMatch(TFileRecord rec)
		{
			// The map value under the key given to the constructor must be a string; the cast
			// throws otherwise.
			string str = (string)rec.GetObjectToSqlTableMap()[mFileRecordValMapStr];
			return IsMatch(str);
		}
		
		public void GetReverseMatchModeMap()
		{
			foreach(KeyValuePair<string, MatchMode> kvp in this.MatchModeMapDict)
			{
				this.ReverseMatchModeMapDict.Add(kvp.Value, kvp.Key);
			}
		}
		
		public override IEnumerable<string> GetUIValueOption()
		{
			return new string[]
			{
				"contains", "not contains", "is", "is not",
				"starts with", "not starts with", "ends with", "not ends with"
			};
		}

		public override void InitializeUIMatchModeMap()
		{
			MatchModeMapDict.Add("contains",       MatchMode.Contain);
			MatchModeMapDict.Add("not contains",   MatchMode.NotContain);
			MatchModeMapDict.Add("is",     MatchMode.Is);
			MatchModeMapDict.Add("is not", MatchMode.IsNot);
			MatchModeMapDict.Add("starts with",   MatchMode.StartWith);
			MatchModeMapDict.Add("not starts with",  MatchMode.NotStartWith);
			MatchModeMapDict.Add("ends with",     MatchMode.EndWith);
			MatchModeMapDict.Add("not ends with",MatchMode.NotEndWith);
			
			GetReverseMatchModeMap();
		}
		
		public override void SetUIValue(string val)
		{
			mStr = val;
		}
		public override string GetUIValue()
		{
			return mStr;
		}
		public override string GetUIFilterMatchMode()
		{
			return ReverseMatchModeMapDict[FilterMatchMode];
		}
		/// <summary>
		/// Unknown strings are ignored, so the filter keeps its current mode.
		/// </summary>
		public override void SetUIFilterMatchMode(string str)
		{
			if (MatchModeMapDict.ContainsKey(str))
			{
				FilterMatchMode = MatchModeMapDict[str];
			}
		}
	}
	
	public class FilenameFilter : StringFilter
	{
		public FilenameFilter() : base("", "file name", "fn", true)
		{
		}
		
		public override bool IsMatch(string str)
		{
			// The directory part is dropped before matching, so a "starts with" pattern applies to
			// the bare file name.
			string fn = Path.GetFileName(str);
			return base.IsMatch(fn);
		}
	}
	
	class FilenameWithoutExtFilter : StringFilter
	{
		public FilenameWithoutExtFilter() : base("", "file name", "fn", true)
		{
		}
		
		public override bool IsMatch(string str)
		{
			// The extension is dropped as well, so "is report" matches "report.pdf".
			string fn = Path.GetFileNameWithoutExtension(str);
			return base.IsMatch(fn);
		}
	}
}
