/*
 * Defines the admin CRUD view for feature versions, keyed by a Guid and mapped to the
 * tw_FeatureVersion data type through the base class. The attributed properties hold the record's
 * fields and their display, default and search settings. The grid, new-form and edit-form
 * overrides choose which of these properties each screen shows. The edit form is the new form plus
 * an extra tab that lists the version's features, and the edit form also carries the audit fields.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Galsanex.Common.Lib.Application;
using Galsanex.Common.Lib.Linq;
using Galsanex.Common.Admin.Views;
using Galsanex.Common.Lib;
using Data = Galsanex.Platform.Application.Data;

namespace Galsanex.Platform.Application.Views
{
	public class FeatureVersionView : CrudViewBaseSimple<FeatureVersion, FeatureVersion.Full, FeatureVersion.App, Data.tw_FeatureVersion, Guid>
	{
		/// <summary>
		/// A new record gets a fresh Guid from NewValue. The key is hidden and disabled, so users
		/// never type it.
		/// </summary>
		[PrimaryKey]
		[NewValue(NewValue.SpecialValue.NewGuid)]
		[IsRequired]
		[NiceName("Feature Version")]
		[Sortable]
		[DataField]
		[DoNotEncode]
		[Hidden]
		[Disabled]
		public virtual System.Guid FeatureVersionID
		{
		   get; set; }
		
		[IsRequired]
		[NiceName("Title")]
		[Sortable]
		[DataField]
		[DoNotEncode]
		[Searchable]
		[StringLength(100)]
		[NewValue("")]
		public virtual System.String Title
		{
		   get; set; }
		
		[NiceName("Description")]
		[DataField]
		[DoNotEncode]
		[Searchable]
		[IsTextArea]
		public virtual System.String Description
		{
		   get; set; }
		
		/// <summary>
		/// The milestone is stored as a string, not a DateTime. Only the attributes give it date
		/// handling and the month/day/year display.
		/// </summary>
		[IsRequired]
		[NiceName("Milestone Date")]
		[Sortable]
		[DataField]
		[DoNotEncode]
		[DatetimeDisplay(Display = DatetimeDisplayEnum.DateMonthDayYear)]
		[ManagedDate]
		[Searchable]
		public virtual System.String MilestoneDate
		{
		   get; set; }
		
		[NiceName("Default")]
		[Sortable]
		[DataField]
		[DoNotEncode]
		[BoolDisplay("Yes","No","unknown")]
		[NewValue(false)]
		public virtual System.Boolean Default
		{
		   get; set; }
		
		/// <summary>
		/// Created and Modified both default to UtcNow and are disabled, so users cannot edit them
		/// in the forms.
		/// </summary>
		[IsRequired]
		[NiceName("Created")]
		[Sortable]
		[DataField]
		[DoNotEncode]
		[Disabled]
		[DatetimeDisplay(Display = DatetimeDisplayEnum.DateMonthDayYear)]
		[NewValue(NewValue.SpecialValue.UtcNow)]
		public virtual System.DateTime Created
		{
		   get; set; }
		
		[NiceName("Created By")]
		[Sortable]
		[DataField]
		[DoNotEncode]
		[Disabled]
		public virtual System.Nullable<System.Guid> CreatedBy
		{
		   get; set; }
		
		[IsRequired]
		[NiceName("Modified")]
		[Sortable]
		[DataField]
		[DoNotEncode]
		[Disabled]
		[DatetimeDisplay(Display = DatetimeDisplayEnum.DateMonthDayYear)]
		[NewValue(NewValue.SpecialValue.UtcNow)]
		public virtual System.DateTime Modified
		{
		   get; set; }
		
		[NiceName("Modified By")]
		[Sortable]
		[DataField]
		[DoNotEncode]
		[Disabled]
		public virtual System.Nullable<System.Guid> ModifiedBy
		{
		   get; set; }
		
		public override List<Galsanex.Common.Admin.Views.GridColumnConfiguration> GridColumns
		{
		get
			{
			FastColumnList retVal = new FastColumnList ();
			retVal.Add ("Title", 240);
			// The key column is added with a width of 0, so the grid carries it without giving it
			// visible width.
			retVal.Add ("FeatureVersionID", 0);
			retVal.Add ("Description", 120);
			retVal.Add ("MilestoneDate", 120);
			retVal.Add ("Default", 63);
			return retVal;
			}
		}
		
		public override string GridLabelText
		{
			get { return "Feature Versions"; }
		}
		
		public override SortBy GridInitialSort
		{
			get
			{
				return new SortBy { PropertyName = "Title", Direction = SortDirection.ASC };
			}
		}
		
		public override string EditFormTitle
		{
			get { return "Edit Feature Version: {{Title}}"; }
		}
		
		public override List<Galsanex.Common.Admin.Views.LayoutFieldConfiguration> EditFormFields
		{
			get
			{
				// Uses OverrideNewFormItems when it is set. Otherwise it adjusts the new-form
				// fields, so the edit form starts with the same fields as the add form.
				List<Galsanex.Common.Admin.Views.LayoutFieldConfiguration> retVal = OverrideNewFormItems ?? AdjustNewFormItems (NewFormFields);
				// Appends one tab holding the Features subview, selected with "FORFEATUREVERSION",
				// and the modifiable tab tied to FeatureVersionID.
				retVal.Add (new TabConfiguration
				   {
				       Size = SizeConfiguration.Anchor95AndHeight (400),
				       Items = new List<LayoutFieldConfiguration>
				           {
				               SubviewConfiguration.SimpleAsFit("Features", typeof(FeatureView), "FORFEATUREVERSION"),
				               GetModifiableTab ("FeatureVersionID")
				           }
				   });
				return retVal;
			}
		}
		
		public override string[] EditFormAdditionalDataFields
		{
		get
			 {
			 var retval = NewFormAdditionalDataFields;
			 var retlist = retval.ToList ();
			 // Each audit field is added only if it is not already present, which prevents
			 // duplicates. For example, {"FeatureVersionID"} becomes
			 // {"FeatureVersionID","Created","CreatedBy","Modified","ModifiedBy"}.
			 if (!retlist.Contains ("Created"))
			 		retlist.Add ("Created");
			 if (!retlist.Contains ("CreatedBy"))
			 		retlist.Add ("CreatedBy");
			 if (!retlist.Contains ("Modified"))
			 		retlist.Add ("Modified");
			 if (!retlist.Contains ("ModifiedBy"))
			 		retlist.Add ("ModifiedBy");
			 retval = retlist.ToArray ();
			 return retval;
			 }
		}
		
		public override string NewFormTitle
		{
		   get { return "Add Feature Version"; }
		}
		
		public override List<Galsanex.Common.Admin.Views.LayoutFieldConfiguration> NewFormFields
		{
			get
			{
				// Only these four fields can be edited when adding a record. The key and audit
				// fields are not on the form.
				return new List<Galsanex.Common.Admin.Views.LayoutFieldConfiguration>
					{
						FieldConfiguration.Auto ("Title"),
						FieldConfiguration.Auto ("Description"),
						FieldConfiguration.Auto ("MilestoneDate"),
						FieldConfiguration.Auto ("Default"),
					};
			}
		}
		
		public override string[] NewFormAdditionalDataFields
		{
		   // The key is carried as extra data because it does not appear among the visible
		   // new-form fields.
		   get { return new String[] { "FeatureVersionID" }; }
		}
		
	}
}
