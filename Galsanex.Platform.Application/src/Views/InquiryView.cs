/*
 * Describes, through attributed properties and configuration objects, the data fields, commands,
 * actions and forms a UI uses to list, view, edit, admit and re-status inquiries. Many data fields
 * hold plain values; others are computed on each read from TransformObject, such as CanSendEmail
 * and EmailTargetList, which both read the same "CommunicationPersons" list. Each state opens a
 * form whose LayoutConfiguration carries the same LayoutCommand, for example ADMIT opens
 * ADMITFORM, and that form's button fires DOADMISSION. SetStatus and DoSetStatus both read the
 * "SetStatus" parameter, an array of dictionaries that each carry an InquiryID. Some
 * configurations are built by taking another property's configuration and overriding a few
 * members, so NewFromTemplate, QuickAdd, SaveFromTemplate and SaveFromTemplateAndClose depend on
 * what their source configuration sets.
 */
using System;
using System.Collections.Generic;
using Galsanex.Common.Admin.Views;
using Galsanex.Common.Lib;
using Galsanex.Common.Lib.Linq;
using Galsanex.Common.Lib.Validation;
using Galsanex.Platform.Application.Views;

namespace Galsanex.Platform.Application.Views
{
    public partial class InquiryView : CrudViewBaseSimple<Inquiry, Inquiry.Full, Inquiry.App, Data.tw_Inquiry, Guid>
    {

        [DataField]
        public bool LacksWorkflowTasks { get; set; }

        [DataField]
        public List<Inquiry> Inquiries { get; set; }

        #region Additional properties for admission
        [DataField]
        [NiceName("Enroll the Student also")]
        public bool Enroll { get; set; }

        /// <summary>
        /// The picklist maps this view's InquiryFor value to the list's ProgramID parameter, so the
        /// terms offered come from the inquiry's program; in AdmitForm the field is enabled only
        /// while Enroll is true.
        /// </summary>
        [DataField]
        [PicklistField(PicklistName = typeof(TermsInProgramPickList), Mode = PicklistMode.WaterfallableAttachToSibling,
            ParameterMapJSON = "{ \"InquiryFor\": \"ProgramID\" }")]
        [NiceName("Enroll in Term")]
        public Guid? TermID { get; set; }

        [DataField]
        public string ProgramTitle { get; set; }

        [DataField]
        [NiceName("Age at Cutoff")]
        public int? AgeAtCutoff { get; set; }

        [DataField]
        public Guid? AdmissionID { get; set; }
        #endregion

        [DataField]
        [NiceName("Overdue Tasks")]
        [BoolDisplay("<span style=\"color:Red;font-weight:bold\">YES</span>", "No", "No")]
        [Sortable]
        public bool OverdueTasks { get; set; }

        [DataField]
        [NiceName("Related Inquiries Count")]
        [Sortable]
        public int? RelatedInquiryCount { get; set; }

        [DataField]
        [InquiryTemplate.InquiryTemplatePickList]
        public Guid? InquiryTemplateID { get; set; }

        /// <summary>
        /// Derived on every read: it yields the InquiryID of TransformObject when that object is an
        /// Inquiry and null otherwise, and the empty setter discards any value written to it.
        /// </summary>
        [DataField]
        [Hidden]
        public Guid? ParentIDForMetaDataGroup { get { return (TransformObject as Inquiry)?.InquiryID; } set { } }

        /// <summary>
        /// Creates a throwaway Inquiry on each read only to obtain its system class id; writes are
        /// discarded.
        /// </summary>
        [DataField]
        [Hidden]
        public int ParentSystemClassID { get { return new Inquiry().GetSystemClassId(); } set { } }

        [DataField]
        public List<PersonViewQuick> People { get; set; }

        [DataField]
        public bool CanSendEmail
        {
            // Returns true at the first person with a non-empty Email, and false when the list is
            // null, empty or has no addresses, so it is true exactly when EmailTargetList has at
            // least one entry.
            get
            {
                var campPers = GetFromTransformObject<List<Person.Full>>("CommunicationPersons");
                if (campPers != null)
                {
                    foreach (var item in campPers)
                    {
                        if (!string.IsNullOrEmpty(item.Email))
                        {
                            return true;
                        }
                    }
                }

                return false;
            }
        }

