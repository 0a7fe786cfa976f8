using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using System.Web.Security;

namespace Galsanex.Common.Lib.Security
{
    public class GalsanexMembershipProvider : SqlMembershipProvider
    {
        /// <summary>
        /// Rejects usernames containing anything other than letters, digits or - . _ @ by throwing
        /// before the base provider runs; Char.IsLetter also accepts non-Latin letters. A null
        /// username skips this check.
        /// </summary>
        public override MembershipUser CreateUser(string username,
            string password, string email,
            string passwordQuestion, string passwordAnswer,
            bool isApproved, object providerUserKey,
            out MembershipCreateStatus status)
        {
            if (username != null)
            {
                List<Char> allowed_symbols = new List<char>() { '-', '.', '_', '@' };
                foreach (char c in username)
                {
                    bool char_is_letter = Char.IsLetter(c);
                    bool char_is_digit = Char.IsDigit(c);
                    bool char_is_allowed_symbol = allowed_symbols.Contains(c);
                    if (!char_is_letter && !char_is_digit && !char_is_allowed_symbol)
                        throw new Exception("The username can only contain alphanumeric characters or -.@_.  Please try another username.");
                }
            }

            return base.CreateUser(username, password, email, passwordQuestion, passwordAnswer, isApproved, providerUserKey, out status);
        }


        /// <summary>
        /// Resets without an answer where none is required (requiresQuestionAndAnswer="false"): an empty
        /// answer, which .NET's SqlMembershipProvider treats as none, because Mono's hashes the answer it is
        /// given and throws on a null one (MembershipUser.ResetPassword()).
        /// </summary>
        public override string ResetPassword(string username, string answer)
        {
            return base.ResetPassword(username, answer ?? (RequiresQuestionAndAnswer ? null : ""));
        }

        /// <summary>
        /// The base provider's generated password, drawn again while it holds a comma: a reset password is
        /// the old password of the ChangePassword that follows it, and Mono's provider refuses a password
        /// parameter with a comma ("invalid format for oldPassword").
        /// </summary>
        public override string GeneratePassword()
        {
            string password;
            do password = base.GeneratePassword(); while (password.IndexOf(',') >= 0);
            return password;
        }

        /// <summary>
        /// Forwards unchanged to SqlMembershipProvider.
        /// </summary>
        public override MembershipUser GetUser(object providerUserKey, bool userIsOnline)
        {
            return base.GetUser(providerUserKey, userIsOnline);
        }
    }
}
