/*
 * Defines an admin view that moves existing enrollments from one program to another within a
 * single term. The MAIN state seeds the term, current program and target program, and renders
 * MAINFORM. MAINFORM embeds this same view's ENROLLMENTS state as a subview, which loads rows
 * through Enrollment.App.GetByTermAndProgramForChangeProgram and shows them in ENROLLMENTSFORM, a
 * grid with a bulk checkbox. The SAVE action reads the checked rows back out of the posted
 * "Enrollments" parameter, collects their EnrollmentID values, and passes them with
 * ChangeToProgramID to Enrollment.App.ChangePrograms. The command and layout strings must match
 * across these members, because that is how states, forms and subviews find one another.
 */
using System;
using System.Collections.Generic;

using Galsanex.Common.Admin;
using Galsanex.Common.Admin.Views;
using Galsanex.Common.Lib;
using Galsanex.Common.Lib.Application;
using Galsanex.Common.Lib.Linq;
using Galsanex.Common.Lib.Validation;
using Galsanex.Platform.Application.ClientSettings;

namespace Galsanex.Platform.Application.Views
{
    public class ChangeProgramView : ViewConfiguration
    {
        [DataField]
        [NiceName("Term")]
        [Term.TermPickList]
        public Guid TermID { get; set; }

        /// <summary>
        /// The picklist takes TermID as its dynamic property, so the program choices follow
        /// whichever term is selected; ChangeToProgramID below uses the same picklist and key.
        /// </summary>
        [DataField]
        [NiceName("Currently in Program")]
        [PicklistField(PicklistName = typeof(ProgramsInTermPickList), Mode = PicklistMode.UsingPicklistView, DynamicPropertyName = "TermID")]
        public Guid ProgramID { get; set; }

        [DataField]
        [NiceName("Change to Program")]
        [PicklistField(PicklistName = typeof(ProgramsInTermPickList), Mode = PicklistMode.UsingPicklistView, DynamicPropertyName = "TermID")]
        public Guid ChangeToProgramID { get; set; }

        [DataField]
        [NiceName("Name")]
        public string SearchName { get; set; }



        /// <summary>
        /// Not shown as a grid column, but listed in the grid's data fields so that each posted row
        /// carries the id that Save reads.
        /// </summary>
        [DataField]
        public Guid EnrollmentID { get; set; }

        /// <summary>
        /// Marked sortable because EnrollmentsForm uses it as the initial sort.
        /// </summary>
        [DataField]
        [NiceName("Enrollee")]
        [Sortable]
        public string AdmissionPersonTitle { get; set; }

        /// <summary>
        /// The getter always returns an empty array and the setter discards the value, so the
        /// grid's posted rows are never stored here. Save reads them from the parameter dictionary
        /// instead.
        /// </summary>
        [DataField]
        public object[] Enrollments
        {
            get { return new object[0]; }
            set { }
        }

        public StateConfiguration Main
        {
            get
            {
                StateConfiguration state = new StateConfiguration();
                state.Command = "MAIN";
                state.LayoutCommand = "MAINFORM";

                state.Label = LabelConfiguration.TextOnly("Change Programs");

                // Absent parameters fall back to defaults: TermID uses the client's working term,
                // and both program ids use null. An anonymous object inside a one-element list
                // carries the three values as the state's parameters.
                state.Method = MethodConfiguration.LambdaMethod(p =>
                {
                    List<Object> stateParameters = new List<object>();
                    stateParameters.Add(new
                    {
                        TermID = p.GetValueOr<Guid?>("TermID", ClientSettings.WorkingTerm.GetValue()),
                        ProgramID = p.GetValueOr<Guid?>("ProgramID", null),
                        ChangeToProgramID = p.GetValueOr<Guid?>("ChangeToProgramID", null)
                    });

                    return stateParameters;
                });
                return state;
            }
        }

        public StateConfiguration EnrollmentsState
        {
            get
            {
                // Loads the enrollment rows for the subview, with ENROLLMENTSFORM as its layout;
                // the layout string must match EnrollmentsForm.LayoutCommand.
                StateConfiguration state = new StateConfiguration
                {
                    Command = "ENROLLMENTS",
                    LayoutCommand = "ENROLLMENTSFORM",
                    Method =
                        MethodConfiguration.MethodInvoke(typeof (Enrollment.App), "GetByTermAndProgramForChangeProgram"),
                    OperatingOnTypes = new List<Type> {typeof (Enrollment)}
                };
                return state;
            }
        }

        public ActionConfiguration Close
        {
            // Closes the view; the second argument is the label text for the cancel button.
            get { return ActionLibrary.Close("Close", "Cancel"); }
        }

