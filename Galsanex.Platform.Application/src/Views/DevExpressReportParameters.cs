/*
 * Describes report parameters as a view configuration and says how to fetch and lay them out.
 * DevExpressReportParameters declares one row per parameter as data-field properties, each with
 * attributes for label, search, sort, default and length. Its Grid state runs a lambda that reads
 * ReportType and ReportParameterTemplateID from the call's parameters and asks Report.App for the
 * matching metadata items. PopulatedList then shows those items as a list form over a chosen
 * subset of the fields. ExportReportParameters hides both members with `new`, keeping the same
 * fetch but using a narrower form.
 */
using System;
using System.Collections.Generic;

using Galsanex.Common.Lib;

using Galsanex.Common.Lib.Application;

using Galsanex.Common.Admin.Views;

namespace Galsanex.Platform.Application.Views
{
    /// <summary>
    /// Audit properties are marked Disabled, and Created and Modified default to DATE_NOW. Of the
    /// data-field properties, only the four audit ones are left out of PopulatedList's field names.
    /// </summary>
    public class DevExpressReportParameters : ViewConfiguration 
    {

        [NiceName("Title")]
        [DataField]
        [Searchable]
        [Sortable]
        [NewValue("")]
        [Length(0, 100)]
        public string Title { get; set; }

        [NiceName("Key")]
        [DataField]
        [Searchable]
        [Sortable]
        [NewValue("")]
        [Length(0, 50)]
        public string Key { get; set; }

        [NiceName("HelpText")]
        [DataField]
        [Searchable]
        [Sortable]
        [NewValue("")]
        public string HelpText { get; set; }

        /// <summary>
        /// Unlike the other text fields, this one carries only DataField: no label, search, sort,
        /// default or length attribute.
        /// </summary>
        [DataField]
        public string AdditionalText { get; set; }

        [NiceName("Type")]
        [DataField]
        [Searchable]
        [Sortable]
        [NewValue("")]
        [Length(0, 50)]
        public string Type { get; set; }

        [NiceName("Custom Drop-Down List")]
        [DataField]
        [Length(0, 255)]
        public string PickListType { get; set; }

        [NiceName("Is Required")]
        [DataField]
        [Sortable]
        [NewValue(false)]
        public bool IsRequired { get; set; }


        [NiceName("Order")]
        [DataField]
        [Sortable]
        public int Order { get; set; }

        /// <summary>
        /// Typed as object, so a single property can hold a parameter value of any type.
        /// </summary>
        [DataField]
        [DoNotEncode]
        public object Value { get; set; }

        [NiceName("Created")]
        [DataField]
        [Sortable]
        [Disabled]
        [NewValue(NewValue.SpecialValue.DATE_NOW)]
        public DateTime Created { get; set; }

        [NiceName("Created By")]
        [DataField]
        [Disabled]
        public Guid CreatedBy { get; set; }

        [NiceName("Modified")]
        [DataField]
        [Sortable]
        [Disabled]
        [NewValue(NewValue.SpecialValue.DATE_NOW)]
        public DateTime Modified { get; set; }

        [NiceName("Modified By")]
        [DataField]
        [Disabled]
        public Guid ModifiedBy { get; set; }

        [DataField]
        public List<PickListItem> PickListItems { get; set; }

        [DataField]
        public string DynamicPickListPropertyName { get; set; }

        [DataField]
        public bool ForceToJIT { get; set; }

        [DataField]
        public DataAwareChangeConfiguration DataAwareness { get; set; }

