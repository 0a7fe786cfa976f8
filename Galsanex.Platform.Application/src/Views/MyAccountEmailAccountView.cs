/*
 * Defines the self-service screen where signed-in users see the email accounts open to them and
 * set each account's password. The Grid state fills the GRIDFORM layout from
 * UserJoinEmailAccount.App.GetCanChangePasswordForCurrentUser. Picking a row opens the Edit state,
 * which loads that account through EmailAccount.App.Get into the EDITFORM layout. On that form the
 * Save and SendTestEmail actions call the EmailAccount.App methods for setting the password and
 * sending a test message, and Close leaves the form. States, layouts, actions and fields find each
 * other by matching strings such as command codes, property names and DataFields entries, so
 * renaming any one of them means updating every string that points to it.
 */
using System;
using Galsanex.Common.Lib;
using Galsanex.Common.Admin.Views;
using System.Collections.Generic;
using Galsanex.Common.Lib.Application;

namespace Galsanex.Platform.Application.Views
{
    /// <summary>
    /// Each state, action and layout is a getter that builds a new configuration object on every
    /// read, so a caller or subclass that changes the returned object cannot affect later reads.
    /// </summary>
    public class MyAccountEmailAccountView : ViewConfiguration
    {
        /// <summary>
        /// Row key. Both layouts list it in DataFields, and the Edit state maps it to the
        /// PrimaryKeyID parameter, so a form without it cannot find the account to load or update.
        /// </summary>
        [DataField]
        public Guid EmailAccountID { get; set; }

        [DataField]
        [NiceName("Email Account Title")]
        public string Title { get; set; }

        [DataField]
        [NiceName("Email Address")]
        public string FromEmailAddress { get; set; }

        [DataField]
        [NiceName("Email Account Username")]
        public string Username { get; set; }

        /// <summary>
        /// Only the EDITFORM DataFields list this property, and only there is it drawn as a
        /// password input. The grid layout never carries it.
        /// </summary>
        [DataField]
        [NiceName("New Password")]
        public string NewPassword { get; set; }

        /// <summary>
        /// Entry state. Its LayoutCommand must equal GridForm's "GRIDFORM" so the rows returned by
        /// GetCanChangePasswordForCurrentUser are shown in that grid.
        /// </summary>
        public StateConfiguration Grid
        {
            get
            {
                return new StateConfiguration()
                {
                    Command = "GRID",
                    LayoutCommand = "GRIDFORM",
                    Label = LabelConfiguration.TextOnly("Email Accounts:  Set Passwords"),
                    Method = MethodConfiguration.MethodInvoke(typeof(UserJoinEmailAccount.App), "GetCanChangePasswordForCurrentUser")
                };
            }
        }

        /// <summary>
        /// Its label "Set Password and Test" is the link text the grid help text tells users to
        /// click, so a change to the label should be matched in that text.
        /// </summary>
        public StateConfiguration Edit
        {
            get
            {
                // Selection is required, and ParameterMapping passes the selected row's
                // EmailAccountID to EmailAccount.App.Get as PrimaryKeyID. Without a selected row
                // the state cannot open.
                return new StateConfiguration()
                {
                    Command = "EDIT",
                    LayoutCommand = "EDITFORM",
                    Label = LabelConfiguration.TextOnly("Set Password and Test"),
                    Method = MethodConfiguration.MethodInvoke(typeof(EmailAccount.App), "Get"),
                    ParameterMapping = new ParameterMap("EmailAccountID", "PrimaryKeyID"),
                    Selection = SelectionConfiguration.IsRequired()
                };
            }
        }

        /// <summary>
        /// EditForm places this action with FieldConfiguration.Button("SendTestEmail"), so the
        /// property name must stay equal to that string. The label is raw HTML holding an icon
        /// element and a line break.
        /// </summary>
        public ActionConfiguration SendTestEmail
        {
            get
            {
                return new ActionConfiguration()
                {
                    Command = "SENDTESTEMAIL",
                    Selection = SelectionConfiguration.IsRequiredAndAutoSelectFirst(),
                    Label = LabelConfiguration.TextOnly("<i class='icon-send'></i><br />Send Test Email"),
                    Method = MethodConfiguration.MethodInvoke(typeof(EmailAccount.App), "SendTestEmailFromMyAccount")
                };
            }
        }

