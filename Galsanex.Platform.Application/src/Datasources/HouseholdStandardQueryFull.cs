/*
 * Defines two household datasources over Address that produce the same row shape from the shared
 * static Get. Get returns HouseholdDatasourceShape records, and each GetRawData copies them
 * one-for-one into its own row type, keeping their order. The Full variant passes the caller's
 * parameters through unchanged. The Omit variant first forces IncludeDoNotSolicit to false, so
 * both go through the same query. Each class also reports a fixed ID, title, view type, layout
 * string and metadata property names to GalsanexDatasourceBase. Because the two row types repeat
 * the same property list, any new field has to be added to both classes and to both copy blocks.
 */
using System;
using System.Collections.Generic;
using System.Data.Linq;
using System.Linq.Expressions;

using Galsanex.Common.Admin;
using Galsanex.Common.Admin.Views;
using Galsanex.Common.Lib;
using Galsanex.Common.Lib.Helpers;
using Galsanex.Platform.Application.Views;


namespace Galsanex.Platform.Application.Datasources {
    public partial class HouseholdStandardQueryFull : GalsanexDatasourceBase<Address, HouseholdStandardQueryFull, HouseholdStandardQueryFull> {

        public class RoleGather {
            public Guid PersonID { get; set; }
            public Guid RoleID { get; set; }
            public string PersonTitle { get; set; }
            public string RoleTitle { get; set; }
        }

        /// <summary>
        /// Runs the shared household query and wraps each returned shape in a new
        /// HouseholdStandardQueryFull. One shape always yields exactly one row, and an empty result
        /// yields an empty list.
        /// </summary>
        public override List<HouseholdStandardQueryFull> GetRawData(ParameterDictionary Parameters, QueryModifier modifier, List<Guid> Selected) {
            
            // The parameters, modifier and selection go to Get untouched, so any filter flags the
            // caller set (for example IncludeDoNotSolicit) take effect here as given.
            List<HouseholdDatasourceShape> results = Get(Parameters, modifier, Selected);

            var newRes = new List<HouseholdStandardQueryFull>();
            // A plain field-by-field copy with no filtering or reordering. For three shapes
            // returned in order A, B, C, the method returns three rows in order A, B, C.
            foreach (var item in results) {
                newRes.Add(new HouseholdStandardQueryFull {
                    AddressFamilySalutation = item.AddressFamilySalutation,
                    AddressHouseholdGreeting = item.AddressHouseholdGreeting,
                    AddressID = item.AddressID,
                    AddressLine1 = item.AddressLine1,
                    AddressLine2 = item.AddressLine2,
                    AddressSalutationFirstname = item.AddressSalutationFirstname,
                    AddressSalutationLastname = item.AddressSalutationLastname,
                    City = item.City,
                    CountryCode = item.CountryCode,
                    CurrentDate = item.CurrentDate,
                    CurrentDateLong = item.CurrentDateLong,
                    DoNotPublish = item.DoNotPublish,
                    HouseholdGuardians = item.HouseholdGuardians,
                    HouseholdGuardiansFullInfo = item.HouseholdGuardiansFullInfo,
                    HouseholdWards = item.HouseholdWards,
                    HouseholdWardsWithCurrentPrograms = item.HouseholdWardsWithCurrentPrograms,
                    HouseholdWardsWithWorkingTermPrograms = item.HouseholdWardsWithWorkingTermPrograms,
                    MetaDataQuery = item.MetaDataQuery,
                    PostalCode = item.PostalCode,
                    Region = item.Region,
                    
                    CurrentDonorRole = item.CurrentDonorRole,
                    CurrentDonorSubRole = item.CurrentDonorSubRole,
                    
                    HouseholdGuardian1FirstName = item.HouseholdGuardian1FirstName,
                    HouseholdGuardian1LastName = item.HouseholdGuardian1LastName,
                    HouseholdGuardian1Gender = item.HouseholdGuardian1Gender,
                    HouseholdGuardian1DefaultEmail = item.HouseholdGuardian1DefaultEmail,
                    HouseholdGuardian1DefaultPhone = item.HouseholdGuardian1DefaultPhone,
                    HouseholdGuardian1HomePhone = item.HouseholdGuardian1HomePhone,
                    HouseholdGuardian1WorkPhone = item.HouseholdGuardian1WorkPhone,
                    HouseholdGuardian2FirstName = item.HouseholdGuardian2FirstName,
                    HouseholdGuardian2LastName = item.HouseholdGuardian2LastName,
                    HouseholdGuardian2Gender = item.HouseholdGuardian2Gender,
                    HouseholdGuardian2DefaultEmail = item.HouseholdGuardian2DefaultEmail,
                    HouseholdGuardian2DefaultPhone = item.HouseholdGuardian2DefaultPhone,
                    HouseholdGuardian2HomePhone = item.HouseholdGuardian2HomePhone,
                    HouseholdGuardian2WorkPhone = item.HouseholdGuardian2WorkPhone,

                });
            }
            // Returns a list built fresh on each call. Only MetaDataQuery is shared with the
            // shape, because the list reference is assigned rather than copied.
            return newRes;
        }

