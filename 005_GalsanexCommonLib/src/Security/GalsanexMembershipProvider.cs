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
        /// Forwards unchanged to SqlMembershipProvider.
        /// </summary>
        public override MembershipUser GetUser(object providerUserKey, bool userIsOnline)
        {
            return base.GetUser(providerUserKey, userIsOnline);
        }
    }
}
