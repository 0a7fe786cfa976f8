/*
 * Builds the admin UI actions for recurring gift templates. Each property returns a fresh
 * ActionConfiguration that pairs a command name, label and row-selection rule with a handler. The
 * handler is either an App method named by string through MethodInvoke, or a lambda over the
 * posted ParameterDictionary p. The two manual-payment actions turn a schedule into a donation:
 * they fill an AdminDonationShape from p, validate it, merge in the stored template, actualize the
 * donation and add donor profile members, all inside one read-committed transaction that commits
 * only on success. The state actions fill a RecurringGiftShape from p and pass it, with the
 * template id and an optional Confirmed flag, to the matching App method.
 */
using System;
using System.Collections.Generic;
using System.Transactions;
using Galsanex.Common.Lib;
using Galsanex.Common.Admin.Views;
using Galsanex.Common.Lib.Validation;
using Galsanex.Platform.Application.Data;
using Galsanex.Platform.Application.ClientSettings;

namespace Galsanex.Platform.Application.Views
{
    public partial class DonationRecurTemplateView : CrudViewBaseSimple<DonationRecurTemplate, DonationRecurTemplate.Full, DonationRecurTemplate.App, tw_DonationRecurTemplate, Guid>
    {
        /// <summary>The DonationRecurTemplate records of one system class: a tab of System Class's edit form.</summary>
        public StateConfiguration ForSystemClass => RunAdjustment(Grid).WithCommand("FORSYSTEMCLASS")
            .WithMethod(MethodConfiguration.MethodInvoke(typeof(Galsanex.Platform.Application.DonationRecurTemplate.App), "GetByParentSystemClassID"));

        #region Main Shapes
        #endregion
        #region Actions

        /// <summary>
        /// Overrides the base Save with a selection-forbidden rule, so the command runs without a
        /// selected row and carries the recurring-gift label.
        /// </summary>
        public override ActionConfiguration Save
        {
            get
            {
                return new ActionConfiguration
                           {
                               Command = "Save",
                               Selection = SelectionConfiguration.IsForbidden(),
                               Label = LabelConfiguration.TextAndIcon("Save Recurring Gift","tw-icon-save"),
                           };
            }
        }
        #endregion
        #region Selectors
        #endregion
        #region Core
        #endregion
        #region Group ActionConfiguration

