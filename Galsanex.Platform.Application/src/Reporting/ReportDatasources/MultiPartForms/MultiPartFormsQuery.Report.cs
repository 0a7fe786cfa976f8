/*
 * Produces one report row per multi-part form instance, carrying the instance's pages and titles,
 * the form's layout switches and the company contact details from client settings. The class is
 * both the datasource and its own row type: Run builds MultiPartFormsQuery objects and fills their
 * properties. The single instance ID is merged into the optional ID list and the settings are read
 * once. Each instance is then loaded with its HTML intact, numbered in list order and has its page
 * item titles cleaned before it is added.
 */
using System;
using System.Collections.Generic;
using Galsanex.Common.Lib.Validation;
using Galsanex.Platform.Application.Data;
using Galsanex.Common.Lib.Application;
using System.Data.Linq;
using Galsanex.Platform.Application.ClientSettings;

namespace Galsanex.Platform.Application.Reporting.ReportDatasources.MultiPartForms
{
    public class MultiPartFormsQuery : GalsanexReportDatasourceBase<MultiPartFormsQuery.Parameters, MultiPartFormsQuery>
    {
        public class Parameters
        {
            /// <summary>
            /// Required by ValidateParameters; Run appends it to the end of the ID list.
            /// </summary>
            public Guid MultiPartFormInstanceID { get; set; }
            /// <summary>
            /// Optional further instances; Run treats null as an empty list.
            /// </summary>
            public List<Guid> MultiPartFormInstanceIDList { get; set; }
        }

        public override ValidationResultCollection ValidateParameters(Parameters Parameters)
        {
            ValidationResultCollection Results = ValidationResultCollection.Success;

            if (Parameters.MultiPartFormInstanceID == Guid.Empty)
                Results.AddResult("MultiPartFormInstanceID", "MultiPartFormInstanceID is required but was empty.");

            return Results;
        }

