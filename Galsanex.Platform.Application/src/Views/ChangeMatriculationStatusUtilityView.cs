/*
 * Defines a two-state screen for changing students' matriculation status in bulk. The MAIN state
 * opens MAINFORM with a term preset from WorkingTerm. That form embeds this same view in its
 * ADMISSIONS state as a subview. The subview lists admissions from
 * Admission.App.GetForMatriculationStatusChangeTool in a checkable grid and reloads whenever
 * TermID or ProgramID changes. The SETSTATUS action reads the grid rows back through the
 * AdmissionList property, keeps the checked and distinct admission IDs, and passes them with the
 * chosen graduation or attrition settings to Admission.App.BulkChangeMatriculation.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Galsanex.Common.Admin.Views;
using Galsanex.Common.Lib;
using Galsanex.Common.Lib.Application;
using Galsanex.Platform.Application.ClientSettings;

namespace Galsanex.Platform.Application.Views
{
    /// <summary>
    /// Each property marked DataField is a value carried by the view's states. The names listed in
    /// a form's DataFields decide which of them that form exchanges.
    /// </summary>
    public class ChangeMatriculationStatusUtilityView : ViewConfiguration
    {
        /// <summary>
        /// The term filter that scopes the admissions grid. The MAIN state presets it, and a change
        /// to it refreshes the ADMISSIONS subview.
        /// </summary>
        [DataField]
        [PicklistField(PicklistName = typeof(Term.TermPickList), Mode = PicklistMode.List, DisableFinder = true)]
        [NiceName("Term")]
        public Guid? TermID { get; set; }

        /// <summary>
        /// The program filter. DynamicPropertyName ties its picklist to the current TermID value,
        /// and a change to it also refreshes the ADMISSIONS subview.
        /// </summary>
        [DataField]
        [PicklistField(PicklistName = typeof(Program.ProgramPickList), Mode = PicklistMode.List, DynamicPropertyName = "TermID", DisableFinder = true)]
        [NiceName("Program")]
        public Guid? ProgramID { get; set; }

        [DataField]
        public String TermChoice { get; set; }

        [DataField]
        public string ProgramChoice { get; set; }

        [DataField]
        [ManagedDate]
        [NiceName("Left on Date")]
        public String LeftDate { get; set; }

        [DataField]
        [NiceName("Graduated On Date")]
        public String GraduatedDate { get; set; }

        [DataField]
        [NiceName("Reason for Leaving (Optional)")]
        public String LeftReason { get; set; }

        /// <summary>
        /// Only offered in the layout when CreateAlumni is ticked. It is passed through as
        /// alumniRoleType, and it stays null if never chosen.
        /// </summary>
        [DataField]
        [AlumnusApplicationRoleTypePicklist]
        [NiceName("Set Alumni Type To")]
        public Guid? ApplicationRoleTypeID { get; set; }

        [DataField]
        public Guid? ClassOfID { get; set; }

        /// <summary>
        /// Bound by ADMISSIONSFORM to each grid row. SETSTATUS reads it back per row under the same
        /// "AdmissionID" key.
        /// </summary>
        [DataField]
        public Guid AdmissionID { get; set; }

        [DataField]
        [NiceName("Student")]
        public string StudentTitle { get; set; }

        /// <summary>
        /// Shown only when ChangeChoice equals "Select an Attrition Type". It is passed to
        /// BulkChangeMatriculation as attStatus.
        /// </summary>
        [DataField]
        [IsRequired]
        [AttritionStatusNoGraduatePickList]
        [NiceName("Attrition Status for Academic Year and Term(s)", "This field helps JalmeVo keep accurate records about the students attrition (or exit) from the school. In order to make your records as robust as possible, you must specify at what point during the academic year or term the student exited the school.")]
        public string AttritionStatus { get; set; }
        
        /// <summary>
        /// Holds the selected radio value. Its exact text, such as "Select a Graduation Date" or
        /// "Select an Attrition Type", decides which MAINFORM container is visible, and the same
        /// string is forwarded unchanged to BulkChangeMatriculation.
        /// </summary>
        [DataField]
        [NiceName("Choose Graduation or Attrition")]
        public String ChangeChoice { get; set; }

        /// <summary>
        /// The picklist offers the statuses named by
        /// MatriculationStatusWithdrawnNotGraduatedOrDeferredPickList. It appears only inside the
        /// attrition container.
        /// </summary>
        [DataField]
        [PicklistField(PicklistName = typeof(MatriculationStatusWithdrawnNotGraduatedOrDeferredPickList),
            Mode = PicklistMode.List)]
        [IsRequired]
        [NiceName("New Matriculation Status")]
        public Guid? LeftMatriculationStatusID { get; set; }

        [DataField]
        [ManagedDate]
        [NiceName("Left On Date")]
        public String LastLeftDate { get; set; }

        [DataField]
        [ManagedDate]
        [NiceName("Graduation Date")]
        public String GraduationDate { get; set; }

        /// <summary>
        /// The same property is placed in both the graduation and the attrition containers, so a
        /// tick carries over if the user switches ChangeChoice.
        /// </summary>
        [DataField]
        [NiceName("Create Alumni Records for these Graduates?")]
        public Boolean CreateAlumni { get; set; }

        /// <summary>
        /// Entry state. Its lambda returns a single row whose only value is TermID, so the form
        /// opens with a term already filled in.
        /// </summary>
        public StateConfiguration Main
        {
            get
            {
                StateConfiguration config = new StateConfiguration();
                config.Command = "MAIN";
                config.LayoutCommand = "MAINFORM";
                config.Method = MethodConfiguration.LambdaMethod(p => new List<object>(){new { TermID = WorkingTerm.GetOtherOrValue() }});
                return config;
            }
        }

        /// <summary>
        /// Data state for the embedded grid. The MAINFORM subview requests it by the "ADMISSIONS"
        /// command and renders it with ADMISSIONSFORM.
        /// </summary>
        public StateConfiguration Admissions
        {
            get
            {
                StateConfiguration config = new StateConfiguration();
                config.Command = "ADMISSIONS";
                config.LayoutCommand = "ADMISSIONSFORM";
                // The rows come from a named method on Admission.App resolved by reflection, so
                // renaming that method breaks this state.
                config.Method = MethodConfiguration.MethodInvoke(typeof (Admission.App), "GetForMatriculationStatusChangeTool");
                config.OperatingOnTypes = new List<Type>()
                    {
                        typeof (Admission)
                    };
                return config;
            }
        }

        /// <summary>
        /// Performs the bulk change. It requires a selection, and it validates that at least one
        /// row is checked before it calls into Admission.App.
        /// </summary>
        public ActionConfiguration SetStatus
        {
           get
           {
               ActionConfiguration config = new ActionConfiguration();
               config.Command = "SETSTATUS";
               config.Label = LabelConfiguration.TextAndIcon("Set Statuses", "tw-icon-check");
               // A selection is required and the first row is selected automatically. The handler
               // still works from the Checked flags inside AdmissionList rather than from this
               // selection.
               config.Selection = SelectionConfiguration.IsRequiredAndAutoSelectFirst();
               config.OperatingOnTypes = new List<Type>()
                   {
                       typeof (Admission),
                       typeof (Alumnus),
                       typeof (Student)
                   };
               // Flags the action as changing data. ADMISSIONSFORM sets ListenForDataChanges so
               // the grid can react.
               config.CausesDataChange = true;
               config.Method = MethodConfiguration.LambdaMethod(p =>
                   {
                       // AdmissionList normally arrives as an array of row objects. When it is
                       // absent or empty, the block below tries to read it as one
                       // ParameterDictionary and wraps that in a one-element array.
                       var items = p.GetValueOr<Object[]>("AdmissionList", null);
                       if (items == null || items.Length == 0)
                       {
                           try
                           {
                               var item = p.GetValueOr<ParameterDictionary>("AdmissionList", null);
                               items = new Object[] {item};
                           }
                           catch
                           {
                               // don't worry about it
                           }

                           // Reached when neither the array form nor the single-row form produced
                           // anything.
                           if (items == null || items.Length == 0) throw new ValidationException("Please select at least one Student.");
                       }

                       // A row counts only if it has an AdmissionID, is checked, and its ID is not
                       // already collected. For example, rows A checked, A checked, B unchecked
                       // and C checked give the list [A, C].
                       var ids = new List<Guid>();
                       foreach (Object items_loopVar in items)
                       {
                           // Each raw row is wrapped so its values can be read by key with
                           // defaults. A missing Checked counts as false, and a missing
                           // AdmissionID counts as null.
                           var item = new ParameterDictionary(items_loopVar);
                           Guid? id = item.GetValueOr<Guid?>("AdmissionID", null);
                           bool isChecked = item.GetValueOr("Checked", false);

                           if (id.HasValue && !ids.Contains(id.Value) && isChecked)
                               ids.Add(id.Value);
                       }

                       // A second guard, because the rows may exist while none of them are
                       // checked.
                       if (ids.Count == 0) throw new ValidationException("Please select at least one Student.");

                       // Every form value is read with a null or false default. Values that belong
                       // to the hidden branch of ChangeChoice are forwarded as they come, and how
                       // they are used is left to BulkChangeMatriculation.
                       var changeChoice = p.GetValueOr<string>("ChangeChoice", null);
                       
                       string gradDate = p.GetValueOr<string>("GraduationDate", null);

                       var leftMatriculationChoice = p.GetValueOr<Guid?>("LeftMatriculationStatusID", null);
                       var leftDate = p.GetValueOr<string>("LeftDate", null);
                       var leftReason = p.GetValueOr<string>("LeftReason", null);
                       var attStatus = p.GetValueOr<string>("AttritionStatus", null);

                       // CreateAlumni defaults to false when the box was never sent.
                       var createAlumni = p.GetValueOr("CreateAlumni", false);
                       var alumniRoleType = p.GetValueOr<Guid?>("ApplicationRoleTypeID", null);

                       // TermID and ProgramID are read as nullable, and their .Value is taken in
                       // the call below.
                       var term = p.GetValueOr<Guid?>("TermID", null);
                       var program = p.GetValueOr<Guid?>("ProgramID", null);

                       // Whatever BulkChangeMatriculation returns becomes the action's result. The
                       // argument order must match that method's parameter order.
                       return Admission.App.BulkChangeMatriculation(
                               ids,
                               term.Value,
                               program.Value,
                               changeChoice,
                               gradDate,
                               leftMatriculationChoice,
                               leftDate,
                               leftReason,
                               attStatus,
                               createAlumni,
                               alumniRoleType);
                   });
               return config;
           }
        }

        /// <summary>
        /// Exposed as the "Close" action that MAINFORM's top toolbar references by name.
        /// </summary>
        public ActionConfiguration Close
        {
            get { return ActionLibrary.Close("Close", "Cancel");}
        }

        /// <summary>
        /// Layout for the MAIN state. It has filter fields, a ChangeChoice radio group with
        /// containers that show or hide by ChangeChoice, the SetStatus button, and the admissions
        /// subview.
        /// </summary>
        public LayoutConfiguration MainForm
        {
            get
            {
                var form = new FormConfiguration();
                form.LayoutCommand = "MAINFORM";
                // Lists the property names this form exchanges. LeftDate is listed here and is
                // also the key SETSTATUS reads.
                form.DataFields = new List<String>()
                    {
                        "TermID",
                        "ProgramID",
                        "ChangeChoice",
                        "GraduationDate",
                        "LeftMatriculationStatusID",
                        "LeftDate",
                        "LeftReason",
                        "AttritionTemplate",
                        "AttritionStatus",
                        "CreateAlumni",
                        "ApplicationRoleTypeID"
                        
                    };
                // IgnoreDirty is set on both forms of this view.
                form.IgnoreDirty = true;
                form.Label = LabelConfiguration.TextOnly("Graduation and Bulk Attrition Tool");
                // The toolbar entry refers to the Close property by its name, so the two names
                // must stay in step.
                form.TopToolbar = new List<ToolbarItemConfiguration>()
                    {
                        ToolbarItemConfiguration.Action("Close")
                    };
                // Visibility depends on the exact ChangeChoice string. The graduation container
                // appears for "Select a Graduation Date", and both attrition containers appear for
                // "Select an Attrition Type". The trailing subview binds the grid rows to
                // AdmissionList and refreshes on TermID or ProgramID changes.
                form.Items = new List<LayoutFieldConfiguration>()
                                {
                                    FieldConfiguration.Auto("TermID"),
                                    FieldConfiguration.Auto("ProgramID"),
                                    new FieldSetConfiguration()
                                        {
                                            Label = LabelConfiguration.TextOnly("Make these changes"),
                                            Collapsed = false,
                                            Items = new List<LayoutFieldConfiguration>()
                                            {
                                                new RadioGroupConfiguration()
                                                {
                                                    // The radio options are the
                                                    // AdmissionChangeChoicePickList items, minus the two
                                                    // values matched by exact text here, so a wording
                                                    // change in that picklist would let them through.
                                                    PropertyName = "ChangeChoice",
                                                    Items = new AdmissionChangeChoicePickList().GetItems(null).RemoveBy(x => x.Value == "Select an Admitted/Re-Admitted Type" || x.Value == "Defer Enrollment").ToList()
                                                },
                                                ContainerConfiguration.SimpleContainer(SizeConfiguration.Anchor100,
                                                    new List<LayoutFieldConfiguration>()
                                                    {
                                                        FieldConfiguration.Auto("GraduationDate"),
                                                        FieldConfiguration.CheckBox("CreateAlumni"),
                                                        FieldConfiguration.Auto("ApplicationRoleTypeID")
                                                            .WithDataAwareness(new DataAwareChangeConfiguration
                                                                {
                                                                    PropertyName = "CreateAlumni",
                                                                    Type = DataAwareChangeTypeEnum.ShowIfTrue,
                                                                    Value = true
                                                                })
                                                    }).WithDataAwareness(
                                                        new DataAwareChangeConfiguration
                                                            {
                                                                PropertyName = "ChangeChoice",
                                                                Value = "Select a Graduation Date",
                                                                Type = DataAwareChangeTypeEnum.ShowIfEqual
                                                            }),
                                                ContainerConfiguration.SimpleContainer(SizeConfiguration.Anchor100,
                                                    new List<LayoutFieldConfiguration>()
                                                    {
                                                        FieldConfiguration.Auto("LeftMatriculationStatusID"),
                                                        FieldConfiguration.Auto("LeftDate"),
                                                        FieldConfiguration.Auto("LeftReason"),
                                                        FieldConfiguration.CheckBox("CreateAlumni"),
                                                        FieldConfiguration.Auto("ApplicationRoleTypeID")
                                                            .WithDataAwareness(new DataAwareChangeConfiguration
                                                                {
                                                                    PropertyName = "CreateAlumni",
                                                                    Type = DataAwareChangeTypeEnum.ShowIfTrue,
                                                                    Value = true
                                                                })
                                                    }
                                                    ).WithDataAwareness(
                                                        new DataAwareChangeConfiguration
                                                            {
                                                                PropertyName = "ChangeChoice",
                                                                Value = "Select an Attrition Type",
                                                                Type = DataAwareChangeTypeEnum.ShowIfEqual
                                                            }),
                                                ContainerConfiguration.SimpleContainer(SizeConfiguration.Anchor100,
                                                    new List<LayoutFieldConfiguration>()
                                                    {
                                                        FieldConfiguration.Auto("AttritionStatus")
                                                    }).WithDataAwareness(
                                                        new DataAwareChangeConfiguration
                                                        {
                                                            PropertyName = "ChangeChoice",
                                                            Value = "Select an Attrition Type",
                                                            Type = DataAwareChangeTypeEnum.ShowIfEqual
                                                        }),
                                                FieldConfiguration.Auto("DeferUntilDate")
                                                    .WithDataAwareness(new DataAwareChangeConfiguration
                                                        {
                                                            PropertyName = "ChangeChoice",
                                                            Value = "Defer Enrollment",
                                                            Type = DataAwareChangeTypeEnum.ShowIfEqual
                                                        })
                                            }
            }, FieldConfiguration.Button("SetStatus"), 
                                SubviewConfiguration.SimpleAsFit("null", typeof(ChangeMatriculationStatusUtilityView), "ADMISSIONS").WithPropertyName("AdmissionList")
                                    .WithDataAwareness(new DataAwareChangeConfiguration{ Type = DataAwareChangeTypeEnum.Refresh, PropertyName = "TermID,ProgramID"})
            };
                return form;
            }
        }

        /// <summary>
        /// Layout for the ADMISSIONS state. It is a single grid with one StudentTitle column, 200
        /// wide, whose rows carry AdmissionID for SETSTATUS.
        /// </summary>
        public LayoutConfiguration AdmissionsForm
        {
            get
            {
                var form = new FormConfiguration();
                form.LayoutCommand = "ADMISSIONSFORM";
                form.DataFields = new List<String>()
                    {
                        "AdmissionID",
                        "StudentTitle"
                    };
                form.IgnoreDirty = true;
                // Lets the grid pick up data changes, such as the one SetStatus declares through
                // CausesDataChange.
                form.ListenForDataChanges = true;
                form.Items = new List<LayoutFieldConfiguration>()
                {
                    new GridConfiguration()
                    {
                        // Adds a bulk-check column stored on each row as "Checked". SETSTATUS
                        // filters rows by that same key, so renaming it on one side only would
                        // make every row read as unchecked.
                        IncludeBulkCheckAsPropertyName = "Checked",
                        ColumnSetup = new List<GridColumnConfiguration>()
                        {
                            GridColumnConfiguration.Simple("StudentTitle", 200)
                        }
                    }
                };
                return form;
            }

        }
    }
}
