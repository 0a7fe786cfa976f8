/*
 * Configures how Filter records appear in the admin UI: the grid, the new and edit forms, and
 * extra states, forms and actions for picklist creation, unpublished filters, quick editing and
 * filters inside a filter category. Most state getters start from a base configuration and set a
 * Command and a LayoutCommand. The layout getter whose LayoutCommand holds the same string
 * supplies the form, so each such string pair must stay identical. Data work goes to static
 * methods on Filter.App, named by string through MethodInvoke, or to lambdas that wrap the method
 * already on the configuration and adjust its parameters or result. The edit form is the new-form
 * field list plus one appended tab of subviews, and the Adjust overrides then reshape grid
 * columns, toolbars and field lists.
 */
#region using...

using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;

using Galsanex.Common.Lib;
using Galsanex.Common.Lib.Application;
using Galsanex.Common.Lib.Linq;
using Galsanex.Common.Lib.Validation;

using Galsanex.Common.Admin.Views;
using static Galsanex.Common.Admin.Views.Fast;
using static Galsanex.Common.Admin.Views.Fast.Fields;

using Galsanex.Platform.Application.Data;
using Galsanex.Common.Excel.Lib;

#endregion

namespace Galsanex.Platform.Application.Views
{
    /// <summary>
    /// CRUD view over Filter keyed by Guid; the type arguments tie it to Filter, its Full and App
    /// companions and Data.tw_Filter.
    /// </summary>
    public class FilterView : CrudViewBaseSimple<Filter, Filter.Full, Filter.App, Data.tw_Filter, Guid>
    {
        // --------------------------------
        // CALCULATED PROPERTIES
        // --------------------------------

        [DataField, NiceName("Table where filter will be used")]
        public string OperatingOnTitle { get; set; }

        /// <summary>
        /// Display-only companion of UserID: AdjustGridColumns points the UserID grid column at
        /// this property.
        /// </summary>
        [DataField, NiceName("User")]
        public string Username { get; set; }
        
        /// <summary>
        /// Row shape returned by GetSpacetreeData: Type is the raw type string from Filter.App, and
        /// Name is the plural readable name of the type it resolves to.
        /// </summary>
        private class CanOperate
        {
            public string Type { get; set; }
            public string Name {get; set; }
        }

        /// <summary>
        /// Computed text shown in the edit form's "Can combine with" template;
        /// AdjustEditFormDataFields adds it to the edit data fields so the template has a value.
        /// </summary>
        [DataField]
        public string CanCombineWith 
        {
            get 
            {
                // Reads OperatingOnType from the transform object rather than from this view's own
                // OperatingOnType property; a null or empty value yields "".
                string type = GetFromTransformObject<string>("OperatingOnType");

                if(!string.IsNullOrEmpty(type))
                {
                    return Filter.App.GetOperatingOnTypeCanFilterDescription(type);
                }

                return "";
            } 
            // Assignments are discarded, so the value is recomputed on every read.
            set {}
        }
        
        // --------------------------------
        // STATES
        // --------------------------------

        public StateConfiguration  NewForPrimaryPicklist
        {
            get 
            {
                // Starts from the adjusted New state, so any view adjustments apply before the
                // picklist-specific command, layout and loader are set.
                var actionable = RunAdjustment(base.New);
                actionable.Command = "NEWFORPRIMARYPICKLIST";
                actionable.LayoutCommand = "NEWFORPICKLISTFORM";
                // This mapping is the only difference from NewForSecondaryPicklist: both states
                // share NEWFORPICKLISTFORM and GetNewForPicklist, and only the source parameter
                // (Primary vs Secondary...SystemClassID) differs.
                actionable.ParameterMapping = new ParameterMap("PrimaryFilterSystemClassID", "ParentSystemClassID");
                actionable.Method = MethodConfiguration.MethodInvoke(typeof(Filter.App), "GetNewForPicklist");

                return actionable;
            }
        }


        /// <summary>
        /// Same as NewForPrimaryPicklist but takes SecondaryFilterSystemClassID as the value mapped
        /// to ParentSystemClassID.
        /// </summary>
        public StateConfiguration NewForSecondaryPicklist
        {
            get 
            {
                var actionable = RunAdjustment(base.New);
                actionable.Command = "NEWFORSECONDARYPICKLIST";
                actionable.LayoutCommand = "NEWFORPICKLISTFORM";
                actionable.ParameterMapping = new ParameterMap("SecondaryFilterSystemClassID", "ParentSystemClassID");
                actionable.Method = MethodConfiguration.MethodInvoke(typeof(Filter.App), "GetNewForPicklist");

                return actionable;
            }
        }