        /// <summary>
        /// Turns the selected schedule into a real donation; it declares Donation,
        /// DonationRecurTemplateSchedule and DonationRecurTemplate as the types it works on.
        /// </summary>
        public ActionConfiguration MakeManualPayment
        {
            get
            {
                ActionConfiguration result = new ActionConfiguration { Command = "MakeManualPayment", Selection = SelectionConfiguration.IsRequiredAndAutoSelectFirst(), Label = LabelConfiguration.TextAndIcon("Save Donation", "tw-icon-saveandclose"), ResetDirty = true, Close = true, CausesDataChange = true, OperatingOnTypes = new List<Type>() { typeof(Donation), typeof(DonationRecurTemplateSchedule), typeof(DonationRecurTemplate) }, Method = MethodConfiguration.LambdaMethod(p =>
                {
                  // Every write below shares this scope. An early return or a thrown exception
                  // disposes it without Complete, so nothing written here is kept; only the
                  // success path at the end commits.
                  using (TransactionScope t = TransactionHelper.NewReadCommitted())
                  {
                      AdminDonationShape shape = new AdminDonationShape();

                      // The shape is filled and validated before any database read, so a bad form
                      // returns its own errors without touching the template or the schedule.
                      shape.ApplyDictionary(p);
                      ValidationResultCollection vrc = shape.Validate();
                      if(!vrc.WasSuccessful)
                            return vrc;
                      // Only the presence of OverrideDonatedOnDate is checked here, as a non-empty
                      // string; its value is read later through the shape. Without it, an error
                      // under "Donated On" is added to the collection and returned.
                      var overrideDonatedOnDateString = p.GetValueOr<String>("OverrideDonatedOnDate", null);
                      if(String.IsNullOrEmpty(overrideDonatedOnDateString))
                      {
                          vrc.AddResult("Donated On", "Donated date required to make this payment");
                          return vrc;
                      }
                      var donationRecurTemplateScheduleID = p.GetValueOr<Guid?>("DonationRecurTemplateScheduleID", null);
                      var donationRecurTemplateID = p.GetValueOr<Guid?>("DonationRecurTemplateID", null);
                      // With a template id, campaign, appeal and fund always come from the stored
                      // template and replace any posted values. The anonymity flag and the text
                      // fields keep a posted value and fall back to the template's: a posted Note
                      // "x" stays "x", while an absent Note takes recur.Note.
                      if (donationRecurTemplateID != null)
                      {
                          shape.IsActualizedRecurGift = true;
                          var recur = DonationRecurTemplate.Get(donationRecurTemplateID.Value);
                          shape.DonationCampaignID = recur.DonationCampaignID;
                          shape.DonationAppealID = recur.DonationAppealID;
                          shape.FundID = recur.FundID;
                          shape.DonateAnonymously = p.GetValueOr<Boolean>("DonateAnonymously", recur.DonateAnonymously);
                          shape.InMemoryOf = p.GetValueOr<String>("InMemoryOf", recur.InMemoryOf);
                          shape.InHonorOf = p.GetValueOr<String>("InHonorOf", recur.InHonorOf);
                          shape.Note = p.GetValueOr<String>("Note", recur.Note);
                          shape.PersonalizedNote = p.GetValueOr<String>("PersonalizedNote", recur.PersonalizedNote);
                          shape.DonorsNote = p.GetValueOr<String>("DonorsNote", recur.DonorsNote);
                          shape.TrackingData = p.GetValueOr<String>("TrackingData", recur.TrackingData);
                      }
                      // MakeInitialPayment defaults to false. Unless it is posted true, the
                      // pledge's initial payment is forced to 0, so a posted amount of 50 is
                      // ignored.
                      Boolean makeInitialPayment = p.GetValueOr<Boolean>("MakeInitialPayment", false);
                      if (!makeInitialPayment)
                      {
                           shape.PledgeInitialPaymentAmount = new Decimal?(new Decimal(0));
                      }
                      // A missing schedule id throws instead of returning a validation result, and
                      // the open scope rolls back.
                      var id = p.GetValueOr<Guid?>("DonationRecurTemplateScheduleID", null);
                      if (!id.HasValue)
                          throw new System.Exception("DonationRecurTemplateScheulID require");
                        // Replaces the earlier validation result, so from here vrc reflects the
                        // actualization alone.
                        vrc = DonationRecurTemplate.App.ActualizeDonationForScheduleFromShape(id.Value,false, shape);
                      // Donor profile members are added only when actualization succeeded, and the
                      // two results are combined with +, so a failure in either one leaves vrc
                      // unsuccessful.
                      if (vrc.WasSuccessful)
                          vrc = vrc +DonorProfile.App.AddDonorProfileMembersForUI(shape.DonorProfileID.Value, p);
                     if (vrc.WasSuccessful)
                     {
                         
                         // Replaces the success message according to how the gift is paid. A
                         // schedule choice that matches no case keeps whatever message
                         // actualization set.
                         if (shape.GiveOption == "Once")
                         {
                             switch (shape.GiveOncePaymentScheduleChoice)
                             {
                                 case "PayNow":
                                     vrc.Message = "A new gift donation was created and paid completely.";
                                  break;
                                 // "Future" is the only case that reads PaymentOptions. A
                                 // PaymentMode of "AuthorizeNet" gets the auto-billed wording; any
                                 // other mode gets the wording for a future payment.
                                 case "Future":
                                 if (shape.PaymentOptions.PaymentMode == "AuthorizeNet")
                                 {
                                     vrc.Message = "A new pledge donation was created and will be billed automatically at a future date.";
                                 }
                                 else
                                 {
                                     vrc.Message = "A new pledge donation was created with payment made at a future date.";
                                 }
                                 break;
                                     case "OnlineInstallments":
                                  vrc.Message = "A new pledge donation was created which will be billed automatically according to its schedule.";
                                  break;
                                 case "PaySomeNowAndInstallmentsOffline":
                                  vrc.Message = "A new pledge donation was created that will be paid offline.";
                                  break;
                             }
                         }
                         if (shape.GiveOption == "Recur")
                         {
                             vrc.Message = "A Recurring Gift was created. New Recur Gift Donations will not be created until the Recurring Gift gets billed.";
                         }
                             
                     }
                     // When actualization returns a ParameterDictionary, the parent and donor
                     // profile ids are added to it, so whoever reads the result gets them together
                     // with the data actualization put there.
                     if (vrc.WasSuccessful && vrc.Data is ParameterDictionary)
                     {
                         ParameterDictionary dict = vrc.Data as ParameterDictionary;
                         dict["ParentID"] = shape.ParentID;
                         dict["ParentSystemClassID"] = shape.ParentSystemClassID;
                         dict["DonorProfileID"] = shape.DonorProfileID;
                     }
                     // This is the only place the scope commits, and it needs both actualization
                     // and donor-profile work to have succeeded.
                     if (vrc.WasSuccessful)
                         t.Complete();
                     return vrc;
                  }
                }
                        ) };
                return result;

            }
        }

