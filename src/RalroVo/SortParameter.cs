/*
 * Holds two sort keys, one general and one for images, and records whether either has changed. The
 * setters raise IsChanged only when the new value differs from the current one, and Reset is the
 * only place that lowers the flag again.
 */
using System.Windows.Forms;

namespace RalroVo
{
    public class SortParameter
    {
        public enum SortByEnum
        {
            TotalFileSize,
            DuplicateCount,
            Folder
        }

        public enum ImageSortByEnum
        {
            FileSize,
            Folder,
            ImageSize
        }

        private SortByEnum mSortBy;
        private ImageSortByEnum mImageSortBy;
        public bool IsChanged;

        public void Reset()
        {
            this.IsChanged = false;
        }

        /// <summary>
        /// A new instance sorts by TotalFileSize and FileSize, with IsChanged false.
        /// </summary>
        public SortParameter()
        {
            mSortBy = SortByEnum.TotalFileSize;
            mImageSortBy = ImageSortByEnum.FileSize;
        }

        public SortByEnum SortBy
        {
            get
            {
                return mSortBy;
            }
            set
            {
                // Assigning the current value leaves IsChanged untouched, so setting TotalFileSize
                // on a new instance changes nothing.
                if (value != mSortBy)
                {
                    mSortBy = value;
                    this.IsChanged = true;
                }
            }
        }

        public ImageSortByEnum ImageSortBy
        {
            get
            {
                return mImageSortBy;
            }
            set
            {
                if (value != mImageSortBy)
                {
                    mImageSortBy = value;
                    this.IsChanged = true;
                }
            }
        }

        public override string ToString()
        {
            // Doubled braces emit literal braces, for example {SortBy=Folder,
            // ImageSortBy=FileSize}.
            return string.Format("{{SortBy={0}, ImageSortBy={1}}}", this.SortBy, this.ImageSortBy);
        }
    }
}
