/*
 * Defines a quick-entry dialog for creating a company together with its phone, email, physical
 * address, an optional tag and custom metadata. The NEW state asks QuickCompany.GetNew for a blank
 * record, ignoring every incoming parameter, and renders NEWFORM. Three save actions share one
 * configuration built by SaveAndClose, which applies the form through QuickCompany.Save. Save and
 * Continue then switches to CompanyView's EDIT command for the new record, Save and New returns to
 * NEW, and Save and Close closes the dialog. The metadata subview is keyed by a group id taken
 * from client settings, not from user input.
 */
using System;
using System.Collections.Generic;
using Galsanex.Common.Admin;
using Galsanex.Common.Admin.Views;
using Galsanex.Common.Lib;
using Galsanex.Common.Lib.Application;
using Galsanex.Common.Lib.Linq;
using Galsanex.Common.Lib.Validation;
using Galsanex.Platform.Application.ClientSettings;

namespace Galsanex.Platform.Application.Views
{
    public class QuickCompanyView : ViewConfiguration
    {
        /// <summary>
        /// Always reports the company metadata group configured in client settings, and assignments
        /// are discarded. The form's custom-data subview is mapped from this value.
        /// </summary>
        [DataField]
        public Guid? SystemMetaDataGroupID
        {
            get
            {
                return ClientSettings.CompanySystemMetaDataGroupID.GetValue();
            }
            set { }
        }

        #region File 1

        [DataField]
        public Guid CompanyID { get; set; }

        [DataField]
        [NiceName("Company Name")]
        public string Title { get; set; }

        [DataField]
        [NiceName("Do not solicit")]
        public bool DoNotSolicit { get; set; }

        #endregion

        #region File 2

        [DataField]
        [NiceName("Email")]
        public string Email { get; set; }

        [DataField]
        [NiceName("Phone Number")]
        public string PhoneNumberWork { get; set; }

        #endregion

        [DataField]
        [NiceName("Address")]
        [IsTextArea(Rows = 4)]
        public string Address { get; set; }

        [DataField]
        [NiceName("Website")]
        public string Website { get; set; }

        #region File 3

        /// <summary>
        /// Address1 and City are the only address fields marked required; Address2, Region,
        /// PostalCode and CountryCode may stay empty.
        /// </summary>
        [IsRequired]
        [NiceName("Address 1")]
        [DataField]
        public virtual string Address1 { get; set; }

        [NiceName("Address 2")]
        [DataField]
        public virtual string Address2 { get; set; }

        [IsRequired]
        [NiceName("City")]
        [DataField]
        public virtual string City { get; set; }

        /// <summary>
        /// Region choices take CountryCode as their dynamic property, and AllowNew lets the user
        /// type a region that is not in the list.
        /// </summary>
        [NiceName("Region / State")]
        [DataField]
        [PicklistField(PicklistName = typeof(WorldRegionPickList), AllowNew =  true, DynamicPropertyName = "CountryCode", Mode = PicklistMode.UsingPicklistView)]
        public virtual string Region { get; set; }

        [NiceName("Zip / Postal Code")]
        [DataField]
        public virtual string PostalCode { get; set; }

        [NiceName("Country")]
        [DataField]
        [WorldCountryPickList]
        public virtual string CountryCode { get; set; }
        #endregion

        #region File 4

        /// <summary>
        /// AllowNewValues lets a tag that does not yet exist be entered, and TagTitle is named as
        /// the display property for the picked value.
        /// </summary>
        [PicklistField(PicklistName = typeof(Tag.TagPickList), Mode = PicklistMode.AllowNewValues, JITDisplayPropertyName = "TagTitle")]
        [NiceName("Tag")]
        [DataField]
        [DoNotEncode]
        public Guid? TagID { get; set; }

        #endregion

        #region Buttons