        /// <summary>
        /// Runs the same steps as MakeManualPayment and then emails a confirmation. Unlike that
        /// action, it does not list DonationRecurTemplate among its types.
        /// </summary>
        public ActionConfiguration MakeManualPaymentAndEmail
        {
            get
            {
                ActionConfiguration result = new ActionConfiguration
                {
                    Command = "MakeManualPaymentAndEmail",
                    Selection = SelectionConfiguration.IsRequiredAndAutoSelectFirst(),
                    Label = LabelConfiguration.TextAndIcon("Save Donation and Email", "tw-icon-sendnewemail"),
                    ResetDirty = true,
                    Close = true,
                    CausesDataChange = true,
                    OperatingOnTypes = new List<Type>() { typeof(Donation), typeof(DonationRecurTemplateSchedule) },
                    Method = MethodConfiguration.LambdaMethod(p =>
                    {
                        // vrc and donationID are declared outside the transaction scope because
                        // the email step below runs after the scope is disposed and needs both.
                        ValidationResultCollection vrc = ValidationResultCollection.Success;
                        Guid? donationID = null;
                        using (TransactionScope t = TransactionHelper.NewReadCommitted())
                        {
                            AdminDonationShape shape = new AdminDonationShape();

                            shape.ApplyDictionary(p);
                            vrc = shape.Validate();
                            if (!vrc.WasSuccessful)
                                return vrc;
                             var overrideDonatedOnDateString = p.GetValueOr<String>("OverrideDonatedOnDate", null);
                            if(String.IsNullOrEmpty(overrideDonatedOnDateString))
                            {
                                vrc.AddResult("Donated On", "Donated date required to make this payment");
                                return vrc;
                            }
                            var donationRecurTemplateScheduleID = p.GetValueOr<Guid?>("DonationRecurTemplateScheduleID", null);
                            var donationRecurTemplateID = p.GetValueOr<Guid?>("DonationRecurTemplateID", null);
                            // Same merge as MakeManualPayment: campaign, appeal and fund come from
                            // the template, and the posted anonymity and text fields win over the
                            // template's values.
                            if (donationRecurTemplateID != null)
                            {
                                shape.IsActualizedRecurGift = true;
                                var recur = DonationRecurTemplate.Get(donationRecurTemplateID.Value);
                                shape.DonationCampaignID = recur.DonationCampaignID;
                                shape.DonationAppealID = recur.DonationAppealID;
                                shape.FundID = recur.FundID;
                                shape.DonateAnonymously = p.GetValueOr<Boolean>("DonateAnonymously", recur.DonateAnonymously);
                                shape.InMemoryOf = p.GetValueOr<String>("InMemoryOf", recur.InMemoryOf);
                                shape.InHonorOf = p.GetValueOr<String>("InHonorOf", recur.InHonorOf);
                                shape.Note = p.GetValueOr<String>("Note", recur.Note);
                                shape.PersonalizedNote = p.GetValueOr<String>("PersonalizedNote", recur.PersonalizedNote);
                                shape.DonorsNote = p.GetValueOr<String>("DonorsNote", recur.DonorsNote);
                                shape.TrackingData = p.GetValueOr<String>("TrackingData", recur.TrackingData);
                            }
                            // The initial payment is again zeroed unless MakeInitialPayment is
                            // posted true.
                            Boolean makeInitialPayment = p.GetValueOr<Boolean>("MakeInitialPayment", false);
                            if (!makeInitialPayment)
                            {
                                 shape.PledgeInitialPaymentAmount = new Decimal?(new Decimal(0));
                            }
                            var id = p.GetValueOr<Guid?>("DonationRecurTemplateScheduleID", null);
                            if (!id.HasValue)
                                throw new System.Exception("DonationRecurTemplateScheulID require");
                              // The actualization call and its arguments match MakeManualPayment,
                              // so both paths create the same donation for the same input.
                              vrc = DonationRecurTemplate.App.ActualizeDonationForScheduleFromShape(id.Value, false, shape);
                            if (vrc.WasSuccessful)
                                vrc = vrc + DonorProfile.App.AddDonorProfileMembersForUI(shape.DonorProfileID.Value, p);
                            if (vrc.WasSuccessful)
                            {

                                if (shape.GiveOption == "Once")
                                {
                                    switch (shape.GiveOncePaymentScheduleChoice)
                                    {
                                        case "PayNow":
                                            vrc.Message = "A new gift donation was created and paid completely.";
                                            break;
                                        case "Future":
                                            if (shape.PaymentOptions.PaymentMode == "AuthorizeNet")
                                            {
                                                vrc.Message = "A new pledge donation was created and will be billed automatically at a future date.";
                                            }
                                            else
                                            {
                                                vrc.Message = "A new pledge donation was created with payment made at a future date.";
                                            }
                                            break;
                                        case "OnlineInstallments":
                                            vrc.Message = "A new pledge donation was created which will be billed automatically according to its schedule.";
                                            break;
                                        case "PaySomeNowAndInstallmentsOffline":
                                            vrc.Message = "A new pledge donation was created that will be paid offline.";
                                            break;
                                    }
                                }
                                if (shape.GiveOption == "Recur")
                                {
                                    vrc.Message = "A Recurring Gift was created. New Recur Gift Donations will not be created until the Recurring Gift gets billed.";
                                }

                            }
                            if (vrc.WasSuccessful && vrc.Data is ParameterDictionary)
                            {
                                ParameterDictionary dict = vrc.Data as ParameterDictionary;
                                dict["ParentID"] = shape.ParentID;
                                dict["ParentSystemClassID"] = shape.ParentSystemClassID;
                                dict["DonorProfileID"] = shape.DonorProfileID;
                                // The DonationID read from the result is the only link to the
                                // email step. If actualization returns no dictionary or no
                                // DonationID, no email is sent and the result still reports
                                // success.
                                ParameterDictionary data = vrc.Data as ParameterDictionary;
                                donationID = data.GetValueOr<Guid?>("DonationID", null);
                                
                            }
                            if (vrc.WasSuccessful)
                                t.Complete();
                        }
                        // The email runs after the scope is disposed, so the donation is already
                        // committed and a failed send cannot undo it.
                        if (vrc.WasSuccessful && donationID.HasValue)
                        {
                            // Any exception from reading the template setting or from sending is
                            // swallowed, so the returned vrc is the same whether or not the email
                            // went out.
                            try
                            {
                                // The template id comes from the
                                // DonationRecurringGiftActualizeConfirmationEmailTemplateID client
                                // setting and may be null; it is passed through as-is.
                                Guid? templateID = DonationRecurringGiftActualizeConfirmationEmailTemplateID.GetValue();
                                var emailRes = Donation.App.SendPaymentMadeConfirmationEmailForDonation(donationID.Value, templateID);
                            }
                            catch (Exception)
                            {
                               
                            }
                        }
                        return vrc;
                    })
                };
                return result;

            }
        }