        public StateConfiguration NewUnpublished
        {
            get 
            {
                // Uses base.New directly, without RunAdjustment, unlike the picklist states.
                var actionable = base.New;
                // The command and layout strings must match NewUnpublishedForm's LayoutCommand
                // character for character, spelling included.
                actionable.Command = "NEWUNPUSBLISHED";
                actionable.LayoutCommand = "NEWUNPUSBLISHEDFORM";

                // The original loader is captured before Method is replaced; the lambda calls this
                // copy, whereas reading actionable.Method inside it would reach the lambda itself.
                var method = actionable.Method;

                actionable.Method = MethodConfiguration.LambdaMethod((p) =>
                {
                    var filter = method.Invoke(p) as Filter;

                    // Only a Filter result is altered: a new unpublished filter starts both
                    // private and unpublished; anything else passes through the cast as null.
                    if(filter != null)
                    {
                        filter.IsPublic = false;
                        filter.IsPublished = false;
                    }

                    return filter;
                });


                return actionable;
            }
        }


        /// <summary>
        /// Targets EditUnpublishedForm; SaveUnpublishedAndContinue switches to this command after a
        /// successful save.
        /// </summary>
        public StateConfiguration EditUnpublished
        {
            get 
            {
                var actionable = base.Edit;
                actionable.Command = "EDITUNPUBLISHED";
                actionable.LayoutCommand = "EDITUNPUBLISHEDFORM";

                return actionable;
            }
        }


        public override StateConfiguration Grid 
        { get 
            { 
                var actionable = base.Grid; 
                // Grid rows come from SearchPublishedOrOwned; ForFilterCategory starts from this
                // overridden state before swapping in its own loader.
                actionable.Method = MethodConfiguration.MethodInvoke(typeof(Filter.App), "SearchPublishedOrOwned");
                return actionable;
            } 
        }

        /// <summary>
        /// Edit state bound to EditQuickForm, which drops ownership, visibility, description and
        /// count fields.
        /// </summary>
        public StateConfiguration EditQuick
        {
            get 
            {
                var actionable = base.Edit;
                actionable.Command = "EDITQUICK";
                actionable.LayoutCommand = "EDITQUICKFORM";
                return actionable;
            }
        }

        /// <summary>
        /// GetSpacetreeData reads a parameter under this same key, "Type".
        /// </summary>
        [DataField]
        public string Type { get; set; }


        [DataField]
        public string Name { get; set; }

        /// <summary>
        /// Returns, for a given type string, the other types it can be combined with, as CanOperate
        /// rows sorted by plural name.
        /// </summary>
        public ActionConfiguration GetSpacetreeData
        {
            get 
            {
                var actionable = new ActionConfiguration();
                
                actionable.Command = "GETSPACETREEDATA";
                actionable.Method = MethodConfiguration.LambdaMethod((p) => 
                {
                    // The type comes from the call's parameters; a missing or empty value throws
                    // instead of returning an empty list.
                    string type = p.GetValueOr<string>("Type", null);

                    if(string.IsNullOrEmpty(type))
                    {
                        throw new Exception("Type was empty!");
                    }

                    var list = new List<CanOperate>();

                    // A null result from Filter.App gives an empty list, not an error.
                    var items = Filter.App.GetOperatingOnTypeCanFilterWith(type);


                    if(items != null)
                    {
                        foreach(var item in items)
                        {
                            // Fully qualified because inside this class the name Type resolves to
                            // the view's own string property.
                            var listType = System.Type.GetType(item);
                            
                            // Skips the entry whose resolved full name equals the requested type.
                            // For example, with type "A.Person" and items "A.Person" and
                            // "A.Address", only the Address row is returned.
                            if(listType.GetFullName() == type)
                            {
                                continue;
                            }
                            
                            list.Add(new CanOperate()
                                        {
                                            Type = item,
                                            Name = HumanName.GetPlural(listType)
                                        });
                        }

                        // Sorting happens only when items were returned, ordering by the plural
                        // display name rather than by the type string.
                        list = list.OrderBy((x) => x.Name).ToList();
                    }

                    return list;
                });

                return actionable;
            }
        }


        /// <summary>
        /// Toolbar action that copies the selected filter through Filter.App.Copy; it requires a
        /// selection and reports a change to Filter data.
        /// </summary>
        public ActionConfiguration Copy
        {
            get 
            {
                var actionable = new ActionConfiguration();
                
                actionable.Command = "COPY";
                actionable.Label = LabelConfiguration.TextAndIcon("Copy", "tw-icon-copy");


                actionable.Method = MethodConfiguration.MethodInvoke(typeof(Filter.App), "Copy");
                actionable.Selection = SelectionConfiguration.RequiredAndEnableOn();

                actionable.CausesDataChange = true;
                actionable.OperatingOnTypes = new List<Type>() { typeof(Filter) };

                return actionable;
            }
        }


        /// <summary>
        /// Recomputes LastCount for the selected filter through Filter.App.RefreshLastCount,
        /// showing "Calculating..." while it runs and auto-selecting the first row. Both Filter and
        /// FilterCondition are listed as affected types.
        /// </summary>
        public ActionConfiguration RefreshLastCount
        {
            get 
            {
                var actionable = new ActionConfiguration();
                
                actionable.Command = "REFRESHLASTCOUNT";
                actionable.Label = LabelConfiguration.TextAndIcon("Refresh Last Count", "tw-icon-refresh");


                actionable.Method = MethodConfiguration.MethodInvoke(typeof(Filter.App), "RefreshLastCount");
                actionable.Mask = "Calculating...";
                actionable.Selection = SelectionConfiguration.IsRequiredAndAutoSelectFirst();

                actionable.CausesDataChange = true;
                actionable.OperatingOnTypes = new List<Type>() { typeof(Filter), typeof(FilterCondition) };


                return actionable;
            }
        }


