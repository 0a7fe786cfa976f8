/*
 * Reads the CREATE TABLE scripts of each database folder under the platform's Sql directory, using
 * regular expressions to get table and column names. It then checks that every row class of
 * PlatformDataContext has its table and each mapped column in the scripts of the database it
 * belongs to.
 */
using System;
using System.Collections.Generic;
using System.Data.Linq.Mapping;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using Galsanex.Platform.Application.Data;
using Xunit;

namespace Galsanex.Tests.Platform.Data
{
    public class SchemaScriptsTests
    {
        /// <summary>
        /// The path is relative to the test output directory, four levels up and then into the
        /// application project's Sql folder.
        /// </summary>
        static readonly string SqlFolder = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "../../../../Galsanex.Platform.Application/src/Data/Sql");

        /// <summary>The columns of each table the scripts of one database make, by table name (no schema).</summary>
        static Dictionary<string, HashSet<string>> TablesIn(string catalog)
        {
            // Table and column names compare case-insensitively, as they do in SQL Server.
            var tables = new Dictionary<string, HashSet<string>>(StringComparer.OrdinalIgnoreCase);
            // The table pattern is non-greedy and uses Singleline, so its body runs across lines
            // up to the first line that is just ");". Columns are lines that start with whitespace
            // and then a bracketed name and a space, so "    [PersonID] uniqueidentifier NOT
            // NULL," gives PersonID. Constraint lines do not start with a bracket, so they are
            // skipped.
            foreach (var file in Directory.GetFiles(Path.Combine(SqlFolder, catalog), "*.sql"))
                foreach (Match m in Regex.Matches(File.ReadAllText(file), @"CREATE TABLE \[\w+\]\.\[(\w+)\] \((.*?)\n\);", RegexOptions.Singleline))
                    tables[m.Groups[1].Value] = new HashSet<string>(
                        Regex.Matches(m.Groups[2].Value, @"^\s+\[(\w+)\] ", RegexOptions.Multiline).Cast<Match>().Select(c => c.Groups[1].Value),
                        StringComparer.OrdinalIgnoreCase);
            // If two files make the same table, the file read later replaces the earlier entry.
            return tables;
        }

        [Fact]
        public void EveryRowClassHasItsTableAndColumnsInItsDatabase()
        {
            var model = new AttributeMappingSource().GetModel(typeof(PlatformDataContext));
            var shared = new[] { typeof(tw_WorldRegion), typeof(tw_WorldCountry), typeof(tw_UserAction) };
            var features = new[] { typeof(tw_Feature), typeof(tw_FeatureContentFile), typeof(tw_FeatureLink), typeof(tw_FeatureProcedure),
                                   typeof(tw_FeatureModule), typeof(tw_FeatureNote), typeof(tw_FeatureVersion) };
            var databases = new[] { "jalmevo", "shared", "features" }.ToDictionary(c => c, TablesIn);

            var rowClasses = typeof(PlatformDataContext).Assembly.GetTypes().Where(t => t.IsDefined(typeof(TableAttribute), false)).ToList();
            // The count keeps the reflection filter honest: a filter that found almost nothing
            // would pass the loop.
            Assert.True(rowClasses.Count > 300);
            foreach (var type in rowClasses)
            {
                var table = model.GetTable(type);
                // "dbo.tw_Teacher" becomes "tw_Teacher", because the dictionary is keyed without
                // the schema.
                var name = table.TableName.Split('.').Last();
                // The shared types must be made only in shared. The feature types must be made in
                // both jalmevo and features, and every other type only in jalmevo.
                foreach (var catalog in shared.Contains(type) ? new[] { "shared" } : features.Contains(type) ? new[] { "jalmevo", "features" } : new[] { "jalmevo" })
                {
                    Assert.True(databases[catalog].ContainsKey(name), name + " is not made in " + catalog);
                    foreach (var member in table.RowType.PersistentDataMembers.Where(m => !m.IsAssociation))
                        Assert.True(databases[catalog][name].Contains(member.MappedName.Trim('[', ']')), name + "." + member.MappedName + " is not made in " + catalog);
                }
            }
        }
    }
}
