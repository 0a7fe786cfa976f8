/*
 * Configures an admin view for matching one donation gift to another, built from data-field
 * properties, action and link properties, and one form layout. The Attach state loads rows through
 * Donation.App's GetUnmatchedGifts and opens AttachForm, because both share the ATTACHFORM layout
 * command. AttachForm shows those rows in a grid whose toolbar buttons and double-click refer to
 * this class's action properties by name, so renaming a property means updating those nameof
 * references. ApplyAttachment reads two donation IDs from its parameters and calls MatchGifts. It
 * returns the refreshed matching status, description and matched ID, which the framework applies
 * back on return.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Galsanex.Common.Lib;
using Galsanex.Common.Lib.Linq;
using Galsanex.Common.Lib.Validation;

using Galsanex.Common.Admin.Views;

namespace Galsanex.Platform.Application.Views
{
    /// <summary>
    /// Public properties are read by the framework as configuration, so each getter builds a new
    /// configuration object on every access and holds no state between calls.
    /// </summary>
    public class DonationGiftMatchingView : ViewConfiguration
    {
        [DataField, Searchable, Sortable]
        public string DonationType { get; set; }

        [DataField]
        public Guid DonationID { get; set; }

        /// <summary>
        /// Appears in AttachForm's DataFields in place of DonationID, so the selected row's
        /// donation ID is exposed under this second name for ApplyAttachment to read.
        /// </summary>
        [DataField]
        public Guid MatchToDonationID
        {
            // Never backed by a field; the value always comes from the row's transform object.
            get
            {
                // Returns the row's DonationID value, so for any row this equals DonationID.
                return GetFromTransformObject<Guid>("DonationID");
            }
            // Empty on purpose in effect: any value assigned is discarded, and the getter keeps
            // reflecting DonationID.
            set
            {

            }
        }

        [DataField, Searchable, Sortable, NiceName("Donor Profile")]
        public string DonorProfileTitle { get; set; }

        [DataField, Searchable, Sortable, NiceName("Looking for Match Gift From")]
        public string GiftMatchingName { get; set; }

        [DataField, Searchable, Sortable, NiceName("Giving Name")]
        public string GivingName { get; set; }

        /// <summary>
        /// Held as a string but marked for short-date display; sorting and searching act on this
        /// string field.
        /// </summary>
        [DataField, DatetimeDisplay(Display = DatetimeDisplayEnum.ShortDate), Sortable, Searchable, NiceName("Donated On")]
        public string DonatedOn { get; set; }

        /// <summary>
        /// Rendered through the money template helper instead of the raw decimal.
        /// </summary>
        [DataField, TemplateColumnDisplay(TemplateText = "{{money Amount}}"), NiceName("Amount")]
        public decimal Amount { get; set; }

        /// <summary>
        /// Entry state: only users with EDIT rights on Donation pass, the candidate rows come from
        /// invoking GetUnmatchedGifts by name, and ATTACHFORM selects the AttachForm layout.
        /// </summary>
        public StateConfiguration Attach
        {
            get
            {
                var action = new StateConfiguration
                {
                    Command = Data.Commands.ATTACH,
                    LayoutCommand = Data.Commands.ATTACHFORM,
                    SecureWith = new ViewSecurity(typeof(Donation), Data.Commands.EDIT),
                    Method = MethodConfiguration.MethodInvoke(typeof(Donation.App), "GetUnmatchedGifts")
                };

                return action;
            }
        }

        /// <summary>
        /// Requires a selected row, changes Donation data, resets dirty state and closes the view
        /// after running.
        /// </summary>
        public ActionConfiguration ApplyAttachment
        {
            get
            {
                var action = new ActionConfiguration
                {
                    Command = Data.Commands.APPLYATTACHMENT,
                    Selection = SelectionConfiguration.RequiredAndEnableOn(),
                    Label = LabelConfiguration.TextAndIcon("Match this gift", IconSet.SaveAndClose),
                    ApplyParametersOnReturn = new List<string> { Donation.App.COLUMN_GiftMatchingStatus, Donation.App.COL_TRANS_UseMatchingGiftDonationID, Donation.App.COLUMN_GiftMatchingDescription },
                    Method = MethodConfiguration.LambdaMethod((p) =>
                    {
                        // Both IDs are read as nullable and default to null when the parameter is
                        // absent.
                        Guid? donationID = p.GetValueOr<Guid?>("DonationID", null);
                        Guid? matchingGiftID = p.GetValueOr<Guid?>("MatchToDonationID", null);
                        // Starts as Success so the MatchGifts outcome can be added onto it with
                        // +=.
                        var result = ValidationResultCollection.Success;
                        // Get is called only when an ID was supplied; a missing ID or a donation
                        // that Get does not return both lead to the else branch.
                        var donation = donationID.HasValue ? Donation.App.Get(donationID.Value) : null;
                        if (donation != null)
                        {
                            // The combined result reflects MatchGifts, so WasSuccessful below is
                            // false if the match failed.
                            result += Donation.App.MatchGifts(donationID.Value, matchingGiftID.Value);
                            if (result.WasSuccessful)
                            {
                                // Reloads the donation after matching so the status and
                                // description come from its new state, not the pre-match data.
                                var matchingGiftFull = Donation.App.GetFull(donationID.Value);
                                string giftMatchingStatus = "";
                                string giftmatchingDescription = "";
                                // The out parameters are ordered description first, then status;
                                // swapping the variables would swap the two returned columns.
                                Donation.App.GetNiceGiftMatchingInformation(matchingGiftFull, out giftmatchingDescription, out giftMatchingStatus);
                                // The keys are exactly the three names in ApplyParametersOnReturn,
                                // so each of these values is pushed back to the caller. On a
                                // failed match Data is left unset and nothing is applied.
                                result.Data = new ParameterDictionary
                                {
                                    {Donation.App.COLUMN_GiftMatchingStatus, giftMatchingStatus },
                                    {Donation.App.COLUMN_GiftMatchingDescription, giftmatchingDescription},
                                    {Donation.App.COL_TRANS_UseMatchingGiftDonationID, matchingGiftID.Value}
                                };
                            }
                            
                        }
                        else
                        {
                            /*This is a special case where the method won't run and we want to return the fields that this consumer will need outside
                             * the application so we can display something sensible to the user*/
                            result.Data = new ParameterDictionary
                                {
                                    {Donation.App.COLUMN_GiftMatchingStatus, "Completed" },
                                    {Donation.App.COLUMN_GiftMatchingDescription, "The gift has been matched."},
                                    {Donation.App.COL_TRANS_UseMatchingGiftDonationID, matchingGiftID.Value}
                                };
                        }


                        // Returns the accumulated validation result together with any Data
                        // attached above.
                        return result;
                    }),
                    CausesDataChange = true,
                    OperatingOnTypes = new List<Type> { typeof(Donation) },
                    ResetDirty = true,
                    Close = true
                };

                return action;
            }
        }

        /// <summary>
        /// Closes the view; the two strings feed the library's Close helper, which shows the cancel
        /// wording.
        /// </summary>
        public ActionConfiguration Close => ActionLibrary.Close("Close", "Cancel");

        /// <summary>
        /// Opens DonationAdminNewView inline for the selected row's donor and drops DonationID and
        /// DonationRecurTemplateID, so the new form does not carry over this donation's identity.
        /// </summary>
        public ViewLinkConfiguration AnotherForDonor
        {
            get
            {
                var action = new ViewLinkConfiguration
                {
                    ViewName = typeof(DonationAdminNewView),
                    Command = Data.Commands.MAIN,
                    LayoutCommand = DonationAdminNewView.MAINFORMFORALREADY,
                    Selection = SelectionConfiguration.IsRequiredAndAutoSelectFirst(),
                    Label = LabelConfiguration.TextAndIcon("Enter Another Donation for this Donor", IconSet.AddNew),
                    Launch = LaunchConfiguration.Inline,
                    IgnoreParameters = new List<string> { Donation.App.COLUMN_DonationID, "DonationRecurTemplateID" }
                };

                return action;
            }
        }

        /// <summary>
        /// The "*" entry ignores every parameter and no selection is needed, so the new donation
        /// form opens with nothing prefilled.
        /// </summary>
        public ViewLinkConfiguration AnotherForNone
        {
            get
            {
                var action = new ViewLinkConfiguration
                {
                    ViewName = typeof(DonationAdminNewView),
                    Command = DonationAdminNewView.MAINEMPTY,
                    Selection = SelectionConfiguration.None(),
                    Label = LabelConfiguration.TextAndIcon("New Blank Donation Form", IconSet.AddNew),
                    IgnoreParameters = new List<string> { "*" },
                    Launch = LaunchConfiguration.Inline
                };

                return action;
            }
        }

        /// <summary>
        /// Opens DonationRecurTemplateView for editing, auto-selecting the first row when none is
        /// chosen.
        /// </summary>
        public ViewLinkConfiguration ViewRecur
        {
            get
            {
                var action = new ViewLinkConfiguration
                {
                    ViewName = typeof(DonationRecurTemplateView),
                    Command = Data.Commands.EDIT,
                    Selection = SelectionConfiguration.IsRequiredAndAutoSelectFirst(),
                    Label = LabelConfiguration.TextAndIcon("Go to Recurring Gift", IconSet.Edit),
                    Launch = LaunchConfiguration.Inline
                };

                return action;
            }
        }

        /// <summary>
        /// Opens the selected donation in DonationAdminEditView; AttachForm's toolbar also requires
        /// a selection before enabling it.
        /// </summary>
        public ViewLinkConfiguration ViewDonation
        {
            get
            {
                var action = new ViewLinkConfiguration
                {
                    ViewName = typeof(DonationAdminEditView),
                    Command = Data.Commands.MAIN,
                    Selection = SelectionConfiguration.IsRequiredAndAutoSelectFirst(),
                    Label = LabelConfiguration.TextAndIcon("Go to Donation", IconSet.Edit),
                    Launch = LaunchConfiguration.Inline
                };

                return action;
            }
        }

        /// <summary>
        /// Opens InvoiceView as an inline slide with a plain HTML label.
        /// </summary>
        public ViewLinkConfiguration ViewInvoice
        {
            get
            {
                var action = new ViewLinkConfiguration
                {
                    ViewName = typeof(InvoiceView),
                    Command = Data.Commands.EDIT,
                    Selection = SelectionConfiguration.IsRequiredAndAutoSelectFirst(),
                    Label = LabelConfiguration.Html("View Invoice"),
                    Launch = LaunchConfiguration.InlineSlide
                };

                return action;
            }
        }


        /// <summary>
        /// Opens DonorProfileView as an inline slide so the donor can be edited without leaving
        /// this view.
        /// </summary>
        public ViewLinkConfiguration EditDonorProfile
        {
            get
            {
                var action = new ViewLinkConfiguration
                {
                    ViewName = typeof(DonorProfileView),
                    Command = Data.Commands.EDIT,
                    Selection = SelectionConfiguration.IsRequiredAndAutoSelectFirst(),
                    Label = LabelConfiguration.Html("edit"),
                    Launch = LaunchConfiguration.InlineSlide
                };

                return action;
            }
        }

        /// <summary>
        /// Opens DonationChangePledgeView for the selected row as an inline slide.
        /// </summary>
        public ViewLinkConfiguration ChangePledge
        {
            get
            {
                var action = new ViewLinkConfiguration
                {
                    ViewName = typeof(DonationChangePledgeView),                    
                    Command = Data.Commands.MAIN,
                    Selection = SelectionConfiguration.IsRequiredAndAutoSelectFirst(),
                    Label = LabelConfiguration.Html("Change Pledge"),
                    Launch = LaunchConfiguration.InlineSlide
                };

                return action;
            }
        }

        /// <summary>
        /// Static HTML exposed as a template field; it returns the same markup on every access.
        /// </summary>
        [TemplateField]
        public string ARBGiftMessageTemplate
        {
            get
            {
                return @"<div class=""tw-arb-message"">NOTE: Recurring Gifts will not charge your card or account immediately.</div>";
            }
        }

        /// <summary>
        /// Same pattern as ARBGiftMessageTemplate, with the pledge wording.
        /// </summary>
        [TemplateField]
        public string ARBPledgeMessageTemplate
        {
            get
            {
                return @"<div class=""tw-arb-message"">NOTE: Online Pledge installment payments will not charge your card or account immediately.</div>";
            }
        }

        /// <summary>
        /// Form shown by the Attach state; it is tied to Attach through the ATTACHFORM layout
        /// command.
        /// </summary>
        public LayoutConfiguration AttachForm
        {
            get
            {
                // The form lists DataFields, sorts by DonatedOn newest first, and shows a note
                // explaining that the chosen row becomes the match gift. It puts the
                // ApplyAttachment, ViewDonation, Close and search tools on top and paging at the
                // bottom. Double-clicking a grid row runs ApplyAttachment just like the toolbar
                // button, and the grid columns are a subset of DataFields with fixed widths.
                var layout = new FormConfiguration
                {
                    LayoutCommand = Data.Commands.ATTACHFORM,
                    DataFields = new List<string> { "MatchToDonationID", "DonorProfileTitle", "GivingName", "Amount", "DonatedOn", "GiftMatchingName", Donation.App.COLUMN_DonationType },
                    Label = LabelConfiguration.TextOnly("Attach Matching Gift to Donation"),
                    InitialSort = new SortBy { PropertyName = Donation.App.COLUMN_DonatedOn, Direction = SortDirection.DESC },
                    TopToolbar = new List<ToolbarItemConfiguration>
                    {
                        ToolbarItemConfiguration.Action(nameof(ApplyAttachment)),
                        ToolbarItemConfiguration.Action(nameof(ViewDonation )).WithSelection(SelectionConfiguration.RequiredAndEnableOn ()),
                        ToolbarItemConfiguration.Action(nameof(Close)),
                        ToolbarItemConfiguration.Search
                    },
                    Items = new List<LayoutFieldConfiguration>
                    {
                        FieldConfiguration.TemplateField("<div>NOTE: The Gift selected here will be considered the MATCH GIFT of the other gift.  If you wish to make this the ORIGINAL GIFT, go to that gift and attach the Matching Gift from there.</div>"),

                        new GridConfiguration
                        {
                            DoubleClickPropertyName = nameof(ApplyAttachment),
                            ColumnSetup = new List<GridColumnConfiguration>
                            {
                                GridColumnConfiguration.Simple(Donation.App.COLUMN_DonatedOn, 80),
                                GridColumnConfiguration.Simple(Donation.App.COLUMN_Amount, 80),
                                GridColumnConfiguration.Simple(Donation.App.COLUMN_DonationType, 100),
                                GridColumnConfiguration.Simple("DonorProfileTitle", 220),
                                GridColumnConfiguration.Simple("GiftMatchingName", 200),
                                GridColumnConfiguration.Simple("GivingName", 220),
                            }
                        }
                    },
                    BottomToolbar = new List<ToolbarItemConfiguration>
                    {
                        PagingConfiguration.DefaultOn
                    }
                };

                // Returned as LayoutConfiguration although built as a FormConfiguration.
                return layout;
            }
        }
    }


}