		/// <summary>
		/// Grid variant of RefreshLastCount; that getter builds a new ActionConfiguration on each
		/// read, so changes here leave the edit-form action untouched.
		/// </summary>
		public ActionConfiguration RefreshLastCountGrid
		{
			get {
                var actionable = RefreshLastCount;
                actionable.Command = "REFRESHLASTCOUNTGRID";
                // In the grid the action is enabled by a selection instead of auto-selecting the
                // first row.
                actionable.Selection = SelectionConfiguration.RequiredAndEnableOn();

                // Captured before replacement so the wrapper calls the original RefreshLastCount
                // method and not itself.
                var method = actionable.Method;

                actionable.Method = MethodConfiguration.LambdaMethod((p) => 
                {
                    var result = method.Invoke(p) as ValidationResultCollection;

                    // Blanks the result message so no message is shown when the action runs from
                    // the grid.
                    if(result != null)
                    {
                        result.Message = "";
                    }

                    return result;
                });

				return actionable; 
			}
		}

        /// <summary>
        /// Save-and-continue for the unpublished flow; after success the UI switches to
        /// EDITUNPUBLISHED, the unpublished edit form.
        /// </summary>
        public ActionConfiguration SaveUnpublishedAndContinue
        {
            get 
            {
                var actionable = base.SaveAndContinue;
                actionable.Command = "SAVEUNPUBLISHEDANDCONTINUE";
                actionable.OnSuccessChangeToCommand = "EDITUNPUBLISHED";

                var method = actionable.Method;

                actionable.Method = MethodConfiguration.LambdaMethod
                                    (
                                        (p) => 
                                        {
                                            // Forces IsPublished to false in the incoming
                                            // parameters before the base save runs, whatever the
                                            // form sent.
                                            p["IsPublished"] = false;
                                            
                                            var results = method.Invoke(p) as Galsanex.Common.Lib.Validation.ValidationResultCollection;
                                            
                                            return results;
                                        }
                                    ); // Editing unpublished filters

                return actionable;
            }
        }

        /// <summary>
        /// Save-and-close for the unpublished flow; like SaveUnpublishedAndContinue it forces
        /// IsPublished to false before delegating to the captured base save.
        /// </summary>
        public ActionConfiguration SaveUnpublishedAndClose
        {
            get 
            {
                var actionable = base.SaveAndClose;
                actionable.Command = "SAVEUNPUBLISHEDANDCLOSE";

                var method = actionable.Method;


                actionable.Method = MethodConfiguration.LambdaMethod
                                    (
                                        (p) => 
                                        {
                                            p["IsPublished"] = false;

                                            var results = method.Invoke(p) as Galsanex.Common.Lib.Validation.ValidationResultCollection;

                                            // On success the returned Data is replaced with the
                                            // filter reloaded through Filter.App.Get. Its key
                                            // comes from the FilterID parameter, falling back to
                                            // Guid.Empty when that parameter is absent.
                                            if (results.WasSuccessful)
                                            {
                                                results.Data = Filter.App.Get(p.GetValueOr<Guid>("FilterID", Guid.Empty));
                                            }
                                            
                                            return results;
                                        }
                                    ); // Editing unpublished filters

                return actionable;
            }
        }

        /// <summary>
        /// New form for the picklist states: OperatingOnType is shown as its title instead of as an
        /// editable picker.
        /// </summary>
        public LayoutConfiguration NewForPicklistForm
        {
            get
            {
                var layout = RunAdjustment(NewForm);
                layout.LayoutCommand = "NEWFORPICKLISTFORM";
                // OperatingOnTitle must be in the data fields, or the {{OperatingOnTitle}}
                // template below renders empty.
                layout.DataFields.Add("OperatingOnTitle");

                layout.Items.ChangeBy((x) => x.PropertyName == "OperatingOnType", (x) => 
                                        { 
                                            // The cast assumes the OperatingOnType item is a
                                            // FieldConfiguration; another layout item type would
                                            // throw here.
                                            FieldConfiguration @field = (FieldConfiguration)x;
                                            return @field.WithTemplate("{{OperatingOnTitle}}");
                                        });

                return layout;
            }
        }

        /// <summary>
        /// Reuses EditForm, without RunAdjustment, and removes five fields by name for a compact
        /// edit form.
        /// </summary>
        public LayoutConfiguration EditQuickForm
        {
            get
            {
                var layout = EditForm;
                layout.LayoutCommand = "EDITQUICKFORM";

                layout.Items
                .RemoveBy("UserID")
                .RemoveBy("IsPublic")
                .RemoveBy("IsPublished")
                .RemoveBy("Description")
                .RemoveBy("LastCount");

                return layout;
            }
        }


