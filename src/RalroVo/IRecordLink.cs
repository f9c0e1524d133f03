/*
 * Contract for deleting the item linked to a given file record.
 */
using System.Data.SQLite;

namespace RalroVo
{
    public interface IRecordLink
    {
        void DeleteItem(object self, TFileRecord rec);
    }
}
