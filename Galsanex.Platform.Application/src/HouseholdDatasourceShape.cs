/*
 * Flattens one household address into fields that are mostly text: greeting and salutation
 * strings, address lines, two guardians with their pronouns and contact details, the wards with
 * their programs, and donor roles. Each value is an auto-property set by whatever fills the shape,
 * and the class itself computes nothing. Guardian data uses two fixed numbered slots, so other
 * guardians can only appear in the combined HouseholdGuardians strings. MetaDataQuery is the only
 * collection member.
 */
using System;
using System.Collections.Generic;
using Galsanex.Common.Admin.Views;

namespace Galsanex.Platform.Application
{
    // ---------------------------------
    // HouseholdDatasourceShape
    // ---------------------------------


    public class HouseholdDatasourceShape
    {

#pragma warning disable 1591
                
        /// <summary>
        /// AddressID is the only member marked ForcePopulateForMapping and the only identifier in
        /// the shape.
        /// </summary>
        [ForcePopulateForMapping]
        public Guid AddressID { get; set; }
        /// <summary>
        /// Both dates are strings, so their format is fixed by the code that fills them, and the
        /// shape carries two renderings side by side.
        /// </summary>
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
        /// The only Boolean field here, so it is false when it is not set.
        /// </summary>
        public bool DoNotPublish { get; set; }
        public string HouseholdGuardians { get; set; }
        public string HouseholdGuardiansFullInfo { get; set; }
        /// <summary>
        /// The guardian 1 and guardian 2 fields match each other one for one. A slot that is not
        /// filled stays null, which is the default for strings.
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
        public string CurrentDonorRole { get; set; }
        public string CurrentDonorSubRole { get; set; }

        /// <summary>
        /// Unlike every other member, this one is marked DoNotExport. It has no initializer, so it
        /// stays null until assigned, and readers must check it before iterating.
        /// </summary>
        [DoNotExport]
        public List<MetaDataValue> MetaDataQuery { get; set; }
#pragma warning restore 1591

    }
}