        /// <summary>
        /// Minimal new form for an unpublished filter: only Title and OperatingOnType are kept.
        /// </summary>
        public LayoutConfiguration NewUnpublishedForm
        {
            get 
            {
                var layout = NewForm;
                layout.LayoutCommand = "NEWUNPUSBLISHEDFORM";
                layout.Label = LabelConfiguration.TextOnly("Add New Condition From Another Table");

                layout.Items = new List<LayoutFieldConfiguration>()
                {
                    FieldConfiguration.Auto("Title"),
                    FieldConfiguration.Auto("OperatingOnType").WithLabel(LabelConfiguration.TextOnly("Table where condition will come from"))
                    
                };

                // ENTER is bound to save-and-continue, which leads on to EditUnpublishedForm;
                // save-and-close and Close are also offered.
                layout.TopToolbar = new List<ToolbarItemConfiguration>(){ ToolbarItemConfiguration.Action("SaveUnpublishedAndClose"),
                                                                                                               ToolbarItemConfiguration.Action("SaveUnpublishedAndContinue").WithENTER(), ToolbarItemConfiguration.Action("Close")};

                return layout;
            }
        }

        public LayoutConfiguration EditUnpublishedForm
        {
            get 
            {
                var layout = EditForm;
                layout.LayoutCommand = "EDITUNPUBLISHEDFORM";
                layout.Label = LabelConfiguration.TextOnly("Add Conditions From Another Table");

                // The first tab group must be read before Items is reassigned below; afterwards
                // the original list, and its tabs, are no longer reachable from the layout.
                var firstTabs = layout.Items.GetFirstTabs();

                layout.Items = new List<LayoutFieldConfiguration>()
                {
                    FieldConfiguration.Auto("Title"),
                    FieldConfiguration.Auto("OperatingOnType").WithTemplate("{{OperatingOnTitle}}").WithLabel(LabelConfiguration.TextOnly("Current Table That Conditions Are Operating On")),
                    firstTabs
                };

                return layout;
            }
        }

        // --------------------------------
        // CONFIGURATION
        // --------------------------------

        public override List<GridColumnConfiguration> AdjustGridColumns(List<GridColumnConfiguration> Columns)
        {
            // Points the type and user columns at their readable companions, narrows Title to 200,
            // drops IsPublished and adds an Active column of width 80 after IsPublic.
            return Columns.ChangePropertyName("OperatingOnType", "OperatingOnTitle")
                          .ChangePropertyName("UserID", "Username")
                          .ChangeWidth("Title", 200)
                          .RemoveBy("IsPublished")
                          .InsertAfter((x) => x.PropertyName == "IsPublic", GridColumnConfiguration.Simple("Active", 80));
        }

        public override LayoutConfiguration AdjustGridForm(LayoutConfiguration layout)
        {
            // Adds a picklist filter on OperatingOnType right after the toolbar's built-in filter
            // item.
            layout.TopToolbar.InsertAfter((x) => x.Type == ToolbarItemType.Filter, ToolbarItemConfiguration.Picklist(
                                        typeof(AvailableFilterOperatingTypesPickList), "OperatingOnType", PrimitiveType.String, "By Operating On", 140, true, false, false, true
                                        ));

            layout.TopToolbar.InsertAfter((x) => x.PropertyName == "New", ToolbarItemConfiguration.Action("Copy"));

            // The grid refresh variant sits just before Delete; Copy is placed after New.
            layout.TopToolbar.InsertBefore((x) => x.PropertyName == "Delete", ToolbarItemConfiguration.Action("RefreshLastCountGrid"));

            return layout;
        }

        public override List<LayoutFieldConfiguration> AdjustEditFormItems(List<LayoutFieldConfiguration> Fields)
        {
            // Takes the first tab group of the given fields and drops two of its items by
            // position.
            var firstTabs = Fields.GetFirstTabs();

            // Index 2 is removed before index 0 so that the first removal does not shift the
            // second target. If this is the tab EditFormFields appends, the order drops "Filter
            // Conditions" first and then the workflows subview, leaving the parent-filter
            // conditions, runtime templates and modifiable tab.
            firstTabs.Items.RemoveAt(2);
            firstTabs.Items.RemoveAt(0);
            
            // Retitles the FilterConditionView subview left in the tabs.
            Fields.ChangeTabTitle(typeof(FilterConditionView), "Filter Conditions");

            // Returns a new list, so any item of Fields not re-added here leaves the edit form.
            // UserID, IsPublic, Active and Description move into a collapsed "Additional
            // Information" fieldset, and the trimmed tabs come last.
            return new List<LayoutFieldConfiguration>()
            {
                new Galsanex.Common.Admin.Views.Fast.Horizontal(new Galsanex.Common.Admin.Views.Fast.Fields.Horizontal(){FieldConfiguration.Auto("Title"), FieldConfiguration.Auto("OperatingOnType").WithTemplate("{{OperatingOnTitle}}")}),
                FieldConfiguration.Auto("FilterCategoryID"),
                FieldConfiguration.CheckBox("AllowRuntime"),
                new FieldSetConfiguration()
                {
                    Label = LabelConfiguration.TextOnly("Additional Information"),

                    Collapsed = true,
                    Collapsible = true,

                    Items = new List<LayoutFieldConfiguration>()
                    {
                        FieldConfiguration.TemplateField("Can combine with: {{CanCombineWith}}"),

                        FieldConfiguration.Auto("UserID").WithLabel(Galsanex.Common.Admin.Views.LabelConfiguration.TextOnly("Admin")),
                        new Galsanex.Common.Admin.Views.Fast.Horizontal(new Galsanex.Common.Admin.Views.Fast.Fields.Horizontal(){FieldConfiguration.Auto("IsPublic").WithLabel(Galsanex.Common.Admin.Views.LabelConfiguration.TextOnly("Can be used by other admins")).WithQuickTip("When this box is checked, all admins are able to use this filter. If this box is unchecked, access to this filter will be restricted exclusively to the admin listed in the admin field above."),
                                                              FieldConfiguration.Auto("Active")}),
                        FieldConfiguration.Auto("Description")
                    },
                },
                firstTabs
                
            };
        }