        public StateConfiguration Populate
        {
            get
            {
                // IgnoreParameters "*" makes the NEW state discard every incoming parameter, so
                // each opening, including the one after Save and New, starts from the record
                // GetNew returns.
                StateConfiguration state = new StateConfiguration
                {
                    Command = "NEW",
                    LayoutCommand = "NEWFORM",
                    Method = MethodConfiguration.MethodInvoke(typeof(QuickCompany), "GetNew"),
                    OperatingOnTypes = new List<Type> { typeof(Company) },
                    IgnoreParameters = new List<string>{ "*" },
                    Mask = "Loading..."
                };

                
                return state;
            }
        }

        public ActionConfiguration SaveAndClose
        {
            get
            {
                // Each read of this property builds a fresh ActionConfiguration. That is why the
                // two save variants below can take it and change it without altering this action.
                ActionConfiguration changeTag = new ActionConfiguration();
                changeTag.Command = "SAVEANDCLOSE";
                changeTag.Label = LabelConfiguration.TextAndIcon("Save And Close", "tw-icon-saveandclose");
                changeTag.Method = MethodConfiguration.MethodInvokeWithSimpleApply(typeof(QuickCompany), "Save");
                changeTag.CausesDataChange = true;
                // Lists every entity type the save can touch: the company plus its address, email,
                // tag and phone join records.
                changeTag.OperatingOnTypes = new List<Type> { typeof(Company), typeof (AddressJoin), typeof(EmailAddress), typeof(TagJoin), typeof(PhoneNumberJoin)};
                changeTag.ResetDirty = true;
                changeTag.Selection = SelectionConfiguration.IsRequiredAndAutoSelectFirst();
                changeTag.Close = true;
                changeTag.Mask = "Saving...";
                return changeTag;
            }
        }

        public ActionConfiguration SaveAndContinue
        {
            get
            {
                // Takes a new copy from SaveAndClose and keeps its save method, selection and
                // dirty handling. On success it switches to CompanyView's EDIT command instead of
                // closing.
                ActionConfiguration action = SaveAndClose;
                action.Command = "SAVEANDCONTINUE";
                action.Label = LabelConfiguration.TextAndIcon("Save and Continue", "tw-icon-saveandcontinue");
                action.OnSuccessChangeToCommand = "EDIT";
                action.OnSuccessChangeToViewName = typeof (CompanyView).GetFullName();
                // Passes the saved CompanyID to the edit view under the name PrimaryKeyID.
                action.ParameterMapping = new ParameterMap("CompanyID", "PrimaryKeyID");
                action.Close = false;
                return action;
            }
        }

        public ActionConfiguration SaveAndNew
        {
            get
            {
                // Shares the same save as SaveAndClose but goes back to this view's NEW command,
                // whose wildcard ignore gives a blank form.
                ActionConfiguration action = SaveAndClose;
                action.Command = "SAVEANDNEW";
                action.Label = LabelConfiguration.TextAndIcon("Save and New", "tw-icon-saveandnew");
                action.OnSuccessChangeToCommand = "NEW";
                action.Close = false;
                return action;
            }
        }

        public ActionConfiguration Close
        {
            get
            {
                // Shown in the toolbar with the ESC key bound to it.
                return ActionLibrary.Close("Close", "Cancel");
            }
        }

        #endregion

