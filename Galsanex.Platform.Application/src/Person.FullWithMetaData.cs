/*
 * Finds people by tag, by linked user row or by the current membership user, gathers a person's
 * default contact details, and builds Person.Full views for public, edit, admin quick-view and
 * custom-form display. Most lookups end in GetByUserID, which maps a user key to a PersonID and
 * then calls GetFull. GetFullWithMetaData loads a student's stored custom-form values and adds the
 * form groups that client settings assign to teachers or guardians. It then expands each group
 * into items and rewrites each item's title and value into HTML or text by type, tracking a flag
 * for horizontal table sections. Finally it strips discount_code items.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using Galsanex.Common.Admin;
using Galsanex.Common.Admin.Views;
using Galsanex.Common.Excel.Lib;
using Galsanex.Common.Lib;
using Galsanex.Common.Lib.Application;
using Galsanex.Common.Lib.Validation;
using Galsanex.Platform.Application.Data;

namespace Galsanex.Platform.Application
{
    public partial class Person : GalsanexPlatformObject<Person, tw_Person>, IEmailable, IFilterable, IFilterQualifier, IInvoiceOwner, IParentFinderTitleExpression<tw_Person>, ITaskable, ITitleExpression<tw_Person>
    {
        public partial class App : GalsanexCrudApplicationLogic<Person, tw_Person, Person.Full, Guid, Person.App>
        {
            /// <summary>
            /// This function retrieves people who contain a set of tags
            /// </summary>
            /// <param name="taglist"></param>
            /// <returns></returns>
            public static List<Person.Full> GetTagged(string taglist)
            {
                // Stays null, not an empty list, when no tag string is given.
                List<Person.Full> result;
                if (string.IsNullOrEmpty(taglist))
                {
                    result = null;
                }
                else
                {
                    // A person qualifies when at least one of the listed tag names is joined to it
                    // through a TagJoin row whose ParentID is the PersonID; it does not need every
                    // tag.
                    List<string> tags = Tag.App.ConvertTagStringToList(taglist);

                    using (PlatformDataContext ctx = Person.NewDataContext)
                    {
                         // ToList runs the query inside the using block, so the rows are read
                         // before the data context is disposed.
                         result = ctx.tw_Persons.Where(p =>

                             (

                             ctx.tw_Tags.Join(ctx.tw_TagJoins, t => t.TagID, tj => tj.TagID, (t, tj) => new { t, tj }).Where(h => tags.Contains(h.t.Name) && h.tj.ParentID == p.PersonID).Select(h => h.tj).Count() > 0 )


                             ).

                             Select(
                             p => new Person.Full(p)
                             ).ToList();

                    }
                }
                return result;
            }
            
            /// <summary>
            /// The person linked to the User row keyed by the membership user key, or null.
            /// </summary>
            public static Person.Full GetByUserID(string UserID)
            {
                // The Guid constructor throws on a null string or one that is not in a Guid
                // format.
                Guid userID = new Guid(UserID);
                // The projection to Guid? makes FirstOrDefault yield null when no User row
                // matches, rather than Guid.Empty.
                Guid? personID;
                using (var dc = Person.NewDataContext)
                    personID = dc.tw_Users.Where(u => u.UserID == userID).Select(u => (Guid?)u.PersonID).FirstOrDefault();
                // The data context is already disposed here, and GetFull does its own loading by
                // PersonID.
                return personID == null ? null : GetFull(personID.Value);
            }

            /// <summary>
            /// The person's default address, email, phone number and default billing address
            /// (each null when the person has none).
            /// </summary>
            public static void GetDefaults(Guid PersonID, out Address DefaultAddress, out EmailAddress DefaultEmail, out PhoneNumber DefaultPhone, out Address DefaultBillingAddress)
            {
                // Address and email defaults are read directly by parent, while phone and billing
                // address go through their join rows and are then loaded by ID.
                DefaultAddress = Address.App.GetDefaultForParent(PersonID);
                DefaultEmail = EmailAddress.App.GetDefaultForParent(PersonID);
                var phoneJoin = PhoneNumberJoin.App.GetDefaultForParent(PersonID);
                // A person with no default phone join gets a null phone instead of a lookup with a
                // missing ID.
                DefaultPhone = phoneJoin == null ? null : PhoneNumber.App.Get(phoneJoin.PhoneNumberID);
                var billingJoin = AddressJoin.App.GetDefaultBillingFor(PersonID);
                DefaultBillingAddress = billingJoin == null ? null : Address.App.Get(billingJoin.AddressID);
            }

            /// <summary>
            /// Returns the Person record of the logged-in user, or null if no user is logged in
            /// </summary>
            /// <returns></returns>
            public static Person GetLoggedInPerson()
            {
                // The membership provider key is passed as a string to GetByUserID, which parses
                // it back into a Guid.
                System.Web.Security.MembershipUser user = PermissionHelper.GetUser();


                if (user == null || string.IsNullOrEmpty(user.ProviderUserKey.ToString()))
                    return null;
                // The Person.Full result is returned through the base Person type.
                Person.Full person = Person.App.GetByUserID(user.ProviderUserKey.ToString());

                return person;
            }
    
            public static Person GetLoggedInPersonIfPortal()
            {
                // Outside portal pages this returns null even when a user is logged in.
                if (PermissionHelper.PageIsPortal)
                {
                    System.Web.Security.MembershipUser user = PermissionHelper.GetUser();
                    
                    if (user == null || string.IsNullOrEmpty(user.ProviderUserKey.ToString()))
                        return null;

                    Full person = GetByUserID(user.ProviderUserKey.ToString());

                    return person;
                }

                return null;
            }
            
            public static Person GetActualLoggedInPerson()
            {
                // Keys the lookup by PermissionHelper.ActualCurrentUserID rather than the
                // membership user that GetLoggedInPerson uses.
                Guid? currentUserID = PermissionHelper.ActualCurrentUserID;
                if (currentUserID == null)
                    return null;

                Person.Full person = Person.App.GetByUserID(currentUserID.Value.ToString());
                return person;
            }

            public static Person GetLoggedInPersonOrCreateFor()
            {
                Person loggedInPerson = Person.App.GetLoggedInPerson();

                // Creation happens only when there is a membership user but no Person is linked to
                // it.
                if (loggedInPerson == null)
                {
                    System.Web.Security.MembershipUser user = PermissionHelper.GetUser();
                    if (user != null)
                    {
                        loggedInPerson = Person.App.New();
                        loggedInPerson.Firstname = user.UserName;
                        // The new person gets the membership user name as first name and "Unknown"
                        // as last name.
                        loggedInPerson.Lastname = "Unknown";
                        var vrc = Person.App.Update(loggedInPerson);

                        // Linking to a User row is attempted only after the person saved, so
                        // PersonID is set before it is copied.
                        if (vrc.WasSuccessful)
                        {
                            Guid userGuid;
                            // The provider key may already be a boxed Guid; otherwise its string
                            // form is parsed.
                            if (user.ProviderUserKey is Guid)
                            {
                                userGuid = (Guid)user.ProviderUserKey;
                            }
                            else
                            {
                                userGuid = new Guid(user.ProviderUserKey.ToString());
                            }
                            User applicationUser = User.App.Get(userGuid);
                            // When the membership user has no application User row yet, one is
                            // created with the same key so the link can be stored.
                            if (applicationUser == null)
                            {
                                applicationUser = User.App.New();
                                applicationUser.UserID = userGuid;
                            }
                            applicationUser.PersonID = loggedInPerson.PersonID;
                            vrc += User.App.Update(applicationUser);
                        }
                    }
                }

                return loggedInPerson;
            }
            
   

            public static Person.Full GetFullForPublic(Guid PersonID)
            {
                // The true flag passed to GetFull is what separates this from the other Get
                // variants.
                return GetFull(PersonID, true);
            }

            public static Person.Full GetFullForEdit(Guid PersonID)
            {
                Full person = Person.App.GetFull(PersonID);
                if (person != null)
                {
                    // PictureData is filled from Picture.App.GetFullURIDataSrc only when the
                    // person exists.
                    person.PictureData = Picture.App.GetFullURIDataSrc(PersonID);
                }

                return person;
            }

            public static Person.Full GetFullForAdminQuickView(Guid PersonID)
            {
                Full person = GetFull(PersonID, false);
                if (person != null)
                {
                    // When the client setting is off, the picture loaded by GetFull is cleared, so
                    // the quick view shows none.
                    bool showPicture = ClientSettings.PictureShowPersonInAdminQuickView.GetValue();
                    if (!showPicture)
                    {
                        person.PictureData = null;
                    }
                }

                return person;
            }
            
            public static Person.Full GetFullWithMetaData(Guid PersonID, Guid StudentID, List<Guid> MetaDataGroupIDs, string ViewName, bool IsPublic)
            {
                Full person = Person.App.GetFull(PersonID, IsPublic);
                if (person != null)
                {
                    // Cleared so that only items built below are returned; with no stored values
                    // it stays null.
                    person.MetaDataGroupItems = null;
                    
                    // Values are read for StudentID, not PersonID, and keyed for lookup by
                    // GetItemsForDisplay.
                    ParameterDictionary data = new ParameterDictionary(MetaDataValue.App.GetByParentIDAsDictionary(StudentID));
                    if (data != null && data.Count > 0)
                    {
                        // The caller's list is extended in place when one was passed, so it gains
                        // any role groups added below.
                        MetaDataGroupIDs = MetaDataGroupIDs ?? new List<Guid>();

                        List<string> roles = ApplicationRoleType.App.GetCurrentUserRoles() ?? new List<string>();

                        
                        if (roles.Contains("TEACHER"))
                        {

                            // When the configured teacher group is already in the list, this
                            // branch leaves ShowReadOnlyMetaData untouched.
                            if (ClientSettings.StudentCustomFormShownToTeachers.GetValue().HasValue && !MetaDataGroupIDs.Contains(ClientSettings.StudentCustomFormShownToTeachers.GetValue().Value))
                            {
                                person.ShowReadOnlyMetaData = true;
                                MetaDataGroupIDs.Add(ClientSettings.StudentCustomFormShownToTeachers.GetValue().Value);
                            }

                            // Health info is loaded only when the setting allows it and GetFull
                            // did not already fill it; PagedData is taken from the query result.
                            if (ClientSettings.PortalShowHealthInfoToTeachers.GetValue() && person.HealthInfos == null)
                                person.HealthInfos = HealthInfo.App.GetByPersonID(PersonID, null).PagedData;
                        }

                        // A user with both TEACHER and GUARDIAN roles gets both configured groups,
                        // each added at most once.
                        if (roles.Contains("GUARDIAN"))
                        {
                            if (ClientSettings.StudentCustomFormShownToGuardians.GetValue().HasValue && !MetaDataGroupIDs.Contains(ClientSettings.StudentCustomFormShownToGuardians.GetValue().Value))
                            {
                                person.ShowReadOnlyMetaData = true;
                                MetaDataGroupIDs.Add(ClientSettings.StudentCustomFormShownToGuardians.GetValue().Value);
                            }
                        }


                        if (person.ShowReadOnlyMetaData)
                        {
                            person.MetaDataGroupItems = person.MetaDataGroupItems ?? new List<MetaDataGroupItem.Full>();
                            foreach (var metaDataGroupID in MetaDataGroupIDs)
                            {
                                // With several groups each one is preceded by an h2 Title item,
                                // for example IDs [A, B] give Title A, items of A, Title B, items
                                // of B; with one group its title goes to MetaDataGroupTitle
                                // instead.
                                if (MetaDataGroupIDs.Count > 1)
                                {
                                    var mdg = MetaDataGroup.App.Get(metaDataGroupID);
                                    if (mdg != null)
                                        person.MetaDataGroupItems.Add(new MetaDataGroupItem.Full() { Type = "Title", Title = string.Format("<h2>{0}</h2>", mdg.Title), IgnoreValue = true });
                                }
                                else
                                {
                                    var mdg = MetaDataGroup.App.Get(MetaDataGroupIDs.FirstOrDefault());
                                    if (mdg != null)
                                        person.MetaDataGroupTitle = mdg.Title;
                                }
                                person.MetaDataGroupItems.AddRange(MetaDataGroup.App.GetItemsForDisplay(metaDataGroupID, data));
                            }
                            // Items from a begin_horizontal up to its end_horizontal are flagged
                            // as table cells.
                            bool insideTD = false;
                            // A single pass rewrites each item in place; the order of the list
                            // decides the table flagging done at the end of the loop.
                            foreach (MetaDataGroupItem.Full groupItem in person.MetaDataGroupItems)
                            {
                                if (MetaDataTypePickList.IsNonInputType(groupItem.Type))
                                {
                                    // A header's display title is built from AdditionalText in an
                                    // h3, and its value is dropped.
                                    if (groupItem.Type == "header")
                                    {
                                        groupItem.Title = string.Format("<h3>{0}</h3>", groupItem.AdditionalText);
                                        groupItem.Value = null;
                                        groupItem.IgnoreValue = true;
                                    }
                                    else if (groupItem.Type == "information")
                                    {
                                        groupItem.Value = null;
                                        groupItem.IgnoreValue = true;
                                    }
                                    else if (groupItem.Type == "begin_horizontal")
                                    {
                                        // The flag is set before the IsTD check at the end of this
                                        // pass, so the begin item itself is flagged.
                                        insideTD = true;
                                        groupItem.IgnoreValue = true;
                                        groupItem.Title = "<table><tr>";
                                        groupItem.FormatElement = true;
                                    }
                                    else if (groupItem.Type == "end_horizontal")
                                    {
                                        // The flag is cleared before the IsTD check, so the end
                                        // item is not flagged; for [begin, a, b, end, c], begin, a
                                        // and b get IsTD and end and c do not.
                                        insideTD = false;
                                        groupItem.IgnoreValue = true;
                                        groupItem.Title = "</tr></table>";
                                        groupItem.FormatElement = true;
                                    }
                                }
                                // Trailing colons are removed from titles, so "Name::" becomes
                                // "Name".
                                if (!string.IsNullOrEmpty(groupItem.Title))
                                    groupItem.Title = groupItem.Title.TrimEnd(':');
                                // A dropdown's stored value is replaced by the text of the
                                // matching pick-list entry, or null when none matches.
                                if (groupItem.Type == "dropdown")
                                {
                                    groupItem.Value = groupItem.PickListItems.Where(y => y.Value == (string)groupItem.Value).Select(s => s.Text).FirstOrDefault();
                                }
                                if (groupItem.Type == "bool" && groupItem.Value != null)
                                {
                                    // Only a non-null bool value becomes "Yes" or "No"; null stays
                                    // null.
                                    groupItem.Value = (bool)groupItem.Value ? "Yes" : "No";
                                }
                                else if (groupItem.Type == "string_radio")
                                {
                                    // Radio values map to pick-list text the same way dropdowns
                                    // do.
                                    groupItem.Value = groupItem.PickListItems.Where(y => y.Value == (string)groupItem.Value).Select(s => s.Text).FirstOrDefault();
                                }
                                else if (groupItem.Type == "money")
                                {
                                    // C2 uses the current culture's currency format, so 12.5
                                    // becomes "$12.50" under en-US; a null value becomes an empty
                                    // string.
                                    groupItem.Value = string.Format("{0:C2}", groupItem.Value);
                                } 
                                else if (groupItem.Type == "datetime" && groupItem.Value != null)
                                {
                                    try
                                    {
                                        // F is the culture's full date and time pattern; a value
                                        // that cannot be converted is left unchanged by the empty
                                        // catch.
                                        groupItem.Value = string.Format("{0:F}", Convert.ToDateTime(groupItem.Value));
                                    }
                                    catch
                                    {
                                    }
                                }
                                else if (groupItem.Type == "date" && groupItem.Value != null)
                                {
                                    try
                                    {
                                        // d is the culture's short date pattern; an unconvertible
                                        // value is left as stored.
                                        groupItem.Value = string.Format("{0:d}", Convert.ToDateTime(groupItem.Value));
                                    }
                                    catch
                                    {
                                    }
                                }
                                else if (groupItem.Type == "time" && groupItem.Value != null)
                                {
                                    try
                                    {
                                        // The stored value is a count of minutes, for example 90,
                                        // handed to MakeHumanTime; a non-numeric value is left
                                        // unchanged.
                                        int minutes = Convert.ToInt32(groupItem.Value);
                                        groupItem.Value = Common.Lib.DateTimeHelper.MakeHumanTime(minutes);
                                    }
                                    catch
                                    {
                                    }
                                }
                                else if (groupItem.Type == "url")
                                {
                                    try
                                    {
                                        // A null value throws here, and the empty catch leaves it
                                        // as is.
                                        string value = groupItem.Value.ToString().TrimStart();
                                        string text = HttpUtility.HtmlEncode(value);
                                        Uri uri;
                                        // An absolute URI becomes a link only for the http, https,
                                        // mailto or ftp schemes; a value that does not parse as
                                        // absolute becomes a link only if it contains no colon,
                                        // such as "files/report".
                                        bool isLink = Uri.TryCreate(value, UriKind.Absolute, out uri)
                                            ? uri.Scheme == Uri.UriSchemeHttp || uri.Scheme == Uri.UriSchemeHttps || uri.Scheme == Uri.UriSchemeMailto || uri.Scheme == Uri.UriSchemeFtp
                                            : value.IndexOf(':') < 0;
                                        // The href is attribute-encoded and the visible text
                                        // HTML-encoded; a value that is not a link is shown as
                                        // encoded text only.
                                        groupItem.Value = isLink
                                            ? string.Format("<a href=\"{0}\" target=\"_blank\" >{1}</a>", HttpUtility.HtmlAttributeEncode(value), text)
                                            : text;
                                    }
                                    catch
                                    { 
                                    }
                                }

                                // Every item between a begin_horizontal and its end_horizontal is
                                // marked as a table cell.
                                if (insideTD) groupItem.IsTD = true;
                                
                            }
                        }
                    }

                    // Discount code items are dropped whether or not the read-only display was
                    // built.
                    person.MetaDataGroupItems = person.MetaDataGroupItems.RemoveBy(x=>x.Type == "discount_code");
                }

                return person;
            }

        }
    }
}
