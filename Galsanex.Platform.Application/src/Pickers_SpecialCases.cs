/*
 * Pick lists for several special-case fields: snapshot ranges, guardian and ward relations, health
 * records and heard-about entries. Most return fixed items built from the class's own constants,
 * with each constant serving as the stored value. A few call application services instead, for the
 * logged-in guardian's wards, the conditions on a health record, distinct insurance companies and
 * public heard-about entries. The exemption-type list also depends on a client setting, and the
 * severity list turns integer levels into string values and can look up a level's title.
 */
using Galsanex.Common.Admin.Views;
using Galsanex.Common.Lib;
using Galsanex.Platform.Application.ClientSettings;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;

namespace Galsanex.Platform.Application
{
    /// <summary>
    /// Offers three snapshot range choices whose label and value are the same constant, so code
    /// checking a stored choice can compare it with WholeTerm, GradingPeriod or DateRange directly.
    /// </summary>
    public class SnapshotSelectOptionPickList: PickList
    {
        public const string WholeTerm = "Whole Term";
        public const string GradingPeriod = "Grading Period";
        public const string DateRange = "Date Range";

        public override List<PickListItem> GetItems(object key)
        {
            return new List<PickListItem>() {
                {new PickListItem(WholeTerm, WholeTerm)},
                {new PickListItem(GradingPeriod,GradingPeriod) },
                {new PickListItem(DateRange,DateRange)}
            };
        }

    }
    public class ActiveWardsForLoggedInGuardianPickList : PickList
    {
        public override List<PickListItem> GetItems(object key)
        {
            // Fetches the logged-in guardian's wards, passing null as the argument; sorting is by
            // last name then first name while the text reads "First Last", and the value is
            // GuardianOfPersonID as a string.
            PagedResult<Guardian.Full> students = Guardian.App.GetWardsForLoggedIn(null);

            return students.OrderBy(x => x.WardLastName)
                           .ThenBy(x => x.WardFirstName)
                           .Select(x => new PickListItem(string.Format("{0} {1}", x.WardFirstName, x.WardLastName), x.GuardianOfPersonID.ToString()))
                           .ToList();
        }
    }

    /// <summary>
    /// Filter choices over the guardian relation; the constants are the values other code can
    /// compare against.
    /// </summary>
    public class GuardiansAndWardsPickList : PickList
    {
        public const string WardsAndGuardians = "WardsandGuardians";
        public const string Wards = "Wards";
        public const string Guardians = "Guardians";
        public const string Neither = "Neither";

        public override List<PickListItem> GetItems(object key)
        {

            // "All" uses the string "null" as its value; the other four values are the constants
            // above, e.g. "Wards Only" stores "Wards".
            return new List<PickListItem>()
            {
                { new PickListItem("All","null") },
                { new PickListItem("Wards and Guardians",WardsAndGuardians) },
                { new PickListItem("Wards Only",Wards) },
                { new PickListItem("Guardians Only",Guardians) },
                { new PickListItem("Non-Wards and Guardians", Neither)}
            };

        }
    }
    /// <summary>
    /// Describes how one person relates to the person named in the text: Guardian, Ward or Neither.
    /// </summary>
    public class GuardianshipPickList : PickList
    {
        public const string IsGuardian = "Guardian";
        public const string IsWard = "Ward";
        public const string IsNeither = "Neither";

        public override List<PickListItem> GetItems(object key)
        {
            // Labels contain the literal token {{PersonTitle}}, which GetItems does not replace.
            return new List<PickListItem>()
            {
                {new PickListItem("Guardian of {{PersonTitle}}.", IsGuardian)},
                {new PickListItem("Ward of {{PersonTitle}}", IsWard)},
                {new PickListItem("Is neither a Ward or Guardian of {{PersonTitle}}", IsNeither)}
            };
        }
    }

    /// <summary>
    /// Two-way choice for a vaccination record, label and value both taken from the constants.
    /// </summary>
    public class HealthVaccinationChoicePickList : PickList
    {
        public const string VACCINATED = "Vaccinated";
        public const string EXEMPT = "Exempt";

        public override List<PickListItem> GetItems(object key)
        {
            return new List<PickListItem>()
            {
                {new PickListItem(VACCINATED,VACCINATED)},
                {new PickListItem(EXEMPT,EXEMPT)},
            };

        }
    }