        public LayoutConfiguration NewForm
        {
            get
            {
                
                // A 600 by 500 dialog with hidden labels and the focus starting on Title. Closing
                // with unsaved changes brings up the confirmation. "MetaDatas" in DataFields
                // matches the property name the custom-data subview is bound to. SaveAndClose and
                // SaveAndContinue are both bound to ENTER.
                FormConfiguration form = new FormConfiguration
                {
                    LayoutCommand = "NEWFORM",
                    Size = SizeConfiguration.Box(600, 500),
                    HideLabels = true,
                    Label = LabelConfiguration.TextAndIcon("New Company", "tw-icon-addnew"),
                    Dirty = new DirtyConfiguration
                    {
                        Confirmation = new ConfirmationConfiguration { Message = "Are you sure you want to cancel without saving changes?", Title = "Cancel?" }
                    },
                    DataFields = new List<string>
                    {
                        "CompanyID",
                        "Title",
                        "DoNotSolicit",
                        "PhoneNumberWork",
                        "Email",
                        "Address1",
                        "Address2",
                        "City",
                        "Region",
                        "PostalCode",
                        "CountryCode",
                        "Website",
                        "TagID",
                        "SystemMetaDataGroupID",
                        "MetaDatas"
                    },
                    TopToolbar = new List<ToolbarItemConfiguration>
                    {
                        ToolbarItemConfiguration.Action("SaveAndClose").WithENTER(),
                        ToolbarItemConfiguration.Action("SaveAndContinue").WithENTER(),
                        ToolbarItemConfiguration.Action("SaveAndNew"),
                        ToolbarItemConfiguration.Action("Close").WithESC()
                    },
                    FocusPropertyName = "Title",
                    LabelAlign = LabelAlign.Left,
                    Items = new List<LayoutFieldConfiguration>
                            {
                                new FieldSetConfiguration
                                {
                                    // Item order sets the page order: company information, the
                                    // custom-data subview, phone, then email and address, then
                                    // tag. The subview maps "Company" with ParentID and
                                    // SystemMetaDataGroupID onto MetaDataGroupID. It has a Remove
                                    // data-awareness on SystemMetaDataGroupID with Value "null".
                                    Label = LabelConfiguration.TextOnly("Company Information"),
                                    Items = new List<LayoutFieldConfiguration>
                                    {
                                        FieldConfiguration.Auto("Title"),
                                        FieldConfiguration.Auto("Website"),
                                        FieldConfiguration.Auto("DoNotSolicit")
                                    }
                                },
                                SubviewConfiguration.Simple
                                (
                                        "Custom Company Data",
                                        typeof(MetaDataGroupDynamicForm),
                                        "GRIDNOEMPTY")
                                        .WithMap("Company","ParentID","SystemMetaDataGroupID", "MetaDataGroupID")
                                        .WithPropertyName("MetaDatas")
                                        .WithSize(SizeConfiguration.AnchorValue(99))
                                        .WithDataAwareness(new DataAwareChangeConfiguration
                                        {
                                          PropertyName = "SystemMetaDataGroupID",
                                          Value= "null",
                                          Type = DataAwareChangeTypeEnum.Remove
                                        }),

                                new FieldSetConfiguration
                                    {
                                        Label = LabelConfiguration.TextOnly("Phone Number"),
                                        Items = new List<LayoutFieldConfiguration>
                                        {
                                            FieldConfiguration.Auto("PhoneNumberWork")
                                        }
                                    },
                                new FieldSetConfiguration
                                    {
                                        Label = LabelConfiguration.TextOnly("Email Address and Physical Address"),
                                        Items = new List<LayoutFieldConfiguration>
                                        {
                                            FieldConfiguration.Auto("Email"),
                                            FieldConfiguration.Auto("Address1"),
                                            FieldConfiguration.Auto("Address2"),

                                            ContainerConfiguration.Horizontal(SizeConfiguration.Anchor95, new List<LayoutFieldConfiguration>
                                            {
                                                FieldConfiguration.Auto("City").WithSize(SizeConfiguration.FlexValue(20)),
                                                FieldConfiguration.Auto("Region").WithSize(SizeConfiguration.FlexValue(20)),
                                                FieldConfiguration.Auto("PostalCode").WithSize(SizeConfiguration.FlexValue(20))
                                            }).WithLabelWidth(100),

                                            FieldConfiguration.Auto("CountryCode")
                                        }
                                    },
                                new FieldSetConfiguration
                                    {
                                        Label = LabelConfiguration.TextOnly("Optional Default Tag"),
                                        Items = new List<LayoutFieldConfiguration>
                                        {
                                            FieldConfiguration.Auto("TagID")
                                        }
                                    }
                            }
                };

                // City, Region and PostalCode sit in one horizontal row with equal flex weights of
                // 20 each, so they split the row into three equal parts.
                return form;
            }
        }
    }
}