        [DataField]
        public List<InquiryEmailTo> EmailTargetList
        {
            get
            {
                // Every recipient gets the inquiry's id as ParentID, while the person's own id and
                // class id go into Informational.
                var id = GetFromTransformObject<Guid>("InquiryID");
                var campPers = GetFromTransformObject<List<Person.Full>>("CommunicationPersons");
                if (campPers != null)
                {
                    var emailReturn = new List<InquiryEmailTo>();
                    foreach (var item in campPers)
                    {
                        if (!string.IsNullOrEmpty(item.Email))
                        {
                            // Null name parts interpolate as empty text, so a person with only
                            // Lastname "Lee" is named " Lee".
                            var name = $"{item.Firstname} {item.Lastname}";
                            var informational = new ParameterDictionary();
                            informational["ParentID"] = item.PersonID;
                            informational["ParentSystemClassID"] = item.GetSystemClassId();

                            emailReturn.Add(new InquiryEmailTo
                            {
                                EmailAddress = item.Email,
                                ParentID = id,
                                Name = name,
                                Informational = new List<ParameterDictionary>()
                                {
                                    informational
                                }
                            });
                        }
                    }
                    // An empty list here means persons exist but none has an email address; null
                    // below means the transform object has no person list.
                    return emailReturn;
                }
                return null;
            }
            // The setter ignores incoming values, so the list is always rebuilt from the transform
            // object.
            set { }
        }

        [DataField]
        public int WorkflowPercentComplete { get; set; }

        /// <summary>
        /// These three fields always read "Off" and their setters discard writes, so the client
        /// cannot change them through this view.
        /// </summary>
        [DataField]
        public string doEditName { get { return "Off"; } set { } }
        [DataField]
        public string doInquiryFor { get { return "Off"; } set { } }
        [DataField]
        public string doEditStatus { get { return "Off"; } set { } }
        [DataField]
        public List<InquiryJoin.Full> RelatedPeople { get; set; }
        
        [DataField]
        public List<Inquiry.Full> RelatedInquiry { get; set; }
        
        [DataField]
        public List<MetaDataGroupItem.Full> InquiryQuestions { get; set; }

        [DataField]
        public string TagString { get; set; }

        #region States

        /// <summary>
        /// Opens ADMITFORM with the full inquiry as its only record; the selection rule picks the
        /// first selected row when needed.
        /// </summary>
        public StateConfiguration Admit => new StateConfiguration
        {
            Command = "ADMIT",
            LayoutCommand = "ADMITFORM",
            Label = LabelConfiguration.TextAndIcon("Admit", "tw-icon-addnew"),
            Launch = LaunchConfiguration.Inline,
            Selection = SelectionConfiguration.IsRequiredAndAutoSelectFirst(),
            Method = MethodConfiguration.LambdaMethod(p =>
            {
                // The id is read as nullable, but id.Value throws InvalidOperationException when
                // no InquiryID parameter arrives.
                var id = p.GetValueOr<Guid?>("InquiryID", null);
                var obj = Inquiry.App.GetFull(id.Value);
                return new List<object>
                {
                    obj
                };
            })
        };

        /// <summary>
        /// The method is named by a string literal here, unlike the nameof used in
        /// SaveFromTemplate, so the compiler does not check that GetQuickViewShape exists.
        /// </summary>
        public StateConfiguration QuickView => new StateConfiguration
        {
            Command = "QUICKVIEW",
            LayoutCommand = "QUICKVIEWFORM",
            Method = MethodConfiguration.MethodInvoke(typeof(Inquiry.App), "GetQuickViewShape"),
            Selection = SelectionConfiguration.RequiredAndEnableOn(),
            Label = LabelConfiguration.TextAndIcon("Quick View", "tw-icon-quick-view")
        };

        public StateConfiguration RelatedInquiries => new StateConfiguration
        {
            Command = "RELATEDINQUIRIES",
            LayoutCommand = "RELATEDINQUIRIESFORM",
            Label = LabelConfiguration.TextOnly("Related Inquiries"),
            Method = MethodConfiguration.MethodInvoke(typeof(Inquiry.App), "GetRelatedInquiries")
        };

        /// <summary>
        /// Takes the New configuration and overrides only the command, layout command and label;
        /// every other setting comes from New.
        /// </summary>
        public StateConfiguration NewFromTemplate
        {
            get
            {
                var config = New;
                config.Command = "NEWFROMTEMPLATE";
                config.LayoutCommand = "NEWFROMTEMPLATEFORM";
                config.Label = LabelConfiguration.TextAndIcon("Add from Template", "tw-icon-addfromtemplate");
                return config;
            }
        }

