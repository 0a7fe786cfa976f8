/*
 * Admin view for recurring donation templates. It exposes display fields that are either stored,
 * fixed or computed from the record loaded into TransformObject. It also exposes the commands an
 * admin can run on a template. The StateConfiguration properties open forms that load the template
 * (ReviewBeforePayment instead returns a new donation shape). The ActionConfiguration properties
 * change data directly: skipping, settling, or settling and emailing an installment. Three of the
 * four lambdas find the next unpaid installment the same way, by sorting schedules by ScheduleDate
 * and keeping rows with no DonationID.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Galsanex.Common.Admin.Views;
using Galsanex.Common.Lib;
using Galsanex.Common.Lib.Application;
using Galsanex.Common.Lib.Linq;
using Galsanex.Common.Lib.Validation;
using Galsanex.Platform.Application;
using Galsanex.Platform.Application.Data;

namespace Galsanex.Platform.Application.Views
{
    public partial class DonationRecurTemplateView : CrudViewBaseSimple<DonationRecurTemplate, DonationRecurTemplate.Full, DonationRecurTemplate.App, tw_DonationRecurTemplate, Guid>
    {
        [DataField]
        public String DonorProfileSelectionMessage
        {
            get;
            set;
        }

        [DataField]
        [NiceName("Mailing Address")]
        public String AddressTitle
        {
            get;
            set;
        }

        [DataField]
        [NiceName("Email Address")]
        public String EmailAddressTitle
        {
            get;
            set;
        }

        [DataField]
        [NiceName("Phone Number")]
        public String PhoneNumberTitle
        {
            get;
            set;
        }

        [DataField]
        public PaymentOptionsShape PaymentOptions
        {
            get;
            set;
        }
        [DataField]
        public int SystemClassID
        {
            // Builds a new DonationRecurTemplate on every read just to ask its class id; the empty
            // setter discards any value bound back from a form.
            get { return new DonationRecurTemplate().GetSystemClassId(); }
            set { }
        }

        [DataField]
        public string NextRecurDate
        {
            get;
            set;
        }
        [DataField]
        public decimal? NewAmount
        {
            // Always reads as 0 and ignores assignments, so this field never holds an amount of
            // its own.
            get { return 0m; }
            set { }
        }

        [DataField]
        public bool HasStarted
        {
            get;
            set;
        }

        [DataField]
        public List<RecentRecurDonation> LatestTransactions
        {
            get;
            set;
        }

        [DataField]
        public string DonorSearchName
        {
            get;
            set;
        }

        [DataField]
        [TemplateColumnDisplay(TemplateText = "{{money TotalDonated}}")]
        [NiceName("Total Given")]
        public decimal? TotalDonated
        {
            get;
            set;
        }

        [DataField]
        public string PaymentDescription => TransformObject is DonationRecurTemplate.Full full ? DonationRecurTemplate.App.GetPaymentDescription(full) : null;
        [DataField]
        public bool IsCanceled
        {
            get
            {
                // CanceledDate is read as a string from the loaded record, so a null or empty
                // value means the template is still open.
                string canceledDate = GetFromTransformObject<string>(nameof(CanceledDate));
                return string.IsNullOrEmpty(canceledDate) == false;
            }
        }

        [DataField]
        [NiceName("Status")]
        public string StatusDescription
        {
            get
            {
                // Uses the same rule as IsCanceled: a non-empty CanceledDate means canceled.
                string canceledDate = GetFromTransformObject<string>(nameof(CanceledDate));
                // Returns HTML markup, so it has to be rendered as HTML rather than as plain text.
                // The canceled branch parses the stored string with Convert.ToDateTime and prints
                // it in the current culture's short date pattern ({0:d}). A string that cannot be
                // parsed makes this getter throw a FormatException.
                return String.IsNullOrEmpty(canceledDate) ? 
                    "<span style=\"color:Green;\">Open</span>" :
                    string.Format("<span style=\"color:Red;\">Canceled on {0:d}</span>", Convert.ToDateTime(canceledDate));
            }
        }

        [DataField]
        [NiceName("Schedule")]
        public string RecurDescription => TransformObject is DonationRecurTemplate.Full full ? DonationRecurTemplate.App.GetRecurDescription(full) : null;

        [DataField]
        [ManagedDate]
        [NiceName("Date of Gift")]
        public string OverrideDonatedOnDate
        {
            get;
            set;
        }

        [DataField]
        public bool ShowSubscriptions
        {
            get
            {
                // A missing list and an empty list both hide subscriptions; only a list with at
                // least one entry returns true.
                var subscriptions = GetFromTransformObject<List<PaymentSubscription.Full>>("PaymentSubscriptions");
                return subscriptions != null && subscriptions.Any();
            }
        }

        /// <summary>
        /// Returns a new configuration on each read. Its lambda does not save anything. It returns
        /// a new admin donation shape, pre-filled from the template and its next unpaid
        /// installment, for review in a window.
        /// </summary>
        public StateConfiguration ReviewBeforePayment => new StateConfiguration()
        {
            Command = nameof(ReviewBeforePayment),
            LayoutCommand = nameof(ReviewBeforePaymentForm),
            Launch = LaunchConfiguration.Window,
            Label = LabelConfiguration.TextAndIcon("Review Payment Before Settling", "tw-icon-payment"),
            Selection = SelectionConfiguration.IsRequiredAndAutoSelectFirst(),
            OperatingOnTypes = new List<Type> { typeof(Donation), typeof(DonationRecurTemplateSchedule), typeof(DonationRecurTemplate) },
            CausesDataChange = true,
            Method = MethodConfiguration.LambdaMethod((p) =>
            {
                var result = new ValidationResultCollection();
                // A missing template id is raised as an exception here, not returned as a
                // validation message as SkipNext and MakePayment do.
                var drtGuid = p.GetValueOr("DonationRecurTemplateID", (Guid?)null) ?? throw new Exception("No DonationRecurTemplateID Provided");

                // Schedules come earliest ScheduleDate first, narrowed by a filter on DonationID, so
                // FirstOrDefault picks the next unpaid row (as DonationRecurTemplateSchedule.App.GetNext
                // does).
                var qm = new QueryModifier();
                qm.AddSort("ScheduleDate", SortDirection.Ascending);
                qm.AddColumnFilter(new ColumnFilter("DonationID", "System.Guid", null));

                var schedule = DonationRecurTemplateSchedule.App.GetByDonationRecurTemplateID(drtGuid, qm).FirstOrDefault();
                // Having no unpaid installment left is also an exception in this command.
                if (schedule == null) throw new Exception("No Schedule Found for Recur Donation");
                var drt = DonationRecurTemplate.App.Get(drtGuid);

                var shape = Donation.App.GetNewAdminDonationShapeFromRecur(drtGuid);
                // The template title is looked up only when the recurring template points at a
                // donation template; otherwise the shape keeps whatever title
                // GetNewAdminDonationShapeFromRecur set.
                if (drt.DonationTemplateID != null) shape.DonationTemplateTitle = DonationTemplate.App.Get(drt.DonationTemplateID.Value).Title;
                //Map Fields
                shape.InHonorOf = drt.InHonorOf;
                shape.InMemoryOf = drt.InMemoryOf;
                shape.DonateAnonymously = drt.DonateAnonymously;
                shape.FundID = drt.FundID;
                shape.SolicitorPersonID = drt.SolicitorPersonID;
                shape.Note = drt.Note;
                shape.PersonalizedNote = drt.PersonalizedNote;
                shape.DonorsNote = drt.DonorsNote;
                // Dating the donation to the installment's ScheduleDate and carrying its schedule
                // id ties the new donation to that specific installment.
                shape.OverrideDonatedOnDate = schedule.ScheduleDate;
                shape.DonationRecurTemplateScheduleID = schedule.DonationRecurTemplateScheduleID;
                return shape;
            })
        };


        #region Status
        public StateConfiguration Status
        {
            get
            {
                // Starts from a copy of the Edit configuration as adjusted by RunAdjustment. Its
                // label, launch and selection settings carry over, and only the fields below are
                // replaced.
                var config = RunAdjustment(Edit);
                config.Command = "STATUS";
                config.LayoutCommand = "STATUSFORM";
                // Loads the record through GetFullWithRecentTransactions instead of the loader
                // Edit uses.
                config.Method = MethodConfiguration.MethodInvoke(typeof(DonationRecurTemplate.App), nameof(DonationRecurTemplate.App.GetFullWithRecentTransactions));
                config.OperatingOnTypes = new List<Type> { typeof(DonationRecurTemplate), typeof(DonationRecurTemplateSchedule), typeof(Donation) };

                return config;
            }
        }
        #endregion Status
        #region SmallSummary
        public StateConfiguration SmallSummary
        {
            get
            {
                var config = RunAdjustment(Edit);
                config.Command = "SMALLSUMMARY";
                config.LayoutCommand = "SMALLSUMMARYFORM";
                config.Method = MethodConfiguration.MethodInvoke(typeof(DonationRecurTemplate.App), nameof(DonationRecurTemplate.App.GetFullWithRecentTransactions));
                // Clears whatever security setting the Edit configuration carried, so this summary
                // is not guarded by it.
                config.SecureWith = null;

                config.OperatingOnTypes = new List<Type> { typeof(DonationRecurTemplate), typeof(Donation) };

                return config;
            }
        }
        #endregion SmallSummary
        #region ChangeAmount
        public StateConfiguration ChangeAmount
        {
            get
            {

                // ChangeAmount, ChangePaymentInfo and ChangeOfflineSchedule are built the same
                // way. Each opens its own form inline and loads the selected template through
                // GetFull. They differ only in command, layout and label.
                var config = new StateConfiguration();
                config.Command = "CHANGEAMOUNT";
                config.LayoutCommand = "CHANGEAMOUNTFORM";
                config.Label = LabelConfiguration.TextAndIcon("Change Amount", "tw-icon-apply");
                config.Selection = SelectionConfiguration.IsRequiredAndAutoSelectFirst();
                config.Launch = LaunchConfiguration.InlineSlide;
                config.Method = MethodConfiguration.MethodInvoke(typeof(DonationRecurTemplate.App), nameof(DonationRecurTemplate.App.GetFull));
                // Pairs the DonationRecurTemplateID parameter with PrimaryKeyID for the GetFull
                // call.
                config.ParameterMapping = new ParameterMap("DonationRecurTemplateID", "PrimaryKeyID");

                return config;
            }
        }
        #endregion ChangeAmount
        #region ChangePaymentInfo
        public StateConfiguration ChangePaymentInfo
        {
            get
            {

                var config = new StateConfiguration();
                config.Command = "CHANGEPAYMENTINFO";
                config.LayoutCommand = "CHANGEPAYMENTINFOFORM";
                config.Label = LabelConfiguration.TextAndIcon("Change Payment Info", "tw-icon-transfer");
                config.Selection = SelectionConfiguration.IsRequiredAndAutoSelectFirst();
                config.Launch = LaunchConfiguration.InlineSlide;
                config.Method = MethodConfiguration.MethodInvoke(typeof(DonationRecurTemplate.App), nameof(DonationRecurTemplate.App.GetFull));
                config.ParameterMapping = new ParameterMap("DonationRecurTemplateID", "PrimaryKeyID");

                return config;
            }
        }
        #endregion ChangePaymentInfo
        #region ChangeOfflineSchedule
        public StateConfiguration ChangeOfflineSchedule
        {
            get
            {

                var config = new StateConfiguration();
                config.Command = "CHANGEOFFLINESCHEDULE";
                config.LayoutCommand = "CHANGEOFFLINESCHEDULEFORM";
                config.Label = LabelConfiguration.TextAndIcon("Change Schedule", "tw-icon-transfer");
                config.Selection = SelectionConfiguration.IsRequiredAndAutoSelectFirst();
                config.Launch = LaunchConfiguration.InlineSlide;
                config.Method = MethodConfiguration.MethodInvoke(typeof(DonationRecurTemplate.App), nameof(DonationRecurTemplate.App.GetFull));
                config.ParameterMapping = new ParameterMap("DonationRecurTemplateID", "PrimaryKeyID");

                return config;
            }
        }
        #endregion ChangeOfflineSchedule
        #region ChangeSchedOrPayment
        public StateConfiguration ChangeSchedOrPayment
        {
            get
            {
                // Restart builds a new configuration on every read, so renaming the command and
                // layout here leaves Restart itself unchanged. The label stays "Restart" and the
                // loader stays GetFullForRestart.
                var config = Restart;
                config.Command = "CHANGESCHEDORPAYMENT";
                config.LayoutCommand = "CHANGESCHEDORPAYMENTFORM";

                return config;
            }
        }
        #endregion ChangeSchedOrPayment
        #region Restart
        public StateConfiguration Restart
        {
            get
            {

                var config = new StateConfiguration();
                config.Command = "RESTART";
                config.LayoutCommand = "RESTARTFORM";
                config.Label = LabelConfiguration.TextAndIcon("Restart", "tw-icon-advanced");
                config.Selection = SelectionConfiguration.IsRequiredAndAutoSelectFirst();
                config.Launch = LaunchConfiguration.InlineSlide;
                // Loads the template through GetFullForRestart, not GetFull as the other Change
                // commands do.
                config.Method = MethodConfiguration.MethodInvoke(typeof(DonationRecurTemplate.App), nameof(DonationRecurTemplate.App.GetFullForRestart));
                config.ParameterMapping = new ParameterMap("DonationRecurTemplateID", "PrimaryKeyID");

                return config;
            }
        }
        #endregion Restart

        #region SkipNext
        public ActionConfiguration SkipNext
        {
            get
            {
                var config = new ActionConfiguration();
                config.Command = "SkipNext";
                config.Label = LabelConfiguration.TextAndIcon("Skip Next Payment", "tw-icon-payment");
                config.Selection = SelectionConfiguration.IsRequiredAndAutoSelectFirst();
                config.OperatingOnTypes = new List<Type> { typeof(Donation), typeof(DonationRecurTemplateSchedule), typeof(DonationRecurTemplate) };
                config.CausesDataChange = true;
                config.Method = MethodConfiguration.LambdaMethod((p) =>
                {

                    var result = ValidationResultCollection.Success;

                    // Two-step confirmation. Any call where Confirmed is not exactly true, whether
                    // missing or false, returns only a warning and changes nothing. The client
                    // must send the request again with Confirmed set to true.
                    var confirmed = p.GetValueOr("Confirmed", (bool?)null);
                    if (confirmed != true)
                    {
                        result.AddResult(new ValidationResult { ResultWarningLevel = ValidationResult.ValidateResultWarningLevelEnum.Warning, Message = "Are you sure you want to remove the next scheduled payment?" });
                        return result;
                    }

                    var drtGuid = p.GetValueOr("DonationRecurTemplateID", (Guid?)null) ?? throw new Exception("No DonationRecurTemplateID Provided");

                    var qm = new QueryModifier();
                    qm.AddSort("ScheduleDate", SortDirection.Ascending);
                    qm.AddColumnFilter(new ColumnFilter("DonationID", "System.Guid", null));

                    // Same next-unpaid lookup as ReviewBeforePayment. Here a missing installment
                    // is reported as a validation result rather than thrown.
                    var schedule = DonationRecurTemplateSchedule.App.GetByDonationRecurTemplateID(drtGuid, qm).FirstOrDefault();
                    if(schedule == null)
                    {
                        result.AddResult("Schedule", "No Recur Donation Schedule Found");
                        return result;
                    }

                    // The Delete result is merged into the collection, so a failed delete shows up
                    // in WasSuccessful and blocks the recalculation below.
                    result += DonationRecurTemplateSchedule.App.Delete(schedule, true);
                    // Next recur dates are recalculated for all templates, not just this one, and
                    // only after a successful delete.
                    if(result.WasSuccessful) DonationRecurTemplate.App.RecalcAllNextRecurDates();

                    return result;
                });

                return config;
            }
        }
        #endregion SkipNext

        #region MakePayment

        public ActionConfiguration MakePayment
        {
            get
            {
                var config = new ActionConfiguration();
                config.Command = "MAKEPAYMENT";
                config.Label = LabelConfiguration.TextAndIcon("Log/Settle Payments", "tw-icon-payment");
                config.Selection = SelectionConfiguration.IsRequiredAndAutoSelectFirst();
                config.OperatingOnTypes = new List<Type> { typeof(Donation), typeof(DonationRecurTemplateSchedule), typeof(DonationRecurTemplate) };
                config.CausesDataChange = true;
                config.Method = MethodConfiguration.LambdaMethod((p) =>
                {

                    var result = ValidationResultCollection.Success;


                    // MakePayment has no confirmation step; it settles the next unpaid installment
                    // straight away.
                    var drtGuid = p.GetValueOr("DonationRecurTemplateID", (Guid?)null) ?? throw new Exception("No DonationRecurTemplateID Provided");

                    var qm = new QueryModifier();
                    qm.AddSort("ScheduleDate", SortDirection.Ascending);
                    qm.AddColumnFilter(new ColumnFilter("DonationID", "System.Guid", null));

                    var schedule = DonationRecurTemplateSchedule.App.GetByDonationRecurTemplateID(drtGuid, qm).FirstOrDefault();
                    if (schedule == null)
                    {
                        result.AddResult("Schedule", "No Recur Donation Schedule Found");
                        return result;
                    }

                    var scheduleID = schedule.DonationRecurTemplateScheduleID;
                    // The appeal, campaign and fund overrides are optional; each parameter that is
                    // absent is passed as null.
                    result += DonationRecurTemplateSchedule.App.Actualize(scheduleID, p.GetValueOr("DonationAppealID", (Guid?)null), p.GetValueOr("DonationCampaignID", (Guid?)null), p.GetValueOr("FundID", (Guid?)null));
                    // As in SkipNext, next recur dates for all templates are recalculated only
                    // when the actualize step succeeds.
                    if (result.WasSuccessful) DonationRecurTemplate.App.RecalcAllNextRecurDates();

                    return result;
                });

                return config;
            }
        }

        #endregion MakePayment


        #region MakePaymentAndEmail

        public ActionConfiguration MakePaymentAndEmail
        {
            get
            {
                var config = new ActionConfiguration();
                config.Command = "MAKEPAYMENTANDEMAIL";
                config.Label = LabelConfiguration.TextAndIcon("Log/Settle Payments and<br/>Send Confirm. Email", "tw-icon-sendnewemail");
                // Unlike the other actions, this one can be enabled with several rows selected. It
                // works from a schedule id rather than a template id, so any installment can be
                // chosen, not only the next one.
                config.Selection = SelectionConfiguration.RequiredAndEnableOnWithMulti();
                config.OperatingOnTypes = new List<Type> { typeof(Donation), typeof(DonationRecurTemplateSchedule) };
                config.CausesDataChange = true;
                config.Method = MethodConfiguration.LambdaMethod((p) =>
                {

                    var schedGuid = p.GetValueOr("DonationRecurTemplateScheduleID", (Guid?)null) ?? throw new Exception("A null DonationRecurTemplateScheduleID was provided.");

                    var confirmed = p.GetValueOr("Confirmed", (bool?)null);
                    // A missing IsOldestOutstandingPayment flag counts as false, so the request is
                    // treated as possibly out of order.
                    var isOldestOutstandingPayment = p.GetValueOr("IsOldestOutstandingPayment", false);
                    var result = new ValidationResultCollection();
                    // The warning is added only when the caller has not confirmed and the
                    // installment is not flagged as the oldest unpaid one.
                    if (confirmed != true && !isOldestOutstandingPayment)
                    {
                        result.AddResult(new ValidationResult { ResultWarningLevel = ValidationResult.ValidateResultWarningLevelEnum.Warning, Message = "The installment you are attempting to settle is not the oldest unpaid installment for this donor's recurring gift subscription. Are you sure you want to proceed?" });
                    }

                    // Worked cases. Confirmed true settles regardless of the flag. Confirmed null
                    // with the oldest flag settles with no prompt. Confirmed null or false without
                    // the flag returns the warning. Confirmed false with the flag skips both
                    // branches and returns an empty collection.
                    if ((confirmed == true || (confirmed == null && isOldestOutstandingPayment == true)) == true)
                    {
                        return DonationRecurTemplateSchedule.App.ActualizeWithConfirmation(schedGuid);
                    }

                    return result;
                });

                return config;
            }
        }

        #endregion MakePaymentAndEmail
    }
}