    public class HealthVaccinationExemptionTypePickList : PickList
    {
        public const string Health = "Health Reasons";
        public const string Religious = "Religious Reasons";
        public const string Personal = "Personal Reasons";
        public const string NonMedicalCertificate = "Non-Medical Certificate";
        public const string TemporaryException = "Temporary Exception";
        public const string PermanentExcpetion = "Permanent Exception";
        public override List<PickListItem> GetItems(object key)
        {
            var items = new List<PickListItem>();
            items.Add(new PickListItem(Health, Health));
            items.Add(new PickListItem(Religious, Religious));
            items.Add(new PickListItem(Personal, Personal));
            items.Add(new PickListItem(NonMedicalCertificate, NonMedicalCertificate));

            // The four base reasons are always listed; the temporary and permanent exception
            // options appear only while the
            // EnableTemporaryAndPermanentExceptionSettingsForVaccines client setting is true, so a
            // stored value of either may lack a matching item when it is off.
            if (EnableTemporaryAndPermanentExceptionSettingsForVaccines.GetValue())
            {
                items.Add(new PickListItem(TemporaryException, TemporaryException));
                items.Add(new PickListItem(PermanentExcpetion, PermanentExcpetion));
            }

            return items;

        }
    }

    public class HealthConditionJoinHealthInfoForPersonPickList : PickList
    {
        /// <summary>
        /// Expects a ParameterDictionary key carrying HealthInfoID and returns null without it.
        /// Items are the conditions linked to that health record, ordered by condition title and
        /// valued by the join row's ID, not the condition's ID.
        /// </summary>
        public override List<PickListItem> GetItems(object key)
        {
            ParameterDictionary queryParameters = key as ParameterDictionary ?? new ParameterDictionary();

            Guid? healthInfoId = queryParameters.GetValueOr<Guid?>("HealthInfoID",null);

            if (!healthInfoId.HasValue)
                return null;

            PagedResult<HealthConditionJoinHealthInfo.Full> allHealthConditionJoinHealthInfosForPerson = HealthConditionJoinHealthInfo.App.GetByHealthInfoID(healthInfoId.Value);

            return allHealthConditionJoinHealthInfosForPerson.OrderBy(x => x.HealthConditionTitle)
                                                             .Select(x => new PickListItem(x.HealthConditionTitle, x.HealthConditionJoinHealthInfoID.ToString()))
                                                             .ToList();
        }
    }

    /// <summary>
    /// Permission kinds whose labels and values are identical, so a stored type is one of the three
    /// constants.
    /// </summary>
    public class HealthPermissionTypePickList : PickList
    {
        public const string EmergencyCare = "Emergency Care";
        public const string Medications = "Medications";
        public const string Other = "Other";
        public override List<PickListItem> GetItems(object key)
        {
            return new List<PickListItem>()
            {
                {new PickListItem(EmergencyCare, EmergencyCare) },
                {new PickListItem(Medications,Medications) },
                {new PickListItem(Other,Other) },
            };
        }
    }

    public class HealthMedicationFormPickList : PickList
    {
        public const string Pills = "Pills";
        public const string Sublingual = "Sublingual";
        public const string Liquid = "Liquid";
        public const string Injection = "Injection";
        public const string Suppository = "Suppository";
        public const string Inhaler = "Inhaler";
        public const string Other = "Other";

        public override List<PickListItem> GetItems(object key)
        {
            // Some labels add detail beyond the stored value, e.g. "Liquid/Tincture" stores
            // "Liquid" and "Pills (tablets/capsules)" stores "Pills".
            return new List<PickListItem>()
            {
                new PickListItem("Pills (tablets/capsules)",Pills)
                ,new PickListItem("Sublingual tablets", Sublingual)
                ,new PickListItem("Liquid/Tincture", Liquid)
                ,new PickListItem("Injection", Injection)
                ,new PickListItem("Suppository", Suppository)
                ,new PickListItem("Inhaler", Inhaler)
                , new PickListItem("Other", Other)
            };
        }
    }

    /// <summary>
    /// Medication types stored as their own labels: OTC, Prescribed or Homeopathic.
    /// </summary>
    public class HealthMedicationTypePickList : PickList
    {
        public const string OTC = "OTC";
        public const string Prescribed = "Prescribed";
        public const string Homeopathic = "Homeopathic";

        public override List<PickListItem> GetItems(object key)
        {
            return new List<PickListItem>()
            {
                new PickListItem(OTC,OTC)
                ,new PickListItem(Prescribed,Prescribed)
                ,new PickListItem(Homeopathic,Homeopathic)
            };
        }
    }

    /// <summary>
    /// Severity levels are the integers 1 to 4, from Mild to PotentiallyFatal; GetItems stores them
    /// as their decimal strings.
    /// </summary>
    public class HealthConditionSeverityPickList : PickList
    {
        public const int Mild = 1;
        public const int Moderate = 2;
        public const int Severe = 3;
        public const int PotentiallyFatal = 4;

