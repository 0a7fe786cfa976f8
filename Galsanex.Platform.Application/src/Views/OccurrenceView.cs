#pragma warning disable 1591

namespace Galsanex.Platform.Application.Views
{
	using System;
	using System.Linq;
	using System.Data.Linq;
	using System.Data.Linq.Mapping;
	using System.Collections.Generic;
	using System.Reflection;
	using System.Linq.Expressions;
	using System.ComponentModel;
	using Galsanex.Common.Admin.Views;
	using Galsanex.Common.Lib;
	using Galsanex.Common.Lib.Application;
	using Galsanex.Common.Lib.Validation;
	using Galsanex.Common.Lib.Linq;
	using Galsanex.Platform.Application.ClientSettings;
	using Galsanex.Platform.Application.Data;
	using Fast = Galsanex.Common.Admin.Views.Fast;

	/// <summary>
	/// This will connect the business logic with the viewing layer.
	/// This was automatically generated, so other views could be built handling this object
	/// specifically.
	/// </summary>
	/// <remarks>
	/// This class allows you to use it with the default "Zero Configuration" mode which auto-generates the
	/// UI layout and data.  You still have full capability to override this as needed, but these allow
	/// for fast and easy prototyping, and then you can evolve!
	/// </remarks>
	/// <seealso cref="Galsanex.Common.Admin.Views.StateConfiguration" />
	/// <seealso cref="Galsanex.Common.Admin.Views.LayoutConfiguration" />
	/// <seealso cref="Galsanex.Common.Admin.Views.ActionConfiguration" />
	/// <seealso cref="Galsanex.Platform.Application.Occurrence" />
	/// <seealso cref="Galsanex.Platform.Application.Occurrence.Full" />
	/// <seealso cref="Galsanex.Platform.Application.Occurrence.App" />
	/// <seealso cref="Galsanex.Platform.Application.Data.tw_Occurrence" />
	/// <seealso cref="System.Guid" />
	public class OccurrenceView : CrudViewBaseSimple<Occurrence, Occurrence.Full, Occurrence.App, tw_Occurrence, System.Guid>
	{
		/// <summary>The Occurrence records of one system class: a tab of System Class's edit form.</summary>
		public StateConfiguration ForSystemClass => RunAdjustment(Grid).WithCommand("FORSYSTEMCLASS")
		    .WithMethod(MethodConfiguration.MethodInvoke(typeof(Galsanex.Platform.Application.Occurrence.App), "GetByParentSystemClassID"));

		//------------------------------------------------------------------------------------
		#region Extended Care


		[DataField, NiceName("Starts On:"), ManagedDate]
        public string BeginDate { get; set; }

        [DataField, NiceName("Ends On:"), ManagedDate]
        public string EndDate { get; set; }




        /// <summary>
        /// BeginDate, BeginTime, EndDate and EndTime are new-form inputs only.
        /// SaveNewMethodConfiguration combines them into BeginDateTime and EndDateTime in the
        /// client's time zone.
        /// </summary>
        [DataField]
        public int? BeginTime { get; set; }

        [DataField]
        public int? EndTime { get; set; }

        

        [DataField, Sortable, NiceName("Filled Status")]
        public string FilledStatus { get; set; }






        /// <summary>
        /// Used only when Choice is AllDay on the new form, and required in that case.
        /// </summary>
        [DataField, ManagedDate, NiceName("Date of All Day Occurrence")]
        public string AllDayDate { get; set; }

        /// <summary>
        /// Derived from AllDay on the loaded object, with a null AllDay read as "Times". The setter
        /// discards posted values; the save methods read Choice from the request parameters
        /// instead.
        /// </summary>
        [DataField]
        public string Choice
        {
			get { return (this.GetFromTransformObject<bool?>("AllDay") ?? false) ? "AllDay" : "Times"; }
            set { }
        }


        /// <summary>
        /// Both filter dates are widened to the start and end of their days by
        /// PruneOccurrencesSubView; an empty value leaves that side open.
        /// </summary>
        [DataField, NiceName("Begin Date"), ManagedDate]
        public string FilterBeginDate { get; set; }

        [DataField, NiceName("End Date"), ManagedDate]
        public string FilterEndDate { get; set; }



        /// <summary>
        /// Filled only by PruneOccurrencesSubView, from each occurrence's BeginDateTime.
        /// </summary>
        [DataField, Sortable, NiceName("Day of the Week")]
        public string DayOfWeek { get; set; }




        /// <summary>
        /// Rows with attendance show a bold red "Yes"; EditForCourseOccurrence refuses to edit
        /// them.
        /// </summary>
        [DataField, Sortable, BoolDisplay("<span style='color:red; font-weight: bold'>Yes</span>", "No", "No"), NiceName("Has Attendance")]
        public bool HasAttendance { get; set; }




        public StateConfiguration EditForExtendedCare
        {
			get {
				var c = this.RunAdjustment(this.Edit);
				c.Command = "EditForExtendedCare";
				c.LayoutCommand = "EditForExtendedCareForm";
				c.Label = LabelConfiguration.TextAndIcon("Edit Active", "tw-icon-edit-relation");
				return c;
			}
        }

        public StateConfiguration ForExtendedCare
        {
            get {
				var c = this.Grid;
				c.Command = "ForExtendedCare";
				c.LayoutCommand = "ForExtendedCareForm";
				c.Method = MethodConfiguration.MethodInvoke(typeof(Occurrence.App), "GetByParentID");
				c.OperatingOnTypes = new List<Type>() { typeof(Occurrence), typeof(RecurrenceRule) };
				return c;
            }
        }
        public StateConfiguration ForActivityTimeSlot
        {
            get
            {
                // A fresh state rather than one derived from Grid, so it carries none of Grid's
                // settings, DoNotConvertDatesForClientUtcOffset included.
                var d = new StateConfiguration();
                d.Command = "FORACTIVITYTIMESLOT";
                d.LayoutCommand = "FORACTIVITYTIMESLOTFORM";
                d.Method = MethodConfiguration.MethodInvoke(typeof(Occurrence.App), "GetForActivityTimeSlot");
                d.OperatingOnTypes = new List<Type>() { typeof(Occurrence), typeof(ActivityTimeSlot) };
                return d;
            }
        }
        public StateConfiguration EditForActivityTimeSlot
        {
			get {
				var d = this.RunAdjustment(this.Edit);
				d.Command = "EDITFORACTIVITYTIMESLOT";
				d.LayoutCommand = "EDITFORACTIVITYTIMESLOTFORM";
				return d;
			}
        }

        public StateConfiguration PruneOccurrences
        {
            get
            {
                // The method hands the parameters back unchanged. The form only hosts the filter
                // fields and the subview that does the listing.
                return new StateConfiguration
                {
                    Command = "PruneOccurrences",
                    LayoutCommand = "PruneOccurrencesForm",
                    Label = LabelConfiguration.TextAndIcon("Prune Ocurrences", "tw-icon-medkit"),
                    Method = MethodConfiguration.LambdaMethod((p) =>
                    {
                        return p;
                    })
                };
            }
        }



        public StateConfiguration PruneOccurrencesSubView
        {
            get
            {
                return new StateConfiguration
                {
                    Command = "PruneOccurrencesSubView",
                    LayoutCommand = "PruneOccurrencesSubViewForm",
                    Label = LabelConfiguration.TextAndIcon("Prune Occurrences", "tw-icon-medkit"),
                    OperatingOnTypes = new List<Type>() { typeof(Occurrence) },
                    Method = MethodConfiguration.LambdaMethod((p) =>
                    {
                        // The list is scoped to one parent, and without ParentID the subview
                        // throws; the prune form has to pass the parent's ID through.
                        var id = p.GetValueOr<Guid?>("ParentID", null);

                        if (!id.HasValue)
                            throw new Exception("No ParentID");


                        var orderByDayOfWeek = false;
                        var sortDirection = SortDirection.Ascending;
                        // A null modifier is replaced with an empty one so the sort handling below
                        // can always inspect or extend it.
                        var qm = p.GetQueryModifiers() ?? new QueryModifier();
                        if (qm.Sorts == null)
                        {
                            // With no requested sort the list comes back in chronological order of
                            // BeginDateTime.
                            qm.AddSort("BeginDateTime", SortDirection.Ascending);
                        }
                        else
                        {
                            // DayOfWeek is computed after the query, so it cannot be passed to
                            // GetByParentID as a sort. It is pulled out of the modifiers here and
                            // applied in memory below. The loop walks a copy because removing from
                            // qm.Sorts while enumerating it directly would throw
                            // InvalidOperationException. If several DayOfWeek sorts are present,
                            // the last one's direction wins.
                            var sorts = qm.Sorts.ToList();
                            foreach (var f in sorts)
                            {
                                if (f.PropertyName == "DayOfWeek")
                                {
                                    orderByDayOfWeek = true;
                                    sortDirection = f.Direction;

                                    // remove it from the sorts
                                    qm.Sorts.Remove(f);
                                }
                            }
                        }


                        // Open bounds by default, so an empty filter field leaves that side of the
                        // range unlimited.
                        var begin = DateTime.MinValue;
                        var end = DateTime.MaxValue;

                        var bs = p.GetValueOr<string>("FilterBeginDate", null);
                        if (!string.IsNullOrEmpty(bs))
                            begin = Extension.MakeStartDate(bs.ToDateTime());


                        var es = p.GetValueOr<string>("FilterEndDate", null);
                        if (!string.IsNullOrEmpty(es))
                            end = Extension.MakeEndDate(es.ToDateTime());



                        // The range filter runs in memory after the parent query. It compares in
                        // the client's time zone because the filter dates are entered as
                        // client-local days. An occurrence is kept when its begin lies within both
                        // bounds, inclusive; its end is not considered.
                        var list = Occurrence.App.GetByParentID(id.Value, qm).Where(x => ClientSettingsHelper.NormalizeToClientTimezone(x.BeginDateTime) >= begin && ClientSettingsHelper.NormalizeToClientTimezone(x.BeginDateTime) <= end).ToList();
                        foreach (var a in list)
                        {
                            // The requested direction is folded into DayOfWeekOrder. That is why
                            // the OrderBy below is always ascending and still gives a descending
                            // weekday order when one was asked for.
                            a.DayOfWeek = ClientSettingsHelper.NormalizeToClientTimezone(a.BeginDateTime).DayOfWeek.ToString();
                            a.DayOfWeekOrder = ExtendedCareDaysOfWeekPicklist.GetOrderValue(a.DayOfWeek, sortDirection);
                        }

                        if (orderByDayOfWeek)
                        {
                            // OrderBy is stable, so occurrences on the same weekday keep the order
                            // produced by the remaining sorts in the modifiers.
                            return list.OrderBy(x => x.DayOfWeekOrder).ToList();
                        }
                        else
                        {
                            return list;
                        }
                    })
                };
            }
        }



        public StateConfiguration ForCourseOccurrences
        {
            get
            {
                return new StateConfiguration
                {
                    Command = "FORCOURSEOCCURRENCES",
                    LayoutCommand = "FORCOURSEOCCURRENCESFORM",
                    Method = MethodConfiguration.MethodInvoke(typeof(Occurrence.App), "GetForCourseOccurrences"),
                    OperatingOnTypes = new List<Type>() { typeof(Occurrence), typeof(RecurrenceRule) }
                };
            }
        }

        public StateConfiguration EditForCourseOccurrence
        {
            get
            {
				var c = this.RunAdjustment(this.Edit);
                // No LayoutCommand is set, so this state keeps the layout of the adjusted Edit
                // state.
                c.Command = "EditForCourseOccurrence";
                c.Label = LabelConfiguration.TextAndIcon("Edit For Course", "tw-icon-edit-relation");
                // Replaces the Edit state's method. It returns the incoming parameters instead of
                // loading the record, so the form opens with the values of the selected grid row.
                c.Method = MethodConfiguration.LambdaMethod((p) =>
                {

                    // HasAttendance is read from the request, which is why
                    // ForCourseOccurrencesForm adds it to its data fields. When the value is
                    // absent the edit goes ahead.
                    var hasAttendance = p.GetValueOr<bool>("HasAttendance", false);
                    if (hasAttendance)
                        throw new Exception("This occurrence cannot be edited because attendance has already been recorded for some students.");

					// Choice drives which time fields the edit form shows, so it is derived from
					// AllDay before the form opens.
					var allDay = p.GetValueOr<bool>("AllDay", false);
                    if (allDay)
                        p["Choice"] = "AllDay";
                    else
                        p["Choice"] = "Times";

                    return p;
                });

                return c;

            }
        }




