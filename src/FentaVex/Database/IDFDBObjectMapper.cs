/*
 * Contract mapping an object to a SQL table: table name, primary key, column values, and loading
 * itself from a row of named values.
 */
using System.Collections.Specialized;
using System.Collections.Generic;

namespace FentaVex.Database
{
    public interface IDFDBObjectMapper
    {
        Dictionary<string, object> GetObjectToSqlTableMap();
        string GetTableName();
        string GetPrimaryFieldName();
        void Parse(NameValueCollection dbRec);
    }
}