        public override List<string> AdjustEditFormDataFields(List<string> DataFields)
        {
            // Adds the two computed values the edit form's templates read: OperatingOnTitle and
            // CanCombineWith.
            return DataFields.AddTo("OperatingOnTitle").AddTo("CanCombineWith");
        }

        public override LayoutConfiguration AdjustEditForm(LayoutConfiguration layout)
        {
            // On the edit form, RefreshLastCount is placed right after Close.
            layout.TopToolbar.InsertAfter("Close", ToolbarItemConfiguration.Action("RefreshLastCount"));
            return layout;
        }

        /// <summary>
        /// Shapes the new form. EditFormFields starts from this same output, so changes here also
        /// reach the edit form.
        /// </summary>
        public override List<LayoutFieldConfiguration> AdjustNewFormItems(List<LayoutFieldConfiguration> Fields)
        {
            // The removals run first, and each later MoveTo index applies to the list as it stands
            // after the preceding moves and groupings, so reordering these calls changes the final
            // positions.
            return Fields
                   .RemoveBy("Quick")
                   .RemoveBy("LastCount")
                   .RemoveBy("IsPublished")
                   .MoveTo("Title", 0)
                   .MoveIntoHorizontal(new Galsanex.Common.Admin.Views.Fast.Fields.Horizontal(){ "OperatingOnType", "UserID" })
                   .MoveIntoHorizontal(new Galsanex.Common.Admin.Views.Fast.Fields.Horizontal(){"IsPublic", "Active"})
                   .MoveTo("Description", 3)
                   .ChangeBy("UserID", (x) => x.WithLabel(Galsanex.Common.Admin.Views.LabelConfiguration.TextOnly("Admin")))
                   .ChangeBy("IsPublic", (x) => x.WithLabel(Galsanex.Common.Admin.Views.LabelConfiguration.TextOnly("Can be used by other admins")))
                   .MoveTo("AllowRuntime", 2)
                   ;
        }

        #region properties

		/// <summary>
		/// Key with a new Guid on create; hidden and disabled, and sent with the new form through
		/// NewFormAdditionalDataFields.
		/// </summary>
		[PrimaryKey, NewValue(NewValue.SpecialValue.Guid), IsRequired, NiceName("Filter"), Sortable, DataField, DoNotEncode, Hidden, Disabled]
		public virtual Guid FilterID {get; set;}

		/// <summary>
		/// Required title of at most 100 characters; also the grid's initial sort column.
		/// </summary>
		[IsRequired, NiceName("Title"), Sortable, DataField, DoNotEncode, StringLength(100), Searchable, NewValue("")]
		public virtual string Title {get; set;}

		[NiceName("Description"), Sortable, DataField, DoNotEncode, StringLength(1000), Searchable, NewValue(""), IsTextArea]
		public virtual string Description {get; set;}

        /// <summary>
        /// Required type string chosen from FilterableOperatingOnTypesPickList; CanCombineWith
        /// reads the same key to describe combinable types.
        /// </summary>
        [NiceName("Table where filter will be used"), Sortable, DataField, DoNotEncode, StringLength(255), Searchable, IsRequired, NewValue(""), PicklistField(PicklistName = typeof(FilterableOperatingOnTypesPickList), Mode = PicklistMode.Dialog)]
        public virtual string OperatingOnType { get; set; }
        
        /// <summary>
        /// Owner of the filter, labelled "Admin" in the forms and shown in the grid as Username.
        /// </summary>
        [PicklistField(PicklistName = typeof(User.UserPickList), Mode = PicklistMode.Dialog), NiceName("User"), Sortable, DataField, DoNotEncode]
		public virtual Guid? UserID {get; set;}

		/// <summary>
		/// New filters start private; NewUnpublished also sets this to false.
		/// </summary>
		[NiceName("Is Public"), Sortable, DataField, DoNotEncode, BoolDisplay("Yes","No","unknown"), NewValue(false)]
		public virtual bool IsPublic {get; set;}

		/// <summary>
		/// New filters start published, but both unpublished save actions and NewUnpublished force
		/// this to false.
		/// </summary>
		[NiceName("Is Published"), Sortable, DataField, DoNotEncode, BoolDisplay("Yes","No","unknown"), NewValue(true)]
		public virtual bool IsPublished {get; set;}

