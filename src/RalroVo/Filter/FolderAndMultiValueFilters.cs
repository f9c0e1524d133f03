using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace RalroVo.Filter
{
	/// <summary>
	/// Matches the folder path of the file, such as "FolderFilter>starts with>C:\Photos".
	/// </summary>
	public class FolderFilter : StringFilter
	{
		public FolderFilter() : base("", "folder", "fn", true)
		{
		}

		public override bool IsMatch(string str)
		{
			return base.IsMatch(Path.GetDirectoryName(str) ?? "");
		}
	}

	/// <summary>
	/// Matches the name of the folder that holds the file.
	/// </summary>
	public class FolderNameFilter : StringFilter
	{
		public FolderNameFilter() : base("", "folder name", "fn", true)
		{
		}

		public override bool IsMatch(string str)
		{
			return base.IsMatch(Path.GetFileName(Path.GetDirectoryName(str) ?? ""));
		}
	}

	/// <summary>
	/// Matches the full name: folder, file name and extension.
	/// </summary>
	public class FullnameFilter : StringFilter
	{
		public FullnameFilter() : base("", "full name", "fn", true)
		{
		}
	}

	/// <summary>
	/// A rule whose value is a set of choices, such as "ImageFormatFilter>is>JPEG|Others": the
	/// record's value is or is not one of them.
	/// </summary>
	public class MultiValueFilter : BaseFilter
	{
		protected HashSet<string> mValues = new HashSet<string>(StringComparer.OrdinalIgnoreCase);
		protected bool mIsNot;
		// The choices the UI offers, besides the values already chosen.
		public List<string> ValueSelection = new List<string>();

		public MultiValueFilter(string uititle) : base(null, uititle, true)
		{
		}

		protected virtual string GetRecordValue(TFileRecord rec)
		{
			return "";
		}

		public override bool IsMatch(TFileRecord rec)
		{
			return mValues.Contains(GetRecordValue(rec)) != mIsNot;
		}

		public bool IsContainValue(string value)
		{
			return mValues.Contains(value);
		}

		public IEnumerable<string> GetUIValueSelection()
		{
			return ValueSelection.Concat(mValues).Distinct(StringComparer.OrdinalIgnoreCase);
		}

		public override IEnumerable<string> GetUIValueOption()
		{
			return new string[] { "is", "is not" };
		}

		public override string GetUIFilterMatchMode()
		{
			return mIsNot ? "is not" : "is";
		}

		public override void SetUIFilterMatchMode(string str)
		{
			if (str == "is" || str == "is not")
				mIsNot = str == "is not";
		}

		public override string GetUIValue()
		{
			return string.Join("|", mValues);
		}

		/// <summary>
		/// Takes the values joined by '|' (rule strings) or ',' (the checked list's text).
		/// </summary>
		public override void SetUIValue(string val)
		{
			mValues.Clear();
			foreach (string v in (val ?? "").Split('|', ','))
			{
				if (v.Trim().Length > 0)
					mValues.Add(v.Trim());
			}
		}
	}

	/// <summary>
	/// The file's lower-case dotted extension, such as "FileExtensionFilter>is>.jpg".
	/// </summary>
	public class FileExtensionFilter : MultiValueFilter
	{
		public FileExtensionFilter() : base("file extension")
		{
		}

		protected override string GetRecordValue(TFileRecord rec)
		{
			return Path.GetExtension(rec.name).ToLower();
		}
	}

	/// <summary>
	/// The file's image format by its extension, "Others" when the extension maps to none.
	/// </summary>
	public class ImageFormatFilter : MultiValueFilter
	{
		private static readonly Dictionary<string, string> formatDict = SearchParameter.GetExtensionToImageFormatMapperDict();

		public ImageFormatFilter() : base("image format")
		{
		}

		protected override string GetRecordValue(TFileRecord rec)
		{
			string format;
			return formatDict.TryGetValue(Path.GetExtension(rec.name).ToLower(), out format) ? format : "Others";
		}
	}
}