        public override MethodConfiguration SaveMethodConfiguration
        {
            get
            {
                return MethodConfiguration.LambdaMethod((p) =>
                {
                    var rs = ValidationResultCollection.Success;

                    var key = p.GetValueOr<Guid?>("OccurrenceID", null);


                    // A missing key is rejected before any lookup, so nothing is saved without an
                    // explicit OccurrenceID.
                    if (!key.HasValue)
                        return ValidationResult.InvalidField("OccurrenceID", "Cannot save an Occurrence without OccurrenceID");


                    // An unknown key falls back to a fresh Full object, so this save can also
                    // create a record under the supplied OccurrenceID.
                    var obj = Occurrence.App.GetFull(key.Value) ?? new Occurrence.Full();


                    var choice = p.GetValueOr<string>("Choice", null);
					var beginDateTime = p.GetValueOr<string>("BeginDateTime", null);
					// Convert.ToDateTime returns DateTime.MinValue for a null string, so a request
					// without BeginDateTime reaches the branches below with that value instead of
					// failing here.
					var dtBegin = Convert.ToDateTime(beginDateTime);
					// For an all-day save the stored begin value is read as UTC and moved into the
					// client's time zone. It is then widened to that client-local day's start and
					// end and converted back to UTC, so the span follows the client's calendar
					// rather than the UTC one. Example: for a client at UTC-5, a begin of 02:00
					// UTC on day 10 is 21:00 on day 9 locally, so the occurrence covers all of day
					// 9.
					if (choice == "AllDay")
					{
						var tz = ClientSettingBase<TimeZoneInfo, Timezone>.GetValue();
						var brd = DateTimeHelper.ConvertUTCTimeToClientTime(dtBegin);
						var bs = brd.MakeStartDate();
						var be = brd.MakeEndDate();

						p["BeginDateTime"] = bs.ConvertClientTimeToUTC(tz);
						p["EndDateTime"] = be.ConvertClientTimeToUTC(tz);
						p["AllDay"] = true;
					}
					else
					{
						p["AllDay"] = false;
						var endDateTime = p.GetValueOr<string>("EndDateTime", null);
						// Parsed before the emptiness check. A null EndDateTime converts to
						// DateTime.MinValue, so this line does not throw when the end is absent.
						var dtEnd = Convert.ToDateTime(endDateTime);
						if (string.IsNullOrEmpty(endDateTime))
						{
							// A timed occurrence with no end gets a zero-length span that ends at
							// its begin.
							p["EndDateTime"] = p["BeginDateTime"];
						}
						else
						{
							// Returning here comes before ApplyDictionary, so an out-of-order
							// range leaves the record untouched. Equal begin and end values pass.
							if (dtEnd < dtBegin)
							{
								rs.AddResult("EndDateTime", "The 'Begin Date and Time' must be earlier than the 'End Date and Time'.");
								return rs;
							}
						}
					}




                    // Every rewrite of p above must happen before this call, because
                    // ApplyDictionary copies the parameters onto the loaded or newly created
                    // record.
                    obj.ApplyDictionary(p);
                    return Occurrence.App.Update(obj);
                });
            }
        }


		#endregion



		public ActionConfiguration PopulateGroupJoin
		{
			get
			{
				var d = new ActionConfiguration();
				d.Command = "PopulateGroupJoin";
                // do not close the window after action is run
                d.Close = false;
				d.Method = MethodConfiguration.MethodInvokeWithSimpleApply(typeof(ExtendedCareSessionGroupJoinOccurrence.App), "PopulateGroupJoin");
				d.Label = LabelConfiguration.TextAndIcon("Populate Group Join", "tw-icon-checklist");
				d.CausesDataChange = true;
				// Needs no selection, so it can run on an empty grid; Refresh reloads the grid
				// after the change.
				d.Selection = SelectionConfiguration.AbsolutelyNothing();
                d.Refresh = true;
				return d;
			}
		}


		/// <summary>
		/// Gets the Deactivate action configuration, based on the delete action of the main object.
		/// </summary>
		/// <value>
		/// The deactivate action.
		/// </value>
		public ActionConfiguration Deactivate
		{
			get
			{
                // Built from Delete, so it keeps that action's other settings; only the command,
                // label text and method change.
                var d = this.Delete;
				d.Command = "Deactivate";
				d.Label.Text = "Deactivate";
				d.Method = MethodConfiguration.MethodInvoke(typeof(Occurrence.App), "Deactivate");
                return d;
			}
		}


        public ActionConfiguration Activate
        {
            get
            {
                // Same basis as Deactivate, but with a label of its own.
                var d = this.Delete;
                d.Command = "Activate";
                d.Label = LabelConfiguration.TextAndIcon("Activate", "tw-icon-activate");
                d.Method = MethodConfiguration.MethodInvoke(typeof(Occurrence.App), "Activate");
                return d;
            }
        }

        public ActionConfiguration Prune
        {
            get
            {
                // Deletes immediately, with no confirmation step; the prune form's warning text
                // says so.
                return new ActionConfiguration
                {
                    Command = "Prune",
                    Close = false,
                    Label = LabelConfiguration.TextAndIcon("Delete", "tw-icon-delete"),
                    CausesDataChange = true,
                    OperatingOnTypes = new List<Type>() { typeof(ExtendedCareSignup) },
                    Selection = SelectionConfiguration.RequiredAndEnableOnWithMulti(),
                    Refresh = true,
                    Method = MethodConfiguration.LambdaMethod((p) =>
                    {
                        var rs = ValidationResultCollection.Success;

                        // Only the single OccurrenceID in the request is read, and without it the
                        // action throws.
                        var key = p.GetValueOr<Guid?>("OccurrenceID", null);


                        if (!key.HasValue)
                            throw new Exception("No OccurrenceID");


                        rs += Occurrence.App.Delete(key.Value, true);


                        return rs;
                    })
                };
            }
        }

        public LayoutConfiguration EditForExtendedCareForm
        {
			get
			{
				var layout = new FormConfiguration();
                layout.LayoutCommand = "EditForExtendedCareForm";
                layout.TopToolbar = new List<ToolbarItemConfiguration>()
                {
                    ToolbarItemConfiguration.Action("Save").WithCtrlKey("S"),
                    ToolbarItemConfiguration.Action("SaveAndClose").WithCtrlKey("E"),
                    ToolbarItemConfiguration.Action("Close").WithESC().WithCtrlKey("B"),
                };
                layout.ListenForDataChanges = true;
                layout.DataFields = new List<string>()
                {
                    "RecurrenceRuleID",
                    "RecurrenceException",
                    "Title",
                    "Description",
                    "BeginDateTime",
                    "EndDateTime",
                    "Status",
                    "Cancelled",
                    "TemplateID",
                    "ContentID",
                    "Active",
                    "AllDay",
                    "Capacity",
                    "RemoteID",
                    "OccurrenceID",
                    "ParentView",
                    "SystemClassID",
                    "Created",
                    "CreatedBy",
                    "Modified",
                    "ModifiedBy",
                    "ParentID",
                    "ParentSystemClassID",
                    "ParentTitle",
                    "ParentSystemClassTitle",
                    "RecurrenceRuleTitle",
                    "TemplateTitle"
                };
				layout.Items = new List<LayoutFieldConfiguration>
                {

                    FieldConfiguration.TemplateField("<h1>Edit Extended Care Occurrence</h1>"),

                    new Fast.Horizontal(new Fast.Fields.Horizontal { FieldConfiguration.Auto("BeginDateTime"), FieldConfiguration.Auto("EndDateTime") }),

                    FieldConfiguration.Auto("AllDay"),

                    FieldConfiguration.Auto("Active"),

                    FieldConfiguration.Auto("Capacity").WithLabel(LabelConfiguration.TextOnly("Capacity (Enter '0' for Unlimited)")),

                    FieldConfiguration.Auto("Description"),

                    SubviewConfiguration.SimpleAsFit("All Signups", typeof(ExtendedCareSignupView), "GridForOccurrenceView"),




				};


				return layout;
			}
		}


        public LayoutConfiguration ForActivityTimeSlotForm
        {
            get
            {
                var layout = this.RunAdjustment(this.ForParentForm);
                // Added so the FilledStatus column receives data.
                layout.DataFields.Add("FilledStatus");
                layout.LayoutCommand = "FORACTIVITYTIMESLOTFORM";
                layout.TopToolbar = new List<ToolbarItemConfiguration>()
                {
                    ToolbarItemConfiguration.Action("NewForParent"),
                    ToolbarItemConfiguration.Action("EditForActivityTimeSlot"),
                    ToolbarItemConfiguration.Action("Delete"),
                };
                var grid = layout.Items.GetFirstGrid();
                grid.DoubleClickPropertyName = "EditForActivityTimeSlot";
                grid.ColumnSetup = new FastColumnList
                {
                    { "OccurrenceID", 0},
                    { "BeginDateTime", 120},
                    { "EndDateTime", 120},
                    { "FilledStatus", 100},
                };
                return layout;
            }
        }

        public LayoutConfiguration EditForActivityTimeSlotForm
        {
            get
            {
                var layout = this.RunAdjustment(this.EditForm);
                layout.LayoutCommand = "EDITFORACTIVITYTIMESLOTFORM";
                // The tab is removed before the tabs are captured, since Items is replaced below
                // and only the captured tab set is carried over.
                layout.Items.RemoveTab(typeof(ResourceJoinOccurrenceView));
                var tabs = layout.Items.GetFirstTabs();
                // The single date picker shows for all-day occurrences and the begin/end pair
                // shows otherwise; both bind to BeginDateTime.
                layout.Items = new List<LayoutFieldConfiguration>
                {
                    FieldConfiguration.TemplateField("{{#if AllDay}}This is an All Day Occurrence.{{/if}}{{#unless AllDay}}This Occurrence has times.{{/unless}}"),
                    FieldConfiguration.DatePicker("BeginDateTime", null, new DatePickerConfiguration())
                        .WithDataAwareness(new DataAwareChangeConfiguration { PropertyName = "AllDay", Value = true, Type = DataAwareChangeTypeEnum.Show }),
                    new Fast.Horizontal(new Fast.Fields.Horizontal { FieldConfiguration.Auto("BeginDateTime"), FieldConfiguration.Auto("EndDateTime") })
                        .WithDataAwareness(new DataAwareChangeConfiguration { PropertyName = "AllDay", Value = true, Type = DataAwareChangeTypeEnum.Hide }),
                    new FieldSetConfiguration
                    {
                        Label = LabelConfiguration.TextOnly("Overrides").WithQuicktip("You can override the default properties and settings of the event for this one single occurrence by setting the override values below."),
                        Collapsed = true,
                        Collapsible = true,
                        LabelWidth = 100,
                        Items = new List<LayoutFieldConfiguration>
                        {
                            FieldConfiguration.Auto("Title"),
                            FieldConfiguration.Auto("Description"),
                            new Fast.Horizontal(new Fast.Fields.Horizontal { FieldConfiguration.Auto("Status"), FieldConfiguration.Auto("Cancelled") }),
                            new Fast.Horizontal(new Fast.Fields.Horizontal
                            {
                                FieldConfiguration.Auto("UseEventAlarm").WithWrapperCssClass("tw-no-control-label"),
                                FieldConfiguration.Auto("Active").WithWrapperCssClass("tw-no-control-label")
                            }),
                        }
                    },
                    tabs,
                };
                return layout;
            }
        }

        public LayoutConfiguration PruneOccurrencesForm
        {
            get
            {
                var layout = new FormConfiguration();
                layout.LayoutCommand = "PruneOccurrencesForm";
                layout.DataFields = new List<string>() { "BeginDateTime", "EndDateTime", "Title", "ParentID" };
                layout.TopToolbar = new List<ToolbarItemConfiguration>()
                {
                    ToolbarItemConfiguration.Action("Close"),
                };
                layout.ListenForDataChanges = true;
                layout.IgnoreDirty = true;
                // The subview refreshes whenever either filter date changes.
                // PruneOccurrencesSubView reads FilterBeginDate, FilterEndDate and ParentID from
                // its parameters and throws without ParentID.
                layout.Items = new List<LayoutFieldConfiguration>
                {
                    FieldConfiguration.TemplateField("<h2>Prune Occurrences for {{Title}}</h2>"),
                    new FH(new FFH { "FilterBeginDate", "FilterEndDate" }),
                    FieldConfiguration.TemplateField("<div class=\"tw-import-warning alert-danger alert\"><div style='font-weight: bold;'><span style='color: red;'>Note:</span> The Delete button has no confirmation. Once its clicked, the Ocurrences are gone for good!</div></div>"),
                    SubviewConfiguration.Simple("Choose Signups", typeof(OccurrenceView), "PruneOccurrencesSubView")
                        .WithPropertyName("PruneGrid")
                        .WithDataAwareness(new DataAwareChangeConfiguration { PropertyName = "FilterBeginDate,FilterEndDate", Type = DataAwareChangeTypeEnum.Refresh })
                        .WithMasking(),
                };
                return layout;
            }
        }

