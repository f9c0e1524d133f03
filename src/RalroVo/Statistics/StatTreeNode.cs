/*
 * A TreeNode holding an image count and a total file size, where each setter adds its change to
 * the parent's value, so totals roll up to the root. Values a node held before being attached are
 * not passed up.
 */
using System.Windows.Forms;

namespace RalroVo.Statistics 
{
	public class StatTreeNode : TreeNode, IRecordLink
	{
		private uint imageCount;
		public uint ImageCount {
			get { return this.imageCount; }
			set {
				// The uint difference wraps when lowering: 5 to 4 gives uint.MaxValue, and the
				// parent's += wraps back to minus one in the default unchecked context.
				uint newValue = value - this.imageCount;
				imageCount = value;
	
				StatTreeNode parentNode = this;
				if (this.Parent != null)
				{
					parentNode = this.Parent as StatTreeNode;
					parentNode.ImageCount += newValue;
				}
			}
		}
		
		private long totalFileSize;
		public long TotalFileSize {
			get { return this.totalFileSize; }
			set {
				long newValue = value - this.totalFileSize;
				totalFileSize = value;
	
				
				StatTreeNode parentNode = this;
				if (this.Parent != null)
				{
					parentNode = this.Parent as StatTreeNode;
					parentNode.TotalFileSize += newValue;
				}
			}
		}
		
		
		/// <summary>
		/// Takes one record out by lowering the count by one and the size by rec.size through every
		/// ancestor, then redraws; the node must belong to a TreeView.
		/// </summary>
		public void DeleteItem(object self, TFileRecord rec)
		{
			this.ImageCount-=1;
			this.TotalFileSize -= rec.size;
			this.TreeView.Refresh();
		}
		
		
		public StatTreeNode(string text) : base(text)
		{
		}
		
		public StatTreeNode(string text, TreeNode[] children) : base(text, children)
		{
		}
	}
}