        /// <summary>
        /// Built from NewFromTemplate, so it keeps that configuration's "Add from Template" label
        /// and replaces only the command and layout command.
        /// </summary>
        public StateConfiguration QuickAdd
        {
            get
            {
                var config = NewFromTemplate;
                config.Command = "QUICKADD";
                config.LayoutCommand = "QUICKADDFORM";
                return config;
            }
        }

        /// <summary>
        /// Shows the "Calculating..." mask while GetFull runs; Task is listed among the types it
        /// operates on.
        /// </summary>
        public StateConfiguration ProgressBar => new StateConfiguration
        {
            Command = "PROGRESSBAR",
            LayoutCommand = "PROGRESSBARFORM",
            OperatingOnTypes = new List<Type> { typeof(Task) },
            Method = MethodConfiguration.MethodInvoke(typeof(Inquiry.App), "GetFull"),
            Mask = "Calculating..."
        };

        /// <summary>
        /// Loads each selected inquiry for SETSTATUSFORM and returns them with a blank SetStatus
        /// value; multi-selection is allowed.
        /// </summary>
        public StateConfiguration SetStatus => new StateConfiguration
        {
            Command = "SETSTATUS",
            LayoutCommand = "SETSTATUSFORM",
            Label = LabelConfiguration.TextAndIcon("Set Status", "tw-icon-edit"),
            Selection = SelectionConfiguration.RequiredAndEnableOnWithMulti(),
            Method = MethodConfiguration.LambdaMethod(p =>
            {
                var inqs = new List<Inquiry>();
                // The selected rows arrive as an object array under "SetStatus"; a missing key
                // gives null, which falls through to the exception at the end.
                var inquiries = p.GetValueOr("SetStatus", (object[])null);
                if (inquiries != null && inquiries.Length > 0)
                {
                    foreach (var item in inquiries)
                    {
                        var itemParams = new ParameterDictionary(item as Dictionary<string, object>);
                        var invId = itemParams.GetValueOr<Guid?>("InquiryID", null);
                        // A single row without an InquiryID aborts the whole call, even when
                        // earlier rows loaded.
                        if (!invId.HasValue)
                            throw new Exception("I cannot complete this action: An InquiryID was null!!!");
                        var inquiry = Inquiry.App.Get(invId.Value);
                        // Ids that Inquiry.App.Get does not return an inquiry for are skipped
                        // without error, so the returned list can be shorter than the selection.
                        if (inquiry != null)
                            inqs.Add(inquiry);
                    }
                    return new
                    {
                        SetStatus = "",
                        Inquiries = inqs
                    };
                }
                // Reached for both a missing array and an empty one.
                throw new Exception("Please choose at least one inquiry!");
            })
        };

        /// <summary>
        /// Applies the status chosen in SETSTATUSFORM to every row in the same "SetStatus" array
        /// and closes the form, resetting its dirty state.
        /// </summary>
        public ActionConfiguration DoSetStatus => new ActionConfiguration
        {
            Command = "DOSETSTATUS",
            Label = LabelConfiguration.TextAndIcon("Change Status", "tw-icon-save"),
            Close = true,
            CausesDataChange = true,
            OperatingOnTypes = new List<Type> { typeof(Inquiry) },
            ResetDirty = true,
            Selection = SelectionConfiguration.IsRequiredAndAutoSelectFirst(),
            Method = MethodConfiguration.LambdaMethod(p =>
            {
                // Each Update result is added with +=, so with two inquiries the returned
                // collection combines both updates' validation results.
                var result = ValidationResultCollection.Success;
                var inquiries = p.GetValueOr("SetStatus", (object[])null);
                if (inquiries != null && inquiries.Length > 0)
                {
                    var setStatus = p.GetValueOr("InquiryStatus", (string)null);
                    // The status is checked before the loop, so a missing status leaves every
                    // inquiry unchanged.
                    if (string.IsNullOrEmpty(setStatus))
                        throw new Exception("Please provide the new inquiry status!");
                    foreach (var item in inquiries)
                    {
                        var itemParams = new ParameterDictionary(item as Dictionary<string, object>);
                        var invId = itemParams.GetValueOr<Guid?>("InquiryID", null);
                        // Rows earlier in the array have already been updated when this exception
                        // is thrown, so a failure here can leave the batch partly applied.
                        if (!invId.HasValue)
                            throw new Exception("I cannot complete this action: An InquiryID was null!!!");
                        var inquiry = Inquiry.App.Get(invId.Value);
                        if (inquiry != null)
                        {
                            // The inquiry is fetched afresh and only InquiryStatus is changed
                            // before Update, so other values in the posted row are not written.
                            inquiry.InquiryStatus = setStatus;
                            result += Inquiry.App.Update(inquiry);
                        }
                    }
                    return result;
                }
                // A missing or empty array is rejected before the status parameter is even read.
                throw new Exception("No inquiries were provided!");
            })
        };

