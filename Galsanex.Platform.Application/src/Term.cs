/*
 * Defines the term entity stored in tw_Term. Attributes on each property give the framework its
 * key, foreign key, required, length, default, search and display rules. The class-level
 * attributes attach the Validates and CascadingDelete rules defined alongside App. It also
 * supplies the data context all of the term's queries use, plus the filter count and title
 * expression hooks and its class id and securable name.
 */
using Galsanex.Common.Lib;
using Galsanex.Common.Lib.Application;
using Galsanex.Platform.Application.Data;

using System;
using System.Data.Linq;
using System.Linq.Expressions;
using System.Linq;


using Galsanex.Common.Admin.Views;
using Galsanex.Common.Lib.Helpers;
using Galsanex.Common.Lib.Linq;
using Galsanex.Common.Lib.Validation;
using System.Transactions;
using System.Xml.Serialization;
using System.Web.Configuration;
using System.Web;
using Galsanex.Platform.Application.ClientSettings;

namespace Galsanex.Platform.Application
{
	[Term.Validates]
	[GenerateOrder(new string[] {"TermID", "SuperTermID", "Title", "Description", "Code", "BeginDate", "EndDate"})]
	[Term.CascadingDelete]
	public partial class Term : GalsanexPlatformObject<Term, tw_Term>, IFilterable, ITitleExpression<tw_Term>
	{
		#region Table properties
		// A new Guid is generated for each new term. The key is hidden and disabled on forms.
		[PrimaryKey]
		[NewValue(NewValue.SpecialValue.NewGuid)]
		[IsRequired]
		[NiceName("Term")]
		[Sortable]
		[DataField]
		[DoNotEncode]
		[Hidden]
		[Disabled]
		public Guid TermID { get; set; }

		// This is nullable, so a term may have no academic year. The foreign key brings the
		// SuperTerm's Title into SuperTermTitle and offers an in-place drop-down.
		[PicklistField(PicklistName = typeof(SuperTerm.SuperTermPickList), Mode=PicklistMode.EditInPlaceDropDown)]
		[ForeignKey(typeof(SuperTerm), "Title", "SuperTermTitle", "SuperTerm")]
		[NiceName("Academic Year")]
		[Sortable]
		[DataField]
		[DoNotEncode]
		public Guid? SuperTermID { get; set; }

		[IsRequired]
		[NiceName("Title")]
		[Sortable]
		[DataField]
		[DoNotEncode]
		[StringLength(100)]
		[Searchable]
		[NewValue("")]
		public string Title { get; set; }

		[NiceName("Description")]
		[Sortable]
		[DataField]
		[DoNotEncode]
		[StringLength(1000)]
		[Searchable]
		[NewValue("")]
		[IsTextArea]
		public string Description { get; set; }

		[IsRequired]
		[NiceName("Code")]
		[Sortable]
		[DataField]
		[DoNotEncode]
		[StringLength(50)]
		[Searchable]
		[NewValue("")]
		public string Code { get; set; }

		// The date is kept as text. Other methods compare it with string comparison, so its format
		// must sort the same as date order.
		[IsRequired]
		[NiceName("Begin Date")]
		[Sortable]
		[DataField]
		[DoNotEncode]
		[DatetimeDisplay(Display=DatetimeDisplayEnum.DateTime)]
		[ManagedDate]
		public string BeginDate { get; set; }

		[IsRequired]
		[NiceName("End Date")]
		[Sortable]
		[DataField]
		[DoNotEncode]
		[DatetimeDisplay(Display=DatetimeDisplayEnum.DateTime)]
		[ManagedDate]
		public string EndDate { get; set; }

		// Set to the current time when a term is created, and disabled for editing.
		[IsRequired]
		[NiceName("Created")]
		[Sortable]
		[DataField]
		[DoNotEncode]
		[Disabled]
		[NewValue(NewValue.SpecialValue.Now)]
		[DatetimeDisplay(Display=DatetimeDisplayEnum.DateTime)]
		public DateTime Created { get; set; }

		[NiceName("Created By")]
		[Sortable]
		[DataField]
		[DoNotEncode]
		[Disabled]
		public Guid? CreatedBy { get; set; }

		[IsRequired]
		[NiceName("Modified")]
		[Sortable]
		[DataField]
		[DoNotEncode]
		[Disabled]
		[NewValue(NewValue.SpecialValue.Now)]
		[DatetimeDisplay(Display=DatetimeDisplayEnum.DateTime)]
		public DateTime Modified { get; set; }

		[NiceName("Modified By")]
		[Sortable]
		[DataField]
		[DoNotEncode]
		[Disabled]
		public Guid? ModifiedBy { get; set; }

		[NiceName("Transcript Abbreviation")]
		[Sortable]
		[DataField]
		[DoNotEncode]
		[Searchable]
		[StringLength(50)]
		[NewValue("")]
		public string TranscriptAbbreviation { get; set; }
		#endregion

		#region Constructors
		public Term()
		{
		}
		public Term(tw_Term obj)
			: base(obj)
		{
		}
		#endregion

		#region Methods
		public override System.Data.Linq.DataContext GetDataContext()
		{
			// The command timeout is 36000 seconds, which is ten hours, applied to every query run
			// through this context.
			PlatformDataContext ctx = new PlatformDataContext(GetConnectionString()) { CommandTimeout = 36000 };
			return ctx;
		}

		// Each read builds a new context. The callers shown wrap it in using so it is disposed.
		protected static PlatformDataContext NewDataContext
		{
			get { return new Term().GetDataContext() as PlatformDataContext; }
		}
		#endregion

		int IFilterable.GetFilterCount(Guid FilterIDOrFilterConditionID)
		{
			// Counting goes through the same search query and Apply as a normal search, with only
			// FilterID set on the modifier.
			QueryModifier modifier = new QueryModifier();
			modifier.FilterID = FilterIDOrFilterConditionID;

			using (PlatformDataContext ctx = NewDataContext)
			{
				var q1 = App.search_query(ctx, modifier);
				int count = q1.Apply(ctx, modifier).Count();

				return count;
			}
		}

        Expression<Func<tw_Term, string>> ITitleExpression<tw_Term>.GetTitleExpression(DataContext ctx)
        {
            // For example, academic year "Year A", title "Term One" and code "T1" give "Year A:
            // Term One (T1)". This layout differs from TermPickList.BuildTitle.
            return t => t.tw_SuperTerm.Title + ": " + t.Title + " (" + t.Code + ")";
        }

		public override int GetSystemClassId()
		{
			return 109;
		}

		public override string SecurableName
		{
			get { return "Term"; }
		}
	}
}
