/*
 * Part of LeadView that declares the lead actions (reactivate, set status, change program, change
 * academic year, refresh) and several form layouts built around a lead record. Each action is an
 * ActionConfiguration. Its Method is either a lambda that reads named values from the parameter
 * bag p, or a MethodInvoke that names a method on Lead.App by string. Layouts are
 * FormConfiguration objects: DataFields lists the record values the form needs, and Items holds
 * nested containers, buttons, templates and subviews. Toolbars and templates refer back to actions
 * and properties by name, and the two summary forms reuse the data fields of the adjusted
 * EditForm.
 */
using System;
using System.Collections.Generic;
using System.Web;
using static Galsanex.Common.Lib.Extension;
using Galsanex.Common.Lib;
using Galsanex.Common.Lib.Validation;
using Galsanex.Common.Admin.Views;
using static Galsanex.Common.Admin.Views.Fast.Fields;
using Galsanex.Platform.Application.Data;

namespace Galsanex.Platform.Application.Views
{
    public partial class LeadView : CrudViewBaseSimple<Lead, Lead.Full, Lead.App, tw_Lead, Guid>
    {
        #region Actions

        /// <summary>
        /// Reactivate acts only on a LeadPhaseView selection. It requires a selection and
        /// auto-selects the first row. After it runs, the form is closed and its dirty state is
        /// reset, because CausesDataChange marks the record as altered on the server.
        /// </summary>
        public ActionConfiguration Reactivate
        {
            get
            {
                // The getter builds a new ActionConfiguration on every read, so changing the
                // returned object does not affect later reads.
                return new ActionConfiguration()
                {
                    Command = "REACTIVATE",
                    Label = LabelConfiguration.TextAndIcon("Reactivate", "tw-icon-activate"),
                    CausesDataChange = true,
                    OperatingOnTypes = new List<Type>() { typeof(LeadPhaseView) },
                    ResetDirty = true,
                    Close = true,
                    Selection = SelectionConfiguration.IsRequiredAndAutoSelectFirst(),
                    Method = MethodConfiguration.LambdaMethod((p) =>
                    {
                        // PrimaryKeyID is read first, with the LeadID lookup as its fallback. If
                        // neither is present, an exception is thrown before any data is touched.
                        // For example, if p holds only LeadID = X, the inner call yields X, the
                        // outer call falls back to X, and leadID is X.
                        Guid? leadID = p.GetValueOr<Guid?>("PrimaryKeyID", p.GetValueOr<Guid?>("LeadID", null))
                            ?? throw new Exception("A LeadID/PrimaryKeyID was not provided!");
                        // The id is passed to Lead.App.Reactive, and its return value becomes the
                        // action's result.
                        return Lead.App.Reactive(leadID.Value);
                    })
                };
            }
        }

        /// <summary>
        /// SetNewStatus can be started from a LeadPhaseView or a Lead selection. It moves the lead
        /// into the chosen status and then, optionally, into a second status straight afterwards.
        /// </summary>
        public ActionConfiguration SetNewStatus
        {
            get
            {
                return new ActionConfiguration()
                {
                    Command = "SETNEWSTATUS",
                    Label = LabelConfiguration.TextAndIcon("Set Status", "tw-icon-mark-complete"),
                    CausesDataChange = true,
                    ResetDirty = true,
                    Close = true,
                    OperatingOnTypes = new List<Type>() { typeof(LeadPhaseView), typeof(Lead) },
                    Selection = SelectionConfiguration.IsRequiredAndAutoSelectFirst(),
                    Method = MethodConfiguration.LambdaMethod((p) =>
                    {
                        // The id lookup is the same as in Reactivate: PrimaryKeyID first, then
                        // LeadID, and an exception if both are missing.
                        Guid? leadID = p.GetValueOr<Guid?>("PrimaryKeyID", p.GetValueOr<Guid?>("LeadID", null))
                            ?? throw new Exception("A LeadID/PrimaryKeyID was not provided!");
                        // Both cancel flags default to false when absent. CancelRemaining applies
                        // only to the first move and CancelRemainingNext only to the follow-up
                        // move.
                        var cancelRemaining = p.GetValueOr<bool>("CancelRemaining", false);
                        var cancelRemainingnNext = p.GetValueOr<bool>("CancelRemainingNext", false);
                        // The validation result is only returned as-is on the early exit below.
                        // Otherwise it is replaced by the result of MoveLeadIntoStatus.
                        var validationResults = ValidationResultCollection.Success;
                        var choiceid = p.GetValueOr<Guid?>("StatusChoiceID", null);
                        // A missing StatusChoiceID is reported as a field-level validation message
                        // keyed on StatusChoiceID and returned at once, so the lead is never moved
                        // without a target status.
                        if (choiceid == null)
                        {
                            validationResults.AddResult("StatusChoiceID", "Please select the new status.");
                            return validationResults;
                        }
                        // NextLeadStatusID is optional. When it is null, only one move happens.
                        var nextLeadStatusID = p.GetValueOr<Guid?>("NextLeadStatusID", null);
                        var reason = p.GetValueOr<string>("Reason", null);
                        var note = p.GetValueOr<string>("Note", null);
                        // One UTC timestamp is taken once and shared by both moves, so the first
                        // and the follow-up status change record the same change time.
                        var datechanged = DateTime.UtcNow;
                        // The note and reason go with the first move only. The follow-up move
                        // below passes null for both.
                        validationResults = LeadStatus.App.MoveLeadIntoStatus(leadID.Value, choiceid.Value, datechanged, note, reason, cancelRemaining);
                        // The second move runs only if the first reported success and a next
                        // status was given. Example: with choice A and next B, the lead goes into
                        // A and then B, and B's results are returned. If moving into A fails, B is
                        // skipped and A's failures are returned.
                        if (validationResults.WasSuccessful && nextLeadStatusID != null)
                        {
                            validationResults = LeadStatus.App.MoveLeadIntoStatus(leadID.Value, nextLeadStatusID.Value, datechanged, null, null, cancelRemainingnNext);
                        }
                        // Whichever result was produced last is returned: from the first move, or
                        // from the follow-up move if it ran.
                        return validationResults;
                    }),
                };
            }
        }