        /// <summary>
        /// The returned string must match the name of the MetaDataQuery property below, so renaming
        /// that property means changing this literal too. The setter ignores any value it is given,
        /// so the name stays fixed.
        /// </summary>
        public override System.String ExplicitMetaDataListPropertyName {
            get { return "MetaDataQuery"; }
            set { }
        }

        /// <summary>
        /// A fixed literal that differs from the Omit variant's ID, so the base class sees the two
        /// datasources as distinct even though they share a query and a view.
        /// </summary>
        public override System.Guid DatasourceID() {
            return new System.Guid("1B8823AD-CD5A-45A4-BFD2-23C3C7A81DBC");
        }

        /// <summary>
        /// Both household datasources report AddressView as their view, matching the Address entity
        /// type in the base class arguments.
        /// </summary>
        public override System.Type ViewName() {
            return typeof(Views.AddressView);
        }

        /// <summary>
        /// Returned verbatim to the base class, the same as in the Omit variant.
        /// </summary>
        public override System.String LayoutCommand() {
            return "GRIDFORM";
        }

        public override System.String DatasourceTitle() {
            return "Household Standard Query - Full";
        }

        /// <summary>
        /// Returns null, while the inquiry datasources name InquiryID here. Household rows
        /// therefore declare no parent property for metadata.
        /// </summary>
        public override System.String MetaDataParentPropertyName() {
            return null;
        }

        /// <summary>
        /// AddressID is the key copied from each shape and the only property carrying
        /// ForcePopulateForMapping in this class.
        /// </summary>
        [ForcePopulateForMapping]
        public Guid AddressID { get; set; }
        public string CurrentDate { get; set; }
        public string CurrentDateLong { get; set; }
        public string AddressFamilySalutation { get; set; }
        public string AddressSalutationFirstname { get; set; }
        public string AddressSalutationLastname { get; set; }
        public string AddressHouseholdGreeting { get; set; }
        public string AddressLine1 { get; set; }
        public string AddressLine2 { get; set; }
        public string City { get; set; }
        public string Region { get; set; }
        public string PostalCode { get; set; }
        public string CountryCode { get; set; }
        /// <summary>
        /// The only non-string flag among the row's scalar fields. It is copied directly from the
        /// shape and defaults to false on a new row.
        /// </summary>
        public bool DoNotPublish { get; set; }
        public string HouseholdGuardians { get; set; }
        public string HouseholdGuardiansFullInfo { get; set; }

        /// <summary>
        /// The guardian 1 and guardian 2 blocks mirror each other field for field. A new
        /// per-guardian field belongs in both blocks and in both copy initializers.
        /// </summary>
        public string HouseholdGuardian1FirstName { get; set; }
        public string HouseholdGuardian1LastName { get; set; }
        public string HouseholdGuardian1Gender { get; set; }
        public string HouseholdGuardian1PersonalPronounSubject { get; set; }
        public string HouseholdGuardian1PersonalPronounVerb { get; set; }
        public string HouseholdGuardian1PersonalPronounObject { get; set; }
        public string HouseholdGuardian1PossessivePronoun { get; set; }
        public string HouseholdGuardian1PossessiveAdjective { get; set; }
        public string HouseholdGuardian1DefaultEmail { get; set; }
        public string HouseholdGuardian1DefaultPhone { get; set; }
        public string HouseholdGuardian1HomePhone { get; set; }
        public string HouseholdGuardian1WorkPhone { get; set; }

        public string HouseholdGuardian2FirstName { get; set; }
        public string HouseholdGuardian2LastName { get; set; }
        public string HouseholdGuardian2Gender { get; set; }
        public string HouseholdGuardian2PersonalPronounSubject { get; set; }
        public string HouseholdGuardian2PersonalPronounVerb { get; set; }
        public string HouseholdGuardian2PersonalPronounObject { get; set; }
        public string HouseholdGuardian2PossessivePronoun { get; set; }
        public string HouseholdGuardian2PossessiveAdjective { get; set; }
        public string HouseholdGuardian2DefaultEmail { get; set; }
        public string HouseholdGuardian2DefaultPhone { get; set; }
        public string HouseholdGuardian2HomePhone { get; set; }
        public string HouseholdGuardian2WorkPhone { get; set; }

