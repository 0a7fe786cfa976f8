/*
 * Supplies the options for mapping import columns: the column names an import type offers, and a
 * fixed set of name-splitting transforms. The column-name list reads its filters from a
 * ParameterDictionary passed as the key, works out which import type applies, narrows the names by
 * an optional search term and sorts what remains.
 */
using Galsanex.Common.Admin.Views;
using Galsanex.Common.Lib;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Galsanex.Platform.Application
{
    public class ImportColumnNamesPickList : PickList
    {
        public override List<PickListItem> GetItems(object key)
        {
            // Any other key type, or null, becomes an empty dictionary, so every lookup below
            // falls back to its default.
            ParameterDictionary queryParameters = key as ParameterDictionary ?? new ParameterDictionary();

            QueryModifier queryModifier = queryParameters.GetQueryModifiers();

            string inputTypeCode = queryParameters.GetValueOr<string>("InputTypeCode", null);

            // An explicit InputTypeCode wins; only when it is absent is the type looked up through
            // ImportColumnMapItemID, and if neither is given the code stays null.
            if (inputTypeCode == null)
            {
                Guid? importColumnMapItemID = queryParameters.GetValueOr<Guid?>("ImportColumnMapItemID", null);
                if (importColumnMapItemID.HasValue)
                {
                    inputTypeCode = ImportColumnMapItem.App.GetImportTypeCodeFor(importColumnMapItemID.Value);
                }
            }

            List<PickListItem> results = new List<PickListItem>();
            string search = queryParameters.GetValueOr<string>("Search", null);
            // An import type without a column list (or none given) offers no names.
            var availableColumnNames = ImportType.App.GetColumnsFor(inputTypeCode) ?? new List<string>();

            // Matching lowercases both sides and tests for a substring, so "nam" matches both
            // "LastName" and "FIRSTNAME"; an empty or missing search keeps every column.
            if (!string.IsNullOrEmpty(search))
                availableColumnNames = availableColumnNames.Where(x => x.ToLower().Contains(search.ToLower())).ToList();

            // Names are sorted with the default string comparer, and each one serves as both text
            // and value.
            foreach (var availableColumnName in availableColumnNames.OrderBy(x => x))
                results.Add(new PickListItem(availableColumnName, availableColumnName));

            return results;
        }
    }


    /// <summary>
    /// Holds string codes for import and reconcile kinds as public constants; GetItems maps three
    /// of them to name layouts.
    /// </summary>
    public class ImportColumnTransformsPickList : PickList
    {
        public  const string TadsReconcile = "TADS RECONCILE";
        public  const string PersonReconcile = "PERSON RECONCILE";
        public  const string EmployeeReconcile = "EMPLOYEE RECONCILE";
        public const string CourseTemplateImport = "COURES TEMPLATE RECONCILE";
        public const string CompanyReconcile = "COMPANY RECONCILE";
        public const string HealthCareProviderReconcile = "HEALTHCAREPROVIDER RECONCILE";
        public const string HealthConditionsImport = "HEALTHCONDITION IMPORT";
        public const string HealthPermissionImport = "HEALTHPERMISSION IMPORT";
        public const string HealthMedicationsImport = "HEALTHMEDICATIONS IMPORT";
        public const string HealthVaccinationsImport = "HEALTHVACCINATIONS IMPORT";
        public const string RegistrationReconcile = "REGISTRATION RECONCILE";
        public const string OutsideCourseReconcile = "OUTSIDECOURSE RECONCILE";
        public const string DonationImport = "DONATION IMPORT";
        public const string DonationPaymentImport = "DONATION PAYMENT IMPORT";
        public const string TaskTemplateImport = "TASK TEMPLATE IMPORT";
        public const string NotesImport = "NOTES IMPORT";
        public const string EventImport = "EVENT IMPORT";
        public const string ICS = "ICS";
        public const string LeadsImport = "LEADS IMPORT";
        public const string RavennaImport = "RAVENNA IMPORT";
        public const string CourseFeedbackImport = "COURSE FEEDBACK IMPORT";
        public override List<PickListItem> GetItems(object key)
        {
            // Text describes how the name is laid out in the source column, and the value is one
            // of the codes above.
            var items = new List<PickListItem>()
            {
                new PickListItem("Last, First Separate",TadsReconcile),
                new PickListItem("First Last Separate", PersonReconcile),
                new PickListItem("Couples Name Separate", CompanyReconcile)
            };

            return items;
        }
    }

}
