using System;
using System.Collections.Generic;
using Galsanex.Common.Admin.Views;

namespace Galsanex.Platform.Application.Reporting
{
    /// <summary>
    /// These methods are the bridge between definintion (types defined in core platform or in client extensibilities)
    /// And consumption (views/controllers in core platform)
    /// </summary>
    public interface IReportBridge
    {
        List<PickListItem> AdjustReportCategories(List<PickListItem> Items);
        /// <summary>
        /// Receives one category code with its default types and returns the list to offer.
        /// </summary>
        List<PickListItem> AdjustReportTypes(string ReportCategoryCode, List<PickListItem> Items);
        Type ClientSpecificTranscript { get; }
        string ClientSpecificTranscriptTitle { get; }
    }
    /// <summary>
    /// Supplies a parameters object, validates parameters and returns data. Each report carries a
    /// primary and a secondary filter, each split into custom and system configs.
    /// </summary>
    public interface IReportDatasource
    {
        object GetParametersObject();
        System.Collections.IEnumerable GetData(object Parameters);
        Galsanex.Common.Lib.Validation.ValidationResultCollection ValidateParameters(Galsanex.Common.Lib.ParameterDictionary Parameters);
        ReportCustomFilterConfig PrimaryCustomFilter { get; set; }
        ReportSystemFilterConfig PrimarySystemFilter { get; set; }
        ReportCustomFilterConfig SecondaryCustomFilter { get; set; }
        ReportSystemFilterConfig SecondarySystemFilter { get; set; }
    }
}