        public LayoutConfiguration PruneOccurrencesSubViewForm
        {
            get
            {
                var layout = new FormConfiguration();
                layout.LayoutCommand = "PruneOccurrencesSubViewForm";
                layout.DataFields = new List<string>()
                {
                    "BeginDateTime",
                    "EndDateTime",
                    "OccurrenceID",
                    "FilterBeginDate",
                    "FilterEndDate",
                    "DayOfWeek",
                    "DayOfWeekOrder",
                    "Title",
                    "AllDay",
                    "IsClosing",
                    "Active"
                };
                layout.ListenForDataChanges = true;
                layout.TopToolbar = new List<ToolbarItemConfiguration>()
                {
                    ToolbarItemConfiguration.Action("Prune"),
                    ToolbarItemConfiguration.Action("Edit"),
                    ToolbarItemConfiguration.Picklist(typeof(ActiveColumnFilter), "Active", PrimitiveType.String, "By Active Status", 100, true, false, false, true),
                    ToolbarItemConfiguration.Filters(typeof(Occurrence)),
                };
                layout.IgnoreDirty = true;
                layout.Items = new List<LayoutFieldConfiguration>
                {
                    new GridConfiguration
                    {
                        // OccurrenceID and DayOfWeekOrder have width 0, so they stay in the row
                        // data without being shown; OccurrenceID is the key the Prune action
                        // reads.
                        ColumnSetup = new List<GridColumnConfiguration>
                        {
                            GridColumnConfiguration.Simple("OccurrenceID", 0),
                            GridColumnConfiguration.Simple("BeginDateTime", 100),
                            GridColumnConfiguration.Simple("EndDateTime", 100),
                            GridColumnConfiguration.Simple("DayOfWeek", 100),
                            GridColumnConfiguration.Simple("DayOfWeekOrder", 0),
                            GridColumnConfiguration.Simple("Title", 100),
                            GridColumnConfiguration.Simple("AllDay", 100),
                            GridColumnConfiguration.Simple("IsClosing", 100),
                            GridColumnConfiguration.Simple("Active", 50),
                        },
                        DoubleClickPropertyName = "Edit",
                    }
                };
                return layout;
            }
        }

        public LayoutConfiguration ForCourseOccurrencesForm
        {
            get
            {
                var layout = this.RunAdjustment(this.ForParentForm);
                // Carries HasAttendance in every row so EditForCourseOccurrence can refuse the
                // edit; the column also displays it.
                layout.DataFields.Add("HasAttendance");
                layout.LayoutCommand = "FORCOURSEOCCURRENCESFORM";
                layout.TopToolbar = new List<ToolbarItemConfiguration>()
                {
                    ToolbarItemConfiguration.Action("NewForParent"),
                    ToolbarItemConfiguration.Action("EditForCourseOccurrence"),
                    ToolbarItemConfiguration.Action("PruneOccurrences"),
                    ToolbarItemConfiguration.Action("Delete"),
                };
                var grid = layout.Items.GetFirstGrid();
                grid.DoubleClickPropertyName = "EditForCourseOccurrence";
                grid.ColumnSetup = new FastColumnList
                {
                    { "OccurrenceID", 0},
                    { "BeginDateTime", 120},
                    { "EndDateTime", 120},
                    { "HasAttendance", 80},
                    { "Title", 200},
                    { "AllDay", 80},
                };
                return layout;
            }
        }

        public override string GridInitialSortProperty
        {
            get { return "BeginDateTime"; }
        }

        /// <summary>
        /// Every state built from this.Grid inherits this flag, including ForExtendedCare,
        /// ForParent, ForRecurrenceRule and ForTemplate.
        /// </summary>
        public override StateConfiguration Grid
        {
            get
            {
                var c = base.Grid;
                c.DoNotConvertDatesForClientUtcOffset = true;
                return c;
            }
        }

        public override LayoutConfiguration AdjustGridForm(LayoutConfiguration layout)
        {
            layout = base.AdjustGridForm(layout);
            layout.TopToolbar.Add(ToolbarItemConfiguration.Action("PruneOccurrences"));
            return layout;
        }

        public override LayoutConfiguration AdjustEditForm(LayoutConfiguration layout)
        {
            // RemoveTab and MoveTabTo must run before GetFirstTabs. Items is replaced below, and
            // the tab set survives only through the captured reference.
            layout.Items.RemoveTab(typeof(AttendanceView));
            layout.Items.MoveTabTo(typeof(ResourceJoinOccurrenceView), 0);
            // Choice has to be a data field for the radio group to post it.
            // SaveMethodConfiguration reads it to pick the all-day or the timed branch.
            layout.DataFields.Add("Choice");
            var tabs = layout.Items.GetFirstTabs();
            layout.Items = new List<LayoutFieldConfiguration>
            {
                FieldConfiguration.RadioGroup("Choice", "Type of Times", new RadioGroupConfiguration
                {
                    Items = new List<PickListItem>
                    {
                        new PickListItem("Begin and End Times", "Times"),
                        new PickListItem("All Day", "AllDay")
                    }
                }),
                FieldConfiguration.Auto("BeginDateTime")
                    .WithDataAwareness(new DataAwareChangeConfiguration { PropertyName = "Choice", Value = "AllDay", Type = DataAwareChangeTypeEnum.Show })
                    .WithCssClass("tw-easy-all-day-display"),
                new FieldSetConfiguration
                {
                    Collapsible = false,
                    Label = LabelConfiguration.TextOnly("Begin and End Dates and Times"),
                    Layout = FieldSetLayout.Anchor,
                    Items = new List<LayoutFieldConfiguration>
                    {
                        FieldConfiguration.Auto("BeginDateTime"),
                        FieldConfiguration.Auto("EndDateTime")
                    },
                    DataAwareness = new DataAwareChangeConfiguration { PropertyName = "Choice", Value = "Times", Type = DataAwareChangeTypeEnum.Show }
                },
                FieldConfiguration.Auto("Active"),
                new FieldSetConfiguration
                {
                    Label = LabelConfiguration.TextOnly("Overrides").WithQuicktip("You can override the default properties and settings of the event for this one single occurrence by setting the override values below."),
                    Collapsed = true,
                    Collapsible = true,
                    LabelWidth = 100,
                    Items = new List<LayoutFieldConfiguration>
                    {
                        FieldConfiguration.Auto("Title"),
                        FieldConfiguration.Auto("Description"),
                        new Fast.Horizontal(new Fast.Fields.Horizontal { FieldConfiguration.Auto("Status"), FieldConfiguration.Auto("Cancelled") }),
                        new Fast.Horizontal(new Fast.Fields.Horizontal
                        {
                            FieldConfiguration.Auto("TemplateID"),
                            FieldConfiguration.Auto("Active").WithWrapperCssClass("tw-no-control-label")
                        }),
                    }
                },
                tabs,
            };
            return layout;
        }

        public override MethodConfiguration SaveNewMethodConfiguration
        {
            get
            {
                // The base save is captured and called at the end. This lambda only rewrites the
                // parameters; validation and persistence remain with the base method.
                var method = base.SaveNewMethodConfiguration;
                return MethodConfiguration.LambdaMethod((p) =>
                {
                    var rs = ValidationResultCollection.Success;
                    var choice = p.GetValueOr<string>("Choice", null);
                    if (choice == "AllDay")
                    {
                        // AllDayDate is a form-only field. Without it an all-day occurrence has no
                        // date to expand, so the save stops with a field error.
                        var allDayDate = p.GetValueOr<string>("AllDayDate", null);
                        if (string.IsNullOrEmpty(allDayDate))
                        {
                            rs.AddResult("AllDayDate", "Please provide the date of the occurrence.");
                            return rs;
                        }

                        var tz = ClientSettingBase<TimeZoneInfo, Timezone>.GetValue();
                        var date = Convert.ToDateTime(allDayDate);
                        // The picked date is treated as a client-local calendar day and both ends
                        // are converted to UTC. Example: for a client at UTC+2, a day starting at
                        // local midnight is stored as beginning at 22:00 UTC on the previous day.
                        p["BeginDateTime"] = date.MakeStartDate().ConvertClientTimeToUTC(tz);
                        p["EndDateTime"] = date.MakeEndDate().ConvertClientTimeToUTC(tz);
                        p["AllDay"] = true;
                    }
                    else
                    {
                        p["AllDay"] = false;
                        var beginDate = p.GetValueOr<string>("BeginDate", null);
                        var beginTime = p.GetValueOr<int?>("BeginTime", null);
                        var endDate = p.GetValueOr<string>("EndDate", null);
                        var endTime = p.GetValueOr<int?>("EndTime", null);

                        // BeginDateTime is written only when both date and time are present.
                        // AdjustNewForm removes BeginDateTime from the form's data fields, so the
                        // form itself does not post one.
                        if (!string.IsNullOrEmpty(beginDate) && beginTime.HasValue)
                            p["BeginDateTime"] = ClientSettingsHelper.NormalizeFromClientTimezone(DateTimeHelper.Combine(Convert.ToDateTime(beginDate), beginTime.Value)).ToProperStringFull();

                        // Only a null EndDate falls back to the begin date, which lets an end time
                        // without an end date land on the begin day. An empty string is kept as
                        // is, and the check below then skips it, leaving EndDateTime unset.
                        if (endDate == null)
                            endDate = beginDate;

                        // The end follows the same rule as the begin: it is written only when both
                        // its date and its time are present.
                        if (!string.IsNullOrEmpty(endDate) && endTime.HasValue)
                            p["EndDateTime"] = ClientSettingsHelper.NormalizeFromClientTimezone(DateTimeHelper.Combine(Convert.ToDateTime(endDate), endTime.Value)).ToProperStringFull();
                    }

                    return method.Invoke(p);
                });
            }
        }

        public override LayoutConfiguration AdjustNewForm(LayoutConfiguration layout)
        {
            // The new form posts date and time parts instead of BeginDateTime and EndDateTime.
            // SaveNewMethodConfiguration rebuilds both from these names, so the two lists must
            // change together.
            layout.DataFields.Add("Choice");
            layout.DataFields.Add("AllDayDate");
            layout.DataFields.Add("BeginDate");
            layout.DataFields.Add("BeginTime");
            layout.DataFields.Add("EndTime");
            layout.DataFields.Add("EndDate");
            layout.DataFields.Remove("BeginDateTime");
            layout.DataFields.Remove("EndDateTime");
            // Enter triggers SaveNewAndNew, which sits right after SaveNewAndClose.
            layout.TopToolbar.InsertAfter("SaveNewAndClose", ToolbarItemConfiguration.Action("SaveNewAndNew").WithENTER());
            layout.FocusPropertyName = "BeginDate";
            layout.Items = new List<LayoutFieldConfiguration>
            {
                FieldConfiguration.RadioGroup("Choice", "Type of Times", new RadioGroupConfiguration
                {
                    Items = new List<PickListItem>
                    {
                        new PickListItem("Begin and End Times", "Times"),
                        new PickListItem("All Day", "AllDay")
                    }
                }),
                FieldConfiguration.Auto("AllDayDate")
                    .WithDataAwareness(new DataAwareChangeConfiguration { PropertyName = "Choice", Value = "AllDay", Type = DataAwareChangeTypeEnum.Show }),
                new FieldSetConfiguration
                {
                    Collapsible = false,
                    Label = LabelConfiguration.TextOnly("Begin and End Dates and Times"),
                    Layout = FieldSetLayout.Anchor,
                    Items = new List<LayoutFieldConfiguration>
                    {
                        new Fast.Horizontal(new Fast.Fields.Horizontal
                        {
                            FieldConfiguration.Auto("BeginDate"),
                            FieldConfiguration.TimeField("BeginTime", "Time:", new TimeFieldConfiguration())
                        }),
                        new Fast.Horizontal(new Fast.Fields.Horizontal
                        {
                            FieldConfiguration.Auto("EndDate"),
                            FieldConfiguration.TimeField("EndTime", "Time:", new TimeFieldConfiguration())
                        }),
                    },
                    DataAwareness = new DataAwareChangeConfiguration { PropertyName = "Choice", Value = "Times", Type = DataAwareChangeTypeEnum.Show }
                },
                new FieldSetConfiguration
                {
                    Label = LabelConfiguration.TextOnly("Overrides").WithQuicktip("You can override the default properties and settings of the event for this one single occurrence by setting the override values below."),
                    Collapsed = true,
                    Collapsible = true,
                    LabelWidth = 100,
                    Items = new List<LayoutFieldConfiguration>
                    {
                        FieldConfiguration.Auto("Title"),
                        FieldConfiguration.Auto("Description"),
                        new Fast.Horizontal(new Fast.Fields.Horizontal { FieldConfiguration.Auto("Status"), FieldConfiguration.Auto("Cancelled") }),
                        new Fast.Horizontal(new Fast.Fields.Horizontal
                        {
                            FieldConfiguration.Auto("TemplateID"),
                            FieldConfiguration.Auto("Active").WithWrapperCssClass("tw-no-control-label")
                        }),
                    }
                },
            };
            return layout;
        }

