/*
 * Declares UI configuration for person records. The nested MergeView supplies the second step of a
 * merge, showing two people side by side. NiceView supplies an edit form, two toolbar link
 * actions, an embedded form for inquiry joins built from the base NiceForm, and
 * attribute-annotated properties that describe each person field. Every configuration getter
 * builds its object when read. The toolbar entries "AdvancedEdit" and "ViewStudent" match the
 * names of the link properties declared in NiceView.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Galsanex.Common.Lib;
using Galsanex.Common.Lib.Application;
using Galsanex.Platform.Application.Data;
using Galsanex.Common.Admin.Views;

namespace Galsanex.Platform.Application.Views
{
    public partial class PersonView : CrudViewBaseSimple<Person, Person.Full, Person.App, Data.tw_Person, Guid>
    {
		#region Sub-Classes

		public partial class MergeView : ViewConfiguration
		{
			/// <summary>
			/// Merge step two. The form carries both people's ids and titles. In each row, the
			/// first entry maps DeletePersonID to PersonID and the second maps KeepPersonID to
			/// PersonID, so the person being deleted is always in the left column. IgnoreDirty is
			/// set on the whole form.
			/// </summary>
			public LayoutConfiguration StepTwoForm
			{
				get
				{
					// Each embedded QUICKVIEWFOREMBED subview has CHANGE data awareness on its own
					// id property, so the two sides react independently. The Delete button's label
					// says "on the Left" because the left column is bound to DeletePersonID.
					return new FormConfiguration
					{
						LayoutCommand = "STEPTWOFORM",
						DataFields = new List<string>()
						{
							"DeletePersonID", "DeletePersonTitle", "KeepPersonID", "KeepPersonTitle"
						},
						IgnoreDirty = true,
						Items = new List<LayoutFieldConfiguration>()
						{
							#region Containers
							ContainerConfiguration.Horizontal(SizeConfiguration.Anchor100, new List<LayoutFieldConfiguration>()
							{
								FieldConfiguration.Button("EditPerson").WithMap(new ParameterMap("DeletePersonID", "PersonID")).Flex(6),
								FieldConfiguration.Button("EditPerson").WithMap(new ParameterMap("KeepPersonID", "PersonID")).Flex(6)
							}),
							ContainerConfiguration.Horizontal(SizeConfiguration.Anchor100, new List<LayoutFieldConfiguration>()
							{
								SubviewConfiguration.SimpleAsFit("", typeof(PersonView), "QUICKVIEWFOREMBED").WithMap(new ParameterMap("DeletePersonID", "PersonID"))
									.WithDataAwareness(new DataAwareChangeConfiguration
									{
										Type = DataAwareChangeTypeEnum.CHANGE,
										PropertyName = "DeletePersonID"
									}),
								SubviewConfiguration.SimpleAsFit("", typeof(PersonView), "QUICKVIEWFOREMBED").WithMap(new ParameterMap("KeepPersonID", "PersonID"))
									.WithDataAwareness(new DataAwareChangeConfiguration
									{
										Type = DataAwareChangeTypeEnum.CHANGE,
										PropertyName = "KeepPersonID"
									})
							}),

							ContainerConfiguration.Horizontal(SizeConfiguration.Anchor100, new List<LayoutFieldConfiguration>()
							{
								FieldConfiguration.Button("Delete")
									.WithLabel(LabelConfiguration.TextAndIcon("Delete Person on the Left", "tw-icon-delete")).Flex(6),
								FieldConfiguration.Button("Close").Flex(6)
							})

							#endregion
						}

					};
				}
			}

			#endregion
		}

        public partial class NiceView : Galsanex.Common.Admin.Views.NiceCrudViewBase<Galsanex.Platform.Application.Person, Galsanex.Platform.Application.Person.Full, Galsanex.Platform.Application.Person.App, Galsanex.Platform.Application.Data.tw_Person, System.Guid, PersonView.NiceView>
        {
            #region NAV View Configuration

            /// <summary>
            /// Overrides the base edit form with a fixed 900 by 1200 box. The {{Firstname}} and
            /// {{Lastname}} placeholders in the label and title template are why those names appear
            /// in DataFields.
            /// </summary>
            public override LayoutConfiguration EditForm
            {
                get
                {
                    // doEditName is listed in both DataFields and IgnoreDirtyOn, so changes to it
                    // are excluded from the dirty check. ViewStudent has HIDE awareness on
                    // StudentID with a null value, which hides the action for people with no
                    // student record. Each of the four child subviews receives PersonID as
                    // ParentID and SystemClassID as ParentSystemClassID, so both must stay in
                    // DataFields.
                    return new FormConfiguration
                    {
                        LayoutCommand = "EDITFORM",
                        Size = SizeConfiguration.Box(900, 1200),
                        Label = LabelConfiguration.TextOnly("<span class='tw-edit-person-title'>Editing Person:</span> <u>{{Firstname}} {{Lastname}}</u>"),
                        DataFields = new System.Collections.Generic.List<string>() { "PersonID",
                            "StudentID", "Firstname", "Lastname", "Gender", "SystemClassID", "doEditName" },
                        IgnoreDirtyOn = new System.Collections.Generic.List<string>()
                        {
                            "doEditName"
                        },
						TopToolbar = new System.Collections.Generic.List<ToolbarItemConfiguration>()
						{
							ToolbarItemConfiguration.Action("AdvancedEdit"),
							ToolbarItemConfiguration.Action("ViewStudent").WithDataAwareness(new DataAwareChangeConfiguration
							{
								PropertyName = "StudentID",
								Value = null,
								Type = DataAwareChangeTypeEnum.HIDE
							}),
							ToolbarItemConfiguration.Action("Close")
						},
						Items = new List<LayoutFieldConfiguration>()
						{
							FieldConfiguration.TemplateField("<div class=\"tw-nv-title tw-person-view-name-title\">{{Firstname}} {{Lastname}}</span>"),

							SubviewConfiguration.Simple("Email addresses", typeof(EmailAddressView.NiceView),
							"NICE", new ParameterMap("PersonID", "ParentID").AddTo("SystemClassID", "ParentSystemClassID"))
							.WithSize(SizeConfiguration.Anchor95).WithCssClass
							("tw-space-after-nice-view"),
							SubviewConfiguration.Simple("Addresses", typeof(AddressJoinView.NiceView),
							"NICE", new ParameterMap("PersonID", "ParentID").AddTo("SystemClassID", "ParentSystemClassID"))
							.WithSize(SizeConfiguration.Anchor95).WithCssClass
							("tw-space-after-nice-view"),
							SubviewConfiguration.Simple("Phone Numbers", typeof(PhoneNumberJoinView.NiceView),
							"NICE", new ParameterMap("PersonID", "ParentID").AddTo("SystemClassID", "ParentSystemClassID"))
							.WithSize(SizeConfiguration.Anchor95).WithCssClass
							("tw-space-after-nice-view"),
							SubviewConfiguration.Simple("Tags", typeof(TagJoinView.NiceView),
							"NICE", new ParameterMap("PersonID", "ParentID").AddTo("SystemClassID", "ParentSystemClassID"))
							.WithSize(SizeConfiguration.Anchor95).WithCssClass
							("tw-space-after-nice-view"),
						}
                    };
                }
            }

			/// <summary>
			/// Opens the full PersonView EDIT command inline in place of this compact view. A
			/// selection is required, and the first row is selected automatically.
			/// </summary>
			public ViewLinkConfiguration AdvancedEdit
			{
				get
				{
					return new ViewLinkConfiguration
					{
						ViewName = typeof(PersonView),
						Command = "EDIT",
						Selection = SelectionConfiguration.IsRequiredAndAutoSelectFirst(),
						Launch = LaunchConfiguration.Inline,
						Label = LabelConfiguration.TextAndIcon("Advanced", "tw-icon-advanced")
					};
				}
			}

			/// <summary>
			/// Opens StudentView's EDIT command in a separate window with the same selection rule.
			/// Its visibility is controlled by the data awareness on the EditForm toolbar entry.
			/// </summary>
			public ViewLinkConfiguration ViewStudent
			{
				get
				{
					return new ViewLinkConfiguration
					{
						ViewName = typeof(StudentView),
						Command = "EDIT",
						Selection = SelectionConfiguration.IsRequiredAndAutoSelectFirst(),
						Launch = LaunchConfiguration.Window,
						Label = LabelConfiguration.TextAndIcon("View Student Information", "tw-icon-child"),
					};
				}
			}

			/// <summary>
			/// Takes the base NiceForm and reshapes it for embedding in an inquiry join. It sets a
			/// new layout command, removes the toolbar and label, drops styling, uses 120-wide
			/// labels and auto height, and adds fields before returning the same object.
			/// </summary>
			public LayoutConfiguration NiceFormEmbedForInquiryJoin
			{
				get
				{
					// The result is changed in place with no copy made here, so every setting
					// below lands on whatever object base.NiceForm returned.
					var p = base.NiceForm as FormConfiguration;

					p.LayoutCommand = "NICEFORMEMBED_FORINQUIRYJOIN";
					p.Unstyled = true;
					p.TopToolbar = null;
					p.LabelWidth = 120;
					p.Label = null;

					// RelationTypeTitle and RelationTypeID are needed by the related-people list
					// templates below. The collection fields Addresses, PhoneNumbers, Tags and
					// EmailAddresses are added alongside them.
					p.DataFields.Add("RelationTypeTitle");
					p.DataFields.Add("RelationTypeID");
					p.DataFields.Add("Addresses");					p.DataFields.Add("PhoneNumbers");					p.DataFields.Add("Tags");
					p.DataFields.Add("EmailAddresses");
					p.Size = SizeConfiguration.AutoHeighted();
					
					// Assigns a new list, so none of the base form's items are kept. The only
					// content is a single inline list of related people.
					p.Items = new List<LayoutFieldConfiguration>()
					{
						#region Related Persons
						new InlineListConfiguration
						{
							// Styles are written inline because DontAttachDefaultStyles and
							// Unstyled are both set on this list. EmptyTemplate supplies the
							// 100-pixel placeholder shown when the list has no rows.
							HeaderTemplate = "<div class=\"tw-nv-related\" style=\"font-size: 16px; background-color: #89C; width: 100%; border-top: solid 2px #9AF; height:20px; padding: 3px 0 3px 0; font-weight: bold\">Related People</div>",
							DontAttachDefaultStyles = true,
							Unstyled = true,
							Size = SizeConfiguration.Anchor100.WithAutoHeight(),
							EmptyTemplate = "<div style=\"height: 100px;padding: 10px\">No Related People to display.</div>",
							Items = new List<LayoutFieldConfiguration>()
							{
								Fast.Fields.Template.Clickable("doEditName", "On", true, "Firstname", "<span class=\"tw-nv-edit-name\">{{Firstname}} {{Lastname}}</span><br/><span class=\"tw-nv-rel-type\"><i>{{RelationTypeTitle}}</i></span>"),
								Fast.Horizontal.Clickable("doEditName", "On", false, new Fast.Fields.Horizontal
								{
									{ "RelationTypeID", 30 }, 
									FieldConfiguration.TemplateField("{{Firstname}} {{Lastname}}")
								})
							}
						}
						 #endregion
					};
					return p;
				}
			}

			#endregion

			#region JalmeVo Generated Properties

			/// <summary>
			/// Primary key. A new id is generated on create, and the field is hidden and disabled,
			/// so users never edit it.
			/// </summary>
			[PrimaryKey]
			[NewValue(NewValue.SpecialValue.NewID)]
			[IsRequired]
			[NiceName("Person")]
			[Sortable]
			[DataField]
			[DoNotEncode]
			[Hidden]
			[Disabled]
			public virtual System.Guid PersonID { get; set; }

			/// <summary>
			/// Required, like Lastname. Limited to 50 characters, searchable, and starts as an
			/// empty string on new records.
			/// </summary>
			[IsRequired]
			[NiceName("Firstname")]
			[Sortable]
			[DataField]
			[StringLength(50)]
			[Searchable]
			[NewValue("")]
			public virtual string Firstname { get; set; }

			[NiceName("Middle Name")]
			[Sortable]
			[DataField]
			[StringLength(50)]
			[Searchable]
			[NewValue("")]
			public virtual string MiddleName { get; set; }

			[IsRequired]
			[NiceName("Lastname")]
			[Sortable]
			[DataField]
			[StringLength(50)]
			[Searchable]
			[NewValue("")]
			public virtual string Lastname { get; set; }

			/// <summary>
			/// The picklist accepts values that are not already in NamePrefixPickList because
			/// AllowNew is true.
			/// </summary>
			[NiceName("Name Prefix")]
			[Sortable]
			[DataField]
			[StringLength(50)]
			[Searchable]
			[NewValue("")]
			[PicklistField(PicklistName = typeof(NamePrefixPickList), AllowNew = true)]
			public virtual string NamePrefix { get; set; }

			[NiceName("Name Suffix")]
			[Sortable]
			[DataField]
			[StringLength(50)]
			[Searchable]
			[NewValue("")]
			public virtual string NameSuffix { get; set; }

			[NiceName("Nickname")]
			[Sortable]
			[DataField]
			[Searchable]
			[StringLength(50)]
			[NewValue("")]
			public virtual string Nickname { get; set; }

			[NiceName("Title")]
			[Sortable]
			[DataField]
			[StringLength(100)]
			[Searchable]
			[NewValue("")]
			public virtual string Title { get; set; }

			/// <summary>
			/// Unlike the other text fields, this one has no StringLength limit. It is edited in a
			/// text area and marked DoNotEncode.
			/// </summary>
			[NiceName("Html Description")]
			[DataField]
			[DoNotEncode]
			[IsTextArea]
			[Searchable]
			[NewValue("")]
			public virtual string BodyHTML { get; set; }

			[NiceName("Website")]
			[Sortable]
			[DataField]
			[StringLength(255)]
			[Searchable]
			[NewValue("")]
			public virtual string Website { get; set; }

			[NiceName("Company")]
			[Sortable]
			[DataField]
			[StringLength(100)]
			[Searchable]
			[NewValue("")]
			public virtual string Company { get; set; }

			/// <summary>
			/// Gets its choices from the GenderPickList attribute rather than a PicklistField
			/// entry.
			/// </summary>
			[NiceName("Gender")]
			[Sortable]
			[DataField]
			[NewValue("")]
			[GenderPickList]
			public virtual string Gender { get; set; }

			/// <summary>
			/// The date is held as a string, handled through ManagedDate, and displayed as a date
			/// only.
			/// </summary>
			[NiceName("Date Of Birth")]
			[Sortable]
			[DataField]
			[DoNotEncode]
			[ManagedDate]
			[DatetimeDisplay(Display = DatetimeDisplayEnum.DATE)]
			[Searchable]
			public virtual string DateOfBirth { get; set; }

			/// <summary>
			/// Uses the ADVANCED picklist mode with free entry allowed, plus placeholder and
			/// tooltip text.
			/// </summary>
			[NiceName("Ethnicity")]
			[Sortable]
			[DataField]
			[NewValue("")]
			[PicklistField(PicklistName = typeof(EthnicityPickList),AllowNew = true, Mode = PicklistMode.ADVANCED, EmptyText = "Type a new ethnicity or select from list", Tooltip = "List of Ethnicities")]
			public virtual string Ethnicity { get; set; }

			/// <summary>
			/// Nullable foreign key to HeardAbout. Its Title is exposed as HeardAboutTitle under
			/// the caption "Heard About".
			/// </summary>
			[HeardAbout.HeardAboutPickList]
			[ForeignKey(typeof(HeardAbout), "Title", "HeardAboutTitle", "Heard About")]
			[NiceName("Heard About")]
			[Sortable]
			[DataField]
			[DoNotEncode]
			public virtual System.Guid? HeardAboutID { get; set; }

			[NiceName("Heard About Other")]
			[Sortable]
			[DataField]
			[Searchable]
			public virtual string HeardAboutOther { get; set; }

			[NiceName("Heard About Date")]
			[Sortable]
			[DataField]
			[DoNotEncode]
			[ManagedDate]
			[Searchable]
			public virtual string HeardAboutDate { get; set; }

			/// <summary>
			/// Nullable foreign key to MetaDataGroup. Its Title is exposed as MetaDataGroupTitle
			/// under the caption "Custom Form".
			/// </summary>
			[MetaDataGroup.MetaDataGroupPickList]
			[ForeignKey(typeof(MetaDataGroup), "Title", "MetaDataGroupTitle", "Custom Form")]
			[NiceName("Custom Form")]
			[Sortable]
			[DataField]
			[DoNotEncode]
			public virtual System.Guid? MetaDataGroupID { get; set; }

			/// <summary>
			/// Defaults to false and is displayed as Yes, No or unknown.
			/// </summary>
			[NiceName("Deceased")]
			[Sortable]
			[DataField]
			[DoNotEncode]
			[BoolDisplay("Yes", "No", "unknown")]
			[NewValue(false)]
			public virtual bool Deceased { get; set; }

			[NiceName("Marital Status")]
			[Sortable]
			[DataField]
			[Searchable]
			[PicklistField(PicklistName = typeof(MaritalStatusPickList), AllowNew = true)]
			public virtual string MaritalStatus { get; set; }

			[NiceName("Do Not Solicit")]
			[Sortable]
			[DataField]
			[DoNotEncode]
			[BoolDisplay("Yes", "No", "unknown")]
			[NewValue(false)]
			public virtual bool DoNotSolicit { get; set; }

			/// <summary>
			/// Defaults to true on new records. The display strings are HTML spans, and the
			/// property is marked DoNotEncode.
			/// </summary>
			[NiceName("Active")]
			[Sortable]
			[DataField]
			[DoNotEncode]
			[BoolDisplay("<span class='tw-active'>Active</span>", "<span class='tw-inactive'>Inactive</span>", "unknown")]
			[NewValue(true)]
			public virtual bool Active { get; set; }

			/// <summary>
			/// Required but disabled. It is stamped with the current date on creation and displayed
			/// as a date only.
			/// </summary>
			[IsRequired]
			[NiceName("Created")]
			[Sortable]
			[DataField]
			[DoNotEncode]
			[Disabled]
			[DatetimeDisplay(Display = DatetimeDisplayEnum.DATE)]
			[NewValue(NewValue.SpecialValue.NewDate)]
			public virtual System.DateTime Created { get; set; }
			#endregion
        }

      

    }
}
