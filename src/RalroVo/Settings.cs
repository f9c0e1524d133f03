namespace RalroVo
{
    public class DeleteSettings
    {
        public bool IsDeletePermanently;
        // Keeps a deleted image's thumbnail, so the list can still show it.
        public bool IsPreserveThumbnails = true;
    }

    public class ConfirmationSettings
    {
        public bool IsShowOnDiscardingUnsavedSearch = true;
    }

    public class AutoMarkSettings
    {
    }
}
