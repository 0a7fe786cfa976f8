/*
 * Configures an extended-care portal page with fixed intro and header text and two top tabs, one
 * for participants and one for a signup calendar. Access is tied to the GUARDIAN application role.
 * The main item is resolved when the method runs, from the logged-in person, whose ID fills the
 * PersonID data field.
 */
using System;
using System.Collections.Generic;
using Galsanex.Common.Admin.Views;
using System.Web.UI;
using Galsanex.Common.Lib;

namespace Galsanex.Platform.Application.Views
{
    public class ExtendedCarePortalView : PortalViewBase
    {
        [DataField]
        public string PersonTitle { get; set; }

        [DataField]
        public List<string> DonorProfileTitles { get; set; }

        [DataField]
        public Guid PersonID { get; set; }

        public override string IntroSnippetCode
        {
            get
            {
                return "portal.extendedcare.intro";
            }
            set
            {
                base.IntroSnippetCode = value;
            }
        }

        public override bool ForceLaunchTarget => true;

        public override List<PortalItem> TopTabs
        {
            get
            {
                List<PortalItem> stuff = new List<PortalItem>();
                // Each tab has a fixed GUID as its identity. A new list is built on every read, so
                // a caller that changes the returned list does not change later reads.
                stuff.Add(new PortalItem(new Guid("184A83E9-7B5E-4001-A8DD-1F0EFC957BD0"), "Participants", typeof(Portals.ExtendedCare.PublicExtendedCareParticipantView), "Main"));
                stuff.Add(new PortalItem(new Guid("E03FC17E-E536-4876-9E91-8B7C36311B66"), "Signups<br/>Calendar", typeof(ExtendedCareAllChildrenSignupsCalendar), "POPULATE"));

                return stuff;
            }
        }

        public override List<string> DataFields
        {
            get
            {
                return new List<string>() { "PersonID", "DonorProfileTitles" };
            }
        }

        public override MethodConfiguration MainItemMethod
        {
            get
            {
                // The lambda ignores its parameter dictionary. With a logged-in person it returns
                // an anonymous object carrying only PersonID. With nobody logged in it returns
                // null.
                return MethodConfiguration.LambdaMethod(new Func<ParameterDictionary, object>(p =>
                {
                    Person p2 = Person.App.GetLoggedInPerson();
                    if (p2 != null)
                        return new { p2.PersonID };
                    else
                        return null;
                }));
            }
        }

        public override string TopTemplate
        {
            get
            {
                return "<p>View and signup your Extended Care Participants</p>";
            }
        }

        public override string SecureWithApplicationRole
        {
            get
            {
                return "GUARDIAN";
            }
        }

        public override string MustHaveRole
        {
            get
            {
                return null;
            }
        }
    }
}
