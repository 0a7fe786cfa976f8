/*
 * Static helpers on Donation.App that edit donation records and build new donation shapes from
 * recurring templates. ChangeDonatedOnDate carries a new date from the donation to its invoice and
 * then to that invoice's payment schedules, adding each step's ValidationResultCollection into one
 * result with +=. ChangeDonor re-parents donations in a single data context submit, and
 * AssignDonationToThankYou checks that the donation and thank-you types are compatible before
 * writing one of four thank-you ID fields. The two Start methods copy a recurring template's
 * fields into a new AdminDonationShape and choose offline payment options from what the template
 * holds.
 */
using System;
using System.Data.Linq;
using System.Linq;
using System.Linq.Expressions;
using Galsanex.Common.Admin;
using Galsanex.Common.Admin.Views;
using Galsanex.Common.Lib;
using Galsanex.Common.Lib.Application;
using Galsanex.Common.Lib.Validation;
using Galsanex.Platform.Application.Data;
using static Galsanex.Platform.Application.Donation;

namespace Galsanex.Platform.Application
{
    public partial class Donation : GalsanexPlatformObject<Donation, tw_Donation>, IDonation, IFilterable, IUserAware<Donation.Full>
    {
        public partial class App : GalsanexCrudApplicationLogic<Donation, tw_Donation, Donation.Full, System.Guid, Donation.App>
        {
            /// <summary>
            /// Returns the first donation with the same giving name and amount that was created
            /// within the last 60 seconds, or null. For example, a matching row created 30 seconds
            /// ago is returned, while one created 90 seconds ago is not. FirstOrDefault runs inside
            /// the using block, so the query executes before the context is disposed.
            /// </summary>
            public static Donation GetPossibleRecentDuplicate(string GivingName, decimal Amount)
            {
                var shape = new { GivingName = GivingName, Amount = Amount };
                // The cutoff is taken from UtcNow, and rows must be strictly newer than it.
                var check = DateTime.UtcNow.AddSeconds(-60);
                using (var dc = NewDataContext)
                {
                    return (from d in dc.tw_Donations
                           where d.GivingName == shape.GivingName && d.Amount == shape.Amount && d.Created > check
                           select new Donation(d))
                            .FirstOrDefault();
                }
            }

            /// <summary>
            /// A null date throws before anything is saved. The string from ToProperString is
            /// reused for the donation, the invoice and the schedules, so all three get the same
            /// text. If the donation update fails, the invoice and schedules are left untouched and
            /// that failure is returned.
            /// </summary>
            public static ValidationResultCollection ChangeDonatedOnDate(Guid DonationID, DateTime? DonatedOn)
            {
                if (DonatedOn == null)
                    throw new Exception("Please provide a new Donated On date.");

                var donatedOn = DonatedOn.Value.ToProperString();
                //start w/ the donation.  update it's donted on
                var q = new ParameterDictionary();
                q.Add("DonatedOn", donatedOn);
                // The donation is updated through a parameter dictionary, and this result collects
                // every later update.
                var result = App.Update(DonationID, q);
                //get the donation again (should be updated new)
                if (result.WasSuccessful) // if fine
                {
                    // The donation is read again only to reach its InvoiceID.
                    var newDono = App.Get(DonationID);
                    if (newDono.InvoiceID != null) //try and get the invoice
                    {
                        var invoice = Invoice.App.Get(newDono.InvoiceID.Value);
                        if (invoice != null) //if the donation has an invoice
                        {
                            invoice.InvoiceDate = donatedOn; //set the donated on date on the invoice
                            // Adding the invoice result means the WasSuccessful check below covers
                            // both the donation and invoice updates.
                            result += Invoice.App.Update(invoice); //save the invoice
                            if (result.WasSuccessful) //if fine
                            {
                                //now go try and affect the payment schedules, if any
                                var ps = PaymentSchedule.App.GetByInvoiceID(invoice.InvoiceID, null); //get the payments
                                if (ps != null)
                                {
                                    // A single schedule is always moved to the new date, even if
                                    // it was later. With several schedules, only those due
                                    // strictly before the new date are moved. Example: new date
                                    // March 10 with schedules due March 1 and April 1 moves March
                                    // 1 to March 10, leaves April 1 alone and sets problem. Zero
                                    // schedules also fall into the else branch, where the loop
                                    // does nothing.
                                    if (ps.Count == 1) //just one schedule
                                    {
                                        //update the one schedule
                                        var p = ps.PagedData[0]; //gets the paymetn
                                        p.PaymentDueDate = donatedOn; //set the edit                                         
                                        result += PaymentSchedule.App.Update(p); //update the schedule                                        
                                    }
                                    else //needs to iterate
                                    {                                        
                                        // Schedules with an empty due date are skipped and do not
                                        // set this flag.
                                        var problem = false; //if we can't change them all, then we'll use this to change the message after
                                        foreach (var p in ps)  //iterate the payment schedules
                                        {
                                            if (!string.IsNullOrEmpty(p.PaymentDueDate)) //if there is a due date
                                            {
                                                // Convert.ToDateTime parses with the current culture
                                                // and throws a FormatException on text it cannot
                                                // read.
                                                var date = Convert.ToDateTime(p.PaymentDueDate); //convert due date to date
                                                // A due date equal to or later than the new date is
                                                // not changed and sets problem.
                                                if (date < DonatedOn) //if the payment due date is before the donated on (just a strict way of saying earlier than the new donated on date)
                                                {
                                                    //lets change it to be the same day as the donated on
                                                    p.PaymentDueDate = donatedOn; //set the p's due date to the donated on
                                                    // Results of schedule updates are added in but not
                                                    // checked, so the loop continues past a failed
                                                    // update.
                                                    result += PaymentSchedule.App.Update(p);                                                    
                                                }
                                                else
                                                    problem = true; //didn't update the date
                                            }
                                        }

                                        // The message is replaced only after every schedule has
                                        // been tried.
                                        if(problem)
                                            result.Message = "There were future payment schedules that will need to be adjusted manually.  Please see the Donation's Invoice.";
                                    }                                                                        
                                }
                            }
                        }
                    }
                }

                return result;                
            }