        public override List<PickListItem> GetItems(object key)
        {
            return new List<PickListItem>()
            {
                new PickListItem("Mild",Mild.ToString()),
                new PickListItem("Moderate",Moderate.ToString()),
                new PickListItem("Severe",Severe.ToString()),
                new PickListItem("Potentially Fatal",PotentiallyFatal.ToString()),
            };
        }

        /// <summary>
        /// Builds the fixed list and returns the label whose value equals the level as a string;
        /// for 3 it compares against "3" and returns "Severe", while a level outside 1 to 4 matches
        /// nothing and yields null.
        /// </summary>
        public string GetTitle(int Severity)
        {
            var list = GetItems(null);

            string key = Severity.ToString();

            return list.Where(x => x.Value == key).Select(x => x.Text).FirstOrDefault();
        }
    }

    /// <summary>
    /// Five condition kinds, each label doubling as the stored value.
    /// </summary>
    public class HealthConditionTypePickList : PickList
    {
        public const string Allergy = "Allergy";
        public const string Physical = "Physical";
        public const string Emotional = "Emotional";
        public const string Mental = "Mental";
        public const string Other = "Other";
        public override List<PickListItem> GetItems(object key)
        {
            return new List<PickListItem>()
            {
                new PickListItem(Allergy, Allergy)
                ,new PickListItem(Physical, Physical)
                ,new PickListItem(Emotional, Emotional)
                ,new PickListItem(Mental, Mental)
                ,new PickListItem(Other, Other)
            };
        }
    }

    /// <summary>
    /// Four provider kinds, label and value the same string.
    /// </summary>
    public class HealthCareProviderTypePickList : PickList
    {
        public const string Physician = "Physician";
        public const string Hospital = "Hospital";
        public const string Dentist = "Dentist";
        public const string Other = "Other";

        public override List<PickListItem> GetItems(object key)
        {
            return new List<PickListItem>()
            {
                new PickListItem(Physician, Physician)
                ,new PickListItem(Hospital, Hospital)
                ,new PickListItem(Dentist, Dentist)
                ,new PickListItem(Other, Other)
            };
        }
    }

    public class HealthInfoInsuranceCompanyPickList : PickList
    {
        public override List<PickListItem> GetItems(object key)
        {
            // Distinct insurance company names become both text and value; a null from the service
            // is passed back as null rather than an empty list.
            List<string> insuranceCompanies = HealthInfo.App.GetUniqueInsuranceCompanies();

            if (insuranceCompanies == null)
                return null;

            return insuranceCompanies.Select(x => new PickListItem(x, x)).ToList();
        }
    }

    public class BloodTypePickList : PickList
    {
        /// <summary>
        /// NotKnown comes first, ahead of the eight typed groups, and each entry's label equals its
        /// stored value.
        /// </summary>
        public const string NotKnown = "Not Known";
        public const string APositive = "A+";
        public const string ANegative = "A-";
        public const string BPositive = "B+";
        public const string BNegative = "B-";
        public const string ABPositive = "AB+";
        public const string ABNegative = "AB-";
        public const string OPositive = "O+";
        public const string ONegative = "O-";

        public override List<PickListItem> GetItems(object key)
        {
            return new List<PickListItem>()
            {
                 {new PickListItem(NotKnown,NotKnown)} ,
                 {new PickListItem(APositive, APositive)},
                 {new PickListItem(ANegative, ANegative)},
                 {new PickListItem(BPositive, BPositive)},
                 {new PickListItem(BNegative, BNegative)},
                 {new PickListItem(ABPositive, ABPositive)},
                 {new PickListItem(ABNegative, ABNegative)},
                 {new PickListItem(OPositive, OPositive)},
                 {new PickListItem(ONegative, ONegative)}
            };
        }
    }

    public class PublicHeardAboutPickList : PickList
    {
        /// <summary>
        /// Always reports true, and assignments to IsPublic are ignored by the empty setter.
        /// </summary>
        public override bool IsPublic { get { return true; } set { } }

        public override List<PickListItem> GetItems(object key)
        {
            List<PickListItem> results = new List<PickListItem>();
            // Loads all heard-about entries through Search with no arguments; a null or empty
            // result gives an empty list.
            PagedResult<HeardAbout.Full> ha = HeardAbout.App.Search();

            if (ha != null && ha.Count > 0)
            {
                // Entries are ordered by their Order field, then only those flagged IsPublic are
                // kept, shown by title and valued by HeardAboutID as a string.
                foreach (var heardAbout in ha
                                          .OrderBy(x => x.Order)
                                          .Where(x => x.IsPublic))
                {
                    results.Add(new PickListItem(heardAbout.Title, heardAbout.HeardAboutID.ToString()));
                }
            }

            return results;
        }
    }
}
