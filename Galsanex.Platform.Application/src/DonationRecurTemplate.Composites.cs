/*
 * Builds and saves composite views of recurring-donation templates, which pair a template's own
 * columns with the display titles of its related records. search_query_composite joins the
 * filtered search query to itself on DonationRecurTemplateID, and Get narrows that join to a
 * single parent and template key. The two NewComposite overloads create a main and a join object
 * that share one DonationRecurTemplateID, and the second overload can pre-fill them through an
 * ExpandsTrait. UpdateComposite writes both halves inside one read-committed transaction and
 * commits only when the updates succeed.
 */
using System;
using System.Linq;

using Galsanex.Common.Lib;
using Galsanex.Common.Lib.Application;
using Galsanex.Common.Lib.Linq;
using Galsanex.Common.Lib.Validation;

using Galsanex.Platform.Application.Data;
using System.Transactions;

namespace Galsanex.Platform.Application
{
    /// <summary>
    /// DonationRecurTemplate represents the recurrence template for recurring donations.
    /// </summary>
    public partial class DonationRecurTemplate : GalsanexPlatformObject<DonationRecurTemplate, tw_DonationRecurTemplate>
        , ITitleExpression<tw_DonationRecurTemplate>, IDonation
    {
        /// <summary>
        /// Application logic for the DonationRecurTemplate class
        /// </summary>
        public new partial class App : GalsanexCrudApplicationLogic<DonationRecurTemplate, tw_DonationRecurTemplate, DonationRecurTemplate.Full, Guid, App>
        {
            /// <summary>
            /// Performs a composite query
            /// </summary>
            /// <param name="ctx">PlatformDataContext to perform the query in</param>
            /// <param name="modifier">QueryModifier to apply to the query</param>
            /// <returns>An IQueryable&lt;Composite&gt;</returns>
            public static new IQueryable<Composite> search_query_composite(System.Data.Linq.DataContext ctx, QueryModifier modifier = null)
            {

                // Both sides come from search_query with the same modifier, so any filter in the
                // modifier narrows both sides before they are joined.
                var source = search_query(ctx, modifier);
                var joination = search_query(ctx, modifier);
                // Rows pair up wherever their DonationRecurTemplateID values are equal. The key,
                // scalar and audit columns are taken from the left row, and every *Title column is
                // taken from the right row.
                return source.Join(joination, obj => obj.DonationRecurTemplateID, t => t.DonationRecurTemplateID,
                                   (obj, t) => new Composite
                                {
                                    DonationRecurTemplateID = obj.DonationRecurTemplateID,
                                    DonationTemplateID = obj.DonationTemplateID,
                                    ParentID = obj.ParentID,
                                    ParentSystemClassID = obj.ParentSystemClassID,
                                    DonorProfileID = obj.DonorProfileID,
                                    DonationCampaignID = obj.DonationCampaignID,
                                    FundID = obj.FundID,
                                    DonationAppealID = obj.DonationAppealID,
                                    SolicitorPersonID = obj.SolicitorPersonID,

                                    StartDate = obj.StartDate,
                                    Amount = obj.Amount,
                                    RecurType = obj.RecurType,
                                    DaysOfMonth = obj.DaysOfMonth,
                                    RecurEveryInterval = obj.RecurEveryInterval,
                                    RecurEveryCount = obj.RecurEveryCount,
                                    TotalOccurrences = obj.TotalOccurrences,
                                    Note = obj.Note,
                                    DonorsNote = obj.DonorsNote,
                                    PersonalizedNote = obj.PersonalizedNote,
                                    GivingName = obj.GivingName,
                                    InHonorOf = obj.InHonorOf,
                                    InMemoryOf = obj.InMemoryOf,
                                    MetaDataGroupID = obj.MetaDataGroupID,
                                    LastFourOnCard = obj.LastFourOnCard,
                                    NameOnCard = obj.NameOnCard,
                                    NameOnAccount = obj.NameOnAccount,
                                    TypeOfAccount = obj.TypeOfAccount,
                                    BankName = obj.BankName,
                                    CanceledDate = obj.CanceledDate,
                                    InsufficientFundsDate = obj.InsufficientFundsDate,
                                    ExpiredDate = obj.ExpiredDate,
                                    OfflinePayments = obj.OfflinePayments,
                                    OfflinePaymentInfo = obj.OfflinePaymentInfo,
                                    CalculatedNextRecurDate = obj.CalculatedNextRecurDate,
                                    AutomaticExternalPayments = obj.AutomaticExternalPayments,
                                    DonateAnonymously = obj.DonateAnonymously,
                                    GiftMatchingName = obj.GiftMatchingName,


                                    Created = obj.Created,
                                    CreatedBy = obj.CreatedBy,
                                    Modified = obj.Modified,
                                    ModifiedBy = obj.ModifiedBy,
                                    TrackingData = obj.TrackingData,

                                    DonationAppealTitle = t.DonationAppealTitle,
                                    DonationCampaignTitle = t.DonationCampaignTitle,
                                    DonationTemplateTitle = t.DonationTemplateTitle,
                                    DonorProfileTitle = t.DonorProfileTitle,
                                    FundTitle = t.FundTitle,
                                    MetaDataGroupTitle = t.MetaDataGroupTitle,
                                    SolicitorPersonTitle = t.SolicitorPersonTitle,
                                    ParentSystemClassTitle = t.ParentSystemClassTitle
                                    , ParentTitle = t.ParentTitle
                                });
            }

            /// <summary>
            /// Gets a composite based on the table's key values.
            /// </summary>
            /// <param name="DonationRecurTemplateID">DonationRecurTemplate.DonationRecurTemplateID of the record to get</param>
            /// <param name="ParentID">DonationRecurTemplate.ParentID of the record to get</param>
            /// <returns></returns>
            public static Composite Get(Guid DonationRecurTemplateID, Guid ParentID)
            {
                // Each filter carries its Guid as a string tagged with the type name System.Guid.
                // Both filters are stored on the same modifier, so the same conditions reach
                // search_query_composite and the later Apply call.
                var modifier = new QueryModifier();
                modifier.AddColumnFilter(new ColumnFilter("ParentID", "System.Guid", ParentID.ToString()));
                modifier.AddColumnFilter( new ColumnFilter("DonationRecurTemplateID", "System.Guid", DonationRecurTemplateID.ToString()));

                // The data context is disposed when this block ends, so the query has to run
                // inside it.
                using (var ctx = DonationRecurTemplate.NewDataContext)
                {
                    var query = from s in search_query_composite(ctx, modifier) select s;
                    // FirstOrDefault runs the query within the context and returns null when no
                    // row matches both keys.
                    return query.Apply(ctx, modifier).FirstOrDefault();
                }
            }

            /// <summary>
            /// Creates a new Composite
            /// </summary>
            /// <param name="ParentID">DonationRecurTemplate.ParentID</param>
            /// <param name="ParentSystemClassID">DonationRecurTemplate.ParentSystemClassID</param>
            /// <returns></returns>
            public static Composite NewComposite(Guid ParentID, int ParentSystemClassID)
            {
                // main gets a new DonationRecurTemplateID from New(). join is built by the
                // overload that takes the parent ID and parent system class.
                var main = DonationRecurTemplate.App.New();
                var join = New(ParentID, ParentSystemClassID);

                // Copying the ID makes both halves describe the same record, which UpdateComposite
                // depends on when it writes them one after the other.
                join.DonationRecurTemplateID = main.DonationRecurTemplateID;

                var composite = new Composite(main, join);

                return composite;
            }

            /// <summary>
            /// Creates a new Composite by expanding another
            /// </summary>
            /// <param name="ParentID">DonationRecurTemplate.ParentID</param>
            /// <param name="ParentSystemClassID">DonationRecurTemplate.ParentSystemClassID</param>
            /// <param name="From">DonationRecurTemplate.DonationRecurTemplateID to expand</param>
            /// <returns></returns>
            public static Composite NewComposite(Guid ParentID, int ParentSystemClassID, string From)
            {
                var composite = NewComposite(ParentID, ParentSystemClassID);

                // The ExpandsTrait is looked up on the composite's Target. When the type has none,
                // the composite is returned as created and From is ignored.
                var expand = TraitAttribute.CreateOn<ExpandsTrait, DonationRecurTemplate>(composite.Target);
                if (expand != null)
                    composite.ApplyDictionary(expand.Expand(From));

                return composite;
            }
            /// <summary>
            /// Copies obj onto two new DonationRecurTemplate instances and updates them in order,
            /// main first and then join. Each ValidationResultCollection is added to a running
            /// result that the method returns.
            /// </summary>
            public static ValidationResultCollection UpdateComposite(Composite obj)
            {

                // Nothing is committed unless Complete runs. Leaving the block with a failed
                // result, or through an exception other than FoundSimilar, disposes the scope
                // without completing it.
                using (var ctx = TransactionHelper.NewReadCommitted())
                {

                    var main = new DonationRecurTemplate();
                    var join = new DonationRecurTemplate();

                    main.CopyProperties(obj);
                    join.CopyProperties(obj);

                    // Starting from Success lets += collect the outcome of both updates into one
                    // collection.
                    var results = ValidationResultCollection.Success;
  
                    try
                    {
                        // This update may throw FoundSimilar. In that case results stays at
                        // Success, and join is pointed at the existing record's ID, so the second
                        // update then targets that record instead.
                        results += GalsanexCrudApplicationLogic<DonationRecurTemplate, tw_DonationRecurTemplate, Full, Guid, App>.Update(main);
                    }
                    catch (FoundSimilar fse)
                    {
                        join.DonationRecurTemplateID = fse.SimilarObject.GetValue<Guid>("DonationRecurTemplateID");
                    }

                    // When main's update reports a failure, join is not written at all.
                    if (results.WasSuccessful)
                        results += GalsanexCrudApplicationLogic<DonationRecurTemplate, tw_DonationRecurTemplate, Full, Guid, App>.Update(join);

                    // Complete is reached only in two cases: both updates succeeded, or main
                    // raised FoundSimilar and join's update then succeeded.
                    if (results.WasSuccessful)
                        ctx.Complete();

                    // The collected results are returned whether or not the transaction was
                    // completed, so callers can read the validation messages.
                    return results;
                }

            }
        }
    }
}
