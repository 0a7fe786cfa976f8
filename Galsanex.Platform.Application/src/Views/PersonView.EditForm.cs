/*
 * Sets up how a person record is shown in an admin CRUD view, both when editing an existing person
 * and when creating a new one. AdjustEditForm takes the form the base class builds and sets its
 * size, title and label width. It also adds three toolbar actions ahead of Close and wires a
 * reaction on the Deceased field. OverrideEditFormItems supplies the edit form's item tree: a
 * header showing the picture and a summary, a collapsed fieldset of editable fields, and a tab
 * panel of subviews, most tied to this person through a PersonID parameter map.
 * EditMethodConfiguration names the method that loads the record for editing. NewForm starts from
 * the base new form and removes its tabs and marker items, and NewFormFocusPropertyName sets where
 * input focus begins.
 */
using System;
using System.Collections.Generic;
using Galsanex.Common.Admin.Views;
using Galsanex.Common.Lib;
using Galsanex.Platform.Application.Data;

namespace Galsanex.Platform.Application.Views
{
    public partial class PersonView : CrudViewBaseSimple<Person, Person.Full, Person.App, tw_Person, Guid>
    {
        /// <summary>
        /// Works by changing the layout object it is given and returning that same object, so any
        /// reference the caller already holds sees these settings too.
        /// </summary>
        public override LayoutConfiguration AdjustEditForm(LayoutConfiguration layout)
        {
            // Precondition: the incoming layout must be a FormConfiguration. The as cast gives
            // null for any other type, and the size assignment on the next line would then throw a
            // NullReferenceException rather than fail with a clear cast error.
            var form = layout as FormConfiguration;
            // The edit form is a fixed 1200 by 1000 box. NewForm below uses a smaller 750 by 350
            // box because it drops the tab panel.
            form.Size = SizeConfiguration.Box(1200, 1000);
            // The title uses the same double-brace placeholders as the header templates in
            // OverrideEditFormItems, so it shows the open record's Firstname and Lastname values.
            form.Label = LabelConfiguration.TextOnly("Edit Person Information: {{Firstname}} {{Lastname}}");
            // This is the form-wide label width. The header fieldset sets its own 40 and the
            // editing fieldset its own 100, and those values apply inside them.
            form.LabelWidth = 75;
            // Each of these three calls picks out the toolbar item whose PropertyName is Close and
            // inserts the new action ahead of it. Repeating the same anchor therefore leaves the
            // actions in call order: QuickView, GenerateUserCodesSingle,
            // LaunchImpersonateAutoSelect, then Close. If the toolbar had no item named Close,
            // none of these three lines would have an anchor to place against.
            form.TopToolbar.InsertBefore(x => x.PropertyName == "Close", ToolbarItemConfiguration.Action("QuickView"));
            // Second of the three inserts; moving this line changes where the action sits relative
            // to QuickView.
            form.TopToolbar.InsertBefore(x => x.PropertyName == "Close", ToolbarItemConfiguration.Action("GenerateUserCodesSingle"));
            // Last insert, so this action lands directly to the left of Close.
            form.TopToolbar.InsertBefore(x => x.PropertyName == "Close", ToolbarItemConfiguration.Action("LaunchImpersonateAutoSelect"));
            // Turns on tracking of field value changes. It is set together with the Deceased
            // reaction assigned next, and the data-aware picture button and metadata subview in
            // OverrideEditFormItems also respond to value changes.
            form.ListenForDataChanges = true;
            // The whole Reactions list is assigned, not appended to, so any reactions the base
            // layout carried are replaced by this single one. Its local result is keyed on
            // Deceased, and its one dictionary entry is built with a three-argument collection
            // initializer holding "true", "Active" and "false". The values are strings, not
            // booleans, and a spelling change to either field name would silently stop the
            // reaction from matching.
            form.Reactions = new List<ReactionConfiguration>() {
                new ReactionConfiguration()
                    {
                        // The reaction fires when the Deceased field loses focus or raises a
                        // spinner event, not on every keystroke. A change to Deceased made some
                        // other way would therefore not run it.
                        Trigger = new ReactionTriggerConfiguration()
                            {
                                PropertyNames = new List<string> { "Deceased" },
                                TriggerOn = ReactionTriggerConfiguration.ReactionTriggerEnum.BlurOrSpinnerEvent
                            },
                        LocalResult = new List<LocalResultConfiguration>()
                            {
                                new LocalResultConfiguration(
                                    "Deceased",    
                                    new ReactionResultDictionary()
                                        { 
                                            { "true", "Active", "false" }
                                        }
                                )
                            }
                    }
            };
            // Returns the original parameter, not the cast variable. Both refer to the same
            // object, so the changes made through form are included.
            return layout;
        }

