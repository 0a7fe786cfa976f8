/*
 * A bulk-placement screen in which the user picks a school year, program and session, sees the
 * matching students in an embedded checkable grid, and places the selected ones into that session
 * with shared group, notes and approval settings. MAIN prefills the year. MainForm lays out the
 * fields and embeds the STUDENTS state as a subview that reloads when the year, program or session
 * changes. STUDENTS fetches rows through GetPossibleSignupsFor, and StudentsForm shows them. The
 * Signup action collects the subview rows under the "Students" key and passes them, with the
 * placement settings, to ProcessBulkSignups.
 */
using System;
using System.Collections.Generic;
using Galsanex.Common.Admin.Views;
using Galsanex.Common.Lib.Helpers;
using Galsanex.Common.Lib;

namespace Galsanex.Platform.Application.Views
{
    /// <summary>
    /// Two-state screen. MAIN holds the search fields and placement settings, and STUDENTS is the
    /// checkable grid embedded beneath them.
    /// </summary>
    public class BulkSessionSignupView : ViewConfiguration
    {
        #region DATA FIELDS

        /// <summary>
        /// ProgramID and ExtendedCareSessionID both name this property as their
        /// DynamicPropertyName, so their picklist options depend on the chosen year. MAIN fills it
        /// from the client's current term when the form opens.
        /// </summary>
        [DataField]
        [Required]
        [NiceName("Academic School Year")]
        [PicklistField(PicklistName = typeof(SuperTerm.SuperTermPickList), Mode = PicklistMode.DISPLAY)]
        public Guid? SuperTermID { get; set; }

        [DataField]
        [NiceName("Program")]
        [PicklistField(PicklistName = typeof(ProgramsInSuperTermPickList), Mode = PicklistMode.DISPLAY, DynamicPropertyName = "SuperTermID")]
        public Guid? ProgramID { get; set; }

        [DataField]
        [NiceName("Session")]
        [PicklistField(PicklistName = typeof(ExtendedCareSessionInSuperTermPickList), Mode = PicklistMode.DISPLAY, DynamicPropertyName = "SuperTermID")]
        public Guid? ExtendedCareSessionID { get; set; }

        /// <summary>
        /// This list is filtered by ExtendedCareSessionID rather than by the year, so its options
        /// follow whichever session is picked.
        /// </summary>
        [DataField]
        [NiceName("Preferred Group")]
        [PicklistField(PicklistName = typeof(ExtendedCareSessionGroupInSessionPickList), Mode = PicklistMode.DISPLAY, DynamicPropertyName = "ExtendedCareSessionID")]
        public Guid? PreferredExtendedCareSessionGroupID { get; set; }

        [DataField]
        [NiceName("Notes")]
        public string Notes { get; set; }

        /// <summary>
        /// MAIN's result does not set this value, and it is read back only by the Signup action.
        /// </summary>
        [DataField]
        [NiceName("Is Approved")]
        public bool IsApproved { get; set; }

        /// <summary>
        /// StudentID, Firstname and Lastname are per-row values for the STUDENTS grid. They are
        /// listed in StudentsForm's DataFields so they travel with each row, but none of them is
        /// shown as a column.
        /// </summary>
        [DataField]
        public Guid StudentID { get; set; }

        [DataField]
        public string Firstname { get; set; }

        [DataField]
        public string Lastname { get; set; }

        /// <summary>
        /// The name is built from the transform object's Firstname and Lastname, not from these
        /// properties. That is why both fields stay in StudentsForm's DataFields even though the
        /// grid never shows them as columns.
        /// </summary>
        [DataField]
        public string StudentName { get { return TextHelper.MakeHumanName(this.GetFromTransformObject<string>("Firstname"), this.GetFromTransformObject<string>("Lastname")); } }

        /// <summary>
        /// Shown in the grid as the second column, 100 wide.
        /// </summary>
        [DataField]
        public string Status { get; set; }


        #endregion