        /// <summary>
        /// A layout without a grid keeps its items unchanged; the toolbar change applies either
        /// way.
        /// </summary>
        public LayoutConfiguration ChangeForParentForm(LayoutConfiguration layout)
        {
            var grid = layout.Items.Find(x => x is GridConfiguration) as GridConfiguration;
            if (grid != null)
            {
                grid.ColumnSetup = new FastColumnList
                {
                    { "BeginDateTime", 180},
                    { "EndDateTime", 180},
                    { "Title", 200},
                    { "AllDay", 80},
                    { "IsClosing", 80},
                };
            }
            layout.TopToolbar.RemoveBy("EditForParent");
            return layout;
        }


        /// <summary>
        /// The Occurrence class id, computed on each read from a throwaway instance; posted values
        /// are ignored. The attendance subview sends it as ParentSystemClassID.
        /// </summary>
        [DataField]
        public int SystemClassID
        {
            get { return new Occurrence().GetSystemClassId(); }
            set { }
        }

        [DataField, Sortable, Searchable, DoNotEncode, NiceName("Item Title")]
        public string ParentTitle { get; set; }

        [DataField, Sortable, Searchable, NiceName("Item Type")]
        public string ParentSystemClassTitle { get; set; }

        [DataField]
        public Type EditorViewType
        {
            // Resolved from ParentSystemClassID on each read; the setter discards posted values.
            get { return TraitHelper.GetEditorViewType(this.GetFromTransformObject<int?>("ParentSystemClassID")); }
            set { }
        }

        [DataField]
        public string EditParentCommand
        {
            get { return "EDIT"; }
        }

        /// <summary>
        /// Gives the parent's first primary-key name, so the parent editor receives ParentID under
        /// its own key name. Null when ParentSystemClassID is missing, the class is unknown, the
        /// type is not an IGalsanexLinqObject, or it declares no keys.
        /// </summary>
        [DataField]
        public string MapParentIDToOnEdit
        {
            get
            {
                var systemClassId = this.GetFromTransformObject<int?>("ParentSystemClassID");
                if (systemClassId.HasValue)
                {
                    var type = SystemClass.App.GetType(systemClassId.Value);
                    if (type != null)
                    {
                        // Activator.CreateInstance needs a public parameterless constructor on the
                        // parent type and throws MissingMethodException otherwise.
                        var obj = Activator.CreateInstance(type) as IGalsanexLinqObject;
                        if (obj != null)
                        {
                            var keys = obj.PrimaryKeyNames;
                            if (keys.Length != 0)
                                return keys[0];
                        }
                    }
                }
                return null;
            }
            set { }
        }

        [PrimaryKey, NewValue(NewValue.SpecialValue.NewGuid), IsRequired, NiceName("Occurrence"), Sortable, DataField, DoNotEncode, Hidden, Disabled]
        public virtual Guid OccurrenceID { get; set; }

        [IsRequired, NiceName("Item Title"), Sortable, DataField, DoNotEncode]
        public virtual Guid ParentID { get; set; }

        [PicklistField(PicklistName = typeof(SystemClass.SystemClassPickList), Mode = PicklistMode.Normal), ForeignKey(typeof(SystemClass), "Title", "ParentSystemClassTitle", "Item Type"), IsRequired, NiceName("Item Type"), Sortable, DataField, DoNotEncode]
        public virtual int ParentSystemClassID { get; set; }

        [PicklistField(PicklistName = typeof(RecurrenceRule.RecurrenceRulePickList), Mode = PicklistMode.AddLink), ForeignKey(typeof(RecurrenceRule), "Frequency", "RecurrenceRuleTitle", "RecurrenceRule"), NiceName("Recurrence Rule"), Sortable, DataField, DoNotEncode]
        public virtual Guid? RecurrenceRuleID { get; set; }

        [DataField, Sortable, Searchable, NiceName("Recurrence Rule")]
        public string RecurrenceRuleTitle { get; set; }

        [IsRequired, NiceName("Rule Exception?"), Sortable, DataField, DoNotEncode, BoolDisplay("Yes", "No", "unknown"), NewValue(false)]
        public virtual bool RecurrenceException { get; set; }

        [NiceName("Title"), Sortable, DataField, DoNotEncode, Searchable]
        public virtual string Title { get; set; }

        [NiceName("Description"), Sortable, DataField, DoNotEncode, IsTextArea, Searchable]
        public virtual string Description { get; set; }

        [IsRequired, NiceName("Begin Date Time"), Sortable, DataField, DoNotEncode, NewValue(NewValue.SpecialValue.Now), DatetimeDisplay(Display = DatetimeDisplayEnum.Time), ManagedDateTime]
        public virtual System.DateTime BeginDateTime { get; set; }

        [IsRequired, NiceName("End Date Time"), Sortable, DataField, DoNotEncode, NewValue(NewValue.SpecialValue.Now), DatetimeDisplay(Display = DatetimeDisplayEnum.Time), ManagedDateTime]
        public virtual System.DateTime EndDateTime { get; set; }

        [NiceName("Status"), Sortable, DataField, DoNotEncode, StringLength(10), Searchable, NewValue("")]
        public virtual string Status { get; set; }

        [IsRequired, NiceName("Cancelled"), Sortable, DataField, DoNotEncode, BoolDisplay("Yes", "No", "unknown"), NewValue(false)]
        public virtual bool Cancelled { get; set; }

        [PicklistField(PicklistName = typeof(Template.TemplatePickList), Mode = PicklistMode.AddLink), ForeignKey(typeof(Template), "Title", "TemplateTitle", "Template"), NiceName("Template"), Sortable, DataField, DoNotEncode]
        public virtual Guid? TemplateID { get; set; }

        [DataField, Sortable, Searchable, NiceName("Template")]
        public string TemplateTitle { get; set; }

        [NiceName("Content"), Sortable, DataField, DoNotEncode]
        public virtual Guid? ContentID { get; set; }

        [NiceName("Active"), Sortable, DataField, DoNotEncode, BoolDisplay("<span class='tw-active'>Active</span>", "<span class='tw-inactive'>Inactive</span>", "unknown"), NewValue(true)]
        public virtual bool Active { get; set; }

        [NiceName("All Day"), Sortable, DataField, DoNotEncode, BoolDisplay("Yes", "No", "unknown"), NewValue(false)]
        public virtual bool AllDay { get; set; }

        [NiceName("Capacity"), Sortable, DataField, DoNotEncode]
        public virtual int? Capacity { get; set; }

        [NiceName("Remote"), Sortable, DataField, DoNotEncode]
        public virtual string RemoteID { get; set; }

        [IsRequired, NiceName("Created"), Sortable, DataField, DoNotEncode, Disabled, NewValue(NewValue.SpecialValue.Now), DatetimeDisplay(Display = DatetimeDisplayEnum.DateTime)]
        public virtual System.DateTime Created { get; set; }

        [NiceName("Created By"), Sortable, DataField, DoNotEncode, Disabled]
        public virtual System.Guid? CreatedBy { get; set; }

        [IsRequired, NiceName("Modified"), Sortable, DataField, DoNotEncode, Disabled, NewValue(NewValue.SpecialValue.Now), DatetimeDisplay(Display = DatetimeDisplayEnum.DateTime)]
        public virtual System.DateTime Modified { get; set; }

        [NiceName("Modified By"), Sortable, DataField, DoNotEncode, Disabled]
        public virtual System.Guid? ModifiedBy { get; set; }





		#region FORPARENT VIEW CONFIGURATIONS



        /// <summary>
		/// Gets the custom state configuration for making it appear one of the
		/// "For" states. Well, more like it will allow that.
		/// </summary>
		/// <param name="state">The state instance to fix.</param>
		/// <returns></returns>
		public StateConfiguration ChangeForOccurrence(StateConfiguration state)
		{
			// Occurrence always comes first. The trait types are appended only when TraitHelper
			// returns a list.
			var itemTypes = new List<Type> { typeof(Occurrence) };
			var otherTypes = TraitHelper.GetOperatingOnTypesFor<Occurrence>();
			if (otherTypes != null)
			{
				foreach (var t in otherTypes)
					itemTypes.AddTo(t);
			}
			state.OperatingOnTypes = itemTypes;
			return state;
		}

		/// <summary>
		/// Gets the custom layout configuration for using <see cref="LayoutConfiguration.LayoutCommand" /> to use a
		/// command that is in the "For" states; in this case this is only to show the <see cref="Occurrence" /> values
		/// as if it is related to that parent.
		/// </summary>
		/// <param name="layout">The layout instance to fix.</param>
		/// <returns></returns>
		public LayoutConfiguration ChangeForOccurrenceForm(LayoutConfiguration layout)
		{
			// "Add Existing" becomes the first toolbar item and the plain New button is removed.
			layout.TopToolbar.InsertAt(0, ToolbarItemConfiguration.Action("ParentFinder"));
			layout.TopToolbar.RemoveBy("New");
			layout.TopToolbar.ChangePropertyName("EditForOccurrenceForm", "EditParentDynamic");
			return layout;
		}

		/// <summary>
		/// A view link for creating a new object for use with <see cref="ParentFinderView"/> only.
		/// </summary>
		/// <value>
		/// The ParentFinder view link New <see cref="Occurrence"/> configuration instance.
		/// </value>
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
		/// An action for saving any <see cref="Occurrence"/> in the parent finder state.
		/// However the view may be, if we are inside of the ParentFinder dialog, then, we will be able to use
		/// this saving action to save the item.
		/// </summary>
		/// <value>
		/// The ParentFinder save new action configuration.
		/// </value>
		public ActionConfiguration SaveParentFinderNew
		{
			get
			{
				return new ActionConfiguration
				{
					Command = "PARENTFINDERSAVENEW",
					CausesDataChange = true,
					Method = MethodConfiguration.LambdaMethod((p) =>
					{
						// Accepts both the "SystemClassID" and the "SystemClassId" spelling.
						var systemClassId = p.GetValueOr<int?>("SystemClassID", null) ?? p.GetValueOr<int?>("SystemClassId", null);
						var parentId = p.GetValueOr<Guid?>("PrimaryKeyID", null);


						// A missing class id or PrimaryKeyID ends the action as successful with
						// nothing saved.
						if (!systemClassId.HasValue)
							return ValidationResult.Successful;

						if (!parentId.HasValue)
							return ValidationResult.Successful;


						var obj = Occurrence.App.New(p);
						obj.ParentID = parentId.Value;
						obj.ParentSystemClassID = systemClassId.Value;
						return Occurrence.App.Update(obj);
					})
				};
			}
		}

		/// <summary>
		/// The parent finder view link.
		/// </summary>
		/// <value>
		/// This view link opens the <see cref="OccurrenceView.ParentFinderView"/> as a window with parameters
		/// that will add the <see cref="Occurrence"/> as after a save.
		/// </value>
		public ViewLinkConfiguration ParentFinder
		{
			get
			{	
				var b = new ViewLinkConfiguration();
				b.ViewName = typeof(OccurrenceView.ParentFinderView);
				b.Command = "FIND";
				b.Label = LabelConfiguration.TextAndIcon("Add Existing", "tw-icon-addnew");
				b.Launch = LaunchConfiguration.Window;
				b.ParameterMapping = new ParameterMap("OccurrenceID", "ParentID");
				return b;
			}
		}
		#endregion
		#region Occurrence.RecurrenceRule support


