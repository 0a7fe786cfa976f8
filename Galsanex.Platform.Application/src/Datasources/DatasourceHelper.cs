/*
 * Finds every datasource class by reflection and serves lookups and exports against them.
 * GetAllDatasources builds fresh instances on each call, and GetDatasources, GetDatasource and the
 * export methods all go through it, so each export rescans the assembly. The export overloads find
 * a datasource by its ID and hand the parameters and column maps to its RunTo* method.
 * GetColumnsFor decides which public properties count as columns, and GetNotesField flattens a
 * note list into one display string.
 */
using Galsanex.Common.Admin;
using Galsanex.Common.Admin.Views;
using Galsanex.Common.Lib;
using Galsanex.Common.Lib.Linq;
using Galsanex.Platform.Application.ClientSettings;
using Galsanex.Platform.Application.Views;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Text;
using System.Web;
using System.Web.Security;
namespace Galsanex.Platform.Application.Datasources {
    public static class DatasourceHelper {
        /// <summary>
        /// Retrieves all the Datasources that use the IGalsanexDatasource interface
        /// </summary>
        public static List<IGalsanexDatasource> GetAllDatasources() {
            return Assembly.GetAssembly(typeof(Person)).GetTypes().Where(x => !x.IsAbstract && x.HasInterface(typeof(IGalsanexDatasource))).Select(x => Activator.CreateInstance(x) as IGalsanexDatasource).ToList();
        }
        /// <summary>
        /// Retrieves all the Datasource that use the IGalsanexDatasource interface and have the given ID(s)
        /// </summary>
        public static List<IGalsanexDatasource> GetDatasources(params Guid[] DatasourceIDs) {
            if (DatasourceIDs == null) {
                return null;
            }
            List<IGalsanexDatasource> AllDatasources = GetAllDatasources() ?? new List<IGalsanexDatasource>();
            return AllDatasources.Where(x => DatasourceIDs.Contains(x.DatasourceID())).ToList();
        }
        public static List<IGalsanexDatasource> GetDatasources(int SystemClassID) {
            List<IGalsanexDatasource> AllDatasources = GetAllDatasources() ?? new List<IGalsanexDatasource>();
            return AllDatasources.Where(x => x.SystemClassID() == SystemClassID).ToList();
        }
        /// <summary>
        /// Retrieves the single Datasource that corresponds to the given Datasource ID.
        /// </summary>
        public static IGalsanexDatasource GetDatasource(Guid DatasourceID) {
            List<IGalsanexDatasource> Datasources = GetDatasources(DatasourceID);
            if (Datasources != null && Datasources.Count > 0) {
                return Datasources[0];
            }
            return null;
        }
        /// <summary>
        /// A null map list returns null before any lookup, but an ID with no datasource throws
        /// instead of returning null.
        /// </summary>
        public static string ExportSpecificColumnsToCSV(Guid DatasourceID, ParameterDictionary Parameters, List<ExportMapColumn> Maps) {
            if (Maps == null) return null;
            IGalsanexDatasource Datasource = GetDatasource(DatasourceID);
            if (Datasource == null) throw new Exception("The DatasourceID indicated was not known to tie to any Datasources!");
            return Datasource.RunToCSV(Parameters, Maps);
        }
        /// <summary>
        /// Casts each Full entry to ExportMapColumn and reuses the base overload, so null and
        /// unknown-ID handling are the same.
        /// </summary>
        public static string ExportSpecificColumnsToCSV(Guid DatasourceID, ParameterDictionary Parameters, List<ExportMapColumn.Full> Maps) {
            if (Maps == null) return null;
            return ExportSpecificColumnsToCSV(DatasourceID, Parameters, Maps.Select(x => (ExportMapColumn)x).ToList());
        }
        public static string[][] ExportSpecificColumnsToStringArray(Guid DatasourceID, ParameterDictionary Parameters, List<ExportMapColumn.Full> Maps) {
            if (Maps == null) return null;
            return ExportSpecificColumnsToStringArray(DatasourceID, Parameters, Maps.Select(x => (ExportMapColumn)x).ToList());
        }
        public static string[][] ExportSpecificColumnsToStringArray(Guid DatasourceID, ParameterDictionary Parameters, List<ExportMapColumn> Maps) {
            if (Maps == null) return null;
            IGalsanexDatasource Datasource = GetDatasource(DatasourceID);
            if (Datasource == null) throw new Exception("The DatasourceID indicated was not known to tie to any Datasources!");
            return Datasource.RunToStringArray(Parameters, Maps);
        }
        public static object[][] ExportSpecificColumnsToObjectArray(Guid DatasourceID, ParameterDictionary Parameters, List<ExportMapColumn.Full> Maps) {
            if (Maps == null) return null;
            return ExportSpecificColumnsToObjectArray(DatasourceID, Parameters, Maps.Select(x => (ExportMapColumn)x).ToList());
        }
        public static object[][] ExportSpecificColumnsToObjectArray(Guid DatasourceID, ParameterDictionary Parameters, List<ExportMapColumn> Maps) {
            if (Maps == null) return null;
            IGalsanexDatasource Datasource = GetDatasource(DatasourceID);
            if (Datasource == null) throw new Exception("The DatasourceID indicated was not known to tie to any Datasources!");
            return Datasource.RunToObjectArray(Parameters, Maps);
        }
        /// <summary>
        /// GetProperties() returns public instance and static properties, and any marked
        /// DoNotExport is dropped.
        /// </summary>
        public static List<PropertyInfo> GetColumnsFor(IGalsanexDatasource datasource) {
            IEnumerable<PropertyInfo> Columns = datasource.GetType().GetProperties().Where(x => !x.HasCustomAttribute(typeof(DoNotExport)));
            return Columns.ToList();
        }
        public static List<PropertyInfo> GetForcePopulateColumnsFor(IGalsanexDatasource datasource) {
            IEnumerable<PropertyInfo> Columns = datasource.GetType().GetProperties().Where(x => x.HasCustomAttribute(typeof(ForcePopulateForMapping)));
            return Columns.ToList();
        }
        /// <summary>
        /// With maps, the result follows map order and matches SourceName to property name
        /// case-sensitively. A map that names no column is skipped, and a name listed twice gives
        /// that property twice. For maps [Amount, Missing, Amount], where only Amount is a column,
        /// the result is [Amount, Amount]. Null maps return every exportable column.
        /// </summary>
        public static List<PropertyInfo> GetColumnsFor(IGalsanexDatasource datasource, List<ExportMapColumn> maps) {
            List<PropertyInfo> Columns = GetColumnsFor(datasource);
            List<PropertyInfo> FoundColumns = new List<PropertyInfo>();
            if (maps == null) FoundColumns = Columns.ToList();
            else
            {
                foreach (ExportMapColumn map in maps)
                {
                    PropertyInfo MatchingColumn = Columns.Where(x => x.Name == map.SourceName).FirstOrDefault();
                    if (MatchingColumn != null) FoundColumns.Add(MatchingColumn);
                }
            }
            return FoundColumns;
        }
        /// <summary>
        /// Each note becomes "text (user, date), ", with the date shifted by
        /// NormalizeToClientTimezone and written in the current culture's short format, so the
        /// result ends in ", ". A note without CreatedBy, or whose user lookup gives null, shows
        /// "Unknown User". A null or empty list returns null, not an empty string.
        /// </summary>
        public static string GetNotesField(List<Data.tw_Note> Notes) {
            if (Notes != null && Notes.Count > 0) {
                StringBuilder NotesResult = new StringBuilder();
                foreach (Data.tw_Note note in Notes) {
                    string Message = note.NoteText;
                    MembershipUser user = note.CreatedBy == null ? null : PermissionHelper.GetCachedUser("" + note.CreatedBy.Value);
                    DateTime created = note.Created.NormalizeToClientTimezone();
                    NotesResult.AppendFormat("{0} ({1}, {2:d}), ", Message, user == null ? "Unknown User" : user.UserName, created);
                }
                return NotesResult.ToString();
            }
            return null;
        }
    }
}
