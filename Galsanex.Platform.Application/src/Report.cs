/*
 * Defines the stored custom report record, mapped to the Data.tw_Report table, together with its
 * nested query logic, delete hook, extended view type and pick list. The App class opens a fresh
 * PlatformDataContext through NewDataContext for each query and limits searches to reports that
 * belong to the user in PermissionHelper.CurrentUserID or are marked public. Copying a report goes
 * through MakeUniqueTitleFor before saving, so the copy gets a title no other report holds.
 * GetDevExpressReportParametersAsMetaDataItems loads a DevExpress report by its type string and
 * turns each of its parameters into a MetaDataGroupItem.Full form field. The picks for each field
 * come from the report's option maps, and values come from a saved parameter template.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Galsanex.Common.Admin.Views;
using Galsanex.Common.Lib;
using Galsanex.Common.Lib.Application;
using Galsanex.Common.Lib.Validation;

namespace Galsanex.Platform.Application
{
    #region Base Class

    /// <summary>
    /// Application Type for custom reports
    /// </summary>
    [Report.CascadingDelete]
    public class Report : GalsanexPlatformObject<Report, Data.tw_Report>
    {

        #region Public Properties

        /// <summary>
        /// Key of the record; a new Report gets a freshly generated unique ID, and the field is
        /// hidden and disabled in edit views.
        /// </summary>
        [PrimaryKey]
        [NewValue(NewValue.SpecialValue.UniqueID)]
        [IsRequired]
        [NiceName("Report")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        [Hidden]
        [Disabled]
        public Guid ReportID { get; set; }
        
        /// <summary>
        /// Display title, at most 100 characters and marked UniqueValue; MakeUniqueTitleFor
        /// produces titles that keep this rule when a report is copied.
        /// </summary>
        [IsRequired]
        [NiceName("Title"), Sortable, DataField, DoNotEncode, Searchable]
        [StringLength(100)]
        [NewValue("")]
        [UniqueValue]
        public string Title { get; set; }
        
        /// <summary>
        /// Type string of the report this record is built on, up to 2000 characters; CopyExisting
        /// carries it over and ReportPickList shows it as the item text.
        /// </summary>
        [IsRequired]
        [NiceName("Based On Report"), Sortable, DataField, DoNotEncode, Searchable]
        [StringLength(2000)]
        [NewValue("")]
        public string BasedOnReportType { get; set; }

        [IsRequired]
        [NiceName("Based On Report"), Sortable, DataField, DoNotEncode, Searchable]
        [StringLength(100)]
        [NewValue("")]
        public string BasedOnNiceName { get; set; }
        
        /// <summary>
        /// Owner of the report. Search and GetCustomReportsForCurrentUser compare it with the
        /// current user, and CopyExisting sets it to whoever makes the copy.
        /// </summary>
        [PicklistField(PicklistName = typeof(User.UserPickList), Mode = PicklistMode.Finder)]
        [ForeignKey(typeof(User), "UserName", "UserTitle", "User")]
        [NiceName("User"), Sortable, DataField, DoNotEncode]
        public System.Guid? UserID { get; set; }
        
        /// <summary>
        /// When true, the report is returned to every logged-in user by Search and
        /// GetCustomReportsForCurrentUser, not just to its owner; new records start as false.
        /// </summary>
        [NiceName("Is Public"), Sortable, DataField, DoNotEncode, Searchable]
        [NewValue(false)]
        [BoolDisplay("Yes", "No", "No")]
        public bool IsPublic { get; set; }
        
        /// <summary>
        /// Stored layout bytes, left out of exports; CopyExisting copies the reference into the new
        /// record unchanged.
        /// </summary>
        [DoNotExport]
        public System.Data.Linq.Binary LayoutData { get; set; }
        
        /// <summary>
        /// Filled with the current time on a new record and disabled for editing.
        /// </summary>
        [IsRequired]
        [NiceName("Created"), Sortable, DataField, DoNotEncode, Disabled]
        [NewValue(NewValue.SpecialValue.Now)]
        [DatetimeDisplay(Display = DatetimeDisplayEnum.Full)]
        public DateTime Created { get; set; }
        
        [NiceName("Created By"), Sortable, DataField, DoNotEncode, Disabled]
        public Guid? CreatedBy { get; set; }
        
        /// <summary>
        /// Like Created, it starts at the current time for a new record and cannot be edited.
        /// </summary>
        [IsRequired]
        [NiceName("Modified"), Sortable, DataField, DoNotEncode, Disabled]
        [NewValue(NewValue.SpecialValue.Now)]
        [DatetimeDisplay(Display = DatetimeDisplayEnum.Full)]
        
        public DateTime Modified { get; set; }
        
        [NiceName("Modified By"), Sortable, DataField, DoNotEncode, Disabled]
        public Guid? ModifiedBy { get; set; }
        
        #endregion

        #region Constructors
        /// <summary>
        /// Default constructor
        /// </summary>
		public Report()
        {
        }

        /// <summary>
        /// Constructor that allows custom-construction of the object
        /// Only Base Table fields are available.
        /// </summary>
        /// <param name="obj"></param>
		public Report(Data.tw_Report obj) : base(obj) { }
        #endregion
        
        #region override GetDataContext
        
        /// <summary>
        /// Returns a PlatformDataContext. Well, as it says, a PlatformDataContext.
        /// </summary>
        /// <returns></returns>
		public override System.Data.Linq.DataContext GetDataContext()
        {
			
            // CommandTimeout is in seconds, so queries through this context may run for up to
            // 36000 s, which is ten hours, before timing out.
            return new Data.PlatformDataContext(GetConnectionString()) { CommandTimeout = 36000 };
        }
		
		/// <summary>
        /// Give us a data context that doesn't know otherwise where to go. 
        /// </summary>
		protected static Data.PlatformDataContext NewDataContext
        {
			// Each read builds a throwaway Report only to reach the instance GetDataContext, so
			// every access returns a new context that the caller must dispose, as the App methods
			// do with using blocks.
			get
            {
				return new Report().GetDataContext() as Data.PlatformDataContext;
			}
		}
        #endregion
		
		#region Get System Class ID

        /// <summary>
        /// Make a call to GetSystemClassId for this type so we can get access to logs.
        /// </summary>
        /// <returns></returns>
        public override int GetSystemClassId()
        {
            // Any call throws, so no system class ID, and no log access tied to it, is available
            // for this type.
            throw new Exception("The type Report does not have its SystemClassId set!");
        }

        public override string SecurableName
        {
            // Fixed name under which permissions for this type are looked up.
            get { return "Report"; }
        }
        #endregion

        #region App

        /// <summary>
        /// Query and copy logic for Report, with Report.Full as the read type and Guid as the key
        /// type.
        /// </summary>
        public class App : GalsanexCrudApplicationLogic<Report, Data.tw_Report, Report.Full, System.Guid, App>
        {
            public static PagedResult<Report.Full> GetByUserID(System.Guid UserID, QueryModifier modifier = null)
            {
                // The modifier passed in is changed in place: the caller's own QueryModifier gains
                // the UserID filter.
                modifier = modifier ?? new QueryModifier();
                modifier.AddColumnFilter(new Galsanex.Common.Lib.Linq.ColumnFilter("UserID", typeof(System.Guid).FullName, UserID.ToString()));
                // Goes through App.Search, so the UserID filter is combined with its visibility
                // rule. With a UserID other than the current user's, only that user's public
                // reports come back, and null comes back when nobody is logged in.
                return App.Search(modifier);
            }

            public static Report NewWithUserID(System.Guid UserID)
            {
                // Builds a new unsaved record with UserID preset through the parameter dictionary;
                // the caller still has to save it.
                var New = App.New(new ParameterDictionary().AddTo("UserID", UserID));
                return New;
            }

            /// <summary>
            /// Get the current user's custom reports
            /// </summary>
            /// <returns></returns>
            public static List<Full> GetCustomReportsForCurrentUser()
            {
                // Returns null rather than an empty list when there is no current user.
                var User_ID = PermissionHelper.CurrentUserID;
                if (User_ID == null)
                    return null;

                using (var context = Report.NewDataContext)
                {
                    // No modifier is given, so the whole visible set, own reports plus all public
                    // ones, is read into a list before the context is disposed.
                    var list = App.search_query(context, null).Where(x => (x.UserID == User_ID) || (x.IsPublic == true)).ToList();
                    return list;
                }
            }

            public static string MakeUniqueTitleFor(string Title)
            {
                // Titles of all reports, whoever owns them, are read into memory, since the Title
                // uniqueness rule applies across the whole table.
                List<string> AllreadyExisting;
                using (var context = Report.NewDataContext)
                {
                    AllreadyExisting = context.tw_Reports.Select(x => x.Title).ToList();
                }

                // Despite its name, found is true when the title is not taken yet, and in that
                // case the title is returned unchanged; the comparison is exact and
                // case-sensitive.
                var found = AllreadyExisting.Where(x => x == Title).Count() == 0;
                if (found)
                    return Title;

                int count = 1;
                // Tries " (Copy 1)", " (Copy 2)" and so on until a free title turns up. For
                // example, if "Sales" and "Sales (Copy 1)" exist, the result is "Sales (Copy 2)".
                while (found == false)
                {
                    string temp = String.Format("{0} (Copy {1})", Title, count);
                    if (AllreadyExisting.Where(x => x == temp).Count() == 0)
                    {
                        found = true;
                        return temp;
                    }
                    // The check comes after the candidate for the current count has been tested,
                    // so up to 1001 candidates, Copy 1 through Copy 1001, are tried before the
                    // exception is raised.
                    if (count > 1000)
                        throw new Exception("Something happened in MakeUniqueTitleFor and my count went over 1000!");
                    count++;
                }

                return Title;
            }

            public static PagedResult<Report.Full> Search(QueryModifier modifier = null)
            {
                // Returns null, not an empty page, when nobody is logged in; ReportPickList turns
                // that into its "None to display" item.
                if (PermissionHelper.LoggedIn == false)
                    return null;

                var User_ID = PermissionHelper.CurrentUserID.Value;
                using (var context = Report.NewDataContext)
                {
                    // Visibility rule for every search: a report is returned when the current user
                    // owns it or when it is public. The modifier is passed both to search_query
                    // and to Apply below.
                    var list = App.search_query(context, modifier).Where(x => (x.UserID == User_ID) || (x.IsPublic == true));
                    // Apply runs the query with the modifier inside the using block, so the paged
                    // result is produced before the context is disposed.
                    var list2 = list.Apply(context, modifier);
                    return list2;
                }
            }

            /// <summary>
            /// Creates a new report owned by the current user with the layout, base type and public
            /// flag of an existing one, and returns the validation result of saving it.
            /// </summary>
            public static ValidationResultCollection CopyExisting(Guid ReportID)
            {
                //fetch the existing one
                var existing = Report.App.Get(ReportID);
                // A missing source report is an exception here, not a failed validation result.
                if (existing == null)
                    throw new Exception("The report indicated for copy does not exist!");

                var new_rep = Report.App.New();
                // The copy gets the first free "(Copy n)" title so that the UniqueValue rule on
                // Title holds when it is saved.
                new_rep.Title = Report.App.MakeUniqueTitleFor(existing.Title);
                new_rep.BasedOnNiceName = existing.BasedOnNiceName;
                new_rep.BasedOnReportType = existing.BasedOnReportType;
                new_rep.IsPublic = existing.IsPublic;
                new_rep.LayoutData = existing.LayoutData;
                new_rep.UserID = PermissionHelper.CurrentUserID.Value;
                return Report.App.Update(new_rep);
            }

            /// <summary>
            /// Returns an empty list when ReportType is null or the loaded report is not a
            /// DevExpressReportWrapper. Otherwise it returns one item per non-hidden parameter, in
            /// parameter order.
            /// </summary>
            public static List<MetaDataGroupItem.Full> GetDevExpressReportParametersAsMetaDataItems(string ReportType, Guid? ReportParameterTemplateID)
            {
                var retr = new List<MetaDataGroupItem.Full>();

                if (ReportType != null)
                {
                    // When a template ID is given, its stored parameter values are read and later
                    // override every other value source for matching keys.
                    var temp = ReportParameterTemplateID == null ? null : ReportParameterTemplate.App.GetWithParametersIntact(ReportParameterTemplateID.Value);
                    ParameterDictionary params_to_use = temp == null ? null : temp.Parameters;

                    bool found_python;
                    if (Reporting.DevExpressReportHelper.LoadReport(ReportType, out found_python) is Reporting.DevExpressReportWrapper rep)
                    {
                        var templates = rep.TemplateParameters;
                        var checkbox_lists = rep.CheckboxGroups;
                        var pickist_prop_type_map = rep.PropertyPickListMap;
                        var propertynicenames = rep.PropertyNiceNameMap;
                        var dynamic_picklist = rep.DynamicPickList;
                        // PickListForceDynamic, InitialValues and PickListForceJIT default to
                        // empty collections so they can be used without null checks. The other
                        // maps stay null when absent and are checked at each use.
                        var pick_force_dynamics = rep.PickListForceDynamic ?? new List<string>();
                        var requireds = rep.RequiredParameters;
                        var data_awarenesses = rep.DataAwareness;
                        var hiddens = rep.Hidden;
                        var initial_values = rep.InitialValues ?? new Dictionary<string, object>();
                        var radio_lists = rep.RadioGroups;
                        var text_areas = rep.TextAreas;
                        var helptexts = rep.PropertyHelpText;
                        var pick_forcedd_jit = rep.PickListForceJIT ?? new List<string>();

                        var parameters = rep.Parameters;
                        // A report that declares no parameters gets them from the public
                        // properties of its data source's parameters object, each with that
                        // property's name and type but no value.
                        if (parameters.Count == 0)
                        {
                            //build the parameters from rep.ReportDatasource
                            var Datasource = rep.ReportDatasource;

                            var @params = Datasource.GetParametersObject();
                            DevExpress.XtraReports.Parameters.ParameterCollection tempCol = new DevExpress.XtraReports.Parameters.ParameterCollection();
                            foreach (var property in @params.GetType().GetProperties())
                            {
                                var name = property.Name;
                                tempCol.Add(new DevExpress.XtraReports.Parameters.Parameter() { Name = name, Type = property.PropertyType });
                            }
                            parameters = tempCol;
                        }

                        // The branches are tried in order, so a hidden name is skipped before any
                        // marker check runs. The marker tests use Contains, not a prefix match, so
                        // a name such as "x_begin_horizontal" also becomes a layout marker.
                        foreach (DevExpress.XtraReports.Parameters.Parameter parameter in parameters)
                        {
                            //SKIP over Hidden Params!
                            if (hiddens != null && hiddens.Contains(parameter.Name))
                                continue;
                            else
                                if (parameter.Name.Contains("__SEPARATOR:"))
                            {
                                // A separator parameter becomes a header whose title is the name
                                // without the marker; for example, "__SEPARATOR:Dates" gives the
                                // title "Dates".
                                retr.Add(new MetaDataGroupItem.Full() { Type = "header", Key = parameter.Name, Title = parameter.Name.Replace("__SEPARATOR:", ""), IsRequired = false, Value = "" });
                            }
                            else
                            if (parameter.Name.Contains("__INFORMATION:"))
                            {
                                // Information entries show the name without the marker both as the
                                // title and as the additional text.
                                retr.Add(new MetaDataGroupItem.Full() { Type = "information", Key = parameter.Name, Title = parameter.Name.Replace("__INFORMATION:", ""), IsRequired = false, Value = "", AdditionalText = parameter.Name.Replace("__INFORMATION:", "") });
                            }
                            else
                            if(parameter.Name.Contains("begin_horizontal"))
                            {
                                // Layout markers carry only a Type, with no key or value; they
                                // bracket the fields that follow them in the list.
                                retr.Add(new MetaDataGroupItem.Full()
                                {
                                    Type = "begin_horizontal"
                                });
                            }
                            else
                            if (parameter.Name.Contains("end_horizontal"))
                            {
                                retr.Add(new MetaDataGroupItem.Full()
                                {
                                    Type = "end_horizontal"
                                });
                            }
                            else
                            if (templates != null && templates.Keys.Contains(parameter.Name))
                            {
                                // A parameter with a template text becomes a read-only information
                                // entry showing that text instead of an input.
                                retr.Add(new MetaDataGroupItem.Full()
                                {
                                    Type = "information",
                                    AdditionalText = templates[parameter.Name],
                                    Key = parameter.Name
                                });
                            }
                            else
                            {
                                List<PickListItem> items = null;
                                Type picklist_for_parameter = null;
                                bool IsRadio = false;
                                bool IsMulti = false;
                                bool IsCheckBoxList = false;

                                // Pick list items are loaded at this point only when the parameter
                                // is neither forced dynamic nor forced JIT. In those two cases
                                // only the pick list type is sent, and items are left null.
                                if (pickist_prop_type_map != null && pickist_prop_type_map.ContainsKey(parameter.Name))
                                {
                                    picklist_for_parameter = pickist_prop_type_map[parameter.Name];
                                    if (pick_force_dynamics.Contains(parameter.Name) == false && pick_forcedd_jit.Contains(parameter.Name) == false)
                                    {
                                        var picklist = Activator.CreateInstance(picklist_for_parameter) as Common.Admin.Views.PickList;
                                        items = picklist.GetItems(null);
                                    }
                                }
                                // Radio group items replace any pick list items. A text area flag
                                // is only looked at when the parameter is not a radio group.
                                if (radio_lists != null && radio_lists.ContainsKey(parameter.Name))
                                {
                                    items = radio_lists[parameter.Name];
                                    IsRadio = true;
                                }
                                else
                                {
                                    if (text_areas != null && text_areas.Contains(parameter.Name))
                                        IsMulti = true;
                                }

                                // Checked after the radio groups, so checkbox items win over both
                                // pick list and radio items. The field Type still prefers
                                // "string_radio" when a name appears in both maps.
                                if (checkbox_lists != null && checkbox_lists.ContainsKey(parameter.Name))
                                {
                                    items = checkbox_lists[parameter.Name];
                                    IsCheckBoxList = true;
                                }

                                var primType = DerivePrimitiveTypeFromDevExpressReportParameter(parameter);
                                // Uses the report's nice name for the parameter when one is given,
                                // otherwise a name derived from the parameter name.
                                var NiceName = (propertynicenames != null && propertynicenames.ContainsKey(parameter.Name)) == true ? propertynicenames[parameter.Name] : Common.Lib.Helpers.TextHelper.GetNicePropertyName(parameter.Name);

                                Common.Admin.Views.DataAwareChangeConfiguration data_aware = null;
                                if (data_awarenesses != null && data_awarenesses.ContainsKey(parameter.Name))
                                    data_aware = data_awarenesses[parameter.Name];

                                string dynamic_picklist_for_parameter = null;
                                if (dynamic_picklist != null && dynamic_picklist.ContainsKey(parameter.Name))
                                    dynamic_picklist_for_parameter = dynamic_picklist[parameter.Name];

                                // The value comes from the report's initial values when present,
                                // else the parameter's own value. The template values applied a
                                // few lines below override both.
                                var val = initial_values.ContainsKey(parameter.Name) == true ? initial_values[parameter.Name] : parameter.Value;

                                // Type string precedence: radio, then checkbox list, then
                                // multi-line text, then the enum name of the derived primitive
                                // type.
                                var StringRepresentation = Enum.GetName(typeof(Common.Admin.Views.PrimitiveType), primType);
                                if (IsRadio)
                                    StringRepresentation = "string_radio";
                                else
                                    if (IsCheckBoxList)
                                    StringRepresentation = "string_checkbox";
                                else
                                    if (IsMulti)
                                    StringRepresentation = "multi";

                                if (StringRepresentation == "Integer")
                                    StringRepresentation = "int";

                                string help = null;
                                if (helptexts != null && helptexts.ContainsKey(parameter.Name))
                                    help = helptexts[parameter.Name];

                                // The template value wins last. For example, with an initial value
                                // of 5 and a template value of 10 for the same key, the field
                                // starts at 10.
                                if(params_to_use != null && params_to_use.ContainsKey(parameter.Name))
                                    val = params_to_use[parameter.Name];

                                retr.Add(new MetaDataGroupItem.Full()
                                {
                                    Type = StringRepresentation,
                                    Key = parameter.Name,
                                    Title = NiceName,
                                    HelpText = help,
                                    PickListType = picklist_for_parameter == null ? null : Common.Lib.Extension.GetFullName(picklist_for_parameter),
                                    PickListItems = items,
                                    IsRequired = requireds != null && requireds.Contains(parameter.Name) == true,
                                    Value = val,
                                    DataAwareness = data_aware,
                                    DynamicPickListPropertyName = dynamic_picklist_for_parameter,
                                    ForceToJIT = pick_forcedd_jit.Contains(parameter.Name)

                                });
                            }
                        }
                    }
                }
                return retr;
            }

            /// <summary>
            /// Maps a DevExpress parameter's .NET type to a form field type. A null parameter, or
            /// any type not listed, such as double or decimal, falls through to SHORT_TEXT.
            /// </summary>
            public static Common.Admin.Views.PrimitiveType DerivePrimitiveTypeFromDevExpressReportParameter(DevExpress.XtraReports.Parameters.Parameter parameter)
            {
                if (parameter != null)
                {
                    var type = parameter.Type;
                    if (type == typeof(string))
                        return Common.Admin.Views.PrimitiveType.SHORT_TEXT;
                    if ((type == typeof(bool)) || (type == typeof(bool?)))
                        return Common.Admin.Views.PrimitiveType.BOOL;
                    if ((type == typeof(DateTime)) || (type == typeof(DateTime?)))
                        return Common.Admin.Views.PrimitiveType.DATETIME;
                    // Both float and nullable float map to DECIMAL.
                    if ((type == typeof(float)) || (type == typeof(float?)))
                        return Common.Admin.Views.PrimitiveType.DECIMAL;
                    if ((type == typeof(int)) || (type == typeof(int?)))
                        return Common.Admin.Views.PrimitiveType.INT;
                }

                return Common.Admin.Views.PrimitiveType.SHORT_TEXT;
            }
        }
        #endregion
       
        #region Cascade Delete
		
		public class SystemFilters
        {
        }

        /// <summary>
        /// To add cascade functionality, derive from the CascadeDelete
        /// class as a subclass of the full class. If cascade functionality
        /// needs to have Confirmation logic, you only need to override
        /// the OnBeforeDelete. If there isn't Confirmation logic, you
        /// only need to override OnDelete
        /// </summary>
        public class CascadingDelete : Common.Lib.Application.CascadingDelete
        {
            /// <summary>
            /// Code in this method is executed before the data record is deleted from the database
            /// Use the to_delete variable as the object to access data from it's properties,
            /// but use the base update methods to make changes to anything in the database, and always
            /// use the supplied ctx variable. 
            /// </summary>
            /// <param name="to_delete">A copy of the record which has been deleted</param>
            public override ValidationResultCollection OnBeforeDelete(object to_delete, bool Confirmed, System.Data.Linq.DataContext ctx)
            {
                // Starts as success and returns that unchanged when the object is not a Report.
                var retr = ValidationResultCollection.Success;
                var @this = to_delete as Report;
                if (@this == null)
                    return retr;

                // Work runs in a read-committed transaction that commits only when the result is
                // still successful; otherwise disposing it without Complete rolls it back.
                using (var transaction = Common.Lib.TransactionHelper.NewReadCommitted())
                {
                    string replacements = "";
                    if (String.IsNullOrEmpty(replacements) == false)
                    {
                        if (retr.WasSuccessful)
                            retr.AddResult(new ValidationResult()
                            {
                                ResultWarningLevel = ValidationResult.ValidateResultWarningLevelEnum.Verbose,
                                Message = "Are you sure you want to delete this record?<br/><br/>" + replacements
                            });
                    }


                    if (retr.WasSuccessful == true)
                        transaction.Complete();

                    return retr;
                }
            }

        }
        #endregion

        #region Full

        /// <summary>
        /// The extended version of Report that contains the
        /// extended fields from the query. In auto-generated code, all 
        /// external fields are not marked as DataFields, and must
        /// be explicitly marked so. 
        /// </summary>
        [System.Xml.Serialization.XmlType("ReportFull", Namespace = "https://www.sis-vendor.example/schemas/ReportFull")]
        public class Full : Report, IExtend<Report, Full>
        {
            /// <summary>
            /// Display name of the owning user; this is the name the ForeignKey attribute on UserID
            /// gives as the extended field.
            /// </summary>
            [DataField, NiceName("User")]
            public string UserTitle { get; set; }

           
            #region Constructors
            /// <summary>
            /// Default Constructor
            /// </summary>
            public Full()
            {                
            }

            /// <summary>
            /// Construct an Object - requires the values to be passed in.
            /// </summary>
            /// <param name="obj"></param>
            public Full(object obj)
            {
					// Fills this instance's properties from the given object through
					// ApplicationCommon.Apply.
					ApplicationCommon.Apply(this, obj);
            }

            /// <summary>
            /// Construct an Object - requires the values to be passed in.
            /// </summary>
            /// <param name="obj"></param>
            public Full(object[] args)
            {
					// Same as the single-object constructor, but the values come from an argument
					// array.
					ApplicationCommon.Apply(this, args);
            }
            #endregion
        }
        #endregion

        #region PickLists
        /// <summary>
        /// Pick list of the reports visible to the current user, taking the value from ReportID and
        /// the text from BasedOnReportType.
        /// </summary>
        public class ReportPickList : PickList
        {
            public override List<PickListItem> GetItems(object key)
            {
                List<PickListItem> PickList = new List<PickListItem>();

                QueryModifier qm = null;
                // Starts from no modifier and only makes sure results are sorted by Title when no
                // other sorting is set.
                qm = QueryModifier.EnsureDefaultSorting(qm, "Title");
                // Goes through App.Search, so only the user's own and public reports appear, and
                // nothing appears when logged out.
                var things_to_display = Report.App.Search(qm);
                if (things_to_display == null || things_to_display.TotalRecords == 0)
                    return new List<PickListItem>() { new PickListItem("None to display", null) };
                foreach (var a_thing in things_to_display)
                {
                    var title = a_thing.BasedOnReportType.ToString();
                    string value = a_thing.ReportID.ToString();
                    PickList.Add(new PickListItem(title, value));
                }
                return PickList;
            }

            public override Type OperatingOnType
            {
                get { return typeof(Report); }
                // The setter ignores any value, so the type is always Report.
                set { }
            }
            public override Type FinderType
            {
                // View used when this pick list runs in Finder mode.
                get { return typeof(Galsanex.Platform.Application.Views.ReportView); }
            }
        }
        #endregion
    }
    #endregion

}
