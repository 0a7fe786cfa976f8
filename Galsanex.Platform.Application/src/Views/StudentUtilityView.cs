/*
 * Configures a student utility view with two tasks: creating alumni records and closing all but
 * the last open inquiry workflow state. Each state's LayoutCommand string matches the
 * LayoutCommand of one form below, and that string is the only link between them. Forms name their
 * fields and buttons by property name. Actions are reached only through those buttons and
 * toolbars. CreateAlumni supplies a single placeholder row, while CloseWorkflows loads its grid
 * rows from WorkflowState.App.
 */
using System;
using System.Collections.Generic;
using Galsanex.Common.Admin.Views;
using Galsanex.Common.Lib;

namespace Galsanex.Platform.Application.Views
{
    public class StudentUtilityView : ViewConfiguration
    {
        #region ----------- PROPERTIES ---------

        [DataField, NiceName("Find Students By")]
        public string FindStudentsBy { get; set; }

        [DataField, NiceName("Term"), PicklistField(PicklistName = typeof(Term.TermPickList), Mode = PicklistMode.Single)]
        public Guid? TermID { get; set; }

        [DataField, NiceName("Academic Year"), PicklistField(PicklistName = typeof(SuperTerm.SuperTermPickList), Mode = PicklistMode.Single)]
        public Guid? SuperTermID { get; set; }

        [DataField, NiceName("Begin Date")]
        public DateTime? BeginDate { get; set; }

        [DataField, NiceName("End Date")]
        public DateTime? EndDate { get; set; }

        [DataField]
        public Guid StudentID { get; set; }

        [DataField, NiceName("Student"), Sortable]
        public string PersonTitle { get; set; }

        [DataField, NiceName("Change Reasons")]
        public string ActiveDescription { get; set; }

        /// <summary>
        /// The getter returns the current local time on every read, and the empty setter discards
        /// any value bound back, so this field can never hold a stored date.
        /// </summary>
        [DataField]
        public DateTime CheckDate { get { return DateTime.Now; } set { } }

        [DataField]
        public bool Active { get; set; }

        ////** Alumni Creation **////

        [DataField]
        [TermJoinProgram.TermJoinProgramPickList, NiceName("Program in Term")]
        public Guid? TermJoinProgramID { get; set; }

        /// <summary>
        /// This is a non-nullable Guid, unlike the other picklist IDs here, so an unset value reads
        /// as Guid.Empty rather than null.
        /// </summary>
        [DataField]
        [MatriculationStatusLeftPickList, NiceName("Set Graduation/Attrition Status to")]
        public Guid MatriculationStatusID { get; set; }

        /// <summary>
        /// The date is held as a string, not a DateTime, and carries the ManagedDate attribute.
        /// </summary>
        [DataField, Galsanex.Common.Lib.Application.ManagedDate, NiceName("Graduation/Attrition Date")]
        public string GraduationDate { get; set; }

        [DataField, AlumnusApplicationRoleTypePicklist, NiceName("Set Alumni Type To")]
        public Guid? ApplicationRoleTypeID { get; set; }

        [DataField, NiceName("Optional Admission Detail Reason")]
        public string Reason { get; set; }

        ////** END **////

        ////** Inquiry Management **////

        [DataField, NiceName("Inquiry Name")]
        public string ParentTitle { get; set; }

        [DataField]
        public Guid WorkflowStateID { get; set; }

        [DataField, NiceName("Workflow")]
        public string WorkflowTitle { get; set; }

        ////** END **////

        [DataField, PicklistField(PicklistName = typeof(ClassOf.ClassOfPickList), Mode = PicklistMode.Single)]
        public Guid? ClassOfID { get; set; }

        #endregion  //END PROPERTIES

        #region ----------- STATES -----------

        public StateConfiguration CreateAlumni
        {
            get
            {
                StateConfiguration state = new StateConfiguration();
                state.Command = "CREATEALUMNI";
                state.LayoutCommand = "CREATEALUMNIFORM";
                // The lambda ignores its parameters and yields exactly one row, whose only member
                // is Item1 = true; no student data is loaded for the alumni form.
                state.Method = MethodConfiguration.LambdaMethod(p =>
                {
                    return new List<object> { new { Item1 = true } };
                });

                return state;
            }
        }

        public StateConfiguration CloseWorkflows
        {
            get
            {
                StateConfiguration state = new StateConfiguration();
                state.Command = "CLOSEWORKFLOWS";
                state.LayoutCommand = "CLOSEWORKFLOWSFORM";
                // The target method is named by a string, so renaming
                // GetAllButLastOpenInquiryWorkflowStates breaks this state at run time rather than
                // at compile time.
                state.Method = MethodConfiguration.MethodInvoke(typeof(WorkflowState.App), "GetAllButLastOpenInquiryWorkflowStates");

                return state;
            }
        }
        #endregion

