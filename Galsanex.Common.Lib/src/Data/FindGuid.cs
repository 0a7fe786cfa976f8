using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using System.Data.Linq;
using Galsanex.Common.Lib.Validation;

namespace Galsanex.Common.Lib.Data
{
    /// <summary>
    /// 'Find' results for finding uses of Guid's in a database
    /// </summary>
    public class FindGuid
    {
        private class DBTable
        {
            public int ID { get; set; }
            public String Name { get; set; }
        }

        private class DBColumn
        {
            public String Name { get; set; }
        }

        /// <summary>
        /// The Name of the Table the Guid was Found in
        /// </summary>
        public String TableName { get; set; }
        /// <summary>
        /// The Name of the Property in the Table the Guid was Found in
        /// </summary>
        public String PropertyName { get; set; }
        /// <summary>
        /// The number of occurrences of the Guid
        /// </summary>
        public int Occurrences { get; set; }

        /// <summary>
        /// Finds every table and uniqueidentifier column in which the Guid occurs.
        /// </summary>
        public static List<FindGuid> Find(Guid FindMe, DataContext ctx)
        {
            return Find(FindMe, ctx, null);
        }

        /// <summary>
        /// Finds every table and uniqueidentifier column in which the Guid occurs,
        /// skipping the tables named in IgnoreTables.
        /// </summary>
        public static List<FindGuid> Find(Guid FindMe, DataContext ctx, List<String> IgnoreTables)
        {
            if (ctx == null) throw new Exception("A null DataContext was supplied to FindGuid.Find");

            List<FindGuid> results = new List<FindGuid>();

            // Only user tables are scanned (type 'U'), and each column is counted by its own
            // query, so the cost grows with every uniqueidentifier column in the database.
            IEnumerable<DBTable> tables = ctx.ExecuteQuery<DBTable>("select object_id as [ID], [name] as [Name] from sys.objects where type = 'U'");
            foreach (DBTable table in tables)
            {
                string tableName = table.Name;
                string tableNameLowerCase = tableName.ToLower();
                // The matching is by name prefix and case-insensitive; tables starting with these
                // prefixes are never searched.
                if (tableNameLowerCase.StartsWith("aspnet") || tableNameLowerCase.StartsWith("tele") || tableNameLowerCase.StartsWith("sf_"))
                    continue;

                // Unlike the prefix filter above, this check is case-sensitive.
                if (IgnoreTables != null && IgnoreTables.Contains(tableName))
                    continue;

                // Type ID 36 is uniqueidentifier, so only columns of that type are searched.
                IEnumerable<DBColumn> columns = ctx.ExecuteQuery<DBColumn>("select [name] as [Name] from sys.columns where object_id = {0} AND system_type_id = 36", table.ID); // where datatype = uniqueidentifier
                foreach (DBColumn column in columns)
                {
                    // The names are escaped and bracketed, while the Guid is passed as the {0}
                    // query parameter; the doubled braces survive String.Format as {0}.
                    int occurrences = ctx.ExecuteQuery<int>(String.Format("select count(*) from [{0}] where [{1}] = {{0}}", EscapeIdentifier(tableName), EscapeIdentifier(column.Name)), FindMe).FirstOrDefault();
                    if (occurrences > 0)
                    {
                        results.Add(new FindGuid { TableName = tableName, PropertyName = column.Name, Occurrences = occurrences });
                    }
                }
            }

            return results;
        }

        public static ValidationResultCollection ReplaceGuid(Guid FindMe, Guid ReplaceWith, DataContext ctx, List<String> IgnoreTableNames)
        {
            if (ctx == null) throw new Exception("A null DataContext was supplied to FindGuid.ReplaceGuid");

            ValidationResultCollection VRC = ValidationResultCollection.Success;
            
            // The search runs without the ignore list, and the ignored tables are filtered out in
            // the loop below instead.
            List<FindGuid> existing = Find(FindMe, ctx);
            if (existing != null && existing.Count > 0)
            {
                foreach (FindGuid e in existing)
                {
                    if (IgnoreTableNames != null && IgnoreTableNames.Contains(e.TableName))
                        continue;

                    //get key column for this table to use in delete statement
                    List<String> keys = ctx.ExecuteQuery<String>("SELECT column_name FROM INFORMATION_SCHEMA.KEY_COLUMN_USAGE WHERE OBJECTPROPERTY(OBJECT_ID(constraint_name), 'IsPrimaryKey') = 1 AND table_name = {0}", e.TableName).ToList();
                    // Only tables with a single-column primary key can be updated row by row;
                    // tables with composite keys or no key are skipped silently.
                    if (keys.Count != 1) //first ignore any tables that have multi-column gu ids by checking for the key count
                        continue;

                    String keyCol = keys.FirstOrDefault();

                    // The key values are read as text, so a single key column of any type that
                    // converts to nvarchar can be matched; the same conversion is used when matching.
                    String sql = String.Format("SELECT CONVERT(nvarchar(max), [{2}]) from [{0}] where [{1}] = {{0}}", EscapeIdentifier(e.TableName), EscapeIdentifier(e.PropertyName), EscapeIdentifier(keyCol));
                    List<String> keyValues = ctx.ExecuteQuery<String>(sql, FindMe).ToList();

                    foreach (String keyValue in keyValues)
                    {
                        sql = String.Format("UPDATE [{0}] SET [{1}] = {{0}} WHERE [{1}] = {{1}} AND CONVERT(nvarchar(max), [{2}]) = {{2}}", EscapeIdentifier(e.TableName), EscapeIdentifier(e.PropertyName), EscapeIdentifier(keyCol));
                        try
                        {
                            // Each row is updated on its own, so one failing row does not stop the
                            // others; there is no enclosing transaction.
                            ctx.ExecuteCommand(sql, ReplaceWith, FindMe, keyValue);
                        }
                        catch (Exception e2) 
                        {
                            // If we cannot update the records due to a duplicate, instead delete them. If we find a duplicate, 
                            // we know the record that we want (the one with ReplaceWith) will already be there, and we want to get rid of
                            // the record with FindMe.
                            string errStr = e2.Message ?? "";
                            // This relies on the server's error message text, so a change to that
                            // message or to the server language will stop the delete path from
                            // running.
                            if (errStr.ToLower().Contains("duplicate key"))
                            {
                                // Do delete instead
                                sql = String.Format("DELETE FROM [{0}] WHERE [{1}] = {{0}} AND CONVERT(nvarchar(max), [{2}]) = {{1}}", EscapeIdentifier(e.TableName), EscapeIdentifier(e.PropertyName), EscapeIdentifier(keyCol));

                                ctx.ExecuteCommand(sql, FindMe, keyValue);
                            }
                            else
                                 VRC.Add(e2);
                        }
                    }
                }
            }

            // Failures other than duplicate-key errors are collected here and not thrown; a
            // duplicate resolved by a delete leaves no trace in the result.
            return VRC;
        }

        /// <summary>
        /// Escapes a name for use inside a bracketed SQL identifier
        /// </summary>
        private static string EscapeIdentifier(string name)
        {
            return name == null ? null : name.Replace("]", "]]");
        }
    }
}