            /// <summary>
            /// Moves every donation whose ParentID is FromParentID to ToParentID and the given
            /// class ID, saved in one SubmitChanges call. Success is returned whenever no exception
            /// occurs, including when no donations matched.
            /// </summary>
            public static ValidationResultCollection ChangeDonor(Guid FromParentID, Guid ToParentID, int ParentSystemClassID)
            {
                var theDonations = default(IQueryable<tw_Donation>);
                using (var dc = NewDataContext)
                {
                    theDonations = (from o in dc.tw_Donations where o.ParentID == FromParentID select o);
                    // Enumerating runs the query, and the rows are tracked by the context, so
                    // setting these properties is what SubmitChanges saves.
                    foreach (var d in theDonations)
                    {
                        d.ParentID = ToParentID;
                        d.ParentSystemClassID = ParentSystemClassID;
                    }

                    dc.SubmitChanges();
                }

                var result = ValidationResultCollection.Success;

                return result;
            }

            /// <summary>
            /// Returns the first Full projection from search_query for the invoice, or null.
            /// FirstOrDefault runs before the context is disposed.
            /// </summary>
            public static Full GetForInvoice(Guid InvoiceID)
            {
                using(var dc = NewDataContext)
                {
                    var query = search_query(dc)
                        .Where(x => x.InvoiceID == InvoiceID);

                    return query.FirstOrDefault();
                }
            }                        

