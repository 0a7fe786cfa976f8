/*
 * Describes, through attributes and overridden configuration members, how Term records appear in
 * admin grids, forms, trees and context menus. The attributed properties define the fields. The
 * Grid, New, Edit and Delete overrides shape the default screens. The ForSuperTerm family builds a
 * second set of screens scoped to one super term. Each ForSuperTerm member takes the result of
 * RunAdjustment on a base member and then overwrites its command strings, so that each state
 * command (for example NEWFORSUPERTERM) is paired with a layout command of the same name plus
 * FORM. NiceView is a subclass that appends embedded subviews to the new form.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using Galsanex.Common.Admin;
using Galsanex.Common.Admin.Views;
using Galsanex.Common.Lib;
using Galsanex.Common.Lib.Application;
using Galsanex.Common.Lib.Linq;
using Y = Galsanex.Platform.Application.Data;
using V = Galsanex.Platform.Application.Views;
using Constants = Galsanex.Common.Lib.Application.NewValue.SpecialValue;

namespace Galsanex.Platform.Application.Views
{
    /// <summary>
    /// The generic arguments tie this view to the Term types, the tw_Term data class and a Guid
    /// key.
    /// </summary>
    public class TermView : CrudViewBaseSimple<Term, Term.Full, Term.App, Y.tw_Term, Guid>
    {
        //Count can't be part of IHasName; its not bearable to have this in hard definition
        [DataField]
        [NiceName("Enrollments")]
        public int? EnrollmentCount { get; set; }

        /// <summary>
        /// Each helper returns the list that the next call works on. If Columns holds the
        /// GridColumns list, the result is Title (240), EnrollmentCount (100), TermID,
        /// SuperTermTitle (200), SuperTermID, Code, BeginDate, EndDate, with Description removed.
        /// </summary>
        public override List<GridColumnConfiguration> AdjustGridColumns(List<GridColumnConfiguration> Columns)
           => Columns
               .RemoveBy(item => item.PropertyName == nameof(Description))
               .ChangeWidth("Title", 240)
               .ChangeWidth(nameof(SuperTermTitle), 200)
               .InsertAfter(x => x.PropertyName == nameof(Title), GridColumnConfiguration.Simple(nameof(TermView.EnrollmentCount), 100));
        /// <summary>
        /// The default grid shows the newest terms first, by BeginDate descending.
        /// </summary>
        public override string GridInitialSortProperty => nameof(BeginDate);
        public override SortDirection GridInitialSortDirection => SortDirection.Descending;

        /// <summary>
        /// The moves run in ascending target order, so each later move places its tab after the
        /// ones already fixed. The result is Programs, Courses, Admissions, followed by the
        /// remaining tabs of EditFormFields.
        /// </summary>
        public override List<LayoutFieldConfiguration> AdjustEditFormItems(List<LayoutFieldConfiguration> Fields)
        {
            // move the Programs, Courses and Admissions tabs to the top
            Fields.MoveTabTo(typeof(TermJoinProgramView), 0);
            Fields.MoveTabTo(typeof(CourseView), 1);
            Fields.MoveTabTo(typeof(AdmissionView), 2);

            // Shortens the tab title "Admissions using for Admitted Term" that EditFormFields
            // assigns.
            Fields.ChangeTabTitle(typeof(AdmissionView), "Admissions");
            return Fields;
        }

        public override LayoutConfiguration AdjustEditForm(LayoutConfiguration layout)
        {
            // Gives the edit form a fixed 1000 by 1000 box, large enough for the 400-high tab
            // block under the fields.
            layout.Size = SizeConfiguration.Box(1000, 1000);
            return layout;
        }

        /// <summary>
        /// Ignores the incoming Fields and returns a fixed arrangement of the same seven fields.
        /// SuperTermID, Code and TranscriptAbbreviation share one row at flex 6:3:3, so SuperTermID
        /// takes half the width. EditFormFields also builds on this list, so the edit form gets the
        /// same layout.
        /// </summary>
        public override List<LayoutFieldConfiguration> AdjustNewFormItems(List<LayoutFieldConfiguration> Fields)
            => new List<LayoutFieldConfiguration>()
            {
                FieldConfiguration.Auto(nameof(Title)),
                FieldConfiguration.Auto(nameof(Description)),
                ContainerConfiguration.Horizontal(SizeConfiguration.Anchor100, new List<LayoutFieldConfiguration>()
                {
                  FieldConfiguration.Auto(nameof(SuperTermID)).Flex(6),
                  FieldConfiguration.Auto(nameof(Code)).Flex(3),
                  FieldConfiguration.Auto(nameof(TranscriptAbbreviation)).Flex(3)
                }),
                ContainerConfiguration.Horizontal(SizeConfiguration.Anchor100, new List<LayoutFieldConfiguration>()
                {
                  FieldConfiguration.Auto(nameof(BeginDate)),
                  FieldConfiguration.Auto(nameof(EndDate))
                }),
            };

        /// <summary>
        /// Appends two embedded subviews, in the NEWFORTERMEMBED and NEWEMBED states, bound to the
        /// Program and AssessmentPeriod properties. These let a new term be entered together with
        /// its programs and an assessment period on one form.
        /// </summary>
        public override LayoutConfiguration AdjustNewForm(LayoutConfiguration layout)
        {
            layout.Items.Add(
                SubviewConfiguration.Simple("Programs in this Term", typeof(TermJoinProgramView), "NEWFORTERMEMBED")
                    .WithPropertyName("Program").WithCssClass("tw-new-term-program-fieldset"));
            layout.Items.Add(
                SubviewConfiguration.Simple("Assessment Period", typeof(AssessmentPeriodView), "NEWEMBED")
                    .WithPropertyName("AssessmentPeriod").WithCssClass("tw-new-term-assessment-fieldset"));
            return layout;
        }

        /// <summary>
        /// The method is looked up on Term.App by the string "UpdateNewFull". Renaming that method
        /// would not be caught at compile time.
        /// </summary>
        public override MethodConfiguration SaveNewMethodConfiguration
            => MethodConfiguration.MethodInvoke((typeof(Term.App)), "UpdateNewFull");

        /// <summary>
        /// In the tree, a term node is titled by Title. Its children come from TermJoinProgramView
        /// in the FORTERM state.
        /// </summary>
        public override string TreeNodeTitlePropertyName => nameof(Title);
        public override string IconUrlForTrees => "https://cdn.example/themes/default/objects/term.png";

        public override Type TreeSubItemsViewName => typeof(TermJoinProgramView);
        public override string TreeSubItemsStateCommand => "FORTERM";

        /// <summary>
        /// Returning null means a term node has no extra subfolders beyond those children.
        /// </summary>
        public override List<TreeNode> TreeItemSubFolders(ParameterDictionary Parameters) => null;

        /// <summary>
        /// Returns the root menu unchanged.
        /// </summary>
        public override List<ContextMenuConfiguration> AdjustTreeRootItemMenu(List<ContextMenuConfiguration> Menu, Type ViewName, LayoutConfiguration Layout)
        {
            return Menu;
        }

        /// <summary>
        /// The key starts from the Zero special value on a new record. It stays hidden and
        /// disabled, and it reaches the new form only as additional data.
        /// </summary>
        [PrimaryKey, NewValue(Constants.Zero), IsRequired]
        [NiceName("Term")]
        [Sortable, DataField, DoNotEncode, Hidden, Disabled]
        public virtual Guid TermID { get; set; }

        /// <summary>
        /// The picklist supplies the choice, and the foreign key fills SuperTermTitle from
        /// SuperTerm.Title for display. The field is labelled Academic Year.
        /// </summary>
        [PicklistField(PicklistName = typeof(SuperTerm.SuperTermPickList), Mode = Galsanex.Common.Admin.Views.PicklistMode.CreateOnRead)]
        [ForeignKey(typeof(SuperTerm), nameof(SuperTerm.Title), nameof(SuperTermTitle), "SuperTerm")]
        [NiceName("Academic Year")]
        [Sortable, DataField, DoNotEncode]
        public virtual Guid? SuperTermID { get; set; }

        /// <summary>
        /// A display-only copy of the super term title. It is not virtual, unlike the stored
        /// fields.
        /// </summary>
        [DataField, Sortable, Searchable]
        [NiceName("Super Term")]
        public string SuperTermTitle { get; set; }

        /// <summary>
        /// Title is required and capped at 100 characters. New records start from the Empty special
        /// value.
        /// </summary>
        [IsRequired, StringLength(100), Searchable, NewValue(Constants.Empty)]
        [NiceName("Title")]
        [Sortable, DataField, DoNotEncode]
        public virtual string Title { get; set; }

        [StringLength(1000), Searchable, NewValue(Constants.Empty)]
        [NiceName("Description"), IsTextArea]
        [Sortable, DataField, DoNotEncode]
        public virtual string Description { get; set; }

        /// <summary>
        /// Code is required, limited to 50 characters, and shares the new-form row with
        /// SuperTermID.
        /// </summary>
        [IsRequired, StringLength(50), Searchable, NewValue(Constants.Empty)]
        [NiceName("Code")]
        [Sortable, DataField, DoNotEncode]
        public virtual string Code { get; set; }

        /// <summary>
        /// The dates are held as strings, with ManagedDate handling them and date-only display.
        /// </summary>
        [IsRequired, ManagedDate]
        [NiceName("Begin Date"), DatetimeDisplay(Display = DatetimeDisplayEnum.DateOnly)]
        [Sortable, DataField, DoNotEncode]
        public virtual string BeginDate { get; set; }


        [IsRequired, ManagedDate]
        [NiceName("End Date"), DatetimeDisplay(Display = DatetimeDisplayEnum.DateOnly)]
        [Sortable, DataField, DoNotEncode]
        public virtual string EndDate { get; set; }

        /// <summary>
        /// Created and Modified default to Now and are read-only. They are sent only through
        /// EditFormAdditionalDataFields.
        /// </summary>
        [IsRequired, Disabled, NewValue(Constants.Now), DatetimeDisplay(Display = DatetimeDisplayEnum.DateOnly)]
        [NiceName("Created")]
        [Sortable, DataField, DoNotEncode]
        public virtual DateTime Created { get; set; }

        [Disabled]
        [NiceName("Created By")]
        [Sortable, DataField, DoNotEncode]
        public virtual Guid? CreatedBy { get; set; }

        [IsRequired, Disabled, NewValue(Constants.Now), DatetimeDisplay(Display = DatetimeDisplayEnum.DateOnly)]
        [NiceName("Modified")]
        [Sortable, DataField, DoNotEncode]
        public virtual DateTime Modified { get; set; }

        [Disabled]
        [NiceName("Modified By")]
        [Sortable, DataField, DoNotEncode]
        public virtual Guid? ModifiedBy { get; set; }

        [StringLength(50), Searchable, NewValue(Constants.Empty)]
        [NiceName("Transcript Abbreviation")]
        [Sortable, DataField, DoNotEncode]
        public virtual string TranscriptAbbreviation { get; set; }


        /// <summary>
        /// A grid state limited to one super term. Rows come from Term.App.GetBySuperTermID. The
        /// SuperTermID property is matched against the operating record. The layout command must
        /// stay equal to the one set in ForSuperTermForm so the state and its layout pair up.
        /// </summary>
        public virtual StateConfiguration ForSuperTerm
        {
            get
            {
                var state = RunAdjustment(Grid);
                state.Command = "FORSUPERTERM";
                state.LayoutCommand = "FORSUPERTERMFORM";
                state.Method = MethodConfiguration.MethodInvoke(typeof(Term.App), nameof(Term.App.GetBySuperTermID));
                state.OperatingOnTypeMatchPropertyName = nameof(SuperTermID);
                return state;
            }
        }

        public virtual LayoutConfiguration ForSuperTermForm
        {
            get
            {
                // Starts from the ordinary grid form and adapts each contained grid.
                var layout = RunAdjustment(GridForm);
                layout.LayoutCommand = "FORSUPERTERMFORM";

                layout.Items.ChangeBy(a => a is GridConfiguration,
                    a =>
                    {
                        var grid = a as GridConfiguration;
                        // Every row shares the same super term, so its title column is dropped.
                        grid.ColumnSetup.RemoveBy(nameof(SuperTermTitle));
                        // Delete in the row menu becomes DeleteForSuperTerm, labelled Remove.
                        grid.ContextMenu.ChangeBy(x => x.PropertyName == nameof(Delete),
                            x =>
                            {
                                x.PropertyName = nameof(DeleteForSuperTerm);
                                x.Title = "Remove";
                                return x;
                            });
                        grid.DoubleClickPropertyName = nameof(EditForSuperTerm);
                        // The new EditForSuperTerm item is inserted before the rename below. The
                        // rename matches on PropertyName Edit, so it leaves the inserted item's
                        // "Edit " title alone.
                        grid.ContextMenu.InsertAfter(x => x.PropertyName == nameof(Edit), new ContextMenuConfiguration { PropertyName = nameof(EditForSuperTerm), Title = "Edit " });
                        grid.ContextMenu.ChangeBy(x => x.PropertyName == nameof(Edit), x =>
                        {
                            x.Title = "Edit Relationship to ";

                            return x;
                        });

                        return grid;
                    });

                // Points the toolbar's New button at NewForSuperTerm, so records are added within
                // the super-term context.
                layout.TopToolbar.ChangePropertyName(nameof(New), nameof(NewForSuperTerm));
                // Applies the grid's default sort only when the layout has none.
                if (layout.InitialSort == null)
                    AdjustGridSort(layout);
                layout.TopToolbar.ChangePropertyName(nameof(Delete), nameof(DeleteForSuperTerm));
                layout.Label = LabelConfiguration.TextOnly("Terms");
                // Removes the Tree button if a bottom toolbar exists; the null check skips layouts
                // without one.
                layout.BottomToolbar?.RemoveBy("Tree");
                layout.FocusPropertyName = FirstFocusableField(layout.Items);
                return layout;
            }
        }

        /// <summary>
        /// The moustache-style placeholder reads Title from the __view context, so the header names
        /// the super term being added to.
        /// </summary>
        [TemplateField]
        public string NewForSuperTermTemplate => @"<div class='tw-info-header'>Add Term to Super Term <b>{{#with __view}}{{Title}}{{/with}}</b></div>";

        /// <summary>
        /// Copies the New state and points it at the NEWFORSUPERTERMFORM layout. The label has no
        /// text, only the add-new icon.
        /// </summary>
        public virtual StateConfiguration NewForSuperTerm
        {
            get
            {
                var state = RunAdjustment(New);
                state.Command = "NEWFORSUPERTERM";
                state.LayoutCommand = "NEWFORSUPERTERMFORM";
                state.Label = LabelConfiguration.TextAndIcon(null, "tw-icon-addnew");
                return state;
            }
        }

        public virtual LayoutConfiguration NewForSuperTermForm
        {
            get
            {
                // Starts from the ordinary new form. SuperTermID is removed because the context
                // supplies it.
                var layout = RunAdjustment(NewForm);
                layout.LayoutCommand = "NEWFORSUPERTERMFORM";
                layout.Items.RemoveBy(nameof(SuperTermID));
                layout.Label.Text = "Add Term to Super Term";
                // The header template goes at index 0 so it sits above every field.
                layout.Items.InsertAt(0, FieldConfiguration.TemplateField(nameof(NewForSuperTermTemplate)));

                // Wraps TermID in a fieldset labelled for finding or creating a term, with the
                // field at 95% width.
                layout.Items.ReplaceBy(x => x.PropertyName == nameof(TermID),
                    new FieldSetConfiguration()
                    {
                        Label = LabelConfiguration.TextOnly("Find an existing Term or create a new one..."),
                        Layout = FieldSetLayout.VerticalTight,
                        Items = new List<LayoutFieldConfiguration>() { FieldConfiguration.Auto(nameof(TermID)).WithSize(SizeConfiguration.Anchor95) }
                    });

                // Swaps SaveNewAndContinue for SaveNewAndNew and binds Enter to it, so Enter saves
                // and opens a fresh form.
                layout.TopToolbar.ChangePropertyName("SaveNewAndContinue", "SaveNewAndNew");
                layout.TopToolbar.SetEnter("SaveNewAndNew");
                layout.FocusPropertyName = FirstFocusableField(layout.Items);
                return layout;
            }
        }

        public virtual StateConfiguration EditForSuperTerm
        {
            get
            {
                // Copies the Edit state with its own command pair and an icon-only label.
                var state = RunAdjustment(Edit);
                state.Command = "EDITFORSUPERTERM";
                state.LayoutCommand = "EDITFORSUPERTERMFORM";
                state.Label = LabelConfiguration.TextAndIcon(null, "tw-icon-edit");
                return state;
            }
        }

        public virtual LayoutConfiguration EditForSuperTermForm
        {
            get
            {
                // The edit form under a super term hides SuperTermID, as the new form does.
                var layout = RunAdjustment(EditForm);
                layout.LayoutCommand = "EDITFORSUPERTERMFORM";
                layout.Items.RemoveBy(nameof(SuperTermID));
                MarkFirstFocusField(layout.Items);
                return layout;
            }
        }

        public virtual ActionConfiguration DeleteForSuperTerm
        {
            get
            {
                // Copies Delete under its own command, with the Remove label that matches the
                // renamed row-menu item.
                var action = RunAdjustment(Delete);
                action.Command = "DELETEFORSUPERTERM";
                action.Label.Text = "Remove";
                return action;
            }
        }

        public override List<GridColumnConfiguration> GridColumns
        {
            get
            {
                // TermID and SuperTermID get width 0, which keeps the key columns in the column
                // set without visible width.
                var columns = new FastColumnList();
                columns.Add(nameof(Title), 240);
                columns.Add(nameof(TermID), 0);
                columns.Add(nameof(SuperTermTitle), 120);
                columns.Add(nameof(SuperTermID), 0);
                columns.Add(nameof(Description), 120);
                columns.Add(nameof(Code), 120);
                columns.Add(nameof(BeginDate), 120);
                columns.Add(nameof(EndDate), 120);
                return columns;
            }
        }
        public override string GridLabelText => "Terms";

        /// <summary>
        /// Title ascending is the grid sort; the initial sort property above names BeginDate
        /// descending.
        /// </summary>
        public override SortBy GridInitialSort => new SortBy { PropertyName = nameof(Title), Direction = SortDirection.Ascending };

        /// <summary>
        /// {{Title}} is filled from the record being edited.
        /// </summary>
        public override string EditFormTitle => "Edit Term: {{Title}}";

        public override List<LayoutFieldConfiguration> EditFormFields
        {
            get
            {
                // Uses OverrideNewFormItems when it is non-null, otherwise the adjusted new-form
                // layout, and then appends a 400-high tab block.
                var fields = OverrideNewFormItems ?? AdjustNewFormItems(NewFormFields);
                fields.Add(
                    new TabConfiguration
                    {
                        Size = SizeConfiguration.Anchor95AndHeight(400),
                        Items = new List<LayoutFieldConfiguration>
                        {
                            SubviewConfiguration.SimpleAsFit("Programs in this Term", typeof(TermJoinProgramView), "FORTERM"),
                            SubviewConfiguration.SimpleAsFit("Admissions using for Admitted Term", typeof(AdmissionView), "FORTERM").WithMap(nameof(TermID), "AdmittedTermID"),
                            SubviewConfiguration.SimpleAsFit("Courses", typeof(CourseView), "FORTERM"),
                            SubviewConfiguration.SimpleAsFit("Leads using for Starting Term", typeof(LeadView), "FORTERM").WithMap(nameof(TermID), "StartingTermID"),
                            SubviewConfiguration.SimpleAsFit("Assessment Periods", typeof(AssessmentPeriodView), "FORTERM"),
                            GetModifiableTab(nameof(TermID)),
                        }
                    }
                );
                return fields;
            }
        }

        public override string[] EditFormAdditionalDataFields
        {
            get
            {
                // Starts from the new form's extra fields, TermID. The Contains checks prevent
                // duplicates if a subclass already lists any of these fields. The default result
                // is TermID, Created, CreatedBy, Modified, ModifiedBy, SuperTermTitle.
                var fields = NewFormAdditionalDataFields;
                var needed = fields.ToList();
                if (!needed.Contains(nameof(Created))) needed.Add(nameof(Created));
                if (!needed.Contains(nameof(CreatedBy))) needed.Add(nameof(CreatedBy));
                if (!needed.Contains(nameof(Modified))) needed.Add(nameof(Modified));
                if (!needed.Contains(nameof(ModifiedBy))) needed.Add(nameof(ModifiedBy));
                if (!needed.Contains(nameof(SuperTermTitle))) needed.Add(nameof(SuperTermTitle));
                fields = needed.ToArray();
                return fields;
            }
        }

        public override string NewFormTitle => "Add Term";

        /// <summary>
        /// The flat field list. AdjustNewFormItems replaces it with its own row arrangement.
        /// </summary>
        public override List<LayoutFieldConfiguration> NewFormFields
            => new List<LayoutFieldConfiguration>()
            {
                FieldConfiguration.Auto(nameof(SuperTermID)),
                FieldConfiguration.Auto(nameof(Title)),
                FieldConfiguration.Auto(nameof(Description)),
                FieldConfiguration.Auto(nameof(Code)),
                FieldConfiguration.Auto(nameof(BeginDate)),
                FieldConfiguration.Auto(nameof(EndDate)),
                FieldConfiguration.Auto(nameof(TranscriptAbbreviation))
            };
        /// <summary>
        /// TermID is carried with the new form as data even though no field shows it.
        /// </summary>
        public override string[] NewFormAdditionalDataFields => new[] { nameof(TermID) };
		#region For Nice

		/// <summary>
		/// A TermView variant whose New state is returned as the base builds it.
		/// </summary>
		public class NiceView : TermView
		{
			public override StateConfiguration New
			{
				get
				{
					var state = base.New;
					return state;
				}
			}
			/// <summary>
			/// Appends the Programs subview in the NEWFORTERM state and the Assessment Period
			/// subview in the NEW state. Unlike AdjustNewForm, it uses non-embed commands and no
			/// CSS classes.
			/// </summary>
			public override LayoutConfiguration NewForm
			{
				get
				{
					var layout = base.NewForm;
					layout.Items.Add(
						SubviewConfiguration.Simple("Programs in this Term", typeof(TermJoinProgramView), "NEWFORTERM")
							.WithPropertyName("Program"));
					layout.Items.Add(
						SubviewConfiguration.Simple("Assessment Period", typeof(AssessmentPeriodView), "NEW")
							.WithPropertyName("AssessmentPeriod"));
					return layout;
				}
			}
		}
		#endregion
	}
}