        /// <summary>
        /// Has no Selection rule, so it runs without a chosen row; it invokes
        /// RecalcAllNextRecurDates on DonationRecurTemplate.App by name.
        /// </summary>
        public ActionConfiguration RecalcNextRecurDates
        {
            get
            {
                var ac = new ActionConfiguration { Command = "RECALCNEXTRECURDATES", Label = LabelConfiguration.TextAndIcon("Recalc Next Recur Dates", "tw-icon-advanced"), CausesDataChange = true, OperatingOnTypes = new List<Type> { typeof(DonationRecurTemplate) }, Method = MethodConfiguration.MethodInvoke(typeof(DonationRecurTemplate.App), "RecalcAllNextRecurDates") };
                return ac;
            }
        }
        /// <summary>
        /// Unlike RecalcNextRecurDates, it sets no Selection, no CausesDataChange and no
        /// OperatingOnTypes; it invokes PerformDailyAuthNetTasks by name.
        /// </summary>
        public ActionConfiguration CheckSubscriptions

        {
            get
            {
                var ac = new ActionConfiguration { Command = "CHECKSUBSCRIPTIONS", Method = MethodConfiguration.MethodInvoke(typeof(DonationRecurTemplate.App), "PerformDailyAuthNetTasks"), Label = LabelConfiguration.TextAndIcon("Perform Authorize.net Sync", "tw-icon-advanced") };
                return ac;
            }
        }

