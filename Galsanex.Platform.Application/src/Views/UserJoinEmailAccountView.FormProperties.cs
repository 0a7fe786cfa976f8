/*
 * Declares the stored fields of one user-to-email-account link, with attributes that set the key,
 * the two foreign keys and their picklists, the defaults for new records and the audit columns.
 * UserID and EmailAccountID are required Guid keys. Each is paired with a string title field that
 * the grids sort and search on. The three permission flags start as false, and Created and
 * Modified start at the current time.
 */
using System;
using System.Linq;
using Galsanex.Common.Admin;
using Galsanex.Common.Admin.Views;
using Galsanex.Common.Lib;
using Galsanex.Common.Lib.Application;


namespace Galsanex.Platform.Application.Views
{
    public partial class UserJoinEmailAccountView
    {
        /// <summary>
        /// The key gets a new Guid on create and is marked hidden and disabled on forms.
        /// </summary>
        [PrimaryKey]
        [NewValue(NewValue.SpecialValue.NewGuid)]
        [IsRequired]
        [NiceName("User Join Email Account")]
        [Sortable]
        [DataField]
        [DoNotEncode, Hidden, Disabled]
        public virtual Guid UserJoinEmailAccountID { get; set; }

        /// <summary>
        /// The user is picked from User.UserPickList in remote mode. The ForeignKey lists UserName
        /// and UserTitle, the same pair that NewForEmailAccountForm passes to its ParameterMap.
        /// </summary>
        [PicklistField(PicklistName = typeof(User.UserPickList), Mode = PicklistMode.Remote)]
        [ForeignKey(typeof(User), "UserName", "UserTitle", "User")]
        [IsRequired]
        [NiceName("User")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        public virtual Guid UserID { get; set; }

        /// <summary>
        /// UserTitle holds the user's display text. GridInitialSort sorts on it, and ForUserForm
        /// drops its column.
        /// </summary>
        [DataField]
        [Sortable]
        [Searchable]
        [NiceName("User")]
        public string UserTitle { get; set; }


        /// <summary>
        /// Email accounts come from AllEmailAccountsPickList, with Title paired to
        /// EmailAccountTitle, the same pair as the ParameterMap in NewForUserForm.
        /// </summary>
        [PicklistField(PicklistName = typeof(AllEmailAccountsPickList), Mode = PicklistMode.Remote)]
        [ForeignKey(typeof(EmailAccount), "Title", "EmailAccountTitle", "Email Account")]
        [IsRequired]
        [NiceName("Email Account")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        public virtual Guid EmailAccountID { get; set; }

        [DataField]
        [Sortable]
        [Searchable]
        [NiceName("Email Account")]
        public string EmailAccountTitle { get; set; }

        /// <summary>
        /// According to its help text, this flag lets the user read mail sent from this account but
        /// not send from it.
        /// </summary>
        [NiceName("Read Only", 
            "Restricts the user by allowing access only to <strong>view</strong> emails sent from this account. If this box is checked, the user cannot send emails from this account, she may only read emails sent by others from this account. It's like granting a person permission to <strong>view</strong> a company credit card statement but not permission to <strong>use</strong> the credit card.")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        [BoolDisplay("Yes", "No", "unknown")]
        [NewValue(false)]
        public virtual bool ReadOnly { get; set; }

        /// <summary>
        /// Marks the account that is preselected when this user sends mail, while other permitted
        /// accounts stay selectable.
        /// </summary>
        [NiceName("Default",
            "This setting determines which email account is the default email selected whenever a user sends emails from the system. For example, suppose Jane is granted permission to send emails from support@school.example, info@school.example, and jane@school.example. When she wants to send emails to all the 2nd grade teachers, whichever email account is set as her default is the one that will be pre-selected in the 'Send Email' window. However, Jane can still choose to send from any of the other email accounts she has permission to use.")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        [BoolDisplay("Yes", "No", "unknown")]
        [NewValue(false)]
        public virtual bool Default { get; set; }

        /// <summary>
        /// Lets the user store a new password for this account after it has changed elsewhere.
        /// </summary>
        [NiceName("Can Update Password Information in the system",
            "Grants user ability to update the password for this email account in the system. <br /><br />" +
            "For example, suppose you grant Bob permission to use the office@mail.example email account. One day, John from IT changes the password for office@mail.example in <strong>Gmail</strong>. Bob tries sending emails in <strong>the system</strong> but it doesn't work anymore because the system has the <strong>old password</strong> still. If Bob can update the password information in the system then he can set it to the <strong>new password</strong> that John added in Gmail and once he does this, he can start sending emails from the system with this account again.")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        [BoolDisplay("Yes", "No", "unknown")]
        [NewValue(false)]
        public virtual bool CanChangePassword { get; set; }

        /// <summary>
        /// Created and Modified are required, disabled and set to the current time for new records,
        /// and both are listed in EditFormAdditionalDataFields.
        /// </summary>
        [IsRequired]
        [NiceName("Created")]
        [Sortable]
        [DataField]
        [DoNotEncode, Disabled]
        [NewValue(NewValue.SpecialValue.Now)]
        public virtual DateTime Created { get; set; }

        /// <summary>
        /// CreatedBy and ModifiedBy are nullable and have no NewValue, so a new record can start
        /// with no author set.
        /// </summary>
        [NiceName("Created By")]
        [Sortable]
        [DataField]
        [DoNotEncode, Disabled]
        public virtual Guid? CreatedBy { get; set; }

        [IsRequired]
        [NiceName("Modified")]
        [Sortable]
        [DataField]
        [DoNotEncode, Disabled]
        [NewValue(NewValue.SpecialValue.Now)]
        public virtual DateTime Modified { get; set; }

        [NiceName("Modified By")]
        [Sortable]
        [DataField]
        [DoNotEncode, Disabled]
        public virtual Guid? ModifiedBy { get; set; }

    }
}
