namespace RalroVo
{
    /// <summary>
    /// Update information; the field names match the JSON keys.
    /// </summary>
    public class UpdateRecord
    {
        public int ver;
        public string whatsnew;
        public string details_url;
    }
}