        public ActionConfiguration Cancel
        {
            get
            {
                // The label holds a <br/> tag, so it is shown on two lines. A row is required and
                // the first one is auto-selected. The App Cancel method gets the posted data, and
                // the action lists DonationRecurTemplate and SimpleLog as the types it works on.
                var ac = new ActionConfiguration { Command = "CANCEL", Label = LabelConfiguration.TextAndIcon("Stop and Cancel<br/>this Recurring Gift", "tw-icon-delete"), Selection = SelectionConfiguration.IsRequiredAndAutoSelectFirst(), Method = MethodConfiguration.MethodInvoke(typeof(DonationRecurTemplate.App), "Cancel"), OperatingOnTypes = new List<Type> { typeof(DonationRecurTemplate), typeof(SimpleLog) }, CausesDataChange = true };
                return ac;
            }

        }
        #endregion
        #region State ActionConfiguration

        /// <summary>
        /// The only state action that names its App method directly, ChangeAmount, instead of
        /// wrapping it in a lambda. It shares the close and reset-dirty behavior of the other state
        /// actions.
        /// </summary>
        public ActionConfiguration DoChangeAmount
        {
            get
            {
                ActionConfiguration result = new ActionConfiguration { Command = "DOCHANGEAMOUNT", Label = LabelConfiguration.TextAndIcon("Change Amount", "tw-icon-saveandclose"), Selection = SelectionConfiguration.IsRequiredAndAutoSelectFirst(), Method = MethodConfiguration.MethodInvoke(typeof(DonationRecurTemplate.App), "ChangeAmount"), OperatingOnTypes = new List<Type> { typeof(DonationRecurTemplate), typeof(SimpleLog) }, CausesDataChange = true, Close = true, ResetDirty = true };

                return result;
            }
        }

        public ActionConfiguration DoRestart
        {
            get
            {
                // The lambda opens no transaction of its own; RestartCanceled gets the filled
                // shape, the template id and the confirmation flag.
                ActionConfiguration result = new ActionConfiguration { Command = "DORESTART", Label = LabelConfiguration.TextAndIcon("Change Recurring Gift", "tw-icon-saveandclose"), Selection = SelectionConfiguration.IsRequiredAndAutoSelectFirst(), Method = MethodConfiguration.LambdaMethod(p =>
                {
                    RecurringGiftShape newRecurringGift = new RecurringGiftShape();
                    newRecurringGift.ApplyDictionary(p);
                    // A missing template id throws instead of returning a validation result, so
                    // the caller sees an exception.
                    var recurID = p.GetValueOr<Guid?>("DonationRecurTemplateID", null);
                    if (!recurID.HasValue)
                        throw new System.Exception("DonationRecurTemplateID was not provided to DoRestart, please contact tech support.");
                    // Confirmed is three-state: null when it is not posted, otherwise the posted
                    // true or false, and it is passed on unchanged.
                    var confirmed = p.GetValueOr<Boolean?>("Confirmed", null);
                    return DonationRecurTemplate.App.RestartCanceled(recurID.Value, newRecurringGift, confirmed);

                }), OperatingOnTypes = new List<Type> { typeof(DonationRecurTemplate), typeof(SimpleLog) }, CausesDataChange = true, Close = true, ResetDirty = true };

                return result;
            }
        }