		/// <summary>
		/// Hidden field, removed from the new form and the quick edit form.
		/// </summary>
		[NiceName("Quick"), DataField, DoNotEncode, IsTextArea, Searchable, Hidden, NewValue("")]
		public virtual string Quick {get; set;}

		/// <summary>
		/// Nullable until a count has been taken; the RefreshLastCount actions update it.
		/// </summary>
		[NiceName("Last Count"), Sortable, DataField, DoNotEncode]
		public virtual int? LastCount {get; set;}

		/// <summary>
		/// Required and true on create; the display strings are HTML spans for active and inactive.
		/// </summary>
		[IsRequired, NiceName("Active"), Sortable, DataField, DoNotEncode, BoolDisplay("<span class='tw-active'>Active</span>","<span class='tw-inactive'>Inactive</span>","unknown"), NewValue(true)]
		public virtual bool Active {get; set;}

		/// <summary>
		/// Set to server time on create and not editable; added to the edit form's data fields.
		/// </summary>
		[IsRequired, NiceName("Created"), Sortable, DataField, DoNotEncode, NewValue(NewValue.SpecialValue.ServerDateTime), Disabled, DatetimeDisplay(Display=DatetimeDisplayEnum.Time)]
		public virtual DateTime Created {get; set;}

		[NiceName("Created By"), Sortable, DataField, DoNotEncode, Disabled]
		public virtual Guid? CreatedBy {get; set;}

		[IsRequired, NiceName("Modified"), Sortable, DataField, DoNotEncode, Disabled, NewValue(NewValue.SpecialValue.ServerDateTime), DatetimeDisplay(Display=DatetimeDisplayEnum.Time)]
		public virtual DateTime Modified {get; set;}

		[NiceName("Modified By"), Sortable, DataField, DoNotEncode, Disabled]
		public virtual Guid? ModifiedBy {get; set;}

        /// <summary>
        /// Defaults to false and appears as a checkbox in the edit form.
        /// </summary>
        [IsRequired, NiceName("Allow filter conditions to be edited at runtime", "When you create a filter in BigIS, you add conditions (e.g., 'gender = male,' 'city = Boulder,' etc.) to the filter. For example, a filter titled <em>People with addresses in Boulder</em> will have the condition 'addresses where city = Boulder.' When you apply this filter in the people table, it will return a list of all people with addresses in Boulder. But, what if next time you want to see a list of people in Denver? Normally, you'd have to build another filter to do this. However, if you check the box here, you can create a single filter with 'editable' conditions instead. This means you can create one filter and title it 'People who live in city X' and add an editable condition for the city. When you apply the filter to the people table, you will be able to change the city condition to any city you'd like on-the-fly (i.e., at <em>runtime</em>).<br /><br />Keep in mind, not all filters need this option checked, use this option only for filters that would be helpful to change at the moment you apply it to a table."), Sortable, DataField, DoNotEncode, BoolDisplay("Yes", "No", "unknown"), NewValue(false)]
        public virtual bool AllowRuntime { get; set; }

        /// <summary>
        /// Optional category; its ForeignKey attribute names FilterCategoryTitle as the field for
        /// the category's Title.
        /// </summary>
        [PicklistField(PicklistName = typeof(FilterCategory.FilterCategoryPickList), Mode = PicklistMode.Dialog), ForeignKey(typeof(FilterCategory), "Title", "FilterCategoryTitle", "Filter Category"), NiceName("Filter Category"), Sortable, DataField, DoNotEncode]
        public virtual Guid? FilterCategoryID { get; set; }

        /// <summary>
        /// Read-side title of the category, added to the edit form's data fields and removed from
        /// the grid inside a category.
        /// </summary>
        [DataField, Sortable, Searchable, NiceName("Filter Category")]
        public string FilterCategoryTitle { get; set; }

// for GRID_FILTER_CATEGORY -------------------------------------

		public virtual StateConfiguration ForFilterCategory
		{
			get {
                // Grid of the filters in one category, loaded by Filter.App.GetByFilterCategoryID
                // and matched on FilterCategoryID.
                var actionable = RunAdjustment(Grid);
				actionable.Command = "FORFILTERCATEGORY";
				actionable.LayoutCommand = "FORFILTERCATEGORYFORM";
	            actionable.Method = MethodConfiguration.MethodInvoke(typeof(Filter.App), "GetByFilterCategoryID");
	            actionable.OperatingOnTypeMatchPropertyName = "FilterCategoryID";
				return actionable; 
			}
		}

