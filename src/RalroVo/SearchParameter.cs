using System;
using System.Collections.Generic;
using Newtonsoft.Json;

namespace RalroVo
{
    /// <summary>
    /// What to search: the folders, the image types and the limits. Saved in AppSettings as JSON.
    /// </summary>
    public class SearchParameter
    {
        public List<string> Folders;
        public SearchImageType ImageType;
        public long MinFileSize;
        public bool IsSearchHidden;
        public bool IsAutoRotateExif;
        // Largest HashDistance at which two images count as similar, from 0 to 8 (the filter dialog's range).
        public int SimThreshold;

        public SearchParameter()
        {
            Folders = new List<string>();
            ImageType = SearchImageType.Jpeg | SearchImageType.Raw | SearchImageType.Png | SearchImageType.Gif | SearchImageType.Bmp | SearchImageType.Psd;
            MinFileSize = 0;
            IsSearchHidden = false;
            IsAutoRotateExif = false;
            SimThreshold = 8;
        }

        static readonly Dictionary<string, string> ExtensionToImageFormat = new Dictionary<string, string>
        {
            { ".jpg", "JPEG" }, { ".jpeg", "JPEG" }, { ".jpe", "JPEG" }, { ".jfif", "JPEG" },
            { ".cr2", "RAW" }, { ".crw", "RAW" }, { ".nef", "RAW" }, { ".arw", "RAW" }, { ".dng", "RAW" },
            { ".orf", "RAW" }, { ".raf", "RAW" }, { ".rw2", "RAW" }, { ".pef", "RAW" }, { ".srw", "RAW" },
            { ".png", "PNG" },
            { ".gif", "GIF" },
            { ".bmp", "BMP" },
            { ".psd", "PSD" },
        };

        static readonly Dictionary<SearchImageType, string> ImageTypeToFormat = new Dictionary<SearchImageType, string>
        {
            { SearchImageType.Jpeg, "JPEG" }, { SearchImageType.Raw, "RAW" }, { SearchImageType.Png, "PNG" },
            { SearchImageType.Gif, "GIF" }, { SearchImageType.Bmp, "BMP" }, { SearchImageType.Psd, "PSD" },
        };

        /// <summary>
        /// Maps a lower-case dotted extension to its image format name, such as ".jpg" to "JPEG".
        /// </summary>
        public static Dictionary<string, string> GetExtensionToImageFormatMapperDict()
        {
            return new Dictionary<string, string>(ExtensionToImageFormat);
        }

        /// <summary>
        /// The lower-case dotted extensions of the given types, or "*.*" when All is among them.
        /// </summary>
        public static HashSet<string> GetExtensions(SearchImageType imageType)
        {
            HashSet<string> ret = new HashSet<string>();
            if (imageType.HasFlag(SearchImageType.All))
            {
                ret.Add("*.*");
                return ret;
            }
            foreach (var type in ImageTypeToFormat)
            {
                if (!imageType.HasFlag(type.Key))
                    continue;
                foreach (var ext in ExtensionToImageFormat)
                {
                    if (ext.Value == type.Value)
                        ret.Add(ext.Key);
                }
            }
            return ret;
        }

        public HashSet<string> GetExtensions()
        {
            return GetExtensions(ImageType);
        }

        public int GetDegreeOfParallelism()
        {
            return Math.Max(1, Environment.ProcessorCount);
        }

        /// <summary>
        /// Copies src into this one.
        /// </summary>
        public void Clone(SearchParameter src)
        {
            JsonConvert.PopulateObject(JsonConvert.SerializeObject(src), this, new JsonSerializerSettings { ObjectCreationHandling = ObjectCreationHandling.Replace });
        }
    }
}
