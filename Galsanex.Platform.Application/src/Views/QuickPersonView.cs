/*
 * Defines a quick "new person" dialog entirely as configuration: the data fields carry attributes
 * for labels, required checks, length limits and picklists, and the states, actions and layouts
 * are properties that build a new configuration object on every read. Because each read is a fresh
 * object, the variant members (NewForInquiry, SaveAndContinue, SaveAndNew, SaveForInquiry,
 * NewForInquiryForm) read a base member and change only a few settings without altering it.
 * Loading runs QuickPerson.GetNew and saving runs QuickPerson.Save. The inquiry save then links
 * the saved person to an inquiry. In the form, the AddressChoice radio decides whether the
 * existing-address picker or the new-address fields are shown.
 */
using System;
using System.Collections.Generic;
using Galsanex.Common.Lib;
using Galsanex.Common.Lib.Application;
using Galsanex.Common.Admin.Views;
using Galsanex.Common.Lib.Validation;
using Galsanex.Platform.Application.ClientSettings;

namespace Galsanex.Platform.Application.Views
{
    /// <summary>
    /// The view's data fields, states, actions and layouts are properties, and the layouts and
    /// toolbars refer to them by name through nameof, so renaming one of them also changes the name
    /// the client uses.
    /// </summary>
    public class QuickPersonView : ViewConfiguration
    {
        [DataField]
        public Guid PersonID { get; set; }

        [DataField]
        [NiceName("First Name")]
        [IsRequired]
        public string Firstname { get; set; }

        [DataField]
        [NiceName("Last Name")]
        [IsRequired]
        public string Lastname { get; set; }

        [DataField]
        [GenderPickList]
        [NiceName("Gender")]
        public string Gender { get; set; }

        [DataField]
        [NiceName("Email")]
        public string Email { get; set; }

        [DataField]
        [NiceName("Home")]
        public string PhoneNumberHome { get; set; }

        [DataField]
        [NiceName("Cell")]
        public string PhoneNumberCell { get; set; }

        [DataField]
        [NiceName("Work")]
        public string PhoneNumberWork { get; set; }

        [DataField]
        [IsTextArea(Rows = 4)]
        [NiceName("Address")]
        public string Address { get; set; }

