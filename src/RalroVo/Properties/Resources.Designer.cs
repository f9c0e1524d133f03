using System.Drawing;
using System.Globalization;
using System.Resources;

namespace RalroVo.Properties
{
    /// <summary>
    /// Strongly typed access to Resources.resx.
    /// </summary>
    internal class Resources
    {
        private static ResourceManager resourceMan;
        private static CultureInfo resourceCulture;

        internal static ResourceManager ResourceManager
        {
            get
            {
                if (resourceMan == null)
                {
                    resourceMan = new ResourceManager("RalroVo.Properties.Resources", typeof(Resources).Assembly);
                }
                return resourceMan;
            }
        }

        internal static Bitmap gear_16
        {
            get { return (Bitmap)ResourceManager.GetObject("gear_16", resourceCulture); }
        }

        internal static Bitmap category_group
        {
            get { return (Bitmap)ResourceManager.GetObject("category_group", resourceCulture); }
        }

        internal static Bitmap chevron_down10
        {
            get { return (Bitmap)ResourceManager.GetObject("chevron_down10", resourceCulture); }
        }

        internal static Bitmap chevron_up10
        {
            get { return (Bitmap)ResourceManager.GetObject("chevron_up10", resourceCulture); }
        }

        internal static Bitmap cross_small
        {
            get { return (Bitmap)ResourceManager.GetObject("cross_small", resourceCulture); }
        }

        internal static Bitmap chevron_down_8
        {
            get { return (Bitmap)ResourceManager.GetObject("chevron_down_8", resourceCulture); }
        }

        internal static Bitmap search
        {
            get { return (Bitmap)ResourceManager.GetObject("search", resourceCulture); }
        }

        internal static Bitmap arrow_circle_225
        {
            get { return (Bitmap)ResourceManager.GetObject("arrow_circle_225", resourceCulture); }
        }

        internal static Bitmap arrow_circle_135
        {
            get { return (Bitmap)ResourceManager.GetObject("arrow_circle_135", resourceCulture); }
        }

        internal static Bitmap loader16x16
        {
            get { return (Bitmap)ResourceManager.GetObject("loader16x16", resourceCulture); }
        }

        internal static Bitmap stat_filesize_smaller
        {
            get { return (Bitmap)ResourceManager.GetObject("stat_filesize_smaller", resourceCulture); }
        }

        internal static Bitmap stat_filesize_bigger
        {
            get { return (Bitmap)ResourceManager.GetObject("stat_filesize_bigger", resourceCulture); }
        }

        internal static Bitmap stat_imagesize_smaller
        {
            get { return (Bitmap)ResourceManager.GetObject("stat_imagesize_smaller", resourceCulture); }
        }

        internal static Bitmap stat_imagesize_bigger
        {
            get { return (Bitmap)ResourceManager.GetObject("stat_imagesize_bigger", resourceCulture); }
        }
    }
}
