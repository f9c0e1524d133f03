using System.Collections.Generic;
using RalroVo.Filter;

namespace RalroVo
{
    /// <summary>
    /// What the result list shows. IsChanged is set only when a value really changes, and Reset
    /// clears it.
    /// </summary>
    public class FilterParameter
    {
        private int mHashThreshold = 8;
        private bool mIsDisplayFileCopiesOnly;
        private bool mIsDisplaySimilarDuplicatesOnly;
        private string mFilterFolder = "";
        private bool mIsFilterGroupMode = true;
        public bool IsChanged;
        // Rules by name; a group (or, outside group mode, a file) is shown when it matches all.
        public Dictionary<string, BaseFilter> Rules = new Dictionary<string, BaseFilter>();

        private void Set<T>(ref T field, T value)
        {
            if (!EqualityComparer<T>.Default.Equals(field, value))
            {
                field = value;
                IsChanged = true;
            }
        }

        public int HashThreshold { get { return mHashThreshold; } set { Set(ref mHashThreshold, value); } }
        public bool IsDisplayFileCopiesOnly { get { return mIsDisplayFileCopiesOnly; } set { Set(ref mIsDisplayFileCopiesOnly, value); } }
        public bool IsDisplaySimilarDuplicatesOnly { get { return mIsDisplaySimilarDuplicatesOnly; } set { Set(ref mIsDisplaySimilarDuplicatesOnly, value); } }
        // Lower-case folder with its trailing separator; "" shows every folder.
        public string FilterFolder { get { return mFilterFolder; } set { Set(ref mFilterFolder, value ?? ""); } }
        // True keeps whole groups that hold a matching file; false keeps only the matching files.
        public bool IsFilterGroupMode { get { return mIsFilterGroupMode; } set { Set(ref mIsFilterGroupMode, value); } }

        public void Reset()
        {
            IsChanged = false;
        }

        public void ClearRules()
        {
            if (Rules.Count > 0)
            {
                Rules.Clear();
                IsChanged = true;
            }
        }

        public void AddRules(string name, BaseFilter filter)
        {
            Rules[name] = filter;
            IsChanged = true;
        }
    }
}
