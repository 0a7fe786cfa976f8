/*
 * Loads DevExpress XtraReport documents, either from stored layouts keyed by a GUID or from
 * compiled report types found by name. It configures them from a caller's ParameterDictionary and
 * turns them into PDF bytes, zip archives of PDFs, Excel bytes or published documents. Every run
 * path goes through LoadReport and then a setup method that copies hidden defaults, stylesheet,
 * bulk candidates, parameter values, the four filters and query modifiers onto a
 * DevExpressReportWrapper. Reports that do not derive from that wrapper make the setup methods
 * return null. Several paths write into the caller's dictionary rather than a copy, so keys such
 * as hidden parameter values, EnrollmentID and DonorProfileID stay changed after the call.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Transactions;
using System.Web;
using DevExpress.XtraReports.Parameters;
using DevExpress.XtraReports.UI;
using Galsanex.Common.Admin.Views;
using Galsanex.Common.Excel.Lib;
using Galsanex.Common.Lib;
using Galsanex.Common.Lib.Application;
using Galsanex.Common.Lib.Helpers;
using Galsanex.Common.Lib.Linq;
using Galsanex.Common.Lib.Serialization;
using Galsanex.Common.Lib.Validation;
using Galsanex.Platform.Application;
using Galsanex.Platform.Application.Reporting;
using Galsanex.Platform.Application.Reporting.ReportDatasources;
using Galsanex.Platform.Application.Reporting.ReportDatasources.DonationReports;

namespace Galsanex.Platform.Application.Reporting
{
    /// <summary>
    /// Holds no fields, so its static methods pass state to each other only through the wrapper
    /// objects and parameter dictionaries they hand along.
    /// </summary>
    public static class DevExpressReportHelper
    {
        /// <summary>
        /// Key in the caller's ParameterDictionary. Its string value names a .repss stylesheet
        /// under ~/client-assets/reportstyles.
        /// </summary>
        public const String STYLESHEET_PROPERTYNAME_MARKER = "Stylesheet";
        /// <summary>
        /// Key whose value, a List&lt;ParameterDictionary&gt;, is passed as-is to the wrapper's
        /// BulkActionCandidates. A missing key sets that property to null.
        /// </summary>
        public const String BULK_CANDIDATES_MARKER = "BulkCandidates";
        #region Functions

        /// <summary>
        /// Resolves reportName in two ways. It is first tried as the GUID of a stored report whose
        /// layout bytes are deserialized. Failing that, it is treated as a type name and a compiled
        /// report is instantiated. IsCustomReport reports which way succeeded.
        /// </summary>
        public static XtraReport LoadReport(String reportName, out Boolean IsCustomReport)
        {
            // Set before any return, so callers see false on every path except a successful
            // stored-layout load.
            IsCustomReport = false;
            if (String.IsNullOrEmpty(reportName)) return null;

            try
            {
                // new Guid throws FormatException for type names, and the empty catch below turns
                // that into a fall-through to the type lookup. Any other exception in this block,
                // such as one from FromStream, falls through the same way.
                Guid ReportID = new Guid(reportName);
                var report = Report.App.Get(ReportID);

                // A well-formed GUID with no stored record returns null here and never reaches the
                // type lookup.
                if (report != null)
                {
                    // FromStream finishes reading the layout before the using block disposes the
                    // stream, so returning from inside the block hands back a complete report.
                    using (MemoryStream layoutStream = new MemoryStream(report.LayoutData.ToArray()))
                    {
                        IsCustomReport = true;
                        return XtraReport.FromStream(layoutStream, true);
                    }
                }
                else
                    return null;
            }
            catch
            {

            }

            // Type.GetType resolves assembly-qualified names and names of types in the calling
            // assembly or mscorlib. Other names return null and go on to the assembly scan.
            var reportType = Type.GetType(reportName);

            // Walks every non-dynamic loaded assembly and matches on GetFullName plus
            // assignability to XtraReport. The first match wins, so equal full names in two
            // assemblies resolve by the order the assemblies are listed.
            if (reportType == null)
                reportType = AppDomain.CurrentDomain
                              .GetAssemblies().Where(x => !x.IsDynamic).SelectMany(x => x.GetTypes())
                              .FirstOrDefault(x => x.GetFullName() == reportName && typeof(XtraReport).IsAssignableFrom(x));

            // Repeats the assignability check because Type.GetType can return any class. A
            // non-report type gives null rather than a failed cast.
            if (reportType == null || !typeof(XtraReport).IsAssignableFrom(reportType))
                return null;

            // Needs a public parameterless constructor. IsCustomReport stays false for compiled
            // reports.
            return Activator.CreateInstance(reportType) as XtraReport;
        }

        /// <summary>
        /// Stores designer layout bytes. When reportName is the GUID of an existing stored report,
        /// its layout is replaced in place. Otherwise reportName is treated as a compiled report
        /// type and the layout is saved under id_if_new, either over the record with that ID or as
        /// a new record based on that type.
        /// </summary>
        public static void SaveReportLayout(String reportName, byte[] LayoutData, String id_if_new)
        {
            try
            {
                // A non-GUID name throws here. A GUID without a record throws at the LayoutData
                // assignment on the null result. Both cases land in the catch and take the
                // save-under-id_if_new path.
                Guid ReportID = new Guid(reportName);
                var report = Report.App.Get(ReportID);
                report.LayoutData = LayoutData;
                Report.App.Update(report);
            }
            catch
            {
                Boolean IsCustomReport = false;
                // The loaded instance is used only to name the new record, through NiceReportTitle
                // and its class name.
                var reportDoc = DevExpressReportHelper.LoadReport(reportName, out IsCustomReport);
                var wrappedReport = reportDoc as DevExpressReportWrapper;
                // id_if_new must be a GUID string; otherwise this throws out of the catch to the
                // caller.
                Guid ReportID = new Guid(id_if_new);
                var report = Report.App.Get(ReportID);

                // Saving the same built-in report again with the same id_if_new updates the
                // earlier saved copy rather than adding another record.
                if (report != null)
                {
                    report.LayoutData = LayoutData;
                    var res = Report.App.Update(report);
                }
                else
                {

                    var newReport = Report.App.New();
                    newReport.ReportID = ReportID;

                    if (wrappedReport != null)
                        newReport.Title = wrappedReport.NiceReportTitle;

                    // Falls back to the class name passed through GetNicePropertyName when the
                    // wrapper has no NiceReportTitle or the report is a plain XtraReport.
                    if (string.IsNullOrEmpty(newReport.Title))
                        newReport.Title = reportDoc.GetType().Name.GetNicePropertyName();

                    // Applied after the title source is chosen, so whichever title won is made
                    // unique against existing report titles.
                    newReport.Title = Report.App.MakeUniqueTitleFor(newReport.Title);
                    // Records the type name that was passed in, next to a display form of its
                    // class name.
                    newReport.BasedOnReportType = reportName;
                    newReport.BasedOnNiceName = reportDoc.GetType().Name.GetNicePropertyName();
                    newReport.LayoutData = LayoutData;
                    // CurrentUserID.Value throws InvalidOperationException when it has no value,
                    // so this path needs a signed-in user.
                    newReport.UserID = PermissionHelper.CurrentUserID.Value;
                    var res = Report.App.Update(newReport);
                }
            }
        }

        /// <summary>
        /// Removes the fromDesigner=true marker from a redirect URL, together with a ? left
        /// dangling at the end. Example: page.aspx?fromDesigner=true becomes page.aspx? after
        /// Replace and page.aspx after the trim. With encode true, both strings are first passed
        /// through HttpUtility.UrlEncode, so only their encoded forms are matched.
        /// </summary>
        public static String CleanUrl(String redirectUrl, Boolean encode)
        {
            // strip from the redirect url
            String _marker = "fromDesigner=true";
            String _paramsDelimiter = "?";

            if (encode)
            {
                _marker = HttpUtility.UrlEncode(_marker);
                _paramsDelimiter = HttpUtility.UrlEncode(_paramsDelimiter);
            }

            // Replace removes every occurrence of the marker, not just the first. A null
            // redirectUrl throws here.
            String cleanUrl = redirectUrl.Replace(_marker, "");

            // Only a delimiter at the very end is trimmed; a ? followed by other text stays.
            if (cleanUrl.EndsWith(_paramsDelimiter))
                cleanUrl = cleanUrl.Substring(0, cleanUrl.Length - _paramsDelimiter.Length);

            return cleanUrl;
        }

        /// <summary>
        /// Copies each report parameter's value onto the public property of ApplyTo with the same
        /// name, coerced to that property's type, and returns the same ApplyTo instance. Parameters
        /// without a matching property are skipped. A null collection returns ApplyTo untouched.
        /// </summary>
        public static Object FillFromReportParameters(ParameterCollection ReportParameters, Object ApplyTo)
        {
            if (ReportParameters != null)
            {
                // ApplyTo must be non-null whenever parameters are supplied, because its runtime
                // type drives the property lookup.
                var targetType = ApplyTo.GetType();

                foreach (var param in ReportParameters)
                {
                    var paramName = param.Name;
                    // GetProperty is case-sensitive and sees only public properties, so a
                    // parameter named startDate does not fill StartDate.
                    var pi = targetType.GetProperty(paramName);

                    // if entity (or dataitem) has same prop, set it to whatever is in the report parameters
                    if (pi != null)
                    {
                        // Coercion comes first because the parameter may hold its value as a
                        // different type than the property. Reflection's SetValue throws on such a
                        // mismatch.
                        Object coerced = CoerceData.Coerce(pi.PropertyType, param.Value, pi.Name);
                        pi.SetValue(ApplyTo, coerced, null);
                    }
                }
            }

            return ApplyTo;
        }

        public static DevExpressReportWrapper SetupAndPrepareReportForRun(String ReportTypeOrReportID, ParameterDictionary ReportParameters)
        {
            String StyleSheetNameOverride = null;
            Boolean customReport = false;
            var reportDoc = DevExpressReportHelper.LoadReport(ReportTypeOrReportID, out customReport);
            var wrappedReport = reportDoc as DevExpressReportWrapper;

            if (wrappedReport != null)
            {
                List<String> hidden = wrappedReport.Hidden;
                Dictionary<String, Object> initialValues = wrappedReport.InitialValues;

                // have to do this b4 SetupParameters to make sure any setup depending on the parameters works
                if (hidden != null && hidden.Count > 0 && initialValues != null && initialValues.Count > 0)
                {
                    // Hidden parameters always take their designer initial value, because the
                    // caller's entry is overwritten in the caller's own dictionary. Example:
                    // Hidden [Status] with InitialValues {Status: Active} turns a caller's
                    // Status=Closed into Status=Active.
                    foreach (var key in hidden)
                    {
                        if (initialValues.ContainsKey(key))
                        {
                            var defval = initialValues[key];
                            ReportParameters[key] = defval;
                        }
                    }
                }

                // Assigned after the hidden defaults, so the wrapper sees the dictionary with them
                // applied.
                wrappedReport.ParametersFromCaller = ReportParameters;
                StyleSheetNameOverride = ReportParameters.GetValueOr(DevExpressReportHelper.STYLESHEET_PROPERTYNAME_MARKER, (String)null);

                if (!String.IsNullOrEmpty(StyleSheetNameOverride))
                {
                    // HttpContext.Current must be non-null whenever a stylesheet name is given.
                    // Example: the name Corporate maps
                    // ~/client-assets/reportstyles/Corporate.repss to a physical path.
                    String styleSheetPath = HttpContext.Current.Server.MapPath("~/client-assets/reportstyles/" + StyleSheetNameOverride + ".repss");

                    // A name with no matching file leaves StyleSheetPath unchanged, without an
                    // error.
                    if (File.Exists(styleSheetPath))
                    {
                        wrappedReport.StyleSheetPath = styleSheetPath;
                    }
                }

                var reportCandidates = ReportParameters.GetValueOr(DevExpressReportHelper.BULK_CANDIDATES_MARKER, (List<ParameterDictionary>)null);
                wrappedReport.BulkActionCandidates = reportCandidates;

                var datasource = wrappedReport.ReportDatasource;

                // A report with no designed parameters gets one parameter per public property of
                // the datasource's parameters object. Each is valued from the caller's dictionary
                // by exact key, or null if the key is absent. In this branch the four filter keys
                // and other caller values are not copied onto the wrapper's properties or
                // Parameters.
                if (wrappedReport.Parameters.Count == 0 && datasource != null)
                {
                    var paramsObject = datasource.GetParametersObject();
                    var newParameters = new DevExpress.XtraReports.Parameters.ParameterCollection();

                    foreach (var propInfo in paramsObject.GetType().GetProperties())
                    {
                        var propName = propInfo.Name;

                        newParameters.Add(new DevExpress.XtraReports.Parameters.Parameter()
                        {
                            Name = propName,
                            Value = ReportParameters.ContainsKey(propName) ? ReportParameters[propName] : null,
                            Type = propInfo.PropertyType
                        });
                    }

                    // The new collection goes to AutoParameters; nothing is added to the wrapper's
                    // Parameters collection here.
                    wrappedReport.AutoParameters = newParameters;
                }
                else
                {
                    {
                        // Four reserved keys carry filter objects. The as casts turn a value of
                        // the wrong type into null instead of throwing. Every other key sets the
                        // value of the report parameter with that name, and keys with no such
                        // parameter change nothing.
                        foreach (var param in ReportParameters)
                        {
                            if (param.Key == "PrimarySystemFilter")
                            {
                                wrappedReport.PrimarySystemFilter = ReportParameters[param.Key] as ReportSystemFilterConfig;
                            }
                            else if (param.Key == "PrimaryCustomFilter")
                            {
                                wrappedReport.PrimaryCustomFilter = ReportParameters[param.Key] as ReportCustomFilterConfig;
                            }
                            else if (param.Key == "SecondarySystemFilter")
                            {
                                wrappedReport.SecondarySystemFilter = ReportParameters[param.Key] as ReportSystemFilterConfig;
                            }
                            else if (param.Key == "SecondaryCustomFilter")
                            {
                                wrappedReport.SecondaryCustomFilter = ReportParameters[param.Key] as ReportCustomFilterConfig;
                            }
                            else
                            {
                                // The value is assigned as-is, without the type coercion that
                                // FillFromReportParameters applies.
                                var docParam = wrappedReport.Parameters[param.Key];

                                if (docParam != null)
                                    docParam.Value = param.Value;
                            }
                        }
                    }
                }

                // Modifiers end up null unless the caller passes a QueryModifierConfiguration
                // under Modifiers that yields a token. The assignment further down then sets the
                // wrapper's Modifiers to that null.
                QueryModifier modifierApplied_Override = null;
                QueryModifierConfiguration modifierConfig = ReportParameters.GetValueOr<QueryModifierConfiguration>("Modifiers", null);

                if (modifierConfig != null)
                {
                    modifierApplied_Override = modifierConfig.GetModifierTokenFrom();

                    if (modifierApplied_Override != null)
                    {
                        // - need to make sure the searches of the contextual report will match what comes from the view, since there may have been custom cols and different pascalsplits applied.
                        String fromViewString = ReportParameters.GetValueOr<String>("FromView", null);

                        if (!String.IsNullOrEmpty(fromViewString))
                        {
                            ViewConfiguration view = null;
                            StateConfiguration state = null;
                            LayoutConfiguration layout = null;
                            // Only the parsed view and layout are used below; the state output
                            // plays no further part.
                            ViewConfiguration.ParseFromView(fromViewString, out view, out state, out layout);

                            // Replaces the token with one whose searches are rewritten against the
                            // parsed view and layout.
                            modifierApplied_Override = ActionRequestConfiguration.AdjustSearches(modifierConfig, modifierApplied_Override, view, layout);
                            // this paging could be outdated, its a paging choice from the datlist UI
                            modifierApplied_Override.Paging = null;
                        }
                    }
                }

                wrappedReport.Modifiers = modifierApplied_Override;

                // Every value has already been set from the caller, and hiding the parameters
                // keeps the DevExpress parameter panel from prompting for them again.
                if (wrappedReport.Parameters != null && wrappedReport.Parameters.Count > 0)
                {
                    foreach (var prm in wrappedReport.Parameters)
                        prm.Visible = false;
                }
            }

            return wrappedReport;
        }

        /// <summary>
        /// Runs the same load and setup sequence as SetupAndPrepareReportForRun on the loaded
        /// wrapper, step for step, including the writes of hidden defaults into the caller's
        /// dictionary.
        /// </summary>
        public static List<DevExpressReportWrapper> SetupAndPrepareReportForRunZipPDF(String ReportTypeOrReportID, ParameterDictionary ReportParameters)
        {
            String StyleSheetNameOverride = null;
            Boolean customReport = false;
            var reportDoc = DevExpressReportHelper.LoadReport(ReportTypeOrReportID, out customReport);
            var wrappedReport = reportDoc as DevExpressReportWrapper;
            var listOfReports = new List<DevExpressReportWrapper>();

            if (wrappedReport != null)
            {
                List<String> hidden = wrappedReport.Hidden;
                Dictionary<String, Object> initialValues = wrappedReport.InitialValues;

                // have to do this b4 SetupParameters to make sure any setup depending on the parameters works
                if (hidden != null && hidden.Count > 0 && initialValues != null && initialValues.Count > 0)
                {
                    // Hidden keys that have an initial value replace the caller's entry, as in
                    // SetupAndPrepareReportForRun.
                    foreach (var key in hidden)
                    {
                        if (initialValues.ContainsKey(key))
                        {
                            var defval = initialValues[key];
                            ReportParameters[key] = defval;
                        }
                    }
                }

                wrappedReport.ParametersFromCaller = ReportParameters;
                StyleSheetNameOverride = ReportParameters.GetValueOr(DevExpressReportHelper.STYLESHEET_PROPERTYNAME_MARKER, (String)null);

                if (!String.IsNullOrEmpty(StyleSheetNameOverride))
                {
                    // Needs HttpContext.Current when a stylesheet name is given; a missing .repss
                    // file leaves StyleSheetPath unchanged.
                    String styleSheetPath = HttpContext.Current.Server.MapPath("~/client-assets/reportstyles/" + StyleSheetNameOverride + ".repss");

                    if (File.Exists(styleSheetPath))
                    {
                        wrappedReport.StyleSheetPath = styleSheetPath;
                    }
                }

                var reportCandidates = ReportParameters.GetValueOr(DevExpressReportHelper.BULK_CANDIDATES_MARKER, (List<ParameterDictionary>)null);
                wrappedReport.BulkActionCandidates = reportCandidates;

                var datasource = wrappedReport.ReportDatasource;

                if (wrappedReport.Parameters.Count == 0 && datasource != null)
                {
                    var paramsObject = datasource.GetParametersObject();
                    var newParameters = new DevExpress.XtraReports.Parameters.ParameterCollection();

                    foreach (var propInfo in paramsObject.GetType().GetProperties())
                    {
                        var propName = propInfo.Name;

                        newParameters.Add(new DevExpress.XtraReports.Parameters.Parameter()
                        {
                            Name = propName,
                            Value = ReportParameters.ContainsKey(propName) ? ReportParameters[propName] : null,
                            Type = propInfo.PropertyType
                        });
                    }

                    wrappedReport.AutoParameters = newParameters;
                }
                else
                {
                    {
                        // Reserved filter keys go to the four filter properties; other keys set a
                        // same-named report parameter if one exists.
                        foreach (var param in ReportParameters)
                        {
                            if (param.Key == "PrimarySystemFilter")
                            {
                                wrappedReport.PrimarySystemFilter = ReportParameters[param.Key] as ReportSystemFilterConfig;
                            }
                            else if (param.Key == "PrimaryCustomFilter")
                            {
                                wrappedReport.PrimaryCustomFilter = ReportParameters[param.Key] as ReportCustomFilterConfig;
                            }
                            else if (param.Key == "SecondarySystemFilter")
                            {
                                wrappedReport.SecondarySystemFilter = ReportParameters[param.Key] as ReportSystemFilterConfig;
                            }
                            else if (param.Key == "SecondaryCustomFilter")
                            {
                                wrappedReport.SecondaryCustomFilter = ReportParameters[param.Key] as ReportCustomFilterConfig;
                            }
                            else
                            {
                                var docParam = wrappedReport.Parameters[param.Key];

                                if (docParam != null)
                                    docParam.Value = param.Value;
                            }
                        }
                    }
                }

                QueryModifier modifierApplied_Override = null;
                // The Modifiers and FromView handling matches SetupAndPrepareReportForRun,
                // including clearing Paging on the adjusted token.
                QueryModifierConfiguration modifierConfig = ReportParameters.GetValueOr<QueryModifierConfiguration>("Modifiers", null);

                if (modifierConfig != null)
                {
                    modifierApplied_Override = modifierConfig.GetModifierTokenFrom();

                    if (modifierApplied_Override != null)
                    {
                        // - need to make sure the searches of the contextual report will match what comes from the view, since there may have been custom cols and different pascalsplits applied.
                        String fromViewString = ReportParameters.GetValueOr<String>("FromView", null);

                        if (!String.IsNullOrEmpty(fromViewString))
                        {
                            ViewConfiguration view = null;
                            StateConfiguration state = null;
                            LayoutConfiguration layout = null;
                            ViewConfiguration.ParseFromView(fromViewString, out view, out state, out layout);

                            modifierApplied_Override = ActionRequestConfiguration.AdjustSearches(modifierConfig, modifierApplied_Override, view, layout);
                            // this paging could be outdated, its a paging choice from the datlist UI
                            modifierApplied_Override.Paging = null;
                        }
                    }
                }

                wrappedReport.Modifiers = modifierApplied_Override;

                if (wrappedReport.Parameters != null && wrappedReport.Parameters.Count > 0)
                {
                    foreach (var prm in wrappedReport.Parameters)
                        prm.Visible = false;
                }
            }

            return null;
        }

        public static DevExpressReportWrapper SetupGetReportDataForExcel(String ReportTypeOrReportID, ParameterDictionary ReportParameters)
        {
            String StyleSheetNameOverride = null;
            Boolean customReport = false;
            var reportDoc = DevExpressReportHelper.LoadReport(ReportTypeOrReportID, out customReport);
            var wrappedReport = reportDoc as DevExpressReportWrapper;

            if (wrappedReport != null)
            {
                var validation = wrappedReport.Validate(ReportParameters);

                if (!validation.WasSuccessful)
                {
                    // Only the first entry of ExceptionsWarningsAndFatals is reported. Example:
                    // PropertyCode StartDate with message "is required" yields "StartDate: is
                    // required". An empty PropertyCode yields just the message.
                    var firstError = validation.ExceptionsWarningsAndFatals[0];
                    var message = String.IsNullOrEmpty(firstError.PropertyCode) ?
                        firstError.Message :
                        String.Format("{0}: {1}", firstError.PropertyCode, firstError.Message);

                    // A plain Exception carries the message to the caller but no typed validation
                    // result.
                    throw new Exception(message);
                }

                wrappedReport.ParametersFromCaller = ReportParameters;

                var reportCandidates = ReportParameters.GetValueOr(DevExpressReportHelper.BULK_CANDIDATES_MARKER, (List<ParameterDictionary>)null);
                wrappedReport.BulkActionCandidates = reportCandidates;

                var datasource = wrappedReport.ReportDatasource;

                {
                    // Reserved filter keys fill the four filter properties through as casts. Any
                    // other key sets the value of a report parameter of the same name, if the
                    // report has one.
                    foreach (var param in ReportParameters)
                    {
                        if (param.Key == "PrimarySystemFilter")
                        {
                            wrappedReport.PrimarySystemFilter = ReportParameters[param.Key] as ReportSystemFilterConfig;
                        }
                        else if (param.Key == "PrimaryCustomFilter")
                        {
                            wrappedReport.PrimaryCustomFilter = ReportParameters[param.Key] as ReportCustomFilterConfig;
                        }
                        else if (param.Key == "SecondarySystemFilter")
                        {
                            wrappedReport.SecondarySystemFilter = ReportParameters[param.Key] as ReportSystemFilterConfig;
                        }
                        else if (param.Key == "SecondaryCustomFilter")
                        {
                            wrappedReport.SecondaryCustomFilter = ReportParameters[param.Key] as ReportCustomFilterConfig;
                        }
                        else
                        {
                            var docParam = wrappedReport.Parameters[param.Key];

                            if (docParam != null)
                                docParam.Value = param.Value;
                        }
                    }
                }

                QueryModifier modifierApplied_Override = null;
                QueryModifierConfiguration modifierConfig = ReportParameters.GetValueOr<QueryModifierConfiguration>("Modifiers", null);

                if (modifierConfig != null)
                {
                    modifierApplied_Override = modifierConfig.GetModifierTokenFrom();

                    // When a FromView string is also present, the searches are rewritten against
                    // that view's layout and paging is cleared.
                    if (modifierApplied_Override != null)
                    {
                        // - need to make sure the searches of the contextual report will match what comes from the view, since there may have been custom cols and different pascalsplits applied.
                        String fromViewString = ReportParameters.GetValueOr<String>("FromView", null);

                        if (!String.IsNullOrEmpty(fromViewString))
                        {
                            ViewConfiguration view = null;
                            StateConfiguration state = null;
                            LayoutConfiguration layout = null;
                            ViewConfiguration.ParseFromView(fromViewString, out view, out state, out layout);

                            modifierApplied_Override = ActionRequestConfiguration.AdjustSearches(modifierConfig, modifierApplied_Override, view, layout);
                            // this paging could be outdated, its a paging choice from the datlist UI
                            modifierApplied_Override.Paging = null;
                        }
                    }
                }

                wrappedReport.Modifiers = modifierApplied_Override;

                if (wrappedReport.Parameters != null && wrappedReport.Parameters.Count > 0)
                {
                    foreach (var prm in wrappedReport.Parameters)
                        prm.Visible = false;
                }
            }

            return wrappedReport;
        }

        /// <summary>
        /// Returns bytes of a PDF document representing the data/filters in the report document or null if
        /// the data could not be loaded.
        /// </summary>
        /// <param name="ReportTypeNameOrReportID">Can be the guid of a userdesigned report OR the assembly qualified name of a Reports.PreBuilt</param>
        /// <param name="ReportParameters">If the first parameter is GUID you do not need to include ReportType in this collection, otherwise you must supply ReportType.</param>
        /// <returns>Byte array or Null if the report could not be created.</returns>
        public static byte[] RunReportandReturnZipofPDF(String ReportTypeNameOrReportID, ParameterDictionary ReportParameters)
        {
            // Setup runs before CreateDocument so that filters and parameter values are on the
            // wrapper when the pages are built. A null from setup means the report could not be
            // loaded as a wrapper.
            var report = SetupAndPrepareReportForRun(ReportTypeNameOrReportID, ReportParameters);

            if (report == null)
                return null;

            report.CreateDocument();

            return GetPDFBytes(report);
        }

        /// <summary>
        /// Returns bytes of a PDF document representing the data/filters in the report document or null if
        /// the data could not be loaded.
        /// </summary>
        /// <param name="ReportTypeNameOrReportID">Can be the guid of a userdesigned report OR the assembly qualified name of a Reports.PreBuilt</param>
        /// <param name="ReportParameters">If the first parameter is GUID you do not need to include ReportType in this collection, otherwise you must supply ReportType.</param>
        /// <returns>Byte array or Null if the report could not be created.</returns>
        public static byte[] RunReportAndReturnPDF(String ReportTypeNameOrReportID, ParameterDictionary ReportParameters)
        {
            // All optional keys are read up front. The combination present picks one of four
            // outputs, tried in order: a zip per term and program, a zip per donor over a donation
            // date range, a one-entry zip for a single enrollment, or a single unzipped PDF.
            var termID = ReportParameters.GetValueOr<Guid?>("TermID", null);
            var assessmentPeriodID = ReportParameters.GetValueOr<Guid?>("AssessmentPeriodID", null);
            var programID = ReportParameters.GetValueOr<Guid?>("ProgramID", null);
            var enrollmentID = ReportParameters.GetValueOr<Guid?>("EnrollmentID", null);

            var zipPdfs = ReportParameters.GetValueOr<Boolean>("ZipPDFs", false);
            var donatedOnBeginDate = ReportParameters.GetValueOr<DateTime?>("DonatedOnBeginDate", null);
            var donatedOnEndDate = ReportParameters.GetValueOr<DateTime?>("DonatedOnEndDate", null);

            // This branch requires AssessmentPeriodID, while the enrollment list itself is fetched
            // by TermID and ProgramID alone. A present EnrollmentID skips this branch.
            if (zipPdfs && termID.HasValue && assessmentPeriodID.HasValue && programID.HasValue && !enrollmentID.HasValue)
            {
                // - we're doing a whole assessment period worth of transcripts
                var enrollments = Enrollment.App.GetByTermAndProgram(termID.Value, programID.Value);

                var reportsAndNames = new List<Tuple<DevExpressReportWrapper, String>>();

                var reportFilename = ReportParameters.GetValueOr<String>("ReportFileName", null);

                foreach (var enrollment in enrollments)
                {
                    // newParams is the same dictionary as ReportParameters, not a copy. Each pass
                    // overwrites EnrollmentID in the caller's dictionary, which ends up holding
                    // the last enrollment's ID.
                    var newParams = ReportParameters;
                    newParams["EnrollmentID"] = enrollment.EnrollmentID;
                    var reportGenerating = SetupAndPrepareReportForRun(ReportTypeNameOrReportID, newParams);
                    // Entry names join the enrollment's SearchName with ReportFileName, or with
                    // NiceReportTitle when none was given. Example: S and Transcript give "S -
                    // Transcript", stored as S - Transcript.pdf. The ID must load as a wrapper,
                    // since reportGenerating is read here.
                    var reportName = String.Format("{0} - {1}", enrollment.SearchName, reportFilename ?? reportGenerating.NiceReportTitle);
                    var tuple = new Tuple<DevExpressReportWrapper, String>(reportGenerating, reportName);

                    reportsAndNames.Add(tuple);
                }

                return GetPDFBytesZipped(reportsAndNames);
            }
            else if (zipPdfs && donatedOnBeginDate.HasValue && donatedOnEndDate.HasValue)
            {
                // Pairs come from the tax-receipt query, built from the same dictionary. Item1 is
                // the ID written as DonorProfileID, and Item2 is the name that prefixes the entry.
                var donorProfileIDs = DonationTaxReceiptByDonorProfileQueryVersion2.GetDonorProfileIDsForZipping(ReportParameters);

                var reportsAndNames = new List<Tuple<DevExpressReportWrapper, String>>();

                var reportFilename = ReportParameters.GetValueOr<String>("ReportFileName", null);

                foreach (var donorProfileIDAndName in donorProfileIDs)
                {
                    // Same dictionary as ReportParameters, so DonorProfileID is overwritten in the
                    // caller's dictionary on each pass.
                    var newParams = ReportParameters;
                    newParams["DonorProfileID"] = donorProfileIDAndName.Item1;
                    var reportGenerating = SetupAndPrepareReportForRun(ReportTypeNameOrReportID, newParams);
                    var reportName = String.Format("{0} - {1}", donorProfileIDAndName.Item2, reportFilename ?? reportGenerating.NiceReportTitle);
                    var tuple = new Tuple<DevExpressReportWrapper, String>(reportGenerating, reportName);

                    reportsAndNames.Add(tuple);
                }

                return GetPDFBytesZipped(reportsAndNames);
            }
            else if (zipPdfs && enrollmentID.HasValue)
            {
                var reportsAndNames = new List<Tuple<DevExpressReportWrapper, String>>();

                var reportFilename = ReportParameters.GetValueOr<String>("ReportFileName", null);
                // EnrollmentID must name an existing enrollment, because its SearchName is read
                // straight away. The result is a zip with one entry, named as in the term branch.
                var enrollment = Enrollment.App.GetFull(enrollmentID.Value);
                var newParams = ReportParameters;
                newParams["EnrollmentID"] = enrollment.EnrollmentID;
                var reportGenerating = SetupAndPrepareReportForRun(ReportTypeNameOrReportID, newParams);
                var reportName = String.Format("{0} - {1}", enrollment.SearchName, reportFilename ?? reportGenerating.NiceReportTitle);
                var tuple = new Tuple<DevExpressReportWrapper, String>(reportGenerating, reportName);

                reportsAndNames.Add(tuple);

                return GetPDFBytesZipped(reportsAndNames);
            }

            // Reached when ZipPDFs is false or no zip branch has all its keys present.
            var report = SetupAndPrepareReportForRun(ReportTypeNameOrReportID, ReportParameters);

            if (report == null)
                return null;

            // Builds the pages from the prepared wrapper before GetPDFBytes exports them.
            report.CreateDocument();

            return GetPDFBytes(report);
        }

        /// <summary>
        /// Fetches rows through the report's datasource instead of rendering pages. The wrapper's
        /// four filters and report parameter values are moved onto the datasource and its
        /// parameters object, and the resulting rows feed the wrapper's export builder, which
        /// SimpleExcelCreator turns into file bytes. Validation failures surface as an exception
        /// from setup.
        /// </summary>
        public static byte[] RunReportAndReturnExcel(String ReportTypeNameOrReportID, ParameterDictionary ReportParameters)
        {
            var report = SetupGetReportDataForExcel(ReportTypeNameOrReportID, ReportParameters);

            if (report == null)
                return null;

            // ReportDatasource must be non-null for reports exported this way, because it is used
            // without a check.
            var datasource = report.ReportDatasource;

            // Filter values set during setup are copied onto the datasource before GetData runs.
            datasource.PrimaryCustomFilter = report.PrimaryCustomFilter;
            datasource.PrimarySystemFilter = report.PrimarySystemFilter;
            datasource.SecondaryCustomFilter = report.SecondaryCustomFilter;
            datasource.SecondarySystemFilter = report.SecondarySystemFilter;

            // having complex parameters based on an arbitrary object could create these grids
            var data = DevExpressReportHelper.FillFromReportParameters(report.Parameters, datasource.GetParametersObject());

            // LoadAdditionalData is switched on only when the caller passes it as true and the
            // parameters object has a property of that name; otherwise the object keeps its own
            // value.
            if (ReportParameters.ContainsKey("LoadAdditionalData") &&
                ReportParameters.GetValueOr<Boolean>("LoadAdditionalData", false))
            {
                var prop = data.GetType().GetProperty("LoadAdditionalData");

                if (prop != null)
                    prop.SetValue(data, true);
            }

            var datarows = datasource.GetData(data);

            var excelBuilder = report.GetExportBuilder(datarows);
            var toBytes = SimpleExcelCreator.CreateFromBuilder(excelBuilder);

            return toBytes;
        }

        /// <summary>
        /// Publishes one document per data row. It prepares the report, checks CanPublish, and lets
        /// the report adjust and validate the parameters. It then fetches rows and renders a fresh
        /// single-row report instance for each, handing it to WriteToDisk. Returns the validation
        /// failures if any; otherwise returns success with the first WriteToDisk message or a
        /// count.
        /// </summary>
        public static ValidationResultCollection Publish(String ReportTypeNameOrReportID, ParameterDictionary Parameters)
        {
            var report = SetupAndPrepareReportForRun(ReportTypeNameOrReportID, Parameters);

            // Setup returns null both for a missing report and for one not derived from
            // DevExpressReportWrapper, so either case surfaces as this exception.
            if (report == null)
                throw new Exception("The report could not be created!  Maybe it doesn't extend DevExpressReportWrapper?");

            if (!report.CanPublish)
                throw new Exception("Sorry, but this report does not have the publish capability.  If you believe this is incorrect, be sure CanPublish is returning true.");

            ValidationResultCollection where_col = ValidationResultCollection.Success;

            // The adjusted dictionary replaces Parameters and is what both validation and every
            // WriteToDisk call receive.
            Parameters = report.AdjustReportParametersBeforeWriteToDisk(Parameters);
            // Folds the report's results into the success collection, and the check below stops on
            // any failure.
            where_col += report.Validate(Parameters);

            if (!where_col.WasSuccessful)
                return where_col;

            IReportDatasource datasource = report.ReportDatasource;

            // having complex parameters based on an arbitrary object could create these grids
            var data = datasource.GetParametersObject();
            // The filled object carries the parameter values set during setup into GetData.
            data = DevExpressReportHelper.FillFromReportParameters(report.Parameters, data);

            String Message = "";

            // For now, we resolved the report and headerFunc for writeing to the individual profiles.
            // This makes it possible to write multiple copies of a given report for a profile based on different criteria.
            var docsToPublish = datasource.GetData(data);
            var howMany = 0;

            foreach (var profile in docsToPublish)
            {
                // A new instance of the report's runtime type is built for each row, so every
                // published document is rendered separately. The type needs a public parameterless
                // constructor.
                var individualBased = Activator.CreateInstance(report.GetType()) as DevExpressReportWrapper;

                // Copies values by parameter name from the prepared report. Parameters it lacks
                // keep the new instance's defaults.
                foreach (var param in individualBased.Parameters)
                {
                    var wasChanged = report.Parameters[param.Name];

                    if (wasChanged != null)
                    {
                        param.Value = wasChanged.Value;
                    }
                }

                individualBased.SingleReportOverrideMode = true;
                var newType = profile.GetType();

                // Wraps the row in a List of its runtime type holding only that row. Example: a
                // row of type P gives a List<P> with one element as the DataSource.
                var listType = typeof(List<>);
                var constructedListType = listType.MakeGenericType(newType);
                var instance = (IList)Activator.CreateInstance(constructedListType);
                instance.Add(profile);
                individualBased.DataSource = instance;
                individualBased.CreateDocument();
                var result = individualBased.WriteToDisk(profile, Parameters);

                // Only the first non-empty message is kept; later ones are dropped.
                if (!String.IsNullOrEmpty(result.Message) && String.IsNullOrEmpty(Message))
                    Message = result.Message;

                howMany++;
            }

            // Example: three rows with no messages give "3 reports were published to the document
            // center."; zero rows give the same sentence with 0.
            where_col.Message = !String.IsNullOrEmpty(Message) ? Message : String.Format("{0} reports were published to the document center.", howMany);

            return where_col;
        }

        /// <summary>
        /// Exports the report to PDF and stores it as a new version of the document found by its
        /// metadata. When no document matches, one is created with the given type code. Metadata is
        /// written only after a successful push. The result is success unless the push failed, in
        /// which case the push's result is returned.
        /// </summary>
        public static ValidationResultCollection WriteReportToDocuments(DevExpressReportWrapper Report, String DocumentTypeCode,
                                                                        String DocumentTitle, String DocumentFilename, Dictionary<String, String> MetaData)
        {
            ValidationResultCollection results = ValidationResultCollection.Success;

            // The wrapper is exported in its current state before any lookup, so an export failure
            // throws before the document store is touched.
            Byte[] PDFBytes = GetPDFBytes(Report);

            String ReportType = Report.DocumentMetaDataReportType;

            // A null MetaData becomes a new dictionary. A supplied one is changed in place by the
            // ReportType entry.
            MetaData = MetaData != null ? MetaData : new Dictionary<String, String>();
            // Added before the lookup, so ReportType is part of the metadata used to find an
            // existing document.
            MetaData["ReportType"] = ReportType;

            // no matter which branch we go down, we need a doc
            var document = Document.App.GetByMetaData(MetaData);

            if (document == null)
            {
                var docType = DocumentType.App.GetOrCreateByCode(DocumentTypeCode);

                document = Document.App.New();
                document.DocumentTypeID = docType.DocumentTypeID;
            }

            // - Filenames are limited to 128 chars but our pdf and filters may combine for a longer title than this...
            // So, we're going to cut it off at around 120 characters (tho it may be preferable to cut it off at the first space before that ;) )
            if (DocumentFilename.Length > 125)
            {
                // Example: a 200-character name whose last space within the first 125 characters
                // is at index 100 keeps those 100 characters, gains " and others" and then ".pdf",
                // ending at 115 characters. A name with no space after its first character keeps
                // all 125. A null DocumentFilename throws at the length check.
                DocumentFilename = DocumentFilename.Substring(0, 125);

                // This is to take the last space before 125 so words carry thru skipping one letter.
                if (DocumentFilename.LastIndexOf(' ') > 0)
                {
                    DocumentFilename = DocumentFilename.Substring(0, DocumentFilename.LastIndexOf(' ')) + " and others";
                }
            }

            // The check is case-insensitive, so Report.PDF stays as is while Report becomes
            // Report.pdf.
            if (!DocumentFilename.ToLower().EndsWith(".pdf"))
                DocumentFilename = DocumentFilename + ".pdf";

            document.Filename = DocumentFilename;
            document.Extension = ".pdf";
            document.Title = DocumentTitle;

            var whatpushed = Document.App.PushNewVersion(document, PDFBytes);

            if (whatpushed.WasSuccessful == false) results = whatpushed;

            // Metadata rows are keyed by document.DocumentID and written only after a successful
            // push, so a failed push writes none.
            if (whatpushed.WasSuccessful)
            {
                foreach (var key in MetaData.Keys)
                {
                    DocumentMetaData.App.WriteForDocument(document.DocumentID, key, MetaData[key]);
                }
            }

            return results;
        }

        /// <summary>
        /// Exports to PDF in memory. ExportToPdf creates the report document first if
        /// CreateDocument has not been called.
        /// </summary>
        public static Byte[] GetPDFBytes(DevExpressReportWrapper Report)
        {
            using (MemoryStream ms = new MemoryStream())
            {
                {
                    Report.ExportToPdf(ms);

                    // ToArray returns only the bytes written, not the stream's spare capacity.
                    return ms.ToArray();
                }
            }
        }

        /// <summary>
        /// Exports each report to its own PDF and packs them into one zip in list order, one entry
        /// per tuple named Item2 plus .pdf.
        /// </summary>
        public static Byte[] GetPDFBytesZipped(List<Tuple<DevExpressReportWrapper, String>> Reports)
        {
            using (MemoryStream ms = new MemoryStream())
            {
                Int32 num = 1;
                var yield = new List<ZipFileEntry>();

                foreach (var report in Reports)
                {
                    MemoryStream reportms = new MemoryStream();
                    report.Item1.ExportToPdf(reportms);
                    var pdfpagebytes = reportms.ToArray();

                    yield.Add(new ZipFileEntry()
                    {
                        Filename = report.Item2 + ".pdf",
                        FileBytes = pdfpagebytes
                    });
                    num += 1;
                }

                // Builds the archive from all collected entries in one call; the returned stream's
                // contents become the result bytes.
                MemoryStream reportms2 = ZipHelper.CreateFromStreams(yield);

                return reportms2.ToArray();
            }
        }
        #endregion
    }
}
