/*
 * Holds four bool flags per record; all start false, isDBRecExists set explicitly.
 */
using RalroVo.Properties;
using Manina.Windows.Forms;


namespace RalroVo
{
	public class TFileRecord_Temporary
	{
		public bool isModified;
		public bool IsAddedToResult;
		public bool isInsertToDB;
		public bool isDBRecExists;

		public TFileRecord_Temporary()
		{
			isDBRecExists = false;
		}
	}

}
