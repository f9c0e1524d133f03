/*
 * Holds a highlight flag and its color, off and Tomato by default.
 */
using System.Drawing;

namespace RalroVo
{
	public class RecordHighlighter
	{
		public bool IsHighlighted;
		public Color HighlightColor;
		public RecordHighlighter()
		{
			IsHighlighted = false;
			HighlightColor = Color.Tomato;
		}
	}
}