        /// <summary>
        /// Starts from SaveAndContinue, keeps the action visible in transactional mode, and routes
        /// the save to CreateFromTemplate instead of the usual save method.
        /// </summary>
        public ActionConfiguration SaveFromTemplate
        {
            get
            {
                var config = SaveAndContinue;
                config.Command = "SAVEFROMTEMPLATE";
                config.HideWhenTransactional = false;
                config.Method = MethodConfiguration.MethodInvoke(typeof(Inquiry.App), nameof(Inquiry.App.CreateFromTemplate));
                return config;
            }
        }

        public ActionConfiguration SaveFromTemplateAndClose
        {
            get
            {
                var config = SaveAndClose;
                config.Command = "SAVEFROMTEMPLATEANDCLOSE";
                // Reads SaveFromTemplate so both template saves call the same method; everything
                // else, including whether it hides when transactional, comes from SaveAndClose.
                config.Method = SaveFromTemplate.Method;
                return config;
            }
        }

        /// <summary>
        /// A yes/no confirmation is shown before Copy is invoked, and the action is flagged as
        /// changing Inquiry data.
        /// </summary>
        public ActionConfiguration Copy => new ActionConfiguration
        {
            Command = "COPY",
            Method = MethodConfiguration.MethodInvoke(typeof(Inquiry.App), "Copy"),
            Label = LabelConfiguration.TextAndIcon("Copy Inquiry", "tw-icon-edit"),
            Selection = SelectionConfiguration.RequiredAndEnableOn(),
            Mask = "Copying..",
            CausesDataChange = true,
            OperatingOnTypes = new List<Type> { typeof(Inquiry) },
            Confirmation = new ConfirmationConfiguration
            {
                Title = "Copy Inquiry?",
                Message = "Are you sure you want to copy this Inquiry?",
                Type = ConfirmationType.YesNo
            }
        };

        /// <summary>
        /// Marks the inquiry complete and refreshes the view; both Inquiry and WorkflowState are
        /// listed as affected types.
        /// </summary>
        public ActionConfiguration Complete => new ActionConfiguration
        {
            Command = "COMPLETE",
            Label = LabelConfiguration.TextAndIcon("Mark Complete", "tw-icon-mark-complete"),
            Selection = SelectionConfiguration.IsRequiredAndAutoSelectFirst(),
            Method = MethodConfiguration.MethodInvoke(typeof(Inquiry.App), "MarkComplete"),
            Refresh = true,
            OperatingOnTypes = new List<Type> { typeof(Inquiry), typeof(WorkflowState) },
            CausesDataChange = true
        };

        /// <summary>
        /// Fired by the button in AdmitForm; after a successful admission the form closes and the
        /// client switches to the EDIT command.
        /// </summary>
        public ActionConfiguration DoAdmission => new ActionConfiguration
        {
            Command = "DOADMISSION",
            Label = LabelConfiguration.TextAndIcon("Admit", "tw-icon-save"),
            Selection = SelectionConfiguration.IsRequiredAndAutoSelectFirst(),
            Method = MethodConfiguration.MethodInvoke(typeof(Admission.App), "AdmitInquiryWithUpdate"),
            Close = true,
            OperatingOnTypes = new List<Type> { typeof(Inquiry), typeof(Admission) },
            CausesDataChange = true,
            ResetDirty = true,
            OnSuccessChangeToCommand = "EDIT"
        };



        #endregion

        #region Layouts

