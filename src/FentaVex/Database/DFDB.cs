using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Data.SQLite;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Text;

namespace FentaVex.Database
{
    /// <summary>
    /// One SQLite file holding IDFDBObjectMapper objects, one table per mapper, and a log table.
    /// The connection stays open for the object's lifetime and is closed on Dispose.
    /// </summary>
    public class DFDB : IDisposable
    {
        private SQLiteConnection mDbConnection;
        public string Filename { get; private set; }

        public SQLiteConnection Connection { get { return mDbConnection; } }

        /// <summary>
        /// Opens the file, or creates it; deleteIfExists starts from an empty file.
        /// </summary>
        public DFDB(string filename, bool deleteIfExists)
        {
            Filename = filename;
            if (deleteIfExists && File.Exists(filename))
            {
                File.Delete(filename);
            }
            if (!File.Exists(filename))
            {
                SQLiteConnection.CreateFile(filename);
            }
            mDbConnection = new SQLiteConnection(String.Format("Data source={0};", filename));
            mDbConnection.Open();
            ExecuteNonQuery("CREATE TABLE IF NOT EXISTS log (date datetime, action text, fn text)");
        }

        public void Dispose()
        {
            if (mDbConnection != null)
            {
                mDbConnection.Close();
                mDbConnection.Dispose();
                mDbConnection = null;
            }
        }

        private void ExecuteNonQuery(string sql)
        {
            using (SQLiteCommand command = new SQLiteCommand(sql, mDbConnection))
            {
                command.ExecuteNonQuery();
            }
        }

        /// <summary>
        /// The value as it is stored: integers, bools and enums as integers, UInt64 as signed
        /// 64-bit (TFileRecord.Parse reads it back through long), strings and dates as they are.
        /// Any other type gives null and is not a column.
        /// </summary>
        private static object ToDbValue(object value, out string sqlType)
        {
            sqlType = null;
            if (value is string) { sqlType = "text"; return value; }
            if (value is DateTime) { sqlType = "datetime"; return value; }
            if (value is UInt64) { sqlType = "integer"; return unchecked((long)(UInt64)value); }
            if (value is bool) { sqlType = "integer"; return (bool)value ? 1L : 0L; }
            if (value is Enum) { sqlType = "integer"; return Convert.ToInt64(value); }
            if (value is int || value is long || value is short || value is byte || value is uint) { sqlType = "integer"; return Convert.ToInt64(value); }
            return null;
        }

        private static Dictionary<string, object> GetColumns(IDFDBObjectMapper obj, Dictionary<string, string> types = null)
        {
            Dictionary<string, object> columns = new Dictionary<string, object>();
            foreach (KeyValuePair<string, object> kvp in obj.GetObjectToSqlTableMap())
            {
                string sqlType;
                object value = ToDbValue(kvp.Value, out sqlType);
                if (sqlType == null)
                    continue;
                columns.Add(kvp.Key, value);
                if (types != null)
                    types.Add(kvp.Key, sqlType);
            }
            return columns;
        }

        /// <summary>
        /// Creates the mapper's table, from its column map and key, when it does not exist.
        /// </summary>
        public void CreateTable(IDFDBObjectMapper obj)
        {
            Dictionary<string, string> types = new Dictionary<string, string>();
            GetColumns(obj, types);
            string key = obj.GetPrimaryFieldName();
            string columns = string.Join(",", types.Select(t => string.Format("\"{0}\" {1}{2}", t.Key, t.Value, t.Key == key ? " PRIMARY KEY NOT NULL" : "")));
            ExecuteNonQuery(string.Format("CREATE TABLE IF NOT EXISTS \"{0}\" ({1})", obj.GetTableName(), columns));
        }