        public override List<MultiPartFormsQuery> Run(Parameters Parameters)
        {
            // When a list is given, the single ID is appended to the caller's own list object. An
            // ID present in both places is rendered twice, with two different grouping numbers.
            List<Guid> MultiPartFormInstanceIDList = Parameters.MultiPartFormInstanceIDList ?? new List<Guid>();
            Guid MultiPartFormInstanceID = Parameters.MultiPartFormInstanceID;
            if (MultiPartFormInstanceID != Guid.Empty)
                MultiPartFormInstanceIDList.Add(MultiPartFormInstanceID);

            //Get client settings
            string SchoolTitle = CompanyName.GetValue();
            string SchoolAddress1 = CompanyAddressLine1.GetValue();
            string SchoolAddress2 = CompanyAddressLine2.GetValue();
            string SchoolCity = CompanyCity.GetValue();
            string SchoolState = CompanyState.GetValue();
            string SchoolZipCode = CompanyZipCode.GetValue();
            string SchoolPhoneNumber = CompanyPhoneNumber.GetValue();
            // A null country falls back to "US"; an empty string is kept as it is.
            string SchoolCountryCode = CompanyCountry.GetValue() ?? "US";
            string SchoolWebsiteUrl = PublicWebsiteUrl.GetValue();

            // Builds one address line from the non-empty parts. Example: "12 Main St", "Suite 4",
            // "Springfield", "IL", "62701" gives "12 Main St Suite 4, Springfield, IL 62701"; with
            // only city and state set it gives "Springfield, IL".
            var SchoolAddressDisplay = "";
            if (!string.IsNullOrEmpty(SchoolAddress1)) SchoolAddressDisplay = SchoolAddress1;
            if (!string.IsNullOrEmpty(SchoolAddress2)) SchoolAddressDisplay += $" {SchoolAddress2}";
            if (!string.IsNullOrEmpty(SchoolAddressDisplay)) SchoolAddressDisplay += ", ";
            if (!string.IsNullOrEmpty(SchoolCity)) SchoolAddressDisplay += SchoolCity;
            if (!string.IsNullOrEmpty(SchoolState)) SchoolAddressDisplay += $", {SchoolState}";
            if (!string.IsNullOrEmpty(SchoolZipCode)) SchoolAddressDisplay += $" {SchoolZipCode}";

            // Zero-based position of each instance in the merged list: 0 for the first, 1 for the
            // next.
            int GroupingNumberCounter = 0;

            List<MultiPartFormsQuery> Results = new List<MultiPartFormsQuery>();
            foreach (var MultiPartFormInstanceIDForEach in MultiPartFormInstanceIDList)
            {
                // Loads the instance with its pages; the form itself is read separately for its
                // layout switches.
                var Item = MultiPartFormInstance.App.GetFullWithHtmlIntact(MultiPartFormInstanceIDForEach);
                var MultiPartForm = GalsanexCrudApplicationLogic<MultiPartForm, Data.tw_MultiPartForm, MultiPartForm.Full, Guid, MultiPartForm.App>.Get(Item.MultiPartFormID);

                MultiPartFormsQuery ResultItem = new MultiPartFormsQuery()
                {
                    MultiPartFormInstanceID = Item.MultiPartFormInstanceID,

                    ShowAddress = MultiPartForm.ShowAddress,
                    ShowLogo = MultiPartForm.ShowLogo,
                    ShowPageNumbers = MultiPartForm.ShowPageNumbers,
                    IncludeWatermark = MultiPartForm.IncludeWatermark,

                    SchoolTitle = SchoolTitle,
                    SchoolAddress1 = SchoolAddress1,
                    SchoolAddress2 = SchoolAddress2,
                    SchoolCity = SchoolCity,
                    SchoolState = SchoolState,
                    SchoolZipCode = SchoolZipCode,
                    SchoolPhoneNumber = SchoolPhoneNumber,
                    SchoolAddressDisplay = SchoolAddressDisplay,
                    SchoolWebsiteUrl = SchoolWebsiteUrl,

                    GroupingNumber = GroupingNumberCounter
                };

                GroupingNumberCounter = GroupingNumberCounter + 1;

                // Pages is the same list object as on the loaded instance, so the title edits
                // below change those page items.
                ResultItem.Pages = Item.Pages;

                //Handle checkbox Item Title display.
                if (ResultItem.Pages != null && ResultItem.Pages.Count > 0)
                {
                    foreach (var Page in ResultItem.Pages)
                    {
                        if (Page.PageItems != null && Page.PageItems.Count > 0)
                        {
                            foreach (var PageItem in Page.PageItems)
                            {
                                // An empty title is stored as null and gets no page title.
                                if (string.IsNullOrEmpty(PageItem.Title))
                                    PageItem.Title = null;
                                else
                                {
                                    //This lets us see the page title on the report (angular form treats form titles and page titles as a single thing)
                                    PageItem.MultiPartFormPageTitle = Page.Title;

                                    //Checkbox cleanup for displaying/not displaying Titles
                                    if (!string.IsNullOrEmpty(Page.Title) 
                                        && Page.Title.ToLower() == (PageItem.Title ?? "").ToLower())
                                    {
                                        // A title equal to the page title, ignoring case, is
                                        // dropped so it is not shown twice. Example: page
                                        // "Consent" with item "CONSENT" leaves the item title
                                        // null, while MultiPartFormPageTitle stays "Consent".
                                        PageItem.Title = null;
                                    }
                                }
                            }
                        }
                    }
                }

                // Title and description come from the instance, not from the form read above.
                ResultItem.Title = Item.MultiPartFormTitle;
                ResultItem.Description = Item.Description;

                Results.Add(ResultItem);
            }

            return Results;
        }

        /// <summary>
        /// In Run, the Show and Include switches come from the form, the School fields from client
        /// settings shared by every row, and the rest from the instance.
        /// </summary>
        public Guid MultiPartFormInstanceID { get; set; }
        public int GroupingNumber { get; set; }
        public string Title { get; set; }
        public string ParentTitle { get; set; }
        public string Description { get; set; }
        public List<MultiPartFormPage.Full> Pages { get; set; }

        public string ShowAddress { get; set; }
        public string ShowLogo { get; set; }
        public bool ShowPageNumbers { get; set; }
        public bool IncludeWatermark { get; set; }
        public bool ShowHelpUsCoverCosts { get; set; }

        public string SchoolTitle { get; set; }
        public string SchoolAddress1 { get; set; }
        public string SchoolAddress2 { get; set; }
        public string SchoolCity { get; set; }
        public string SchoolState { get; set; }
        public string SchoolZipCode { get; set; }
        public string SchoolPhoneNumber { get; set; }
        public string SchoolAddressDisplay { get; set; }
        public string SchoolWebsiteUrl { get; set; }

        public bool IsUnofficial { get; set; }
    }
}
