/*
 * Defines how credit-type records appear in the admin grid and in the new and edit forms: which
 * fields exist, what a new record starts with, how wide each grid column is and how the forms are
 * laid out. EditFormFields builds on the new-form layout: it takes OverrideNewFormItems when that
 * is set, otherwise the result of AdjustNewFormItems, and then appends a tab. AdjustEditForm
 * removes any tab items from the layout it receives and appends a modification fieldset.
 * EditFormAdditionalDataFields extends NewFormAdditionalDataFields with the four audit fields.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Galsanex.Common.Admin.Views;
using Galsanex.Common.Lib;
using Galsanex.Common.Lib.Application;
using static Galsanex.Common.Lib.Application.NewValue;
using Galsanex.Common.Lib.Linq;
using Galsanex.Platform.Application.Data;

namespace Galsanex.Platform.Application.Views
	{
	/// <summary>
	/// Field names passed as strings below, in FieldConfiguration.Auto, the grid columns and the
	/// data-field arrays, must match these property names exactly.
	/// </summary>
	public class CreditTypeView : CrudViewBaseSimple<CreditType,CreditType.Full,CreditType.App,tw_CreditType,Guid>
		{
		public override bool UseQuickKeysForNewForm { get { return true; } }
		/// <summary>
		/// Only TabConfiguration items are dropped from layout.Items; all other items stay in their
		/// order, and the modification fieldset keyed on CreditTypeID is added last.
		/// </summary>
		public override LayoutConfiguration AdjustEditForm(LayoutConfiguration layout)
			{
			layout.Items.RemoveBy<LayoutFieldConfiguration>(x=>x is TabConfiguration);
			layout.Items.Add(GetModifiableFieldset("CreditTypeID"));
			return layout;
			}

		/// <summary>
		/// The incoming Fields list is ignored, and a fresh list is built on every call. Title
		/// stands alone, EarnCredit is grouped with Default, and InGPA is grouped with
		/// InCollegeAdmissionGPA. Because the list is new each time, EditFormFields can add to it
		/// without changing later results.
		/// </summary>
		public override List<LayoutFieldConfiguration> AdjustNewFormItems(List<LayoutFieldConfiguration> Fields)
			{
			var items = new List<LayoutFieldConfiguration> { FieldConfiguration.Auto("Title") };
			items.Add(new FH(new FFH{
				FieldConfiguration.Auto("EarnCredit").WithQuickTip("When this option is <strong>DISABLED</strong>, the course will not count for or against the student on their transcript both in terms of listing credits and GPA calculations. In other words, the student's transcript may still list the course as well as any assessment the student may have received (e.g., A-F, Pass/Fail, Complete/Incomplete, etc.) but this will not have any effect on the student's credit totals and GPA calculations: it will be as if the course was worth no credit and the GPA will be unaffected, it will serve merely as information to read by an observer, but it won't effect anything else. On the transcript, the student's credits attempted and credits earned will display the credit type (e.g., 'No Credit,' 'Audit,' 'Not Applicable,' etc.) rather than a value like 0.00. Finally, when this option is disabled, it will also override ALL other options that say 'Count Toward GPA' for the course: the course will NOT be calculated or have any effect on any of the student's GPAs.<br /><br />When this option is <strong>ENABLED</strong>, the course will be listed on the transcript along with the number of credits that the course is worth as well as the number of credits the student earned. Also when this option is enabled, you may decide wether the earned credit will be applied to the 'Standard GPA' and/or to the 'College Admission GPA' (aka, Academic GPA) by enabling/disabling the 'Count Toward GPA' options in conjunction with the 'Earn Credit' option."),
				FieldConfiguration.Auto("Default")
				}));
			// This pairing places InGPA beside InCollegeAdmissionGPA, whose NiceName carries the
			// same note that it depends on EarnCredit.
			items.Add(new FH(new FFH{
				FieldConfiguration.Auto("InGPA").WithQuickTip("NOTE: This option works ONLY if the 'Earn Credit' option is enabled. This is ignored if 'Earn Credit' is disabled."),
				FieldConfiguration.Auto("InCollegeAdmissionGPA")
				}));
			return items;
			}

		/// <summary>
		/// A new record gets a fresh Guid here. The field is hidden and disabled, but it still
		/// travels with both forms through the additional data fields.
		/// </summary>
		[PrimaryKey]
		[NewValue(SpecialValue.Guid)]
		[IsRequired]
		[NiceName("Credit Type")]
		[Sortable]
		[DataField]
		[DoNotEncode]
		[Hidden]
		[Disabled]
		public virtual Guid CreditTypeID {get; set;}

		/// <summary>
		/// A new record starts with an empty string even though the field is required, and the
		/// value is limited to 100 characters.
		/// </summary>
		[IsRequired]
		[NiceName("Title")]
		[Sortable]
		[DataField]
		[DoNotEncode]
		[StringLength(100)]
		[NewValue("")]
		[Searchable]
		public virtual string Title {get; set;}

		/// <summary>
		/// EarnCredit, InGPA and InCollegeAdmissionGPA all start true, so by default a new credit
		/// type earns credit and counts toward both GPAs.
		/// </summary>
		[IsRequired]
		[NiceName("Earn Credit")]
		[Sortable]
		[DataField]
		[DoNotEncode]
		[BoolDisplay("Yes", "No", "unknown")]
		[NewValue(true)]
		public virtual bool EarnCredit {get; set;}

		[IsRequired]
		[NiceName("Count Toward GPA")]
		[Sortable]
		[DataField]
		[DoNotEncode]
		[BoolDisplay("Yes", "No", "unknown")]
		[NewValue(true)]
		public virtual bool InGPA {get; set;}

		/// <summary>
		/// Unlike the other flags, Default is not required and starts false.
		/// </summary>
		[NiceName("Default")]
		[Sortable]
		[DataField]
		[DoNotEncode]
		[BoolDisplay("Yes", "No", "unknown")]
		[NewValue(false)]
		public virtual bool Default {get; set;}

		/// <summary>
		/// Created and Modified both start at the current date and time and are disabled. They are
		/// absent from the form field lists and reach the edit form only through
		/// EditFormAdditionalDataFields.
		/// </summary>
		[IsRequired]
		[NiceName("Created")]
		[Sortable]
		[DataField]
		[DoNotEncode]
		[Disabled]
		[NewValue(SpecialValue.TodayDateTime)]
		[DatetimeDisplay(Display=DatetimeDisplayEnum.DateAndTime)]
		public virtual DateTime Created {get; set;}

		/// <summary>
		/// No NewValue is given here, so CreatedBy and ModifiedBy start null on a new record.
		/// </summary>
		[NiceName("Created By")]
		[Sortable]
		[DataField]
		[DoNotEncode]
		[Disabled]
		public virtual Guid? CreatedBy {get; set;}

		[IsRequired]
		[NiceName("Modified")]
		[Sortable]
		[DataField]
		[DoNotEncode]
		[Disabled]
		[NewValue(SpecialValue.TodayDateTime)]
		[DatetimeDisplay(Display=DatetimeDisplayEnum.DateAndTime)]
		public virtual DateTime Modified {get; set;}

		[NiceName("Modified By")]
		[Sortable]
		[DataField]
		[DoNotEncode]
		[Disabled]
		public virtual Guid? ModifiedBy {get; set;}

		[IsRequired]
		[NiceName("Count Toward College Admission GPA"
			, "NOTE: This option works ONLY if the 'Earn Credit' option is enabled. This is ignored if 'Earn Credit' is disabled.<br /><br />Items marked for college admission GPA will be included in the tabulation of the college admission GPA. The college admission GPA is an optional alternative GPA that a school may use to calculate student performance on courses that are eligible for evaluation by colleges and universities during the admission process. The college admission GPA is particularly helpful when a student is applying for an in-state or regional public univeristy and the university has a very specific set of course requirements. Many public state institutions (e.g., the UC/CSU schools in California do this) will request a transcript with a GPA that includes only those courses it counts as eligible college preparatory courses and excludes other courses that are ineligible (many non-academic courses, community service, etc.). You may use the College Admission GPA in JalmeVo to generate these kinds of GPAs.")]
		[Sortable]
		[DataField]
		[DoNotEncode]
		[BoolDisplay("Yes", "No", "unknown")]
		[NewValue(true)]
		public virtual bool InCollegeAdmissionGPA {get; set;}

		/// <summary>
		/// A new list is built on each get. CreditTypeID is listed with width 0, so the key column
		/// is present but takes no width.
		/// </summary>
		public override List<GridColumnConfiguration> GridColumns
			{
			get 
				{
				return new FastColumnList {
					{"Title", 240},
				    {"CreditTypeID", 0},
				    {"Default", 63},
				    {"EarnCredit", 90},
				    {"InGPA", 45},
                    {"InCollegeAdmissionGPA", 189},
				    };
				}
			}

		public override string GridLabelText { get { return "Credit Types"; } }
		public override SortBy GridInitialSort { get { return new SortBy { PropertyName = "Title", Direction = SortDirection.Ascending }; } }
		/// <summary>
		/// The {{Title}} token refers to the Title field.
		/// </summary>
		public override string EditFormTitle { get { return "Edit Credit Type: {{Title}}"; } }
		public override List<LayoutFieldConfiguration> EditFormFields 
				{
			get { 
				// NewFormFields is passed in here, but AdjustNewFormItems ignores it.
				var items = OverrideNewFormItems ?? AdjustNewFormItems(NewFormFields);
				// The tab is sized by Anchor95AndHeight(400). It holds an admissions subview that
				// uses FORCREDITTYPE and maps this record's CreditTypeID onto DefaultCreditTypeID,
				// followed by the modification tab.
				items.Add(new TabConfiguration{
					Size=SizeConfiguration.Anchor95AndHeight(400),
					Items=new List<LayoutFieldConfiguration>{
						SubviewConfiguration.SimpleAsFit("Admissions using for Default Credit Type", typeof(AdmissionView), "FORCREDITTYPE").WithMap("CreditTypeID", "DefaultCreditTypeID"),
						GetModifiableTab("CreditTypeID")
					}});
				return items;
				}
			}

		public override string[] EditFormAdditionalDataFields 
			{
			get
				{
				// The new-form list is copied and each audit field is added only if it is absent,
				// so none is duplicated. For example, {CreditTypeID} becomes {CreditTypeID,
				// Created, CreatedBy, Modified, ModifiedBy}.
				var retval = NewFormAdditionalDataFields;
				var list = retval.ToList();
				if (!list.Contains("Created")) list.Add("Created");
				if (!list.Contains("CreatedBy")) list.Add("CreatedBy");
				if (!list.Contains("Modified")) list.Add("Modified");
				if (!list.Contains("ModifiedBy")) list.Add("ModifiedBy");
				retval = list.ToArray();
				return retval;
				}
			}

		public override string NewFormTitle { get { return "Add Credit Type"; } }

		/// <summary>
		/// This lists the five editable fields flat. AdjustNewFormItems rebuilds them into the
		/// grouped layout.
		/// </summary>
		public override List<LayoutFieldConfiguration> NewFormFields { get { return new List<LayoutFieldConfiguration> { FieldConfiguration.Auto("Title"), FieldConfiguration.Auto("EarnCredit"), FieldConfiguration.Auto("InGPA"), FieldConfiguration.Auto("Default"), FieldConfiguration.Auto("InCollegeAdmissionGPA") }; } }
		/// <summary>
		/// The key is the only extra data field on a new form; the audit fields are added only for
		/// editing.
		/// </summary>
		public override string[] NewFormAdditionalDataFields { get { return new[] { "CreditTypeID" }; } }
		}
	}
