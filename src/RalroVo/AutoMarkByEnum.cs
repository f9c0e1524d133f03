/*
 * Lists the fields auto-marking can compare: file size, creation and modification times, image
 * size, folder and image format.
 */
namespace RalroVo
{
    /// <summary>
    /// Field selection for marking
    /// </summary>
    public enum AutoMarkByEnum
    {
        SmallerFileSize, 
        BiggerFileSize, 
        OlderCreated, 
        NewerCreated, 
        OlderModified,
        NewerModified, 
        SmallerImageSize, 
        BiggerImageSize,
        Folder, 
        ImageFormat,
    }
}
