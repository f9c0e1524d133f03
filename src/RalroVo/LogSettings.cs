/*
 * Settings object with one public field, IsLogDescending, and an empty constructor.
 */
using System.Windows.Forms;
using NLog;
using NLog.Layouts;
using NLog.Targets;
using Newtonsoft.Json.Converters;
using Newtonsoft.Json;
using Microsoft.VisualBasic;

namespace RalroVo
{
    public class LogSettings
    {
        public bool IsLogDescending;
        

        public LogSettings()
        {
            
        }
    }
}