        /// <summary>
        /// EditForm binds this action with Button("Save"). Like SendTestEmail it needs a selection
        /// and auto-selects the first record, so on the single-record edit form it acts on the
        /// loaded account.
        /// </summary>
        public ActionConfiguration Save
        {
            get
            {
                return new ActionConfiguration()
                {
                    Command = "SAVE",
                    Selection = SelectionConfiguration.IsRequiredAndAutoSelectFirst(),
                    Label = LabelConfiguration.TextAndIcon("Save New Password", "tw-icon-save"),
                    Method = MethodConfiguration.MethodInvoke(typeof(EmailAccount.App), "SetPasswordFromMyAccount")
                };
            }
        }

        /// <summary>
        /// Cancel-style action built by ActionLibrary, reached from EditForm's top toolbar through
        /// the name "Close".
        /// </summary>
        public ActionConfiguration Close
        {
            get
            {
                return ActionLibrary.Close("Close", "Cancel");
            }
        }

        /// <summary>
        /// Grid layout. The list shows Title, Username and FromEmailAddress, and the leading "Edit"
        /// column is named after the Edit state and has an empty header. EmailAccountID is in
        /// DataFields but has no visible column, so it travels with each row as the key.
        /// </summary>
        public LayoutConfiguration GridForm
        {
            get
            {
                // The first template is a short notice, and the second is a button that collapses
                // and expands a help panel with the id emailaccounthelpinportal. The data-target
                // on the button must keep matching the div id.
                return new FormConfiguration()
                {
                    LayoutCommand = "GRIDFORM",
                    DataFields = new List<string>() { "EmailAccountID", "Title", "FromEmailAddress", "Username"},
                    Items = new List<LayoutFieldConfiguration>()
                    {
                        FieldConfiguration.TemplateField("<p>Only certain kinds of staff members (e.g., teacher, associates, etc.) have the ability to send emails from this portal to students and their parents. If you do not see any email accounts listed below and you are a staff member who needs to send emails from this portal, then contact your school administrator to receive assistance setting up an email account. If you do see any email accounts listed below, then you may send emails from the portal with the email account(s) listed below; however, if you are having any trouble sending emails with the account(s) listed below, click on the help button below to view possible solutions."),
                        FieldConfiguration.TemplateField("<button class='btn btn-white btn-warning btn-bold' style='margin-bottom: 10px' data-toggle='collapse' data-target='#emailaccounthelpinportal'> <span class='icon-question-circle orange'></span> Click here if you're having trouble sending emails [+/-] <span class='icon-caret-down'></span></button><div class='tw-assessment-note alert alert-info collapse' id='emailaccounthelpinportal' style='height: auto; margin: 0px 0px 15px 15px; font-style: normal; float: left;'> <ul> <li style='margin-bottom: 5px; font-size: '> <span>Problem: I do not see any email accounts listed in the table below.</span> <ul> <li><em>Possible Reason(s):</em><br/> <ol> <li><strong>Only certain kinds of staff members (e.g., teacher, associates, etc.) have the ability to send emails from this portal to students and their parents.</strong><br/> <br/> If you do not see any email accounts listed below and you are a staff member who needs to send emails from this portal, then contact your school administrator to receive assistance setting up an email account.<br/><br/></li></ol> </li></ul> </li><li style='margin-bottom: 5px;'> <span>Problem: You have an email account listed below but are having trouble sending emails with that account.</span> <ul> <li><em>Possible Reason(s):</em><br/> <ol> <li><strong>An administrator configured your email account but entered a temporary fake password that does not match the actual password you use when you log in to that email account outside of JalmeVo. Keep in mind, JalmeVo is not an email provider, it merely acts like other email programs such as Outlook and Thunderbird that permit you to use an existing email account to send and receive emails in the program. Just as you must configure those programs by entering in your username, password, mail server address, etc. for an existing email account before you can send/receive emails in the program, so too must you configure JalmeVo before you can send emails from this portal. Luckily, if you see an email account already listed in the table below, that means an administrator at your school already completed most (if not all) of the configuration for you. Often, however, for security reasons (since only you should know the password to your account) they are unable to configure the password for the email account; instead, they leave it up to you to do so.</strong><br/> <br/> To configure your password, click on the 'Set Password and Test' link below for the email account you are having trouble with. Enter the current password you use when you log in to the email account outside of JalmeVo; the password must match exactly what you normally use. For example, if you normally check your email on gmail.com and you use a password like 'MyPassForGmail' then you must use that exact same password 'MyPassForGmail' here.<br/><br/></li><li><strong>You have changed your email account password on your mail server, but have not updated it in JalmeVo. This is a similar issue to the issue immediatly above and has the exact same solution.</strong><br/> <br/> To configure your password, click on the 'Set Password and Test' link below for the email account you are having trouble with. Enter the current password you use when you log in to the email account outside of JalmeVo; the password must match exactly what you normally use. For example, if you normally check your email on gmail.com and you use a password like 'MyPassForGmail' then you must use that exact same password 'MyPassForGmail' here.<br/><br/></li><li><strong>You are using Gmail as your mail server and have not turned on 'Access for Less Secure Apps.' Most schools nowadays rely on Google apps to host their school's email accounts. Note: don't be confused, your school may very well be using Google apps even if all your email accounts are using a custom domain like @myschooldomain.com rather than @gmail.com. If your school is using Google apps to serve your email, then you may need to add extra permissions for each email account you want to set up to use in JalmeVo. Follow the instructions below to learn how to do this.</strong><br/> <br/> <ol> <li>Go directly to gmail.com and log in to the email account you are attempting to configure before you do anything further in JalmeVo.</li><li>Then, go to the following website and once you are there, <strong>look at the top right corner of the screen and make sure the account you are logged into is the account you are trying to set up in JalmeVo</strong>: <a href='https://www.google.com/settings/security/lesssecureapps' target='_blank'>Click here to adjust your Google apps settings</a></li><li>Now, agree to Google's request for extra permissions (click 'Turn On') like this: <p><img src='https://s3.amazonaws.com/JalmeVo/Assets/Help/email_help_3.png' border='0'></p></li></ol> </li></ol> </li></ul> </li></ul></div>"),
                        FieldConfiguration.TemplateField("<p style='font-weight: bold;'>List of Email Accounts Available For You To Use in the Portal</p>"),
                        new GridConfiguration() 
                        {
                            ColumnSetup = new List<GridColumnConfiguration>()
                            {
                                GridColumnConfiguration.Simple("Edit", 100, ""),
                                GridColumnConfiguration.Simple("Title", 300),
                                GridColumnConfiguration.Simple("Username", 300), 
                                GridColumnConfiguration.Simple("FromEmailAddress", 300)                           
                            }
                        }
                    }
                };
            }
        }