        /// <summary>
        /// This field and the address fields after it carry StringLength limits (50 for the address
        /// lines, city and region, 20 for the postal code, 10 for the country code) and NewValue
        /// defaults for a new record.
        /// </summary>
        [IsRequired]
        [NiceName("Address Line 1")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        [StringLength(50)]
        [Searchable]
        [NewValue("")]
        [SimilarityCheck]
        public virtual string Address1 { get; set; }
        
        [NiceName("Address Line 2")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        [StringLength(50)]
        [Searchable]
        [NewValue("")]
        [SimilarityCheck]
        public virtual string Address2 { get; set; }

        [IsRequired]
        [NiceName("City")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        [StringLength(50)]
        [Searchable]
        [NewValue("")]
        [SimilarityCheck]
        public virtual string City { get; set; }

        /// <summary>
        /// The region picklist is filtered by the current CountryCode value through
        /// DynamicPropertyName, and AllowNew lets a region outside the list be entered.
        /// </summary>
        [NiceName("Region / State")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        [StringLength(50)]
        [Searchable]
        [NewValue("")]
        [SimilarityCheck]
        [PicklistField(
            PicklistName = typeof(WorldRegionPickList),
            AllowNew = true,
            DynamicPropertyName = nameof(CountryCode),
            Mode = PicklistMode.DynamicFilter
            )]
        public virtual string Region { get; set; }

        [NiceName("Zip / Postal Code")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        [StringLength(20)]
        [Searchable]
        [NewValue("")]
        [SimilarityCheck]
        public virtual string PostalCode { get; set; }

        /// <summary>
        /// The default is "US" on a new record, and the getter below also falls back to "US".
        /// </summary>
        [NiceName("Country")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        [StringLength(10)]
        [Searchable]
        [NewValue("US")]
        [WorldCountryPickList]
        public virtual string CountryCode
        { 
            get 
            {
                // Reports the company country from client settings, or "US" when that setting
                // gives null, so a new address starts on the company's country rather than a
                // per-record value.
                return ClientSettings.CompanyCountry.GetValue() ?? "US";
            } 
            // Assignments are discarded, so reading the property always gives the settings-based
            // value above.
            set { }
        }

        /// <summary>
        /// The getter always returns "New" and the setter discards input, so the form opens with
        /// the new-address fields shown. "New" must match the radio item value and the data-aware
        /// rules in NewForm.
        /// </summary>
        [DataField]
        [NiceName("Add an address")]
        public string AddressChoice { get { return "New"; } set { } }

        /// <summary>
        /// Holds the address picked when AddressChoice is "Existing". DisableFinder turns off the
        /// picklist's finder, and DataAware mode lets NewForm show this field only for that choice.
        /// </summary>
        [DataField]
        [PicklistField(PicklistName = typeof(Address.AddressPickList), DisableFinder = true, Mode = PicklistMode.DataAware)]
        public Guid? ExistingAddressID { get; set; }
    
        public StateConfiguration Populate
        {
            get
            {
                // Opens the NEWFORM layout with data from QuickPerson.GetNew. IgnoreParameters "*"
                // drops every incoming parameter, so the form always starts blank.
                return new StateConfiguration()
                {
                    Command = Platform.ClientCommand.NEW,
                    LayoutCommand = "NEWFORM",
                    Method = MethodConfiguration.MethodInvoke(typeof(QuickPerson), "GetNew"),
                    OperatingOnTypes = new List<Type> { typeof(Person) },
                    IgnoreParameters = new List<string> { "*" },
                    Mask = "Loading..."
                };
            }
        }
    
        public StateConfiguration NewForInquiry
        {
            get
            {  
                // Populate builds a new object on every read, so changing its command and layout
                // here leaves Populate itself unchanged.
                var newF = Populate;
                newF.Command = Platform.ClientCommand.NEWFORINQUIRY;
                // Must match the LayoutCommand set in NewForInquiryForm so this state opens that
                // layout.
                newF.LayoutCommand = "NEWFORINQUIRYFORM";
                return newF;
            }
        }
    
        public ActionConfiguration SaveForInquiry
        {
            get
            {
                // Starts from a fresh SaveAndClose, so the label, selection, close-after-save and
                // the base entity types are kept, and only the command, types and method change.
                var save = SaveAndClose;
                save.Command = Platform.ClientCommand.SAVEFORINQUIRY;
                // Guards against a null list before adding InquiryJoin, so the action also
                // declares the join type it writes.
                save.OperatingOnTypes = save.OperatingOnTypes ?? new List<Type>();
                save.OperatingOnTypes.Add(typeof(InquiryJoin));
                // Replaces the save method with a wrapper: first the normal person save, then the
                // inquiry link, with both results merged into one collection.
                save.Method = MethodConfiguration.LambdaMethod((ParameterDictionary p) =>
                {
                    // Reads SaveAndClose again to get the original Save method, because
                    // save.Method is being replaced on this copy. If the result is not a
                    // ValidationResultCollection, res is null, no link is made and null is
                    // returned.
                    var res = SaveAndClose.Method.Invoke(p) as ValidationResultCollection;
                    if (res != null && res.WasSuccessful)
                    {
                        // Both IDs come from the action's parameters. GetValueOr yields null when
                        // a key is absent, which skips the link instead of throwing.
                        var inquiryId = p.GetValueOr<Guid?>("InquiryID");
                        var personId = p.GetValueOr<Guid?>("PersonID");
                        // The join is only written when the person save succeeded and both IDs are
                        // known. Otherwise the save result is returned unchanged.
                        if (inquiryId.HasValue && personId.HasValue)
                        {
                            // A join record is created for the inquiry and given the saved
                            // person's ID. Its update result is added to res, so errors from
                            // either step reach the client together.
                            var inq = InquiryJoin.App.NewWithInquiryID(inquiryId.Value);
                            inq.PersonID = personId.Value;
                            res += InquiryJoin.App.Update(inq);
                        }
                    }
                    return res;
                });
                return save;
            }
        }

        public ActionConfiguration SaveAndClose
        {
            get
            {
                // Calls QuickPerson.Save with simple apply and marks the data as changed. The
                // types listed are the entities this save writes. The selection must exist or the
                // first one is auto-selected, and the dirty flag resets before the dialog closes.
                return new ActionConfiguration()
                {
                    Command = Platform.ClientCommand.SAVEANDCLOSE,
                    Label = LabelConfiguration.TextAndIcon("Save And Close", "tw-icon-saveandclose"),
                    Method = MethodConfiguration.MethodInvokeWithSimpleApply(typeof(QuickPerson), "Save"),
                    CausesDataChange = true,
                    OperatingOnTypes = new List<Type> { typeof(Person), typeof(AddressJoin), typeof(EmailAddress), typeof(TagJoin), typeof(PhoneNumberJoin) },
                    ResetDirty = true,
                    Selection = SelectionConfiguration.IsRequiredAndAutoSelectFirst(),
                    Close = true,
                    Mask = "Saving..."
                };
            }
        }

        public ActionConfiguration SaveAndContinue
        {
            get
            {
                // Same save as SaveAndClose, but on success the dialog stays open and switches to
                // EDIT in PersonView, so the newly saved person opens in the full editor.
                var cont = SaveAndClose;
                cont.Command = Platform.ClientCommand.SAVEANDCONTINUE;
                cont.Label = LabelConfiguration.TextAndIcon("Save and Continue", "tw-icon-saveandcontinue");
                cont.OnSuccessChangeToCommand = Platform.ClientCommand.EDIT;
                cont.OnSuccessChangeToViewName = typeof(PersonView).GetFullName();
                cont.Close = false;
                return cont;
            }
        }

        public ActionConfiguration SaveAndNew
        {
            get
            {
                // Same save as SaveAndClose, but on success it returns to the NEW command.
                // Ignoring every parameter ("*") means the next form does not inherit the saved
                // person's values.
                var newAction = SaveAndClose;
                newAction.Command = Platform.ClientCommand.SAVEANDNEW;
                newAction.Label = LabelConfiguration.TextAndIcon("Save and New", "tw-icon-saveandnew");
                newAction.OnSuccessChangeToCommand = Platform.ClientCommand.NEW;
                newAction.IgnoreParametersOnSuccessChange = new List<string> { "*" };
                newAction.Close = false;
                return newAction;
            }
        }

        public ActionConfiguration Close
        {
            get
            {
                // Uses the shared close action from ActionLibrary, with no save.
                return ActionLibrary.Close();
            }
        }

        public LayoutConfiguration NewForInquiryForm
        {
            get
            {
                // Reuses the full NewForm layout, fields and dirty confirmation included, and only
                // swaps the layout command and toolbar.
                var form = NewForm;
                form.LayoutCommand = "NEWFORINQUIRYFORM";
                // The inquiry form offers only SaveForInquiry and Close. Unlike NewForm, neither
                // button is bound to ENTER or ESC.
                form.TopToolbar = new List<ToolbarItemConfiguration>
                {
                    ToolbarItemConfiguration.Action(nameof(SaveForInquiry)),
                    ToolbarItemConfiguration.Action(nameof(Close))
                };
                return form;
            }
        }
    
        public LayoutConfiguration NewForm
        {
            get
            {
                // A 600 by 500 form with labels above the fields and focus on Firstname. Leaving
                // with unsaved changes asks for confirmation first. Only the names in DataFields
                // are exchanged with the client. In the toolbar, both SaveAndClose and
                // SaveAndContinue are bound to ENTER and Close to ESC. In the address fieldset,
                // ExistingAddressID is shown when AddressChoice equals "Existing". The country,
                // address-line and city/region/postal rows are shown when it equals "New". So the
                // radio item values and these comparison strings must stay identical.
                return new FormConfiguration()
                {
                    LayoutCommand = Platform.ClientLayoutCommand.NEWFORM,
                    Size = SizeConfiguration.Box(600, 500),
                    HideLabels = true,
                    Label = LabelConfiguration.TextAndIcon("New Person", "tw-icon-addnew"),
                    Dirty = new DirtyConfiguration
                    {
                        Confirmation = new ConfirmationConfiguration
                        {
                            Message = "Are you sure you want to cancel without saving changes?",
                            Title = "Cancel?"
                        }
                    },
                    DataFields = new List<String>()
                    {
                        nameof(PersonID),
                        nameof(Firstname), 
                        nameof(Lastname), 
                        nameof(Gender),
                        nameof(Email),
                        nameof(PhoneNumberHome), 
                        nameof(PhoneNumberCell),
                        nameof(PhoneNumberWork),
                        "QuickEmail",
                        nameof(Address1),  
                        nameof(Address2),  
                        nameof(City),
                        nameof(Region),
                        nameof(PostalCode),
                        nameof(CountryCode),
                        nameof(AddressChoice),
                        nameof(ExistingAddressID)
                    },
                    TopToolbar = new List<ToolbarItemConfiguration>()
                    {
                        ToolbarItemConfiguration.Action(nameof(SaveAndClose)).WithENTER(),
                        ToolbarItemConfiguration.Action(nameof(SaveAndContinue)).WithENTER(),
                        ToolbarItemConfiguration.Action(nameof(SaveAndNew)),
                        ToolbarItemConfiguration.Action(nameof(Close)).WithESC()
                    },
                    FocusPropertyName = nameof(Firstname),
                    LabelAlign = LabelAlign.Top,
                    Items = new List<LayoutFieldConfiguration>()
                    {
                        new FieldSetConfiguration()
                        {
                            // The flex weights 4, 4 and 2 split the row so that first and last
                            // name each take twice the width of gender, about 40, 40 and 20
                            // percent. In the address fieldset, city, region and postal code use
                            // flex 30, 15 and 15, so city takes half the row.
                            Label = LabelConfiguration.TextOnly("Name and Gender"),
                            Layout = FieldSetLayout.Column,
                            Items = new List<LayoutFieldConfiguration>()
                            {
                                FieldConfiguration.Auto(nameof(Firstname)).Flex(4),
                                FieldConfiguration.Auto(nameof(Lastname)).Flex(4),
                                FieldConfiguration.Auto(nameof(Gender)).Flex(2).WithEmptyText("Gender")
                            }
                        },
                        new FieldSetConfiguration()
                        {
                            Label = LabelConfiguration.TextOnly("Phone Numbers and Email Address"),
                            Items = new List<LayoutFieldConfiguration>()
                            {
                                FieldConfiguration.Auto(nameof(PhoneNumberHome)),
                                FieldConfiguration.Auto(nameof(PhoneNumberWork)),
                                FieldConfiguration.Auto(nameof(PhoneNumberCell)),
                                FieldConfiguration.Auto(nameof(Email)),
                            }
                        },
                        new FieldSetConfiguration()
                        {
                            Label = LabelConfiguration.TextOnly("Physical Address"),
                            Items = new List<LayoutFieldConfiguration>()
                            {
                                FieldConfiguration.RadioGroup(nameof(AddressChoice), "Select type of address", new RadioGroupConfiguration
                                {
                                    Items = new List<PickListItem>
                                    {
                                        new PickListItem("New Household Address", "New"),
                                        new PickListItem("Existing Household Address", "Existing")
                                    }
                                }).WithQuickTip($@"<div><strong>New Household Address</strong><br /><span style='display: inline-block; margin-bottom: 5px;'>Select new household address when adding an address to a person and:</span><div style='margin-left: 15px'><span style='display: inline-block; margin-bottom: 5px;'>(A) the person does not currently live with anyone else that is already in your JalmeVo database OR</span>(B) the person does currently live with someone already in your JalmeVo database BUT is not considered part of the same household (e.g., the person lives at the same address as another family but is not considered part of that family household such as a room renter, roommate, co-op housemate, etc.)</div></div><br /><div><strong>Existing Household Address</strong><br />Select existing household address when adding an address to a person who is considered a member of the same family or household as someone else who is already in your JalmeVo database. For example, suppose you added Pete and his child to your JalmeVo database last year but this year Pete has re-married and you want to add his new wife (the child's new stepmother), Martha, to the database. When adding Martha, select existing household address and use the address already in the database for Pete and his child. This will automatically add the address to Martha's record and also update the address salutation to include Martha (e.g., instead of just Pete, the mailing label will now read Pete & Martha).</div>"),
                                FieldConfiguration.Auto(nameof(ExistingAddressID)).WithDataAwareness(new DataAwareChangeConfiguration()
                                {
                                    PropertyName = nameof(AddressChoice),
                                    Type = DataAwareChangeTypeEnum.Equals,
                                    Value ="Existing"
                                }),
                                ContainerConfiguration.Horizontal(SizeConfiguration.Anchor95,
                                    FieldConfiguration.Auto(nameof(CountryCode)))
                                    .WithDataAwareness(new DataAwareChangeConfiguration()
                                    {
                                        PropertyName = nameof(AddressChoice),
                                        Type = DataAwareChangeTypeEnum.Equals,
                                        Value ="New"
                                    }),
                                ContainerConfiguration.Horizontal(SizeConfiguration.Anchor95,
                                    FieldConfiguration.Auto(nameof(Address1)),
                                    FieldConfiguration.Auto(nameof(Address2))
                                )
                                .WithLabelWidth(100)
                                .WithDataAwareness(new DataAwareChangeConfiguration()
                                {
                                    PropertyName = nameof(AddressChoice),
                                    Type = DataAwareChangeTypeEnum.Equals,
                                    Value ="New"
                                }),
                                ContainerConfiguration.Horizontal(SizeConfiguration.Anchor95,
                                    FieldConfiguration.Auto(nameof(City))
                                        .WithSize(SizeConfiguration.FlexValue(30)),
                                    FieldConfiguration.Auto(nameof(Region))
                                        .WithSize(SizeConfiguration.FlexValue(15)),
                                    FieldConfiguration.Auto(nameof(PostalCode))
                                        .WithSize(SizeConfiguration.FlexValue(15))
                                )
                                .WithLabelWidth(100)
                                .WithDataAwareness(new DataAwareChangeConfiguration()
                                {
                                    PropertyName = nameof(AddressChoice),
                                    Type = DataAwareChangeTypeEnum.Equals,
                                    Value ="New"
                                })
                            }
                        },
                    }
                };
            }
        }
        /// <summary>
        /// Opens PersonView inline in EDIT mode for the selected record. A selection is required,
        /// and the first record is auto-selected when there is one.
        /// </summary>
        public ViewLinkConfiguration FullEdit
        {
            get
            {
                return new ViewLinkConfiguration()
                {
                    ViewName = typeof(PersonView),
                    Command = Platform.ClientCommand.EDIT,
                    Launch = LaunchConfiguration.Inline,
                    Selection = SelectionConfiguration.IsRequiredAndAutoSelectFirst()
                };
            }
        }
    }

}
