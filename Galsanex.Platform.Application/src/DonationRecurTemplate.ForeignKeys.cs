/*
 * Adds lookup, creation and parent-link helpers to the App logic for recurring gift templates.
 * Each GetBy method reuses or creates a QueryModifier, adds one equality column filter and passes
 * it to Search. Each NewWith method seeds New with a single named value. Parent-link methods treat
 * a template as attached to a parent through the ParentID and ParentSystemClassID pair, and AddTo
 * and DeleteByParentID create or remove those links. Join methods save a Composite's target and
 * join records together and search composites under one parent.
 */
using System;
using System.Linq;
using Galsanex.Common.Lib;
using Galsanex.Common.Lib.Linq;
using Galsanex.Common.Lib.Application;
using Galsanex.Common.Lib.Validation;
using System.Transactions;
using Galsanex.Platform.Application.Data;

#region base trait includes
using DatabaseData = Galsanex.Platform.Application.Data.tw_DonationRecurTemplate;
using BaseTrait = Galsanex.Platform.Application.RecurringGiftTrait;
#endregion base trait includes

namespace Galsanex.Platform.Application
{
	public partial class DonationRecurTemplate
	{
		#region application logic
		public partial class App : GalsanexCrudApplicationLogic<DonationRecurTemplate, DatabaseData, Full, Guid, App>
		{
			#region foreign key helpers

			public static PagedResult<Full> GetByDonationAppealID(Guid DonationAppealID, QueryModifier modifier = null)
			{
				// A null modifier becomes a fresh one, but a modifier passed by the caller is
				// changed in place, so after the call it carries this filter too.
				modifier = modifier ?? new QueryModifier();
				// The filter pairs the type name "System.Guid" with the Guid's string form; every
				// Guid-keyed GetBy method here repeats this with its own column name.
				modifier.AddColumnFilter(new ColumnFilter("DonationAppealID", "System.Guid", DonationAppealID.ToString()));
				return Search(modifier);
			}

			public static DonationRecurTemplate NewWithDonationAppealID(Guid DonationAppealID)
            {
				// The value travels by column name in a ParameterDictionary, so renaming the
				// column means changing this string too; the other NewWith methods follow the same
				// pattern.
				DonationRecurTemplate item = New(new ParameterDictionary().AddTo("DonationAppealID", DonationAppealID));
				return item;
			}

			public static PagedResult<Full> GetByDonationCampaignID(Guid DonationCampaignID, QueryModifier modifier = null)
			{
				modifier = modifier ?? new QueryModifier();
				modifier.AddColumnFilter(new ColumnFilter("DonationCampaignID", "System.Guid", DonationCampaignID.ToString()));
				return Search(modifier);
			}

			public static DonationRecurTemplate NewWithDonationCampaignID(Guid DonationCampaignID)
            {
				DonationRecurTemplate item = New(new ParameterDictionary().AddTo("DonationCampaignID", DonationCampaignID));
				return item;
			}

			public static PagedResult<Full> GetByDonationTemplateID(Guid DonationTemplateID, QueryModifier modifier = null)
			{
				modifier = modifier ?? new QueryModifier();
				modifier.AddColumnFilter(new ColumnFilter("DonationTemplateID", "System.Guid", DonationTemplateID.ToString()));
				return Search(modifier);
			}

			public static DonationRecurTemplate NewWithDonationTemplateID(Guid DonationTemplateID)
            {
				DonationRecurTemplate item = New(new ParameterDictionary().AddTo("DonationTemplateID", DonationTemplateID));
				return item;
			}

			public static PagedResult<Full> GetByDonorProfileID(Guid DonorProfileID, QueryModifier modifier = null)
			{
				modifier = modifier ?? new QueryModifier();
				modifier.AddColumnFilter(new ColumnFilter("DonorProfileID", "System.Guid", DonorProfileID.ToString()));
				return Search(modifier);
			}

			public static DonationRecurTemplate NewWithDonorProfileID(Guid DonorProfileID)
            {
				DonationRecurTemplate item = New(new ParameterDictionary().AddTo("DonorProfileID", DonorProfileID));
				return item;
			}

			public static PagedResult<Full> GetByFundID(Guid FundID, QueryModifier modifier = null)
			{
				modifier = modifier ?? new QueryModifier();
				modifier.AddColumnFilter(new ColumnFilter("FundID", "System.Guid", FundID.ToString()));
				return Search(modifier);
			}

			public static DonationRecurTemplate NewWithFundID(Guid FundID)
            {
				DonationRecurTemplate item = New(new ParameterDictionary().AddTo("FundID", FundID));
				return item;
			}

			public static PagedResult<Full> GetByMetaDataGroupID(Guid MetaDataGroupID, QueryModifier modifier = null)
			{
				modifier = modifier ?? new QueryModifier();
				modifier.AddColumnFilter(new ColumnFilter("MetaDataGroupID", "System.Guid", MetaDataGroupID.ToString()));
				return Search(modifier);
			}

			public static DonationRecurTemplate NewWithMetaDataGroupID(Guid MetaDataGroupID)
            {
				DonationRecurTemplate item = New(new ParameterDictionary().AddTo("MetaDataGroupID", MetaDataGroupID));
				return item;
			}

			public static PagedResult<Full> GetBySolicitorPersonID(Guid SolicitorPersonID, QueryModifier modifier = null)
			{
				modifier = modifier ?? new QueryModifier();
				modifier.AddColumnFilter(new ColumnFilter("SolicitorPersonID", "System.Guid", SolicitorPersonID.ToString()));
				return Search(modifier);
			}

