/*
 * Builds the Admission view's configurations for working with admissions from a term or from an
 * inquiry. Each variant starts from one of the CRUD view's base configurations (New, NewForm,
 * Edit, EditForm, Delete, Grid or GridForm), passes it through RunAdjustment, and then reshapes
 * it. A state pairs with its form by sharing a LayoutCommand string; for example, EditForInquiry
 * and EditForInquiryForm both use EDITFORINQUIRYFORM. The inquiry grid routes its context menu,
 * double-click and toolbar to the ForInquiry variants. The lower part defines the grid columns,
 * sort, titles and field lists that the base configurations are built from.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using System.Web.UI;
using Galsanex.Common.Lib;
using Galsanex.Common.Admin.Views;
using Galsanex.Common.Lib.Linq;

namespace Galsanex.Platform.Application.Views
{
    public partial class AdmissionView : CrudViewBaseSimple<Admission, Admission.Full, Admission.App, Data.tw_Admission, Guid>
    {
        #region New For Term
        /// <summary>
        /// New-admission form for use under a term. It is the standard new form, minus the term
        /// picker and with a header template added.
        /// </summary>
        public virtual LayoutConfiguration NewForTermForm
        {
            get
            {
                var addOn = new ParameterMap("AdmissionTitle", "AdmissionTitle");

                var a = RunAdjustment(NewForm);

                a.LayoutCommand = "NEWFORTERMFORM";
                // The term comes from the surrounding context, so the form does not show a picker
                // for it.
                a.Items.RemoveBy("AdmittedTermID");
                a.Label.Text = "Add Admission to Term";
                // Inserting at index 0 puts the header template above every other field.
                a.Items.InsertAt<LayoutFieldConfiguration>(0, FieldConfiguration.TemplateField("NewForTermTemplate"));

                // Replaces the item whose PropertyName is AdmissionID with an anchored fieldset
                // holding the same field at Anchor95 size. This lets the user pick an existing
                // admission or enter a new one.
                a.Items.ReplaceBy(x => x.PropertyName == "AdmissionID", new FieldSetConfiguration
                {
                    Label = LabelConfiguration.TextOnly("Find an existing Admission or create a new one..."),
                    Layout = FieldSetLayout.Anchor,
                    Items = new List<LayoutFieldConfiguration>
                    {
                        FieldConfiguration.Auto("AdmissionID").WithSize(SizeConfiguration.Anchor95)
                    }
                });
                
                // Renames the SaveNewAndContinue button to SaveNewAndNew, then makes Enter trigger
                // that same button.
                a.TopToolbar.ChangePropertyName("SaveNewAndContinue", "SaveNewAndNew");
                a.TopToolbar.SetEnter("SaveNewAndNew");
                // Focus is chosen last, after the removal, insertion and replacement above, so it
                // reflects the final item list.
                a.FocusPropertyName = FirstFocusableField(a.Items);

                return a;
            }
        }

        #endregion

        #region Edit For Term
        /// <summary>
        /// Edit state that opens the term-scoped edit form through the shared EDITFORTERMFORM
        /// layout command.
        /// </summary>
        public virtual StateConfiguration EditForTerm
        {
            get
            {
                var a = RunAdjustment(Edit);

                a.Command = "EDITFORTERM";
                a.LayoutCommand = "EDITFORTERMFORM";
                // Passing null text leaves only the edit icon on the label.
                a.Label = LabelConfiguration.TextAndIcon(null, "tw-icon-edit");

                return a;
            }
        }

        public virtual LayoutConfiguration EditForTermForm 
        { 
            get
            {
                var a = RunAdjustment(EditForm);
                a.LayoutCommand = "EDITFORTERMFORM";
                // As in the new form, the term field is dropped because the term comes from the
                // context.
                a.Items.RemoveBy("AdmittedTermID");

                MarkFirstFocusField(a.Items);

                return a;
            }
        }

        /// <summary>
        /// Delete action under its own command. It is labelled Remove, because here it detaches the
        /// admission from the term context.
        /// </summary>
        public virtual ActionConfiguration DeleteForTerm
        {
            get
            {
                var a = RunAdjustment(Delete);
                a.Command = "DELETEFORTERM";
                a.Label.Text = "Remove";

                return a;
            }
        }
        #endregion

        #region For Inquiry

        /// <summary>
        /// Grid state listing the admissions of one inquiry.
        /// </summary>
        public virtual StateConfiguration ForInquiry
        {
            get
            {
                var a = RunAdjustment(Grid);

                a.Command = "FORINQUIRY";
                a.LayoutCommand = "FORINQUIRYFORM";
                // Rows come from Admission.App.GetByInquiryID rather than the default grid query.
                a.Method = MethodConfiguration.MethodInvoke(typeof(Admission.App), "GetByInquiryID");
                // Ties the grid to the InquiryID property of the item it is operating on.
                a.OperatingOnTypeMatchPropertyName = "InquiryID";

                return a;
            }
        }

        /// <summary>
        /// Grid layout for the inquiry list. Every grid item has its menus, double-click and
        /// toolbar retargeted to the ForInquiry commands.
        /// </summary>
        public virtual LayoutConfiguration ForInquiryForm
        {
            get
            {
                var a = RunAdjustment(GridForm);
                a.LayoutCommand = "FORINQUIRYFORM";

                a.Items.ChangeBy(x => x is GridConfiguration, x => 
                {
                    var grid = x as GridConfiguration;
                    // Drops the InquiryTitle column because every row belongs to the same inquiry.
                    grid.ColumnSetup.RemoveBy("InquiryTitle");
                    grid.ContextMenu.ChangeBy(y => y.PropertyName == "Delete", y => 
                        {
                            // The stock Delete menu entry is turned into DeleteForInquiry, titled
                            // Remove.
                            y.PropertyName = "DeleteForInquiry";
                            y.Title = "Remove";
                            return y;
                        });
                    grid.DoubleClickPropertyName = "EditForInquiry";
                    // Adds an EditForInquiry entry right after Edit. The ChangeBy below still
                    // matches only the original Edit entry, because the new entry's PropertyName
                    // is EditForInquiry.
                    grid.ContextMenu.InsertAfter(y => y.PropertyName == "Edit", new ContextMenuConfiguration
                    {
                        PropertyName = "EditForInquiry",
                        Title = "Edit "
                    });
                    grid.ContextMenu.ChangeBy(y => y.PropertyName == "Edit", y =>
                    {
                        y.Title = "Edit Relationship to ";
                        return y;
                    });
                    return grid; 
                });
                // Points the toolbar's New button at the inquiry-scoped new state, which pre-fills
                // the inquiry.
                a.TopToolbar.ChangePropertyName("New", "NewForInquiry");

                // A sort already set on the layout is kept; AdjustGridSort runs only when none is
                // set.
                if (a.InitialSort == null) AdjustGridSort(a);

                a.TopToolbar.ChangePropertyName("Delete", "DeleteForInquiry");
                a.Label = LabelConfiguration.TextOnly("Admissions");
                
                // The null check is needed because some grid forms have no bottom toolbar; when it
                // exists, its Tree button is removed.
                if (a.BottomToolbar != null) a.BottomToolbar.RemoveBy("Tree");

                a.FocusPropertyName = FirstFocusableField(a.Items);

                return a;
            }
        }
        #endregion

        #region New For Inquiry

        /// <summary>
        /// Handlebars-style header. The with block reads InquiryType from the __view context
        /// object.
        /// </summary>
        [TemplateField]
        public string NewForInquiryTemplate { get { return @"<div class='tw-info-header'>Add Admission to Inquiry <b>{{#with __view}}{{InquiryType}}{{/with}}</b></div>" ; } }

        public virtual StateConfiguration NewForInquiry
        {
            get
            {
                var a = RunAdjustment(New);

                a.Command = "NEWFORINQUIRY";
                a.LayoutCommand = "NEWFORINQUIRYFORM";
                a.Label = LabelConfiguration.TextAndIcon(null, "tw-icon-addnew");

                return a;
            }
        }

        /// <summary>
        /// Mirror of NewForTermForm for inquiries. It removes InquiryID instead of AdmittedTermID
        /// and uses the inquiry header template.
        /// </summary>
        public virtual LayoutConfiguration NewForInquiryForm
        {
            get
            {
                var addOn = new ParameterMap("AdmissionTitle", "AdmissionTitle");

                var a = RunAdjustment(NewForm);

                a.LayoutCommand = "NEWFORINQUIRYFORM";
                // InquiryID is supplied by the parent inquiry, so its picker is not shown.
                a.Items.RemoveBy("InquiryID");
                a.Label.Text = "Add Admission to Inquiry";
                a.Items.InsertAt<LayoutFieldConfiguration>(0, FieldConfiguration.TemplateField("NewForInquiryTemplate"));

                // Same AdmissionID fieldset replacement as in the term form.
                a.Items.ReplaceBy(x => x.PropertyName == "AdmissionID", new FieldSetConfiguration
                {
                    Label = LabelConfiguration.TextOnly("Find an existing Admission or create a new one..."),
                    Layout = FieldSetLayout.Anchor,
                    Items = new List<LayoutFieldConfiguration>
                    {
                        FieldConfiguration.Auto("AdmissionID").WithSize(SizeConfiguration.Anchor95)
                    }
                });
                
                a.TopToolbar.ChangePropertyName("SaveNewAndContinue", "SaveNewAndNew");
                a.TopToolbar.SetEnter("SaveNewAndNew");
                a.FocusPropertyName = FirstFocusableField(a.Items);

                return a;
            }
        }
        #endregion

        #region Edit For Inquiry
        public virtual StateConfiguration EditForInquiry
        {
            get
            {
                var a = RunAdjustment(Edit);

                a.Command = "EDITFORINQUIRY";
                a.LayoutCommand = "EDITFORINQUIRYFORM";
                a.Label = LabelConfiguration.TextAndIcon(null, "tw-icon-edit");

                return a;
            }
        }

        public virtual LayoutConfiguration EditForInquiryForm 
        { 
            get
            {
                var a = RunAdjustment(EditForm);
                a.LayoutCommand = "EDITFORINQUIRYFORM";
                // The inquiry is fixed by the context, so it is not editable here.
                a.Items.RemoveBy("InquiryID");

                MarkFirstFocusField(a.Items);

                return a;
            }
        }

        public virtual ActionConfiguration DeleteForInquiry
        {
            get
            {
                var a = RunAdjustment(Delete);
                a.Command = "DELETEFORINQUIRY";
                a.Label.Text = "Remove";

                return a;
            }
        }
        #endregion

        /// <summary>
        /// ID columns are paired with their title columns. Each ID column gets 0, while most titles
        /// get 120.
        /// </summary>
        public override List<GridColumnConfiguration> GridColumns { get { return new FastColumnList
        {
            { "AdmissionID", 0 },
            { "StudentTitle", 120 },
            { "StudentID", 0 },
            { "AdmittedProgramTitle", 120 },
            { "AdmittedProgramID", 0 },
            { "AdmittedDate", 120 },
            { "AdmittedTermTitle", 120 },
            { "AdmittedTermID", 0 },
            { "ClassOfTitle", 120 },
            { "ClassOfID", 0 },
            { "GraduationDate", 120 },
            { "IncludeInRankings", 153 },
            { "TranscriptNotes", 120 },
        }; } }

        public override string GridLabelText { get { return "Admissions"; } }
        /// <summary>
        /// Default ordering is by student name, A to Z; ForInquiryForm applies AdjustGridSort only
        /// when its layout has no sort.
        /// </summary>
        public override SortBy GridInitialSort { get { return new SortBy { PropertyName = "StudentTitle", Direction = SortDirection.Ascending }; } }

        #region Edit Form

        public override string EditFormTitle { get { return "Edit Admission" ; } }

        /// <summary>
        /// The edit form reuses the new-form items, or OverrideNewFormItems when that is set. It
        /// then appends a tab panel of related subviews, so edit and new stay in step for the
        /// shared fields.
        /// </summary>
        public override List<LayoutFieldConfiguration> EditFormFields { get 
        {
            var x = OverrideNewFormItems ?? AdjustNewFormItems(NewFormFields);

            // The Notes and Documents subviews map AdmissionID and SystemClassID to ParentID and
            // ParentSystemClassID, letting their generic FORPARENT mode find this admission. The
            // Inquiries tab maps AdmissionID to UseExistingAdmissionID.
            x.Add(new TabConfiguration { Size = SizeConfiguration.Anchor95AndHeight(400), Items = new List<LayoutFieldConfiguration>
                {
                    SubviewConfiguration.SimpleAsFit("Notes", typeof(NoteView), "FORPARENT").WithMap("AdmissionID", "ParentID", "SystemClassID", "ParentSystemClassID"),
                    SubviewConfiguration.SimpleAsFit("Documents", typeof(DocumentJoinView), "FORPARENT").WithMap("AdmissionID", "ParentID", "SystemClassID", "ParentSystemClassID"),
                    SubviewConfiguration.SimpleAsFit("Admission Details", typeof(AdmissionDetailView), "FORADMISSION"),
                    SubviewConfiguration.SimpleAsFit("Admission Logs", typeof(AdmissionLogView), "FORADMISSION"),
                    SubviewConfiguration.SimpleAsFit("Enrollments", typeof(EnrollmentView), "FORADMISSION"),
                    SubviewConfiguration.SimpleAsFit("Inquiries using for Use Existing Admission", typeof(InquiryView), "FORADMISSION").WithMap("AdmissionID", "UseExistingAdmissionID"),
                    SubviewConfiguration.SimpleAsFit("Leads", typeof(LeadView), "FORADMISSION"),
                    GetModifiableTab("AdmissionID"),
                }});

            return x; 
        } }

        public override string[] EditFormAdditionalDataFields
        {
            get
            {
                // Starts from the new form's extra fields, then adds the audit and title fields.
                var result = NewFormAdditionalDataFields.ToList();
                // Each Contains check stops duplicates when a subclass's
                // NewFormAdditionalDataFields already lists the name. With the three fields shown
                // below, the result has 16 entries.
                if (!result.Contains("Created")) result.Add("Created");
                if (!result.Contains("CreatedBy")) result.Add("CreatedBy");
                if (!result.Contains("Modified")) result.Add("Modified");
                if (!result.Contains("ModifiedBy")) result.Add("ModifiedBy");
                if (!result.Contains("StudentTitle")) result.Add("StudentTitle");
                if (!result.Contains("InquiryTitle")) result.Add("InquiryTitle");
                if (!result.Contains("AdmittedProgramTitle")) result.Add("AdmittedProgramTitle");
                if (!result.Contains("AdmittedTermTitle")) result.Add("AdmittedTermTitle");
                if (!result.Contains("DefaultCreditTypeTitle")) result.Add("DefaultCreditTypeTitle");
                if (!result.Contains("ClassOfTitle")) result.Add("ClassOfTitle");
                if (!result.Contains("SchoolDistrictTitle")) result.Add("SchoolDistrictTitle");
                if (!result.Contains("DiplomaTypeTitle")) result.Add("DiplomaTypeTitle");
                if (!result.Contains("GraduationProgramOfStudyTitle")) result.Add("GraduationProgramOfStudyTitle");

                return result.ToArray();
            }
        }
        #endregion

        #region New Form

        public override string NewFormTitle { get {return "Add Admission";}}
        /// <summary>
        /// Fields shared by both forms. EditFormFields builds on this list, so any change here also
        /// changes the edit form.
        /// </summary>
        public override List<LayoutFieldConfiguration> NewFormFields { get { return new List<LayoutFieldConfiguration> {
            FieldConfiguration.Auto("StudentID"),
            FieldConfiguration.Auto("InquiryID"),
            FieldConfiguration.Auto("AdmittedProgramID"),
            FieldConfiguration.Auto("AdmittedDate"),
            FieldConfiguration.Auto("AdmittedTermID"),
            FieldConfiguration.Auto("DefaultCreditTypeID"),
            FieldConfiguration.Auto("ClassOfID"),
            FieldConfiguration.Auto("GraduationDate"),
            FieldConfiguration.Auto("TranscriptNotes"),
            FieldConfiguration.Auto("IncludeInRankings"),
            FieldConfiguration.Auto("SchoolDistrictID"),
            FieldConfiguration.Auto("CumulativeGPA"),
            FieldConfiguration.Auto("CumulativeGPALastUpdated"),
            FieldConfiguration.Auto("ClassRank"),
            FieldConfiguration.Auto("ClassRankLastUpdated"),
            FieldConfiguration.Auto("ProgramTitleOverride"),
            FieldConfiguration.Auto("CoreRequirementNote"),
            FieldConfiguration.Auto("DiplomaTypeID"),
            FieldConfiguration.Auto("GraduationProgramOfStudyID"),
        }; } }

        /// <summary>
        /// AdmissionID and SystemClassID are also the values the Notes and Documents subviews map
        /// from.
        /// </summary>
        public override string[] NewFormAdditionalDataFields { get { return new string[] { "AdmissionID", "ParentView", "SystemClassID" }; } }
        #endregion
    }
}
