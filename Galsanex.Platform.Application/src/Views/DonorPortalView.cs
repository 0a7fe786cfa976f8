/*
 * Describes the donor portal to the portal framework through overridden definition properties:
 * which tabs appear, which role secures it, which intro snippet and top template render, and how
 * the main item is loaded. MainItemMethod returns an anonymous object whose PersonID and
 * DonorProfileTitles members match the names listed in DataFields and the placeholders in
 * TopTemplate. Each property getter builds a fresh value on every read, so nothing is shared
 * between calls.
 */
using System;
using System.Collections.Generic;
using Galsanex.Common.Lib;
using Galsanex.Common.Admin.Views;
using Galsanex.Common.Lib.Application;
using Galsanex.Platform.Application.Views.Portals.Donor;

namespace Galsanex.Platform.Application.Views
{
    /// <summary>
    /// a Person Portal
    /// </summary>
    public partial class DonorPortalView : PortalViewBase
    {
        /// <summary>
        /// The names of this portal's data fields.
        /// </summary>
        public static class View
        {
            /// <summary>
            /// DataFields turns these members into strings with Name(), so renaming a member
            /// changes the field names the portal requests.
            /// </summary>
            public enum Fields { PersonID, DonorProfileTitles }
        }

        #region ViewFields

        /// <summary>
        /// PersonTitle
        /// </summary>
        [DataField()]
        public string PersonTitle { get; set; }

        /// <summary>
        /// DonorProfileTitles
        /// </summary>
        [DataField()]
        public List<string> DonorProfileTitles { get; set; }

        /// <summary>
        /// PersonID
        /// </summary>
        [DataField()]
        public Guid PersonID { get; set; }

        #endregion

        #region Definitions

        /// <summary>
        /// defines this portal
        /// </summary>
        public override string IntroSnippetCode { get { return "portal.donor.intro"; } set { base.IntroSnippetCode = value; } }
        /// <summary>
        /// defines this portal
        /// </summary>
        public override bool ForceLaunchTarget { get { return true; } }
        /// <summary>
        /// defines this portal
        /// </summary>
        public override List<PortalItem> TopTabs
        {
            get
            {
                // Each PortalItem looks up its tab ID in the PortalTab cache when constructed, so
                // the label and Active flag shown may differ from the literals here; the list is
                // rebuilt on every read.
                var lst = new List<PortalItem>
                {
                    new PortalItem(new Guid("9D8F45C0-F5F8-477A-862D-D2A19AA72D0D"), "My Active Donations", typeof(MyActiveDonationsView), Person.Portal.Commands.MAIN.ToString()),
                    new PortalItem(new Guid("92176C5A-77DB-4507-B7B7-5136CA3F8B85"), "Donate Now", typeof(PublicDonationFormView), Person.Portal.Commands.MAINNOLOGOUT.ToString()),
                    new PortalItem(new Guid("FED09B2E-0DFF-43C3-A1EE-24E633D6628E"), "Donation History", typeof(DonationHistoryView), Person.Portal.Commands.MAIN.ToString()),
                    new PortalItem(new Guid("18E34A71-4022-4644-833B-8D4CA718E571"), "Document", typeof(DocumentView.NiceView), "TaxReports"),
                    new PortalItem(new Guid("2437269C-CCC5-4FD0-A09D-1813FA10EC63"), "Settings", typeof(SettingsView), Person.Portal.Commands.MAIN.ToString()),
                };
                return lst;
            }
        }
        /// <summary>
        /// defines this portal
        /// </summary>
        public override List<string> DataFields { get { return new List<string>() { View.Fields.PersonID.Name(), View.Fields.DonorProfileTitles.Name() }; } }
        /// <summary>
        /// defines this portal
        /// </summary>
        public override MethodConfiguration MainItemMethod
        {
            get
            {
                return MethodConfiguration.LambdaMethod(
                    (p) =>
                    {
                        // Loads the donor profile records for the logged-in user; a null result
                        // makes the method return null instead of a main item.
                        var q = DonorProfileJoin.App.GetLoggedIn();
                        if (q != null)
                        {
                            var profiles = new List<object>();
                            var first = true;
                            // count and idx together pick the separator placed before each title,
                            // giving an English list: with titles A, B, C the strings become "A",
                            // ", B", ", and C"; with two titles they become "A" and " and B".
                            var count = q.Count;
                            var idx = 0;
                            // Stays Guid.Empty when the query yields no rows; otherwise it ends up
                            // as the ParentID of the last profile enumerated.
                            var parentId = Guid.Empty;
                            foreach (var profile in q)
                            {
                                parentId = profile.ParentID;
                                profiles.Add(new
                                {
                                    DonorProfileTitle = (first ? "" : count < 3 ? " and " : idx < count - 1 ? ", " : ", and ") + profile.DonorProfileTitle,
                                });
                                // first is false from the second item on, so it always matches idx
                                // being zero.
                                if (first) first = false;
                                idx++;
                            }
                            // The member names here must match the DataFields entries and the
                            // TopTemplate placeholders for the template to bind.
                            return new
                            {
                                PersonID = parentId,
                                DonorProfileTitles = profiles,
                            };
                        }
                        else return null;
                    }
                );
            }
        }
        /// <summary>
        /// defines this portal
        /// </summary>
        public override string TopTemplate { get { return "<p>You donate as:  {{#each DonorProfileTitles}}{{DonorProfileTitle}}, {{/each}}</p>"; } }
        /// <summary>
        /// defines this portal
        /// </summary>
        public override string SecureWithApplicationRole { get { return Person.ApplicationRolesCore.DONOR.ToString(); } }
        /// <summary>
        /// defines this portal
        /// </summary>
        public override string MustHaveRole { get { return null; } }
        #endregion
    }
}