			public static DonationRecurTemplate NewWithSolicitorPersonID(Guid SolicitorPersonID)
            {
				DonationRecurTemplate item = New(new ParameterDictionary().AddTo("SolicitorPersonID", SolicitorPersonID));
				return item;
			}
			#endregion foreign key helpers

			#region polymorphic methods

			public static PagedResult<Full> GetByParentSystemClassID(int ParentSystemClassID, QueryModifier modifier = null)
			{
				modifier = modifier ?? new QueryModifier();
				// This is the same filter pattern as the Guid lookups, but typed "System.Int32"
				// with the integer's decimal text, so 42 is sent as "42".
				modifier.AddColumnFilter(new ColumnFilter("ParentSystemClassID", "System.Int32", ParentSystemClassID.ToString()));
				return Search(modifier);
			}

			public static DonationRecurTemplate NewWithParentSystemClassID(int ParentSystemClassID)
            {
				DonationRecurTemplate item = New(new ParameterDictionary().AddTo("ParentSystemClassID", ParentSystemClassID));
				return item;
			}

			public static DonationRecurTemplate New(Guid ParentID, int ParentSystemClassID)
			{
				// Unlike NewWithParentSystemClassID, this sets both parent fields directly on the
				// item after New() rather than through a ParameterDictionary.
				DonationRecurTemplate item = New();
				item.ParentID = ParentID;
				item.ParentSystemClassID = ParentSystemClassID;
				return item;
			}

			public static PagedResult<Full> GetByParentID(Guid ParentID, QueryModifier modifier = null)
			{
				modifier = modifier ?? new QueryModifier();
				modifier.AddColumnFilter(new ColumnFilter("ParentID", "System.Guid", ParentID.ToString()));
				return Search(modifier);
			}

			public static ValidationResultCollection AddTo(Guid DonationRecurTemplateID, Guid ParentID, int ParentSystemClassID)
			{
				bool found = false;
				// Records under the parent are fetched with no modifier, and the loop only looks
				// for one whose DonationRecurTemplateID equals the given ID; ParentSystemClassID
				// plays no part in the match.
				var items = GetByParentID(ParentID, null);
				if (items != null && items.TotalRecords > 0)
				{
					foreach (var item in items)
					{
						if (item.DonationRecurTemplateID == DonationRecurTemplateID)
						{
							found = true;
							break;
						}
					}
				}
				// With no match, a new link is built with the parent pair, given the requested ID
				// and saved through Update. A match returns Success without writing, so repeating
				// the call with the same IDs adds no second link.
				if (!found)
				{
					DonationRecurTemplate relation = New(ParentID, ParentSystemClassID);
					relation.DonationRecurTemplateID = DonationRecurTemplateID;
					return Update(relation);
				}
				else
				{
					return ValidationResultCollection.Success;
				}
			}

			public static ValidationResultCollection DeleteByParentID(Guid ParentID)
			{
				// All deletes share one read-committed transaction, so the parent's links are
				// removed together or not at all.
				using (TransactionScope ts = TransactionHelper.NewReadCommitted())
				{
					ValidationResultCollection results = ValidationResultCollection.Success;
					var items = GetByParentID(ParentID, null);
					if (items != null)
					{
						foreach (Full item in items)
						{
							var result = Delete(item, true);
							results += result;
							// The loop stops at the first failed delete, and that failure is
							// already folded into results, so the caller sees which delete ended
							// the run.
							if (!result.WasSuccessful)
							{
								break;
							}
						}
					}
					// Complete is called only on full success; disposing the scope without it
					// rolls back any deletes already made.
					if (results.WasSuccessful)
						ts.Complete();
					return results;
				}
			}
			#endregion polymorphic methods

			#region join methods

			public static ValidationResultCollection Update(Composite comp)
			{
				ValidationResultCollection results = ValidationResultCollection.Success;
				using (TransactionScope tx = TransactionHelper.NewReadCommitted())
				{
					// The target is saved first and the join second, inside one transaction. If
					// the target fails, the join is never attempted and nothing is committed.
					results += Update(comp.Target);
					if (results.WasSuccessful)
					{
						results += Update(comp.Join);
					}
					if (results.WasSuccessful)
						tx.Complete();
				}
				return results;
			}

			public static PagedResult<Composite> SearchComposites(Guid ParentID, QueryModifier modifier = null)
			{
				using (var db = NewDataContext)
				{
					// The ParentID condition is added to the composite query before the caller's
					// modifier is applied, and the query runs inside the using block while the
					// data context is still open.
					var query = search_query_composite(db, modifier).Where(s => s.ParentID == ParentID);
					return query.Apply(db, modifier);
				}
			}
			#endregion join methods

			/// <summary>
			/// The titles of the recurring gift's campaign, appeal and fund (null where it has none).
			/// </summary>
			public static Tuple<string, string, string> GetCampaignAppealFund(Guid DonationRecurTemplateID)
			{
				var t = GetFull(DonationRecurTemplateID);
				// A missing record yields a tuple of three nulls rather than a null tuple, so
				// callers can read Item1 to Item3 without first checking the tuple itself.
				if (t == null)
					return Tuple.Create<string, string, string>(null, null, null);
				return Tuple.Create(t.DonationCampaignTitle, t.DonationAppealTitle, t.FundTitle);
			}
		}
		#endregion application logic
	}
}
