/*
 * Maps a volunteer's hours requirement for an academic year, and optionally one term, to its table
 * row. The field attributes drive required checks, pick lists, sorting and display. Full adds the
 * joined volunteer, academic year and term titles for display. App looks up requirements by
 * volunteer or academic year, builds new records with a default academic year, picks a volunteer's
 * most current requirement, and recalculates completed hours from logged work. Each App method
 * that queries directly opens its own context from NewDataContext and disposes it before
 * returning.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using System.Data.Linq;
using System.Xml.Serialization;
using Galsanex.Common.Lib;
using Galsanex.Common.Lib.Application;
using Galsanex.Common.Lib.Linq;
using Galsanex.Common.Lib.Validation;
using Galsanex.Common.Admin;
using Galsanex.Common.Admin.Views;
using Galsanex.Platform.Application.ClientSettings;
using Galsanex.Platform.Application.Data;

namespace Galsanex.Platform.Application
{
	/// <summary>
	/// The hours a volunteer owes for an academic year (super term), optionally for one term.
	/// HoursCompleted is recalculated from the work logged against the signups tied to it.
	/// </summary>
	[GenerateOrder(new[]
	{
		"VolunteerWorkRequirementID",
		"VolunteerID",
		"SuperTermID",
		"TermID",
		"HoursRequired",
		"HoursCompleted",
		"CompletedOn",
		"ExcusedOn",
		"Notes"
	})]
	public partial class VolunteerWorkRequirement : GalsanexPlatformObject<VolunteerWorkRequirement, tw_VolunteerWorkRequirement>, IFilterable
	{
		// A new record gets a fresh Guid as its key. The key is hidden and disabled in forms.
		[PrimaryKey]
		[NewValue(NewValue.SpecialValue.NewGuid)]
		[IsRequired]
		[NiceName("Volunteer Work Requirement")]
		[Sortable]
		[DataField]
		[DoNotEncode]
		[Hidden, Disabled]
		public Guid VolunteerWorkRequirementID { get; set; }

		[PicklistField(PicklistName = typeof(Volunteer.VolunteerPickList), Mode = PicklistMode.Remote)]
		[ForeignKey(typeof(Volunteer), null, "VolunteerTitle", "Volunteer")]
		[IsRequired]
		[NiceName("Volunteer")]
		[Sortable]
		[DataField]
		[DoNotEncode]
		public Guid VolunteerID { get; set; }

		[PicklistField(PicklistName = typeof(SuperTerm.SuperTermPickList), Mode = PicklistMode.Remote)]
		[ForeignKey(typeof(SuperTerm), "Title", "SuperTermTitle", "SuperTerm")]
		[IsRequired]
		[NiceName("Academic Year")]
		[Sortable]
		[DataField]
		[DoNotEncode]
		public Guid SuperTermID { get; set; }

		// Nullable, so a requirement can cover the whole academic year. With no term title,
		// Full.SuperTermAndTerm shows only the year title.
		[PicklistField(PicklistName = typeof(Term.TermPickList), Mode = PicklistMode.Remote)]
		[ForeignKey(typeof(Term), "Title", "TermTitle", "Term")]
		[NiceName("Term")]
		[Sortable]
		[DataField]
		[DoNotEncode]
		public Guid? TermID { get; set; }

		[IsRequired]
		[NiceName("Hours Required")]
		[Sortable]
		[DataField]
		[DoNotEncode]
		public decimal HoursRequired { get; set; }

		// RecalculateTime overwrites this with logged minutes divided by 60, so a value typed in
		// by hand is replaced on the next recalculation.
		[IsRequired]
		[NiceName("Hours Completed")]
		[Sortable]
		[DataField]
		[DoNotEncode]
		public decimal HoursCompleted { get; set; }

		// RecalculateTime keeps an existing date while the hours still meet the requirement. It
		// clears the date when they fall short.
		[NiceName("Completed On")]
		[Sortable]
		[DataField]
		[DoNotEncode]
		public DateTime? CompletedOn { get; set; }

		[NiceName("Excused On")]
		[Sortable]
		[DataField]
		[DoNotEncode]
		public DateTime? ExcusedOn { get; set; }

		[NiceName("Notes")]
		[Sortable]
		[DataField]
		[DoNotEncode]
		[StringLength(1000)]
		[Searchable]
		[NewValue("")]
		public string Notes { get; set; }

		[IsRequired]
		[NiceName("Created")]
		[Sortable]
		[DataField]
		[DoNotEncode]
		[Disabled]
		[NewValue(NewValue.SpecialValue.Now)]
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
		public DateTime Modified { get; set; }

		[NiceName("Modified By")]
		[Sortable]
		[DataField]
		[DoNotEncode]
		[Disabled]
		public Guid? ModifiedBy { get; set; }

		public VolunteerWorkRequirement() { }
		public VolunteerWorkRequirement(tw_VolunteerWorkRequirement obj) : base(obj) { }
		public override DataContext GetDataContext()
		{
			// LINQ to SQL reads CommandTimeout in seconds, so queries on this context may run up
			// to 10 hours.
			return new PlatformDataContext(GetConnectionString()) { CommandTimeout = 36000 };
		}
		protected static PlatformDataContext NewDataContext
		{
			// A throwaway instance is built only to reach the instance GetDataContext. Each read
			// returns a new context, which the caller must dispose.
			get { return new VolunteerWorkRequirement().GetDataContext() as PlatformDataContext; }
		}
		int IFilterable.GetFilterCount(Guid FilterIDOrFilterConditionID)
		{
			QueryModifier modifier = new QueryModifier();
			modifier.FilterID = FilterIDOrFilterConditionID;
			using (PlatformDataContext ctx = NewDataContext)
			{
				// Counts the records that pass the filter by applying the modifier to the search
				// query. Count runs before the using block disposes the context.
				return VolunteerWorkRequirement.App.search_query(ctx, modifier).Apply(ctx, modifier).Count();
			}
		}
		public override int GetSystemClassId()
		{
			throw new Exception("The type VolunteerWorkRequirement does not have its SystemClassId set!");
		}

		public override string SecurableName { get { return "VolunteerWorkRequirement"; } }

		[XmlType("VolunteerWorkRequirementFull", Namespace = "https://schemas.example/schemas/VolunteerWorkRequirementFull")]
		public class Full : VolunteerWorkRequirement, IExtend<VolunteerWorkRequirement, VolunteerWorkRequirement.Full>
		{
			public Full() { }
			public Full(object obj) { ApplicationCommon.Apply(this, obj); }
			public Full(object[] args) { ApplicationCommon.Apply(this, args); }

			[DataField, NiceName("Volunteer")]
			public string VolunteerTitle { get; set; }
			[DataField, NiceName("Academic Year")]
			public string SuperTermTitle { get; set; }
			[DataField, NiceName("Term")]
			public string TermTitle { get; set; }

			/// <summary>
			/// "Academic year" or "Academic year - Term".
			/// </summary>
			public string SuperTermAndTerm { get { return string.IsNullOrEmpty(TermTitle) ? SuperTermTitle : SuperTermTitle + " - " + TermTitle; } set { } }
		}

		public class App : GalsanexCrudApplicationLogic<VolunteerWorkRequirement, tw_VolunteerWorkRequirement, VolunteerWorkRequirement.Full, Guid, VolunteerWorkRequirement.App>
		{
			private static PagedResult<Full> GetByColumn(string Column, Guid ID, QueryModifier modifier)
			{
				// A modifier passed in is changed, not copied. Reusing one modifier across calls
				// therefore piles up column filters.
				modifier = modifier ?? new QueryModifier();
				// The filter passes the type name "System.Guid" and the ID's string form.
				modifier.AddColumnFilter(new ColumnFilter(Column, typeof(Guid).ToString(), ID.ToString()));
				return Search(modifier);
			}
			public static PagedResult<Full> GetByVolunteerID(Guid VolunteerID, QueryModifier modifier = null)
			{
				return GetByColumn("VolunteerID", VolunteerID, modifier);
			}
			public static PagedResult<Full> GetBySuperTermID(Guid SuperTermID, QueryModifier modifier = null)
			{
				return GetByColumn("SuperTermID", SuperTermID, modifier);
			}
			public static Full NewFull(Guid? VolunteerID = null, Guid? SuperTermID = null)
			{
				var f = new Full(New());
				if (VolunteerID.HasValue) f.VolunteerID = VolunteerID.Value;
				// An explicit academic year wins. Without one, the current academic year setting
				// is used, and Guid.Empty if that is also unset.
				f.SuperTermID = SuperTermID ?? CurrentSuperTerm.GetValue() ?? Guid.Empty;
				return f;
			}
			/// <summary>
			/// The volunteer's requirement for the current academic year, else the newest one, or
			/// null.
			/// </summary>
			public static VolunteerWorkRequirement GetVolunteersMostCurrent(Guid VolunteerID)
			{
				var current = CurrentSuperTerm.GetValue();
				using (PlatformDataContext ctx = NewDataContext)
				{
					// This query is only composed here and runs twice below, so the database is
					// read at most two times.
					var rows = ctx.tw_VolunteerWorkRequirements.Where(x => x.VolunteerID == VolunteerID);
					// First looks for the newest row by Created in the current academic year. When
					// that finds nothing, it falls back to the newest row in any year.
					var row = rows.Where(x => x.SuperTermID == current).OrderByDescending(x => x.Created).FirstOrDefault()
						?? rows.OrderByDescending(x => x.Created).FirstOrDefault();
					return row == null ? null : new VolunteerWorkRequirement(row);
				}
			}
			/// <summary>
			/// Sets HoursCompleted from the minutes logged on the requirement's signups, and
			/// CompletedOn once they reach HoursRequired (cleared when they fall short).
			/// </summary>
			public static ValidationResultCollection RecalculateTime(Guid VolunteerWorkRequirementID)
			{
				var req = Get(VolunteerWorkRequirementID);
				// An unknown id returns Success and changes nothing.
				if (req == null) return ValidationResultCollection.Success;
				int minutes;
				using (PlatformDataContext ctx = NewDataContext)
				{
					// The int? cast makes Sum return null when there are no logs, instead of
					// failing, and ?? 0 turns that into zero hours. Logs are matched through each
					// signup's requirement.
					minutes = ctx.tw_VolunteerWorkLogs.Where(l => l.tw_VolunteerSignup.VolunteerWorkRequirementID == VolunteerWorkRequirementID).Sum(l => (int?)l.MinutesWorked) ?? 0;
				}
				// Decimal division keeps fractions: 90 minutes gives 1.5 hours.
				decimal hours = minutes / 60m;
				// Example with 10 hours required: 630 minutes is 10.5 hours, so an existing
				// CompletedOn is kept, or the current UTC time is set. 540 minutes is 9 hours,
				// which gives null and clears the date.
				DateTime? completed = hours >= req.HoursRequired ? (req.CompletedOn ?? DateTime.UtcNow) : (DateTime?)null;
				// Only the two derived fields are sent to Update, so the other columns are left as
				// stored.
				return Update(VolunteerWorkRequirementID, new ParameterDictionary().AddTo("HoursCompleted", hours).AddTo("CompletedOn", completed));
			}
		}

		public class VolunteerWorkRequirementPickList : PickList
		{
			public override List<PickListItem> GetItems(object key)
			{
				var ret = new List<PickListItem>();
				// Search with a null modifier loads the requirements, which are then sorted by
				// volunteer title in memory.
				foreach (var item in App.Search(null).PagedData.OrderBy(x => x.VolunteerTitle))
					ret.Add(new PickListItem(item.VolunteerTitle + " - " + item.SuperTermAndTerm, item.VolunteerWorkRequirementID.ToString()));
				if (ret.Count == 0)
					return new List<PickListItem> { new PickListItem("None to display", null) };
				return ret;
			}
			public override Type OperatingOnType { get { return typeof(VolunteerWorkRequirement); } set { } }
			public override Type FinderType { get { return typeof(Galsanex.Platform.Application.Views.VolunteerWorkRequirementView); } }
		}
	}
}