        /// <summary>
        /// Gets the implementation of for recurrence rule, which is the same as an open join but with a specific view link to <see cref="OccurrenceView" /> via <see cref="Occurrence.RecurrenceRuleID" />.
        /// </summary>
        /// <value>
        /// The state configuration instance for showing a collection of objects that relates to <see cref="RecurrenceRule"/>.
        /// </value>
		public virtual StateConfiguration ForRecurrenceRule
        {
            get
            {
				var c = this.RunAdjustment(this.Grid);
				c.Command = "FORRECURRENCERULE";
				c.LayoutCommand = "FORRECURRENCERULEFORM";
				c.Method = MethodConfiguration.MethodInvoke(typeof(Occurrence.App), "GetByRecurrenceRuleID");
                c.OperatingOnTypeMatchPropertyName = "RecurrenceRuleID";
				return c;
			}
        }


        /// <summary>
        /// Gets the implementation of the for recurrence rule form, which is the same as an open join but with a specific view link to <see cref="OccurrenceView" /> via <see cref="Occurrence.RecurrenceRuleID" />.
        /// </summary>
        /// <value>
        /// The layout configuration instance for showing a collection of objects that relates to <see cref="RecurrenceRule"/>.
        /// </value>
        public virtual LayoutConfiguration ForRecurrenceRuleForm
        {
            get
            {
				var layout = this.RunAdjustment(this.GridForm);
                layout.LayoutCommand = "FORRECURRENCERULEFORM";
                layout.Items.ChangeBy(
                    (a) => a is GridConfiguration,
                    (a) =>
                    {
                        var g = a as GridConfiguration;
                        // Every row shares the same rule, so its title column is dropped.
                        g.ColumnSetup.RemoveBy("RecurrenceRuleTitle");
                        // Delete is rerouted to DeleteForRecurrenceRule here and in the top
                        // toolbar, so both entry points use the relationship delete.
                        g.ContextMenu.ChangeBy(x => x.PropertyName == "Delete", x =>
                        {
                            x.PropertyName = "DeleteForRecurrenceRule";
                            x.Title = "Remove";
                            return x;
                        });
                        g.DoubleClickPropertyName = "EditParentDynamic";
                        return g;
                    });

                // A preset initial sort is kept; the grid default applies only when none is set.
                if (layout.InitialSort == null)
					AdjustGridSort(layout);


                layout.TopToolbar.ChangePropertyName("Delete", "DeleteForRecurrenceRule");
				layout.Label = LabelConfiguration.TextOnly("Occurrences");
                if (layout.BottomToolbar != null)
                    layout.BottomToolbar.RemoveBy("Tree");
                layout.FocusPropertyName = FirstFocusableField(layout.Items);

				return layout;
			}
        }

        /// <summary>
        /// Gets the template field.
        /// </summary>
        /// <value>
        /// The template field.
        /// </value>
        [TemplateField]
        public string NewForRecurrenceRuleTemplate
        {
            get
            {
                return "<div class='tw-info-header'>Add Occurrence to Recurrence Rule <b>{{#with __view}}{{Frequency}}{{/with}}</b></div>";
            }
        }

        /// <summary>
        /// Gets the implementation of the new for recurrence rule form, which is the same as an open join but with a specific view link
        /// to <see cref="OccurrenceView" /> via <see cref="Occurrence.RecurrenceRuleID" />, where it also allows for linking an existing
        /// instance with the relationship.
        /// </summary>
        /// <value>
        /// The layout configuration instance for adding the relationship between <see cref="Occurrence" /> and <see cref="RecurrenceRule" />.
        /// </value>
        public virtual StateConfiguration NewForRecurrenceRule
        {
            get
            {
				var c = this.RunAdjustment(this.New);
                c.Command = "NEWFORRECURRENCERULE";
                c.LayoutCommand = "NEWFORRECURRENCERULEFORM";
                c.Label = LabelConfiguration.TextAndIcon(null, "tw-icon-addnew");
                return c;
            }
        }

        /// <summary>
        /// Gets the layout configuration for adding the relationship between <see cref="Occurrence"/> and
        /// <see cref="RecurrenceRule"/>, where it also allows for linking an existing instance with the
        /// relationship.
        /// </summary>
        /// <returns></returns>
        public virtual LayoutConfiguration NewForRecurrenceRuleForm
        {
            get
            {
				var layout = this.RunAdjustment(this.NewForm);
                layout.LayoutCommand = "NEWFORRECURRENCERULEFORM";
                // The rule comes from the surrounding context, so its picker is removed.
                layout.Items.RemoveBy(@"RecurrenceRuleID");
                layout.Label.Text = "Add Occurrence to Recurrence Rule";
                // The inserted template shows the parent rule's Frequency taken from __view.
                layout.Items.InsertAt(0, FieldConfiguration.TemplateField("NewForRecurrenceRuleTemplate"));
                layout.Items.ReplaceBy(x => x.PropertyName == "OccurrenceID",
                    new FieldSetConfiguration
                    {
                        Label = LabelConfiguration.TextOnly("Find an existing Occurrence or create a new one..."),
						Layout = FieldSetLayout.Anchor,
						Items = new List<LayoutFieldConfiguration>
						{
                            FieldConfiguration.Auto("OccurrenceID").WithSize(SizeConfiguration.Anchor95)
						}
                    }
                );
                // Renamed before SetEnter so that Enter binds to SaveNewAndNew.
                layout.TopToolbar.ChangePropertyName("SaveNewAndContinue", "SaveNewAndNew");
                layout.TopToolbar.SetEnter("SaveNewAndNew");
                layout.FocusPropertyName = FirstFocusableField(layout.Items);
                return layout;
            }
        }

        /// <summary>
        /// The implementation of editing any type which binds this item to a recurrence rule.
        /// This allows you to edit the relationship fields, but not the related items.
        /// </summary>
        /// <value>
        /// The state configuration instance.
        /// </value>
        public virtual StateConfiguration EditForRecurrenceRule
        {
            get
            {
				var c = this.RunAdjustment(this.Edit);
                c.Command = "EDITFORRECURRENCERULE";
                c.LayoutCommand = "EDITFORRECURRENCERULEFORM";
                c.Label = LabelConfiguration.TextAndIcon(null, "tw-icon-edit");
                return c;
            }
        }


        /// <summary>
        /// The implementation of editing any type which binds this item to a recurrence rule.
        /// This allows you to edit the relationship fields, but not the related items.
        /// </summary>
        /// <value>
        /// The state configuration instance.
        /// </value>
        public virtual LayoutConfiguration EditForRecurrenceRuleForm
        {
            get
            {
				var layout = this.RunAdjustment(this.EditForm);
                layout.LayoutCommand = "EDITFORRECURRENCERULEFORM";
                // The rule link is not editable in this form.
                layout.Items.RemoveBy(@"RecurrenceRuleID");
                MarkFirstFocusField(layout.Items);
                return layout;
            }
        }

        /// <summary>
        /// An action configuration for deleting this record assuming its a many to many relationship, based on the method that
        /// is created in <see cref="ManyToManyJoinAction" />.
        /// </summary>
        /// <value>
        /// The delete for recurrence rule action configuration.
        /// </value>
        public virtual ActionConfiguration DeleteForRecurrenceRule
        {
            get
            {
				var c = this.RunAdjustment(this.Delete);
                c.Command = "DELETEFORRECURRENCERULE";
                c.Label.Text = "Remove";
                return c;
            }
        }
		#endregion
		#region Occurrence.Template support


        /// <summary>
        /// Gets the implementation of for template, which is the same as an open join but with a specific view link to <see cref="OccurrenceView" /> via <see cref="Occurrence.TemplateID" />.
        /// </summary>
        /// <value>
        /// The state configuration instance for showing a collection of objects that relates to <see cref="Template"/>.
        /// </value>
		public virtual StateConfiguration ForTemplate
        {
            get
            {
				var c = this.RunAdjustment(this.Grid);
				c.Command = "FORTEMPLATE";
				c.LayoutCommand = "FORTEMPLATEFORM";
				c.Method = MethodConfiguration.MethodInvoke(typeof(Occurrence.App), "GetByTemplateID");
                c.OperatingOnTypeMatchPropertyName = "TemplateID";
				return c;
			}
        }


        /// <summary>
        /// Gets the implementation of the for template form, which is the same as an open join but with a specific view link to <see cref="OccurrenceView" /> via <see cref="Occurrence.TemplateID" />.
        /// </summary>
        /// <value>
        /// The layout configuration instance for showing a collection of objects that relates to <see cref="Template"/>.
        /// </value>
        public virtual LayoutConfiguration ForTemplateForm
        {
            get
            {
				var layout = this.RunAdjustment(this.GridForm);
                layout.LayoutCommand = "FORTEMPLATEFORM";
                layout.Items.ChangeBy(
                    (a) => a is GridConfiguration,
                    (a) =>
                    {
                        var g = a as GridConfiguration;
                        // Every row shares the same template, so its title column is dropped.
                        g.ColumnSetup.RemoveBy("TemplateTitle");
                        // Delete is rerouted to DeleteForTemplate here and in the top toolbar, so
                        // both entry points use the relationship delete.
                        g.ContextMenu.ChangeBy(x => x.PropertyName == "Delete", x =>
                        {
                            x.PropertyName = "DeleteForTemplate";
                            x.Title = "Remove";
                            return x;
                        });
                        g.DoubleClickPropertyName = "EditParentDynamic";
                        return g;
                    });

                // A preset initial sort is kept; the grid default applies only when none is set.
                if (layout.InitialSort == null)
					AdjustGridSort(layout);


                layout.TopToolbar.ChangePropertyName("Delete", "DeleteForTemplate");
				layout.Label = LabelConfiguration.TextOnly("Occurrences");
                if (layout.BottomToolbar != null)
                    layout.BottomToolbar.RemoveBy("Tree");
                layout.FocusPropertyName = FirstFocusableField(layout.Items);

				return layout;
			}
        }

        /// <summary>
        /// Gets the template field.
        /// </summary>
        /// <value>
        /// The template field.
        /// </value>
        [TemplateField]
        public string NewForTemplateTemplate
        {
            get
            {
                return "<div class='tw-info-header'>Add Occurrence to Template <b>{{#with __view}}{{Title}}{{/with}}</b></div>";
            }
        }

        /// <summary>
        /// Gets the implementation of the new for template form, which is the same as an open join but with a specific view link
        /// to <see cref="OccurrenceView" /> via <see cref="Occurrence.TemplateID" />, where it also allows for linking an existing
        /// instance with the relationship.
        /// </summary>
        /// <value>
        /// The layout configuration instance for adding the relationship between <see cref="Occurrence" /> and <see cref="Template" />.
        /// </value>
        public virtual StateConfiguration NewForTemplate
        {
            get
            {
				var c = this.RunAdjustment(this.New);
                c.Command = "NEWFORTEMPLATE";
                c.LayoutCommand = "NEWFORTEMPLATEFORM";
                c.Label = LabelConfiguration.TextAndIcon(null, "tw-icon-addnew");
                return c;
            }
        }

        /// <summary>
        /// Gets the layout configuration for adding the relationship between <see cref="Occurrence"/> and
        /// <see cref="Template"/>, where it also allows for linking an existing instance with the
        /// relationship.
        /// </summary>
        /// <returns></returns>
        public virtual LayoutConfiguration NewForTemplateForm
        {
            get
            {
				var layout = this.RunAdjustment(this.NewForm);
                layout.LayoutCommand = "NEWFORTEMPLATEFORM";
                layout.Items.RemoveBy(@"TemplateID");
                layout.Label.Text = "Add Occurrence to Template";
                layout.Items.InsertAt(0, FieldConfiguration.TemplateField("NewForTemplateTemplate"));
                layout.Items.ReplaceBy(x => x.PropertyName == "OccurrenceID",
                    new FieldSetConfiguration
                    {
                        Label = LabelConfiguration.TextOnly("Find an existing Occurrence or create a new one..."),
						Layout = FieldSetLayout.Anchor,
						Items = new List<LayoutFieldConfiguration>
						{
                            FieldConfiguration.Auto("OccurrenceID").WithSize(SizeConfiguration.Anchor95)
						}
                    }
                );
                // Renamed before SetEnter so that Enter binds to SaveNewAndNew.
                layout.TopToolbar.ChangePropertyName("SaveNewAndContinue", "SaveNewAndNew");
                layout.TopToolbar.SetEnter("SaveNewAndNew");
                layout.FocusPropertyName = FirstFocusableField(layout.Items);
                return layout;
            }
        }

