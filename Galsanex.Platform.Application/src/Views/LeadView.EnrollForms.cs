/*
 * Builds the form layouts for the Lead CRUD view. Each read-only property returns a newly built
 * FormConfiguration on every access, so nothing is cached or shared between the forms. The only
 * outside input is the Boolean client setting read in AdvancedForm. Each form has a LayoutCommand
 * name, the DataFields it works with, and a label and templates whose {{...}} placeholders refer
 * to those fields. Toolbar actions and buttons name server-side operations such as DoChangeProgram
 * or DoAdmission, and parameter maps rename fields before they are sent. Data-awareness rules tie
 * a field's visibility or enabled state to the value of another field.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using Galsanex.Platform.Application.Data;
using Galsanex.Common.Admin.Views;
using Galsanex.Common.Lib;
using Galsanex.Common;

namespace Galsanex.Platform.Application.Views
{
    /// <summary>
    /// This class defines the concatentated view associated with the model class Lead
    /// </summary>
    public partial class LeadView : Galsanex.Common.Admin.Views.CrudViewBaseSimple<Lead, Lead.Full, Lead.App, tw_Lead, Guid>
    {
        /// <summary>
        /// Main edit form for a lead: the picture block, the identity and demographic fields, and
        /// the toolbar that opens the change-program and change-super-term forms defined below.
        /// </summary>
        public LayoutConfiguration AdvancedForm
        {
            // The client setting is read on each access, so a change to it shows up the next time
            // the layout is requested, not only at startup.
            get
            {
                // The government ID layout entry is chosen first so that a single variable can be
                // placed in the Gender group below, whichever shape it takes.
                LayoutFieldConfiguration GovernmentIdentificationField = null;
                // Default shape is a plain auto field, used when the setting below is false.
                GovernmentIdentificationField = FieldConfiguration.Auto("GovernmentIdentification");
                // When the Boolean setting is true, the same GovernmentIdentification field is
                // wrapped in a fieldset that starts collapsed and can be toggled, so the value is
                // not on screen until the user expands it. The field stays in DataFields in both
                // cases, so only the display changes, not the data the form carries.
                if (ClientSettingBase<Boolean, ClientSettings.ObfuscateStudentGovernmentIDs>.GetValue())
                {
                    // The inner item is the same Auto("GovernmentIdentification") as the default,
                    // so binding and validation do not depend on the setting.
                    GovernmentIdentificationField = new FieldSetConfiguration
                    {
                        Collapsed = true,
                        Collapsible = true,
                        Label = LabelConfiguration.TextOnly("GovernmentID"),
                        CssClass = "tw-obfuscate-government-id-wrapper",
                        Items = new List<LayoutFieldConfiguration>
                        {
                            FieldConfiguration.Auto("GovernmentIdentification")
                        }
                    };
                }
                // The label placeholders {{Firstname}} and {{Lastname}} are filled from
                // DataFields, so the title follows the record. Every field placed in Items appears
                // in DataFields. PictureData and UploadedPicture feed the picture block, and
                // LeadID is not shown but is needed by the RemovePicture parameter map. The
                // toolbar's ChangeProgram and ChangeSuperTerm actions correspond to the
                // CHANGEPROGRAMFORM and CHANGESUPERTERMFORM layouts below.
                return new FormConfiguration
                {
                    LayoutCommand = "ADVANCEDFORM",
                    DataFields = new List<String>
                    {
                        "DateOfLead"
                        ,"Firstname"
                        ,"Lastname"
                        ,"NameNotKnown"
                        ,"Gender"
                        ,"DateOfBirth"
                        ,"FamilyType"
                        ,"IsSEVIS"
                        ,"IsSelfApplicant"
                        ,"LeadSource"
                        ,"LeadSourceID"
                        ,"HeardAboutID"
                        ,"HeardAboutOther"
                        ,"HeardAboutDate"
                        ,"HtmlNote"
                        ,"AdmissionID"
                        ,"StudentID"
                        ,"UploadedPicture"
                        ,"PictureData"
                        ,"ClassOfID"
                        ,"MiddleName"
                        ,"StudentIdentification"
                        ,"GovernmentIdentification"
                        ,"TrackingData"
                        ,"LeadID"
                    },
                    Label = LabelConfiguration.TextOnly("Lead Information for {{Firstname}} {{Lastname}}"),
                    ListenForDataChanges = true,
                    TopToolbar = new List<ToolbarItemConfiguration>
                    {
                        ToolbarItemConfiguration.Action("SaveAndClose")
                        ,ToolbarItemConfiguration.Action("Save")
                        ,ToolbarItemConfiguration.Action("ChangeProgram")
                        ,ToolbarItemConfiguration.Action("ChangeSuperTerm")
                        ,ToolbarItemConfiguration.Action("Close")
                    },

                    Items = new List<LayoutFieldConfiguration>
                    {
                        new FieldSetConfiguration
                        {
                            // The template shows the image from PictureData, capped at 256 by 256
                            // pixels, when it is not empty, and otherwise shows a text message.
                            // The row below pairs the upload field (width value 8) with the
                            // RemovePicture button (width value 4). The button sends LeadID under
                            // the name ParentID, and its rule disables it when PictureData has the
                            // value "null", so it cannot be pressed when there is no picture.
                            Label = LabelConfiguration.TextOnly("Picture"),
                            Items = new List<LayoutFieldConfiguration>
                            {
                                FieldConfiguration.TemplateField("{{#notEmpty PictureData}}<img style=\"max-width:256px;max-height:256px;\" src=\"{{PictureData}}\" />{{/notEmpty}}{{#empty PictureData}}No current picture to display{{/empty}}"),
                                new Fast.Horizontal(new Fast.Fields.Horizontal
                                {
                                    { FieldConfiguration.FileUpload("UploadedPicture").WithLabel(LabelConfiguration.TextOnly("Upload a picture")), 8},
                                    { 
                                        FieldConfiguration.Button("RemovePicture")
                                            .WithMap(new ParameterMap("LeadID", "ParentID"))
                                            .WithDataAwareness(new DataAwareChangeConfiguration 
                                            { 
                                                PropertyName = "PictureData"
                                                ,Value = "null"
                                                ,Type = DataAwareChangeTypeEnum.Disable
                                            }), 4 
                                    }
                                })
                            }
                        },
                        FieldConfiguration.Auto("DateOfLead")
                        ,new FH(new FFH
                        {
                            FieldConfiguration.Auto("Firstname"),
                            FieldConfiguration.Auto("MiddleName"), 
                            FieldConfiguration.Auto("Lastname")
                        })
                        ,new FH(new FFH
                        {
                            FieldConfiguration.Auto("Gender"),
                            FieldConfiguration.Auto("StudentIdentification"),
                            GovernmentIdentificationField
                        })
                        ,new FH(new FFH
                        {
                            FieldConfiguration.Auto("DateOfBirth"),
                            FieldConfiguration.Auto("ClassOfID"),
                            FieldConfiguration.Auto("FamilyType")
                        })
                        ,new FH(new FFH
                        {
                            FieldConfiguration.Auto("HeardAboutID"),
                            FieldConfiguration.Auto("HeardAboutOther"),
                            FieldConfiguration.Auto("HeardAboutDate"),
                        })
                        ,FieldConfiguration.Auto("HtmlNote")
                        ,FieldConfiguration.Auto("NameNotKnown")
                        ,FieldConfiguration.Auto("IsSEVIS")
                        ,FieldConfiguration.Auto("IsSelfApplicant")
                        ,FieldConfiguration.Auto("LeadSource")
                        ,FieldConfiguration.Auto("StudentID")
                        ,FieldConfiguration.Auto("AdmissionID")
                        ,FieldConfiguration.Auto("TrackingData")

                    }

                };
            }
        }


        //
        //Change Program
        //
        public LayoutConfiguration ChangeProgramForm
        {
            // Small modal form that moves the lead to another program. It has no Save action, so
            // the change is made only by the DoChangeProgram button.
            get
            {
                // ProgramID is shown read-only through the ProgramTitle template under the label
                // "Current Program", while NewProgramID is the editable choice. ProgramTitle must
                // therefore stay in DataFields, or the current-program line renders empty. The
                // button's width value of 12 gives it a row to itself.
                return new FormConfiguration
                {
                    LayoutCommand = "CHANGEPROGRAMFORM",
                    DataFields = new List<string>
                    {
                        "DateOfLead"
                        ,"Firstname"
                        ,"Lastname"
                        ,"ProgramID"
                        ,"ProgramTitle"
                        ,"NewProgramID"
                    },
                    Label = LabelConfiguration.TextOnly("Change Program for lead {{Firstname}} {{Lastname}}"),
                    TopToolbar = new List<ToolbarItemConfiguration>
                    {
                        ToolbarItemConfiguration.Action("Close")
                    },
                    Items = new List<LayoutFieldConfiguration>
                    {
                        FieldConfiguration.Auto("ProgramID").WithTemplate("{{ProgramTitle}}").WithLabel(LabelConfiguration.TextOnly("Current Program")),
                        FieldConfiguration.Auto("NewProgramID"),
                        new Fast.Horizontal(new Fast.Fields.Horizontal
                        {
                            { FieldConfiguration.Button("DoChangeProgram"), 12 }
                        })
                    }
                };
            }
        }

        //
        //Change SuperTerm
        //
        public LayoutConfiguration ChangeSuperTermForm
        {
            // Same pattern as ChangeProgramForm, applied to the super term, which the user-facing
            // labels call the Academic Year.
            get
            {
                // The current value comes from SuperTermForChangeID rather than a SuperTermID
                // field and is shown through SuperTermTitle. NewSuperTermID is the user's
                // selection, which DoChangeSuperTerm acts on.
                return new FormConfiguration
                {
                    LayoutCommand = "CHANGESUPERTERMFORM",
                    DataFields = new List<string>
                    {
                        "DateOfLead",
                        "Firstname",
                        "Lastname",
                        "SuperTermForChangeID",
                        "SuperTermTitle",
                        "NewSuperTermID"
                    },
                    Label = LabelConfiguration.TextOnly("Change Academic Year for lead {{Firstname}} {{Lastname}}"),
                    TopToolbar = new List<ToolbarItemConfiguration>
                    {
                        ToolbarItemConfiguration.Action("Close")
                    },
                    Items = new List<LayoutFieldConfiguration>
                    {
                        FieldConfiguration.Auto("SuperTermForChangeID").WithTemplate("{{SuperTermTitle}}").WithLabel(LabelConfiguration.TextOnly("Current Academic Year")),
                        FieldConfiguration.Auto("NewSuperTermID"),
                        new Fast.Horizontal(new Fast.Fields.Horizontal
                        {
                            {FieldConfiguration.Button("DoChangeSuperTerm"), 12 }
                        })
                    }
                };
            }
        }

        //
        //Reenroll
        //
        public LayoutConfiguration ReenrollForm
        {
            // Creates a re-enrollment prospect from an existing student record. The user picks the
            // academic year and program, and the DoReenroll button submits them.
            get
            {
                // The label contains <b> markup, which is passed into the label text as is. The
                // DoReenroll map renames the form's fields to the names the action receives:
                // SuperTermForReenrollID is sent as SuperTermID and UpgradeProgramID as ProgramID.
                // Renaming either form field means updating the map. No parameter map is attached
                // for LeadID here, unlike RemovePicture.
                return new FormConfiguration
                {
                    LayoutCommand = "REENROLLFORM",
                    DataFields = new List<string>
                    {
                        "LeadID",
                        "Firstname",
                        "Lastname",
                        "UpgradeProgramID",
                        "SuperTermForReenrollID"
                    },
                    Label = LabelConfiguration.TextOnly("Create Re-enrollment Prospect from student <b>{{Firstname}} {{Lastname}}</b>"),
                    TopToolbar = new List<ToolbarItemConfiguration>
                    {
                        ToolbarItemConfiguration.Action("Close")
                    },
                    Items = new List<LayoutFieldConfiguration>
                    {
                        FieldConfiguration.TemplateField("<p>Choose the Academic Year and Program this student is a prospect for:</p>"),
                        FieldConfiguration.Auto("SuperTermForReenrollID"),
                        FieldConfiguration.Auto("UpgradeProgramID"),
                        FieldConfiguration.Button("DoReenroll").WithMap(new ParameterMap("SuperTermForReenrollID", "SuperTermID").AddTo("UpgradeProgramID", "ProgramID"))
                    }
                };
            }
        }

        //
        //PhasesRibbon 
        //

        public LayoutConfiguration PhasesRibbonForm
        {
            // Read-only strip that shows the lead's phases in order as a breadcrumb list. It has
            // no toolbar and no editable fields, and it listens for data changes like
            // AdvancedForm.
            get
            {
                // The template loops over Phases, and each item must supply Title and
                // CurrentStatusType. CurrentStatusType is placed directly into the CSS class
                // tw-lead-status-ribbon-{type} and the icon class icon-{type}-tw, so the styles
                // must have a class for every value that can occur. The quick tip is a fixed
                // legend of six swatches with inline colours: Skipped, In Progress, Completed,
                // ready to begin a new phase, On Hold, and Failed/Withdrawn. It is not generated
                // from the ribbon classes, so a styling change to the ribbon must be mirrored here
                // by hand.
                return new FormConfiguration
                {
                    LayoutCommand = "PHASESRIBBONFORM",
                    DataFields = new List<string>
                    {
                        "Phases"
                    },
                    ListenForDataChanges = true,
                    CssClass = "tw-lead-phases-ribbon-wrapper",
                    Items = new List<LayoutFieldConfiguration>
                    {
                        FieldConfiguration.TemplateField("<ol class=\"breadcrumb\">{{#each Phases}}<li class=\"tw-lead-status-ribbon-{{CurrentStatusType}}\"><span><i class=\"icon-{{CurrentStatusType}}-tw\"></i>{{Title}}</span></li>{{/each}}</ol>")
                        .WithQuickTip("Key:<br /><span style='display: inline-block; background-color: #3f96d4 !important; height: 20px; width: 20px;'></span> Skipped<br /><span style='display: inline-block; background-color: #6c9842 !important; height: 20px; width: 20px;'></span> In Progress<br /><span style='display: inline-block; background-color: #1d6fa6 !important; height: 20px; width: 20px;'></span> Completed<br /><span style='display: inline-block; background-color: #b4c2cc !important; background-image: repeating-linear-gradient(45deg, transparent, transparent 14px, #7da953 0px, #7da953 35px); height: 20px; width: 20px;'></span> Previous Phase Completed, Ready to Begin New Phase<br /><span style='display: inline-block; background-color: #fe9e19 !important; height: 20px; width: 20px;'></span> On Hold<br /><span style='display: inline-block; background-color: #b52c26 !important; height: 20px; width: 20px;'></span> Failed/Withdrawn<br />")
                    }
                };
            }
        }

        //
        //Admit
        //
        public LayoutConfiguration AdmitForm
        {
            // Admission form. It confirms the lead and program and optionally enrolls the lead in
            // the same step when the Enroll box is ticked.
            get
            {
                // IgnoreDirty is set, as in EnrollLeadForm, unlike the edit forms. TermID and
                // EnrollmentDate are shown only while the Enroll checkbox has the value "true", so
                // with Enroll unticked the user sees only ClassOfID and the DoAdmission button.
                // ProgramID, SuperTermID and LeadID are carried in DataFields without being shown.
                // ThingName, Firstname, Lastname and ProgramTitle exist only for the confirmation
                // sentence.
                return new FormConfiguration
                {
                    LayoutCommand = "ADMITFORM",
                    DataFields = new List<string>
                    {
                        "LeadID"
                        ,"ClassOfID"
                        ,"ProgramID"
                        ,"Enroll"
                        ,"TermID"
                        ,"SuperTermID"
                        ,"ProgramTitle"
                        ,"Firstname"
                        ,"Lastname"
                        ,"ThingName"
                        ,"EnrollmentDate"
                    },
                    Label = LabelConfiguration.TextOnly("Admit Lead"),
                    IgnoreDirty = true,
                    TopToolbar = new List<ToolbarItemConfiguration>
                    {
                        ToolbarItemConfiguration.Action("Close")
                    },
                    Items = new List<LayoutFieldConfiguration>
                    {
                        FieldConfiguration.TemplateField("Admit {{ThingName}} <b>{{Firstname}} {{Lastname}}</b> into Program <b>{{ProgramTitle}}</b>.")
                        ,FieldConfiguration.Auto("ClassOfID")
                        ,FieldConfiguration.CheckBox("Enroll")
                        ,FieldConfiguration.Auto("TermID").WithDataAwareness(new DataAwareChangeConfiguration 
                        {
                            Type = DataAwareChangeTypeEnum.Visible
                            ,Value = "true" 
                            ,PropertyName = "Enroll"
                        })
                        ,FieldConfiguration.Auto("EnrollmentDate").WithDataAwareness(new DataAwareChangeConfiguration 
                        {
                            Type = DataAwareChangeTypeEnum.Visible
                            ,Value = "true" 
                            ,PropertyName = "Enroll"
                        })
                        ,FieldConfiguration.Button("DoAdmission")
                    }
                };
            }
        }

        //
        //Enroll Lead
        //

        public LayoutConfiguration EnrollLeadForm
        {
            // Enrollment form for an already admitted lead. It offers the action both as the
            // DoEnroll toolbar item and as the DoEnrollment button in the body.
            get
            {
                // The first template renders only when PictureData is not empty. It shows the
                // picture at up to 200 by 200 pixels with a note that the image will replace the
                // photo on the student's person record. With no picture, the block is left out
                // entirely rather than replaced with a message as in AdvancedForm. TermID and
                // EnrollmentDate are always visible here, unlike AdmitForm, where they depend on
                // the Enroll checkbox.
                return new FormConfiguration
                {
                    LayoutCommand = "ENROLLLEADFORM",
                    DataFields = new List<string>
                    {
                        "LeadID"
                        ,"ProgramID"
                        ,"TermID"
                        ,"ProgramTitle"
                        ,"Firstname"
                        ,"Lastname"
                        ,"ThingName"
                        ,"EnrollmentDate"
                        ,"PictureData"
                    },
                    Label = LabelConfiguration.TextOnly("Enroll Lead"),
                    IgnoreDirty = true,
                    TopToolbar = new List<ToolbarItemConfiguration>
                    {
                        ToolbarItemConfiguration.Action("DoEnroll"),
                        ToolbarItemConfiguration.Action("Close")
                    },
                    Items = new List<LayoutFieldConfiguration>
                    {
                        FieldConfiguration.TemplateField("{{#notEmpty PictureData}}<div style=\"margin-bottom: 15px\"><img style=\"max-width: 200px; max-height: 200px;\" src=\"{{PictureData}}\" /><br /><em>NOTE: The image shown here will be copied to the student's person record after they are re-enrolled and will replace any existing photo in their person record.</em></div>{{/notEmpty}}"),
                        FieldConfiguration.TemplateField("Enroll {{ThingName}} <b>{{Firstname}} {{Lastname}}</b> into Program <b>{{ProgramTitle}}</b>.")
                        ,FieldConfiguration.Auto("TermID")
                        ,FieldConfiguration.Auto("EnrollmentDate")
                        ,FieldConfiguration.Button("DoEnrollment")
                    }
                };
            }
        }

        //
        //ShowStatus
        //
        public LayoutConfiguration ShowStatusForm
        {
            // Status widget for a lead. It shows an icon, the current status text, and a
            // ManageStatus button, nested inside widget-box, widget-header and widget-body
            // containers that take their look from CSS classes.
            get
            {
                // LastStatusTypeClass is used both as part of the icon's CSS class and as its
                // title tooltip, and it also sets the wrapper class
                // tw-lead-view-current-status-is-{value}, so its values must match stylesheet
                // class names. The three body columns use col-xs-3, col-xs-5 and col-xs-4, which
                // add up to the 12 columns of the Bootstrap grid that these class names follow.
                // Changing one width needs a matching change to another to keep them on one line.
                // The form listens for data changes, like AdvancedForm and the phases ribbon,
                // while the modal action forms do not.
                return new FormConfiguration
                {
                    LayoutCommand = "SHOWSTATUSFORM",
                    DataFields = new List<String>
                    {
                        "LeadID"
                        ,"CurrentStatusFull"
                        ,"LastStatusTypeClass",
                    },
                    ListenForDataChanges = true,
                    Items = new List<LayoutFieldConfiguration>
                    {
                        new Fast.Horizontal(new Fast.Fields.Horizontal
                        {
                            ContainerConfiguration.SimpleContainer(
                                SizeConfiguration.Anchor100,
                                new List<LayoutFieldConfiguration>
                                {
                                #region Title Strip
                                    ContainerConfiguration.SimpleContainer(
                                        SizeConfiguration.Anchor100,
                                        new List<LayoutFieldConfiguration>()
                                        {
                                            FieldConfiguration.TemplateField("<div>Lead Status</div>")
                                        }).WithCssClass("widget-header"),
                                #endregion

                                #region Body
                                    ContainerConfiguration.SimpleContainer(
                                        SizeConfiguration.Anchor100,
                                        new List<LayoutFieldConfiguration>
                                        {
                                            ContainerConfiguration.SimpleContainer(
                                                SizeConfiguration.Anchor100,
                                                new List<LayoutFieldConfiguration>
                                                {
                                                    FieldConfiguration.TemplateField("<i class=\"tw-lead-status-icon-{{LastStatusTypeClass}}\" title=\"{{LastStatusTypeClass}}\"></i>")
                                                    .WithCssClass("col-xs-3"),
                                                    FieldConfiguration.TemplateField("<span class=\"tw-lead-view-current-status-wrapper tw-lead-view-current-status-is-{{LastStatusTypeClass}}\"><span class=\"tw-lead-view-current-status-title\">Current Status:</span><br /><span class=\"tw-lead-view-current-status\">{{CurrentStatusFull}}</span></div>")
                                                    .WithCssClass("col-xs-5"),
                                                    ContainerConfiguration.SimpleContainer(
                                                    SizeConfiguration.Anchor100,
                                                    new List<LayoutFieldConfiguration>
                                                    {
                                                        FieldConfiguration.Button("ManageStatus")
                                                    })
                                                    .WithCssClass("col-xs-4 tw-change-status-button-wrapper")

                                                })
                                            .WithCssClass("widget-main clearfix")

                                        })
                                    .WithCssClass("widget-body")
                                    #endregion
                                })
                            .WithCssClass("widget-box")
                        })

                    }
                };
            }
        }
    }
}