        /// <summary>
        /// DoChangeProgram delegates to Lead.App.ChangeProgramForLead, which is named by a string.
        /// Renaming that method is therefore not caught by the compiler here. It accepts selections
        /// of three types, including the workflow/phase/task-template join type.
        /// </summary>
        public ActionConfiguration DoChangeProgram
        {
            get
            {
                // Unlike the lambda actions above, no parameters are read in this file. Whatever
                // ChangeProgramForLead needs must come through the framework's invocation of the
                // named method.
                return new ActionConfiguration()
                {
                    Command = "DOCHANGEPROGRAM",
                    Selection = SelectionConfiguration.IsRequiredAndAutoSelectFirst(),
                    Label = LabelConfiguration.TextAndIcon("Change Program", "tw-icon-saveandclose"),
                    Method = MethodConfiguration.MethodInvoke(typeof(Lead.App), "ChangeProgramForLead"),
                    OperatingOnTypes = new List<Type>() { typeof(LeadPhaseView), typeof(Lead), typeof(LeadWorkflowConfigurationJoinLeadPhaseJoinTaskTemplate) },
                    Close = true,
                    CausesDataChange = true,
                    ResetDirty = true
                };
            }
        }

        /// <summary>
        /// DoChangeSuperTerm mirrors DoChangeProgram but calls Lead.App.ChangeSuperTermForLead. Its
        /// label calls the super term "Academic Year", which is how users see it.
        /// </summary>
        public ActionConfiguration DoChangeSuperTerm
        {
            get
            {
                // It accepts the same three selection types, and closes and resets the dirty state
                // after running, as DoChangeProgram does.
                return new ActionConfiguration()
                {
                    Command = "DOCHANGESUPERTERM",
                    Selection = SelectionConfiguration.IsRequiredAndAutoSelectFirst(),
                    Label = LabelConfiguration.TextAndIcon("Change Academic Year", "tw-icon-saveandclose"),
                    Method = MethodConfiguration.MethodInvoke(typeof(Lead.App), "ChangeSuperTermForLead"),
                    OperatingOnTypes = new List<Type>() { typeof(LeadPhaseView), typeof(Lead), typeof(LeadWorkflowConfigurationJoinLeadPhaseJoinTaskTemplate) },
                    Close = true,
                    CausesDataChange = true,
                    ResetDirty = true
                };
            }
        }

        /// <summary>
        /// Refresh has no Method, so nothing server-side is called. It only sets the Refresh flag
        /// on the action, with a label and icon.
        /// </summary>
        public ActionConfiguration Refresh
        {
            get
            {
                return new ActionConfiguration()
                {
                    Command = "REFRESH",
                    Refresh = true,
                    Label = LabelConfiguration.TextAndIcon("Refresh", "tw-dashboard-refresh icon-refresh"),
                };
            }
        }
        #endregion
        #region Layouts