        public string HouseholdWards { get; set; }
        public string HouseholdWardsWithCurrentPrograms { get; set; }
        public string HouseholdWardsWithWorkingTermPrograms { get; set; }
        /// <summary>
        /// The donor role and sub-role come from the shape as strings and sit in the initializer
        /// apart from the address fields.
        /// </summary>
        public string CurrentDonorRole { get; set; }
        public string CurrentDonorSubRole { get; set; }

        /// <summary>
        /// The metadata list named by ExplicitMetaDataListPropertyName. It is excluded from export
        /// through DoNotExport and holds the same list instance that the shape held.
        /// </summary>
        [DoNotExport]
        public List<MetaDataValue> MetaDataQuery { get; set; }
    }

    /// <summary>
    /// Same columns, view and copy logic as HouseholdStandardQueryFull. The only difference is that
    /// it pins IncludeDoNotSolicit to false before calling the shared query, and it has its own ID
    /// and title.
    /// </summary>
    public class HouseholdStandardQueryOmitDoNotSolicit : GalsanexDatasourceBase<Address, HouseholdStandardQueryOmitDoNotSolicit, HouseholdStandardQueryOmitDoNotSolicit> {
        public override List<HouseholdStandardQueryOmitDoNotSolicit> GetRawData(ParameterDictionary Parameters, QueryModifier modifier, List<Guid> Selected) {

            // A null parameter set is replaced with an empty one, so the indexer write below
            // cannot fail on null.
            Parameters = Parameters ?? new ParameterDictionary();
            // This overrides any value the caller supplied for this key. When the caller passed a
            // dictionary, that same object still holds false after the call returns.
            Parameters["IncludeDoNotSolicit"] = false;

            // Calls the static Get declared on HouseholdStandardQueryFull, so both datasources
            // share one query path and differ only in this parameter.
            List<HouseholdDatasourceShape> results = HouseholdStandardQueryFull.Get(Parameters, modifier, Selected);

            var newRes = new List<HouseholdStandardQueryOmitDoNotSolicit>();
            // The mapping here must be kept identical to the Full variant's, since the two classes
            // expose the same column set.
            foreach (var item in results) {
                newRes.Add(new HouseholdStandardQueryOmitDoNotSolicit {
                    AddressFamilySalutation = item.AddressFamilySalutation,
                    AddressHouseholdGreeting = item.AddressHouseholdGreeting,
                    AddressID = item.AddressID,
                    AddressLine1 = item.AddressLine1,
                    AddressLine2 = item.AddressLine2,
                    AddressSalutationFirstname = item.AddressSalutationFirstname,
                    AddressSalutationLastname = item.AddressSalutationLastname,
                    City = item.City,
                    CountryCode = item.CountryCode,
                    CurrentDate = item.CurrentDate,
                    CurrentDateLong = item.CurrentDateLong,
                    DoNotPublish = item.DoNotPublish,
                    HouseholdGuardians = item.HouseholdGuardians,
                    HouseholdGuardiansFullInfo = item.HouseholdGuardiansFullInfo,
                    HouseholdWards = item.HouseholdWards,
                    HouseholdWardsWithCurrentPrograms = item.HouseholdWardsWithCurrentPrograms,
                    HouseholdWardsWithWorkingTermPrograms = item.HouseholdWardsWithWorkingTermPrograms,
                    MetaDataQuery = item.MetaDataQuery,
                    PostalCode = item.PostalCode,
                    Region = item.Region,

                    CurrentDonorRole = item.CurrentDonorRole,
                    CurrentDonorSubRole = item.CurrentDonorSubRole,
                    
                    HouseholdGuardian1FirstName = item.HouseholdGuardian1FirstName,
                    HouseholdGuardian1LastName = item.HouseholdGuardian1LastName,
                    HouseholdGuardian1Gender = item.HouseholdGuardian1Gender,
                    HouseholdGuardian1DefaultEmail = item.HouseholdGuardian1DefaultEmail,
                    HouseholdGuardian1DefaultPhone = item.HouseholdGuardian1DefaultPhone,
                    HouseholdGuardian1HomePhone = item.HouseholdGuardian1HomePhone,
                    HouseholdGuardian1WorkPhone = item.HouseholdGuardian1WorkPhone,
                    HouseholdGuardian2FirstName = item.HouseholdGuardian2FirstName,
                    HouseholdGuardian2LastName = item.HouseholdGuardian2LastName,
                    HouseholdGuardian2Gender = item.HouseholdGuardian2Gender,
                    HouseholdGuardian2DefaultEmail = item.HouseholdGuardian2DefaultEmail,
                    HouseholdGuardian2DefaultPhone = item.HouseholdGuardian2DefaultPhone,
                    HouseholdGuardian2HomePhone = item.HouseholdGuardian2HomePhone,
                    HouseholdGuardian2WorkPhone = item.HouseholdGuardian2WorkPhone,

                });
            }
            // Returns one row per shape, in the order Get produced them.
            return newRes;

        }