		public virtual LayoutConfiguration ForFilterCategoryForm
		{
			get {
				// Grid layout inside a category: the category column is dropped, and Delete
				// becomes a "Remove" action.
				var layout = RunAdjustment(GridForm);
				layout.LayoutCommand = "FORFILTERCATEGORYFORM";

	            layout.Items.ChangeBy((a) => a is GridConfiguration, (a) => {
		                var grid = ((GridConfiguration)a); 

		                grid.ColumnSetup.RemoveBy("FilterCategoryTitle");

		                // Delete in the context menu is routed to DeleteForFilterCategory, titled
		                // "Remove".
		                grid.ContextMenu.ChangeBy((x) => x.PropertyName == "Delete", (x) => { x.PropertyName = "DeleteForFilterCategory"; x.Title = "Remove"; return x; });
		                grid.DoubleClickPropertyName = "EditForFilterCategory";

		                // A category-scoped edit entry is added after Edit and becomes the
		                // double-click target; the plain Edit entry is retitled "Edit Relationship
		                // to ".
		                grid.ContextMenu.InsertAfter((x) => x.PropertyName == "Edit", new ContextMenuConfiguration() { PropertyName = "EditForFilterCategory", Title = "Edit " });
		                grid.ContextMenu.ChangeBy((x) => x.PropertyName == "Edit", (x) => { x.Title = "Edit Relationship to "; return x; });

		                return grid; });
	            
	            layout.TopToolbar.ChangePropertyName("New", "NewForFilterCategory");
	            
	            // The grid sort is adjusted only when the layout has no initial sort yet.
	            if(layout.InitialSort == null)
	            {
                    AdjustGridSort(layout);
	            }
	            
	            layout.TopToolbar.ChangePropertyName("Delete", "DeleteForFilterCategory");

	            layout.Label = LabelConfiguration.TextOnly("Filters");
	            // The null-conditional leaves layouts without a bottom toolbar unchanged.
	            layout.BottomToolbar?.RemoveBy("Tree");

	            layout.FocusPropertyName = FirstFocusableField(layout.Items);
				return layout; 
			}
		}

		[Galsanex.Common.Admin.Views.TemplateField]
		public string NewForFilterCategoryTemplate
		{
			// Header template that takes Title from the __view object, not from the filter record.
			get {  return @"<div class='tw-info-header'>Add Filter to Filter Category <b>{{#with __view}}{{Title}}{{/with}}</b></div>"; }
		}

		public virtual StateConfiguration NewForFilterCategory
		{
			get {
                // Adjusted New state for the category context, with an icon-only label.
                var actionable = RunAdjustment(New);
				actionable.Command = "NEWFORFILTERCATEGORY";
				actionable.LayoutCommand = "NEWFORFILTERCATEGORYFORM";
                actionable.Label = LabelConfiguration.TextAndIcon(null, "tw-icon-addnew");
				return actionable; 
			}
		}

		public virtual LayoutConfiguration NewForFilterCategoryForm
		{
			get {
				// New form inside a category: the category picker is removed, a header is added
				// and the FilterID field is wrapped in a fieldset.
				var layout = RunAdjustment(NewForm);
            
				layout.LayoutCommand = "NEWFORFILTERCATEGORYFORM";

	            layout.Items.RemoveBy("FilterCategoryID");

	            layout.Label.Text = "Add Filter to Filter Category";

	            // The header template goes in at position 0, above every other item.
	            layout.Items.InsertAt(0, FieldConfiguration.TemplateField(nameof(NewForFilterCategoryTemplate)));


	            // The FilterID item is replaced by a fieldset that holds the FilterID field at
	            // anchor size, labelled to pick an existing filter or create one.
	            layout.Items.ReplaceBy
	            (
                   (x) => x.PropertyName == "FilterID", 
                   new FieldSetConfiguration()
                   {
	                    Label = LabelConfiguration.TextOnly("Find an existing Filter or create a new one..."),
                    
	                    Layout = FieldSetLayout.Anchor,

	                    Items = new List<LayoutFieldConfiguration>()
	                    {
		                        FieldConfiguration.Auto("FilterID").WithSize(SizeConfiguration.Anchor95),
	                    }
	               }
                );


	            // Save-and-continue becomes save-and-new, and ENTER is bound to it.
	            layout.TopToolbar.ChangePropertyName("SaveNewAndContinue", "SaveNewAndNew");

	            layout.TopToolbar.SetEnter("SaveNewAndNew");

	            layout.FocusPropertyName = FirstFocusableField(layout.Items);

				return layout;
			}
		}

		public virtual StateConfiguration EditForFilterCategory
		{
			get {
                // Adjusted Edit state for the category context, with an icon-only label;
                // EditForFilterCategoryForm drops the category picker.
                var actionable = RunAdjustment(Edit);
				actionable.Command = "EDITFORFILTERCATEGORY";
				actionable.LayoutCommand = "EDITFORFILTERCATEGORYFORM";
                actionable.Label = LabelConfiguration.TextAndIcon(null, "tw-icon-edit");
				return actionable; 
			}
		}

		public virtual LayoutConfiguration EditForFilterCategoryForm
		{
			get {
				var layout = RunAdjustment(EditForm);
				layout.LayoutCommand = "EDITFORFILTERCATEGORYFORM";

	            layout.Items.RemoveBy("FilterCategoryID");

	            MarkFirstFocusField(layout.Items);
				return layout;
			}
		}

		public virtual ActionConfiguration DeleteForFilterCategory
		{
			get {
				// Adjusted Delete for the category context; it assumes the base Delete already has
				// a Label, since only its Text is set.
				var actionable = RunAdjustment(Delete);
				actionable.Command = "DELETEFORFILTERCATEGORY";
				actionable.Label.Text = "Remove";
				return actionable; 
			}
		}


// -----------------------