            /// <summary>
            /// This function is used to assign a thank you letter to a donation that has yet to have a thank you sent for it
            /// </summary>
            /// <param name="DonationID"></param>
            /// <param name="ThankYouID"></param>
            /// <returns></returns>
            public static ValidationResultCollection AssignDonationToThankYou(Guid DonationID, Guid ThankYouID)
            {
                //get the thank you we need to do
                var thankYou = ThankYou.App.Get(ThankYouID);
                // A missing thank you or donation throws rather than returning a validation
                // result.
                if(thankYou == null) //the thank you should exist
                    throw new Exception("The thank you provided to AssignDonationToThankYou does not exist!");
                //get the donation
                var donation = App.Get(DonationID);
                if(donation == null) //the donation should exist
                    throw new Exception("The donation provided to AssignDonationToThankYou does not exist!");

                // Each failed check below adds a result and returns at once, so no update happens.
                var result = ValidationResultCollection.Success; //first check, everything exists...
                //some duplicate checking
                //first, if a pledge thank you
                if(thankYou.DonationType == "Pledge")
                {
                    //first if the paid in Full
                    if(donation.DonationType == "Open Pledge" && thankYou.ThankYouType == "Pledge Complete")
                    {
                        result.AddResult("Open Pledge", string.Format("The thank you for {0}'s donation of {1} is an open pledge. Can't send a \"Completion\" thank you for a pledge that is still open.", donation.GivingName, donation.Amount));
                        return result; //its not going to work
                    }

                    //check the donation types
                    if(thankYou.DonationType != donation.DonationType && donation.DonationType != "Open Pledge" && donation.DonationType != "Completed Pledge")
                    {
                        // {3:C} formats the amount as currency in the current culture.
                        result.AddResult("Donation Type Mismatch", string.Format("You are attempting to add {2}'s donation of {3:C}, which is a '{1},' to a thank you batch for '{0}s'. This is not permitted because the thank you type and the donation type are mismatched.", 
                            thankYou.DonationType, donation.DonationType, donation.GivingName, donation.Amount));
                        return result;
                    }
                }
                else //anything other than pledges 
                {
                    //check the donation types..
                    if(thankYou.DonationType != donation.DonationType)
                    {
                        result.AddResult("Donation Type Mismatch", string.Format("You are attempting to add {2}'s donation of {3:C}, which is a '{1},' to a thank you batch for '{0}s'. This is not permitted because the thank you type and the donation type are mismatched.", 
                            thankYou.DonationType, donation.DonationType, donation.GivingName, donation.Amount));
                        return result;
                    }
                }

                //ok, if we've made it here, we're going to work...

                //set the parameters
                var param = new ParameterDictionary();
                #region pick the thank you
                // Each thank-you type fills its own column. A type outside these four leaves the
                // dictionary empty, and Update is still called with it.
                if(thankYou.ThankYouType == "Initial")
                    param["InitialThankYouID"] = ThankYouID;
                else if(thankYou.ThankYouType == "Pledge Complete")
                    param["PledgeCompleteThankYouID"] = ThankYouID;
                else if(thankYou.ThankYouType == "Year-End")
                    param["YearEndThankYouID"] = ThankYouID;
                else if(thankYou.ThankYouType == "Recurring Gifts")
                    param["RecurringGiftThankYouID"] = ThankYouID;
                #endregion

                // The update result is added to the Success result so the caller gets one
                // collection.
                result += App.Update(donation.DonationID, param);

                return result;

            }

            /// <summary>
            /// Builds a new, unsaved donation shape for the template's donor profile, using
            /// SettledAmount as the one-time amount and copying fund, campaign, appeal, honor,
            /// anonymity, matching, metadata group and solicitor from the template.
            /// </summary>
            public static IDonationShape StartNewShapeFromRecurTemplate(Guid DonationRecurTemplateID, decimal SettledAmount)
            {
                var recurTemplate = DonationRecurTemplate.App.Get(DonationRecurTemplateID);
                var donation = new AdminDonationShape(recurTemplate.DonorProfileID);
                donation.OneTimeAmount = SettledAmount;
                donation.FundID = recurTemplate.FundID;
                donation.DonationCampaignID = recurTemplate.DonationCampaignID;
                donation.DonationAppealID = recurTemplate.DonationAppealID;
                donation.InHonorOf = recurTemplate.InHonorOf;
                donation.InMemoryOf = recurTemplate.InMemoryOf;
                donation.DonateAnonymously = recurTemplate.DonateAnonymously;
                donation.GiftMatchingName = recurTemplate.GiftMatchingName;
                donation.MetaDataGroupID = recurTemplate.MetaDataGroupID;
                donation.SolicitorPersonID = recurTemplate.SolicitorPersonID;
                // Metadata values are read by the template's ID, so the new donation starts with
                // the template's metadata.
                var parameters = MetaDataValue.App.GetByParentIDAsDictionary(DonationRecurTemplateID);
                donation.MetaDatas = parameters;

                var paymentOptions = new PaymentOptionsShape();
                paymentOptions.PaymentMode = "Offline";
                // A name on card gives an offline credit card. Otherwise a name on account gives a
                // check numbered "eCheck". With neither, only PaymentMode is set and the payment
                // type stays empty.
                if(!string.IsNullOrEmpty(recurTemplate.NameOnCard))
                {
                    paymentOptions.OfflinePaymentType = "Offline Credit Card";
                    paymentOptions.OfflineLastFourOnCreditCard = recurTemplate.LastFourOnCard;
                    paymentOptions.OfflineNameOnCard = recurTemplate.NameOnCard;
                }
                else if(!string.IsNullOrEmpty(recurTemplate.NameOnAccount))
                {
                    paymentOptions.OfflinePaymentType = "Check";
                    paymentOptions.CheckNumber = "eCheck";
                    paymentOptions.NameOnCheck = recurTemplate.NameOnAccount;
                }

                donation.PaymentOptions = paymentOptions;

                return donation;
            }