        public ActionConfiguration DoSchedAndPayment
        {
            get
            {
                // Uses the same parsing as DoRestart, but sends the shape to
                // ChangePaymentAndSchedule, which receives both the new schedule and the new
                // payment fields.
                ActionConfiguration result = new ActionConfiguration { Command = "DOSCHEDANDPAYMENT", Label = LabelConfiguration.TextAndIcon("Change Schedule and Payment", "tw-icon-saveandclose"), Selection = SelectionConfiguration.IsRequiredAndAutoSelectFirst(), Method = MethodConfiguration.LambdaMethod(p =>
                {
                    RecurringGiftShape newRecurringGift = new RecurringGiftShape();
                    newRecurringGift.ApplyDictionary(p);
                    var recurID = p.GetValueOr<Guid?>("DonationRecurTemplateID", null);
                    if (!recurID.HasValue)
                        throw new System.Exception("DonationRecurTemplateID was not provided to DoRestart, please contact tech support.");
                    var confirmed = p.GetValueOr<Boolean?>("Confirmed", null);
                    return DonationRecurTemplate.App.ChangePaymentAndSchedule(recurID.Value, newRecurringGift, confirmed);

                }), OperatingOnTypes = new List<Type> { typeof(DonationRecurTemplate), typeof(SimpleLog) }, CausesDataChange = true, Close = true, ResetDirty = true };

                return result;
            }
        }

        public ActionConfiguration DoChangePayment
        {
            get
            {
                // Same parsing pattern; ChangePayment receives the full RecurringGiftShape even
                // though only the payment details are meant to change.
                ActionConfiguration result = new ActionConfiguration { Command = "DOCHANGEPAYMENT", Label = LabelConfiguration.TextAndIcon("Change Payment Info", "tw-icon-saveandclose"), Selection = SelectionConfiguration.IsRequiredAndAutoSelectFirst(), Method = MethodConfiguration.LambdaMethod(p =>
                {
                    RecurringGiftShape newRecurringGift = new RecurringGiftShape();
                    newRecurringGift.ApplyDictionary(p);
                    var recurID = p.GetValueOr<Guid?>("DonationRecurTemplateID", null);
                    if (!recurID.HasValue)
                        throw new System.Exception("DonationRecurTemplateID was not provided to DoChangePayment, please contact tech support.");
                    var confirmed = p.GetValueOr<Boolean?>("Confirmed", null);
                    return DonationRecurTemplate.App.ChangePayment(recurID.Value, newRecurringGift, confirmed);
                }), OperatingOnTypes = new List<Type> { typeof(DonationRecurTemplate), typeof(SimpleLog) }, CausesDataChange = true, Close = true, ResetDirty = true };

                return result;
            }
        }

        public ActionConfiguration DoChangeOfflineSchedule
        {
            get
            {
                // Same parsing pattern for offline schedules; ChangeOfflineSchedule receives the
                // shape, the template id and the optional Confirmed flag.
                ActionConfiguration result = new ActionConfiguration { Command = "DOCHANGEOFFLINESCHEDULE", Label = LabelConfiguration.TextAndIcon("Change Schedule", "tw-icon-saveandclose"), Selection = SelectionConfiguration.IsRequiredAndAutoSelectFirst(), Method = MethodConfiguration.LambdaMethod(p =>
                {
                    RecurringGiftShape newRecurringGift = new RecurringGiftShape();
                    newRecurringGift.ApplyDictionary(p);
                    var recurID = p.GetValueOr<Guid?>("DonationRecurTemplateID", null);
                    if (!recurID.HasValue)
                        throw new System.Exception("DonationRecurTemplateID was not provided to DoChangeOfflineShedule, please contact tech support.");
                    var confirmed = p.GetValueOr<Boolean?>("Confirmed", null);
                    return DonationRecurTemplate.App.ChangeOfflineSchedule(recurID.Value, newRecurringGift, confirmed);
                }), OperatingOnTypes = new List<Type> { typeof(DonationRecurTemplate), typeof(SimpleLog) }, CausesDataChange = true, Close = true, ResetDirty = true };

                return result;
            }
        }
        #endregion
    }
}