        /// <summary>
        /// StatusEditForm sets only its layout command. No data fields, items or toolbar are
        /// declared in this getter.
        /// </summary>
        public LayoutConfiguration StatusEditForm
        {
            get
            {
                return new FormConfiguration()
                {
                    LayoutCommand = "StatusEditForm",

                };
            }
        }

        /// <summary>
        /// RelatedLeadsGridForm derives from the regular grid form rather than being built from
        /// scratch, so columns and toolbar added to GridForm appear here as well.
        /// </summary>
        public LayoutConfiguration RelatedLeadsGridForm
        {
            get
            {
                // RunAdjustment is applied to GridForm first. The changes below (new command,
                // toolbar edits) are then made on the object it returns.
                var layout = RunAdjustment(this.GridForm);
                layout.LayoutCommand = "RELATEDLEADSGRIDFORM";
                // The "New" toolbar item is removed, so this grid offers no create button.
                layout.TopToolbar.RemoveBy("New");

                // The Completeness toolbar item keeps its place, but its initial value is cleared.
                // The lambda edits the item in place and returns it, as ChangeBy expects a
                // replacement item back.
                layout.TopToolbar.ChangeBy("Completeness", (x) =>
                {
                    x.InitialValue = null;
                    return x;
                });
                return layout;
            }
        }

        /// <summary>
        /// QuickViewForm is a read-only lead summary with one Close action. All display is done by
        /// the single QuickViewTemplate field, which is why DataFields lists every value that
        /// template may reference.
        /// </summary>
        public LayoutConfiguration QuickViewForm
        {
            get
            {
                // The DataFields list covers questions and notes from the inquiry, application and
                // contract stages, related people and leads, and personal and program details. A
                // field left out here is not available to the template.
                return new FormConfiguration()
                {
                    LayoutCommand = "QUICKVIEWFORM",
                    DataFields = new List<string>()
                    {
                            "LeadID",
                            "RelatedPeople",
                            "RelatedPeopleNotes",
                            "LeadQuestions",
                            "RelatedLeads",
                            "InquiryQuestions",
                            "InquiryNotes",
                            "ApplicationQuestions",
                            "ApplicationNotes",
                            "ContractQuestions",
                            "ContractNotes",
                            "Firstname",
                            "Lastname",
                            "Gender",
                            "DateOfBirth",
                            "DateOfLead",
                            "HeardAboutTitle",
                            "HeardAboutOther",
                            "HeardAboutDate",
                            "SuperTermTitle",
                            "ProgramTitle",
                            "IsSEVIS",
                            "LeadSource",
                            "LastStatusPhaseTitle",
                            "LastStatusTitle",
                            "FamilyType",
                            "HtmlNote",
                            "LeadNotes",
                            "PictureData"
                    },
                    Label = LabelConfiguration.TextOnly("Lead Quick View"),
                    TopToolbar = new List<ToolbarItemConfiguration>()
                    {
                        ToolbarItemConfiguration.Action("Close"),
                    },
                    Items = new List<LayoutFieldConfiguration>()
                    {
                        FieldConfiguration.TemplateField("QuickViewTemplate")
                    },

                };
            }
        }

        /// <summary>
        /// CopyForm collects the copy options. Its toolbar runs the DoCopy action by name, so the
        /// chosen target term, target program and checkbox flags reach that action as form data.
        /// </summary>
        public LayoutConfiguration CopyForm
        {
            get
            {
                // Both LeadsToCopy and Leads are loaded. LeadsToCopy is what the header template
                // displays as the count of selected leads.
                return new FormConfiguration()
                {
                    LayoutCommand = "COPYFORM",
                    DataFields = new List<string>
                    {
                        "LeadID",
                        "Firstname",
                        "Lastname",
                        "CopyToSuperTermID",
                        "CopyToProgramID",
                        "CopyTasks",
                        "CopyInquiry",
                        "CopyApplication",
                        "CopyContract",
                        "CopyEmails",
                        "Leads",
                        "LeadsToCopy"
                    },
                    Label = LabelConfiguration.TextOnly("Copy Lead {{" + nameof(LeadView.Firstname) + "}} {{" + nameof(LeadView.Lastname) + "}}"),
                    TopToolbar = new List<ToolbarItemConfiguration>()
                    {
                        ToolbarItemConfiguration.Action("Close"),
                        ToolbarItemConfiguration.Action(nameof(LeadView.DoCopy)),
                    },
                    Items = new List<LayoutFieldConfiguration>()
                    {
                        FieldConfiguration.TemplateField("<h4>You have selected {{LeadsToCopy}} leads to copy.</h4>"),
                        FieldConfiguration.Auto(nameof(LeadView.CopyToSuperTermID)),
                        FieldConfiguration.Auto(nameof(LeadView.CopyToProgramID)),
                        FieldConfiguration.CheckBox(nameof(LeadView.CopyTasks), "Copy tasks?"),
                        FieldConfiguration.CheckBox(nameof(LeadView.CopyInquiry), "Copy Inquiry?"),
                        FieldConfiguration.CheckBox(nameof(LeadView.CopyApplication), "Copy Application?"),
                        FieldConfiguration.CheckBox(nameof(LeadView.CopyContract), "Copy Contract?"),
                        FieldConfiguration.CheckBox(nameof(LeadView.CopyEmails), "Copy Emails?"),
                    }
                };
            }
        }

