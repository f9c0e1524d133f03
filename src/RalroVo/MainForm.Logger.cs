/*
 * Gives the partial MainForm a static NLog logger, named after the class by GetCurrentClassLogger.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data.SqlClient;
using System.Windows.Forms;
using NLog;
using RalroVo.Statistics;
using RalroVo.Properties;
using Manina.Windows.Forms;
using FentaVex.ImageHash;
using FreeImageAPI;

namespace RalroVo
{
	public partial class MainForm : Form
	{
		private static Logger logger = LogManager.GetCurrentClassLogger();
		
	}
}