        /// <summary>
        /// Inserts or replaces the objects in transactions of maxCom rows. prc counts each object;
        /// on cancel the open transaction is rolled back and the earlier batches stay.
        /// </summary>
        public void InsertOrReplace(IList<IDFDBObjectMapper> list, ref bool isCanceled, ref long prc, int maxCom = 1000)
        {
            if (list.Count == 0)
                return;
            CreateTable(list[0]);
            List<string> keys = GetColumns(list[0]).Keys.ToList();
            string sql = string.Format("insert or replace into \"{0}\" ({1}) values ({2})", list[0].GetTableName(),
                string.Join(",", keys.Select(k => "\"" + k + "\"")), string.Join(",", keys.Select(k => "@" + k)));
            Trace.WriteLine(sql);

            int count = 0;
            SQLiteTransaction transaction = mDbConnection.BeginTransaction();
            foreach (IDFDBObjectMapper obj in list)
            {
                prc++;
                if (isCanceled)
                {
                    transaction.Dispose();
                    return;
                }
                using (SQLiteCommand cmd = mDbConnection.CreateCommand())
                {
                    cmd.CommandText = sql;
                    foreach (KeyValuePair<string, object> kvp in GetColumns(obj))
                    {
                        cmd.Parameters.AddWithValue("@" + kvp.Key, kvp.Value);
                    }
                    cmd.ExecuteNonQuery();
                }
                if (++count >= maxCom)
                {
                    count = 0;
                    transaction.Commit();
                    transaction.Dispose();
                    transaction = mDbConnection.BeginTransaction();
                }
            }
            if (count > 0)
            {
                transaction.Commit();
            }
            transaction.Dispose();
        }

        /// <summary>
        /// Writes only the named columns of obj, to the rows whose keyField is keyVal; with a null
        /// keyField, to every row (saveinfo has one).
        /// </summary>
        public void UpdateDb(string keyField, string keyVal, HashSet<string> columns, IDFDBObjectMapper obj)
        {
            CreateTable(obj);
            Dictionary<string, object> values = GetColumns(obj).Where(c => columns.Contains(c.Key)).ToDictionary(c => c.Key, c => c.Value);
            if (values.Count == 0)
                return;
            using (SQLiteCommand cmd = mDbConnection.CreateCommand())
            {
                StringBuilder sql = new StringBuilder(string.Format("update \"{0}\" set ", obj.GetTableName()));
                sql.Append(string.Join(",", values.Keys.Select(k => string.Format("\"{0}\"=@{0}", k))));
                foreach (KeyValuePair<string, object> kvp in values)
                {
                    cmd.Parameters.AddWithValue("@" + kvp.Key, kvp.Value);
                }
                if (keyField != null)
                {
                    sql.AppendFormat(" where \"{0}\"=@keyval", keyField);
                    cmd.Parameters.AddWithValue("@keyval", keyVal);
                }
                cmd.CommandText = sql.ToString();
                cmd.ExecuteNonQuery();
            }
        }

        /// <summary>
        /// Every row of T's table, each parsed by a new T. A missing table gives an empty list.
        /// </summary>
        public List<T> Load<T>() where T : IDFDBObjectMapper, new()
        {
            List<T> list = new List<T>();
            T sample = new T();
            CreateTable(sample);
            using (SQLiteCommand cmd = new SQLiteCommand(string.Format("select * from \"{0}\"", sample.GetTableName()), mDbConnection))
            using (SQLiteDataReader reader = cmd.ExecuteReader())
            {
                while (reader.Read())
                {
                    NameValueCollection row = new NameValueCollection();
                    for (int i = 0; i < reader.FieldCount; i++)
                    {
                        object value = reader.GetValue(i);
                        row.Add(reader.GetName(i), value is DateTime ? ((DateTime)value).ToString("o") : Convert.ToString(value));
                    }
                    T obj = new T();
                    obj.Parse(row);
                    list.Add(obj);
                }
            }
            return list;
        }

        public void InsertLog(string action, string fn)
        {
            using (SQLiteCommand cmd = new SQLiteCommand("insert into log (date, action, fn) values (@date, @action, @fn)", mDbConnection))
            {
                cmd.Parameters.AddWithValue("@date", DateTime.Now);
                cmd.Parameters.AddWithValue("@action", action);
                cmd.Parameters.AddWithValue("@fn", fn);
                cmd.ExecuteNonQuery();
            }
        }

        /// <summary>
        /// The logged actions, oldest first, or newest first when descending.
        /// </summary>
        public List<Tuple<DateTime, string, string>> LoadLog(bool descending)
        {
            List<Tuple<DateTime, string, string>> list = new List<Tuple<DateTime, string, string>>();
            string sql = "select date, action, fn from log order by rowid" + (descending ? " desc" : "");
            using (SQLiteCommand cmd = new SQLiteCommand(sql, mDbConnection))
            using (SQLiteDataReader reader = cmd.ExecuteReader())
            {
                while (reader.Read())
                {
                    list.Add(Tuple.Create(reader.GetDateTime(0), reader.GetString(1), reader.GetString(2)));
                }
            }
            return list;
        }
    }
}
