/*
 * Gives signed-in users a public version of the email address editor by subclassing
 * EmailAddressView.NiceView and overriding parts of it. It turns off picklist finders, limits
 * EmailTypeID to PublicEmailAddressTypesPickList, and clears SecureWith on the inherited Save
 * action and Edit state. Records load through EmailAddress.App.GetFull and save through
 * EmailAddress.App.UpdateFromMyAccount. The edit form keeps the base DataFields, adds three more,
 * and replaces the base layout items completely.
 */
using System;
using System.Collections.Generic;
using Galsanex.Common.Admin;
using Galsanex.Common.Admin.Views;
using static Galsanex.Common.Admin.Views.Fast;
using Galsanex.Common.Lib.Application;

namespace Galsanex.Platform.Application.Views
{
    [PublicView]
    public class MyAccountEmailAddressView : EmailAddressView.NiceView
    {
        /// <summary>
        /// The getter always returns true, and the setter ignores any value assigned, so nothing
        /// can turn picklist finders back on for this view.
        /// </summary>
        public override bool DisablePicklistFinders
        {
            get { return true; }
            set { }
        }

        /// <summary>
        /// The user's email addresses (Authentication Email Types Select NiceView Attribute)
        /// </summary>
        [DataField]
        [PicklistField(PicklistName = typeof(PublicEmailAddressTypesPickList), DisableFinder = true, Mode = PicklistMode.Select)]
        [NiceName("Email Address Type")]
        [IsRequired]
        public override Guid EmailTypeID { get; set; }

        public override ActionConfiguration Save
        {
            get
            {
                // Takes the base configuration and clears only SecureWith, so every other Save
                // setting comes from NiceView unchanged.
                var config = base.Save;
                config.SecureWith = null;
                return config;
            }
        }

        public override StateConfiguration Edit
        {
            get
            {
                var config = base.Edit;
                config.SecureWith = null;
                return config;
            }
        }

        public override MethodConfiguration EditMethodConfiguration
        {
            get
            {
                return MethodConfiguration.MethodInvoke(typeof(EmailAddress.App), "GetFull");
            }
        }

        public override LayoutConfiguration EditForm
        {
            get
            {
                // The cast throws InvalidCastException if the base EditForm returns a
                // LayoutConfiguration that is not a FormConfiguration.
                var config = (FormConfiguration)base.EditForm;
                config.Size = SizeConfiguration.Box(800, 400);
                // These are added to the base DataFields instead of replacing them, so base fields
                // such as Email, IsEmergency and DoNotPublish stay available to the new items.
                config.DataFields.Add("EmailAddressJoinID");
                config.DataFields.Add("EmailTypeID");
                config.DataFields.Add("AlsoUsedBy");
                // Assigning a new list discards every base item. The form becomes an "also used
                // by" template followed by two horizontal rows of two fields each.
                config.Items = new List<LayoutFieldConfiguration>()
                {
                    FieldConfiguration.TemplateField(TemplateLibrary.AlsoUsedByPersonIsDefault("Email Address")),
                    new Horizontal() { new Fields.Horizontal() { "Email", "EmailTypeID" } },
                    new Horizontal() { new Fields.Horizontal() { "IsEmergency", "DoNotPublish" } }
                };
                return config;
            }
        }

        public override MethodConfiguration SaveMethodConfiguration
        {
            get
            {
                return MethodConfiguration.MethodInvoke(typeof(EmailAddress.App), "UpdateFromMyAccount");
            }
        }
    }
}
