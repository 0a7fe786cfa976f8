/*
 * Builds ViewLinkConfiguration objects that open DevExpressReportViewerView in a window with the
 * "DEVEXPRESS" command, for a button labelled with a title and icon. Each variant puts the report
 * type's name under "Report" in the parameters and sets SendModifiers. The variants differ in
 * which parameters and mappings they add, in the selection configuration they choose, and in
 * whether select-all is accepted. The caller passes the returned configuration on to the view
 * layer.
 */
using System;
using Galsanex.Common.Admin.Views;
using Galsanex.Common.Lib;
using Galsanex.Platform.Application.Views;

namespace Galsanex.Platform.Application.Reporting
{
    public static class ReportActionLibrary
    {
        /// <summary>
        /// When a ParameterMap is given, it is changed in place: the bulk property is added to the
        /// caller's own map. multiSelect picks RequiredAndEnableOnWithMulti instead of IsRequired.
        /// </summary>
        public static ViewLinkConfiguration LaunchReport(string PropertyNameForBulks, Type ReportType, string ButtonTitle, string ButtonIconSet, ParameterMap ParameterMap = null, bool IsUnofficial = false, bool multiSelect = false)
        {
            var finalMap = ParameterMap ?? new ParameterMap();
            // Maps the caller's property to the viewer's "BulkCandidates" parameter.
            finalMap.Add(PropertyNameForBulks, "BulkCandidates");

            var finalDict = new ParameterDictionary();
            finalDict.AddTo("Report", ReportType.GetFullName());
            // IsUnofficial is added only here and in LaunchReportSingleOnly; the other variants
            // leave it out of the parameters.
            finalDict.AddTo("IsUnofficial", IsUnofficial);

            return new ViewLinkConfiguration
            {
                ViewName = typeof(DevExpressReportViewerView),
                Command = "DEVEXPRESS",
                Launch = LaunchConfiguration.Window,
                Label = LabelConfiguration.TextAndIcon(ButtonTitle, ButtonIconSet),
                Parameters = finalDict,
                ParameterMapping = finalMap,
                SendModifiers = true,
                Selection = multiSelect ? SelectionConfiguration.RequiredAndEnableOnWithMulti() : SelectionConfiguration.IsRequired()
            };
        }

        /// <summary>
        /// Adds "Report" directly to the caller's dictionary, so that dictionary is changed and
        /// then shared with the returned configuration. The mapping is always StudentID to
        /// StudentID, and the selection is always IsRequired.
        /// </summary>
        public static ViewLinkConfiguration LaunchReportDictionary(string PropertyNameForBulks, Type ReportType, string ButtonTitle, string ButtonIconSet, ParameterDictionary ParameterDictionary)
        {
            ParameterDictionary.AddTo("Report", ReportType.GetFullName());

            return new ViewLinkConfiguration
            {
                ViewName = typeof(DevExpressReportViewerView),
                Command = "DEVEXPRESS",
                Launch = LaunchConfiguration.Window,
                Label = LabelConfiguration.TextAndIcon(ButtonTitle, ButtonIconSet),
                Parameters = ParameterDictionary,
                ParameterMapping = new ParameterMap("StudentID", "StudentID"),
                SendModifiers = true,
                Selection = SelectionConfiguration.IsRequired()
            };
        }

        /// <summary>
        /// The icon is fixed to "tw-icon-print", and the selection uses RequiredAndEnableOn. The
        /// map handling matches LaunchReport, including the in-place change to a supplied map.
        /// </summary>
        public static ViewLinkConfiguration LaunchReportSingleOnly(string PropertyNameForBulks, Type ReportType, string ButtonTitle, ParameterMap ParameterMap, bool IsUnofficial = false)
        {
            var finalMap = ParameterMap ?? new ParameterMap();
            finalMap.Add(PropertyNameForBulks, "BulkCandidates");

            var finalDict = new ParameterDictionary();
            finalDict.AddTo("Report", ReportType.GetFullName());
            finalDict.AddTo("IsUnofficial", IsUnofficial);

            return new ViewLinkConfiguration
            {
                ViewName = typeof(DevExpressReportViewerView),
                Command = "DEVEXPRESS",
                Launch = LaunchConfiguration.Window,
                Label = LabelConfiguration.TextAndIcon(ButtonTitle, "tw-icon-print"),
                Parameters = finalDict,
                ParameterMapping = finalMap,
                SendModifiers = true,
                Selection = SelectionConfiguration.RequiredAndEnableOn()
            };
        }

        /// <summary>
        /// Like LaunchReport with multi-select on, but with the fixed print icon and without an
        /// IsUnofficial parameter.
        /// </summary>
        public static ViewLinkConfiguration LaunchReportWithMulti(string PropertyNameForBulks, Type ReportType, string ButtonTitle, ParameterMap ParameterMap = null)
        {
            var finalMap = ParameterMap ?? new ParameterMap();
            finalMap.Add(PropertyNameForBulks, "BulkCandidates");

            return new ViewLinkConfiguration
            {
                ViewName = typeof(DevExpressReportViewerView),
                Command = "DEVEXPRESS",
                Launch = LaunchConfiguration.Window,
                Label = LabelConfiguration.TextAndIcon(ButtonTitle, "tw-icon-print"),
                Parameters = new ParameterDictionary().AddTo("Report", ReportType.GetFullName()),
                ParameterMapping = finalMap,
                SendModifiers = true,
                Selection = SelectionConfiguration.RequiredAndEnableOnWithMulti()
            };
        }

        /// <summary>
        /// Matches LaunchReportWithMulti but takes the icon from the caller and sets
        /// CanAcceptSelectAll.
        /// </summary>
        public static ViewLinkConfiguration LaunchReportAllowAll(string PropertyNameForBulks, Type ReportType, string ButtonTitle, string ButtonIconSet, ParameterMap ParameterMap = null)
        {
            var finalMap = ParameterMap ?? new ParameterMap();
            finalMap.Add(PropertyNameForBulks, "BulkCandidates");

            return new ViewLinkConfiguration
            {
                ViewName = typeof(DevExpressReportViewerView),
                Command = "DEVEXPRESS",
                Launch = LaunchConfiguration.Window,
                Label = LabelConfiguration.TextAndIcon(ButtonTitle, ButtonIconSet),
                Parameters = new ParameterDictionary().AddTo("Report", ReportType.GetFullName()),
                ParameterMapping = finalMap,
                SendModifiers = true,
                Selection = SelectionConfiguration.RequiredAndEnableOnWithMulti(),
                CanAcceptSelectAll = true
            };
        }
    }
}
