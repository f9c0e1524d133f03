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
		
		#region useless
		public class NodeSorter : System.Collections.IComparer {
			// Sort nodes by total file size, largest first.
			public int Compare(Object x, Object y) {
				StatTreeNode tx = (StatTreeNode)x;
				StatTreeNode ty = (StatTreeNode)y;
				
				// Arguments are swapped so a larger TotalFileSize sorts first; both objects must
				// be StatTreeNode or the casts throw.
				return ty.TotalFileSize.CompareTo(tx.TotalFileSize);
			}
		}
		#endregion
	}
}
