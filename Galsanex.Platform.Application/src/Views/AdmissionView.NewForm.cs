/*
 * Defines the admission view's new-record form: the save method, extra form data, client-side
 * reactions, the field layout, and toolbar changes for forms opened from related records. On save,
 * the admitted term and program are copied into TermID and ProgramID before the parameters go to
 * Admission.App.UpdateNewForUI. Picking a student fills ClassOfID and GraduationDate from that
 * student's earlier admissions. Picking a term or program mirrors them into TermID and ProgramID.
 * The deferral fields appear only when NewChoice is "Defer Admission", and the enroll option only
 * when it is "Admit Now".
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Galsanex.Common.Admin.Views;
using Galsanex.Common.Lib;
using Galsanex.Common.Lib.Application;
using Fast = Galsanex.Common.Admin.Views.Fast;

namespace Galsanex.Platform.Application.Views
{
    public partial class AdmissionView : CrudViewBaseSimple<Admission, Admission.Full, Admission.App, Data.tw_Admission, Guid>
    {
        /// <summary>
        /// The lambda overwrites TermID and ProgramID in the incoming dictionary before calling
        /// UpdateNewForUI, so any values the client sent under those names are replaced by the
        /// admitted values, or by null when those are absent. The key passed on is AdmissionID, or
        /// Guid.Empty if the parameter is missing.
        /// </summary>
        public override MethodConfiguration SaveNewMethodConfiguration =>
            MethodConfiguration.LambdaMethod(p =>
            {
                p["TermID"] = p.GetValueOr("AdmittedTermID", (Guid?)null);
                p["ProgramID"] = p.GetValueOr("AdmittedProgramID", (Guid?)null);
                return Admission.App.UpdateNewForUI(p.GetValueOr("AdmissionID", Guid.Empty), p);
            });

        /// <summary>
        /// Registers form-only values (NewChoice, the Defer fields, AlsoEnroll, PictureData and
        /// others) as data fields so they travel with the submitted form, then defines the
        /// reactions that keep dependent fields in step.
        /// </summary>
        public override LayoutConfiguration AdjustNewForm(LayoutConfiguration layout)
        {
            // ChangeNewForStudentForm applies the same rename for the form opened from a student.
            layout.TopToolbar.ChangePropertyName("SaveNewAndNew", "SaveNewAndContinue");

            layout.DataFields.Add("NewChoice");
            layout.DataFields.Add("DeferredNote");
            layout.DataFields.Add("DeferTermID");
            layout.DataFields.Add("DeferProgramID");
            layout.DataFields.Add("DeferTermID");
            layout.DataFields.Add("AlsoFutureEnroll");
            layout.DataFields.Add("AlsoEnroll");
            layout.DataFields.Add("PictureData");

            // Assigning a new list discards any reactions already on the layout, leaving only
            // these three.
            layout.Reactions = new List<ReactionConfiguration>
            {
                new ReactionConfiguration
                {
                    Trigger = new ReactionTriggerConfiguration("StudentID"),
                    ReactionMethod = MethodConfiguration.ReactionLambdaMethod("STUDENTID", p =>
                    {
                        var returnValue = new ParameterDictionary();

                        // With no StudentID the empty dictionary is returned and no values are
                        // sent back.
                        var studentID = p.GetValueOr<Guid?>("StudentID", null);
                        if (studentID != null)
                        {
                            PagedResult<Admission.Full> results = Admission.App.GetByStudentID(studentID.Value);

                            if (results != null)
                            {
                                // ClassOfID and GraduationDate are each chosen separately from the
                                // most recently created admission that has that value, so they can
                                // come from different admissions. For example, if admission A
                                // (newer) has only GraduationDate and B (older) has only
                                // ClassOfID, ClassOfID comes from B and GraduationDate from A. If
                                // none has a value, FirstOrDefault gives null.
                                returnValue["ClassOfID"] = results.Where(x => x.ClassOfID != null).OrderByDescending(x => x.Created).Select(x => x.ClassOfID).FirstOrDefault();
                                returnValue["GraduationDate"] = results.Where(x => x.GraduationDate != null).OrderByDescending(x => x.Created).Select(x => x.GraduationDate).FirstOrDefault();
                            }

                        }

                        return returnValue;
                    })
                },
                new ReactionConfiguration
                {
                    Trigger = new ReactionTriggerConfiguration("AdmittedTermID"),
                    ReactionMethod = MethodConfiguration.ReactionLambdaMethod("SetTermID", p => {

                        // The anonymous object's TermID property names the form field to set;
                        // clearing AdmittedTermID therefore sets TermID to null.
                        var termID = p.GetValueOr<Guid?>("AdmittedTermID", null);
                        
                        return new
                        {
                            TermID = termID
                        };
                    })
                },
                new ReactionConfiguration
                {
                    Trigger = new ReactionTriggerConfiguration("AdmittedProgramID"),
                    ReactionMethod = MethodConfiguration.ReactionLambdaMethod("SetProgramID", p => {

                        var programID = p.GetValueOr<Guid?>("AdmittedProgramID", null);
                        // This reads TermID rather than AdmittedTermID, so it relies on the
                        // SetTermID reaction having already copied the admitted term.
                        var termID = p.GetValueOr<Guid?>("TermID", null);

                        // Returning null sends no field values when either the term or the program
                        // is missing.
                        if (termID == null || programID == null) return null;

                        // Looks up the term and program pairing. When no pairing exists, ProgramID
                        // is cleared. Otherwise it takes the pairing's ProgramID.
                        var defaultProgram = TermJoinProgram.App.Get(termID.Value, programID.Value);
                        if (defaultProgram == null)
                        {
                            return new
                            {
                                ProgramID = (Guid?)null
                            };
                        }

                        return new
                        {
                            ProgramID = defaultProgram.ProgramID
                        };
                    })
                }
            };
            return layout;
        }
        /// <summary>
        /// The incoming Fields list is not used. The whole form is rebuilt in display order:
        /// student, picture preview, class-of and graduation row, term and program row, diploma
        /// row, admitted date, the NewChoice radio group, the deferral container, the enroll
        /// container, and the collapsed additional-information set.
        /// </summary>
        public override List<LayoutFieldConfiguration> AdjustNewFormItems(List<LayoutFieldConfiguration> Fields)
        {
            // The notEmpty block renders the picture preview only when PictureData has a value.
            List<LayoutFieldConfiguration> returnValue = new List<LayoutFieldConfiguration>()
            {
                FieldConfiguration.Auto("StudentID"),
                FieldConfiguration.TemplateField(@"{{#notEmpty PictureData}}<div style=""margin-bottom: 15px""><img style=""max-width: 200px; max-height: 200px;"" src=""{{PictureData}}"" /><br /><em>NOTE: The image shown here will be copied to the student's person record after they are admitted.</em></div>{{/notEmpty}}")
            };

            returnValue.Add(new Fast.Horizontal(new Fast.Fields.Horizontal
            {
                "ClassOfID",
                "GraduationDate"
            }));
            returnValue.Add(new Fast.Horizontal(new FFH
            {
                "AdmittedTermID",
                "AdmittedProgramID"
            }));
            returnValue.Add(new Fast.Horizontal(new FFH
            {
                "DiplomaTypeID",
                "GraduationProgramOfStudyID"
            }));
            returnValue.Add(FieldConfiguration.Auto("AdmittedDate"));
            // The containers below show or hide by comparing NewChoice to the literal values
            // "Defer Admission" and "Admit Now", so the picklist's item values must match those
            // strings exactly.
            returnValue.Add(new RadioGroupConfiguration()
            {
                PropertyName = "NewChoice",
                Items = new AdmissionNewChoicePickList().GetItems(null)
            });
            // Shown only while NewChoice equals "Defer Admission". Inside it, the DeferTermID and
            // DeferProgramID fieldset has its own condition and shows only while AlsoFutureEnroll
            // is true.
            returnValue.Add(ContainerConfiguration.SimpleContainer(SizeConfiguration.Anchor100, new List<LayoutFieldConfiguration>()
            {
                FieldConfiguration.TemplateField("DeferredTemplate"),
                new Fast.Horizontal(new Fast.Fields.Horizontal
                {
                    FieldConfiguration.Auto("DeferUntilDate")
                }),
                new Fast.Horizontal(new Fast.Fields.Horizontal
                {
                    FieldConfiguration.Auto("DeferredNote")
                }),
                FieldConfiguration.CheckBox("AlsoFutureEnroll"),
                new FieldSetConfiguration
                {
                    Label = LabelConfiguration.TextOnly("Re-admit and Enroll the Student in a Future Term"),
                    Items = new List<LayoutFieldConfiguration>
                    {
                        FieldConfiguration.Auto("DeferTermID"),
                        FieldConfiguration.Auto("DeferProgramID")
                    },
                    DataAwareness = new DataAwareChangeConfiguration
                    {
                        PropertyName = "AlsoFutureEnroll",
                        Value = true,
                        Type = DataAwareChangeTypeEnum.ItemDisplay
                    }
                }
            }).WithDataAwareness(new DataAwareChangeConfiguration
            {
                PropertyName = "NewChoice",
                Value = "Defer Admission",
                Type = DataAwareChangeTypeEnum.ItemDisplay
            }));
            // Shown only while NewChoice equals "Admit Now"; the AlsoEnroll checkbox decides
            // whether the first enrollment uses the admitted term and program.
            returnValue.Add(ContainerConfiguration.SimpleContainer(SizeConfiguration.Anchor100, new List<LayoutFieldConfiguration>()
            {
                FieldConfiguration.TemplateField(@"<div style='margin-bottom: 10px'><em><strong>Note:</strong> In addition to admitting the student, you have the option to enroll the student at the same time. Admission and enrollment are two distinct things in JalmeVo. <strong>Admission</strong> is like membership, it makes a student a 'member' of the school which means the student becomes eligible to take courses, receive credit, etc. until the student either withdraws or graduates. <strong>Enrollment</strong>, on the other hand, is a record of the student's participation in a single term (e.g., the fall term). A student will have a single 'admission' in the school but may have many 'enrollments' (one for each term and program they enroll in such as 9th grade fall, 10th grade spring) while they are at the school. The checkbox below allows you to set the student's <strong>first enrollment</strong> to be for the same term and program you selected for the admission above. If you uncheck the box, the student will be admitted but not enrolled in any term yet (though you can always add an enrollment later).</em></div>"),
                FieldConfiguration.CheckBox("AlsoEnroll")
            }).WithDataAwareness(new DataAwareChangeConfiguration
            {
                PropertyName = "NewChoice",
                Value = "Admit Now",
                Type = DataAwareChangeTypeEnum.ItemDisplay
            }));

            // Starts collapsed. CumulativeGPA accepts only non-negative numbers with up to three
            // decimals, such as 3.875, and CumulativeGPALastUpdated sits beside it on the same
            // row.
            returnValue.Add(new FieldSetConfiguration()
            {
                Label = LabelConfiguration.TextOnly("Additional Information"),
                Collapsed = true,
                Items = new List<LayoutFieldConfiguration>()
                {
                    FieldConfiguration.Auto("TranscriptNotes"),
                    FieldConfiguration.Auto("CoreRequirementNote"),
                    FieldConfiguration.Auto("ProgramTitleOverride"),
                    FieldConfiguration.Auto("DefaultCreditTypeID"),
                    FieldConfiguration.Auto("SchoolDistrictID"),
                    new Fast.Horizontal(new Fast.Fields.Horizontal
                    {
                        FieldConfiguration.NumberField("CumulativeGPA", "Cumulative GPA", new NumberFieldConfiguration()
                        {
                            AllowNegatives = false,
                            AllowDecimals = true,
                            DecimalPrecision = 3
                        }).WithQuickTip("This field is updated only when you run a transcript report for students. In other words, you must generate a transcript for this student before the field below will update."),
                        "CumulativeGPALastUpdated"
                    })
                }
            });

            return returnValue;
        }

        /// <summary>
        /// The ChangeFor…Form methods adjust the admission toolbar when it is shown inside a
        /// related record's form. Each removes that record type's NewFor action and then calls
        /// Cleanup on the toolbar.
        /// </summary>
        public LayoutConfiguration ChangeForMatriculationStatusForm(LayoutConfiguration layout)
        {
            layout.TopToolbar.RemoveBy("NewForMatriculationStatus");
            layout.TopToolbar.Cleanup();

            return layout;
        }
        public LayoutConfiguration ChangeForSchoolDistrictForm(LayoutConfiguration layout)
        {
            layout.TopToolbar.RemoveBy("NewForSchoolDistrict");
            layout.TopToolbar.Cleanup();

            return layout;
        }
        public LayoutConfiguration ChangeForProgramForm(LayoutConfiguration layout)
        {
            layout.TopToolbar.RemoveBy("NewForProgram");
            layout.TopToolbar.Cleanup();

            return layout;
        }
        /// <summary>
        /// The term form also removes toolbar items bound to AdmittedTermID, and it stores the
        /// toolbar that Cleanup returns back into TopToolbar.
        /// </summary>
        public LayoutConfiguration ChangeForTermForm(LayoutConfiguration layout)
        {
            layout.TopToolbar.RemoveBy("NewForTerm");
            layout.TopToolbar.RemoveBy(x => x.PropertyName == "AdmittedTermID");
            layout.TopToolbar = layout.TopToolbar.Cleanup();

            return layout;
        }

        /// <summary>
        /// Besides the save-button rename, the NewForStudentTemplate item is removed from the form
        /// items.
        /// </summary>
        public LayoutConfiguration ChangeNewForStudentForm(LayoutConfiguration layout)
        {
            layout.TopToolbar.ChangePropertyName("SaveNewAndNew", "SaveNewAndContinue");
            layout.TopToolbar.Cleanup();

            layout.Items.RemoveBy("NewForStudentTemplate");

            return layout;
        }

        /// <summary>
        /// NewForStudent is inserted as the first toolbar item and Merge is appended at the end.
        /// </summary>
        public LayoutConfiguration ChangeForStudentForm(LayoutConfiguration layout)
        {
            layout.TopToolbar.InsertAt(0, ToolbarItemConfiguration.Action("NewForStudent"));
            layout.TopToolbar.Add(ToolbarItemConfiguration.Action("Merge"));

            return layout;
        }

        /// <summary>
        /// Each read builds a new Admission and returns its system class id; the setter body is
        /// empty, so assigned values are discarded.
        /// </summary>
        [DataField]
        public int SystemClassID
        {
            get
            {
                return new Admission().GetSystemClassId();
            }
            set
            {

            }
        }

        /// <summary>
        /// Primary key; it is hidden and disabled on the form, and its new-record value comes from
        /// a special NewValue code.
        /// </summary>
        [PrimaryKey, NewValue((NewValue.SpecialValue)(-666666)), IsRequired, NiceName("Admission"), Sortable, DataField, DoNotEncode, Hidden, Disabled]
        public virtual Guid AdmissionID { get; set; }

        /// <summary>
        /// Required. The ForeignKey names StudentTitle, the string property below, as the one that
        /// carries the student's display text; each later ID and Title pair follows the same
        /// pattern.
        /// </summary>
        [PicklistField(PicklistName = typeof(Student.StudentPickList), Mode = PicklistMode.AutoComplete, EmptyText = "Enter a student's name or select from list", Tooltip = "List of Inquiry Methods"),
        ForeignKey(typeof(Student), null, "StudentTitle", "Student"), IsRequired, NiceName("Student"), Sortable, DataField, DoNotEncode]
        public virtual Guid StudentID { get; set; }
        [DataField, Sortable, Searchable, NiceName("Student")]
        public String StudentTitle { get; set; }

        [PicklistField(PicklistName = typeof(Inquiry.InquiryPickList), Mode = PicklistMode.AutoComplete),
        ForeignKey(typeof(Inquiry), "InquiryType", "InquiryTitle", "Inquiry"), NiceName("Inquiry"), Sortable, DataField, DoNotEncode]
        public virtual Guid? InquiryID { get; set; }
        [DataField, Sortable, Searchable, NiceName("Inquiry")]
        public String InquiryTitle { get; set; }

        [PicklistField(PicklistName = typeof(Program.ProgramPickList), Mode = PicklistMode.AutoComplete),
        ForeignKey(typeof(Program), "Title", "AdmittedProgramTitle", "Admitted Program"), NiceName("Admitted Program"), Sortable, DataField, DoNotEncode]
        public virtual Guid? AdmittedProgramID { get; set; }
        [DataField, Sortable, Searchable, NiceName("Admitted Program")]
        public String AdmittedProgramTitle { get; set; }

        /// <summary>
        /// The date is kept as a string, marked ManagedDate, shown with date and time, and is
        /// required.
        /// </summary>
        [NiceName("Admitted Date"), Sortable, DataField, DoNotEncode, DatetimeDisplay(Display = DatetimeDisplayEnum.DateAndTime), ManagedDate, Searchable, IsRequired]
        public virtual String AdmittedDate { get; set; }

        [PicklistField(PicklistName = typeof(Term.TermPickList), Mode = PicklistMode.AutoComplete),
        ForeignKey(typeof(Term), "Title", "AdmittedTermTitle", "Admitted Term"), NiceName("Admitted Term"), Sortable, DataField, DoNotEncode, IsRequired]
        public virtual Guid? AdmittedTermID { get; set; }
        [DataField, Sortable, Searchable, NiceName("Admitted Term")]
        public String AdmittedTermTitle { get; set; }

        /// <summary>
        /// The new-record value comes from a special NewValue code, as with AdmissionID.
        /// </summary>
        [PicklistField(PicklistName = typeof(CreditType.CreditTypePickList), Mode = PicklistMode.AutoComplete),
        ForeignKey(typeof(CreditType), "Title", "DefaultCreditTypeTitle", "Default Credit Type"), NiceName("Default Credit Type"), Sortable, DataField, DoNotEncode, NewValue((NewValue.SpecialValue)(-666664))]
        public virtual Guid? DefaultCreditTypeID { get; set; }
        [DataField, Sortable, Searchable, NiceName("Default Credit Type")]
        public String DefaultCreditTypeTitle { get; set; }

        /// <summary>
        /// A non-nullable, required Guid, although the StudentID reaction can send null for this
        /// field when no earlier admission has a class.
        /// </summary>
        [PicklistField(PicklistName = typeof(ClassOf.ClassOfPickList), Mode = PicklistMode.AutoComplete),
        ForeignKey(typeof(ClassOf), "Title", "ClassOfTitle", "Class Of"), NiceName("Class Of"), Sortable, DataField, DoNotEncode, IsRequired]
        public virtual Guid ClassOfID { get; set; }
        [DataField, Sortable, Searchable, NiceName("Class Of")]
        public String ClassOfTitle { get; set; }

        [NiceName("Graduation Date"), Sortable, DataField, DoNotEncode, DatetimeDisplay(Display = DatetimeDisplayEnum.DateAndTime), ManagedDate, Searchable]
        public virtual String GraduationDate { get; set; }

        /// <summary>
        /// Up to 1000 characters, edited in a text area, and empty for new records.
        /// </summary>
        [NiceName("Transcript Notes"), Sortable, DataField, DoNotEncode, StringLength(1000), Searchable, IsTextArea, NewValue("")]
        public virtual String TranscriptNotes { get; set; }

        /// <summary>
        /// New records start as false; the value is displayed as Yes or No.
        /// </summary>
        [NiceName("Include In Rankings"), Sortable, DataField, DoNotEncode, BoolDisplay("Yes", "No", "unknown"), NewValue(false)]
        public virtual Boolean IncludeInRankings { get; set; }

        [PicklistField(PicklistName = typeof(SchoolDistrict.SchoolDistrictPickList), Mode = PicklistMode.AutoComplete),
        ForeignKey(typeof(SchoolDistrict), "Title", "SchoolDistrictTitle", "School District"), NiceName("School District"), Sortable, DataField, DoNotEncode]
        public virtual Guid? SchoolDistrictID { get; set; }
        [DataField, Sortable, Searchable, NiceName("School District")]
        public String SchoolDistrictTitle { get; set; }
    }
}
