/*
 * Defines the admin screen for Program records. The attributed properties declare the fields,
 * their defaults, length limits and foreign-key title lookups, and the overrides arrange the grid,
 * toolbar, new form and edit form from them. Two parallel groups of properties, one for degree
 * types and one for credit types, each take a base state (Grid, GridForm, New, NewForm, Edit,
 * EditForm, Delete), pass it through RunAdjustment and change its commands and property names.
 * Those variants refer to each other only by string: a grid's context menu, toolbar and
 * double-click name the variant properties. Each Command's LayoutCommand must equal the
 * LayoutCommand that the matching form property sets.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Galsanex.Common.Admin;
using Galsanex.Common.Admin.Views;
using static Galsanex.Common.Admin.Views.Fast;
using static Galsanex.Common.Admin.Views.Fast.Fields;
using Horizontal = Galsanex.Common.Admin.Views.Fast.Fields.Horizontal;
using Galsanex.Common.Excel.Lib;
using Galsanex.Common.Lib;
using Galsanex.Common.Lib.Application;
using Galsanex.Common.Lib.Linq;
using Galsanex.Platform.Application.Data;


namespace Galsanex.Platform.Application.Views
{
    /// <summary>
    /// Generic arguments tie this view to the Program model types and the tw_Program data type; the
    /// Guid key type matches ProgramID.
    /// </summary>
    public class ProgramView : CrudViewBaseSimple<Program, Program.Full, Program.App, global::Galsanex.Platform.Application.Data.tw_Program, Guid>
    {
        /// <summary>
        /// Enlarges the edit dialog to 1200 by 1000 and reshapes the subview tabs built in
        /// EditFormFields. It finds them by view type, not by title.
        /// </summary>
        public override LayoutConfiguration AdjustEditForm(LayoutConfiguration layout)
        {
            layout.Size = SizeConfiguration.Box(1200, 1000);

            layout.Items.ChangeTabTitle(typeof(InquiryView), "Inquiries For");
            // Moves run from index 0 upward, so each later tab lands after the earlier ones;
            // reordering these calls changes the final tab order.
            layout.Items.MoveTabTo(typeof(ProgramJoinCourseView), 0);
            layout.Items.MoveTabTo(typeof(TermJoinProgramView), 1);
            layout.Items.MoveTabTo(typeof(CurriculaView), 2);
            layout.Items.MoveTabTo(typeof(ProgramGroupJoinProgramView), 3);
            layout.Items.ChangeTabTitle(typeof(AdmissionView), "Admissions");


            // The admission subview's map is replaced so the program's ProgramID is passed as the
            // admission's AdmittedProgramID filter. Other subviews in the set are returned
            // unchanged.
            var ts = layout.Items.GetFirstTabs();
            ts.Items.ChangeBy(x => x is SubviewConfiguration && (x as SubviewConfiguration).ViewName == typeof(AdmissionView), x =>
            {
                (x as SubviewConfiguration).Map =
                    new ParameterMap("ProgramID", nameof(Admission.AdmittedProgramID));
                return x;
            });


            // Enrollments is inserted at index 0 after the moves above, so every moved tab shifts
            // one place to the right.
            ts.Items.InsertAt(0,
                SubviewConfiguration.SimpleAsFit("Enrollments", typeof(EnrollmentView),
                    "FORPROGRAM"));

            // Count is at least 1 because of the insert above, so Count - 1 is never negative.
            // Import Maps lands just before whatever item is currently last.
            ts.Items.InsertAt(ts.Items.Count - 1,
                SubviewConfiguration.Simple("Import Maps", typeof(ImportLogMapView),
                    "FORPROGRAM"));

            return layout;
        }


        /// <summary>
        /// Puts Title and Description first, then pairs the remaining fields side by side in
        /// horizontal rows. DontIncludeInNewFamilies is given an explicit checkbox field rather
        /// than an automatic one. DontShowInPortal is not paired and stays in its own place.
        /// EditFormFields also calls this, so the new and edit forms share this arrangement.
        /// </summary>
        public override List<LayoutFieldConfiguration> AdjustNewFormItems(List<LayoutFieldConfiguration> Fields)
        {
            return Fields
                .MoveTo(nameof(Program.Title), 0)
                .MoveTo(nameof(Program.Description), 1)
                .MoveIntoHorizontal(new Horizontal() {nameof(Program.Abbreviation), nameof(Program.DefaultDegreeTypeID)})
                .MoveIntoHorizontal(new Horizontal()
                    {nameof(Program.DefaultCreditTypeID), nameof(Program.ParentProgramID)})
                .MoveIntoHorizontal(new Horizontal() {nameof(Program.Order), nameof(Program.UpgradeProgramID)})
                .MoveIntoHorizontal(
                    new Horizontal() {nameof(Program.YearsTilGraduation), FieldConfiguration.CheckBox(nameof(Program.DontIncludeInNewFamilies))})
                .MoveIntoHorizontal(new Horizontal() {nameof(Program.Active),nameof(Program.GradeLevel)});
        }

        /// <summary>
        /// Icon shown for Program nodes in tree views.
        /// </summary>
        public override string IconUrlForTrees =>
            "https://static.example/themes/default/objects/program.png";


        /// <summary>
        /// Key for every record: a new Guid is generated on create, and the field is hidden and
        /// disabled, so users never type it. It still travels with form data through
        /// NewFormAdditionalDataFields.
        /// </summary>
        [PrimaryKey]
        [NewValue(NewValue.SpecialValue.NEW_Guid)]
        [IsRequired()]
        [NiceName("Program")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        [Hidden]
        [Disabled]
        public virtual Guid ProgramID { get; set; }


        /// <summary>
        /// Required and searchable, limited to 100 characters, with an empty string as the new
        /// value. ParentProgramID and UpgradeProgramID look up their display text from this column,
        /// and the edit form title reads it.
        /// </summary>
        [IsRequired()]
        [NiceName("Title")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        [StringLength(100)]
        [Searchable]
        [NewValue("")]

        public virtual string Title { get; set; }


        /// <summary>
        /// Rendered as a text area, limited to 1000 characters.
        /// </summary>
        [NiceName("Description")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        [StringLength(1000)]
        [Searchable]
        [NewValue("")]
        [IsTextArea]
        public virtual string Description { get; set; }


        /// <summary>
        /// Required and limited to 50 characters; the new form places it beside
        /// DefaultDegreeTypeID.
        /// </summary>
        [NiceName("Abbreviation")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        [StringLength(50)]
        [Searchable]
        [IsRequired()]
        [NewValue("")]
        public virtual string Abbreviation { get; set; }


        /// <summary>
        /// Its ForeignKey attribute names DegreeType's Title as the source for
        /// DefaultDegreeTypeTitle; the picklist works in GetText mode. The degree-type variants
        /// filter on this property and remove it from their forms.
        /// </summary>
        [NewValue(NewValue.SpecialValue.CALLER_ID)]
        [PicklistField(PicklistName = typeof(DegreeType.DegreeTypePickList), Mode = PicklistMode.GetText)]
        [ForeignKey(typeof(DegreeType), "Title", "DefaultDegreeTypeTitle", "DefaultDegreeType")]
        [NiceName("Default Degree Type")]
        [Sortable]
        [DataField]
        [DoNotEncode]

        public virtual Guid? DefaultDegreeTypeID { get; set; }

        /// <summary>
        /// Display-only companion of DefaultDegreeTypeID, filled by the ForeignKey mapping above.
        /// It is added to EditFormAdditionalDataFields and removed from the grid in
        /// ForDegreeTypeForm.
        /// </summary>
        [DataField]
        [Sortable]
        [Searchable]
        [NiceName("Default Degree Type")]
        public string DefaultDegreeTypeTitle { get; set; }

        /// <summary>
        /// Same pattern as DefaultDegreeTypeID, looking up CreditType's Title into
        /// DefaultCreditTypeTitle; the credit-type variants filter on it.
        /// </summary>
        [NewValue(NewValue.SpecialValue.CALLER_ID)]
        [PicklistField(PicklistName = typeof(CreditType.CreditTypePickList), Mode = PicklistMode.GetText)]
        [ForeignKey(typeof(CreditType), "Title", "DefaultCreditTypeTitle", "DefaultCreditType")]
        [NiceName("Default Credit Type")]
        [Sortable]
        [DataField]
        [DoNotEncode]

        public virtual Guid? DefaultCreditTypeID { get; set; }

        /// <summary>
        /// Display-only title for DefaultCreditTypeID; ForCreditTypeForm drops this grid column.
        /// </summary>
        [DataField]
        [Sortable]
        [Searchable]
        [NiceName("Default Credit Type")]
        public string DefaultCreditTypeTitle { get; set; }

        /// <summary>
        /// Refers back to Program itself through ProgramPickList and shows the parent's Title in
        /// ParentProgramTitle.
        /// </summary>
        [PicklistField(PicklistName = typeof(Program.ProgramPickList), Mode = PicklistMode.GetText)]
        [ForeignKey(typeof(Program), "Title", "ParentProgramTitle", "ParentProgram")]
        [NiceName("Parent Program")]
        [Sortable]
        [DataField]
        [DoNotEncode]

        public virtual Guid? ParentProgramID { get; set; }

        /// <summary>
        /// Display text for ParentProgramID, loaded with the edit form.
        /// </summary>
        [DataField]
        [Sortable]
        [Searchable]
        [NiceName("Parent Program")]
        public string ParentProgramTitle { get; set; }


        /// <summary>
        /// Required; GridInitialSort orders the grid by this value ascending.
        /// </summary>
        [IsRequired()]
        [NiceName("Order")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        [Searchable]
        public virtual int Order { get; set; }


        /// <summary>
        /// Second self-reference to Program, with its title copied into UpgradeProgramTitle.
        /// </summary>
        [PicklistField(PicklistName = typeof(Program.ProgramPickList), Mode = PicklistMode.GetText)]
        [ForeignKey(typeof(Program), "Title", "UpgradeProgramTitle", "UpgradeProgram")]
        [NiceName("Upgrade Program")]
        [Sortable]
        [DataField]
        [DoNotEncode]

        public virtual Guid? UpgradeProgramID { get; set; }

        /// <summary>
        /// Display text for UpgradeProgramID.
        /// </summary>
        [DataField]
        [Sortable]
        [Searchable]
        [NiceName("Upgrade Program")]
        public string UpgradeProgramTitle { get; set; }


        /// <summary>
        /// New programs start active. The grid shows styled Active or Inactive markup, and the grid
        /// toolbar adds a filter on this column.
        /// </summary>
        [NiceName("Active")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        [BoolDisplay("<span class='tw-active'>Active</span>", "<span class='tw-inactive'>Inactive</span>")]
        [NewValue(true)]
        public virtual bool Active { get; set; }


        /// <summary>
        /// Nullable, so it may stay empty; the new form pairs it with DontIncludeInNewFamilies.
        /// </summary>
        [NiceName("Years Til Graduation")]
        [Sortable]
        [DataField]
        [DoNotEncode]

        public virtual int? YearsTilGraduation { get; set; }


        /// <summary>
        /// Nullable bool that defaults to false on new records; the new form forces it into a
        /// checkbox.
        /// </summary>
        [NiceName("Dont Include In New Families")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        [BoolDisplay("Yes", "No")]
        [NewValue(false)]

        public virtual bool? DontIncludeInNewFamilies { get; set; }
        /// <summary>
        /// Non-nullable flag that defaults to false and appears in the new form on its own row.
        /// </summary>
        [NiceName("Dont Show In Portal")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        [BoolDisplay("Yes", "No")]
        [NewValue(false)]

        public virtual bool DontShowInPortal { get; set; }

        /// <summary>
        /// Audit timestamp set to the current date and time on create and disabled for editing. It
        /// is not a new-form field and reaches the edit form only through
        /// EditFormAdditionalDataFields.
        /// </summary>
        [IsRequired()]
        [NiceName("Created")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        [Disabled]
        [NewValue(NewValue.SpecialValue.CURRENT_DATETIME)]
        [DatetimeDisplay(Display = DatetimeDisplayEnum.DateTime)]
        public virtual DateTime Created { get; set; }


        /// <summary>
        /// Disabled audit field with no default declared here; loaded on edit through
        /// EditFormAdditionalDataFields.
        /// </summary>
        [NiceName("Created By")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        [Disabled]
        public virtual Guid? CreatedBy { get; set; }


        /// <summary>
        /// Same rules as Created, for the last change.
        /// </summary>
        [IsRequired()]
        [NiceName("Modified")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        [Disabled]
        [NewValue(NewValue.SpecialValue.CURRENT_DATETIME)]
        [DatetimeDisplay(Display = DatetimeDisplayEnum.DateTime)]
        public virtual DateTime Modified { get; set; }


        /// <summary>
        /// Disabled audit field, loaded on edit like CreatedBy.
        /// </summary>
        [NiceName("Modified By")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        [Disabled]
        public virtual Guid? ModifiedBy { get; set; }


        /// <summary>
        /// Nullable; the new form pairs it with Active.
        /// </summary>
        [NiceName("Grade Level")]
        [Sortable]
        [DataField]
        [DoNotEncode]

        public virtual int? GradeLevel { get; set; }


        /// <summary>
        /// Used for tree view under Degree Types feature.
        /// </summary>
        public virtual StateConfiguration ForDegreeType
        {
            get
            {
                // Starts from the adjusted Grid state. Rows come from Program.App's
                // GetByDefaultDegreeTypeID, and OperatingOnTypeMatchPropertyName links the parent
                // record to DefaultDegreeTypeID.
                var a = RunAdjustment(Grid);
                a.Command = "FORDEGREETYPE";
                // Must match the LayoutCommand set in ForDegreeTypeForm, or this state will not
                // find its layout.
                a.LayoutCommand = "FORDEGREETYPEFORM";
                a.Method = MethodConfiguration.MethodInvoke(typeof(Program.App), "GetByDefaultDegreeTypeID");
                a.OperatingOnTypeMatchPropertyName = nameof(Program.DefaultDegreeTypeID);
                return a;
            }
        }

        /// <summary>
        /// Used for tree view under Degree Types feature.
        /// </summary>
        public virtual LayoutConfiguration ForDegreeTypeForm
        {
            get
            {
                // Builds the grid layout for the degree-type state from GridForm. Every
                // GridConfiguration item is edited in place; other items pass through untouched.
                var a = RunAdjustment(GridForm);
                a.LayoutCommand = "FORDEGREETYPEFORM";

                a.Items.ChangeBy(@field => @field is GridConfiguration, @field =>
                {
                    var have = @field as GridConfiguration;
                    // This variant drops the degree-type title column.
                    have.ColumnSetup.RemoveBy("DefaultDegreeTypeTitle");

                    // The menu's Delete entry is pointed at DeleteForDegreeType and shown as
                    // Remove.
                    have.ContextMenu.ChangeBy(x => x.PropertyName == "Delete",
                        x =>
                        {
                            x.PropertyName = "DeleteForDegreeType";
                            x.Title = "Remove";
                            return x;
                        });
                    // Double-click opens EditForDegreeType rather than the plain Edit state.
                    have.DoubleClickPropertyName = "EditForDegreeType";

                    // The new entry's PropertyName is EditForDegreeType, so the retitle below
                    // matches only the original Edit entry, not this one.
                    have.ContextMenu.InsertAfter(x => x.PropertyName == "Edit", new ContextMenuConfiguration()
                    {
                        PropertyName = "EditForDegreeType",
                        Title = "Edit "
                    });

                    have.ContextMenu.ChangeBy(x => x.PropertyName == "Edit", x =>
                    {
                        x.Title = "Edit Relationship to ";
                        return x;
                    });

                    return have;
                });



                // The New and Delete toolbar buttons are renamed to the variant properties, which
                // the grid then invokes by those names.
                a.TopToolbar.ChangePropertyName("New", "NewForDegreeType");

                // GridInitialSort's Order ordering is applied through AdjustGridSort only when the
                // adjusted layout has no sort yet.
                if (a.InitialSort == null)
                    AdjustGridSort(a);

                a.TopToolbar.ChangePropertyName("Delete", "DeleteForDegreeType");

                a.Label = LabelConfiguration.TextOnly("Programs");

                // BottomToolbar can be null, so the Tree button is removed only when a bottom
                // toolbar exists.
                if (a.BottomToolbar != null)
                    a.BottomToolbar.RemoveBy("Tree");

                a.FocusPropertyName = FirstFocusableField(a.Items);

                return a;
            }
        }

        [TemplateField]
        public string NewForDegreeTypeTemplate
        {
            get
            {
                // The Handlebars-style block reads Title from the __view context object, not from
                // the program being created. NewForDegreeTypeForm inserts this property by name.
                return "<div class='tw-info-header'>Add Program to Degree Type <b>{{#with __view}}{{Title}}{{/with}}</b></div>";
            }
        }

        /// <summary>
        /// Used for tree view under Degree Types feature.
        /// </summary>
        public virtual StateConfiguration NewForDegreeType
        {
            get
            {
                // Label is icon-only: the text argument is null.
                var a = RunAdjustment(New);
                a.Command = "NEWFORDEGREETYPE";
                a.LayoutCommand = "NEWFORDEGREETYPEFORM";
                a.Label = LabelConfiguration.TextAndIcon(null, "tw-icon-addnew");
                return a;
            }
        }

        /// <summary>
        /// Used for tree view under Degree Types feature.
        /// </summary>
        public virtual LayoutConfiguration NewForDegreeTypeForm
        {
            get
            {
                // Derived from NewForm; the LayoutCommand below must match NewForDegreeType's
                // LayoutCommand.
                var a = RunAdjustment(NewForm);

                var map = new ParameterMap("ProgramTitle", "ProgramTitle");

                a.LayoutCommand = "NEWFORDEGREETYPEFORM";


                // The degree-type picker is removed from this form.
                a.Items.RemoveBy("DefaultDegreeTypeID");

                a.Label.Text = "Add Program to Degree Type";

                // Inserted at index 0 so the header precedes every field; the string must match
                // the template property's name.
                a.Items.InsertAt(0, FieldConfiguration.TemplateField("NewForDegreeTypeTemplate"));



                // The ProgramID item is swapped for a multi-row field set whose only field is
                // ProgramID at 95 percent width.
                a.Items.ReplaceBy(x => x.PropertyName == "ProgramID",

                    new FieldSetConfiguration()
                    {
                        Label = LabelConfiguration.TextOnly("Find an existing Program or create a new one..."),
                        Layout = FieldSetLayout.MultipleRow,
                        Items = new List<LayoutFieldConfiguration>()
                        {
                            FieldConfiguration.Auto(nameof(Program.ProgramID))
                                .WithSize(SizeConfiguration.Anchor95),



                        }
                    });


                // The SaveNewAndContinue button becomes SaveNewAndNew, and Enter is bound to that
                // same item.
                a.TopToolbar.ChangePropertyName("SaveNewAndContinue", "SaveNewAndNew");
                a.TopToolbar.SetEnter("SaveNewAndNew");

                // Focus is computed after all insertions and replacements, so it reflects the
                // final item list.
                a.FocusPropertyName = FirstFocusableField(a.Items);


                return a;
            }
        }


        /// <summary>
        /// Used for tree view under Degree Types feature.
        /// </summary>
        public virtual StateConfiguration EditForDegreeType
        {
            get
            {
                // Derived from Edit; pressing the menu entry or double-clicking reaches this state
                // through EditForDegreeType.
                var a = RunAdjustment(Edit);
                a.Command = "EDITFORDEGREETYPE";
                a.LayoutCommand = "EDITFORDEGREETYPEFORM";
                a.Label = LabelConfiguration.TextAndIcon(null, "tw-icon-edit");
                return a;
            }
        }

        /// <summary>
        /// Used for tree view under Degree Types feature.
        /// </summary>
        public virtual LayoutConfiguration EditForDegreeTypeForm
        {
            get
            {
                // Edit layout for the degree-type state, without the degree-type field. Focus is
                // marked on the items through MarkFirstFocusField rather than set through
                // FocusPropertyName.
                var a = RunAdjustment(EditForm);
                a.LayoutCommand = "EDITFORDEGREETYPEFORM";


                a.Items.RemoveBy("DefaultDegreeTypeID");

                MarkFirstFocusField(a.Items);

                return a;
            }
        }



        /// <summary>
        /// Used for tree view under Degree Types feature.
        /// </summary>
        public virtual ActionConfiguration DeleteForDegreeType
        {
            get
            {
                // Target of the grid's renamed Delete menu entry and toolbar button; labelled
                // Remove.
                var a = RunAdjustment(Delete);
                a.Command = "DELETEFORDEGREETYPE";
                a.Label.Text = "Remove";
                return a;
            }
        }


        /// <summary>
        /// Used for tree view under Credit Types feature.
        /// </summary>
        public virtual StateConfiguration ForCreditType
        {
            get
            {
                // Same construction as ForDegreeType, but rows come from GetByDefaultCreditTypeID
                // and the link property is DefaultCreditTypeID.
                var a = RunAdjustment(Grid);
                a.Command = "FORCREDITTYPE";
                a.LayoutCommand = "FORCREDITTYPEFORM";
                a.Method = MethodConfiguration.MethodInvoke(typeof(Program.App), "GetByDefaultCreditTypeID");
                a.OperatingOnTypeMatchPropertyName = nameof(Program.DefaultCreditTypeID);
                return a;
            }
        }

        /// <summary>
        /// Used for tree view under Credit Types feature.
        /// </summary>
        public virtual LayoutConfiguration ForCreditTypeForm
        {
            get
            {
                // Mirrors ForDegreeTypeForm with credit-type names. The property names set here
                // must match the credit-type properties below.
                var a = RunAdjustment(GridForm);
                a.LayoutCommand = "FORCREDITTYPEFORM";

                a.Items.ChangeBy(@field => @field is GridConfiguration, @field =>
                {
                    var have = @field as GridConfiguration;

                    // The credit-type title column is removed from this variant.
                    have.ColumnSetup.RemoveBy("DefaultCreditTypeTitle");

                    have.ContextMenu.ChangeBy(x => x.PropertyName == "Delete",
                        x =>
                        {
                            x.PropertyName = "DeleteForCreditType";
                            x.Title = "Remove";
                            return x;
                        });
                    have.DoubleClickPropertyName = "EditForCreditType";

                    // The inserted entry's name differs from Edit, so the retitle below leaves it
                    // alone.
                    have.ContextMenu.InsertAfter(x => x.PropertyName == "Edit", new ContextMenuConfiguration()
                    {
                        PropertyName = "EditForCreditType",
                        Title = "Edit "
                    });

                    have.ContextMenu.ChangeBy(x => x.PropertyName == "Edit", x =>
                    {
                        x.Title = "Edit Relationship to ";
                        return x;
                    });

                    return have;
                });

                // Toolbar New and Delete are redirected to the credit-type variants.
                a.TopToolbar.ChangePropertyName("New", "NewForCreditType");

                // Falls back to AdjustGridSort only when no sort is present.
                if (a.InitialSort == null)
                    AdjustGridSort(a);

                a.TopToolbar.ChangePropertyName("Delete", "DeleteForCreditType");

                a.Label = LabelConfiguration.TextOnly("Programs");

                // Guards against a null bottom toolbar before removing Tree.
                if (a.BottomToolbar != null)
                    a.BottomToolbar.RemoveBy("Tree");

                a.FocusPropertyName = FirstFocusableField(a.Items);

                return a;
            }
        }

        [TemplateField]
        public string NewForCreditTypeTemplate
        {
            get
            {
                // Read from the __view context object; inserted by name in NewForCreditTypeForm.
                return "<div class='tw-info-header'>Add Program to Credit Type <b>{{#with __view}}{{Title}}{{/with}}</b></div>";
            }
        }


        /// <summary>
        /// Used for tree view under Credit Types feature.
        /// </summary>
        public virtual StateConfiguration NewForCreditType
        {
            get
            {
                // Icon-only new-record state for the credit-type grid.
                var a = RunAdjustment(New);
                a.Command = "NEWFORCREDITTYPE";
                a.LayoutCommand = "NEWFORCREDITTYPEFORM";
                a.Label = LabelConfiguration.TextAndIcon(null, "tw-icon-addnew");
                return a;
            }
        }

        /// <summary>
        /// Used for tree view under Credit Types feature.
        /// </summary>
        public virtual LayoutConfiguration NewForCreditTypeForm
        {
            get
            {
                // Same steps as NewForDegreeTypeForm, removing the credit-type picker instead.
                var a = RunAdjustment(NewForm);

                var map = new ParameterMap("ProgramTitle", "ProgramTitle");

                a.LayoutCommand = "NEWFORCREDITTYPEFORM";


                a.Items.RemoveBy("DefaultCreditTypeID");

                a.Label.Text = "Add Program to Credit Type";

                // The template name must match NewForCreditTypeTemplate exactly.
                a.Items.InsertAt(0, FieldConfiguration.TemplateField("NewForCreditTypeTemplate"));



                // ProgramID becomes a one-field set at 95 percent width.
                a.Items.ReplaceBy(x => x.PropertyName == "ProgramID",

                    new FieldSetConfiguration()
                    {
                        Label = LabelConfiguration.TextOnly("Find an existing Program or create a new one..."),
                        Layout = FieldSetLayout.MultipleRow,
                        Items = new List<LayoutFieldConfiguration>()
                        {
                            FieldConfiguration.Auto(nameof(Program.ProgramID))
                                .WithSize(SizeConfiguration.Anchor95),



                        }
                    });


                // Enter and the renamed button both trigger SaveNewAndNew.
                a.TopToolbar.ChangePropertyName("SaveNewAndContinue", "SaveNewAndNew");
                a.TopToolbar.SetEnter("SaveNewAndNew");

                a.FocusPropertyName = FirstFocusableField(a.Items);


                return a;
            }
        }


        /// <summary>
        /// Used for tree view under Credit Types feature.
        /// </summary>
        public virtual StateConfiguration EditForCreditType
        {
            get
            {
                // Edit state reached from the credit-type grid's double-click and menu entry.
                var a = RunAdjustment(Edit);
                a.Command = "EDITFORCREDITTYPE";
                a.LayoutCommand = "EDITFORCREDITTYPEFORM";
                a.Label = LabelConfiguration.TextAndIcon(null, "tw-icon-edit");
                return a;
            }
        }

        /// <summary>
        /// Used for tree view under Credit Types feature.
        /// </summary>
        public virtual LayoutConfiguration EditForCreditTypeForm
        {
            get
            {
                // Removes the credit-type field and marks focus through MarkFirstFocusField.
                var a = RunAdjustment(EditForm);
                a.LayoutCommand = "EDITFORCREDITTYPEFORM";


                a.Items.RemoveBy("DefaultCreditTypeID");

                MarkFirstFocusField(a.Items);

                return a;
            }
        }



        /// <summary>
        /// Used for tree view under Credit Types feature.
        /// </summary>
        public virtual ActionConfiguration DeleteForCreditType
        {
            get
            {
                // Target of the credit-type grid's Remove menu entry and Delete toolbar button.
                var a = RunAdjustment(Delete);
                a.Command = "DELETEFORCREDITTYPE";
                a.Label.Text = "Remove";
                return a;
            }
        }




        /// <summary>
        /// Columns appear in the order they are added. Key columns get width 0, so their values
        /// stay in the row data but the columns take no visible space.
        /// </summary>
        public override List<GridColumnConfiguration> GridColumns
        {
            get
            {
                var a = new FastColumnList();
                a.Add("Title", 240);
                a.Add("ProgramID", 0);
                a.Add("Description", 120);
                a.Add("Abbreviation", 120);
                a.Add("DefaultDegreeTypeTitle", 120);
                a.Add("DefaultDegreeTypeID", 0);
                a.Add("DefaultCreditTypeTitle", 120);
                a.Add("DefaultCreditTypeID", 0);
                a.Add("ParentProgramTitle", 120);
                a.Add("ParentProgramID", 0);
                a.Add("Order", 120);
                a.Add("Active", 54);
                a.Add("UpgradeProgramTitle", 120);
                a.Add("UpgradeProgramID", 0);
                return a;
            }
        }



        public override string GridLabelText => "Programs";

        /// <summary>
        /// Ascending by Order; the variant grid forms apply it through AdjustGridSort when their
        /// sort is null.
        /// </summary>
        public override SortBy GridInitialSort
        {
            get
            {
                return new SortBy() { PropertyName = "Order", Direction = SortDirection.Ascending };
            }
        }


        /// <summary>
        /// Adds a three-state Active filter after the ResetSort button and leaves the base toolbar
        /// items as they are. The filter's initial value is "true".
        /// </summary>
        public override System.Collections.Generic.List<ToolbarItemConfiguration> GridTopToolbar()
        {
            var things = base.GridTopToolbar();

            things.InsertAfter(t => t.Type == ToolbarItemType.ResetSort, ToolbarItemConfiguration.Picklist(
                typeof(ActiveColumnFilter),
                "Active",
                PrimitiveType.Trool,
                "By Active Status",
                120, false, true, false, true, "true"));

            return things;
        }



        /// <summary>
        /// The {{Title}} placeholder is filled from the record's Title.
        /// </summary>
        public override string EditFormTitle => "Edit Program: {{Title}}";

        public override List<LayoutFieldConfiguration> EditFormFields
        {
            get
            {
                // An override list takes precedence over the adjusted NewFormFields, so the edit
                // form starts from the same field layout as the new form.
                var items = OverrideNewFormItems ?? AdjustNewFormItems(NewFormFields);

                // Appends a single tab holding one subview per related view, each opened with the
                // FORPROGRAM command. ChartView appears twice, and its WithMap calls send
                // ProgramID as StartProgramID in one and EndProgramID in the other.
                // GetModifiableTab comes last, so AdjustEditForm's Count - 1 insert places Import
                // Maps just before it.
                items.Add(new TabConfiguration()
                {
                    Size = SizeConfiguration.Anchor95AndHeight(400),
                    Items = new List<LayoutFieldConfiguration>()
                    { 
                        SubviewConfiguration.SimpleAsFit("Curriculas", typeof(CurriculaView),
                                    "FORPROGRAM"),
                        SubviewConfiguration.SimpleAsFit("Courses in this Program", typeof(ProgramJoinCourseView),
                                    "FORPROGRAM"),
                        SubviewConfiguration.SimpleAsFit("Charts using for Start Program", typeof(ChartView),
                                    "FORPROGRAM") .WithMap("ProgramID", nameof(Chart.StartProgramID)),
                        SubviewConfiguration.SimpleAsFit("Charts using for End Program", typeof(ChartView),
                                    "FORPROGRAM") .WithMap("ProgramID", nameof(Chart.EndProgramID)),
                        SubviewConfiguration.SimpleAsFit("Belongs to Lead Enrollment Configurations", typeof(LeadEnrollmentConfigurationJoinProgramView),
                                    "FORPROGRAM"),
                        SubviewConfiguration.SimpleAsFit("Belongs to Terms", typeof(TermJoinProgramView),
                                    "FORPROGRAM"),
                        SubviewConfiguration.SimpleAsFit("Core Requirement Joins", typeof(CoreRequirementJoinView),
                                    "FORPROGRAM"),
                        SubviewConfiguration.SimpleAsFit("Admissions using for Admitted Program", typeof(AdmissionView),
                                    "FORPROGRAM") .WithMap("ProgramID", nameof(Admission.AdmittedProgramID)),
                        SubviewConfiguration.SimpleAsFit("Outside Super Terms", typeof(OutsideSuperTermView),
                                    "FORPROGRAM"),
                        SubviewConfiguration.SimpleAsFit("Belongs to Program Groups", typeof(ProgramGroupJoinProgramView),
                                    "FORPROGRAM"),
                        SubviewConfiguration.SimpleAsFit("Inquiries using for Inquiry For", typeof(InquiryView),
                                    "FORPROGRAM") .WithMap("ProgramID", nameof(Inquiry.InquiryFor)),
                        SubviewConfiguration.SimpleAsFit("Leads", typeof(LeadView),
                                    "FORPROGRAM"),
                        SubviewConfiguration.SimpleAsFit("Lead Contract Line Item Templates", typeof(LeadContractLineItemTemplateView),
                                    "FORPROGRAM"),
                        GetModifiableTab("ProgramID")
                    }
                });

                return items;
            }
        }

        /// <summary>
        /// Copies NewFormAdditionalDataFields and appends audit and lookup-title names, each only
        /// if absent, so no duplicates appear. Example: starting from ProgramID alone, the result
        /// has 9 names: ProgramID, the 4 audit fields, then the 4 title fields.
        /// </summary>
        public override string[] EditFormAdditionalDataFields
        {
            get
            {
                var fields = NewFormAdditionalDataFields;
                var f = fields.ToList();
                if (!f.Contains("Created"))
                    f.Add("Created");
                if (!f.Contains("CreatedBy"))
                    f.Add("CreatedBy");
                if (!f.Contains("Modified"))
                    f.Add("Modified");
                if (!f.Contains("ModifiedBy"))
                    f.Add("ModifiedBy");

                if (!f.Contains("DefaultDegreeTypeTitle"))
                    f.Add("DefaultDegreeTypeTitle");

                if (!f.Contains("DefaultCreditTypeTitle"))
                    f.Add("DefaultCreditTypeTitle");

                if (!f.Contains("ParentProgramTitle"))
                    f.Add("ParentProgramTitle");

                if (!f.Contains("UpgradeProgramTitle"))
                    f.Add("UpgradeProgramTitle");

                fields = f.ToArray();
                return fields;
            }
        }

        public override string NewFormTitle => "Add Program";

        /// <summary>
        /// Each read builds a new list in this order; AdjustNewFormItems then reorders and pairs
        /// these fields.
        /// </summary>
        public override List<LayoutFieldConfiguration> NewFormFields =>
            new List<LayoutFieldConfiguration>()
            {
                FieldConfiguration.Auto(nameof(Program.Title)),
                FieldConfiguration.Auto(nameof(Program.Description)),
                FieldConfiguration.Auto(nameof(Program.Abbreviation)),
                FieldConfiguration.Auto(nameof(Program.DefaultDegreeTypeID)),
                FieldConfiguration.Auto(nameof(Program.DefaultCreditTypeID)),
                FieldConfiguration.Auto(nameof(Program.ParentProgramID)),
                FieldConfiguration.Auto(nameof(Program.Order)),
                FieldConfiguration.Auto(nameof(Program.UpgradeProgramID)),
                FieldConfiguration.Auto(nameof(Program.Active)),
                FieldConfiguration.Auto(nameof(Program.YearsTilGraduation)),
                FieldConfiguration.Auto(nameof(Program.DontIncludeInNewFamilies)),
                FieldConfiguration.Auto(nameof(Program.DontShowInPortal)),
                FieldConfiguration.Auto(nameof(Program.GradeLevel))
            };
        /// <summary>
        /// ProgramID is sent with the new form's data without being a visible field.
        /// </summary>
        public override string[] NewFormAdditionalDataFields => new string[] { nameof(Program.ProgramID) };


    }
}
