using System;
using System.Collections.Generic;
using Galsanex.Common.Lib;

namespace Galsanex.Platform.Application.Datasources
{
    /// <summary>
    /// A titled data source that runs with parameters and exports mapped columns as CSV, string
    /// rows or object rows.
    /// </summary>
    public interface IGalsanexDatasource
    {
        Guid DatasourceID();
        Type ViewName();
        string DatasourceTitle();
        int SystemClassID();
        string MetaDataParentPropertyName();
        string RunToCSV(ParameterDictionary Parameters, List<ExportMapColumn> Maps);
        string[][] RunToStringArray(ParameterDictionary Parameters, List<ExportMapColumn> Maps);
        object[][] RunToObjectArray(ParameterDictionary Parameters, List<ExportMapColumn> Maps);
        List<ParameterDictionary> RunToDictionaries(ParameterDictionary Parameters);
        /// <summary>
        /// Same as the overload above, narrowed to the given IDs.
        /// </summary>
        List<ParameterDictionary> RunToDictionaries(ParameterDictionary Parameters, List<Guid> SelectedIDs);
        System.Collections.Generic.Dictionary<int, string> GetExplicitMetaDataParentSystemClassIDAndPropertyNames();
        bool DontGetMetaDataForMe();
        List<int> GetExplicitMPFSystemClassIDs();
    }
    /// <summary>
    /// Typed run returning rows of the implementer's own type.
    /// </summary>
    public interface IGalsanexDatasourceRun<Tthis>
    {
        List<Tthis> Run(ParameterDictionary Parameters, List<Guid> SelectedIDs);
    }
}