        #endregion

        #region overrides

		public override List<Galsanex.Common.Admin.Views.GridColumnConfiguration> GridColumns 
		{
			get {
				// Base column set and widths; AdjustGridColumns then renames, resizes and adds
				// columns.
				return new FastColumnList()
					{ 
						{ "Title",		240 },					{ "FilterID",	0 },				{ "OperatingOnType",	120 },					{ "UserID",	120 },					{ "IsPublic",	72 },
						{ "Description",	120 },				
						{ "LastCount",	120 }
					};
			}
		}

		public override string GridLabelText
		{
			get { return "Filters"; }
		}

		public override SortBy GridInitialSort
		{
			// Grid starts sorted by Title ascending.
			get { return new SortBy() { PropertyName = "Title", Direction = SortDirection.Ascending }; }
		}

		public override List<ToolbarItemConfiguration> GridTopToolbar()
		{
			var toolbar = base.GridTopToolbar();
			
			// Adds an Active status picklist right after the toolbar's built-in filter item.
			toolbar.InsertAfter(t => t.Type == ToolbarItemType.Filter, ToolbarItemConfiguration.Picklist(
                                                                        typeof(Galsanex.Common.Admin.Views.ActiveColumnFilter), "Active", PrimitiveType.Bool, "By Active Status", 120, false, true, false, true, "true"
                                                                        ));
			
			return toolbar;
		}

		public override string EditFormTitle
		{
			// Template title filled from the record's Title.
			get { return "Edit Filter: {{Title}}"; }
		}

		public override List<LayoutFieldConfiguration> EditFormFields
		{
			get
			{
				// Starts from OverrideNewFormItems when set, otherwise from the adjusted new-form
				// fields.
				var tabs = OverrideNewFormItems ?? AdjustNewFormItems(NewFormFields);

				// Appends one tab group of subviews; WithMap links this filter's FilterID to
				// CheckpointFilterID on workflows and to ParentFilterID on filter conditions,
				// while the plain "Filter Conditions" subview has no map.
				tabs.Add
				(new TabConfiguration()
					{
						Size = SizeConfiguration.Anchor95AndHeight(400),
						Items = new List<LayoutFieldConfiguration>()
							{
                                SubviewConfiguration.SimpleAsFit("Workflows using for Checkpoint Filter", typeof(WorkflowView), "FORFILTER").WithMap("FilterID", "CheckpointFilterID"),
                                SubviewConfiguration.SimpleAsFit("Filter Conditions using for Parent Filter", typeof(FilterConditionView), "FORFILTER").WithMap("FilterID", "ParentFilterID"),
								SubviewConfiguration.SimpleAsFit("Filter Conditions", typeof(FilterConditionView), "FORFILTER"),
								SubviewConfiguration.SimpleAsFit("Runtime Filter Parameter Templates", typeof(RuntimeFilterParameterTemplateView), "FORFILTER"),
								GetModifiableTab(nameof(FilterID))
							}
					}
				);
				
				return tabs;
			}
		}

		public override string[] EditFormAdditionalDataFields
		{
			get {
				// Starts from the new-form extras and appends audit fields and the category title,
				// each only when absent so none appears twice. From ["FilterID"] the result is
				// FilterID, Created, CreatedBy, Modified, ModifiedBy and FilterCategoryTitle.
				var fields = NewFormAdditionalDataFields.ToList();
				
				if (!fields.Contains(nameof(Created)))
					fields.Add(nameof(Created));
				
				if (!fields.Contains(nameof(CreatedBy)))
					fields.Add(nameof(CreatedBy));
				
				if (!fields.Contains(nameof(Modified)))
					fields.Add(nameof(Modified));
				
				if (!fields.Contains(nameof(ModifiedBy)))
					fields.Add(nameof(ModifiedBy));

				if (!fields.Contains(nameof(FilterCategoryTitle)))
					fields.Add(nameof(FilterCategoryTitle));

				return fields.ToArray();
			}
		}

		public override string NewFormTitle
		{
			get { return "Add Filter"; }
		}

		public override List<LayoutFieldConfiguration> NewFormFields
		{
			get
			{
				return new List<LayoutFieldConfiguration>()
				{
					FieldConfiguration.Auto("Title"),
					FieldConfiguration.Auto("Description"),
					FieldConfiguration.Auto("OperatingOnType"),
					FieldConfiguration.Auto("UserID"),
					FieldConfiguration.Auto("IsPublic"),

					FieldConfiguration.Auto("IsPublished"),
					FieldConfiguration.Auto("Quick"),
					FieldConfiguration.Auto("LastCount"),
					FieldConfiguration.Auto("Active"),

					FieldConfiguration.Auto("AllowRuntime"),
					FieldConfiguration.Auto("FilterCategoryID"),
				};
			}
		}

		public override string[] NewFormAdditionalDataFields
		{
			// FilterID travels with the new form even though it is not a visible field there.
			get { return new string[]{nameof(FilterID)}; }
		}
        #endregion
    }
}
