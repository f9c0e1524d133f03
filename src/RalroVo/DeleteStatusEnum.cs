namespace RalroVo
{
    // status after file is deleted
    public enum DeleteStatusEnum
    {
        /// <summary>
        /// The values are set explicitly, so each status keeps a fixed number when members are
        /// added or reordered.
        /// </summary>
        NotSet = 0, // delete record is not exist
        InBucket = 1, // file is copied to bucket
        RecycleBin = 2, // file is removed to Recycle Bin
        Permanent = 3, // file is permanently removed
    }
}