        /// <summary>
        /// The implementation of editing any type which binds this item to a template.
        /// This allows you to edit the relationship fields, but not the related items.
        /// </summary>
        /// <value>
        /// The state configuration instance.
        /// </value>
        public virtual StateConfiguration EditForTemplate
        {
            get
            {
				var c = this.RunAdjustment(this.Edit);
                c.Command = "EDITFORTEMPLATE";
                c.LayoutCommand = "EDITFORTEMPLATEFORM";
                c.Label = LabelConfiguration.TextAndIcon(null, "tw-icon-edit");
                return c;
            }
        }


        /// <summary>
        /// The implementation of editing any type which binds this item to a template.
        /// This allows you to edit the relationship fields, but not the related items.
        /// </summary>
        /// <value>
        /// The state configuration instance.
        /// </value>
        public virtual LayoutConfiguration EditForTemplateForm
        {
            get
            {
				var layout = this.RunAdjustment(this.EditForm);
                layout.LayoutCommand = "EDITFORTEMPLATEFORM";
                layout.Items.RemoveBy(@"TemplateID");
                MarkFirstFocusField(layout.Items);
                return layout;
            }
        }

        /// <summary>
        /// An action configuration for deleting this record assuming its a many to many relationship, based on the method that
        /// is created in <see cref="ManyToManyJoinAction" />.
        /// </summary>
        /// <value>
        /// The delete for template action configuration.
        /// </value>
        public virtual ActionConfiguration DeleteForTemplate
        {
            get
            {
				var c = this.RunAdjustment(this.Delete);
                c.Command = "DELETEFORTEMPLATE";
                c.Label.Text = "Remove";
                return c;
            }
        }
				#endregion


		#region Occurrence.Parent support


        /// <summary>
        /// Gets the implementation of for parent, which is the same as an open join but with a specific view link to <see cref="OccurrenceView" /> via <see cref="Occurrence.ParentID" />.
        /// </summary>
        /// <value>
        /// The state configuration instance for showing a collection of objects that relates to <see cref="Galsanex.Platform.Application.SystemClass"/>.
        /// </value>
		public virtual StateConfiguration ForParent
        {
            get
            {
				var c = this.Grid;
				c.Command = "FORPARENT";
				c.LayoutCommand = "FORPARENTFORM";
				c.Method = MethodConfiguration.MethodInvoke(typeof(Occurrence.App), "GetByParentID");
				return c;
			}
        }


        /// <summary>
        /// Gets the implementation of the for parent form, which is the same as an open join but with a specific view link to <see cref="OccurrenceView" /> via <see cref="Occurrence.ParentID" />.
        /// </summary>
        /// <value>
        /// The layout configuration instance for showing a collection of objects that relates to <see cref="Galsanex.Platform.Application.SystemClass"/>.
        /// </value>
        public virtual LayoutConfiguration ForParentForm
        {
            get
            {
				var layout = this.GridForm;
                layout.LayoutCommand = "FORPARENTFORM";
                layout.Items.ChangeBy(
                    (a) => a is GridConfiguration,
                    (a) =>
                    {
                        var g = a as GridConfiguration;
                        // The parent is fixed in this view, so its columns and data fields are
                        // removed.
                        g.ColumnSetup.RemoveBy("ParentID");
                        g.ColumnSetup.RemoveBy("ParentTitle");
                        g.ColumnSetup.RemoveBy("ParentSystemClassTitle");
                        g.DoubleClickPropertyName = "EditOccurrence";
                        // The plain Edit entry keeps the relationship edit, while EditOccurrence
                        // opens the occurrence itself; double-click goes to the occurrence.
                        g.ContextMenu.InsertAfter(x => x.PropertyName == "Edit", new ContextMenuConfiguration
                        {
                            PropertyName = "EditOccurrence",
                            Title = "Edit Occurrence",
                        });
                        g.ContextMenu.ChangeBy(x => x.PropertyName == "Edit", x =>
                        {
                            x.Title = "Edit Relationship to Occurrence";
                            return x;
                        });
                        return g;
                    });


				AdjustGridSort(layout);
                var _dfs = layout.DataFields;
				_dfs.Remove(@"ParentID");
				_dfs.Remove(@"ParentTitle");
				_dfs.Remove(@"ParentSystemClassTitle");
                // The insert looks for "Edit", so it must run before Edit is renamed to
                // EditForParent on the next line.
                layout.TopToolbar.InsertBefore(x => x.PropertyName == "Edit", ToolbarItemConfiguration.Action("EditOccurrence"));
				layout.TopToolbar.ChangePropertyName("Edit", "EditForParent");
				layout.TopToolbar.ChangePropertyName("Delete", "DeleteForParent");
				layout.TopToolbar.InsertAt(0, ToolbarItemConfiguration.Action("NewForParent"));
                layout.TopToolbar.RemoveBy("EditParentDynamic");
				layout.Label = LabelConfiguration.TextOnly("Occurrences");
                layout.TopToolbar = ToolbarItemConfiguration.CleanupToolbarList(layout.TopToolbar);
                if (layout.BottomToolbar != null)
                    layout.BottomToolbar.RemoveBy("Tree");




                return layout;
			}
        }


        /// <summary>
        /// The implementation of adding the relationship between any type which binds to <see cref="SystemClass"/> and
        /// <see cref="OccurrenceView" />, where it also allows for linking an existing instance with the
        /// relationship.
        /// </summary>
        /// <value>
        /// The state configuration instance.
        /// </value>
        public virtual StateConfiguration NewForParent
        {
            get
            {
				var c = this.New;
                c.Command = "NEWFORPARENT";
                c.LayoutCommand = "NEWFORPARENTFORM";
                c.Label = LabelConfiguration.TextAndIcon(null, "tw-icon-addnew");
                return c;
            }
        }

        /// <summary>
        /// The implementation of the layout for saving the relationship that <see cref="Occurrence" />
        /// has with any type defined by <see cref="SystemClass"/>; and
        /// simultaneously will still promote editing of the <see cref="Occurrence" />.
        /// </summary>
        /// <value>
        /// The layout configuration instance.
        /// </value>
        public virtual LayoutConfiguration NewForParentForm
        {
            get
            {
				var layout = this.NewForm;
                layout.LayoutCommand = "NEWFORPARENTFORM";
                // ParentID and ParentSystemClassID come from the context, so their fields are
                // removed and focus goes to the occurrence picker.
                layout.Items.RemoveBy(@"ParentID");
                layout.Items.RemoveBy(@"ParentSystemClassID");
                layout.Items.ReplaceBy(x => x.PropertyName == "OccurrenceID",
                    new FieldSetConfiguration
                    {
                        Label = LabelConfiguration.TextOnly("Find an existing Occurrence or create a new one..."),
						Layout = FieldSetLayout.Anchor,
						Items = new List<LayoutFieldConfiguration>
						{
                            FieldConfiguration.Auto("OccurrenceID").WithSize(SizeConfiguration.Anchor95)
						}
                    }
                );
                layout.FocusPropertyName = "OccurrenceID";
                return layout;
            }
        }

        /// <summary>
        /// The implementation of the state for editing the relationship that <see cref="Occurrence" />
        /// has with any type defined by <see cref="SystemClass"/>; and
        /// simultaneously will still promote editing of the <see cref="Occurrence" />.
        /// </summary>
        /// <value>
        /// The state configuration instance.
        /// </value>
        public virtual StateConfiguration EditForParent
        {
            get
            {
				var c = this.Edit;
                c.Command = "EDITFORPARENT";
                c.LayoutCommand = "EDITFORPARENTFORM";
				c.Label = LabelConfiguration.TextAndIcon("Edit Active", "tw-icon-edit-relation");
                return c;
            }
        }


		/// <summary>
		/// The implementation of the layout for editing the relationship that <see cref="Occurrence" />
		/// has with any type defined by <see cref="SystemClass"/>; and
		/// simultaneously will still promote editing of the <see cref="Occurrence" />.
		/// </summary>
		/// <value>
		/// The layout configuration instance.
		/// </value>
        public virtual LayoutConfiguration EditForParentForm
        {
            get
            {
				var layout = this.EditForm;
                layout.LayoutCommand = "EDITFORPARENTFORM";
                layout.Items.RemoveBy(@"ParentID");
                layout.Items.RemoveBy(@"ParentSystemClassID");
                MarkFirstFocusField(layout.Items);
                return layout;
            }
        }

        /// <summary>
		/// Gets the button label for use for editing this item.
		/// </summary>
		/// <value>
		/// The edit button label.
		/// </value>
        public override LabelConfiguration EditButtonLabel
        {
            get
            {
				return LabelConfiguration.TextAndIcon("Edit Active", "tw-icon-edit-relation");
            }
        }





        /// <summary>
        /// Uses the view link 'EDIT' on <see cref="OccurrenceView"/>.
        /// </summary>
        /// <value>
        /// The edit view link.
        /// </value>
        public virtual ViewLinkConfiguration EditOccurrence
        {
            get
            {
                return new ViewLinkConfiguration
                {
                    ViewName = typeof(OccurrenceView),
                    Command = "EDIT",
                    Label = LabelConfiguration.TextAndIcon("Edit Occurrence", "tw-icon-edit"),
                    Launch = LaunchConfiguration.Window,
                    Selection = SelectionConfiguration.RequiredAndEnableOn(),
                };
            }
        }

        /// <summary>
        /// Uses the view link 'NEW'.
        /// </summary>
        /// <value>
        /// The new view link.
        /// </value>
        public virtual ViewLinkConfiguration NewOccurrence
        {
            get
            {
                return new ViewLinkConfiguration
                {
                    ViewName = typeof(OccurrenceView),
                    Command = "NEW",
                    Label = LabelConfiguration.TextAndIcon("Create New Occurrence", "tw-icon-addnew"),
                    Launch = LaunchConfiguration.Window,
                    IgnoreParameters = new List<string>() { "*" }
                };
            }
        }


        /// <summary>
        /// An action configuration for deleting this record assuming its a many to many relationship, based on the method that
        /// is created in <see cref="ManyToManyJoinAction" />.
        /// </summary>
        /// <value>
        /// The delete for parent action configuration.
        /// </value>
        public ActionConfiguration DeleteForParent
        {
            get
            {
				var c = this.Delete;
                c.Command = "DELETEFORPARENT";
                // Null text leaves an icon-only button.
                c.Label.Text = null;
                return c;
            }
        }


		#endregion





		/// <summary>
		/// The columns to be shown.
		/// </summary>
		/// <value>
		/// The list of columns, and in which order, the column will display.
		/// </value>
        public override List<GridColumnConfiguration> GridColumns
        {
            get
            {
                // Width 0 keeps a column in the row data without showing it. EditParentDynamic
                // depends on EditorViewType, MapParentIDToOnEdit and EditParentCommand being among
                // these.
                return new FastColumnList
                {
                    { "Title", 240},
                    { "OccurrenceID", 0},
                    { "ParentID", 0},
                    { "ParentTitle", 200},
                    { "EditorViewType", 0},
                    { "MapParentIDToOnEdit", 0},
                    { "EditParentCommand", 0},
                    { "ParentSystemClassID", 0},
                    { "ParentSystemClassTitle", 100},
                    { "RecurrenceRuleTitle", 120},
                    { "RecurrenceRuleID", 0},
                    { "RecurrenceException", 171},
                    { "Description", 120},
                    { "BeginDateTime", 120},
                    { "EndDateTime", 120},
                    { "Status", 120},
                    { "Cancelled", 81},
                    { "TemplateTitle", 120},
                    { "TemplateID", 0},
                    { "ContentID", 120},
                    { "Active", 54},
                    { "AllDay", 54},
                    { "RemoteID", 120},
                };
            }
        }

        /// <summary>
        /// The text for use on the grid label.
        /// </summary>
        /// <value>
        /// The text of the label.
        /// </value>
        public override string GridLabelText
        {
            get { return "Occurrences"; }
        }

        /// <summary>
        /// The default sortable property for the grid.
        /// </summary>
        /// <value>
        /// The default sort property name.
        /// </value>
        public override SortBy GridInitialSort
        {
            get
            {
                return new SortBy
                {
                    PropertyName = "Title",
                    Direction = SortDirection.Ascending
                };
            }
        }

        /// <summary>
        /// The toolbar on the top of the grid
        /// </summary>
        /// <returns>
        /// The list of items on the grid toolbar
        /// </returns>
        public override List<ToolbarItemConfiguration> GridTopToolbar()
        {
            var list = base.GridTopToolbar();
            // The Active filter goes after the first splitter and offers no blank choice.
            list.InsertAfter(t => t.Type == ToolbarItemType.Splitter, ToolbarItemConfiguration.Picklist(typeof(ActiveColumnFilter), "Active", PrimitiveType.String, "By Active Status", 120, false));
            list.RemoveBy("New").Cleanup();
            return list;
        }



