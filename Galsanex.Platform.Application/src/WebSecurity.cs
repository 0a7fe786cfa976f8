/*
 * Provides forms sign-in and sign-out, username reminders, self-service signup and a password
 * policy check on top of ASP.NET Membership and FormsAuthentication. Login checks the fields,
 * validates the credentials, runs CheckForInvalidPassword, which throws InvalidPasswordException
 * before the auth cookie is set, and logs the sign-in. GetInvalidPasswordResult runs the same
 * check but turns that exception into a message with a reset link. Signup looks up the email: an
 * unknown address gets a new person and an invitation, a known person without a user gets an
 * invitation, and one with a user gets a username reminder. Signup and new-person creation each
 * run in a read-committed transaction that completes only on a successful result.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using Galsanex.Common.Lib;
using Galsanex.Common.Lib.Validation;

namespace Galsanex.Platform.Application
{
    /// <summary>
    /// Stateless helpers; every method works through Membership, FormsAuthentication and the App
    /// classes it calls.
    /// </summary>
    public static class WebSecurity
    {

        /// <summary>
        /// Returns field errors for blank input or wrong credentials. A password that fails the
        /// policy does not come back as a result; the InvalidPasswordException leaves this method
        /// instead.
        /// </summary>
        public static ValidationResultCollection Login( string Username, string Password )
        {
            ValidationResultCollection result = ValidationResultCollection.Success;
            // Both fields are checked before returning, so blanks in both give two errors.
            if ( String.IsNullOrEmpty( Username ) )
                result.AddResult( ValidationResult.InvalidField( "Username", "Please provide a username." ) );
            if ( String.IsNullOrEmpty( Password ) )
                result.AddResult( ValidationResult.InvalidField( "Password", "Please provide a password." ) );

            if ( result.WasSuccessful )
            {
                // Membership is asked only when both fields are present.
                if ( System.Web.Security.Membership.ValidateUser( Username, Password ) )
                {
                    //throws exception if invalid
                    CheckForInvalidPassword( Username, Password );

                    // false makes a session cookie rather than a persistent one.
                    System.Web.Security.FormsAuthentication.SetAuthCookie( Username, false );
                }
                else
                {
                    // The credentials error is attached to the Username field, not to Password.
                    result.AddResult( ValidationResult.InvalidField( "Username", "The username and password provided were incorrect, please try again." ) );
                }
            }


            // Braces are doubled so string.Format prints them literally: "bob" is logged as {
            // "Username": "bob" }.
            if( result.WasSuccessful ) 
                ActivityLog.App.LogInsideValidHttpContext(
                    "Login", 
                    string.Format("{{ \"Username\": \"{0}\" }}", Username),
                    null
                );

            return result;
        }

        /// <summary>
        /// Emails the username or usernames linked to an address; an unknown address, or a single
        /// match with no Membership user, returns an exception result without sending anything.
        /// </summary>
        public static ValidationResultCollection SendUsername( string email )
        {
            ValidationResultCollection results = ValidationResultCollection.Success;

            // Users are matched by email, so one address can lead to several accounts.
            List<User.Full> ul = User.App.GetByEmail( email );

            if ( ul != null && ul.Count > 0 )
            {
                string usernames = "";
                string msg = "";

                if ( ul.Count == 1 )
                {
                    // The person record's UserID is looked up in Membership to get the login name.
                    var u = System.Web.Security.Membership.GetUser( ul.FirstOrDefault().UserID );
                    if ( u == null )
                        return ValidationResultCollection.CreateException( "The email provided does not match any known users!  Please contact your school for further support." );

                    msg = string.Format( "The username you requested is: {0}", u.UserName );
                    usernames = u.UserName;
                }
                else
                {
                    // Builds an HTML list; Membership misses are skipped, so the list can hold
                    // fewer names than ul.
                    msg = "More than user was found using this email:<br/><br/><ul>";

                    // usernames ends with a trailing ", " and is only used in the log text passed
                    // to SendEndUserEmail.
                    foreach ( var user in ul )
                    {
                        var u = System.Web.Security.Membership.GetUser( user.UserID );
                        if ( u != null )
                        {
                            usernames += u.UserName + ", ";
                            msg += string.Format( "<li>Found username: {0}</li>", u.UserName );
                        }
                    }

                    msg += "</ul>";
                }

                // The body is sent as HTML, and the formatted string is the log note kept with the
                // send.
                results += EmailAccount.App.SendEndUserEmail(
                    email,
                    "Information Request",
                    msg,
                    true,
                    string.Format("Username Request for {0}. Sent usernames: {1}. ", email, usernames),
                    false, false
                );

                // The success message is only set if the email was sent without error.
                if( results.WasSuccessful )
                    results.Message = "Your username has been sent to the email you provided.";
            }
            else
            {
                results = ValidationResultCollection.CreateException( "The email provided does not match any known users!  Please contact your school for further support." );
            }

            return results;
        }

        /// <summary>
        /// All three fields must be non-empty before any lookup; the outcome message or error comes
        /// back in the result collection.
        /// </summary>
        public static ValidationResultCollection Signup( string Firstname, string Lastname, string Email, bool IsLeads )
        {
            ValidationResultCollection results = ValidationResultCollection.Success;

            // This scope wraps the whole signup, including the inner transaction in
            // CreateFullSignupAndSendInvitation.
            using ( var trans = TransactionHelper.NewReadCommitted() )
            {
                if ( String.IsNullOrEmpty( Firstname ) )
                    results.AddResult( "Firstname", "Please provide your first name." );
                if ( String.IsNullOrEmpty( Lastname ) )
                    results.AddResult( "Lastname", "Please provide your last name." );
                if ( String.IsNullOrEmpty( Email ) )
                    results.AddResult( "EmailAddress", "Please provide your email address." );

                // Returns early, leaving the scope uncompleted, which is harmless since nothing
                // has been written yet.
                if ( !results.WasSuccessful )
                    return results;

                // Returns the email-address rows that match; ParentID on each row is read as the
                // owning PersonID below.
                var found = EmailAddress.App.Get( Email );

                //PERSON DOES NOT EXIST
                if ( found == null || found.Count == 0 )
                {
                    results += CreateFullSignupAndSendInvitation( Firstname, Lastname, Email, IsLeads );

                    if ( results.WasSuccessful )
                    {
                        results.Message = $"A signup link has been sent to email address {Email}.  Please follow instructions in the email to complete signup process.";
                    }
                }
                //PERSON EXISTS
                else
                {
                    // Collects each distinct person once, since several rows may point to the same
                    // person; ids Person.App.Get cannot load are left out.
                    List<Person> ppl = new List<Person>();

                    foreach ( var join in found )
                    {
                        if ( ppl.Where( x => x.PersonID == join.ParentID ).Count() > 0 )
                            continue; //Person already loaded

                        var p = Person.App.Get( join.ParentID );
                        if ( p != null )
                        {
                            ppl.Add( p );
                        }
                    }

                    // Lower-cased once so the name match below ignores case.
                    var fn = Firstname.ToLower();
                    var ln = Lastname.ToLower();

                    // A single email row picks its person whatever the name; with several rows the
                    // first person whose first and last names both match is taken. If no person
                    // loads, person is null and the multiple-people message follows.
                    var person = found.Count == 1 ? ppl.FirstOrDefault() 
                        : ppl.Where( x => ( ( x.Firstname ?? "" ).ToLower() == fn && ( x.Lastname ?? "" ).ToLower() == ln )
                                        ).FirstOrDefault();

                    if ( person != null )
                    {
                        // A null or empty page of users means the person has no login yet.
                        var users = User.App.GetByPersonID( person.PersonID, null ).PagedData;
                        if ( users == null || users.Count == 0 )
                        {
                            //Person Exists, but no user so send invitation
                            results += SendInvitation( person.PersonID, IsLeads, found.First().Email );
                            if ( results.WasSuccessful )
                            {
                                results.Message = $"A signup link has been sent to email address {Email}.  Please follow instructions in the email to complete signup process.";
                            }
                        }
                        else
                        {
                            //Person exists, and has a user so send username
                            results += SendUsername( Email );
                            if ( results.WasSuccessful )
                            {
                                results.Message = $"A user already exists for this person with the email address: {Email}.  You username has been emailed to you.";
                            }
                        }
                    }
                    else
                    {
                        //More than one person found with that email, and none exactly match the name they provided
                        results.AddResult( "", "There are multiple people linked to this email address but none exactly match the name provided.  Please contact your school to receive an invite" );
                    }
                }

                // Completes only if every step succeeded, so a failed send undoes the work done in
                // this scope.
                if ( results.WasSuccessful )
                    trans.Complete();
            }

            return results;
        }

        /// <summary>
        /// OverrideEmail lets the invitation go to the email address the person was found by;
        /// CreateFullSignupAndSendInvitation passes null.
        /// </summary>
        private static ValidationResultCollection SendInvitation( Guid PersonID, bool IsLeads, string OverrideEmail )
        {
            var people = new List<Guid> { PersonID };
            // The sending account must be configured; without it this throws rather than returning
            // a result.
            var email_id = Galsanex.Platform.Application.ClientSettings.EndUserNotificationEmailAccountID.GetValue();
            if ( !email_id.HasValue )
                throw new Exception( "The End User Notification Email Account is not set, so I cannot send emails! Please email technical support." );

            var template_id = Galsanex.Platform.Application.ClientSettings.PortalSignupLinkTemplateID.GetValue();
            // For leads the lead template wins when set; otherwise the portal template is kept.
            if ( IsLeads )
            {
                template_id = Galsanex.Platform.Application.ClientSettings.LeadSignupLinkTemplateID.GetValue() ?? template_id;
            }

            var company = Galsanex.Platform.Application.ClientSettings.CompanyName.GetValue();
            // Template text is used when a template id is set; otherwise a built-in message naming
            // the company.
            var body = template_id.HasValue ? Template.App.GetText( template_id.Value ) : $"Thank you for your interest in {company}. Please follow the link below to create a user account and access our school portal where you can track your inquiry as well as use other admission tools:";

            var subject = $"{company} Invites You to Our Inquiry and School Portal";

            // Creates a signup code for each person in the list and emails it with this subject
            // and body.
            return PersonUserCode.App.GenerateCodesAndSendFor( people, email_id.Value, subject, body, false, IsLeads, OverrideEmail );
        }

        /// <summary>
        /// Creates the person, links the email to them, then sends the invitation, stopping at the
        /// first failed step.
        /// </summary>
        private static ValidationResultCollection CreateFullSignupAndSendInvitation( string Firstname, string Lastname, string Email, bool IsLeads )
        {
            ValidationResultCollection results = ValidationResultCollection.Success;

            using ( var trans = TransactionHelper.NewReadCommitted() )
            {
                var person = Person.App.New();
                person.Firstname = Firstname;
                person.Lastname = Lastname;
                results += Person.App.Update( person );

                // The PersonID is assigned only after a successful Update, so the email link waits
                // for it.
                if ( results.WasSuccessful )
                {
                    // Links the email address to the new person through the person's system class
                    // id.
                    results += EmailAddress.App.AddTo( Email, person.PersonID, person.GetSystemClassId(), true );
                    if ( results.WasSuccessful )
                    {
                        results += SendInvitation( person.PersonID, IsLeads, null );
                    }
                }

                if ( results.WasSuccessful )
                {
                    trans.Complete();
                }
            }

            return results;
        }

        /// <summary>
        /// Returns Success when the password passes, or a result holding an exception whose HTML
        /// message gives the reasons and a reset link.
        /// </summary>
        public static ValidationResultCollection GetInvalidPasswordResult( string Username, string Password )
        {
            ValidationResultCollection result = ValidationResultCollection.Success;

            try
            {
                CheckForInvalidPassword( Username, Password );
            }
            catch ( InvalidPasswordException exc )
            {
                //return result message the user needs to take action
                var reset_url = Galsanex.Platform.Application.ClientSettings.ResetPasswordUrl.GetValue();
                if ( string.IsNullOrEmpty( reset_url ) )
                    throw new Exception( "The ResetPasswordUrl has not been set, please contact tech support!" );

                // Creates a ticket holding the username; its id is the id query value in the reset
                // link.
                var id = Galsanex.Common.Lib.Tickets.TicketOffice.New( new ParameterDictionary( "Username", Username ), 60 );

                var errMessage = $"Please follow the link below to reset your password:<br/><br /><a href=\"{reset_url}?id={id.ToString()}\">Reset Password</a>";

                var message = $"Due to a new and more secure password policy,<br />your password must be reset because:<br /><strong>{exc.Message}</strong><br />{errMessage}";
                // The message goes in as an Exception, so it shows as an error rather than a field
                // result.
                result.Add( new Exception(message) );
            }

            return result;
        }

        /// <summary>
        /// Fragments matched as substrings of the lower-cased password, so "Password1" fails on
        /// "passw".
        /// </summary>
        private static readonly string[] _BadPasswordParts = new string[] { "passw", "p@ssw", "school", "admin", "letmein", "report", "teacher", "qwerty", "jalmevo", "trust",
                                                                    "123", "321", "456", "111", "222", "333", "444", "555", "666", "777", "888", "999", "000", "jesus" };
        /// <summary>
        /// Collects every failed rule into one HTML string and throws InvalidPasswordException with
        /// it, or returns normally if none failed.
        /// </summary>
        public static void CheckForInvalidPassword( string Username, string Password )
        {
            var badreturn = "";
            // The minimum length comes from the configured Membership provider.
            var minChars = System.Web.Security.Membership.MinRequiredPasswordLength;

            if ( Password.Length < minChars )
                badreturn += $"Passwords must contain at least {minChars} characters.<br/>";

            // Only users with admin access go on to the checks below; for others the method
            // returns here, so a too-short password does not throw.
            if ( !Common.Lib.PermissionHelper.HasAdminAccess( Username ) )
                return;

            //LOWERCASE COMPETE PASSWORD
            Password = ( Password ?? "" ).ToLower();

            // Each fragment found adds its own line, so one password can list several.
            foreach ( var bp in _BadPasswordParts )
            {
                if ( Password.Contains( bp ) )
                {
                    badreturn += $"Passwords cannot contain: <b>{bp}</b>.<br />This phrase or combination of letters is too common<br />and insecure.<br/>";
                }
            }

            // Example: user "jdoe" with password "JDoe2024!" fails, since both sides are
            // lower-cased.
            if ( Password.Contains( Username.ToLower() ) )
                badreturn += $"Passwords cannot contain your username!";

            //FIRST AND LAST NAME CHECK (has to contain no parts of first or last...lower case comparison)
            var u = System.Web.Security.Membership.GetUser( Username );

            // Name checks need the Membership user and its linked person; without either, only the
            // checks above apply.
            if ( u != null )
            {
                // ProviderUserKey is turned to a string to find the person linked to the login.
                var p = Person.App.GetByUserID( Convert.ToString( u.ProviderUserKey ) );

                if ( p != null )
                {
                    // badwords keeps one message per name, so a surname shared by the user and a
                    // relative is reported once.
                    List<String> badwords = new List<string>();
                    //CHECK USERS FIRST AND LAST (comparison will all be lowercase)
                    var fn = ( p.Firstname ?? "" ).ToLower();
                    var ln = ( p.Lastname ?? "" ).ToLower();
                    if ( !string.IsNullOrEmpty( fn ) && Password.Contains( fn ) && !badwords.Contains( fn ) )
                    {
                        badwords.Add( fn );
                        badreturn += $"Cannot contain your first name: {fn}<br/>";
                    }
                    if ( !string.IsNullOrEmpty( ln ) && Password.Contains( ln ) && !badwords.Contains( ln ) )
                    {
                        badwords.Add( ln );
                        badreturn += $"Cannot contain your last name: {ln}<br/>";
                    }
                    //CHECK RELATIONS FIRST AND LAST
                    var otherpeeps = PersonJoin.App.GetListBothSides( p.PersonID );
                    if ( otherpeeps != null && otherpeeps.Count > 0 )
                    {
                        foreach ( var person in otherpeeps )
                        {
                            var fn_left = ( person.PersonFirstname ?? "" ).ToLower();
                            var ln_left = ( person.PersonLastname ?? "" ).ToLower();
                            var fn_right = ( person.OtherPersonFirstname ?? "" ).ToLower();
                            var ln_right = ( person.OtherPersonLastname ?? "" ).ToLower();
                            // Empty names are skipped, since every string contains the empty
                            // string.
                            if ( !string.IsNullOrEmpty( fn_left ) && Password.Contains( fn_left ) && !badwords.Contains( fn_left ) )
                            {
                                badwords.Add( fn_left );
                                badreturn += $"Cannot contain related person first name: {fn_left}<br/>";
                            }
                            if ( !string.IsNullOrEmpty( ln_left ) && Password.Contains( ln_left ) && !badwords.Contains( ln_left ) )
                            {
                                badwords.Add( ln_left );
                                badreturn += $"Cannot contain related person last name: {ln_left}<br/>";
                            }
                            if ( !string.IsNullOrEmpty( fn_right ) && Password.Contains( fn_right ) && !badwords.Contains( fn_right ) )
                            {
                                badwords.Add( fn_right );
                                badreturn += $"Cannot contain related person first name: {fn_right}<br/>";
                            }
                            if ( !string.IsNullOrEmpty( ln_right ) && Password.Contains( ln_right ) && !badwords.Contains( ln_right ) )
                            {
                                badwords.Add( ln_right );
                                badreturn += $"Cannot contain related person last name: {ln_right}<br/>";
                            }
                        }
                    }
                }
            }

            //return bad stuff
            if ( !string.IsNullOrEmpty( badreturn ) )
            {
                // Login lets this exception pass to its caller; GetInvalidPasswordResult catches
                // it.
                throw new InvalidPasswordException( badreturn );
            }
        }

        /// <summary>
        /// Always reports success; the log entry is written after the forms cookie is cleared.
        /// </summary>
        public static ValidationResultCollection Logout()
        {
            // Read before SignOut so the log entry has the name the request started with.
            var username = PermissionHelper.CurrentUserName;
            System.Web.Security.FormsAuthentication.SignOut();

            ActivityLog.App.LogInsideValidHttpContext(
                "Logout",
                string.Format("{{ \"Username\": \"{0}\" }}", username),
                null
            );

            return ValidationResultCollection.Success;
        }
    }
}