        /// <summary>
        /// DataFields names the values the form carries, including InquiryID and Firstname/Lastname
        /// used only by the template text; IgnoreDirty lets the form close without a dirty-state
        /// check.
        /// </summary>
        public LayoutConfiguration AdmitForm => new FormConfiguration
        {
            LayoutCommand = "ADMITFORM",
            DataFields = new List<string>
            {
                "InquiryID",
                "ClassOfID",
                "InquiryFor",
                "Enroll",
                "TermID",
                "ProgramTitle",
                "Firstname",
                "Lastname"
            },
            IgnoreDirty = true,
            Label = LabelConfiguration.TextOnly("Admit Inquiry"),
            TopToolbar = new List<ToolbarItemConfiguration>
            {
                ToolbarItemConfiguration.Action("Close")
            },
            Items = new List<LayoutFieldConfiguration>
            {
                FieldConfiguration.TemplateField(@"Admit inquiry for <b>{{Firstname}} {{Lastname}}</b> into Program <b>{{ProgramTitle}}</b>."),
                FieldConfiguration.Auto("ClassOfID"),
                FieldConfiguration.CheckBox("Enroll"),
                FieldConfiguration.Auto("TermID").WithDataAwareness(new DataAwareChangeConfiguration
                {
                    Type = DataAwareChangeTypeEnum.EnableOn,
                    Value = "true",
                    PropertyName = "Enroll"
                }),
                FieldConfiguration.Button("DoAdmission")
            }
        };

        /// <summary>
        /// The whole body is rendered by the one "QuickViewTemplate" template field, so every value
        /// it shows must be listed in DataFields for it to be available.
        /// </summary>
        public LayoutConfiguration QuickViewForm => new FormConfiguration
        {
            LayoutCommand = "QUICKVIEWFORM",
            DataFields = new List<string>
            {
                "InquiryID",
                "TagString",
                "RelatedPeople",
                "RelatedInquiry",
                "InquiryQuestions",
                "Firstname",
                "Lastname",
                "Gender",
                "DateOfBirth",
                "TemplateTitle",
                "DateOfInquiry",
                "InquiryType",
                "InquiryForTitle",
                "InquiryMethod",
                "InquiryStatus",
                "ParentWorkflowTitle",
                "HeardAboutTitle",
                "HeardAboutOther",
                "HeardAboutDate",
                "ClassOfTitle",
                "StudentTitle",
                "AgeAtCutoff",
                "SuperTermTitle"
            },
            Label =
                LabelConfiguration.TextOnly(
                    @"Inquiry Quick View<style type='text/css'>.tw-tabs .tw-view-title .tw-inquiries-going-away{display:inline !important;} .tw-tabs .tw-view-title .tw-breadcrumbs .tw-inquiries-going-away{display:none !important;}</style><span class='tw-inquiries-going-away' style='font-size: 14px;font-weight: normal;display: none'><br /><br /><span class='alert alert-danger' style='display: inline-block;line-height: 20px'><i class='icon-warning red'></i> Advisory: This module is being retired on 03/11/2016 and will no longer be available in JalmeVo after that date. It is being replaced by the new, more powerful Leads module. If you are actively using this old inquiry module and have <strong>not</strong> converted your inquiries to leads, you will need to do so before 3/11/2016. If you have not received the Leads training to learn how to use the new Leads module, please schedule it as soon as possible. If you have questions about any of this, please contact the JalmeVo support staff.</span></span>"),
            TopToolbar = new List<ToolbarItemConfiguration> { ToolbarItemConfiguration.Action("Close") },
            Items = new List<LayoutFieldConfiguration>
            {
                FieldConfiguration.TemplateField("QuickViewTemplate")
            }
        };

        /// <summary>
        /// Lists related inquiries in a grid sorted by DateOfInquiry ascending, with Edit available
        /// from the toolbar.
        /// </summary>
        public LayoutConfiguration RelatedInquiriesForm => new FormConfiguration
        {
            LayoutCommand = "RELATEDINQUIRIESFORM",
            DataFields = new List<string>
            {
                "InquiryID",
                "Firstname",
                "Lastname",
                "DateOfInquiry"
            },
            TopToolbar = new List<ToolbarItemConfiguration> { ToolbarItemConfiguration.Action("Edit") },
            InitialSort = new SortBy { PropertyName = "DateOfInquiry", Direction = SortDirection.Ascending },
            Items = new List<LayoutFieldConfiguration>
            {
                new GridConfiguration
                {
                    // Double-clicking a row triggers the same Edit command as the toolbar button.
                    DoubleClickPropertyName = "Edit",
                    ColumnSetup = new List<GridColumnConfiguration>
                    {
                        GridColumnConfiguration.Simple("DateOfInquiry", 300),
                        GridColumnConfiguration.Simple("Firstname", 300),
                        GridColumnConfiguration.Simple("Lastname", 300)
                    }
                }
            }
        };

        #endregion
    }
}