        /// <summary>
        /// The getter builds a brand-new list on every read, so changes a caller makes to one
        /// returned tree never carry over to the next read. The tree has three top-level items: a
        /// header fieldset, a collapsible editing fieldset, and a tab panel. The header's picture
        /// template is wrapped in notEmpty, so no img element is output when PictureData is empty.
        /// The picture and text parts have flex weights 4 and 8, giving the picture about a third
        /// of the row.
        /// </summary>
        public override List<LayoutFieldConfiguration> OverrideEditFormItems
        {
            // The editing fieldset starts collapsed, so the user must expand it to change fields.
            // First and last name share a row at flex 50 each. The second row lists nineteen
            // fields, most at flex 20, and WithAutoFlex governs how they fill the width. In the
            // Picture fieldset, the upload gets weight 8 against 4 for RemovePicture. That button
            // passes PersonID as ParentID, and its data awareness targets PictureData with the
            // string "null" and RemoveFromDom, so the header image can be dropped from the page.
            get
            {
                // The custom data fieldset's subview reloads locally whenever MetaDataGroupID
                // changes. The client-settings subview maps two pairs, PersonID to ParentID and
                // SystemMetaDataGroupID to MetaDataGroupID. The tab panel is 95 percent wide and
                // 400 high. Inquiries, Leads and Health Info sit as direct tabs between the nested
                // General, Financial, Volunteer and Misc tabs. Most subviews pass PersonID as
                // ParentID, but Invoices uses OwnerID and Import Log Maps uses OurID, and several
                // declare no map. Volunteer uses Simple rather than SimpleAsFit. GetModifiableTab
                // is appended last in Misc.
                return new List<LayoutFieldConfiguration>
                {
                   ContainerConfiguration.Fieldset("Name & Picture", new FieldSetConfiguration()
                   {
                       Layout = FieldSetLayout.HorizontalFill,
                       LabelWidth = 40,
                       Items = new List<LayoutFieldConfiguration>
                       {
                            ContainerConfiguration.Horizontal(SizeConfiguration.Anchor100, new List<LayoutFieldConfiguration> { FieldConfiguration.TemplateField(@"{{#notEmpty PictureData}}<img style=""max-width:128px;max-height:128px;"" src=""{{PictureData}}"" />{{/notEmpty}}").Flex(4).WithCssClass("tw-width-auto"),  FieldConfiguration.TemplateField(@"<div>
                                                                       <h2>{{Firstname}} {{Lastname}}</h2>
                                                                        {{#notEmpty DateOfBirth}}<div>Date of Birth: {{DateOfBirth}}</div>{{/notEmpty}}
                                                                        {{#notEmpty Gender}}<div>Gender: {{Gender}}</div>{{/notEmpty}}
                                                                        </div>").Flex(8) }).WithCssClass("tw-upload-person-view-picture-wrapper")
                       }
                   }),



                   ContainerConfiguration.Fieldset("Edit This Record (Click Here)", new FieldSetConfiguration(){LabelWidth = 100, Collapsed=true, Collapsible=true , Items = new List<LayoutFieldConfiguration>
                       {
                           ContainerConfiguration.Horizontal(SizeConfiguration.Anchor100, new List<LayoutFieldConfiguration> {
                                                               FieldConfiguration.TextBox("Firstname", "First").Flex(50),
                                                                    FieldConfiguration.TextBox("Lastname", "Last").Flex(50) }).WithCssClass("tw-names-person-view-wrapper"
                                    ),
                            ContainerConfiguration.Horizontal(SizeConfiguration.Anchor100, new List<LayoutFieldConfiguration> {
                                                               FieldConfiguration.Picklist("NamePrefix", "Name Prefix").Flex(35),
                                                                    FieldConfiguration.TextBox("MiddleName", "Middle Name").Flex(20),
                                                                    FieldConfiguration.TextBox("NameSuffix", "Name Suffix").Flex(15),
                                                                    FieldConfiguration.Auto("MaidenName").WithSize(SizeConfiguration.FlexValue(20)),
                                                                    FieldConfiguration.Auto("Nickname").WithSize(SizeConfiguration.FlexValue(20)),
                                                                    FieldConfiguration.Auto("Gender").WithSize(SizeConfiguration.FlexValue(20)),
                                                                    FieldConfiguration.Auto("DateOfBirth").WithSize(SizeConfiguration.FlexValue(20)),
                                                                    FieldConfiguration.Auto("Ethnicity").WithSize(SizeConfiguration.FlexValue(20)),
                                                                    FieldConfiguration.Auto("MaritalStatus").WithSize(SizeConfiguration.FlexValue(20)),
                                                                    FieldConfiguration.TextBox("Website").WithSize(SizeConfiguration.FlexValue(20)),
                                                                    FieldConfiguration.Auto("Company").WithSize(SizeConfiguration.FlexValue(20)),
                                                                    FieldConfiguration.Auto("Title").WithSize(SizeConfiguration.FlexValue(20)),
                                                                    FieldConfiguration.Auto("HeardAboutID").WithSize(SizeConfiguration.FlexValue(20)),
                                                                    FieldConfiguration.Auto("HeardAboutOther").WithSize(SizeConfiguration.FlexValue(20)),
                                                                    FieldConfiguration.Auto("HeardAboutDate").WithSize(SizeConfiguration.FlexValue(20)),
                                                                    FieldConfiguration.Auto("Active").WithSize(SizeConfiguration.FlexValue(20)),
                                                                    FieldConfiguration.Auto("Deceased").WithSize(SizeConfiguration.FlexValue(20)),
                                                                    FieldConfiguration.Auto("DoNotSolicit").WithSize(SizeConfiguration.FlexValue(20)),
                                                                    FieldConfiguration.Auto("HideFromPublicDirectories").WithSize(SizeConfiguration.FlexValue(20)) }).WithAutoFlex(),
                            new FieldSetConfiguration() 
                            {
                                Label = LabelConfiguration.TextOnly("Picture"),
                                Items = new List<LayoutFieldConfiguration>() 
                                { 
                                    new Fast.Horizontal(new Fast.Fields.Horizontal()
                                    {
                                        { FieldConfiguration.FileUpload("UploadedPicture").WithLabel(LabelConfiguration.TextOnly("Upload a picture")).WithCssClass("tw-person-view-picture-upload"), 8 },
                                        { FieldConfiguration.Button("RemovePicture").
                                            WithMap(new ParameterMap("PersonID", "ParentID")).
                                            WithDataAwareness(new DataAwareChangeConfiguration() 
                                            { 
                                                PropertyName = "PictureData", 
                                                Value = "null",
                                                Type = DataAwareChangeTypeEnum.RemoveFromDom
                                            }), 4 }
                                    })
                                }
                            },
                            new FieldSetConfiguration() { 
                                Collapsed = true, Collapsible = true,
                                Label = LabelConfiguration.TextOnly("Custom Person Data (From Custom Form)"),
                                Items = new List<LayoutFieldConfiguration>() 
                                { 
                                    FieldConfiguration.Auto("MetaDataGroupID").WithSize(SizeConfiguration.FlexValue(20)),
                                    SubviewConfiguration.Simple(
                                                    "null", 
                                                    typeof(MetaDataGroupDynamicForm),
                                                    "GRIDNOEMPTY"
                                            ).WithMap("PersonID", "ParentID").WithPropertyName("MetaDatas").WithSize(SizeConfiguration.AnchorValue(99))
                                            .WithDataAwareness(new DataAwareChangeConfiguration() { PropertyName="MetaDataGroupID", Type = DataAwareChangeTypeEnum.ReloadLocal})
                                }
                            },
                            new FieldSetConfiguration() { 
                                Collapsed = true, Collapsible = true,
                                Label = LabelConfiguration.TextOnly("Custom Fields (From Client Settings)"),
                                Items = new List<LayoutFieldConfiguration>() 
                                { 
                                    SubviewConfiguration.Simple(
                                                    "null", 
                                                    typeof(MetaDataGroupDynamicForm),
                                                    "GRIDNOEMPTY"
                                            ).WithMap("PersonID", "ParentID", "SystemMetaDataGroupID", "MetaDataGroupID").WithPropertyName("SystemMetaDatas").WithSize(SizeConfiguration.AnchorValue(99))
                                }
                            },
                       }

                   }),
                   new TabConfiguration() { TabDefaultClosable = false, Size = SizeConfiguration.Anchor95AndHeight(400), Items = new List<LayoutFieldConfiguration>() 
                   {
                            new TabConfiguration() { Label = LabelConfiguration.TextOnly("General"), TabDefaultClosable = false, Items = new List<LayoutFieldConfiguration>() 
                            {
                                SubviewConfiguration.SimpleAsFit(
                                                "Addresses", 
                                                typeof(AddressJoinView),
                                                "FORPARENT"
                                        ).WithMap("PersonID", "ParentID"),
                                SubviewConfiguration.SimpleAsFit(
                                                "Phone Numbers", 
                                                typeof(PhoneNumberJoinView),
                                                "FORPARENT"
                                        ).WithMap("PersonID", "ParentID"),
                                SubviewConfiguration.SimpleAsFit(
                                                "Email Addresses", 
                                                typeof(EmailAddressView),
                                                "FORPARENT"
                                        ).WithMap("PersonID", "ParentID"),
                                SubviewConfiguration.SimpleAsFit(
                                                "Documents", 
                                                typeof(DocumentJoinView),
                                                "FORPARENT"
                                        ).WithMap("PersonID", "ParentID"),
                                SubviewConfiguration.SimpleAsFit(
                                                "Roles", 
                                                typeof(ApplicationRoleTypeView),
                                                "FORPERSON"
                                        ),
                                SubviewConfiguration.SimpleAsFit(
                                                "Related People", 
                                                typeof(PersonJoinView),
                                                "FULL"
                                        ),
                                SubviewConfiguration.SimpleAsFit(
                                                "Family", 
                                                typeof(FamilyView),
                                                "ForPerson"
                                        ),
                                SubviewConfiguration.SimpleAsFit(
                                                "Additional Contacts", 
                                                typeof(ContactView),
                                                "FORPERSONFULL"
                                        ),
                            }},
                            SubviewConfiguration.SimpleAsFit(
                                            "Inquiries",
                                            typeof(InquiryJoinView),
                                            "FORPERSON"
                                    ),
                            SubviewConfiguration.SimpleAsFit(
                                            "Leads",
                                            typeof(LeadJoinPersonView),
                                            "FORPERSON"
                                    ),
                            SubviewConfiguration.SimpleAsFit(
                                            "Health Info",
                                            typeof(HealthInfoView),
                                            "FORPERSONMANAGED"
                                    ),
                            new TabConfiguration() { Label = LabelConfiguration.TextOnly("Financial"), TabDefaultClosable = false, Items = new List<LayoutFieldConfiguration>()
                            {
                                SubviewConfiguration.SimpleAsFit(
                                                "Donations and Gifts", 
                                                typeof(DonationView),
                                                "FORDONOR"
                                        ).WithMap("PersonID", "ParentID"),
                                SubviewConfiguration.SimpleAsFit(
                                                "Member of Donor Profiles", 
                                                typeof(DonorProfileJoinView),
                                                "FORPARENT"
                                        ).WithMap("PersonID", "ParentID"),
                                SubviewConfiguration.SimpleAsFit(
                                                "Invoices", 
                                                typeof(InvoiceView),
                                                "GRID"
                                        ).WithMap("PersonID", "OwnerID"),
                                SubviewConfiguration.SimpleAsFit(
                                                "Payment Methods", 
                                                typeof(ExternalPaymentProfileView),
                                                "ForPerson"
                                        ),
                            }},
                            new TabConfiguration() { Label = LabelConfiguration.TextOnly("Volunteer"), TabDefaultClosable = false, Items = new List<LayoutFieldConfiguration>()
                            {
                                SubviewConfiguration.Simple(
                                                "Summary", 
                                                typeof(VolunteerView),
                                                "SUMMARYFORPERSON"
                                        ),
                                SubviewConfiguration.Simple(
                                                "Signups", 
                                                typeof(VolunteerSignupView),
                                                "FORPERSON"
                                        ),
                                SubviewConfiguration.Simple(
                                                "Worklogs", 
                                                typeof(VolunteerWorkLogView),
                                                "FORPERSON"
                                        ),
                            }},
                             new TabConfiguration() { Label = LabelConfiguration.TextOnly("Misc"), TabDefaultClosable = false, Items = new List<LayoutFieldConfiguration>()
                            {
                                SubviewConfiguration.SimpleAsFit(
                                                "Sent Emails and Drafts", 
                                                typeof(EmailView),
                                                "FORPARENT"
                                        ).WithMap("PersonID", "ParentID"),
                                SubviewConfiguration.SimpleAsFit(
                                                "Reports For",
                                                typeof(DocumentView.NiceView),
                                                "PERSONREPORTS"
                                        ),
                                SubviewConfiguration.SimpleAsFit(
                                                "Guardian Reports",
                                                typeof(DocumentView.NiceView),
                                                "GUARDIANSTUDENTREPORTSFORADMIN"
                                        ),
                                SubviewConfiguration.SimpleAsFit(
                                                "Tags", 
                                                typeof(TagJoinView),
                                                "FORPARENT"
                                        ).WithMap("PersonID", "ParentID"),
                                SubviewConfiguration.SimpleAsFit(
                                                "Notes", 
                                                typeof(NoteView),
                                                "FORPARENT"
                                        ).WithMap("PersonID", "ParentID"),
                                SubviewConfiguration.SimpleAsFit(
                                                "Tasks", 
                                                typeof(TaskView),
                                                "FORPARENT"
                                        ).WithMap("PersonID", "ParentID"),
                                SubviewConfiguration.SimpleAsFit(
                                                "Custom Form Fields", 
                                                typeof(MetaDataValueView),
                                                "FORPARENT"
                                        ).WithMap("PersonID", "ParentID"),
                                SubviewConfiguration.SimpleAsFit(
                                                "Requests for Information", 
                                                typeof(MultiPartFormRequestView),
                                                "FORPARENT"
                                        ).WithMap("PersonID", "ParentID"),
                                SubviewConfiguration.SimpleAsFit(
                                                "Signup Invitations", 
                                                typeof(PersonUserCodeView),
                                                "FORPERSON"
                                        ),
                                SubviewConfiguration.SimpleAsFit(
                                                "Users", 
                                                typeof(UserView),
                                                "FORPERSON"
                                        ),
                                SubviewConfiguration.SimpleAsFit(
                                                "Import Log Maps", 
                                                typeof(ImportLogMapView),
                                                "EXISTING"
                                        ).WithMap("PersonID", "OurID"),

                                GetModifiableTab("PersonID")
                            }},
                    }}
                };
            }
        }
        /// <summary>
        /// The edit form's data comes from this method configuration rather than from the default
        /// load. The target is given as a type plus a method-name string, so the compiler does not
        /// check the name, and renaming GetFullForEdit on Person.App would only show up at runtime.
        /// </summary>
        public override MethodConfiguration EditMethodConfiguration
        {
            get
            {
                // GetFullForEdit on Person.App supplies the record the edit form binds to. The
                // header templates and subview maps read fields such as PictureData, PersonID and
                // MetaDataGroupID from it, so it must supply those fields.
                return MethodConfiguration.MethodInvoke(typeof(Person.App), "GetFullForEdit");
            }
        }

        /// <summary>
        /// The create form is derived from the base class's new form, not from
        /// OverrideEditFormItems, so none of the edit layout above appears here unless the base
        /// form contains it.
        /// </summary>
        public override LayoutConfiguration NewForm {
            get {
                // Every read calls the base getter and then adjusts whatever object it returns;
                // whether that object is shared between reads is decided by the base class.
                var form = base.NewForm;
                // Removes every entry in form.Items that is a TabConfiguration or has CssClass
                // equal to "marker". This leaves the plain fields for a record that does not yet
                // exist. Comparing CssClass with == means an item whose CssClass is null is simply
                // kept, not treated as a match.
                form.Items.RemoveBy(item => item is TabConfiguration || item.CssClass == "marker");
                // Shrinks the create form to 750 by 350, much smaller than the 1200 by 1000 edit
                // form, since removing the tab panel leaves fewer items to show.
                form.Size = SizeConfiguration.Box(750, 350);
                return form;
            }
        }

        /// <summary>
        /// Names the field that receives input focus when the create form opens. The value must
        /// match a field's PropertyName exactly, written as Firstname, the same property the
        /// first-name text box in the edit layout binds to.
        /// </summary>
        public override string NewFormFocusPropertyName
        {
            get
            {
                // Firstname is returned as a constant string. If that field were renamed, or
                // removed from the new form by the filter in NewForm, no field would match this
                // name.
                return "Firstname";
            }
        }
    }
}