        /// <summary>
        /// Each read of Grid builds a new StateConfiguration, so changing the returned object
        /// doesn't affect later reads.
        /// </summary>
        public StateConfiguration Grid
        {
            get
            {
                return new StateConfiguration()
                {
                    Command = "GRID",
                    LayoutCommand = "LIST",
                    Mask = "Loading...",
                    Method = Galsanex.Common.Admin.Views.MethodConfiguration.LambdaMethod(p => {
                        // GetValueOr falls back to null when a key is absent, so a missing
                        // ReportType and a missing template ID are both handled without throwing.
                        var reportType = p.GetValueOr<string>("ReportType", null);
                        var reportParameterGuid = p.GetValueOr<Guid?>("ReportParameterTemplateID", null);
                        // An empty or missing ReportType makes the lambda return null, and any
                        // template ID is ignored. For example, ReportType "" with a valid GUID
                        // still yields null.
                        if (!string.IsNullOrEmpty(reportType))
                        {
                            // The template ID is passed on as a nullable Guid and may be null when
                            // the caller didn't supply one.
                            return Report.App.GetDevExpressReportParametersAsMetaDataItems(reportType, reportParameterGuid);
                        }
                        return null;
                    }),
                    AppendResultAsComponents = true
                };
            }
        }

        /// <summary>
        /// Typed as LayoutConfiguration but built as a FormConfiguration. The DataFields entries
        /// are string names that must match property names on this class, so renaming a property
        /// needs the matching string changed here.
        /// </summary>
        public LayoutConfiguration PopulatedList
        {
            get
            {
                return new FormConfiguration()
                {
                    LayoutCommand = "LIST",
                    CssClass = "tw-devexpressreport-wrapper",
                    IgnoreDirty = true,
                    Size = new SizeConfiguration()
                    {
                        Anchor = 95,
                        AutoHeight = true
                    },
                    Padding = 5,
                    EmptyDatasetText = "Please select a report...",
                    DataFields = new List<string>(){
                        "Title",
                        "Key",
                        "HelpText",
                        "Type",
                        "PickListType",
                        "IsRequired",
                        "Order",
                        "PickListItems",
                        "Value",
                        "DataAwareness",
                        "DynamicPickListPropertyName",
                        "ForceToJIT",
                        "AdditionalText"
                    }
                };
            }
        }

    }

    /// <summary>
    /// Inherits every data-field property unchanged and only hides the two layout members.
    /// </summary>
    public class ExportReportParameters : DevExpressReportParameters
    {
        /// <summary>
        /// Because this uses `new` and not an override, code that reads Grid through a
        /// DevExpressReportParameters-typed reference gets the base version. The body here matches
        /// the base.
        /// </summary>
        public new StateConfiguration Grid
        {
            get
            {
                return new StateConfiguration()
                {
                    Command = "GRID",
                    LayoutCommand = "LIST",
                    Mask = "Loading...",
                    Method = Galsanex.Common.Admin.Views.MethodConfiguration.LambdaMethod(p => {
                        var reportType = p.GetValueOr<string>("ReportType", null);
                        var reportParameterGuid = p.GetValueOr<Guid?>("ReportParameterTemplateID", null);
                        if (!string.IsNullOrEmpty(reportType))
                        {
                            return Report.App.GetDevExpressReportParametersAsMetaDataItems(reportType, reportParameterGuid);
                        }
                        return null;
                    }),
                    AppendResultAsComponents = true
                };
            }
        }

        /// <summary>
        /// Differs from the base in two ways: it has no CssClass, and it lists 11 fields, leaving
        /// out ForceToJIT and AdditionalText.
        /// </summary>
        public new LayoutConfiguration PopulatedList
        {
            get
            {
                return new FormConfiguration()
                {
                    LayoutCommand = "LIST",
                    IgnoreDirty = true,
                    Size = new SizeConfiguration()
                    {
                        Anchor = 95,
                        AutoHeight = true
                    },
                    Padding = 5,
                    EmptyDatasetText = "Please select a report...",
                    DataFields = new List<string>(){
                        "Title",
                        "Key",
                        "HelpText",
                        "Type",
                        "PickListType",
                        "IsRequired",
                        "Order",
                        "PickListItems",
                        "Value",
                        "DataAwareness",
                        "DynamicPickListPropertyName"
                    }
                };
            }
        }
    }

}
