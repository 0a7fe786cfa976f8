/*
 * Builds the admin screen configuration for Event records. Its properties declare data fields and
 * grid columns, and its getters return state, action, layout and link objects. Toolbars, reactions
 * and subviews refer to these objects by name strings such as "SaveQuickAdd" or "EditorViewType".
 * The quick-add path goes from QuickAdd to QuickAddForm and then to a SaveQuickAdd variant, all
 * through QuickEvent. Full editing loads through Event.App.GetFull and saves through
 * SaveMethodConfiguration. The ForTemplate and ForParent families rename commands on the base
 * Grid, New, Edit and Delete objects so the view can be embedded under a template or a parent
 * item, and the nested ParentFinderView and NiceView attach events to parents and list them in
 * joins.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using System.Data;
using Galsanex.Common.Lib;
using Galsanex.Common.Lib.Application;
using Galsanex.Common.Lib.Linq;
using Galsanex.Common.Lib.Validation;
using Galsanex.Common.Admin.Views;

namespace Galsanex.Platform.Application.Views { 
	using Data = global::Galsanex.Platform.Application.Data;
    using Static = global::Galsanex.Common.Admin.Views;

    
	/// <summary>
	/// The generic arguments tie the view to Event, its Full and App companions, the tw_Event row
	/// and a Guid key. Many toolbar items and links in this class name their target property by
	/// string, for example ToolbarItemConfiguration.Action("Copy"). Renaming a property therefore
	/// also means changing every string that names it.
	/// </summary>
	public class EventView : CrudViewBaseSimple<Event, Event.Full, Event.App, Data.tw_Event, Guid> {
	    #region Transform Properties
		/// <summary>
		/// Quick-add transform value. It is shown only when Choice equals "ALLDAY", through the
		/// SHOW_HIDE awareness on the "All Day Occurrence" fieldset in QuickAddForm.
		/// </summary>
		[DataField]
        [NiceName("Date of All Day")]
        public DateTime? AllDayDate { get; set; }
		[DataField, Hidden]
        public Guid MetaDataGroupID { get; set; }
		/// <summary>
		/// When this value changes in QuickAddForm, the "Dates" reaction copies it into EndDate.
		/// EndDate therefore follows BeginDate unless the user edits EndDate afterwards.
		/// </summary>
		[DataField]
        [NiceName("Starts On:")]
        public DateTime BeginDate { get; set; }
		[DataField]
        [NiceName("Ends On:")]
        public DateTime EndDate { get; set; }
		/// <summary>
		/// BeginTime and EndTime are bound to TimeField controls ("From:" and "To:") in the Single
		/// Event fieldset of QuickAddForm.
		/// </summary>
		[DataField]
        public int BeginTime { get; set; }
		[DataField]
        public int EndTime { get; set; }
		/// <summary>
		/// Takes one of the radio values "SINGLE", "ALLDAY" or "RECUR". Each value shows exactly
		/// one of the three date fieldsets in QuickAddForm and hides the other two.
		/// </summary>
		[DataField]
        public string Choice { get; set; }
		/// <summary>
		/// The value is read from the transform object's "EndDate" entry. The empty setter discards
		/// any value bound to this property, so assigning it changes nothing.
		/// </summary>
		[DataField]
        public DateTime? UntilDateTime { get { return GetFromTransformObject<DateTime?>("EndDate"); } set { } }
		/// <summary>
		/// Frequency, Interval, ByDay and Count sit in the QuickAddForm DataFields list. They
		/// appear next to the recurrence items that FormConfigurationLibrary.GetRecurrenceFormItems
		/// supplies for the "RECUR" fieldset.
		/// </summary>
		[DataField]
        public string Frequency { get; set; }
		[DataField]
        public int? Interval { get; set; }
		[DataField]
        public string ByDay { get; set; }
		[DataField]
        public int? Count { get; set; }
		[DataField]
        [NiceName("Avaiable Seats")]
        public int AvailableSeats { get; set; }
		/// <summary>
		/// Item source for the IncludeCalendars checkbox group. Each entry's Title becomes the box
		/// label and its CalendarID becomes the box value.
		/// </summary>
		[DataField]
        public List<Calendar> Calendars { get; set; }
		/// <summary>
		/// DoNotEncode leaves the raw string intact. SaveMethodConfiguration parses it as a JSON
		/// object and takes each key as a calendar Guid. For example, an object with two keys
		/// becomes a list of two Guids, and the values are ignored.
		/// </summary>
		[DataField, DoNotEncode]
        public string IncludeCalendars { get; set; }
		#endregion
	
		
		#region New Action Logic
        /// <summary>
        /// Opens the quick-add form: command QUICKADD, layout QUICKADDFORM, with a new record
        /// obtained from QuickEvent.GetNew. AdjustGridForm places this action third in the grid
        /// toolbar, and SaveQuickAddAndNew returns here after saving.
        /// </summary>
        public Galsanex.Common.Admin.Views.StateConfiguration QuickAdd { get {
                return new StateConfiguration {
                    Command = "QUICKADD",
                    LayoutCommand = "QUICKADDFORM",                    
                    Method = MethodConfiguration.MethodInvoke(typeof(QuickEvent), "GetNew"),
                    Label = LabelConfiguration.TextAndIcon("Add Event", "tw-icon-addnew")
               };
            }
        }
        
        
        /// <summary>
        /// Saves through QuickEvent.Save using simple apply. It requires a selection and
        /// auto-selects the first row, and it reports a data change on Event. On success it
        /// switches the window to EDIT. The two variants below start by reading this getter, so
        /// settings changed here also reach them unless they override the setting.
        /// </summary>
        public virtual ActionConfiguration SaveQuickAdd {
            get {
                return new ActionConfiguration {
                   Command = "SAVEQUICKADD",
                   Selection = SelectionConfiguration.IsRequiredAndAutoSelectFirst(),
                   Mask = "Saving...",
                   Method = MethodConfiguration.MethodInvokeWithSimpleApply(typeof(QuickEvent), "Save"),
                   Label = LabelConfiguration.TextAndIcon("Save and Continue", "tw-icon-saveandcontinue"),
                   CausesDataChange = true,
                   ResetDirty = true, 
                   OnSuccessChangeToCommand = "EDIT",
                   OperatingOnTypes = new List<Type> { typeof(Event) }
                };
            }
        }
        
        
        /// <summary>
        /// SaveQuickAdd builds a new object on every read, so mutating ret leaves SaveQuickAdd
        /// itself untouched. Clearing OnSuccessChangeToCommand and setting Close makes this variant
        /// close the window instead of moving to EDIT. Its command name must differ from the other
        /// two variants.
        /// </summary>
        public virtual ActionConfiguration SaveQuickAddAndClose { get {
                var ret = SaveQuickAdd;
                ret.Label = LabelConfiguration.TextAndIcon("Save and Close", "tw-icon-saveandclose");
                ret.Command = "SAVEQUICKADDCONTINUE";
                ret.OnSuccessChangeToCommand = null;
                ret.Close = true;
                ret.ResetDirty = true;
                return ret;
            }
        }
        
        
        /// <summary>
        /// Same save, but on success the window switches back to QUICKADD so the next event can be
        /// entered straight away.
        /// </summary>
        public virtual ActionConfiguration SaveQuickAddAndNew { get {
                var ret = SaveQuickAdd;
                ret.Label = LabelConfiguration.TextAndIcon("Save and Add Another", "tw-icon-saveandnew");
                ret.Command = "SAVEQUICKADDNEW";
                ret.OnSuccessChangeToCommand = "QUICKADD";
                ret.ResetDirty = true;
                return ret;
            }
        }
        #endregion
        
        #region Edit Action Logic
        /// <summary>
        /// Adds Occurrence to the types the base save reports as changed. This assumes base.Save
        /// supplies a non-null OperatingOnTypes list.
        /// </summary>
        public override ActionConfiguration Save {
		    get { 
		        var save = base.Save;
		        save.OperatingOnTypes.Add(typeof(Occurrence));
		        return save;
		    }
		}
		
		
		/// <summary>
		/// Copies the selected event through Event.App.Copy after the user confirms. The action is
		/// enabled only with a selection. AdjustGridForm inserts it into the grid toolbar just
		/// before Edit.
		/// </summary>
		public ActionConfiguration Copy { get {
				return new ActionConfiguration {
					Command = "COPY",
					Label = LabelConfiguration.TextAndIconAndQtip("Copy", "tw-icon-copy", "Copy Selected Event"), 
					Selection = SelectionConfiguration.RequiredAndEnableOn(), 
					Method = MethodConfiguration.MethodInvoke(typeof(Event.App), "Copy"),
					Mask = "Copying Event...",
					CausesDataChange = true, 
					OperatingOnTypes = new List<Type> { typeof(Event) }, 
					Confirmation = new ConfirmationConfiguration {
						Title = "Copy Event?", 
						Message = "Are you sure you want to copy this Event?<br/><br/>"
						        + "Event Info, Custom Fields, and Tags will be copied, nothing else will."
					}
				};
			}
		}
        #endregion
        
        
        #region Views Configuration
        /// <summary>
        /// Layout for the QUICKADDFORM command. The LayoutCommand here must match the one set in
        /// QuickAdd, or the state would not find its form.
        /// </summary>
        public LayoutConfiguration QuickAddForm { get {
                // Pairs EventID with ParentID and SystemClassID with ParentSystemClassID for the
                // "Additional Event Information" subview. The metadata grid therefore sees this
                // event as its parent.
                var parameterMap = new ParameterMap("EventID", "ParentID").AddTo("SystemClassID", "ParentSystemClassID");
                // DataFields lists every value the form carries, including hidden ones and the
                // recurrence fields. A control bound to a property missing from this list would
                // have no data. Dirty reuses the edit form's setting.
                return new FormConfiguration {
                    LayoutCommand = "QUICKADDFORM",
                    Dirty = EditForm.Dirty,
                    Label = LabelConfiguration.TextOnly("Quick Add New Event"),
                    DataFields = new List<string> { "EventID", "Title", "Description", "BeginDate", "EndDate", "BeginTime", "EndTime", "UntilDateTime", 
                                                    "TemplateID", "TagFilterID", "Choice", "Frequency", "Interval", "ByDay", "Count", "Link", "Calendars", "AllDayDate"},
                    TopToolbar = new List<ToolbarItemConfiguration> { 
                        ToolbarItemConfiguration.Action("SaveQuickAddAndClose"),
                        ToolbarItemConfiguration.Action("SaveQuickAdd"), 
                        ToolbarItemConfiguration.Action("SaveQuickAddAndNew"),
                        ToolbarItemConfiguration.Action("Close")
                    }, 
                    Reactions = new List<ReactionConfiguration> { new ReactionConfiguration { 
                        // Runs whenever BeginDate changes. The lambda reads BeginDate as a string
                        // and tries to convert it. It returns an object with a formatted EndDate
                        // only when the parsed year is later than 1900. If parsing throws, or the
                        // year test fails, it returns null.
                        Trigger = new ReactionTriggerConfiguration("BeginDate"), 
                        ReactionMethod = MethodConfiguration.ReactionLambdaMethod("Dates", 
                            p => {
                                var date_str = p.GetValueOr<string>("BeginDate", null);
                                try {
                                    var date = Convert.ToDateTime(date_str);
                                    // The year test filters out DateTime.MinValue, which
                                    // Convert.ToDateTime returns for a null string. For example, a
                                    // cleared BeginDate parses to year 1, fails the test, and
                                    // EndDate is left alone. Text that cannot be parsed throws
                                    // FormatException, which the empty catch swallows.
                                    if(date.Year > 1900) return new { EndDate = Galsanex.Common.Lib.Extension.ToProperString(date) };
                                } catch {}
                                return null;
                            })
                    }}, 
                    Items = new List<LayoutFieldConfiguration> {
                        FieldConfiguration.Auto("Title"),
                        FieldConfiguration.TextArea("Description").WithSize(SizeConfiguration.HeightValue(300)),
                        FieldConfiguration.Auto("TemplateID"),
                        new FieldSetConfiguration {
                            Label = LabelConfiguration.TextOnly("Calendars").WithQuicktip("Choose the calendars where this event will be shown."), 
                            Items = new List<LayoutFieldConfiguration> {
                                new CheckboxGroupConfiguration {
                                    // The checked boxes are written to IncludeCalendars. The
                                    // available boxes come from the Calendars list, using Title as
                                    // the label and CalendarID as the value.
                                    PropertyName = "IncludeCalendars", 
                                    GetItemsFromPropertyName = "Calendars", 
                                    GetItemsTextPropertyName = "Title", 
                                    GetItemsValuePropertyName = "CalendarID" 
                                }
                            }
                        }, 
                        SubviewConfiguration.Simple("Additional Event Information", typeof(MetaDataGroupDynamicForm), "GRID")
                            .WithMap(parameterMap)
                            .WithPropertyName("MetaData")
                            .WithSize(SizeConfiguration.Anchor95)
                            .WithDataAwareness(new DataAwareChangeConfiguration{
                                PropertyName = "TemplateID",
                                Type = DataAwareChangeTypeEnum.RUN_REACTION
                            }), 
                        ContainerConfiguration.Fieldset("Date and Time Details", new FieldSetConfiguration {
                            Items = new List<LayoutFieldConfiguration> {
                                FieldConfiguration.RadioGroup("Choice", null, new RadioGroupConfiguration { 
                                    Items = new List<PickListItem> {
                                        new PickListItem("Single Event", "SINGLE" ),
                                        new PickListItem("All Day Event", "ALLDAY" ),
                                        new PickListItem("Repeating Event", "RECUR" )
                                    }
                                }),
                                ContainerConfiguration.Fieldset("All Day Occurrence", new FieldSetConfiguration {
                                    Items = new List<LayoutFieldConfiguration> {
                                        FieldConfiguration.DatePicker("AllDayDate", "Date of All Day Occurrence", new DatePickerConfiguration())
                                    }, DataAwareness = new DataAwareChangeConfiguration {
                                        PropertyName = "Choice",
                                        Value = "ALLDAY",
                                        Type = DataAwareChangeTypeEnum.SHOW_HIDE
                                    }                       
                                }),
                                ContainerConfiguration.Fieldset("Single Event", new FieldSetConfiguration {
                                    Items = new List<LayoutFieldConfiguration> {
                                        ContainerConfiguration.Horizontal(SizeConfiguration.Anchor100, new List<LayoutFieldConfiguration> {
                                            FieldConfiguration.Auto("BeginDate"), FieldConfiguration.TimeField("BeginTime", "From:", new TimeFieldConfiguration()),
                                            FieldConfiguration.Auto("EndDate"), FieldConfiguration.TimeField("EndTime", "To:", new TimeFieldConfiguration())
                                        })
                                    }
                                })
                                .WithDataAwareness(new DataAwareChangeConfiguration { Type = DataAwareChangeTypeEnum.SHOW_HIDE, PropertyName = "Choice", Value = "SINGLE" })
                                .WithCssClass("tw-event-datetime-details tw-single-event-details-container"),
                                ContainerConfiguration.Fieldset("Repeating Event", new FieldSetConfiguration {
                                    Items = Common.Admin.Views.Library.FormConfigurationLibrary.GetRecurrenceFormItems()
                                })
                                .WithDataAwareness(new DataAwareChangeConfiguration { Type = DataAwareChangeTypeEnum.SHOW_HIDE, PropertyName = "Choice", Value = "RECUR" })
                                .WithCssClass("tw-event-datetime-details tw-repeating-event-details-container")
                            }
                        })
                        .WithCssClass("tw-event-datetime-details-container")
                    }
                };
            }
        }
        
        
        /// <summary>
        /// Export link offered only as a bulk action, keyed on EventID. EventsStandardQuery serves
        /// as both the datasource list and the query. AdjustGridForm puts it alone under the "Other
        /// Actions" group.
        /// </summary>
        public ViewLinkConfiguration ExportEvents { get {
                return ExportMapView.CreateForBulkActionOnly("ExportEvents", 
                    "EventID", 
                    LabelConfiguration.TextAndIcon("Export Events", "tw-icon-export"), 
                    "ExportEvents", 
                    new List<Datasources.IGalsanexDatasource> { new Datasources.Events.EventsStandardQuery() }, 
                    new Datasources.Events.EventsStandardQuery());
            }
        }
        
        
        /// <summary>
        /// The main grid loads through Event.App.SearchWithDates. AdjustGridForm also places
        /// StartDate and EndDate date pickers at the front of the toolbar.
        /// </summary>
        public override MethodConfiguration GridMethodConfiguration { 
            get { return MethodConfiguration.MethodInvoke(typeof(Event.App), "SearchWithDates"); }
        }
        
        
        public override int GridInitialPageSize { get { return 25; } }
		
		
		/// <summary>
		/// The order of steps matters here. EditParentDynamic is removed and the list is cleaned up
		/// first. Edit is then shrunk to an icon, and three items are inserted at indexes 0, 1 and
		/// 2. The final toolbar starts StartDate, EndDate, QuickAdd, then the existing items, with
		/// Copy just before Edit and the Other Actions group last.
		/// </summary>
		public override LayoutConfiguration AdjustGridForm(LayoutConfiguration form) {
			form.TopToolbar.RemoveBy(x => x.PropertyName == "EditParentDynamic");
			form.TopToolbar = ToolbarItemConfiguration.CleanupToolbarList(form.TopToolbar);
			form.TopToolbar.ChangeBy("Edit", x => 
			    x.WithLabel(LabelConfiguration.IconOnly("tw-icon-edit")));
			// Inserting at 0, then 1, then 2 keeps the three items in this order. Changing the
			// sequence of these calls would reorder them in the toolbar.
			form.TopToolbar.InsertAt(0, ToolbarItemConfiguration.DatePicker("StartDate"));
			form.TopToolbar.InsertAt(1, ToolbarItemConfiguration.DatePicker("EndDate"));
			form.TopToolbar.InsertAt(2, ToolbarItemConfiguration.Action("QuickAdd"));
			form.TopToolbar.InsertBefore(item => item.PropertyName == "Edit", 
			    ToolbarItemConfiguration.Action("Copy")
			);
			form.TopToolbar.Add(ToolbarItemConfiguration.GroupedActions(
	                LabelConfiguration.TextAndIcon("Other Actions", "tw-icon-advanced"),
	                "ExportEvents" // only include other actions here
	            ));
			return form;
		}
		
		
		/// <summary>
		/// Each call returns the list, so the chain applies in sequence. It widens Title to 240 and
		/// removes content, tag-filter, parent, description, link and alarm columns from the main
		/// grid.
		/// </summary>
		public override List<GridColumnConfiguration> AdjustGridColumns(List<GridColumnConfiguration> Columns) {
		    return Columns.ChangeWidth("Title", 240)
		        .RemoveBy("ContentTitle")
		        .RemoveBy("TagFilterTitle")
		        .RemoveBy("ParentTitle")
		        .RemoveBy("ParentSystemClassTitle")
		        .RemoveBy("ContentID")
		        .RemoveBy("Description")
		        .RemoveBy("Link")
		        .RemoveBy("UseDefaultAlarm");
		}
		
		
		// ----- For Edit -----
		public override MethodConfiguration EditMethodConfiguration { 
		    // The edit state loads the full event, including related data, through
		    // Event.App.GetFull.
		    get { return MethodConfiguration.MethodInvoke(typeof(Event.App), "GetFull"); }
		}
		
		
		/// <summary>
		/// Adds Calendars, SystemClassID, MetaData and RegistrationInformation to the edit form's
		/// data fields. The checkbox group and the metadata subview need the first three, and
		/// SaveMethodConfiguration reads MetaData back.
		/// </summary>
		public override List<string> AdjustEditFormDataFields(List<string> DataFields) {
		    return DataFields.AddTo("Calendars").AddTo("SystemClassID").AddTo("MetaData").AddTo("RegistrationInformation");
		}


        /// <summary>
        /// Save for the full edit form. It loads or creates the event, overlays the posted values,
        /// then hands the event, its metadata and the checked calendar IDs to Event.App.Update in
        /// one call.
        /// </summary>
        public override MethodConfiguration SaveMethodConfiguration {
            get {
                return MethodConfiguration.LambdaMethod(
                    p => {
                        var id = p.GetValueOr<Guid?>("EventID", null);
                        // Without EventID, nothing is loaded or written. The result is a
                        // field-level validation error on EventID.
                        if(id == null) return ValidationResult.InvalidField("EventID", "Cannot save an Event without EventID");
                        
                        // GetFull yields the stored event, or null for an unknown ID. In the null
                        // case a blank Event.Full is used, so the same path handles both existing
                        // and new IDs. ApplyDictionary then overwrites the loaded values with the
                        // posted ones.
                        var state = Event.App.GetFull(id.Value) ?? new Event.Full();
                        state.ApplyDictionary(p);
                        // The MetaData entry holds the values from the metadata subview, which
                        // uses the property name MetaData. They are wrapped in a
                        // ParameterDictionary so Update can take them.
                        var MetaData = p.GetValueOr<Dictionary<string,Object>>("MetaData", null);
                        var md_dict = new ParameterDictionary(MetaData);

                        // The posted data must carry IncludeCalendars as a JSON object string, and
                        // each key must parse as a Guid. JavaScriptSerializer turns the string
                        // into a ParameterDictionary whose keys are the calendar IDs.
                        object IncludeCalendarsObj = p.GetValueOr<string>("IncludeCalendars", null);
                        ParameterDictionary IncludedCalendars = 
                            new System.Web.Script.Serialization.JavaScriptSerializer().Deserialize<ParameterDictionary>((string)IncludeCalendarsObj);

                        // Only the keys are used. For example, an object with three keys gives
                        // three Guids, and "{}" gives an empty list. A key that is not a valid
                        // Guid makes the Guid constructor throw FormatException.
                        var calChecked = IncludedCalendars.Keys.Select(x => new Guid(x)).ToList();
                        
                        return Event.App.Update(state, md_dict, calChecked);
                    });
            }
        }
        
        
        /// <summary>
        /// Replaces the generated edit items with OverrideNewFormItems plus the first tab group
        /// found in the original layout, which is built by EditFormFields. If no tab group is
        /// found, only the form items remain. The tag and calendar join tabs are then removed;
        /// calendar membership stays editable through the IncludeCalendars checkbox group.
        /// </summary>
        public override LayoutConfiguration AdjustEditForm(LayoutConfiguration layout) {
            var firstTab = layout.Items.GetFirstTabs();
            // OverrideNewFormItems builds a new list on every read, so adding the tab here does
            // not affect later reads of that property.
            var CrudFormList = this.OverrideNewFormItems;
            if(firstTab != null) CrudFormList.Add(firstTab);
            
            layout.Items = CrudFormList;
            
            // and change the resource tabs
            layout.Items.RemoveTab(typeof(TagJoinView));
            layout.Items.RemoveTab(typeof(CalendarJoinEventView));
            // The resource tab is moved to index 1 after the two removals, so the index counts
            // only the tabs that remain.
            layout.Items.MoveTabTo(typeof(ResourceJoinEventView), 1);
            layout.Items.ChangeTabTitle(typeof(ResourceJoinEventView), "Manage Resource Reservations");
            
            return layout;
        }
        
        
        /// <summary>
        /// Shared field list for the new and edit forms: title, a 300-high description, the
        /// calendar checkboxes, IsClosing and Active side by side with TemplateID, and the metadata
        /// subview. EditFormFields and AdjustEditForm both start from it.
        /// </summary>
        public override List<LayoutFieldConfiguration> OverrideNewFormItems {
		    get {
                // Same EventID→ParentID and SystemClassID→ParentSystemClassID pairing as in
                // QuickAddForm.
                var parameterMap = new ParameterMap("EventID", "ParentID").AddTo("SystemClassID", "ParentSystemClassID");
                return new List<LayoutFieldConfiguration> {
                    FieldConfiguration.Auto("Title"),
                    FieldConfiguration.TextArea("Description").WithSize(SizeConfiguration.HeightValue(300)),
                    new FieldSetConfiguration {
                        Label = LabelConfiguration.TextOnly("Calendars").WithQuicktip("Choose the calendars where this event will be shown."), 
						CssClass = "tw-event-calendars-wrapper",
                        Items = new List<LayoutFieldConfiguration> {
                            new CheckboxGroupConfiguration {
                                // The same checkbox group as in QuickAddForm, so both forms post
                                // calendar choices in the same IncludeCalendars shape that
                                // SaveMethodConfiguration parses.
                                PropertyName = "IncludeCalendars", 
                                GetItemsFromPropertyName = "Calendars", 
                                GetItemsTextPropertyName = "Title", 
                                GetItemsValuePropertyName = "CalendarID" 
                            }
                        }
                    }, 
                    new FieldSetConfiguration {
                        Label = LabelConfiguration.TextOnly("Event Settings"),
						CssClass = "tw-event-settings-wrapper",
                        Items = new List<LayoutFieldConfiguration> {
                            new Common.Admin.Views.Fast.Horizontal(new Common.Admin.Views.Fast.Fields.Horizontal {
                                FieldConfiguration.Auto("IsClosing").WithWrapperCssClass("tw-no-control-label"),
                                FieldConfiguration.Auto("Active").WithWrapperCssClass("tw-no-control-label")
                            }), 
                            FieldConfiguration.Auto("TemplateID")
                        }
                    }, 
                    SubviewConfiguration.Simple("Additional Event Information", typeof(MetaDataGroupDynamicForm), "GRID")
                        .WithMap(parameterMap)
                        .WithPropertyName("MetaData")
                        .WithSize(SizeConfiguration.Anchor95)
                        .WithDataAwareness(new DataAwareChangeConfiguration{
                            PropertyName = "TemplateID",
                            Type = DataAwareChangeTypeEnum.RUN_REACTION
                        })
                };
		    }
		}
		#endregion
		
		/// <summary>
		/// Computed from a fresh Event's system class ID, and writes are discarded.
		/// NewFormAdditionalDataFields posts it, and the edit subviews pass it to their children as
		/// ParentSystemClassID.
		/// </summary>
		[DataField]
        public int SystemClassID { get { return new Event().GetSystemClassId(); } set { } }
		
		/// <summary>
		/// Display title of the parent item. It is searchable and sortable in grids, and
		/// ForParentForm removes it.
		/// </summary>
		[DataField, Sortable, Searchable, DoNotEncode, NiceName("Item Title")]
        public string ParentTitle { get; set; }
		
		[DataField, Sortable, Searchable, NiceName("Item Type")]
        public string ParentSystemClassTitle { get; set; }
		
		/// <summary>
		/// Resolves the editor view for the row's ParentSystemClassID through TraitHelper.
		/// EditParentDynamic reads this by name to decide which view to open, and GridColumns keeps
		/// it as a zero-width column.
		/// </summary>
		[DataField]
        public Type EditorViewType { 
            get { return TraitHelper.GetEditorViewType(GetFromTransformObject<int?>("ParentSystemClassID")); }
            set { }
        }
		
		/// <summary>
		/// Constant command that EditParentDynamic reads through GetCommandFromPropertyName, so the
		/// parent's editor always opens in EDIT mode.
		/// </summary>
		[DataField]
        public string EditParentCommand { get { return "EDIT"; } }
		
		/// <summary>
		/// Gives the name of the parent type's first primary key, so EditParentDynamic can pass
		/// ParentID under that name. For example, a parent type whose PrimaryKeyNames is ["K"]
		/// yields "K", and the editor then receives K set to ParentID.
		/// </summary>
		[DataField]
        public string MapParentIDToOnEdit { 
            get { 
                var parentSystemClassId = GetFromTransformObject<int?>("ParentSystemClassID");
                if(parentSystemClassId != null) {
                    var parentType = SystemClass.App.GetType((int)parentSystemClassId);
                    if(parentType != null) {
                        // Activator.CreateInstance needs a public parameterless constructor on the
                        // parent type. The instance exists only to read PrimaryKeyNames.
                        var parent = Activator.CreateInstance(parentType) as IGalsanexLinqObject;
                        if(parent != null) {
                            var pkeys = parent.PrimaryKeyNames;
                            if(pkeys.Length > 0) return pkeys[0];
                        }
                    }
                }
                // Null when there is no parent class, the class ID maps to no type, the type is
                // not an IGalsanexLinqObject, or it has no primary keys.
                return null;
            }
            // Empty setter, so posted values for this computed property are ignored.
            set { }
        }

		// Column Setup
        
		[Sortable, PrimaryKey, NewValue(NewValue.SpecialValue.NewGuid),
        IsRequired,
        NiceName("Event"), 
        DataField, DoNotEncode, Hidden, Disabled]
        public virtual Guid EventID { get; set; }

		/// <summary>
		/// Together with ParentSystemClassID, this identifies the item the event hangs under.
		/// ParentFinderView.OnSelect and SaveParentFinderNew always set the two together.
		/// </summary>
		[Sortable, NiceName("Item Title"),
        DataField, DoNotEncode]
        public virtual Guid? ParentID { get; set; }

		/// <summary>
        /// A pointer to the SystemClass associated with the ParentID.
        /// </summary>
		[NiceName("Item Type"), Sortable,
        DataField, DoNotEncode,
        ForeignKey(typeof(SystemClass), "Title", "ParentSystemClassTitle", "Item Type"),
        PicklistField(PicklistName=typeof(SystemClass.SystemClassPickList), Mode = PicklistMode.LOCAL)]
        public virtual int? ParentSystemClassID { get; set; }

		/// <summary>
        /// Name of the Event
        /// </summary>
		[StringLength(100), Searchable, Sortable, IsRequired,
        NiceName("Title"), NewValue(""),
        DataField, DoNotEncode]
        public virtual string Title { get; set; }

		/// <summary>
        /// A description for the Event.
        /// </summary>
		[Searchable, Sortable, IsTextArea, NewValue(""),
        NiceName("Description"),
        DataField, DoNotEncode]
        public virtual string Description { get; set; }

		/// <summary>
        /// States if this event will affect calendar closings (for cases where there are 
        /// more events scheduled than there are open times). If the value is false the 
        /// event will always show regardless of the number of other regular open times 
        /// scheduled. If the value is true the event will show only when there are not 
        /// enough open times scheduled for events.
        /// </summary>
		[BoolDisplay("Yes","No"), NewValue(false), Sortable, 
        NiceName("Is Closing"),
        DataField, DoNotEncode]
        public virtual bool IsClosing { get; set; }

		/// <summary>
		/// Remote picklist of templates. The ForeignKey attribute fills TemplateTitle. Changing
		/// this value reruns the metadata subview reaction, and ForTemplate matches rows on this
		/// property.
		/// </summary>
		[Sortable,
        DataField, DoNotEncode, NiceName("Html Template for Display"),
        PicklistField(IgnoreOnRefresh = "*", Mode = PicklistMode.REMOTE, PicklistName = typeof(EventsTemplatePickList), FinderType = typeof(EventsTemplateView)),
        ForeignKey(typeof(Template), "Title", "TemplateTitle", "Html Template for Display")]
        public virtual Guid? TemplateID { get; set; }

		/// <summary>
		/// Filled through the ForeignKey on TemplateID. It is added to the edit form's data fields
		/// and removed from the ForTemplateForm grid, where every row shares the template.
		/// </summary>
		[DataField, Sortable, Searchable, NiceName("Html Template for Display")]
        public string TemplateTitle { get; set; }


		/// <summary>
		/// Content reference. It is shown in GridColumns but removed from the main grid by
		/// AdjustGridColumns.
		/// </summary>
		[Sortable,
        DataField, DoNotEncode, NiceName("Content")]
        public virtual Guid? ContentID { get; set; }

		/// <summary>
		/// New events start with an empty link. The field is also listed in the QuickAddForm
		/// DataFields.
		/// </summary>
		[NewValue(""), Sortable, 
        NiceName("Link"),
        DataField, DoNotEncode]
        public virtual string Link { get; set; }

		/// <summary>
        /// States if calendars this event belongs to will obey closings that occur.
        /// </summary>
		[BoolDisplay("Yes","No"), NewValue(false), Sortable, 
        NiceName("Observe Closings"),
        DataField, DoNotEncode]
        public virtual bool ObserveClosings { get; set; }

		/// <summary>
        /// States if the event is active. true=active, false=not active.
        /// </summary>
		[Sortable,
        NiceName("Active"),DoNotEncode, DataField,
        NewValue(true), BoolDisplay("<span class='tw-active'>Active</span>","<span class='tw-inactive'>Inactive</span>")]
        public virtual bool Active { get; set; }

		/// <summary>
        /// The date and time the row was created.
        /// </summary>
		[Sortable,  DataField, Disabled, NiceName("Created"), DoNotEncode, IsRequired,
        DatetimeDisplay(Display = DatetimeDisplayEnum.EEE__MMM_DD__YYYY__12HOUR_MIN__AP),
        NewValue(NewValue.SpecialValue.NewDate)]
        public virtual DateTime Created { get; set; }

		/// <summary>
        /// The user that created the Event.
        /// </summary>
		[Sortable,  DataField, Disabled, NiceName("Created By"), DoNotEncode]
        public virtual Guid? CreatedBy { get; set; }

		/// <summary>
        /// Date and time the Event was last modified.
        /// </summary>
		[Sortable,  DataField, Disabled, NiceName("Modified"), DoNotEncode, IsRequired,
        DatetimeDisplay(Display = DatetimeDisplayEnum.EEE__MMM_DD__YYYY__12HOUR_MIN__AP),
        NewValue(NewValue.SpecialValue.NewDate)]
        public virtual DateTime Modified { get; set; }

		/// <summary>
        /// The user that last modified the Event.
        /// </summary>
		[Sortable,  DataField, Disabled, NiceName("Modified By"), DoNotEncode]
        public virtual Guid? ModifiedBy { get; set; }



        #region Linq Property Methods
        /// <summary>
        /// Sets the state to operate on Events and on any types added for Events.
        /// </summary>
        public StateConfiguration ChangeForEvent(StateConfiguration state)
        {
            // The list always starts with Event. Any extra types TraitHelper registers for Event
            // are appended, and a null result adds nothing. The new list replaces whatever the
            // state held before.
            var pTypes = new List<Type> { typeof(Event) };
            var addedTypes = TraitHelper.GetOperatingOnTypesFor<Event>();
            if (addedTypes != null) foreach (var add in addedTypes)
                    pTypes.AddTo(add);
            state.OperatingOnTypes = pTypes;
            return state;
        }


        /// <summary>
        /// Puts the ParentFinder link first, removes New, and renames the EditForEventForm toolbar
        /// entry to EditParentDynamic.
        /// </summary>
        public LayoutConfiguration ChangeForEventForm(LayoutConfiguration layout)
        {
            layout.TopToolbar.InsertAt(0, ToolbarItemConfiguration.Action("ParentFinder"));
            layout.TopToolbar.RemoveBy("New");
            layout.TopToolbar.ChangePropertyName("EditForEventForm", "EditParentDynamic");
            return layout;
        }
        #endregion

	    #region Pickers and Finders


        /// <summary>
        /// Opens NEW on the view named by the row's ViewName value, in a window. On return it runs
        /// SaveParentFinderNew and passes back every parameter ("*").
        /// </summary>
        public ViewLinkConfiguration ParentFinderNew
        {
            get
            {
                return new ViewLinkConfiguration
                {
                    Command = "NEW",
                    GetViewNameFromPropertyName = "ViewName",
                    Label = LabelConfiguration.TextAndIcon("Add New:", "tw-icon-addnew"),
                    Launch = LaunchConfiguration.Window.WithReturnAction(new ReturnActionConfiguration
                    {
                        ActionPropertyName = "SaveParentFinderNew",
                        ReturnParameters = new List<string> { "*" },
                    })
                };
            }
        }

        /// <summary>
        /// Creates an event attached to the record just made in the ParentFinderNew window. If the
        /// class ID or PrimaryKeyID is missing, it returns success without saving anything.
        /// </summary>
        public ActionConfiguration SaveParentFinderNew { get {
            return new ActionConfiguration {
                Command = "PARENTFINDERSAVENEW",
                CausesDataChange = true,
                Method = MethodConfiguration.LambdaMethod(
                    (p) => {
                        // Accepts both "SystemClassID" and "SystemClassId", preferring the first.
                        // Returned parameters may use either spelling.
                        var pSystemClassId = p.GetValueOr<int?>("SystemClassID", null) ??
                            p.GetValueOr<int?>("SystemClassId", null);
                        var myPrimaryKey = p.GetValueOr<Guid?>("PrimaryKeyID", null);
                        
                        if(pSystemClassId == null) return ValidationResult.Successful;
                        if(myPrimaryKey == null) return ValidationResult.Successful;

                        // Event.App.New builds the event from all returned parameters. ParentID
                        // and ParentSystemClassID are then overwritten with the new record's key
                        // and class before Update.
                        var newEvent = Event.App.New(p);
                        newEvent.ParentID = new Guid?(myPrimaryKey.Value);
                        newEvent.ParentSystemClassID = new int?(pSystemClassId.Value);
                        return Event.App.Update(newEvent);
                    }) };
            }
        }
        
        /// <summary>
        /// Opens ParentFinderView in a window, passing this event's EventID as ParentID.
        /// ChangeForEventForm places it first in the toolbar.
        /// </summary>
        public ViewLinkConfiguration ParentFinder { get {
                return new ViewLinkConfiguration {
                    ViewName = typeof(ParentFinderView),
                    Command = "FIND",
                    Label = LabelConfiguration.TextAndIcon("Add Existing", "tw-icon-addnew"),
                    Launch = LaunchConfiguration.Window,
                    ParameterMapping = new ParameterMap("EventID", "ParentID")
                }; 
            }
        }
        #endregion
        
        #region ForTemplate    
        /// <summary>
        /// Grid state for events under one template. It loads through Event.App.GetByTemplateID and
        /// matches rows on TemplateID. LayoutCommand must equal the one set in ForTemplateForm.
        /// </summary>
        public virtual StateConfiguration ForTemplate { get {
				var state = RunAdjustment(Grid);
				state.Command = "FORTEMPLATE";
				state.LayoutCommand = "FORTEMPLATEFORM";
				state.Method = MethodConfiguration.MethodInvoke(typeof(Event.App), "GetByTemplateID");
				state.OperatingOnTypeMatchPropertyName = "TemplateID";
				return state;
			}
		}

		/// <summary>
		/// Adjusts the grid form for the template subview. For every grid item it drops the
		/// TemplateTitle column, turns the Delete context entry into a "Remove" DeleteForTemplate,
		/// and makes double-click open EditParentDynamic.
		/// </summary>
		public virtual LayoutConfiguration ForTemplateForm { get {
				var layout = RunAdjustment(GridForm);
				layout.LayoutCommand = "FORTEMPLATEFORM";
				// The predicate picks out GridConfiguration items, and the lambda returns the same
				// grid after changing it in place, so it becomes its own replacement.
				layout.Items.ChangeBy(a => a as GridConfiguration != null, a => {
				    var g = a as GridConfiguration;
				    g.ColumnSetup.RemoveBy("TemplateTitle");
				    g.ContextMenu.ChangeBy(
				        x => x.PropertyName == "Delete", 
				        x => { x.PropertyName = "DeleteForTemplate"; x.Title = "Remove"; return x; });
				    g.DoubleClickPropertyName = "EditParentDynamic";
				    return g;
				});
				// AdjustGridSort runs only when the adjusted grid form has no initial sort, so an
				// existing sort is kept.
				if(layout.InitialSort == null) AdjustGridSort(layout);
				layout.TopToolbar.ChangePropertyName("Delete", "DeleteForTemplate");
				layout.Label = LabelConfiguration.TextOnly("Events");
				if(layout.BottomToolbar != null) layout.BottomToolbar.RemoveBy("Tree");
				layout.FocusPropertyName = FirstFocusableField(layout.Items);
				return layout;
			}
		}
		
		/// <summary>
		/// The {{#with __view}} block renders the Title of the __view context object inside the
		/// header. NewForTemplateForm inserts this text as the first form item.
		/// </summary>
		[TemplateField]
		public string NewForTemplateTemplate { get {
		        return "<div class='tw-info-header'>Add Event to Template <b>{{#with __view}}{{Title}}{{/with}}</b></div>";
		    }
		}
		
		/// <summary>
		/// New state renamed for the template context, with an icon-only label. LayoutCommand
		/// points at NewForTemplateForm.
		/// </summary>
		public virtual StateConfiguration NewForTemplate { get {
		        var state = RunAdjustment(New);
		        state.Command = "NEWFORTEMPLATE";
		        state.LayoutCommand = "NEWFORTEMPLATEFORM";
		        state.Label = LabelConfiguration.TextAndIcon(null, "tw-icon-addnew");
		        return state;
		    }
		}
		
		/// <summary>
		/// Removes TemplateID, then inserts the header at index 0, so the header is always first.
		/// EventID is wrapped in an across-layout fieldset. "Save and continue" becomes "save and
		/// new", which Enter also triggers, so records can be added one after another.
		/// </summary>
		public virtual LayoutConfiguration NewForTemplateForm { get {
		        var layout = RunAdjustment(NewForm);
		        layout.LayoutCommand = "NEWFORTEMPLATEFORM";
		        layout.Items.RemoveBy("TemplateID");
		        layout.Label.Text = "Add Event to Template";
		        layout.Items.InsertAt(0, FieldConfiguration.TemplateField("NewForTemplateTemplate"));
		        layout.Items.ReplaceBy(x => x.PropertyName == "EventID", new FieldSetConfiguration {
		            Label = LabelConfiguration.TextOnly("Find an existing Event or create a new one..."), 
					Layout = FieldSetLayout.ACROSS, 
					Items=new List<LayoutFieldConfiguration>{
		                FieldConfiguration.Auto("EventID").WithSize(SizeConfiguration.Anchor95)
		            }
		        });
				layout.TopToolbar.ChangePropertyName("SaveNewAndContinue", "SaveNewAndNew");
				layout.TopToolbar.SetEnter("SaveNewAndNew");
		        layout.FocusPropertyName = FirstFocusableField(layout.Items);
		        return layout;
		    }
		}
		
		
		/// <summary>
		/// Edit state renamed for the template context, with an icon-only label and the
		/// EDITFORTEMPLATEFORM layout.
		/// </summary>
		public virtual StateConfiguration EditForTemplate { get {
				var state = RunAdjustment(Edit);
				state.Command = "EDITFORTEMPLATE";
				state.LayoutCommand = "EDITFORTEMPLATEFORM";
				state.Label = LabelConfiguration.TextAndIcon(null, "tw-icon-edit");
				return state;
			}
		}		
		
		/// <summary>
		/// Removes TemplateID from the adjusted edit form, then marks the first focusable field.
		/// </summary>
		public virtual LayoutConfiguration EditForTemplateForm { get {
				var layout = RunAdjustment(EditForm);
				layout.LayoutCommand = "EDITFORTEMPLATEFORM";
				layout.Items.RemoveBy("TemplateID");
				MarkFirstFocusField(layout.Items);
				return layout;
			}
		}
		
		/// <summary>
		/// Adjusted Delete under a new command, labelled "Remove" to match the context-menu entry
		/// set in ForTemplateForm.
		/// </summary>
		public virtual ActionConfiguration DeleteForTemplate { get {
				var action = RunAdjustment(Delete);
				action.Command = "DELETEFORTEMPLATE";
				action.Label.Text = "Remove";
				return action;
			}
		}
		#endregion
        
		#region ForParent	
		/// <summary>
		/// Grid state for events under one parent item. It loads through Event.App.GetByParentID
		/// and uses the FORPARENTFORM layout.
		/// </summary>
		public virtual StateConfiguration ForParent { get {
				var state = Grid;
				state.Command = "FORPARENT";
				state.LayoutCommand = "FORPARENTFORM";
				state.Method = MethodConfiguration.MethodInvoke(typeof(Event.App), "GetByParentID");
				return state;
			}
		}
        
        
        /// <summary>
        /// Adjusts the grid form for the parent subview. Parent columns and data fields are
        /// removed, double-click and an added context entry open EditEvent, and the existing Edit
        /// entry is relabelled as editing the relationship.
        /// </summary>
        public virtual LayoutConfiguration ForParentForm { get {
				var layout = GridForm;
				layout.LayoutCommand = "FORPARENTFORM";
				layout.Items.ChangeBy(a => a as GridConfiguration != null, a => {
				    var g = a as GridConfiguration;
					g.ColumnSetup.RemoveBy("ParentID");
					g.ColumnSetup.RemoveBy("ParentTitle");
					g.ColumnSetup.RemoveBy("ParentSystemClassTitle");
					
					g.DoubleClickPropertyName = "EditEvent";
					g.ContextMenu.InsertAfter(x => x.PropertyName == "Edit",
					    new ContextMenuConfiguration { PropertyName = "EditEvent", Title = "Edit Event" });
					g.ContextMenu.ChangeBy(x => x.PropertyName == "Edit", 
					    x => { x.Title = "Edit Relationship to Event"; return x; });
				    return g;
				});
				AdjustGridSort(layout);
				// purge from the data fields, we're using the method to set this
			    var dfs = layout.DataFields;
			    dfs.Remove("ParentID");dfs.Remove("ParentTitle");dfs.Remove("ParentSystemClassTitle");
			    
			    // EditEvent is inserted before the item still named "Edit". This must happen
			    // before Edit is renamed to EditForParent on the next line, or the predicate would
			    // match nothing.
			    layout.TopToolbar.InsertBefore(x => x.PropertyName == "Edit", 
			        ToolbarItemConfiguration.Action("EditEvent"));
			    layout.TopToolbar.ChangePropertyName("Edit", "EditForParent");
			    layout.TopToolbar.ChangePropertyName("Delete", "DeleteForParent");
			    layout.TopToolbar.InsertAt(0, ToolbarItemConfiguration.Action("NewForParent"));
			    layout.TopToolbar.RemoveBy("EditParentDynamic");
				layout.Label = LabelConfiguration.TextOnly("Events");
				// The toolbar is cleaned up only after all inserts, renames and removals are done.
				layout.TopToolbar = ToolbarItemConfiguration.CleanupToolbarList(layout.TopToolbar);
				if(layout.BottomToolbar != null) layout.BottomToolbar.RemoveBy("Tree");
				return layout;
			}
		}
		
		
        /// <summary>
        /// New state renamed for the parent context, with an icon-only label. LayoutCommand points
        /// at NewForParentForm.
        /// </summary>
        public virtual StateConfiguration NewForParent { get {
            	var state = New;
            	state.Command = "NEWFORPARENT";
				state.LayoutCommand = "NEWFORPARENTFORM";
                state.Label = LabelConfiguration.TextAndIcon(null, "tw-icon-addnew");
				return state;
		    }
        }
        
		/// <summary>
		/// Removes both parent fields, wraps EventID in a "Find an existing Event or create a new
		/// one" fieldset, and focuses EventID directly.
		/// </summary>
		public virtual LayoutConfiguration NewForParentForm { get {
		        var layout = NewForm;
                layout.LayoutCommand = "NEWFORPARENTFORM";
		        layout.Items.RemoveBy("ParentID");
		        layout.Items.RemoveBy("ParentSystemClassID");
		        layout.Items.ReplaceBy(x => x.PropertyName == "EventID", new FieldSetConfiguration {
		            Label = LabelConfiguration.TextOnly("Find an existing Event or create a new one..."), 
					Layout = FieldSetLayout.ACROSS, 
					Items=new List<LayoutFieldConfiguration>{
		                FieldConfiguration.Auto("EventID").WithSize(SizeConfiguration.Anchor95)
		            }
		        });
				layout.FocusPropertyName = "EventID";
		        return layout;
		    }
		}
		
		
		/// <summary>
		/// Edit state for the parent context. Its "Edit Active" label and edit-relation icon match
		/// EditButtonLabel.
		/// </summary>
		public virtual StateConfiguration EditForParent { get {
				var state = Edit;
				state.Command = "EDITFORPARENT";
				state.LayoutCommand = "EDITFORPARENTFORM";
				state.Label = LabelConfiguration.TextAndIcon("Edit Active", "tw-icon-edit-relation");
				return state;
			}
		}		
		
		/// <summary>
		/// Removes both parent fields from the edit form, then marks the first focusable field.
		/// </summary>
		public virtual LayoutConfiguration EditForParentForm { get {
				var layout = EditForm;
				layout.LayoutCommand = "EDITFORPARENTFORM";
				layout.Items.RemoveBy("ParentID");
				layout.Items.RemoveBy("ParentSystemClassID");
				MarkFirstFocusField(layout.Items);
				return layout;
			}
		}
		
		/// <summary>
		/// The default edit button shares the "Edit Active" relation label with EditForParent.
		/// </summary>
		public override LabelConfiguration EditButtonLabel { 
            get { return LabelConfiguration.TextAndIcon("Edit Active", "tw-icon-edit-relation"); }
        }
        
        /// <summary>
        /// Opens this same view type in a window in EDIT mode for the selected row. ForParentForm
        /// uses it for double-click and the "Edit Event" context entry.
        /// </summary>
        public virtual ViewLinkConfiguration EditEvent { get {
                return new ViewLinkConfiguration {
                    ViewName = typeof(EventView),
                    Command = "EDIT",
                    Label = LabelConfiguration.TextAndIcon("Edit Event", "tw-icon-edit"), 
                    Launch = LaunchConfiguration.Window,
                    Selection = SelectionConfiguration.RequiredAndEnableOn()
                }; 
            }
        }
        
        /// <summary>
        /// Opens a new event window with IgnoreParameters "*", so no values from the calling
        /// context are passed along.
        /// </summary>
        public virtual ViewLinkConfiguration NewEvent { get {
                return new ViewLinkConfiguration {
                    ViewName = typeof(EventView),
                    Command = "NEW",
                    Label = LabelConfiguration.TextAndIcon("Create New Event", "tw-icon-addnew"), 
                    Launch = LaunchConfiguration.Window,
                    IgnoreParameters = new List<string> { "*" }
                }; 
            }
        }
        
        /// <summary>
        /// Parent-context delete. Its label text is set to null while the rest of the base Delete
        /// action is kept.
        /// </summary>
        public ActionConfiguration DeleteForParent { get {
                var action = Delete;
                action.Command = "DELETEFORPARENT";
                action.Label.Text = null;
                return action;
            }
        }
		#endregion
        
		#region Grid Configuration
		
		/// <summary>
		/// Zero-width columns such as EventID, ParentID, EditorViewType, MapParentIDToOnEdit and
		/// EditParentCommand keep their values in each row without showing them. EditParentDynamic
		/// names three of them.
		/// </summary>
		public override List<GridColumnConfiguration> GridColumns { get { 
                var cols = new FastColumnList(); 
				cols.Add("Title", width:240);
				cols.Add("EventID", width:0);
				cols.Add("Description", width:120);
				cols.Add("IsClosing", width:81);
				cols.Add("TemplateTitle", width:120);
				cols.Add("TemplateID", width:0);
				cols.Add("ContentID", width:120);
				cols.Add("Link", width:120);
				cols.Add("Active", width:54);
				cols.Add("ParentID", width:0);
				cols.Add("ParentTitle", width:200);
				cols.Add("EditorViewType", width:0);
				cols.Add("MapParentIDToOnEdit", width:0);
				cols.Add("EditParentCommand", width:0);
				cols.Add("ParentSystemClassID", width:0);
				cols.Add("ParentSystemClassTitle", width:100);
				cols.Add("ObserveClosings", width:135);
                return cols;
            }
		}
		
		public override string GridLabelText { get { return "Events"; } }
		
		/// <summary>
		/// The grid initially sorts by Title.
		/// </summary>
		public override SortBy GridInitialSort { get {	return new SortBy { PropertyName = "Title" }; } }

		#region ParentFinderView
        /// <summary>
        /// Finder that attaches an existing event to a parent item.
        /// </summary>
        public class ParentFinderView : ParentFinderView<Event, Event> {
            /// <summary>
            /// Builds an event from the parameters, points it at the chosen parent, and sets
            /// EventID from PrimaryKeyID. If PrimaryKeyID is absent, EventID falls back to
            /// Guid.Empty. The result of Update is returned.
            /// </summary>
            public override ValidationResultCollection OnSelect(Guid ParentID, int ParentSystemClassID, ParameterDictionary Parameters) {
                Event state = Event.App.New(Parameters);
                            state.ParentID = new Guid?(ParentID);
                            state.ParentSystemClassID = new int?(ParentSystemClassID);
                            state.EventID = Parameters.GetValueOr<Guid>("PrimaryKeyID", Guid.Empty);
                return Event.App.Update(state); 
            }
            
            /// <summary>
            /// A new single-entry list is built on each read, so callers cannot change the finder's
            /// types through it.
            /// </summary>
            public override List<Type> OperatingOnTypes { get { return new List<Type> { typeof(Event) }; } }
            /// <summary>
            /// Pick-list creation inside the finder makes Event records.
            /// </summary>
            public class CreateByPickList : CreateByPickListBase {
                public override Type TargetType { get { return typeof(Event); } }
            }
        }
		#endregion
		
		#region ViewToolbarItems
		
		/// <summary>
		/// Adds the "By Active Status" picklist, which uses ActiveColumnFilter on the Active
		/// column, right after the page container. It then removes New; the grid's add button is
		/// the QuickAdd action that AdjustGridForm inserts.
		/// </summary>
		public override List<ToolbarItemConfiguration> GridTopToolbar() {
            var ret = base.GridTopToolbar();
            ret.InsertAfter(t => t.Type == ToolbarItemType.PageContainer, 
                ToolbarItemConfiguration.Picklist(typeof(ActiveColumnFilter), "Active", 
                    Static.PrimitiveType.Boolean_String,
                    "By Active Status", 120, false, true, false, true, "true"));
            ret.RemoveBy("New").Cleanup();
            return ret;
        }
        #endregion
		
		#endregion

		#region EditFormConfiguration

        /// <summary>
        /// Opens the parent item's own editor. The view comes from the row's EditorViewType, the
        /// command from EditParentCommand ("EDIT"), and ParentID is passed under the key name in
        /// MapParentIDToOnEdit. AdjustGridForm removes it from the main grid, and ForTemplateForm
        /// binds double-click to it.
        /// </summary>
        public StateConfiguration EditParentDynamic { get {
                var edit = base.Edit;
                edit.Command = "EDITPARENTDYNAMIC";
                edit.GetViewNameFromPropertyName = "EditorViewType";
                edit.GetViewNameParameterMap = new ParameterMap("ParentID", "MapParentIDToOnEdit");
                edit.GetCommandFromPropertyName = "EditParentCommand";
                edit.Label = LabelConfiguration.TextAndIcon("Edit Parent", "tw-icon-edit");
                return edit;
            }
        }

        /// <summary>
        /// {{Title}} is replaced with the event's title in the edit window heading.
        /// </summary>
        public override string EditFormTitle { get { return "Edit Event: {{Title}}"; } }
        /// <summary>
        /// Starts from OverrideNewFormItems without the parent fields, then appends one tab group
        /// of subviews. The first four subviews run FORPARENT and receive EventID as ParentID and
        /// SystemClassID as ParentSystemClassID. The calendar and resource subviews run FOREVENT
        /// without a map. AdjustEditForm later pulls this tab group out and prunes it.
        /// </summary>
        public override List<LayoutFieldConfiguration> EditFormFields { get {
                var nforml = OverrideNewFormItems ?? AdjustNewFormItems(NewFormFields);
                nforml.RemoveBy("ParentID"); nforml.RemoveBy("ParentSystemClassID");
                nforml.AddTo(new TabConfiguration {
                    Size = SizeConfiguration.Anchor95AndHeight(400),
                    Items = new List<LayoutFieldConfiguration> {
                        SubviewConfiguration.SimpleAsFit("Occurrences", typeof(OccurrenceView), "FORPARENT").WithMap("EventID", "ParentID", "SystemClassID", "ParentSystemClassID"),
                        SubviewConfiguration.SimpleAsFit("Recurrence Rules", typeof(RecurrenceRuleView), "FORPARENT").WithMap("EventID", "ParentID", "SystemClassID", "ParentSystemClassID"),
                        SubviewConfiguration.SimpleAsFit("Tags", typeof(TagJoinView), "FORPARENT").WithMap("EventID", "ParentID", "SystemClassID", "ParentSystemClassID"),
                        SubviewConfiguration.SimpleAsFit("Custom Form Fields", typeof(MetaDataValueView), "FORPARENT").WithMap("EventID", "ParentID", "SystemClassID", "ParentSystemClassID"),
                        SubviewConfiguration.SimpleAsFit("Belongs to Calendars", typeof(CalendarJoinEventView), "FOREVENT"),
                        SubviewConfiguration.SimpleAsFit("Belongs to Resources", typeof(ResourceJoinEventView), "FOREVENT"),
                        GetModifiableTab("EventID")
                    }
                });
                return nforml;
            }
        }
        
        /// <summary>
        /// Copies the new-form extras and appends each audit, parent and template field only if it
        /// is not already present, so nothing is duplicated. For example, the three entries from
        /// NewFormAdditionalDataFields become twelve.
        /// </summary>
        public override string[] EditFormAdditionalDataFields { get {
                var sa = NewFormAdditionalDataFields;
                var dl = sa.ToList();
                if(!dl.Contains("Created")) dl.Add("Created");
                if(!dl.Contains("CreatedBy")) dl.Add("CreatedBy");
                if(!dl.Contains("Modified")) dl.Add("Modified");
                if(!dl.Contains("ModifiedBy")) dl.Add("ModifiedBy");
                if(!dl.Contains("ParentID")) dl.Add("ParentID");
                if(!dl.Contains("ParentSystemClassID")) dl.Add("ParentSystemClassID");
                if(!dl.Contains("ParentTitle")) dl.Add("ParentTitle");
                if(!dl.Contains("ParentSystemClassTitle")) dl.Add("ParentSystemClassTitle");
                if(!dl.Contains("TemplateTitle")) dl.Add("TemplateTitle");
                return dl.ToArray();  
            }
        }
		#endregion
		
		#region New Form Definition
        public override string NewFormTitle { get { return "Add Event"; } }
		/// <summary>
		/// Base new form with ten Auto fields, including the two parent fields that EditFormFields
		/// and the parent forms remove.
		/// </summary>
		public override List<LayoutFieldConfiguration> NewFormFields { get {
		        return new List <LayoutFieldConfiguration> {
					FieldConfiguration.Auto("ParentID"), FieldConfiguration.Auto("ParentSystemClassID"), FieldConfiguration.Auto("Title"), 
					FieldConfiguration.Auto("Description"), FieldConfiguration.Auto("IsClosing"), 
					FieldConfiguration.Auto("TemplateID"), FieldConfiguration.Auto("ContentID"), 
					FieldConfiguration.Auto("Link"), FieldConfiguration.Auto("ObserveClosings"), FieldConfiguration.Auto("Active")
		        };
		    }
		}
		
		/// <summary>
		/// Values posted with a new form without visible controls. EventID gets a new Guid through
		/// its NewValue attribute.
		/// </summary>
		public override string[] NewFormAdditionalDataFields { get {
                return new string[] { "EventID", "ParentView", "SystemClassID" };
            }
		}
		#endregion
		
		#region Joins
		/// <summary>
		/// Join grid that lists events for a related record and quick-adds new ones through
		/// composites. Its properties mirror EventView's columns, plus EventTitle for the join
		/// display.
		/// </summary>
		public class NiceView : NiceOpenJoinCrudViewBase<Event, Event.Full, Event.App, Data.tw_Event, Guid, Event, Event.Composite, Guid, EventView.NiceView> {
			#region Transform Properties
            // Column Setup
			[Sortable, PrimaryKey, NewValue(NewValue.SpecialValue.NewGuid),
            IsRequired,
            NiceName("Event"), 
            DataField, DoNotEncode, Hidden, Disabled]
            public virtual Guid EventID { get; set; }

			/// <summary>
			/// Display title for the joined event. JoinConcernTitlePropertyName points here.
			/// </summary>
			[DataField]
            public string EventTitle { get; set; }

            [NiceName("Title"), Searchable, Sortable, IsRequired, NewValue(""),
            DataField, DoNotEncode, StringLength(100)]
            public virtual string Title { get; set; }

            [Searchable, Sortable, IsTextArea, NewValue(""),
            NiceName("Description"),
            DataField, DoNotEncode]
            public virtual string Description { get; set; }

            [BoolDisplay("Yes","No"), NewValue(false), Sortable, 
            NiceName("Is Closing"),
            DataField, DoNotEncode]
            public virtual bool IsClosing { get; set; }

			[Sortable,
            DataField, DoNotEncode, NiceName("Html Template for Display"),
            PicklistField(IgnoreOnRefresh = "*", Mode = PicklistMode.REMOTE,
                    PicklistName = typeof(EventsTemplatePickList), FinderType = typeof(EventsTemplateView)),
            ForeignKey(typeof(Template), "Title", "TemplateTitle", "Html Template for Display")]
            public virtual Guid? TemplateID { get; set; }

			[DataField, NiceName("Template")]
            public string TemplateTitle { get; set; }

			[Sortable,
            DataField, DoNotEncode, NiceName("Content")]
            public virtual Guid? ContentID { get; set; }

			[NewValue(""), Sortable, 
            NiceName("Link"),
            DataField, DoNotEncode]
            public virtual string Link { get; set; }

			[BoolDisplay("Yes","No"), NewValue(false), Sortable, 
            NiceName("Observe Closings"),
            DataField, DoNotEncode]
            public virtual bool ObserveClosings { get; set; }

			[Sortable,
            NiceName("Active"),DoNotEncode, DataField,
            NewValue(true), BoolDisplay("<span class='tw-active'>Active</span>","<span class='tw-inactive'>Inactive</span>")]
            public virtual bool Active { get; set; }

			[Sortable,  DataField, Disabled, NiceName("Created"), DoNotEncode, IsRequired,
            DatetimeDisplay(Display = DatetimeDisplayEnum.EEE__MMM_DD__YYYY__12HOUR_MIN__AP),
            NewValue(NewValue.SpecialValue.NewDate)]
            public virtual DateTime Created { get; set; }

			[Sortable,  DataField, Disabled, NiceName("Created By"), DoNotEncode]
            public virtual Guid? CreatedBy { get; set; }

			[Sortable,  DataField, Disabled, NiceName("Modified"), DoNotEncode, IsRequired,
            DatetimeDisplay(Display = DatetimeDisplayEnum.EEE__MMM_DD__YYYY__12HOUR_MIN__AP),
            NewValue(NewValue.SpecialValue.NewDate)]
            public virtual DateTime Modified { get; set; }

			[Sortable,  DataField, Disabled, NiceName("Modified By"), DoNotEncode]
            public virtual Guid? ModifiedBy { get; set; }

			[DataField]
            [NiceName("Parent")]
            public string ParentTitle { get; set; }
			
			public List<Calendar.Full> Calendars { get; set; }
			
			public string IncludeCalendars { get; set; } 
			#endregion
			
			/// <summary>
			/// Adds Event to the base grid's operating types, so join changes are also reported as
			/// Event changes.
			/// </summary>
			public override StateConfiguration Grid { get { 
				    var state = base.Grid;
					state.OperatingOnTypes.Add(typeof(Event));
					return state;
				}
			}
			
			/// <summary>
			/// Uses OverrideGridMethodConfiguration when it is set. Otherwise it finds
			/// SearchComposites by its exact (Guid, QueryModifier) signature through reflection.
			/// GetMethod returns null if that signature stops existing.
			/// </summary>
			public override MethodConfiguration GridMethodConfiguration { 
			    get { return OverrideGridMethodConfiguration ??
			        MethodConfiguration.MethodInvoke(typeof(Event.App).GetMethod("SearchComposites",
                            new Type[]{ typeof(Guid), typeof(QueryModifier) })); }
			    }
			
		    #region ViewSetup
		    /// <summary>
		    /// Main and join views are both EventView, and every setter in this region discards its
		    /// value.
		    /// </summary>
		    public override Type MainViewType { get { return typeof(EventView); } set{} }            
		    public override Type JoinConcernViewType { get { return typeof(EventView); } set{} } 
		    public override string JoinConcernTitlePropertyName { get { return "EventTitle"; } set{} } 
		    public override string QuickAddEmptyStringErrorMessage { get { return "Please provide an Event!"; } set{} } 
		    public override string QuickSaveMask { get { return "Saving Event"; } set{} }
		    public override string AddLinkText { get { return "[+] Add Event..."; } set{} }
            /// <summary>
            /// Method-group conversion picks the Event.App overloads whose signatures match each
            /// delegate type. Here New(Guid, int) is chosen, unlike the New(parameters) form used
            /// by the finders.
            /// </summary>
            public override Func<Guid, int, Event> MethodForNewJoinObject { get { return Event.App.New; } set{} }
            public override Func<Event, ValidationResultCollection> MethodForUpdateJoinObject { get { return Event.App.Update; } set{} }
            /// <summary>
            /// Composite creation takes a Guid, an int and a string. These delegates feed the join
            /// base class's quick-add and update paths.
            /// </summary>
            public override Func<Guid, int, string, Event.Composite> MethodForNewComposite { get { return Event.App.NewComposite; } set{} }
            public override Func<Event.Composite, ValidationResultCollection> MethodForUpdateComposite { get { return Event.App.UpdateComposite; } set{} }
            #endregion
		}
		#endregion
	}
}