        /// <summary>
        /// Opens the parent's own editor. The view comes from the row's EditorViewType and the
        /// command from EditParentCommand. ParentID is sent under the parameter name given by
        /// MapParentIDToOnEdit. All three are zero-width columns in GridColumns so the selected row
        /// carries them.
        /// </summary>
        public StateConfiguration EditParentDynamic
        {
            get
            {
                var c = this.Edit;
                c.Command = "EDITPARENTDYNAMIC";
                c.GetViewNameFromPropertyName = "EditorViewType";
                c.GetViewNameParameterMap = new ParameterMap("ParentID", "MapParentIDToOnEdit");
                c.GetCommandFromPropertyName = "EditParentCommand";
                c.Label = LabelConfiguration.TextAndIcon("Edit Parent", "tw-icon-edit");
                return c;
            }
        }


        /// <summary>
        /// The title for the simple edit form.
        /// </summary>
        /// <value>
        /// The title for the simple edit form.
        /// </value>
        public override string EditFormTitle { get { return "Edit Occurrence: {{Title}}"; } }

        /// <summary>
        /// The form fields.
        /// </summary>
        /// <value>
        /// The list of items in the form.
        /// </value>
        public override List<LayoutFieldConfiguration> EditFormFields
        {
            get
            {
                // Starts from the new-form items so both forms share one field list, then drops
                // the parent fields, which this form does not edit.
                var f =
                    (OverrideNewFormItems ??
                    AdjustNewFormItems(NewFormFields));


                f.RemoveBy(@"ParentID");
                f.RemoveBy(@"ParentSystemClassID");


                // The attendance subview maps OccurrenceID to ParentID and SystemClassID to
                // ParentSystemClassID. Attendance rows are therefore looked up with this
                // occurrence as their parent.
                f.Add(
                    new TabConfiguration
                    {
                        Size = SizeConfiguration.Anchor95AndHeight(400),
                        Items = new List<LayoutFieldConfiguration>
                        {
                            SubviewConfiguration.SimpleAsFit("Attendance", typeof(AttendanceView), "FORPARENTLIST").WithMap("OccurrenceID", "ParentID", "SystemClassID", "ParentSystemClassID"),
                            SubviewConfiguration.SimpleAsFit("Volunteer Signups", typeof(VolunteerSignupView), "FOROCCURRENCE"),
                            SubviewConfiguration.SimpleAsFit("Belongs to Resources", typeof(ResourceJoinOccurrenceView), "FOROCCURRENCE"),
                            SubviewConfiguration.SimpleAsFit("Belongs to Extended Care Session Groups", typeof(ExtendedCareSessionGroupJoinOccurrenceView), "FOROCCURRENCE"),
                            SubviewConfiguration.SimpleAsFit("Extended Care Signups", typeof(ExtendedCareSignupView), "FOROCCURRENCE"),
                            GetModifiableTab("OccurrenceID"),
                        }
                    }
                );
                return f;
            }
        }

        /// <summary>
        /// Those fields which must be present in a DataField element to define the
        /// data structure of the form.
        /// </summary>
        /// <value>
        /// The additional form data fields.
        /// </value>
        public override string[] EditFormAdditionalDataFields
        {
            get {
                // Extends the new-form data fields with the audit, parent and lookup-title fields.
                // Each is added only when absent, so overlap never produces duplicates.
                var main = NewFormAdditionalDataFields;
                var fields = main.ToList();
                if (!fields.Contains("Created"))
                    fields.Add("Created");
                if (!fields.Contains("CreatedBy"))
                    fields.Add("CreatedBy");
                if (!fields.Contains("Modified"))
                    fields.Add("Modified");
                if (!fields.Contains("ModifiedBy"))
                    fields.Add("ModifiedBy");
                if (!fields.Contains("ParentID"))
                    fields.Add("ParentID");
                if (!fields.Contains("ParentSystemClassID"))
                    fields.Add("ParentSystemClassID");
                if (!fields.Contains("ParentTitle"))
                    fields.Add("ParentTitle");
                if (!fields.Contains("ParentSystemClassTitle"))
                    fields.Add("ParentSystemClassTitle");
                if (!fields.Contains("RecurrenceRuleTitle"))
                    fields.Add("RecurrenceRuleTitle");
                if (!fields.Contains("TemplateTitle"))
                    fields.Add("TemplateTitle");
                main = fields.ToArray();

                return main;
            }
        }

        /// <summary>
        /// The title for the simple new form.
        /// </summary>
        /// <value>
        /// The title for the simple new form.
        /// </value>
        public override string NewFormTitle { get { return "Add Occurrence"; } }

        /// <summary>
        /// Those fields for the simple new form.
        /// </summary>
        /// <value>
        /// The list of items for the new form.
        /// </value>
        public override List<LayoutFieldConfiguration> NewFormFields
        {
            get
            {
                return new List<LayoutFieldConfiguration>
                {
                    FieldConfiguration.Auto("ParentID"),
                    FieldConfiguration.Auto("ParentSystemClassID"),
                    FieldConfiguration.Auto("RecurrenceRuleID"),
                    FieldConfiguration.Auto("RecurrenceException"),
                    FieldConfiguration.Auto("Title"),
                    FieldConfiguration.Auto("Description"),
                    FieldConfiguration.Auto("BeginDateTime"),
                    FieldConfiguration.Auto("EndDateTime"),
                    FieldConfiguration.Auto("Status"),
                    FieldConfiguration.Auto("Cancelled"),
                    FieldConfiguration.Auto("TemplateID"),
                    FieldConfiguration.Auto("ContentID"),
                    FieldConfiguration.Auto("Active"),
                    FieldConfiguration.Auto("AllDay"),
                    FieldConfiguration.Auto("Capacity"),
                    FieldConfiguration.Auto("RemoteID"),
                };
            }
        }

        /// <summary>
        /// Those fields which must be present in a DataField element to define the
        /// data structure of the form.
        /// </summary>
        /// <value>
        /// The additional form data fields.
        /// </value>
        public override string[] NewFormAdditionalDataFields
        {
            get {
                return new[]
                {
                    "OccurrenceID",
                    "ParentView",
                    "SystemClassID",
                };
            }
        }

		/// <summary>
		/// A nice view, this is for showing open joins via the method defined by <see cref="Occurrence.App.SearchComposites" />. This was
		/// customized with the <see cref="QuickAddEmptyStringErrorMessage"/> and <see cref="QuickSaveMask"/> along with
		/// the <see cref="AddLinkText"/> to use the expected title of the value in the commands.
		/// </summary>
		/// <seealso cref="Galsanex.Common.Admin.Views.StateConfiguration" />
		/// <seealso cref="Galsanex.Common.Admin.Views.LayoutConfiguration" />
		/// <seealso cref="Galsanex.Common.Admin.Views.ActionConfiguration" />
		/// <seealso cref="Occurrence" />
		/// <seealso cref="Occurrence.Full" />
		/// <seealso cref="Occurrence.App" />
		/// <seealso cref="Occurrence" />
		/// <seealso cref="Occurrence.Composite" />
		/// <seealso cref="System.Guid" />
		/// <seealso cref="OccurrenceView.NiceView" />
        public class NiceView : NiceOpenJoinCrudViewBase<Occurrence, Occurrence.Full, Occurrence.App, tw_Occurrence, System.Guid, Occurrence, Occurrence.Composite, System.Guid, OccurrenceView.NiceView>
        {
            /// <summary>
            /// The title field from any referenced object.
            /// </summary>
            /// <value>
            /// The value for the referenced object display.
            /// </value>
            /// <remarks>
            /// This supports the ability to show a QuickAdd or related box with the
            /// object to be added, as if it creates the record on the fly, it can be
            /// populated here if that title field is defined.
            /// </remarks>
			[DataField]
			public string OccurrenceTitle { get; set; }

			/// <summary>
			/// Gets or sets the occurrence identifier.
			/// </summary>
			/// <value>
			/// The occurrence identifier.
			/// </value>
            [PrimaryKey, NewValue(NewValue.SpecialValue.NewGuid), IsRequired, NiceName("Occurrence"), Sortable, DataField, DoNotEncode, Hidden, Disabled]
            public virtual Guid OccurrenceID { get; set; }


			/// <summary>
			/// Gets or sets the recurrence rule identifier.
			/// </summary>
			/// <value>
			/// The recurrence rule identifier.
			/// </value>
            [PicklistField(PicklistName = typeof(RecurrenceRule.RecurrenceRulePickList), Mode = PicklistMode.AddLink), ForeignKey(typeof(RecurrenceRule), "Frequency", "RecurrenceRuleTitle", "RecurrenceRule"), NiceName("Recurrence Rule"), Sortable, DataField, DoNotEncode]
            public virtual Guid? RecurrenceRuleID { get; set; }


			/// <summary>
			/// Gets or sets a value indicating whether [recurrence exception].
			/// </summary>
			/// <value>
			///   <c>true</c> if [recurrence exception]; otherwise, <c>false</c>.
			/// </value>
            [IsRequired, NiceName("Rule Exception?"), Sortable, DataField, DoNotEncode, BoolDisplay("Yes", "No", "unknown"), NewValue(false)]
            public virtual bool RecurrenceException { get; set; }


			/// <summary>
			/// Gets or sets the title.
			/// </summary>
			/// <value>
			/// The title.
			/// </value>
            [NiceName("Title"), Sortable, DataField, DoNotEncode, Searchable]
            public virtual string Title { get; set; }


			/// <summary>
			/// Gets or sets the description.
			/// </summary>
			/// <value>
			/// The description.
			/// </value>
            [NiceName("Description"), Sortable, DataField, DoNotEncode, IsTextArea, Searchable]
            public virtual string Description { get; set; }


			/// <summary>
			/// Gets or sets the begin date time.
			/// </summary>
			/// <value>
			/// The begin date time.
			/// </value>
            [IsRequired, NiceName("Begin Date Time"), Sortable, DataField, DoNotEncode, NewValue(NewValue.SpecialValue.Now), DatetimeDisplay(Display = DatetimeDisplayEnum.Time), ManagedDateTime]
            public virtual System.DateTime BeginDateTime { get; set; }


			/// <summary>
			/// Gets or sets the end date time.
			/// </summary>
			/// <value>
			/// The end date time.
			/// </value>
            [IsRequired, NiceName("End Date Time"), Sortable, DataField, DoNotEncode, NewValue(NewValue.SpecialValue.Now), DatetimeDisplay(Display = DatetimeDisplayEnum.Time), ManagedDateTime]
            public virtual System.DateTime EndDateTime { get; set; }


			/// <summary>
			/// Gets or sets the status.
			/// </summary>
			/// <value>
			/// The status.
			/// </value>
            [NiceName("Status"), Sortable, DataField, DoNotEncode, StringLength(10), Searchable, NewValue("")]
            public virtual string Status { get; set; }


			/// <summary>
			/// Gets or sets a value indicating whether this <see cref="NiceView" /> is cancelled.
			/// </summary>
			/// <value>
			///   <c>true</c> if cancelled; otherwise, <c>false</c>.
			/// </value>
            [IsRequired, NiceName("Cancelled"), Sortable, DataField, DoNotEncode, BoolDisplay("Yes", "No", "unknown"), NewValue(false)]
            public virtual bool Cancelled { get; set; }


			/// <summary>
			/// Gets or sets the template identifier.
			/// </summary>
			/// <value>
			/// The template identifier.
			/// </value>
            [PicklistField(PicklistName = typeof(Template.TemplatePickList), Mode = PicklistMode.AddLink), ForeignKey(typeof(Template), "Title", "TemplateTitle", "Template"), NiceName("Template"), Sortable, DataField, DoNotEncode]
            public virtual Guid? TemplateID { get; set; }


			/// <summary>
			/// Gets or sets the content identifier.
			/// </summary>
			/// <value>
			/// The content identifier.
			/// </value>
            [NiceName("Content"), Sortable, DataField, DoNotEncode]
            public virtual Guid? ContentID { get; set; }


			/// <summary>
			/// Gets or sets a value indicating whether this <see cref="NiceView" /> is active.
			/// </summary>
			/// <value>
			///   <c>true</c> if active; otherwise, <c>false</c>.
			/// </value>
            [NiceName("Active"), Sortable, DataField, DoNotEncode, BoolDisplay("<span class='tw-active'>Active</span>", "<span class='tw-inactive'>Inactive</span>", "unknown"), NewValue(true)]
            public virtual bool Active { get; set; }


