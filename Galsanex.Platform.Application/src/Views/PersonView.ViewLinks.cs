/*
 * Supplies, from one part of the partial PersonView class, the form layouts and view links the
 * person view offers: three form layouts (quick-add list, on-demand quick add, impersonation
 * launch), links that open other views, exporters, mail merges and reports, plus one
 * template-field string. Each property getter builds a new configuration object on every read, so
 * no state is shared between reads and the order of calls does not matter. The layouts bind
 * displayed fields to the names in their DataFields lists. QuickAddList also registers a reaction
 * that looks up the person picked in QuickPersonID and sends back a Gender value for the form.
 */
using System;
using System.Collections.Generic;
using Galsanex.Common.Admin.Views;
using Galsanex.Common.Lib;
using System.Web;
using Galsanex.Platform.Application.Data;
using Galsanex.Platform.Application.Reporting;
using Galsanex.Platform.Application.Datasources;
using Galsanex.Common.Admin;
using Galsanex.Platform.Application.Reporting.ReportNew.HealthInfo;
using Galsanex.Platform.Application.Reporting.ReportNew.MailingLabels.People;
using Galsanex.Platform.Application.Reporting.ReportNew;
using Galsanex.Common.Lib.Application;

namespace Galsanex.Platform.Application.Views
{
    public partial class PersonView : CrudViewBaseSimple<Person,
           Person.Full,
           Person.App,
        tw_Person,
        Guid>
    {
        /// <summary>
        /// Builds the quick-add list form: an optional heading from PersonTypeTitle, picklists for
        /// person, relation and address, a gender radio group, a communication flag and contact
        /// text boxes, and a reaction that presets Gender from the chosen person.
        /// </summary>
        public LayoutConfiguration QuickAddList
        {
            get
            {
                // A new FormConfiguration is made on each read, so a caller that edits the
                // returned layout does not change what the next read returns.
                var layout = new FormConfiguration();
                layout.LayoutCommand = "QUICKADDLIST";
                layout.Padding = 5;
                // Fixed 800 by 500 box, larger than the 600 by 320 on-demand form below.
                layout.Size = SizeConfiguration.Box(800, 500);
                // An empty list, not null, is assigned, so the toolbar holds no items.
                layout.TopToolbar = new List<ToolbarItemConfiguration>
                {
                };
                // ParentID and ParentSystemClassID appear here but get no visible field in Items,
                // and PersonTypeTitle is used only by the heading template; the rest each back one
                // input below.
                layout.DataFields = new List<string>()
                    {"ParentID", "ParentSystemClassID", "QuickPersonID", "QuickAddressID", "RelativeTypeID", "QuickEmail", "QuickPhoneNumber", "ReceiveCommunication", "Gender", "PersonTypeTitle"};
                layout.Items = new List<LayoutFieldConfiguration>()
                    {
                        new InlineListConfiguration()
                        {
                            // Fields appear in this order in one inline list; the template writes
                            // an h2 heading only when PersonTypeTitle exists, so a form without a
                            // title starts straight at the Name picklist, and the gender choices
                            // come from a new GenderPickList on each read.
                            Items =
                                new List<LayoutFieldConfiguration>()
                                    {FieldConfiguration.TemplateField("{{#exists PersonTypeTitle}}<h2>{{PersonTypeTitle}}</h2>{{/exists}}"), 
                                    FieldConfiguration.Picklist("QuickPersonID", "Name"),
                                    FieldConfiguration.RadioGroup("Gender", "Gender", new RadioGroupConfiguration(){Items = (new GenderPickList()).GetItems()}),
                                    FieldConfiguration.Picklist("RelativeTypeID", "Relation"),
                                    FieldConfiguration.Picklist("QuickAddressID", "Address"),
                                    FieldConfiguration.Auto("ReceiveCommunication"),
                                    FieldConfiguration.TextBox("QuickEmail"), FieldConfiguration.TextBox("QuickPhoneNumber")}
                        }
                    };
                // One reaction is registered; it carries a named lambda that runs against the
                // form's parameter values.
                layout.Reactions = new List<ReactionConfiguration>()
                {
                    new ReactionConfiguration()
                    {
                        // Only a change to QuickPersonID triggers the lookup; editing any other
                        // field leaves this reaction idle.
                        Trigger = new ReactionTriggerConfiguration()
                        {
                            PropertyNames = new List<string>(){"QuickPersonID"},
                        },
                        ReactionMethod = MethodConfiguration.ReactionLambdaMethod("Get Person", delegate(ParameterDictionary p)
                        {
                            // A missing key falls back to null, and null or empty text returns
                            // null at once without any person lookup.
                            var str = p.GetValueOr<string>("QuickPersonID", null);
                            if (string.IsNullOrEmpty(str)) return null;
                            // Parsing and lookup are wrapped so that any exception ends in the
                            // null return at the bottom instead of leaving the lambda.
                            try
                            {
                                // The Guid string constructor throws a FormatException for text
                                // not in a recognised Guid format, which the catch below turns
                                // into a null result.
                                Guid id = new Guid(str);
                                var selectedPerson = Person.Get(id);

                                // A stored Gender of null or empty falls back to "F"; for example
                                // a person with Gender "" yields { Gender = "F" }, while a stored
                                // "M" is passed on unchanged.
                                var resultingGender = selectedPerson.Gender;
                                if (string.IsNullOrEmpty(resultingGender))
                                    resultingGender = "F";
                                // The anonymous object carries only Gender, so that is the single
                                // value this reaction hands back for the form.
                                if (selectedPerson != null)
                                    return new { Gender = resultingGender };
                            }
                            catch
                            {
                            }
                            // Reached when the lookup throws or the return above is not taken.
                            return null;
                        })
                    }
                };
                return layout;
            }
        }

        /// <summary>
        /// Builds the on-demand quick-add form: the same person, relation, address and contact
        /// fields as QuickAddList, but with no heading, gender, communication flag or reaction, and
        /// with its own Save and Cancel buttons set side by side.
        /// </summary>
        public LayoutConfiguration QuickAddOnDemandForm
        {
            get
            {
                var layout = new FormConfiguration();
                layout.LayoutCommand = "QUICKADDONDEMANDFORM";
                layout.Size = SizeConfiguration.Box(600, 320);
                // The single toolbar action QuickAddOnDemandNew is set to move focus to
                // QuickPersonID, the same field FocusPropertyName names below.
                layout.TopToolbar = new List<ToolbarItemConfiguration>
                {
                    ToolbarItemConfiguration.Action("QuickAddOnDemandNew").WithFocusOn("QuickPersonID")
                };
                // IgnoreDirty is set here and not in the other two layouts of this file.
                layout.IgnoreDirty = true;
                // InquiryID and the first listed name have no input in Items below; they ride
                // along with the form data, so their spelling must stay as listed for the values
                // to bind.
                layout.DataFields = new List<string>()
                    {"PesronID", "InquiryID", "QuickPersonID", "QuickAddressID", "RelativeTypeID", "QuickEmail", "QuickPhoneNumber"};
                // The form opens with focus on the person picklist, the first field in the list.
                layout.FocusPropertyName = "QuickPersonID";
                layout.Items = new List<LayoutFieldConfiguration>()
                    {
                        new InlineListConfiguration()
                        {
                            // Default styles are switched off for this inline list only;
                            // QuickAddList's inline list leaves the setting untouched.
                            DontAttachDefaultStyles = true,
                            Items =
                                new List<LayoutFieldConfiguration>()
                                    {FieldConfiguration.Picklist("QuickPersonID", "Name"),
                                    FieldConfiguration.Picklist("RelativeTypeID", "Relation"),
                                    FieldConfiguration.Picklist("QuickAddressID", "Address"),
                                    FieldConfiguration.TextBox("QuickEmail"), FieldConfiguration.TextBox("QuickPhoneNumber"),
                                    new Galsanex.Common.Admin.Views.Fast.Horizontal(new List<LayoutFieldConfiguration>() 
                                    {
                                        FieldConfiguration.Button("SaveForOnDemand"),FieldConfiguration.Button("CancelOnDemand"),
                                    }
                                    )
                                    }
                        }
                    };

                return layout;
            }
        }

        /// <summary>
        /// Builds a read-only form whose only content is a link into the portal carrying the
        /// session id, with a single Close action in the toolbar.
        /// </summary>
        public LayoutConfiguration LaunchImpersonateForm
        {
            get
            {
                var layout = new FormConfiguration();
                layout.LayoutCommand = "LAUNCHIMPERSONATEFORM";

                layout.Label = LabelConfiguration.TextOnly("Impersonation Session Ready");

                // SessionID is the sole data field, and the template below reads nothing else.
                layout.DataFields = new List<string>() { "SessionID" };
                layout.TopToolbar = new List<ToolbarItemConfiguration>() { ToolbarItemConfiguration.Action("Close") };
                // The template substitutes {{SessionID}} into the href as the SESSION query value;
                // target _blank asks the browser to open the portal in a new tab or window.
                layout.Items = new List<LayoutFieldConfiguration>()
                    {
                        FieldConfiguration.TemplateField("Your impersonation session is ready to go:<br/><a target=\"_blank\" href=\"/portal?SESSION={{SessionID}}\">Impersonate Person</a>")
                    };

                return layout;
            }
        }

        /// <summary>
        /// Both request links come from the same CreateFor helper and differ only in command name,
        /// target view type and label text.
        /// </summary>
        public ViewLinkConfiguration MPFRequestForPerson
        {
            get
            {
                return MultiPartFormRequestBatchTypeViewBase.CreateFor("MPFRequestForPerson", typeof(MultiPartFormRequestBatchTypePeopleSendToPersonView), LabelConfiguration.TextAndIcon("Request Info about Person: Alert Person" , "tw-icon-sendnow"));
            }
        }

        public ViewLinkConfiguration MPFRequestForGuardians
        {
            get
            {
                return MultiPartFormRequestBatchTypeViewBase.CreateFor("MPFRequestForGuardians", typeof(MultiPartFormRequestBatchTypePeopleSendToGuardiansView), LabelConfiguration.TextAndIcon("Request Info about Person: Alert Guardians" , "tw-icon-sendnow"));
            }
        }

        /// <summary>
        /// The export link is keyed on PersonID and offers seven datasources; a separate new
        /// PersonStandardQueryBasic instance is passed as the last argument, apart from the list.
        /// </summary>
        public ViewLinkConfiguration ExportPeople
        {
            get
            {
                    return ExportMapView.CreateFor("ExportPeople", "PersonID", LabelConfiguration.TextAndIcon("Export People" , "tw-icon-export"), "ExportPeople",
                        new List<IGalsanexDatasource>()
                                 { 
                                            new PersonStandardQueryBasic(), 
                                            new PersonStandardQueryFull(), 
                                            new FamiliesQuery(), 
                                            new FamiliesQueryByDefault(), 
                                            new HouseholdStandardQueryFull(), 
                                            new HouseholdStandardQueryOmitDoNotSolicit(), 
                                            new PaymentScheduleQuery()
                                 }, new PersonStandardQueryBasic());
            }
        }

        /// <summary>
        /// Each mail-merge link is created by CreateFor on a new merger object and keyed on
        /// PersonID; the three links differ in merger class, command name and label.
        /// </summary>
        public ViewLinkConfiguration MailMerge
        {
            get
            {
                return (new PersonMailMerge()).CreateFor("MailMerge", "PersonID", LabelConfiguration.TextAndIcon("Mail Merge", "tw-icon-export"));
            }
        }

        /// <summary>
        /// The household merge that includes do-not-solicit entries; the link after it uses the
        /// omitting merger with the same key column.
        /// </summary>
        public ViewLinkConfiguration HouseholdMailMergeInclude
        {
            get
            {
                return (new HouseholdMailMerge()).CreateFor("HouseholdMailMergeInclude", "PersonID", LabelConfiguration.TextAndIcon("Mail Merge (Per Household) - Include Do Not Solicit"
                    , "tw-icon-export"));
            }
        }

        public ViewLinkConfiguration HouseholdMailMergeOmit
        {
            get
            {
                return (new HouseholdOmitDoNotSolicitMailMerge()).CreateFor("HouseholdMailMergeOmit", "PersonID", LabelConfiguration.TextAndIcon("Mail Merge (Per Household) - Omit Do Not Solicit", "tw-icon-export"));
            }
        }

        /// <summary>
        /// Opens the user-code view at GENERATEUSERCODES for one or more selected rows;
        /// GenerateUserCodesSingle below shares view, command and label and differs only in
        /// selection.
        /// </summary>
        public ViewLinkConfiguration GenerateUserCodes
        {
            get
            {
                return new ViewLinkConfiguration
                {
                    ViewName = typeof(PersonUserCodeView),
                    Command = "GENERATEUSERCODES",
                    Label = LabelConfiguration.TextAndIcon("Send Signup Link", "tw-icon-sendnow"),
                    Launch = LaunchConfiguration.Window,
                    Selection = SelectionConfiguration.RequiredAndEnableOnWithMulti()
                };
            }
        }

        /// <summary>
        /// Same target as GenerateUserCodes, but requires a selection and auto-selects the first
        /// row, as the student links below do.
        /// </summary>
        public ViewLinkConfiguration GenerateUserCodesSingle
        {
            get
            {
                return new ViewLinkConfiguration
                {
                    ViewName = typeof(PersonUserCodeView),
                    Command = "GENERATEUSERCODES",
                    Label = LabelConfiguration.TextAndIcon("Send Signup Link", "tw-icon-sendnow"),
                    Launch = LaunchConfiguration.Window,
                    Selection = SelectionConfiguration.IsRequiredAndAutoSelectFirst()
                };
            }
        }

        /// <summary>
        /// Opens the sync view at its PREPARE command in a window, for one or more selected rows.
        /// </summary>
        public ViewLinkConfiguration SyncMailChimp
        {
            get
            {
                return new ViewLinkConfiguration
                {
                    ViewName = typeof(PersonSyncMailChimpView),
                    Command = "PREPARE",
                    Label = LabelConfiguration.TextAndIcon("Sync with MailChimp", "tw-icon-cloudupload"),
                    Launch = LaunchConfiguration.Window,
                    Selection = SelectionConfiguration.RequiredAndEnableOnWithMulti()
                };
            }
        }

        /// <summary>
        /// Opens the mass-tag view at its form layout, passing the system class id read from a new
        /// Person so the tag view receives the class of the selected rows; CanAcceptSelectAll is
        /// set on no other link in this file.
        /// </summary>
        public ViewLinkConfiguration MassTag
        {
            get
            {
                return new ViewLinkConfiguration
                {
                    ViewName = typeof(MassTagView),
                    Command = "MASSTAG",
                    LayoutCommand = "MASSTAGFORM",
                    Parameters = new ParameterDictionary("ParentSystemClassID", new Person().GetSystemClassId()),
                    Label = LabelConfiguration.TextAndIcon("Mass Tag", "tw-icon-mass-tag"),
                    Selection = SelectionConfiguration.RequiredAndEnableOnWithMulti(),
                    CanAcceptSelectAll = true
                };
            }
        }

        /// <summary>
        /// Sets no Selection, unlike the record-based links, and opens the student quick-add view
        /// at NEW in a window.
        /// </summary>
        public ViewLinkConfiguration StudentQuickAdd
        {
            get
            {
                return new ViewLinkConfiguration
                {
                    ViewName = typeof(StudentView.QuickAdd),
                    Command = "NEW",
                    Label = LabelConfiguration.TextAndIcon("Quick Add New Student", "tw-icon-quick-add"),
                    Launch = LaunchConfiguration.Window
                };
            }
        }

        /// <summary>
        /// Merge requires a selection and accepts two rows; ParameterMapping pairs the PersonID
        /// value with the DeletePersonID parameter that the merge view's STEPONE command receives.
        /// </summary>
        public ViewLinkConfiguration Merge
        {
            get
            {
                return new ViewLinkConfiguration
                {
                    ViewName = typeof(PersonView.MergeView),
                    Command = "STEPONE",
                    Selection = SelectionConfiguration.RequiredAndEnableOn(),
                    CanAcceptTwoRows = true,
                    Label = LabelConfiguration.TextAndIcon("Merge", "tw-icon-merge"),
                    Launch = LaunchConfiguration.Window,
                    ParameterMapping = new ParameterMap("PersonID", "DeletePersonID")
                };
            }
        }

        /// <summary>
        /// Opens NiceView at EDIT in a window; like Merge, it uses RequiredAndEnableOn without a
        /// multi-row option.
        /// </summary>
        public ViewLinkConfiguration EditNice
        {
            get
            {
                return new ViewLinkConfiguration
                {
                    ViewName = typeof(PersonView.NiceView),
                    Command = "EDIT",
                    Selection = SelectionConfiguration.RequiredAndEnableOn(),
                    Label = LabelConfiguration.TextAndIcon("Quick Edit", "tw-icon-edit"),
                    Launch = LaunchConfiguration.Window
                };
            }
        }

        /// <summary>
        /// Opens the quick person view at NEW with no selection, the person counterpart of
        /// StudentQuickAdd.
        /// </summary>
        public ViewLinkConfiguration QuickNew
        {
            get
            {
                return new ViewLinkConfiguration
                {
                    ViewName = typeof(Views.QuickPersonView),
                    Command = "NEW",
                    Label = LabelConfiguration.TextAndIcon("Quick Add New Person", "tw-icon-quick-add"),
                    Launch = LaunchConfiguration.Window
                };
            }
        }

        /// <summary>
        /// Opens the send-email view at MAIN for one or more selected rows.
        /// </summary>
        public ViewLinkConfiguration PersonSendEmailView
        {
            get
            {
                return new ViewLinkConfiguration
                {
                    Command = "MAIN",
                    ViewName = typeof(PersonSendEmailView),
                    Label = LabelConfiguration.TextAndIcon("Send Email", "tw-icon-sendnewemail"),
                    Launch = LaunchConfiguration.Window,
                    Selection = SelectionConfiguration.RequiredAndEnableOnWithMulti()
                };
            }
        }

        /// <summary>
        /// MakeStudent and ViewStudent both open StudentView for the first selected row; they
        /// differ only in command, FROMPERSON here and EDIT below, and label.
        /// </summary>
        public ViewLinkConfiguration MakeStudent
        {
            get
            {
                return new ViewLinkConfiguration
                {
                    Command = "FROMPERSON",
                    ViewName = typeof(StudentView),
                    Label = LabelConfiguration.TextAndIcon("Add Student Record", "tw-icon-child"),
                    Launch = LaunchConfiguration.Window,
                    Selection = SelectionConfiguration.IsRequiredAndAutoSelectFirst()
                };
            }
        }

        public ViewLinkConfiguration ViewStudent
        {
            get
            {
                return new ViewLinkConfiguration()
                {
                    ViewName = typeof(StudentView),
                    Command = "EDIT",
                    Label = LabelConfiguration.TextAndIcon("View Student Information", "tw-icon-child"),
                    Launch = LaunchConfiguration.Window,
                    Selection = SelectionConfiguration.IsRequiredAndAutoSelectFirst()
                };
            }
        }

        /// <summary>
        /// Each report link from here down passes LaunchReportAllowAll four things: a link name
        /// equal to the property name, the report type by full namespace, a label and an icon
        /// class.
        /// </summary>
        public ViewLinkConfiguration HealthInfoFullPersonReport
        {
            get
            {
                return ReportActionLibrary.LaunchReportAllowAll("HealthInfoFullPersonReport", typeof(Galsanex.Platform.Application.Reporting.ReportNew.HealthInfo.HealthInfoFullPersonReport),
                    "Health Info - Per Person", "tw-icon-heart");
            }
        }
        
        public ViewLinkConfiguration PersonDynamicMailingLabelsReport
        {
            get
            {
                return ReportActionLibrary.LaunchReportAllowAll("PersonDynamicMailingLabelsReport", typeof(Galsanex.Platform.Application.Reporting.ReportNew.MailingLabels.People.PersonDynamicMailingLabelsReport),
                    "Mailing Labels - Per Household w/ Dynamic Salutation", "tw-icon-mailing-labels");
            }
        }

        public ViewLinkConfiguration PersonMailingLabelsReport
        {
            get
            {
                return ReportActionLibrary.LaunchReportAllowAll("PersonMailingLabelsReport", typeof(Galsanex.Platform.Application.Reporting.ReportNew.MailingLabels.People.PersonMailingLabelsReport),
                    "Mailing Labels - Per Person", "tw-icon-mailing-labels");
            }
        }

        /// <summary>
        /// The link name ends in ParentsOfReport while the report type is
        /// PersonWithParentsOfMailingLabelsReport, so search by the type name to find the report
        /// class.
        /// </summary>
        public ViewLinkConfiguration PersonMailingLabelsParentsOfReport
        {
            get
            {
                return ReportActionLibrary.LaunchReportAllowAll("PersonMailingLabelsParentsOfReport", typeof(Galsanex.Platform.Application.Reporting.ReportNew.MailingLabels.People.PersonWithParentsOfMailingLabelsReport),
                    "Mailing Labels - Per Person, Default Address Only (with \"Parents of\")", "tw-icon-mailing-labels");
            }
        }

        /// <summary>
        /// Differs from the link above by using all addresses rather than only the default one, as
        /// its label states.
        /// </summary>
        public ViewLinkConfiguration PersonWithParentsOfAllAddressesMailingLabelsReport
        {
            get
            {
                return ReportActionLibrary.LaunchReportAllowAll("PersonWithParentsOfAllAddressesMailingLabelsReport", typeof(Galsanex.Platform.Application.Reporting.ReportNew.MailingLabels.People.PersonWithParentsOfAllAddressesMailingLabelsReport),
                    "Mailing Labels - Per Person, All Addresses (with \"Family of\")", "tw-icon-mailing-labels");
            }
        }

        public ViewLinkConfiguration PersonPerHouseholdMailingLabelsReport
        {
            get
            {
                return ReportActionLibrary.LaunchReportAllowAll("PersonPerHouseholdMailingLabelsReport", typeof(Galsanex.Platform.Application.Reporting.ReportNew.MailingLabels.People.PersonPerHouseholdMailingLabelsReport),
                    "Mailing Labels - Per Household", "tw-icon-household-mailing-labels");
            }
        }

        /// <summary>
        /// The default-address-only form of PersonPerHouseholdMailingLabelsReport, with its own
        /// report type and the same household icon.
        /// </summary>
        public ViewLinkConfiguration PersonPerHouseholdDefaultAddressOnlyMailingLabelsReport
        {
            get
            {
                return ReportActionLibrary.LaunchReportAllowAll("PersonPerHouseholdDefaultAddressOnlyMailingLabelsReport", typeof(Galsanex.Platform.Application.Reporting.ReportNew.MailingLabels.People.PersonPerHouseholdDefaultAddressOnlyMailingLabelsReport),
                    "Mailing Labels - Per Household, Default Address Only", "tw-icon-household-mailing-labels");
            }
        }

        public ViewLinkConfiguration PersonPerHouseholdUseSalutationMailingLabelsReport
        {
            get
            {
                return ReportActionLibrary.LaunchReportAllowAll("PersonPerHouseholdUseSalutationMailingLabelsReport", typeof(Galsanex.Platform.Application.Reporting.ReportNew.MailingLabels.People.PersonPerHouseholdUseSalutationMailingLabelsReport),
                    "Mailing Labels - Per Household w/ Family Salutation", "tw-icon-salutation-mailing-labels");
            }
        }

        /// <summary>
        /// Combines the family-salutation and default-address-only variants in one report type.
        /// </summary>
        public ViewLinkConfiguration PersonPerHouseholdDefaultAddressOnlyUseSalutationMailingLabelsReport
        {
            get
            {
                return ReportActionLibrary.LaunchReportAllowAll("PersonPerHouseholdDefaultAddressOnlyUseSalutationMailingLabelsReport", typeof(Galsanex.Platform.Application.Reporting.ReportNew.MailingLabels.People.PersonPerHouseholdDefaultAddressOnlyUseSalutationMailingLabelsReport),
                    "Mailing Labels - Per Household w/ Family Salutation, Default Address Only", "tw-icon-salutation-mailing-labels");
            }
        }

        /// <summary>
        /// The per-household report type that leaves out do-not-solicit entries, matching the
        /// omitting household mail merge above.
        /// </summary>
        public ViewLinkConfiguration PersonPerHouseholdOmitDoNotSolicitMailingLabelsReport
        {
            get
            {
                return ReportActionLibrary.LaunchReportAllowAll("PersonPerHouseholdOmitDoNotSolicitMailingLabelsReport", typeof(Galsanex.Platform.Application.Reporting.ReportNew.MailingLabels.People.PersonPerHouseholdOmitDoNotSolicitMailingLabelsReport),
                    "Mailing Labels - Per Household Omit Do Not Solicit", "tw-icon-salutation-mailing-labels");
            }
        }

        /// <summary>
        /// Returns a template string using notEmpty and empty sections on StudentIdentification: a
        /// set value is shown after "Student ID:", and an empty one shows "&lt;None&gt;", written
        /// as &amp;lt;None&amp;gt; so the angle brackets display as text instead of being read as
        /// markup.
        /// </summary>
        [TemplateField]
        public string StudentIDTemplate
        {
            get
            {
                return "Student ID: {{#notEmpty StudentIdentification\">{{StudentIdentification}}{{/notEmpty}}{{#empty StudentIdentification\">&lt;None&gt;{{/empty}}";
            }
        }
    }
}
