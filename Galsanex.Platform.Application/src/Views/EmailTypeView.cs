/*
 * Configures the admin grid, add form and edit form for email-type records, with property
 * attributes giving each field's label, new-record default, sorting and display. The add form
 * shows Title, Default and IsPublic, with Title and Default placed side by side in one row. The
 * edit form builds on that layout and appends a tab holding an email-address subview and a tab
 * built from the key. The key and audit fields are sent as extra data fields rather than shown as
 * inputs. The nested NiceView repeats the same fields for quick adds and takes its grid label from
 * the main view.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using Galsanex.Common.Admin.Views;
using static Galsanex.Common.Admin.Views.Fast;
using static Galsanex.Common.Admin.Views.Fast.Fields;
using Galsanex.Common.Lib;
using Galsanex.Common.Lib.Application;
using Linq = Galsanex.Common.Lib.Linq;
using Galsanex.Platform.Application.Data;

namespace Galsanex.Platform.Application.Views
{
	public class EmailTypeView : CrudViewBaseSimple<EmailType, EmailType.Full, EmailType.App, tw_EmailType, Guid>
	{
		public override bool UseQuickKeysForNewForm
		{
			get { return true; }
		}

		/// <summary>
		/// Title and Default are wrapped into one horizontal row; EditFormFields also calls this
		/// with NewFormFields, so the edit form gets the same row.
		/// </summary>
		public override List<LayoutFieldConfiguration> AdjustNewFormItems(List<LayoutFieldConfiguration> Fields)
		{
			return Fields.MoveIntoHorizontal(new Fields.Horizontal { "Title", "Default" });
		}

		/// <summary>
		/// A fresh Guid is assigned when a new record starts; the field is hidden and disabled, so
		/// it reaches the server only through the additional data fields.
		/// </summary>
		[PrimaryKey]
		[NewValue(NewValue.SpecialValue.NewGuid)]
		[IsRequired]
		[NiceName("Email Type")]
		[Sortable]
		[DataField]
		[DoNotEncode]
		[Hidden]
		[Disabled]
		public virtual Guid EmailTypeID { get; set; }

		[IsRequired]
		[NiceName("Title")]
		[Sortable]
		[DataField]
		[DoNotEncode]
		[StringLength(100)]
		[Searchable]
		[NewValue("")]
		public virtual String Title { get; set; }

		[NiceName("Default")]
		[Sortable]
		[DataField]
		[DoNotEncode]
		[BoolDisplay("Yes", "No", "unknown")]
		[NewValue(false)]
		public virtual Boolean Default { get; set; }

		[NiceName("Is Public")]
		[Sortable]
		[DataField]
		[DoNotEncode]
		[BoolDisplay("Yes", "No", "unknown")]
		[NewValue(true)]
		public virtual Boolean IsPublic { get; set; }

		// System Fields
		[IsRequired]
		[NiceName("Created")]
		[Sortable]
		[DataField]
		[DoNotEncode]
		[Disabled]
		[NewValue(NewValue.SpecialValue.TodayPlusTime)]
		[DatetimeDisplay(Display = DatetimeDisplayEnum.DateAndTimeWithDayOfWeek)]
		public virtual DateTime Created { get; set; }

		/// <summary>
		/// CreatedBy and ModifiedBy are nullable and carry no NewValue, unlike Created and
		/// Modified, which are stamped with the current date and time.
		/// </summary>
		[NiceName("Created By")]
		[Sortable]
		[DataField]
		[DoNotEncode]
		[Disabled]
		public virtual Guid? CreatedBy { get; set; }

		[IsRequired]
		[NiceName("Modified")]
		[Sortable]
		[DataField]
		[DoNotEncode]
		[Disabled]
		[NewValue(NewValue.SpecialValue.TodayPlusTime)]
		[DatetimeDisplay(Display = DatetimeDisplayEnum.DateAndTimeWithDayOfWeek)]
		public virtual DateTime Modified { get; set; }

		[NiceName("Modified By")]
		[Sortable]
		[DataField]
		[DoNotEncode]
		[Disabled]
		public virtual Guid? ModifiedBy { get; set; }

		public override List<GridColumnConfiguration> GridColumns
		{
			get
			{
				// Listing the key with width 0 keeps it in the column set without giving it
				// visible width.
				return new FastColumnList
				{
					{ "Title", 240 },
					{ "EmailTypeID", 0 },
					{ "Default", 63},
					{ "IsPublic", 72}
				};
			}
		}

		public override String GridLabelText
		{
			get { return "Email Types"; }
		}

		public override Linq.SortBy GridInitialSort
		{
			get
			{
				return new Linq.SortBy()
				{
					PropertyName = "Title",
					Direction = Linq.SortDirection.Ascending,
				};
			}
		}

		public override String EditFormTitle
		{
			get { return "Edit Email Type: {{Title}}"; }
		}


		public override List<LayoutFieldConfiguration> EditFormFields
		{
			get
			{
				// When OverrideNewFormItems is null, each read builds a new list from
				// NewFormFields, so adding the tab below does not grow the add form.
				var Items = OverrideNewFormItems ?? AdjustNewFormItems(NewFormFields);
				// The tab is 400 high and holds the email addresses subview, linked through
				// FOREMAILTYPE, plus a tab built from the EmailTypeID key.
				Items.Add(new TabConfiguration
				{
					Size = SizeConfiguration.Anchor95AndHeight(400),

					Items = new List<LayoutFieldConfiguration>
					{
						SubviewConfiguration.SimpleAsFit("Email Addresses", typeof(EmailAddressView), "FOREMAILTYPE"),
						GetModifiableTab("EmailTypeID")
					}
				});

				return Items;
			}
		}

		public override String[] EditFormAdditionalDataFields
		{
			get
			{
				// Starts from the new form's extra fields (the key), as the other type views do.
				var array = NewFormAdditionalDataFields;

				// Each audit field is added only if absent, so the result never holds duplicates.
				// For example, {EmailTypeID} becomes {EmailTypeID, Created, CreatedBy, Modified,
				// ModifiedBy}.
				var list = array.ToList();
				if (!list.Contains("Created")) list.Add("Created");
				if (!list.Contains("CreatedBy")) list.Add("CreatedBy");
				if (!list.Contains("Modified")) list.Add("Modified");
				if (!list.Contains("ModifiedBy")) list.Add("ModifiedBy");

				array = list.ToArray();

				return array;
			}
		}

		public override String NewFormTitle
		{
			get { return "Add Email Type"; }
		}

		public override List<LayoutFieldConfiguration> NewFormFields
		{
			get
			{
				return new List<LayoutFieldConfiguration>
				{
					FieldConfiguration.Auto("Title"),
					FieldConfiguration.Auto("Default"),
					FieldConfiguration.Auto("IsPublic"),
				};
			}
		}


		/// <summary>
		/// Only the key travels as an extra value on the add form; EditFormAdditionalDataFields
		/// extends this array with the audit fields.
		/// </summary>
		public override String[] NewFormAdditionalDataFields
		{
			get { return new String[] { "EmailTypeID" }; }
		}

		/// <summary>
		/// Declares the same fields and attributes as the outer view, so a change to a field's
		/// attributes there needs the same change here to keep both views consistent.
		/// </summary>
		public class NiceView : NiceCrudViewBase<EmailType, EmailType.Full, EmailType.App, tw_EmailType, Guid, NiceView>
		{
			[PrimaryKey]
			[NewValue(NewValue.SpecialValue.NewGuid)]
			[IsRequired]
			[NiceName("Email Type")]
			[Sortable]
			[DataField]
			[DoNotEncode]
			[Hidden]
			[Disabled]
			public virtual Guid EmailTypeID { get; set; }

			[IsRequired]
			[NiceName("Title")]
			[Sortable]
			[DataField]
			[DoNotEncode]
			[StringLength(100)]
			[Searchable]
			[NewValue("")]
			public virtual String Title { get; set; }

			[NiceName("Default")]
			[Sortable]
			[DataField]
			[DoNotEncode]
			[BoolDisplay("Yes", "No", "unknown")]
			[NewValue(false)]
			public virtual Boolean Default { get; set; }

			[NiceName("Is Public")]
			[Sortable]
			[DataField]
			[DoNotEncode]
			[BoolDisplay("Yes", "No", "unknown")]
			[NewValue(true)]
			public virtual Boolean IsPublic { get; set; }

			// System Fields
			[IsRequired]
			[NiceName("Created")]
			[Sortable]
			[DataField]
			[DoNotEncode]
			[Disabled]
			[NewValue(NewValue.SpecialValue.TodayPlusTime)]
			[DatetimeDisplay(Display = DatetimeDisplayEnum.DateAndTimeWithDayOfWeek)]
			public virtual DateTime Created { get; set; }

			[NiceName("Created By")]
			[Sortable]
			[DataField]
			[DoNotEncode]
			[Disabled]
			public virtual Guid? CreatedBy { get; set; }

			[IsRequired]
			[NiceName("Modified")]
			[Sortable]
			[DataField]
			[DoNotEncode]
			[Disabled]
			[NewValue(NewValue.SpecialValue.TodayPlusTime)]
			[DatetimeDisplay(Display = DatetimeDisplayEnum.DateAndTimeWithDayOfWeek)]
			public virtual DateTime Modified { get; set; }

			[NiceName("Modified By")]
			[Sortable]
			[DataField]
			[DoNotEncode]
			[Disabled]
			public virtual Guid? ModifiedBy { get; set; }

			[DataField]
			public Int32 SystemClassID
			{
				// This is computed from a new EmailType on every read; because the setter ignores
				// any assigned value, the field always reports the email type's class id.
				get { return new EmailType().GetSystemClassId(); }
				set {} //Intentionally Empty
			}

			/// <summary>
			/// Text typed into the quick-add box maps to Title, and the empty-string message below
			/// covers that input.
			/// </summary>
			public override String FastStringMapsToPropertyName
			{
				get { return "Title"; }
			}

			public override String TitlePropertyName
			{
				get { return "Title"; }
			}


			public override string QuickAddEmptyStringErrorMessage
			{
				get
				{
					// String.Format with no arguments returns the text unchanged.
					return String.Format("Please provide a title.");
				}
			}

			public override string QuickSaveMask
			{
				get { return "Saving..."; }
			}


			public override string AddLinkText
			{
				get { return "[+] Add new Email Type"; }
			}

			public override Type MainViewType
			{
				get { return typeof(EmailTypeView); }
			}

			public override LabelConfiguration GridLabel
			{
				// The label is taken from the grid form of the view named by MainViewType.
				get { return MainViewObject. GridForm.Label; }
			}
		}
	}
}