        /// <summary>
        /// Tied to the MetaDataQuery property name in this class, just as in the Full variant.
        /// Assignments to the setter are discarded.
        /// </summary>
        public override System.String ExplicitMetaDataListPropertyName {
            get { return "MetaDataQuery"; }
            set { }
        }

        /// <summary>
        /// Its own fixed identifier, distinct from the Full datasource's.
        /// </summary>
        public override System.Guid DatasourceID() {
            return new System.Guid("54087B2A-1C44-441E-A026-CD8146EA391B");
        }

        public override System.Type ViewName() {
            return typeof(Views.AddressView);
        }

        public override System.String LayoutCommand() {
            return "GRIDFORM";
        }

        public override System.String DatasourceTitle() {
            return "Household Standard Query - Omit Do Not Solicit";
        }

        /// <summary>
        /// Returns null, the same as the Full variant, so no parent property is named for metadata.
        /// </summary>
        public override System.String MetaDataParentPropertyName() {
            return null;
        }

        /// <summary>
        /// This copy of AddressID is also marked ForcePopulateForMapping and is set from each
        /// shape.
        /// </summary>
        [ForcePopulateForMapping]
        public Guid AddressID { get; set; }
        public string CurrentDate { get; set; }
        public string CurrentDateLong { get; set; }
        public string AddressFamilySalutation { get; set; }
        public string AddressSalutationFirstname { get; set; }
        public string AddressSalutationLastname { get; set; }
        public string AddressHouseholdGreeting { get; set; }
        public string AddressLine1 { get; set; }
        public string AddressLine2 { get; set; }
        public string City { get; set; }
        public string Region { get; set; }
        public string PostalCode { get; set; }
        public string CountryCode { get; set; }
        public bool DoNotPublish { get; set; }
        public string HouseholdGuardians { get; set; }
        public string HouseholdGuardiansFullInfo { get; set; }

        public string HouseholdGuardian1FirstName { get; set; }
        public string HouseholdGuardian1LastName { get; set; }
        public string HouseholdGuardian1Gender { get; set; }
        public string HouseholdGuardian1PersonalPronounSubject { get; set; }
        public string HouseholdGuardian1PersonalPronounVerb { get; set; }
        public string HouseholdGuardian1PersonalPronounObject { get; set; }
        public string HouseholdGuardian1PossessivePronoun { get; set; }
        public string HouseholdGuardian1PossessiveAdjective { get; set; }
        public string HouseholdGuardian1DefaultEmail { get; set; }
        public string HouseholdGuardian1DefaultPhone { get; set; }
        public string HouseholdGuardian1HomePhone { get; set; }
        public string HouseholdGuardian1WorkPhone { get; set; }

        public string HouseholdGuardian2FirstName { get; set; }
        public string HouseholdGuardian2LastName { get; set; }
        public string HouseholdGuardian2Gender { get; set; }
        public string HouseholdGuardian2PersonalPronounSubject { get; set; }
        public string HouseholdGuardian2PersonalPronounVerb { get; set; }
        public string HouseholdGuardian2PersonalPronounObject { get; set; }
        public string HouseholdGuardian2PossessivePronoun { get; set; }
        public string HouseholdGuardian2PossessiveAdjective { get; set; }
        public string HouseholdGuardian2DefaultEmail { get; set; }
        public string HouseholdGuardian2DefaultPhone { get; set; }
        public string HouseholdGuardian2HomePhone { get; set; }
        public string HouseholdGuardian2WorkPhone { get; set; }

        public string HouseholdWards { get; set; }
        public string HouseholdWardsWithCurrentPrograms { get; set; }
        public string HouseholdWardsWithWorkingTermPrograms { get; set; }
        public string CurrentDonorRole { get; set; }
        public string CurrentDonorSubRole { get; set; }

        /// <summary>
        /// The metadata list from the shape, excluded from export just as in the Full variant.
        /// </summary>
        [DoNotExport]
        public List<MetaDataValue> MetaDataQuery { get; set; }
    }
}
