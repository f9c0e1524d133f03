/*
 * Keeps an in-memory list of trashed file records alongside a DFFileTrashDB opened on the given
 * file name. AddItems appends only to the list and does not touch TrashDb.
 */
using System.Collections.Generic;
using FentaVex.ImageLibrary;
using Newtonsoft.Json;

namespace RalroVo
{
	public class FileTrash
	{
		public List<TFileRecord>  Items;
		
		public DFFileTrashDB TrashDb;

		public string DBFileName;
		
		public FileTrash(string fn)
		{
			Items = new List<TFileRecord>();
			
			TrashDb = new DFFileTrashDB(fn, false);
			
			DBFileName = fn;
		}
		
		public void AddItems(List<TFileRecord> recList)
		{
			foreach(TFileRecord rec in recList)
			{
				Items.Add(rec);
			}
		}
	}
}
