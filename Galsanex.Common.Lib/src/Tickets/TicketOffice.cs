/*
 * Issues short-lived tickets that carry a ParameterDictionary between requests, stored in the
 * ASP.NET application cache under the ticket's Guid. New records the signed-in user at issue time
 * and sets an absolute expiry. Redeem hands the payload back only to that same user unless told to
 * ignore the user, and removes the ticket so it works once unless told to keep it. Every cache
 * method needs HttpContext.Current and throws HttpContextIsRequired without it.
 * GenerateReferenceNumber is separate and makes random letter codes.
 */
using System;
using System.Web.Caching;
using System.Web;
using Galsanex.Common.Lib;
using System.Web.Security;

namespace Galsanex.Common.Lib.Tickets
{
    public static class TicketOffice
    {
        /// <summary>
        /// Holds the payload and the issuing user. TicketID is a fresh Guid per instance, so every
        /// ticket gets its own cache key.
        /// </summary>
        private class Ticket
        {
            public readonly Guid? UserID = null;
            public readonly Guid TicketID = Guid.NewGuid();
            public ParameterDictionary Payload = null;

            public Ticket( ParameterDictionary Payload)
            {
                this.Payload = Payload;
                this.UserID = null;
                // Any failure looking up the user is swallowed and leaves UserID null, which lets
                // any caller redeem the ticket.
                try
                {
                    MembershipUser user = PermissionHelper.GetUser();
                    if (user != null)
                        UserID = (Guid)user.ProviderUserKey;
                }
                catch 
                {
                    //do nothing
                }
            }
        }

        /// <summary>
        /// Every method stores and finds tickets through this key: the Guid as lowercase hyphenated
        /// text.
        /// </summary>
        public static string CacheKey(Guid TicketID)
        {
            return TicketID.ToString().ToLower();
        }

        public static Guid New(ParameterDictionary Payload)
        {
            // The default lifetime is five minutes.
            return New(Payload, 5);
        }

        public static Guid New(ParameterDictionary Payload, int MinutesUntilExpires)
        {
            HttpContext context = HttpContext.Current;
            if(context == null)
                throw new HttpContextIsRequired();

            Ticket t = new Ticket(Payload);
            // The expiry is absolute with no sliding window, so reading or checking the ticket
            // never extends its life.
            context.Cache.Add (
                CacheKey(t.TicketID),
                t,
                null,
                DateTime.Now.AddMinutes(MinutesUntilExpires),
                System.Web.Caching.Cache.NoSlidingExpiration,
                CacheItemPriority.Normal,
                null);

            return t.TicketID;
        }

        public static ParameterDictionary Redeem(Guid TicketID)
        {
            // By default the user must match and the ticket is removed on success.
            return Redeem(TicketID, false);
        }

        public static ParameterDictionary Redeem(Guid TicketID, bool IgnoreUser)
        {
            return Redeem(TicketID, IgnoreUser, false);
        }

        /// <summary>
        /// Only checks presence: it neither compares the user nor removes the ticket, so a later
        /// Redeem can still return null.
        /// </summary>
        public static bool TicketIsValid(Guid TicketID)
        {
            HttpContext context = HttpContext.Current;
            if (context == null)
                throw new HttpContextIsRequired();

            Ticket t = context.Cache[CacheKey(TicketID)] as Ticket;
            return t != null;
        }


        public static ParameterDictionary Redeem(Guid TicketID, bool IgnoreUser, bool DontRemoveTicket)
        {
            HttpContext context = HttpContext.Current;
            if (context == null)
                throw new HttpContextIsRequired();

            string CachedKey = CacheKey(TicketID);
            object cached_object = context.Cache[CachedKey];
            Ticket t = cached_object as Ticket;
            // Any other object stored under the key is raised as an error rather than treated as a
            // missing ticket.
            if(cached_object != null && t == null)
                throw new Exception("Unable to cast Ticket as a Ticket!!  It's type is " + cached_object.GetType()?.ToString() + " and its to string: " + cached_object.ToString());
            if (t != null)
            {
                // A ticket made with no signed-in user (a password reset link) is not tied to a
                // user; MyAccountView's reset signs out whoever redeems it.
                if (!IgnoreUser && t.UserID != null)
                {
                    Guid? currentUserID = null;
                    try
                    {
                        MembershipUser user = PermissionHelper.GetUser();
                        if (user != null)
                            currentUserID = (Guid)user.ProviderUserKey;
                    }
                    catch
                    {
                        //do nothing
                    }
                    // A signed-out caller or a different user gets null. The ticket stays in the
                    // cache, because this return comes before the removal.
                    if (currentUserID != t.UserID)
                        return null;
                }

                // Removal makes the ticket single-use; with DontRemoveTicket it can be redeemed
                // again until it expires.
                if (!DontRemoveTicket)
                    context.Cache.Remove(CachedKey);

                // A null payload comes back as an empty dictionary, so a null result from Redeem
                // always means the ticket was missing, expired or refused.
                return t.Payload ?? new ParameterDictionary();
            }
            else
                return null;
        }

 #region ReferenceCode

        /// <summary>
        /// Builds a 10-letter code, retrying until its lowercase form contains none of a fixed list
        /// of blocked substrings.
        /// </summary>
        public static string GenerateReferenceNumber()
        {
            //Get a code we're not ashamed to google. The listed words may need to be expanded.
            int count = 0;
            string word = "";
            bool inappropriate;
            do
            {
                count++;
                Random r = new Random();
                word = "";
                for (int i = 0; i < 10; i++)
                {
                    // 65 is 'A' and 97 is 'a'. The letter offset comes from Next(0, 25), which
                    // yields 0 to 24, so an offset of 2 with 97 gives 'c'.
                    int lowercase_or_uppercase = r.Next(0, 2) == 0 ? 65 : 97;
                    int letter = r.Next(0, 25);
                    word += ((char)(lowercase_or_uppercase + letter)).ToString();
                }
                string temp = word.ToLower();
                if (!temp.Contains("fuck") && !temp.Contains("shit") && !temp.Contains("unt") && !temp.Contains("uss") && !temp.Contains("ass") && !temp.Contains("itch"))
                {
                    inappropriate = false;
                    break;
                }
                else
                {
                    inappropriate = true;
                }
            } while (inappropriate);

            return word;
        }

 #endregion ReferenceCode
    }
}
