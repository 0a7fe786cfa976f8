/*
 * Configures the admin screens for the link records that pair one Calendar with one CalendarFeed:
 * the main grid, the edit and new forms, delete, and two filtered grids, one showing the links for
 * a single feed and one for a single calendar. Each filtered variant is built from a base state or
 * layout passed through RunAdjustment and then changed in place. Each variant's Command and
 * LayoutCommand strings must match the LayoutCommand set on its form so the right layout is paired
 * with it. Forms and toolbars refer to other members by nameof, so renaming a property here also
 * renames the command it answers to.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Galsanex.Common.Admin.Views;
using Galsanex.Common.Lib;
using Galsanex.Common.Lib.Application;
using Galsanex.Common.Lib.Linq;
using Galsanex.Platform.Application.Data;

namespace Galsanex.Platform.Application.Views
{
    public class CalendarFeedJoinCalendarView : CrudViewBaseSimple<CalendarFeedJoinCalendar, CalendarFeedJoinCalendar.Full, CalendarFeedJoinCalendar.App, tw_CalendarFeedJoinCalendar, Guid>
    {
        #region Grid Columns

        /// <summary>
        /// Builds a fresh list on every read. The three key columns get width 0 and the two title
        /// columns get 120.
        /// </summary>
        public override List<GridColumnConfiguration> GridColumns
        {
            get
            {
                var columns = new FastColumnList();
                columns.Add(nameof(CalendarFeedJoinCalendar.CalendarFeedJoinCalendarID), 0);
                columns.Add(nameof(CalendarFeedJoinCalendar.Full.CalendarFeedTitle), 120);
                columns.Add(nameof(CalendarFeedJoinCalendar.CalendarFeedID), 0);
                columns.Add(nameof(CalendarFeedJoinCalendar.Full.CalendarTitle), 120);
                columns.Add(nameof(CalendarFeedJoinCalendar.CalendarID), 0);
                return columns;
            }
        }
        #endregion

        #region Wrappers for Grid Elements

        public override string GridLabelText                                { get { return "Calendar Feed Join Calendars"; } }
        /// <summary>
        /// The grid starts sorted by the feed title, which comes from the Full projection and not
        /// from the stored key.
        /// </summary>
        public override SortBy GridInitialSort                              { get { return new SortBy() { PropertyName = nameof(CalendarFeedJoinCalendar.Full.CalendarFeedTitle) }; } }

        #endregion

        #region Wrappers for EditForm

        public override string EditFormTitle                                { get { return "Edit "+ " Calendar to Calendar Feed" + " ";}}
        /// <summary>
        /// In an interpolated string "{{" yields "{" and "}}" yields "}", so "{{{{{nameof(X)}}}}}"
        /// renders as "{{CalendarTitle}}". The page receives a placeholder, not the value.
        /// </summary>
        [TemplateField]
        public string HeaderForEdit => $"<div style='padding: 10px;'>Calendar :&nbsp;&nbsp;<b>{{{{{nameof(CalendarFeedJoinCalendar.Full.CalendarTitle)}}}}}</b><br/><br/>Calendar Feed:&nbsp;&nbsp;<b>{{{{{nameof(CalendarFeedJoinCalendar.Full.CalendarFeedTitle)}}}}}</b></div>";
        /// <summary>
        /// Result order is the header template, then the row of two link buttons, then what remains
        /// of the new-form items, then the modifiable fieldset for the record ID. The header is
        /// inserted at 0 after the buttons, so it ends up above them.
        /// </summary>
        public override List<LayoutFieldConfiguration> EditFormFields
        {
            get
            {
                // Starts from OverrideNewFormItems when it is set. Otherwise it starts from the
                // adjusted new-form fields, so the edit form reuses the new form's field list.
                var items = OverrideNewFormItems ?? AdjustNewFormItems(NewFormFields);
                // The button names match the EditForCalendarForm and EditForCalendarFeedForm link
                // properties below. Each button requires a selection and selects the first one on
                // its own.
                items.InsertAt(0, ContainerConfiguration.Horizontal(SizeConfiguration.Anchor95AndHeight(70), new List<LayoutFieldConfiguration>
                {
                    FieldConfiguration.Button("EditForCalendarForm").WithSelection(SelectionConfiguration.IsRequiredAndAutoSelectFirst()),
                    FieldConfiguration.Button("EditForCalendarFeedForm").WithSelection(SelectionConfiguration.IsRequiredAndAutoSelectFirst())
                }));
                
                items.InsertAt(0, FieldConfiguration.TemplateField(nameof(HeaderForEdit)));

                // Both key pickers are removed, so an existing link's calendar and feed can't be
                // changed from the edit form. The header shows their titles instead.
                items.RemoveBy(nameof(CalendarFeedJoinCalendar.CalendarID));
                items.RemoveBy(nameof(CalendarFeedJoinCalendar.CalendarFeedID));

                items.Add(GetModifiableFieldset(nameof(CalendarFeedJoinCalendar.CalendarFeedJoinCalendarID)));
                return items;
            }
        }
        /// <summary>
        /// Copies the new form's extra fields and appends audit and title fields. The Contains
        /// checks skip any name already there. With the current new-form list the result holds 7
        /// names: the ID, Created, CreatedBy, Modified, ModifiedBy, CalendarFeedTitle and
        /// CalendarTitle.
        /// </summary>
        public override string[] EditFormAdditionalDataFields
        {
            get
            {
                var fields = NewFormAdditionalDataFields;
                var newFields = fields.ToList();
                if(!newFields.Contains(nameof(CalendarFeedJoinCalendar.Created))) newFields.Add(nameof(CalendarFeedJoinCalendar.Created));
                if(!newFields.Contains(nameof(CalendarFeedJoinCalendar.CreatedBy))) newFields.Add(nameof(CalendarFeedJoinCalendar.CreatedBy));
                if(!newFields.Contains(nameof(CalendarFeedJoinCalendar.Modified))) newFields.Add(nameof(CalendarFeedJoinCalendar.Modified));
                if(!newFields.Contains(nameof(CalendarFeedJoinCalendar.ModifiedBy))) newFields.Add(nameof(CalendarFeedJoinCalendar.ModifiedBy));
                if(!newFields.Contains(nameof(CalendarFeedJoinCalendar.Full.CalendarFeedTitle))) newFields.Add(nameof(CalendarFeedJoinCalendar.Full.CalendarFeedTitle));
                if (!newFields.Contains(nameof(CalendarFeedJoinCalendar.Full.CalendarTitle))) newFields.Add(nameof(CalendarFeedJoinCalendar.Full.CalendarTitle));
                fields = newFields.ToArray();
                return fields;
            }
        }
        #endregion

        #region Wrappers for NewForm

        public override string NewFormTitle                                 { get { return "Add "+ " Calendar to Calendar Feed" + " " ;}}

        /// <summary>
        /// The new form holds just the two key pickers. The record ID travels as additional data,
        /// and its value comes from the NewValue attribute on the ID property.
        /// </summary>
        public override List<LayoutFieldConfiguration> NewFormFields
        {
            get
            {
                return new List<LayoutFieldConfiguration>
		        {
                    FieldConfiguration.Auto(nameof(CalendarFeedJoinCalendar.CalendarFeedID)),
                    FieldConfiguration.Auto(nameof(CalendarFeedJoinCalendar.CalendarID)),
                };
            }
        }

        public override string[] NewFormAdditionalDataFields
        {
            get
            {
                return new string[] 
                {
                    nameof(CalendarFeedJoinCalendar.CalendarFeedJoinCalendarID),
                };
            }
        }
        #endregion

        #region Wrappers for Delete

        public override LabelConfiguration DeleteLabel                      { get { return LabelConfiguration.TextAndIcon("Remove","tw-icon-remove"); } }

        /// <summary>
        /// Takes the base Delete action and sets a progress mask on it. DeleteForCalendarFeed and
        /// DeleteForCalendar are derived from this property, so they keep the mask.
        /// </summary>
        public override ActionConfiguration Delete
        {
            get
            {
                var action = base.Delete;
				action.Mask = $"Removing...";
                return action;
            }
        }
        #endregion

        #region Alternate Grids

        #region CalendarFeedView

        /// <summary>
        /// Grid state for the links of one feed. Command becomes "FORCALENDARFEED" and
        /// LayoutCommand "FORCALENDARFEEDFORM", which is the value ForCalendarFeedForm sets. Rows
        /// come from the App type's GetByCalendarFeedID method, matched on the CalendarFeedID
        /// property.
        /// </summary>
        public virtual StateConfiguration ForCalendarFeed
        {
            get
            {
                var state = RunAdjustment(Grid);
                state.Command = $"FOR{nameof(CalendarFeed).ToUpper()}";
                state.LayoutCommand = $"FOR{nameof(CalendarFeed).ToUpper()}FORM";
                state.Method = MethodConfiguration.MethodInvoke(typeof(CalendarFeedJoinCalendar.App), $"GetBy{nameof(CalendarFeed)}ID");
                state.OperatingOnTypeMatchPropertyName = $"{nameof(CalendarFeed)}ID";

                // The Contains checks keep each of the two types in the list at most once, even if
                // the base state already lists them.
                var types = state.OperatingOnTypes ?? new List<Type>();
                if (!types.Contains(typeof(Calendar))) types.Add(typeof(Calendar));
                if (!types.Contains(typeof(CalendarFeed))) types.Add(typeof(CalendarFeed));

                return state;
            }
        }

        /// <summary>
        /// Adapts the standard grid layout for the feed-scoped grid. Inside each grid item it drops
        /// the feed-title column and points the context menu's Delete at DeleteForCalendarFeed.
        /// Double-click opens the calendar through EditForCalendarFeedForm.
        /// </summary>
        public virtual LayoutConfiguration ForCalendarFeedForm
        {
            get
            {
                var layout = RunAdjustment(GridForm);
                layout.LayoutCommand = $"FOR{nameof(CalendarFeed).ToUpper()}FORM";
                layout.Items.ChangeBy(item => item is GridConfiguration, item =>
                {
                    var grid = item as GridConfiguration;
                    grid.ColumnSetup.RemoveBy(nameof(CalendarFeedJoinCalendar.Full.CalendarFeedTitle));
                    grid.ContextMenu.ChangeBy(x => x.PropertyName == nameof(Delete), x =>
                    {
                        x.PropertyName = nameof(DeleteForCalendarFeed);
                        x.Title = "Remove";
                        return x;
                    });
                    grid.DoubleClickPropertyName = nameof(EditForCalendarFeedForm);
                    // The inserted item's PropertyName is not "Edit", so the retitle that follows
                    // matches only the original Edit entry and not this new one.
                    grid.ContextMenu.InsertAfter(x => x.PropertyName == "Edit", new ContextMenuConfiguration() { PropertyName = nameof(EditForCalendarFeedForm), Title = "Edit Calendar" });
                    grid.ContextMenu.ChangeBy(x => x.PropertyName == "Edit", x =>
                    {
                        x.Title = "Edit Relationship to Calendar";
                        return x;
                    });
                    return grid;
                });
                // The toolbar's New and Delete are redirected to the feed-specific variants. A
                // link to edit the calendar itself goes in before Edit.
                layout.TopToolbar.ChangePropertyName(nameof(New), nameof(NewForCalendarFeed));
                // Applies the default grid sort only when the base layout has no initial sort, so
                // a sort set earlier is kept.
                if (layout.InitialSort == null) AdjustGridSort(layout);
                layout.TopToolbar.InsertBefore(x => x.PropertyName == "Edit", ToolbarItemConfiguration.Action(nameof(EditForCalendarFeedForm)));
                layout.TopToolbar.ChangePropertyName(nameof(Delete), nameof(DeleteForCalendarFeed));
                layout.Label = LabelConfiguration.TextOnly("Using this Calendar Feed");
                // BottomToolbar may be null, so the "Tree" item is removed only when a bottom
                // toolbar exists.
                if (layout.BottomToolbar != null) layout.BottomToolbar.RemoveBy("Tree");
                // Focus is computed last so it reflects the final item list after all the changes
                // above.
                layout.FocusPropertyName = FirstFocusableField(layout.Items);
                return layout;
            }
        }

        /// <summary>
        /// The text between the double braces is template markup, not C#. It renders a Title value
        /// inside a "__view" block, and the name is resolved through nameof.
        /// </summary>
        [TemplateField]
		public string NewForCalendarFeedTemplate => "<div class='tw-info-header'>Add Calendar to Calendar Feed <b>{{#with __view}}{{" + nameof(Platform.Application.CalendarFeed.Title) + "}}{{/with}}</b></div>";

        /// <summary>
        /// New state for adding a link from within a feed. Command "NEWCALENDARFEED" pairs with the
        /// "NEWCALENDARFEEDFORM" layout below, and the label keeps only the add-new icon.
        /// </summary>
        public virtual StateConfiguration NewForCalendarFeed
        {
            get
            {
                var state = RunAdjustment(New);
                state.Command = $"NEW{nameof(CalendarFeed).ToUpper()}";
                state.LayoutCommand = $"NEW{nameof(CalendarFeed).ToUpper()}FORM";
                state.Label = LabelConfiguration.TextAndIcon(null,"tw-icon-addnew");
                return state;
            }
        }
        /// <summary>
        /// Builds on the standard new form. It removes the feed picker, puts the info-header
        /// template first, and wraps the calendar picker in a labelled anchor fieldset at 95
        /// percent width.
        /// </summary>
        public virtual LayoutConfiguration NewForCalendarFeedForm
        {
            get
            {
                var layout = RunAdjustment(NewForm);
                var destHasLabel = new ParameterMap(nameof(CalendarFeed.Title), nameof(CalendarFeedJoinCalendar.Full.CalendarTitle));
                layout.LayoutCommand = $"NEW{nameof(CalendarFeed).ToUpper()}FORM";
                layout.Items.RemoveBy(nameof(CalendarFeedJoinCalendar.CalendarFeedID));
                layout.Label.Text = "Add Calendar to Calendar Feed";

                layout.Items.InsertAt(0, FieldConfiguration.TemplateField(nameof(NewForCalendarFeedTemplate)));

                layout.Items.ReplaceBy(x => x.PropertyName == nameof(CalendarFeedJoinCalendar.CalendarID), new FieldSetConfiguration()
                {
                    Label = LabelConfiguration.TextOnly("Find an existing Calendar or create a new one..."),
                    Layout = FieldSetLayout.Anchor,
                    Items = new List<LayoutFieldConfiguration>()
                    {
                        FieldConfiguration.Auto(nameof(CalendarFeedJoinCalendar.CalendarID)).WithSize(SizeConfiguration.Anchor95),
                    }
                });

                // Renames the save-and-continue button to save-and-new and makes it the Enter
                // action, so pressing Enter saves and opens a blank form for the next calendar.
                layout.TopToolbar.ChangePropertyName("SaveNewAndContinue", "SaveNewAndNew");
                layout.TopToolbar.SetEnter("SaveNewAndNew");
                layout.FocusPropertyName = FirstFocusableField(layout.Items);
                return layout;
            }
        }

        /// <summary>
        /// Command becomes "DELETEFORCALENDARFEED". It is built from this class's Delete, so it
        /// inherits the "Removing..." mask.
        /// </summary>
        public virtual ActionConfiguration DeleteForCalendarFeed
        {
            get
            {
                var action = RunAdjustment(Delete);
                action.Command = $"DELETEFOR{nameof(CalendarFeed).ToUpper()}";
                action.Label.Text = "Remove";
                return action;
            }
        }
        /// <summary>
        /// Opens CalendarView in a window with the EDIT command. It is enabled only when a row is
        /// selected. In the feed-scoped grid this edits the linked calendar, not the link.
        /// </summary>
        public virtual ViewLinkConfiguration EditForCalendarFeedForm { get { return new ViewLinkConfiguration { ViewName = typeof(CalendarView), Command = "EDIT", Label = LabelConfiguration.TextAndIcon("Edit Calendar", "tw-icon-edit"), Launch = LaunchConfiguration.Window, Selection = SelectionConfiguration.RequiredAndEnableOn() }; } }
        /// <summary>
        /// Opens CalendarView in NEW mode. The "*" entry in IgnoreParameters applies to every
        /// parameter.
        /// </summary>
        public virtual ViewLinkConfiguration NewCalendarForCalendarFeed { get { return new ViewLinkConfiguration { ViewName = typeof(CalendarView), Command = "NEW", Label = LabelConfiguration.TextAndIcon("Create New Calendar", "tw-icon-edit"), Launch = LaunchConfiguration.Window, IgnoreParameters = new List<string>() { "*" } }; } }

        #endregion
        #region CalendarView

        /// <summary>
        /// Mirror of ForCalendarFeed with the roles swapped. Command "FORCALENDAR" and
        /// LayoutCommand "FORCALENDARFORM", with rows from GetByCalendarID matched on CalendarID.
        /// </summary>
        public virtual StateConfiguration ForCalendar
        {
            get
            {
                var state = RunAdjustment(Grid);
                state.Command = $"FOR{nameof(Calendar).ToUpper()}";
                state.LayoutCommand = $"FOR{nameof(Calendar).ToUpper()}FORM";
                state.Method = MethodConfiguration.MethodInvoke(typeof(CalendarFeedJoinCalendar.App), $"GetBy{nameof(Calendar)}ID");
                state.OperatingOnTypeMatchPropertyName = $"{nameof(Calendar)}ID";

                var types = state.OperatingOnTypes ?? new List<Type>();
                if (!types.Contains(typeof(Calendar))) types.Add(typeof(Calendar));
                if (!types.Contains(typeof(CalendarFeed))) types.Add(typeof(CalendarFeed));

                return state;
            }
        }

        /// <summary>
        /// Same steps as ForCalendarFeedForm, but it removes the calendar-title column and routes
        /// delete, double-click and the extra menu and toolbar items to the calendar-specific
        /// members. EditForCalendarForm opens CalendarFeedView.
        /// </summary>
        public virtual LayoutConfiguration ForCalendarForm
        {
            get
            {
                var layout = RunAdjustment(GridForm);
                layout.LayoutCommand = $"FOR{nameof(Calendar).ToUpper()}FORM";
                layout.Items.ChangeBy(item => item is GridConfiguration, item =>
                {
                    var grid = item as GridConfiguration;
                    grid.ColumnSetup.RemoveBy(nameof(CalendarFeedJoinCalendar.Full.CalendarTitle));
                    grid.ContextMenu.ChangeBy(x => x.PropertyName == nameof(Delete), x =>
                    {
                        x.PropertyName = nameof(DeleteForCalendar);
                        x.Title = "Remove";
                        return x;
                    });
                    grid.DoubleClickPropertyName = nameof(EditForCalendarForm);
                    grid.ContextMenu.InsertAfter(x => x.PropertyName == "Edit", new ContextMenuConfiguration() { PropertyName = nameof(EditForCalendarForm), Title = "Edit Calendar" });
                    grid.ContextMenu.ChangeBy(x => x.PropertyName == "Edit", x =>
                    {
                        x.Title = "Edit Relationship to Calendar";
                        return x;
                    });
                    return grid;
                });
                layout.TopToolbar.ChangePropertyName(nameof(New), nameof(NewForCalendar));
                if (layout.InitialSort == null) AdjustGridSort(layout);
                layout.TopToolbar.InsertBefore(x => x.PropertyName == "Edit", ToolbarItemConfiguration.Action(nameof(EditForCalendarForm)));
                layout.TopToolbar.ChangePropertyName(nameof(Delete), nameof(DeleteForCalendar));
                // The grid label differs from the feed-scoped grid. Here the rows are the feeds a
                // calendar belongs to.
                layout.Label = LabelConfiguration.TextOnly("Belongs to Calendar Feeds");
                if (layout.BottomToolbar != null) layout.BottomToolbar.RemoveBy("Tree");
                layout.FocusPropertyName = FirstFocusableField(layout.Items);
                return layout;
            }
        }

        [TemplateField]
		public string NewForCalendarTemplate => "<div class='tw-info-header'>Add Calendar <b>{{#with __view}}{{" + nameof(Platform.Application.CalendarFeed.Title) + "}}{{/with}}</b> to Calendar Feed</div>";

        /// <summary>
        /// Command "NEWCALENDAR" pairs with the "NEWCALENDARFORM" layout set in NewForCalendarForm.
        /// </summary>
        public virtual StateConfiguration NewForCalendar
        {
            get
            {
                var state = RunAdjustment(New);
                state.Command = $"NEW{nameof(Calendar).ToUpper()}";
                state.LayoutCommand = $"NEW{nameof(Calendar).ToUpper()}FORM";
                state.Label = LabelConfiguration.TextAndIcon(null,"tw-icon-addnew");
                return state;
            }
        }
        /// <summary>
        /// Removes the calendar picker and keeps the feed picker, wrapped in an anchor fieldset.
        /// The header template and the Enter-to-save-and-new setup follow the feed variant.
        /// </summary>
        public virtual LayoutConfiguration NewForCalendarForm
        {
            get
            {
                var layout = RunAdjustment(NewForm);
                var destHasLabel = new ParameterMap(nameof(CalendarFeed.Title), nameof(CalendarFeedJoinCalendar.Full.CalendarFeedTitle));
                layout.LayoutCommand = $"NEW{nameof(Calendar).ToUpper()}FORM";
                layout.Items.RemoveBy(nameof(CalendarFeedJoinCalendar.CalendarID));
                layout.Label.Text = "Add Calendar Feed to Calendar";

                layout.Items.InsertAt(0, FieldConfiguration.TemplateField(nameof(NewForCalendarTemplate)));

                layout.Items.ReplaceBy(x => x.PropertyName == nameof(CalendarFeedJoinCalendar.CalendarFeedID), new FieldSetConfiguration()
                {
                    Label = LabelConfiguration.TextOnly("Find an existing Calendar Feed or create a new one..."),
                    Layout = FieldSetLayout.Anchor,
                    Items = new List<LayoutFieldConfiguration>()
                    {
                        FieldConfiguration.Auto(nameof(CalendarFeedJoinCalendar.CalendarFeedID)).WithSize(SizeConfiguration.Anchor95),
                    }
                });

                layout.TopToolbar.ChangePropertyName("SaveNewAndContinue", "SaveNewAndNew");
                layout.TopToolbar.SetEnter("SaveNewAndNew");
                layout.FocusPropertyName = FirstFocusableField(layout.Items);
                return layout;
            }
        }

        /// <summary>
        /// Command becomes "DELETEFORCALENDAR". Like the feed variant, it starts from the
        /// overridden Delete and so shows the same mask.
        /// </summary>
        public virtual ActionConfiguration DeleteForCalendar
        {
            get
            {
                var action = RunAdjustment(Delete);
                action.Command = $"DELETEFOR{nameof(Calendar).ToUpper()}";
                action.Label.Text = "Remove";
                return action;
            }
        }
        /// <summary>
        /// Opens CalendarFeedView in EDIT mode in a window and needs a selected row. The
        /// calendar-scoped form uses it for its edit button and its double-click.
        /// </summary>
        public virtual ViewLinkConfiguration EditForCalendarForm { get { return new ViewLinkConfiguration { ViewName = typeof(CalendarFeedView), Command = "EDIT", Label = LabelConfiguration.TextAndIcon("Edit Calendar Feed", "tw-icon-edit"), Launch = LaunchConfiguration.Window, Selection = SelectionConfiguration.RequiredAndEnableOn() }; } }
        public virtual ViewLinkConfiguration NewCalendarFeedForCalendar { get { return new ViewLinkConfiguration { ViewName = typeof(CalendarFeedView), Command = "NEW", Label = LabelConfiguration.TextAndIcon("Create New Calendar Feed", "tw-icon-edit"), Launch = LaunchConfiguration.Window, IgnoreParameters = new List<string>() { "*" } }; } }

        #endregion

        /// <summary>
        /// nameof(Edit) gives just "Edit", so this relabels whichever toolbar
        /// item in the given layout is named Edit.
        /// </summary>
        public LayoutConfiguration ChangeForCalendarForm(LayoutConfiguration layout)
        {
            // Changes the passed layout in place and returns that same instance. The label becomes
            // "Edit Bridge" with a wrench icon.
            layout.TopToolbar.ChangeBy(nameof(Edit), x => x.WithLabel(LabelConfiguration.TextAndIcon("Edit Bridge", "tw-icon-wrench")));
            return layout;
        }
        /// <summary>
        /// Same change as ChangeForCalendarForm, applied to the feed-scoped layout.
        /// </summary>
        public LayoutConfiguration ChangeForCalendarFeedForm(LayoutConfiguration layout)
        {
            layout.TopToolbar.ChangeBy(nameof(Edit), x => x.WithLabel(LabelConfiguration.TextAndIcon("Edit Bridge", "tw-icon-wrench")));
            return layout;
        }
        #endregion

        #region New Stuff Added
        /// <summary>
        /// Primary key. NewValue fills it with a new Guid for new records. It is hidden and
        /// disabled, and it reaches the forms only as additional data or through the modifiable
        /// fieldset.
        /// </summary>
        [PrimaryKey]
        [NewValue(NewValue.SpecialValue.NewGuid)]
        [IsRequired]
        [NiceName("Calendar Feed Join Calendar")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        [Hidden]
        [Disabled]
        public virtual Guid CalendarFeedJoinCalendarID { get; set; }

        /// <summary>
        /// Required link to CalendarFeed, chosen from a remote picklist. The ForeignKey attribute
        /// names CalendarFeed.Title as the display value and CalendarFeedTitle as the property that
        /// holds it.
        /// </summary>
        [PicklistField(PicklistName = typeof(CalendarFeed.CalendarFeedPickList), Mode = PicklistMode.Remote)]
        [ForeignKey(typeof(CalendarFeed), nameof(CalendarFeed.Title), nameof(CalendarFeedTitle), "Calendar Feed")]
        [IsRequired]
        [NiceName("Calendar Feed")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        public virtual Guid CalendarFeedID { get; set; }

        /// <summary>
        /// Carries the display title named by the foreign key on CalendarFeedID. It is searchable
        /// and sortable, and the grid uses it for its initial sort.
        /// </summary>
        [DataField]
        [Sortable]
        [Searchable]
        [NiceName("Calendar Feed")]
        public string CalendarFeedTitle { get; set; }

        /// <summary>
        /// Required link to Calendar through a remote picklist. Its display title goes into
        /// CalendarTitle.
        /// </summary>
        [PicklistField(PicklistName = typeof(Calendar.CalendarPickList), Mode = PicklistMode.Remote)]
        [ForeignKey(typeof(Calendar), nameof(Calendar.Title), nameof(CalendarTitle), "Calendar")]
        [IsRequired]
        [NiceName("Calendar")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        public virtual Guid CalendarID { get; set; }

        /// <summary>
        /// Display title for CalendarID. It fills the header placeholder on the edit form.
        /// </summary>
        [DataField]
        [Sortable]
        [Searchable]
        [NiceName("Calendar")]
        public string CalendarTitle { get; set; }

        /// <summary>
        /// NewValue sets it to the current UTC time when a record is created. It is required and
        /// disabled, so it can't be edited on the form.
        /// </summary>
        [IsRequired]
        [NiceName("Created")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        [Disabled]
        [NewValue(NewValue.SpecialValue.UtcNow)]
        public virtual DateTime Created { get; set; }

        /// <summary>
        /// Nullable and not required, so a record may have no creator recorded.
        /// </summary>
        [NiceName("Created By")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        [Disabled]
        public virtual Guid? CreatedBy { get; set; }

        /// <summary>
        /// NewValue starts it at the current UTC time, and it can't be edited on the form.
        /// </summary>
        [IsRequired]
        [NiceName("Modified")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        [Disabled]
        [NewValue(NewValue.SpecialValue.UtcNow)]
        public virtual DateTime Modified { get; set; }

        /// <summary>
        /// Nullable like CreatedBy. It is listed among the edit form's additional data fields.
        /// </summary>
        [NiceName("Modified By")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        [Disabled]
        public virtual Guid? ModifiedBy { get; set; }
        #endregion
    }
}