        #region ---------- ACTIONS -----------

        public ActionConfiguration DoCreateAlumni
        {
            get
            {
                ActionConfiguration action = new ActionConfiguration();

                action.Command = "DOCREATEALUMNI";
                action.Label = LabelConfiguration.TextAndIcon("Create Alumni", "tw-icon-save");
                // The CreateFor method is bound by name. The selection rule requires a selected
                // row and picks the first one automatically, which here is the single row yielded
                // by the CreateAlumni state.
                action.Method = MethodConfiguration.MethodInvoke(typeof(Alumnus.App), "CreateFor");
                action.Selection = SelectionConfiguration.IsRequiredAndAutoSelectFirst();

                return action;
            }
        }

        public ActionConfiguration DoCloseWorkflowStates
        {
            get
            {
                ActionConfiguration action = new ActionConfiguration();
                action.Command = "DOCLOSEWORKFLOWSTATES";
                action.Label = LabelConfiguration.TextAndIcon("Close Workflows!", "tw-icon-save");
                action.Method = MethodConfiguration.MethodInvoke(typeof(WorkflowState.App), "CloseAllButLastForInquiry");
                // Refresh is set only on this action, not on DoCreateAlumni.
                action.Refresh = true;

                return action;
            }
        }

        public ActionConfiguration Close
        {
            get
            {
                return ActionLibrary.Close("Close", "Cancel");
            }
        }

        #endregion

        #region ---------- FORMS ---------

        public LayoutConfiguration CreateAlumniForm
        {
            get
            {
                FormConfiguration form = new FormConfiguration();
                form.LayoutCommand = "CREATEALUMNIFORM";
                // ClassOfID is listed here and placed on the form even though no NiceName is
                // declared on it. Every other alumni field this form shows has one.
                form.DataFields = new List<string> { "TermJoinProgramID", "MatriculationStatusID", "GraduationDate", "ApplicationRoleTypeID", "ClassOfID", "Reason" };
                form.Label = LabelConfiguration.TextOnly("Create Alumni");
                // Because IgnoreDirty is set, the form does not treat its edited fields as unsaved
                // changes.
                form.IgnoreDirty = true;
                form.TopToolbar = new List<ToolbarItemConfiguration>
                {
                    ToolbarItemConfiguration.Action("Close")
                };
                // Fields are laid out in this order, which differs from the DataFields order. The
                // button refers to the DoCreateAlumni property by its name.
                form.Items = new List<LayoutFieldConfiguration>
                {
                    FieldConfiguration.Auto("TermJoinProgramID"),
                    FieldConfiguration.Auto("GraduationDate"),
                    FieldConfiguration.Auto("MatriculationStatusID"),
                    FieldConfiguration.Auto("Reason"),
                    FieldConfiguration.Auto("ApplicationRoleTypeID"),
                    FieldConfiguration.Auto("ClassOfID"),
                    FieldConfiguration.Button("DoCreateAlumni"),
                };

                return form;
            }
        }

        public LayoutConfiguration CloseWorkflowsForm
        {
            get
            {
                FormConfiguration form = new FormConfiguration();
                form.LayoutCommand = "CLOSEWORKFLOWSFORM";
                form.Label = LabelConfiguration.TextOnly("Close All But Last Inquiry Workflow");
                // WorkflowStateID is bound but not shown as a grid column, so it travels with each
                // row without being displayed.
                form.DataFields = new List<string> { "ParentTitle", "WorkflowStateID", "WorkflowTitle" };
                // Toolbar entries name the action properties DoCloseWorkflowStates and Close by
                // their exact property names.
                form.TopToolbar = new List<ToolbarItemConfiguration>
                {
                    ToolbarItemConfiguration.Action("DoCloseWorkflowStates"),
                    ToolbarItemConfiguration.Action("Close")
                };
                form.Items = new List<LayoutFieldConfiguration>
                {
                    new GridConfiguration
                    {
                        ColumnSetup = new List<GridColumnConfiguration>
                        {
                            GridColumnConfiguration.Simple("ParentTitle", 200),
                            GridColumnConfiguration.Simple("WorkflowTitle", 200)
                        }
                    }
                };
                form.BottomToolbar = new List<ToolbarItemConfiguration>
                {
                      PagingConfiguration.DefaultOn
                };

                return form;
            }
        }

        #endregion
        
    }

}