            /// <summary>
            /// Builds an unsaved shape for one scheduled occurrence of a recurring gift, using the
            /// template's Amount and the schedule's date, and linking back to the template. The
            /// template must allow offline payments and hold offline payment info, or this throws.
            /// </summary>
            public static AdminDonationShape StartShapeForDonationTemplateRecurSchedule(Guid DonationRecurTemplateScheduleID)
            {
                var schedule = DonationRecurTemplateSchedule.App.Get(DonationRecurTemplateScheduleID);                
                var recurTemplate = DonationRecurTemplate.App.Get(schedule.DonationRecurTemplateID);

                if(recurTemplate.OfflinePaymentInfo == null || recurTemplate.OfflinePayments == false)
                {
                    throw new Exception("The Recurring Gift is not set to Offline Payments or does not contain Offline Payment Information required to actualize.");
                }

                //create the new admin shape w/ the default profile
                var donation = new AdminDonationShape(recurTemplate.DonorProfileID, recurTemplate.ParentID, recurTemplate.ParentSystemClassID);
                donation.OneTimeAmount = recurTemplate.Amount;
                donation.StartDate = schedule.ScheduleDate;
                // These fields mark the shape as the actualized occurrence of a recurring
                // template.
                donation.IsActualizedRecurGift = true;
                donation.DonationRecurTemplateID = schedule.DonationRecurTemplateID;
                donation.DonationTemplateID = recurTemplate.DonationTemplateID;
                donation.DonationCampaignID = recurTemplate.DonationCampaignID;
                donation.DonationAppealID = recurTemplate.DonationAppealID;
                donation.FundID = recurTemplate.FundID;

                //grab the meta data
                var parameters = MetaDataValue.App.GetByParentIDAsDictionary(recurTemplate.DonationRecurTemplateID);
                donation.MetaDatas = parameters;

                var paymentOptions = new PaymentOptionsShape();
                paymentOptions.PaymentMode = "Offline";
                
                // The stored offline info is turned into a payment object, and its runtime type
                // chooses the branch below. If it matches none of the four types, only PaymentMode
                // is set.
                var ptype = DonationRecurTemplate.App.GetPaymentObjectForOffline(recurTemplate.OfflinePaymentInfo); //cast the payment option
                if(ptype is PaymentTypeCreditCard) //if its a CC
                {
                    var cc = ptype as PaymentTypeCreditCard;
                    paymentOptions.OfflineLastFourOnCreditCard = cc.LastFour;
                    paymentOptions.OfflineNameOnCard = cc.NameOnCard;
                    paymentOptions.OfflinePaymentType = "Offline Credit Card";
                }
                else if(ptype is PaymentTypeOther) //if its an other
                {
                    var other = ptype as PaymentTypeOther;
                    paymentOptions.OtherType = other.OtherPaymentType;
                    paymentOptions.OtherNote = other.Note;
                    paymentOptions.OtherAccountNumber = other.AccountNumber;
                    paymentOptions.OtherName = other.Name;
                    paymentOptions.OfflinePaymentType = "Other";
                }
                else if(ptype is PaymentTypeCash) //if its cash
                {
                    var cash = ptype as PaymentTypeCash;
                    paymentOptions.GivenByName = cash.GivenByName;
                    paymentOptions.TakenByName = cash.TakenByName;
                    paymentOptions.OfflinePaymentType = "Cash";
                }
                else if(ptype is PaymentTypeCheck) //if its a check
                {
                    var check = ptype as PaymentTypeCheck;
                    // Check number and name are set to fixed text rather than taken from the
                    // payment object.
                    paymentOptions.CheckNumber = "From Recur Template";
                    paymentOptions.NameOnCheck = "From Recur Template";
                    paymentOptions.OfflinePaymentType = "Check";
                }

                donation.PaymentOptions = paymentOptions;

                return donation;
            }
        }
    }
}