        public ActionConfiguration Save
        {
            get
            {
                ActionConfiguration action = new ActionConfiguration();
                action.Command = "SAVE";
                action.IncludeSelectionDataOnRefresh = true;
                action.Method = MethodConfiguration.LambdaMethod(p =>
                {
                    // "Enrollments" normally arrives as an array of row dictionaries, one for each
                    // grid row.
                    var enrollmentParams = p.GetValueOr<Object[]>("Enrollments", null);

                    if (enrollmentParams == null || enrollmentParams.Length == 0)
                    {
                        // When there is no array or it is empty, the value is read again as a
                        // single dictionary and wrapped in a one-element array. Any exception from
                        // this second read is swallowed, so an empty array stays empty and later
                        // fails the "check at least one" test.
                        try
                        {
                            ParameterDictionary enrollmentsDictionary = p.GetValueOr<ParameterDictionary>("Enrollments", null);
                            enrollmentParams = new Object[]{enrollmentsDictionary};
                        }catch{}
                    }

                    // Reached only when both reads produced nothing at all.
                    if (enrollmentParams == null)
                        throw new Exception("Enrollments array was not found!");
                    
                    // The target program is checked before any rows are examined, so a missing
                    // target fails even when rows are checked.
                    Guid? programID = p.GetValueOr<Guid?>("ChangeToProgramID", null);
                    if (programID == null)
                        throw new Exception("Please provide the Program to change these enrollments into.");

                    List<Guid> enrollments = new List<Guid>();
                    // Only rows whose "Include" flag is true are collected. That key is the
                    // bulk-check property configured on the grid. A checked row without an
                    // EnrollmentID aborts the whole save rather than being skipped.
                    foreach (var param in enrollmentParams)
                    {
                        ParameterDictionary enrollmentParam = new ParameterDictionary(param);
                        bool included = enrollmentParam.GetValueOr("Include", false);
                        if (included)
                        {
                            Guid? n = enrollmentParam.GetValueOr<Guid?>("EnrollmentID", null);
                            if (n == null)
                                throw new Exception("An EnrollmentID was null! Please contact tech support!");

                            enrollments.Add(n.Value);
                        }
                    }

                    // For example, three posted rows with none checked yield an empty list, and
                    // the save stops here before calling ChangePrograms.
                    if (enrollments.Count == 0)
                        throw new Exception("Please check at least one enrollment!");

                    // All checked enrollments move to the single target program in one call. The
                    // returned result is passed back as the action's outcome.
                    var result = Enrollment.App.ChangePrograms(programID.Value, enrollments);
                    
                    // A failed result keeps whatever message ChangePrograms set, and only a
                    // success gets the fixed text.
                    if (result.WasSuccessful)
                        result.Message = "The enrollments' programs were changed successfully!";

                    return result;
                });
                action.Label = LabelConfiguration.TextAndIcon("Change Programs", "tw-icon-save");
                // Save requires a selection, and the first row is picked automatically; after
                // saving, the dirty flag is reset and the view refreshes.
                action.Selection = SelectionConfiguration.IsRequiredAndAutoSelectFirst();
                action.ResetDirty = true;
                action.Refresh = true;
                return action;
            }
        }

        public LayoutConfiguration MainForm
        {
            get
            {
                FormConfiguration form = new FormConfiguration();
                form.LayoutCommand = "MAINFORM";
                // "Enrollments" is listed so that the subview's rows are posted with the form and
                // reach Save.
                form.DataFields = new List<string> { "TermID", "ProgramID", "ChangeToProgramID", "Enrollments" };
                form.IgnoreDirty = true;
                form.Label = LabelConfiguration.TextOnly("Change Program");
                form.TopToolbar = new List<ToolbarItemConfiguration>
                                  {
                                      ToolbarItemConfiguration.Action("Close")
                                  };
                // The advisory text comes first, then the three pickers, then the enrollments
                // subview and the Save button. The subview calls this same view type's ENROLLMENTS
                // command, binds its rows to the "Enrollments" property, and has an Update
                // data-awareness on ProgramID.
                form.Items = new List<LayoutFieldConfiguration>
                             {
                                 FieldConfiguration.TemplateField(@"<p class=""tw-assessment-note alert alert-info""><span class=""text-danger"">ADVISORY:</span> This utility is for changing the program of a student in the same term (e.g., changing a student already enrolled in the fall term from Sneezewort Kindergarten to Azalea Kindergarten, or from 3rd grade to 2nd grade, etc.). The Change Program utility is most useful in cases when a student is accidentally placed in the wrong program and needs to have their program adjusted. This utility is <strong>NOT</strong> for re-enrolling students into the next term; use the re-enrollment tool for that, which can be found in Students > Other > Re-enrollment Tool.</p>"),
                                 FieldConfiguration.Auto("TermID"),
                                 FieldConfiguration.Auto("ProgramID"),
                                 FieldConfiguration.Auto("ChangeToProgramID"),
                                 SubviewConfiguration.SimpleAsFit("Enrollments", typeof (ChangeProgramView), "ENROLLMENTS").WithPropertyName("Enrollments").WithDataAwareness(new DataAwareChangeConfiguration
                                 {
                                     PropertyName = "ProgramID",
                                     Type = DataAwareChangeTypeEnum.Update
                                 }),
                                 FieldConfiguration.Button("Save")
                             };

                return form;
            }
        }

        public LayoutConfiguration EnrollmentsForm
        {
            get
            {
                FormConfiguration gridForm = new FormConfiguration();
                gridForm.LayoutCommand = "ENROLLMENTSFORM";
                // EnrollmentID is a data field with no column, so it travels with each row without
                // being displayed.
                gridForm.DataFields = new List<string> { "AdmissionPersonTitle", "EnrollmentID" };
                gridForm.InitialSort = new SortBy
                {
                    PropertyName = "AdmissionPersonTitle",
                };
                gridForm.Items = new List<LayoutFieldConfiguration>
                                 {
                                     new GridConfiguration
                                     {
                                         // IncludeBulkCheckAsPropertyName adds a checkbox column
                                         // whose value is posted as "Include", the key Save tests
                                         // for each row.
                                         ColumnSetup = new List<GridColumnConfiguration>
                                                       {
                                                           GridColumnConfiguration.Simple("AdmissionPersonTitle", 300)
                                                       },
                                                       IncludeBulkCheckAsPropertyName = "Include"
                                     }
                                 };
                return gridForm;
            }
        }
    }
}