        /// <summary>
        /// Marked with LayoutAdjuster. LeadSummaryForm builds a boxed "Other Actions" panel of
        /// admission and enrollment buttons whose visibility follows flags in the data, then
        /// appends an Enrollments panel.
        /// </summary>
        [LayoutAdjuster]
        public LayoutConfiguration LeadSummaryForm
        {
            get
            {
                // EditForm is adjusted first, so the summary loads the same data fields as the
                // edit form plus the flags added below.
                var other = RunAdjustment(this.EditForm);
                // The six added flags are loaded with the record. Several of them drive the button
                // visibility rules further down. ListenForDataChanges is set on this form.
                var layout = new FormConfiguration()
                {
                    LayoutCommand = "LEADSUMMARYFORM",
                    DataFields = other.DataFields
                    .AddTo("ShowEnrollmentButton")
                    .AddTo("ShowAdmissionButton")
                    .AddTo("CanAdmitOrEnroll")
                    .AddTo("ShowReadmitButton")
                    .AddTo("HasEnrollments")
                    .AddTo("ShowAdmissionOnlyButton"),
                    ListenForDataChanges = true,
                    Items = new List<LayoutFieldConfiguration>()
                        {
                            new Horizontal()
                            {
                                // The nesting widget-box > widget-header / widget-body >
                                // widget-main is produced with CSS classes on plain containers.
                                // Each level is a full-width SimpleContainer.
                                ContainerConfiguration.SimpleContainer
                                (
                                    SizeConfiguration.Anchor100,
                                    new List<LayoutFieldConfiguration>()
                                    {
                                        ContainerConfiguration.SimpleContainer
                                        (
                                            SizeConfiguration.Anchor100,
                                            new List<LayoutFieldConfiguration>()
                                            {
                                                FieldConfiguration.TemplateField("<div>Other Actions</div>")
                                            }
                                        ).WithCssClass("widget-header"),
                                        ContainerConfiguration.SimpleContainer
                                        (
                                            SizeConfiguration.Anchor100,
                                            new List<LayoutFieldConfiguration>()
                                            {
                                                ContainerConfiguration.SimpleContainer
                                                (
                                                    SizeConfiguration.Anchor100,
                                                    new List<LayoutFieldConfiguration>()
                                                    {
                                                        new Horizontal()
                                                        {
                                                            // The Advanced button is always shown. Each of the
                                                            // buttons after it has one data-aware rule: Visible
                                                            // rules show the button only when the named property
                                                            // equals "true". For example, AdmitLead appears only
                                                            // when ShowAdmissionButton is "true".
                                                            FieldConfiguration.Button("Advanced", LabelConfiguration.TextAndIcon("View/Edit Additional Lead Info<br />(e.g., Date, Name, Program, Academic Year, etc.)", "tw-icon-inquiries")).WithCssClass("tw-view-edit-additional-lead-info-tbn"),
                                                            FieldConfiguration.Button
                                                            (
                                                                "AdmitLead",
                                                                LabelConfiguration.TextAndIcon("Admit & Enroll Lead", "tw-icon-school")
                                                            )
                                                            .WithDataAwareness
                                                            (
                                                                new DataAwareChangeConfiguration()
                                                                {
                                                                    PropertyName = "ShowAdmissionButton",
                                                                    Value = "true",
                                                                    Type = DataAwareChangeTypeEnum.Visible
                                                                }
                                                            ),
                                                            FieldConfiguration.Button
                                                            (
                                                                "AdmitOnlyLead",
                                                                LabelConfiguration.TextAndIcon("Admit Lead", "tw-icon-school")
                                                            )
                                                            .WithDataAwareness
                                                            (
                                                                new DataAwareChangeConfiguration()
                                                                {
                                                                    PropertyName = "ShowAdmissionOnlyButton",
                                                                    Value = "true",
                                                                    Type = DataAwareChangeTypeEnum.Visible
                                                                }
                                                            ),

                                                            FieldConfiguration.Button
                                                            (
                                                                "ReAdmitLead",
                                                                LabelConfiguration.TextAndIcon("Re-Admit & Enroll Lead", "tw-icon-school")
                                                            )
                                                            .WithDataAwareness
                                                            (
                                                                new DataAwareChangeConfiguration()
                                                                {
                                                                    PropertyName = "ShowReadmitButton",
                                                                    Value = "true",
                                                                    Type = DataAwareChangeTypeEnum.Visible
                                                                }
                                                            ),

                                                            FieldConfiguration.Button
                                                            (
                                                                "EditAdmission",
                                                                LabelConfiguration.TextAndIcon("View Admission", "tw-icon-school")
                                                            )
                                                            .WithDataAwareness
                                                            (
                                                                new DataAwareChangeConfiguration()
                                                                {
                                                                    PropertyName = "AdmissionID",
                                                                    Value = "null",
                                                                    Type = DataAwareChangeTypeEnum.Hidden
                                                                }
                                                            ),

                                                            FieldConfiguration.Button
                                                            (
                                                                "EnrollLead",
                                                                LabelConfiguration.TextAndIcon("Enroll Lead", "tw-icon-school")
                                                            )
                                                           .WithDataAwareness
                                                           (
                                                               new DataAwareChangeConfiguration()
                                                               {
                                                                   PropertyName = "ShowEnrollmentButton",
                                                                   Value = "true",
                                                                   Type = DataAwareChangeTypeEnum.Visible
                                                               }
                                                           ),
                                                        }.WithCssClass("col-xs-8 tw-mini-summary-inner-wrapper")
                                                    }
                                                ).WithCssClass("widget-main clearfix"),
                                            }
                                        ).WithCssClass("widget-body"),
                                    }
                                ).WithCssClass("widget-box")
                            },
                        },
                };
                // The Enrollments panel is added after construction, as a second Horizontal item.
                // Its Visible rule hides the whole panel unless HasEnrollments is "true", which is
                // why that flag was added to DataFields above.
                layout.Items.Add(new Horizontal()
                {
                    ContainerConfiguration.SimpleContainer(SizeConfiguration.Anchor100,
                    new List<LayoutFieldConfiguration>()
                    {
                        ContainerConfiguration.SimpleContainer
                        (
                            SizeConfiguration.Anchor100,
                            new List<LayoutFieldConfiguration>()
                            {
                                FieldConfiguration.TemplateField("<div>Enrollments</div>")
                            }
                        ).WithCssClass("widget-header"),
                        ContainerConfiguration.SimpleContainer
                        (
                            SizeConfiguration.Anchor100,
                            new List<LayoutFieldConfiguration>()
                            {
                                ContainerConfiguration.SimpleContainer
                                (
                                    SizeConfiguration.Anchor100,
                                    new List<LayoutFieldConfiguration>()
                                    {
                                        SubviewConfiguration.Simple("null", typeof(EnrollmentView), "LISTFORLEAD")
                                    }
                                ).WithCssClass("widget-main clearfix")
                            }
                        ).WithCssClass("widget-body")
                    }).WithCssClass("widget-box")
                }.WithDataAwareness(new DataAwareChangeConfiguration()
                {
                    PropertyName = "HasEnrollments",
                    Value = "true",
                    Type = DataAwareChangeTypeEnum.Visible
                })
                );
                // The returned layout holds the actions panel first and the enrollment panel
                // second, in the order they were added.
                return layout;
            }
        }

        /// <summary>
        /// ShortSummaryForm is a compact text summary. It reuses the adjusted EditForm's data
        /// fields unchanged, with no added flags, and renders a single template.
        /// </summary>
        public LayoutConfiguration ShortSummaryForm
        {
            get
            {
                // As in LeadSummaryForm, only DataFields is taken from the adjusted EditForm. Its
                // items and toolbar are not carried over.
                var other = RunAdjustment(this.EditForm);
                var layout = new FormConfiguration()
                {
                    LayoutCommand = "SHORTSUMMARYFORM",
                    DataFields = other.DataFields,
                    Items = new List<LayoutFieldConfiguration>()
                        {
                            FieldConfiguration.TemplateField(
                               @"<div>
                                        <div>Name: {{Firstname}} {{Lastname}}</div>
                                        <div>Date of Birth: {{DateOfBirth}}</div>
                                        <div>Program and Academic Year: {{ProgramTitle}} - {{SuperTermTitle}}</div>
                                        <div>Current Lead Status: {{CurrentStatusFull}}</div>
                                            </div>")
                        },
                };
                // The layout is returned with just this one template item.
                return layout;
            }
        }

        #endregion
    }
}