			/// <summary>
			/// Gets or sets a value indicating whether [all day].
			/// </summary>
			/// <value>
			///   <c>true</c> if [all day]; otherwise, <c>false</c>.
			/// </value>
            [NiceName("All Day"), Sortable, DataField, DoNotEncode, BoolDisplay("Yes", "No", "unknown"), NewValue(false)]
            public virtual bool AllDay { get; set; }


			/// <summary>
			/// Gets or sets the capacity.
			/// </summary>
			/// <value>
			/// The capacity.
			/// </value>
            [NiceName("Capacity"), Sortable, DataField, DoNotEncode]
            public virtual int? Capacity { get; set; }


			/// <summary>
			/// Gets or sets the remote identifier.
			/// </summary>
			/// <value>
			/// The remote identifier.
			/// </value>
            [NiceName("Remote"), Sortable, DataField, DoNotEncode]
            public virtual string RemoteID { get; set; }


			/// <summary>
			/// Gets or sets the created.
			/// </summary>
			/// <value>
			/// The created.
			/// </value>
            [IsRequired, NiceName("Created"), Sortable, DataField, DoNotEncode, Disabled, NewValue(NewValue.SpecialValue.Now), DatetimeDisplay(Display = DatetimeDisplayEnum.DateTime)]
            public virtual System.DateTime Created { get; set; }


			/// <summary>
			/// Gets or sets the created by.
			/// </summary>
			/// <value>
			/// The created by.
			/// </value>
            [NiceName("Created By"), Sortable, DataField, DoNotEncode, Disabled]
            public virtual System.Guid? CreatedBy { get; set; }


			/// <summary>
			/// Gets or sets the modified.
			/// </summary>
			/// <value>
			/// The modified.
			/// </value>
            [IsRequired, NiceName("Modified"), Sortable, DataField, DoNotEncode, Disabled, NewValue(NewValue.SpecialValue.Now), DatetimeDisplay(Display = DatetimeDisplayEnum.DateTime)]
            public virtual System.DateTime Modified { get; set; }


			/// <summary>
			/// Gets or sets the modified by.
			/// </summary>
			/// <value>
			/// The modified by.
			/// </value>
            [NiceName("Modified By"), Sortable, DataField, DoNotEncode, Disabled]
            public virtual System.Guid? ModifiedBy { get; set; }





			/// <summary>
			/// Gets or sets the recurrence rule title.
			/// </summary>
			/// <value>
			/// The recurrence rule title.
			/// </value>
            [DataField, NiceName("Recurrence Rule")]
            public string RecurrenceRuleTitle { get; set; }


			/// <summary>
			/// Gets or sets the type of the parent.
			/// </summary>
			/// <value>
			/// The type of the parent.
			/// </value>
            [DataField, NiceName("Type of Parent")]
            public string ParentSystemClassTitle { get; set; }


			/// <summary>
			/// Gets or sets the template title.
			/// </summary>
			/// <value>
			/// The template title.
			/// </value>
            [DataField, NiceName("Template")]
            public string TemplateTitle { get; set; }


			/// <summary>
			/// Gets or sets the parent title.
			/// </summary>
			/// <value>
			/// The parent title.
			/// </value>
            [DataField, NiceName("Parent")]
            public string ParentTitle { get; set; }

			/// <summary>
			/// Gets or sets the student identifier.
			/// </summary>
			/// <value>
			/// The identifier of the Student.
			/// </value>
            public System.Guid? StudentID { get; set; }

			/// <summary>
			/// Gets or sets the person identifier.
			/// </summary>
			/// <value>
			/// The identifier of the Person.
			/// </value>
            public System.Guid? PersonID { get; set; }

			/// <summary>
			/// Gets or sets the date display.
			/// </summary>
			/// <value>
			/// The date display.
			/// </value>
            public string DateDisplay { get; set; }

			/// <summary>
			/// Gets or sets the filled status.
			/// </summary>
			/// <value>
			/// The filled status.
			/// </value>
            public string FilledStatus { get; set; }

			/// <summary>
			/// Gets or sets a value indicating whether this <see cref="NiceView" /> is include.
			/// </summary>
			/// <value>
			///   <c>true</c> if include; otherwise, <c>false</c>.
			/// </value>
            public bool Include { get; set; }

			/// <summary>
			/// Gets or sets the extended care session identifier.
			/// </summary>
			/// <value>
			/// The extended care session identifier.
			/// </value>
            public System.Guid? ExtendedCareSessionID { get; set; }

			/// <summary>
			/// Gets or sets the signups count.
			/// </summary>
			/// <value>
			/// The signups count.
			/// </value>
            public int SignupsCount { get; set; }

			/// <summary>
			/// Gets or sets the day of week.
			/// </summary>
			/// <value>
			/// The day of week.
			/// </value>
            public string DayOfWeek { get; set; }

			/// <summary>
			/// Gets or sets the day of week order.
			/// </summary>
			/// <value>
			/// The day of week order.
			/// </value>
            public int DayOfWeekOrder { get; set; }


			/// <summary>
			/// Gets or sets a value indicating whether this instance has attendance.
			/// </summary>
			/// <value>
			///   <c>true</c> if this instance has attendance; otherwise, <c>false</c>.
			/// </value>
            public bool HasAttendance { get; set; }




            /// <summary>
            /// The type of view to call if this is a link to the object itself, rather than the quickly added reference.
            /// </summary>
            /// <value>
            /// The type of the main view.
            /// </value>
            /// <remarks>This will be used in the auto-generation of the Views, if you change this value.</remarks>
            public override Type MainViewType
            {
                get { return typeof(OccurrenceView); }
                set { }
            }

            /// <summary>
            /// The view type of the view to use with the not main object
            /// </summary>
            /// <value>
            /// The type of the join concern view.
            /// </value>
            public override Type JoinConcernViewType
            {
                get { return typeof(OccurrenceView); }
                set { }
            }

            /// <summary>
            /// The title property name based on the title of the Title field
            /// from the other object.
            /// </summary>
            /// <value>
            /// The name of the join concern title property.
            /// </value>
            /// <remarks>This will be used in the auto-generation of the Views, if you change this value.</remarks>
            public override string JoinConcernTitlePropertyName
            {
                get { return "OccurrenceTitle"; }
                set { }
            }

            /// <summary>
            /// The error message when you are using <see cref="IsUsingQuickAdd"/>,
            /// to make sure there is not an empty piece of text.
            /// </summary>
            /// <value>
            /// The empty string error message.
            /// </value>
            public override string QuickAddEmptyStringErrorMessage
            {
                get { return "Please provide an Occurrence!"; }
                set { }
            }

            /// <summary>
            /// When there, the quick save mask is displayed when
            /// you are using <see cref="IsUsingQuickAdd"/>, even
            /// though that is not a mask, per se, but
            /// more of a tip dialog.
            /// </summary>
            /// <value>
            /// The quick save mask.
            /// </value>
            public override string QuickSaveMask
            {
                get { return "Saving Occurrence"; }
                set { }
            }

            /// <summary>
            /// When the <see cref="IsUsingQuickAdd"/> for using
            /// the HelloBox as a text area to quickly add something.
            /// </summary>
            /// <value>
            /// The add link text.
            /// </value>
            public override string AddLinkText
            {
                get { return "[+] Add Occurrence..."; }
                set { }
            }

			/// <summary>
			/// This method must take the ID of the main object, and the SystemClassID of the
			/// type to be added, and then it will add that joining object.
			/// </summary>
			/// <value>
			/// The method configuration for creating the new object.
			/// </value>
            public override Func<Guid, int, Occurrence> MethodForNewJoinObject
            {
                get { return Occurrence.App.New; }
                set { }
            }

			/// <summary>
			/// Needs to be suitable for the method configuration to put onto the Action.
			/// </summary>
			/// <value>
			/// The method for update join object.
			/// </value>
			public override Func<Occurrence, ValidationResultCollection> MethodForUpdateJoinObject
			{
				get { return Occurrence.App.Update; }
				set { }
			}

			/// <summary>
			/// This method should take the system class ID, main id, and the display data of that #Item and
			/// just write a return object of system classID and a primary key that can serialize and we can use
			/// it on the client. In other words, it's the magic method to remember what's been stored and what
			/// needs to be displayed in an open join.
			/// </summary>
			/// <value>
			/// The method for new composite.
			/// </value>
            public override Func<Guid, int, string, Occurrence.Composite> MethodForNewComposite
            {
                get { return Occurrence.App.NewComposite; }
                set { }
            }

			/// <summary>
			/// This method should take the Composite Results and then apply any values to the
			/// data object after we have retrieved it by primary key and new up the object to be saved.
			/// </summary>
			/// <value>
			/// The method configuration for updating the method.
			/// </value>
            public override Func<Occurrence.Composite, ValidationResultCollection> MethodForUpdateComposite
            {
                get { return Occurrence.App.UpdateComposite; }
                set { }
            }

            /// <summary>
            /// Gets the open join search view.
            /// </summary>
            /// <value>
            /// The open join search view.
            /// </value>
            /// <remarks>
            /// This implementation will use the <see cref="Occurrence.App.SearchComposites"/> 
            /// method to allow <see cref="Occurrence"/> to be found by
            /// using the <see cref="Occurrence.App.NewComposite" /> method to remember the joint object.
            /// </remarks>
            public override StateConfiguration Grid
            {
                get
                {
                    var s = base.Grid;
                    // Adds Occurrence to whatever types the base state already operates on.
                    s.OperatingOnTypes.Add(typeof(Occurrence));
                    return s;
                }
            }


            /// <summary>
            /// Override the method retrieving the list of the items or a single item
            /// for an open join view.
            /// </summary>
            /// <value>
            /// The method configuration for retrieving the object(s) by.
            /// </value>
            public override MethodConfiguration GridMethodConfiguration
            {
                get
                {
                    // An override takes precedence. Otherwise the SearchComposites overload taking
                    // (Guid, QueryModifier) is found by reflection. GetMethod returns null when
                    // that signature no longer exists, so renaming it or changing its parameters
                    // breaks this grid without a compile error.
                    return OverrideGridMethodConfiguration ?? MethodConfiguration.MethodInvoke(
                        typeof(Occurrence.App).GetMethod(@"SearchComposites", new Type[] { typeof(Guid), typeof(QueryModifier) })
                    );
                }
            }









        }

        /// <summary>
        /// This will allow you to find an object and then join it to the parent.
        /// </summary>
        /// <seealso cref="Galsanex.Platform.Application.Views.ParentFinderView&lt;Galsanex.Platform.Application.Occurrence, Galsanex.Platform.Application.Occurrence&gt;" />
        public class ParentFinderView : ParentFinderView<Occurrence, Occurrence>
        {
            /// <summary>
            /// When the select happens in the parent finder.
            /// </summary>
            /// <param name="ParentID">The parent ID.</param>
            /// <param name="ParentSystemClassID">The parent system class identifier.</param>
            /// <param name="Parameters">The parameters.</param>
            /// <returns></returns>
            public override ValidationResultCollection OnSelect(Guid ParentID, int ParentSystemClassID, ParameterDictionary Parameters)
            {
                var obj = Occurrence.App.New(Parameters);
                obj.ParentID = ParentID;
                obj.ParentSystemClassID = ParentSystemClassID;
                // The key is taken from PrimaryKeyID and replaces whatever key New assigned.
                obj.OccurrenceID = Parameters.GetValueOr<Guid>("PrimaryKeyID", Guid.Empty);
                return Occurrence.App.Update(obj);
            }

            /// <summary>
            /// Gets or sets the types for use in the ParentFinder.
            /// </summary>
            /// <value>
            /// The types.
            /// </value>
            public override List<Type> OperatingOnTypes
            {
                get { return new List<Type>() { typeof(Occurrence) }; }
            }


            /// <summary>
            /// Customized create by pick list for <see cref="Occurrence"/>.
            /// </summary>
            /// <seealso cref="Galsanex.Platform.Application.Views.ParentFinderView&lt;Galsanex.Platform.Application.Occurrence, Galsanex.Platform.Application.Occurrence&gt;.CreateByPickListBase" />
            public class CreateByPickList : CreateByPickListBase
            {
                /// <summary>
                /// Gets the type of the target.
                /// </summary>
                /// <value>
                /// The type of the target.
                /// </value>
                public override Type TargetType
                {
                    get { return typeof(Occurrence); }
                }
            }
        }
    }

}
#pragma warning restore 1591
