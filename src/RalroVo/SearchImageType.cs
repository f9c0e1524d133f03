using System;

namespace RalroVo
{
    /// <summary>
    /// criteria for file search
    /// </summary>
    [Flags]
    public enum SearchImageType
    {
        /// <summary>
        /// Flags enum: All uses bit 0x01, not zero, so it can be combined and tested like any other
        /// type.
        /// </summary>
        All = 0x01,
        Jpeg = 0x02,
        Raw = 0x04,
        Png = 0x08,
        Gif = 0x10,
        Bmp = 0x20,
        Psd = 0x40
    }
}
