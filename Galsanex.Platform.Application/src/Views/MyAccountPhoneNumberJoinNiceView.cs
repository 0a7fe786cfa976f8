/*
 * Account-facing phone number join list. Grid, New, Edit and Delete all have their SecureWith
 * cleared. Delete is rerouted to an account-specific delete method and composite updates to an
 * account-specific update method. The edit links go to the account phone number views. The type
 * picker is limited to public phone number types in strict mode, with no finder.
 */
using System;
using System.Collections.Generic;
using Galsanex.Common.Admin.Views;
using Galsanex.Common.Lib.Validation;

namespace Galsanex.Platform.Application.Views
{
    [PublicView]
    public class MyAccountPhoneNumberJoinNiceView : PhoneNumberJoinView.NiceView
    {
        /// <summary>
        /// Strict mode with the finder disabled limits the type to entries from the public phone
        /// number types pick list.
        /// </summary>
        [NiceName("Phone Number Type")]
        [DataField, PicklistField(PicklistName = typeof(PublicPhoneNumberTypesPickList), DisableFinder = true, Mode = PicklistMode.Strict)]
        public override Guid PhoneNumberTypeID { get; set; }

        public override StateConfiguration Grid
        {
            get
            {
                StateConfiguration retval = base.Grid;
                retval.SecureWith = null;
                return retval;
            }
        }

        public override StateConfiguration New
        {
            get
            {
                StateConfiguration retval = base.New;
                retval.SecureWith = null;
                return retval;
            }
        }

        public override ActionConfiguration Delete
        {
            get
            {
                ActionConfiguration retConfig = base.Delete;
                // Delete goes through the account-specific delete on PhoneNumberJoin.App instead
                // of the base delete method.
                retConfig.Method = MethodConfiguration.MethodInvoke(typeof(PhoneNumberJoin.App), nameof(PhoneNumberJoin.App.DeleteForMyAccount));
                retConfig.SecureWith = null;
                return retConfig;
            }
        }

        public override StateConfiguration Edit
        {
            get
            {
                StateConfiguration retval = base.Edit;
                retval.SecureWith = null;
                return retval;
            }
        }



        /// <summary>
        /// Both setters ignore assignment, so these values cannot be changed from outside.
        /// </summary>
        public override Type MainViewType { get => typeof(MyAccountPhoneNumberJoinView); set { } }
        public override bool DisablePicklistFinders { get => true; set { } }

        public override ViewLinkConfiguration EditThing
        {
            get
            {
                var retval = base.EditThing;
                // Forces the EDIT command so the link opens the account phone number view in edit
                // mode.
                retval.ViewName = typeof(MyAccountPhoneNumberView);
                retval.Command = "EDIT";
                return retval;
            }
        }

        public override ViewLinkConfiguration EditJoin
        {
            get
            {
                var retval = base.EditJoin;
                retval.ViewName = typeof(MyAccountPhoneNumberJoinView);
                return retval;
            }
        }

        public override List<LayoutFieldConfiguration> AdjustNiceListItems(List<LayoutFieldConfiguration> Items)
        {
            // Removes the EditJoin entry from the list items produced by the base.
            return base.AdjustNiceListItems(Items).RemoveBy(nameof(EditJoin));
        }

        public override Func<PhoneNumberJoin.Composite, ValidationResultCollection> MethodForUpdateComposite
        {
            // The getter always returns the account update method. The setter still writes to the
            // base property, but the getter never reads that value.
            get => PhoneNumberJoin.App.UpdateCompositeFromMyAccount;
            set => base.MethodForUpdateComposite = value;
        }

    }
}