        /// <summary>
        /// Single-account form. Title, FromEmailAddress and Username are drawn through {{...}}
        /// templates as display text, so NewPassword is the only field the user can enter.
        /// </summary>
        public LayoutConfiguration EditForm
        {
            get
            {
                // IgnoreDirty is set, and the only input is the new password. Close sits in the
                // top toolbar, while Save and SendTestEmail are drawn inline as buttons, with the
                // test button placed after a template label.
                return new FormConfiguration()
                {
                    LayoutCommand = "EDITFORM",
                    DataFields = new List<string>() { "EmailAccountID", "FromEmailAddress", "Title", "Username", "NewPassword"},
                    IgnoreDirty = true,
                    EmptyDatasetText = "None to display.",
                    TopToolbar = new List<ToolbarItemConfiguration>() {
                        ToolbarItemConfiguration.Action("Close") 
                    },
                    Items = new List<LayoutFieldConfiguration>()
                    {
                        FieldConfiguration.Auto("Title").WithTemplate("{{Title}}"),
                        FieldConfiguration.Auto("FromEmailAddress").WithTemplate("{{FromEmailAddress}}"), 
                        FieldConfiguration.Auto("Username").WithTemplate("{{Username}}"), 
                        FieldConfiguration.Password("NewPassword"),
                        FieldConfiguration.Button("Save").WithCssClass("col-12-sm"),
                        FieldConfiguration.TemplateField("<div style='clear: left; margin-top: 20px;'><label class='tw-control-label control-label'>Send a test email to this account</label></div>"),
                        FieldConfiguration.Button("SendTestEmail").WithCssClass("btn-primary").WithWrapperCssClass("btn-primary")
                    }
                };
            }
        }
    }
}