        /// <summary>
        /// Runs when the screen opens. The anonymous object it returns supplies initial values for
        /// the MAINFORM fields by property name.
        /// </summary>
        public StateConfiguration Main
        {
            get
            {
                return new StateConfiguration()
                {
                    Command = "MAIN",
                    LayoutCommand = "MAINFORM",
                    Method = MethodConfiguration.LambdaMethod((p) => {
                        var value = ClientSettings.CurrentSuperTerm.GetValue();
                        
                        // IgnoreDirty stops the prefilled year from marking the form as changed
                        // when it opens.
                        return new { SuperTermID = value, IgnoreDirty = true };
                    })
                };
            }
        }
        /// <summary>
        /// The STUDENTS state loaded by the subview in MainForm. The loader is named through
        /// nameof, so renaming GetPossibleSignupsFor fails at compile time instead of at run time.
        /// </summary>
        public StateConfiguration Students
        {
            get
            {
                return new StateConfiguration()
                {
                    Command = "STUDENTS",
                    LayoutCommand = "STUDENTSFORM",
                    OperatingOnTypes = new List<Type>() { typeof(ExtendedCareParticipantJoinExtendedCareSession) },
                    Method = MethodConfiguration.MethodInvoke(typeof(ExtendedCareParticipantJoinExtendedCareSession.App), nameof(ExtendedCareParticipantJoinExtendedCareSession.App.GetPossibleSignupsFor))
                };
            }
        }
        public ActionConfiguration Close
        {
            get
            {
                // MainForm's top toolbar refers to this action through nameof(Close), so the
                // property name is part of that link.
                return ActionLibrary.Close("Close", "Cancel");
            }
        }
        public ActionConfiguration Signup
        {
            get
            {
                // Selection is required and the first row is auto-selected. CausesDataChange and
                // both OperatingOnTypes entries mark this as an action that changes data for the
                // join and participant types.
                return new ActionConfiguration()
                {
                    Command = "SIGNUP",
                    Selection = SelectionConfiguration.IsRequiredAndAutoSelectFirst(),
                    Label = LabelConfiguration.TextAndIcon("Place Students in Session", "tw-icon-save"),
                    CausesDataChange = true,
                    OperatingOnTypes = new List<Type>() { typeof(ExtendedCareParticipantJoinExtendedCareSession), typeof(ExtendedCareParticipant) },
                    Method = MethodConfiguration.LambdaMethod(p => {
                        // The "Students" key matches the subview's WithPropertyName("Students") in
                        // MainForm, so renaming either one breaks the link. The list can be null
                        // when no rows came back; it is passed on unchanged.
                        var results = p.GetValueAsListOrNull<ExtendedCareBulkSignup>("Students");

                        // Missing values fall back to these defaults: session to Guid.Empty, group
                        // and notes to null, and approval to true. An absent IsApproved therefore
                        // means approved, not unapproved.
                        return ExtendedCareParticipantJoinExtendedCareSession.App.ProcessBulkSignups(results, p.GetValueOr("ExtendedCareSessionID", Guid.Empty), p.GetValueOr<Guid?>("PreferredExtendedCareSessionGroupID", null), p.GetValueOr<string>("Notes", null), p.GetValueOr<bool>("IsApproved", true));
                    })
                };
            }
        }
        #region LAYOUTS

        /// <summary>
        /// Each name in DataFields must match a data-field property above. The three field sets
        /// hold the search criteria, the placement settings and the Signup button, and the student
        /// subview is placed beneath them.
        /// </summary>
        public LayoutConfiguration MainForm
        {
            get
            {
                return new FormConfiguration
                {
                    LayoutCommand = "MAINFORM",
                    DataFields = new List<string>() { "SuperTermID", "ProgramID", "ExtendedCareSessionID", "PreferredExtendedCareSessionGroupID", "Notes", "IsApproved" },
                    Label = LabelConfiguration.TextOnly("Bulk Signup Extended Care Participants"),
                    IgnoreDirty = true,
                    TopToolbar = new List<ToolbarItemConfiguration>() { ToolbarItemConfiguration.Action(nameof(Close)) },
                    Items = new List<LayoutFieldConfiguration>()
                    {
                        new FieldSetConfiguration()
                        {
                            // The subview's data awareness lists exactly SuperTermID, ProgramID
                            // and ExtendedCareSessionID, so editing any of these three reloads the
                            // grid. The group, notes and approval fields are not in that list, so
                            // changing them leaves the grid as it is.
                            Label = LabelConfiguration.TextOnly("Search for Students and Session"),
                            Items = new List<LayoutFieldConfiguration>()
                            {
                                FieldConfiguration.Auto("SuperTermID").WithRequired(),
                                FieldConfiguration.Auto("ProgramID"),
                                FieldConfiguration.Auto("ExtendedCareSessionID")
                            }
                        }
                        ,
                        new FieldSetConfiguration()
                        {
                            Label = LabelConfiguration.TextOnly("Use these settings to place students in a session"),
                            Items = new List<LayoutFieldConfiguration>()
                            { 
                                FieldConfiguration.Auto("PreferredExtendedCareSessionGroupID"),
                                FieldConfiguration.TextBox("Notes"),
                                FieldConfiguration.CheckBox("IsApproved")
                            }
                        },
                        new FieldSetConfiguration()
                        {
                            Label = LabelConfiguration.TextOnly("Select students to place in session, then click 'Place Students in Session' "),
                            Items = new List<LayoutFieldConfiguration>()
                            {
                                FieldConfiguration.Button("Signup")                                
                            }
                        },
                        SubviewConfiguration.Simple("Students in the Academic Year and Program", typeof(BulkSessionSignupView), "STUDENTS").WithPropertyName("Students").WithDataAwareness(new DataAwareChangeConfiguration() { PropertyName = "SuperTermID,ProgramID,ExtendedCareSessionID", Type = DataAwareChangeTypeEnum.ALL_EXCEPT_AFTER_DELETE })
                    }
                };
            }
        }

        /// <summary>
        /// ListenForDataChanges is set so that this form responds to the data-awareness
        /// configuration on the MainForm subview. Without it, changing the search fields would not
        /// reload the rows.
        /// </summary>
        public LayoutConfiguration StudentsForm
        {
            get
            {
                return new FormConfiguration()
                {
                    LayoutCommand = "STUDENTSFORM",
                    DataFields = new List<string>() { "StudentID", "StudentName", "Firstname", "Lastname", "Status" },
                    IgnoreDirty = true,
                    ListenForDataChanges = true,
                    Items = new List<LayoutFieldConfiguration>()
                    {
                        new GridConfiguration()
                        {
                            // There are two visible columns, StudentName at 200 and Status at 100.
                            // The bulk check state of each row is kept under the property name
                            // "Include", which is not one of this view's DataFields.
                            ColumnSetup = new List<GridColumnConfiguration>()
                            {
                                GridColumnConfiguration.Simple("StudentName", 200),
                                GridColumnConfiguration.Simple("Status", 100)
                            },
                            IncludeBulkCheckAsPropertyName = "Include"
                        }
                    }
                };
            }
        }


        #endregion
    }
}
