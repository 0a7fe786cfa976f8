/*
 * Declares the stored columns of a gradebook scale item, one row of a grading scale that ties a
 * grade symbol to percentage values. Attributes on each column set keys, required checks, display
 * names, sorting and defaults. Each item belongs to one gradebook through GradebookID, which is
 * chosen from the gradebook pick list. One constructor starts an empty item, and the other wraps a
 * data row of the matching table.
 */
using System;
using System.Linq;
using System.Data.Linq;
using System.Transactions;
using System.Xml.Serialization;
using Galsanex.Common.Lib;
using Galsanex.Common.Lib.Validation;
using Galsanex.Common.Lib.Linq;
using Galsanex.Common.Admin.Views;
using Galsanex.Common.Lib.Application;
using logic = Galsanex.Common.Lib.Application;

namespace Galsanex.Platform.Application
{
	[GradebookScaleItem.CascadingDelete]
	public partial class GradebookScaleItem:
		GalsanexPlatformObject<GradebookScaleItem,Data.tw_GradebookScaleItem>
	{
		#region meta-properties
		/// <summary>
		/// A new item gets a fresh Guid as its key, and the field is marked hidden and disabled.
		/// </summary>
		[PrimaryKey]
		[NewValue(NewValue.SpecialValue.Guid)]
		[IsRequired]
		[NiceName("Gradebook Scale Item")]
		[Sortable]
		[DataField]
		[DoNotEncode]
		[Hidden]
		[Disabled]
		public Guid GradebookScaleItemID {get;set;}
		/// <summary>
		/// The foreign key points at Gradebook's Title and names GradebookTitle, the property that
		/// Full carries for the gradebook's display name.
		/// </summary>
		[PicklistField(PicklistName=typeof(Gradebook.GradebookPickList),Mode=PicklistMode.Normal)]
		[ForeignKey(typeof(Gradebook),"Title","GradebookTitle","Gradebook")]
		[IsRequired]
		[NiceName("Gradebook")]
		[Sortable]
		[DataField]
		[DoNotEncode]
		public Guid GradebookID {get;set;}
		/// <summary>
		/// Limited to 10 characters, and a new item starts with an empty string here.
		/// </summary>
		[IsRequired]
		[NiceName("Grade Symbol","This is the symbol you will use to award a grade. For example, if you are using traditional letter grades, you could enter any letter between A and F here, such as B+.")]
		[Sortable]
		[DataField]
		[DoNotEncode]
		[Searchable]
		[StringLength(10)]
		[NewValue("")]
		public string Abbreviation {get;set;}
		/// <summary>
		/// For example, with AtLeast set to 90 for the symbol A-, a score of 90% or more earns A-.
		/// </summary>
		[IsRequired]
		[NiceName("Minimum Value Needed to Earn Grade (%)","This is the minimum value (usually between 0% - 100%) that a student needs to earn on an assignment in order to receive the grade symbol above. For example, you enter 90% here, then that is the minimum amount a student must earn to receive the grade symbol in the field above (e.g., A-) on an assignment.")]
		[Sortable]
		[DataField]
		[DoNotEncode]
		public decimal AtLeast {get;set;}
		/// <summary>
		/// This works the other way from AtLeast: entering the symbol B when WhenEntered is 85
		/// gives the student 85%.
		/// </summary>
		[IsRequired]
		[NiceName("Assigned Value (%)","This is the value (usually between 0% and 100%) that the student will earn on an assignment when a teacher enters the grade symbol from the field above. E.g., if the grade symbol is a B and the assigned value is 85%, then the student will earn an 85% when the teacher enters the symbol B for the grade.")]
		[Sortable]
		[DataField]
		[DoNotEncode]
		public decimal WhenEntered {get;set;}
		/// <summary>
		/// Created and Modified both default to the current time on a new item, while the nullable
		/// user id fields beside them have no default.
		/// </summary>
		[IsRequired]
		[NiceName("Created")]
		[Sortable]
		[DataField]
		[DoNotEncode]
		[Disabled]
		[NewValue(NewValue.SpecialValue.DateTimeNow)]
		public DateTime Created {get;set;}
		[NiceName("Created By")]
		[Sortable]
		[DataField]
		[DoNotEncode]
		[Disabled]
		public Guid? CreatedBy {get;set;}
		[IsRequired]
		[NiceName("Modified")]
		[Sortable]
		[DataField]
		[DoNotEncode]
		[Disabled]
		[NewValue(NewValue.SpecialValue.DateTimeNow)]
		public DateTime Modified {get;set;}
		[NiceName("Modified By")]
		[Sortable]
		[DataField]
		[DoNotEncode]
		[Disabled]
		public Guid? ModifiedBy {get;set;}
		#endregion

		public GradebookScaleItem() : base() {}
		public GradebookScaleItem(Data.tw_GradebookScaleItem obj) : base(obj) {}
	}
}
