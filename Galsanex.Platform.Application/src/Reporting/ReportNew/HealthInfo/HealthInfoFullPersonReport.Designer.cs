namespace Galsanex.Platform.Application.Reporting.ReportNew.HealthInfo
{
    partial class HealthInfoFullPersonReport
    {
        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components;

        public override System.Collections.Generic.Dictionary<string, string> PropertyHelpText
        {
            get
            {
                return new System.Collections.Generic.Dictionary
                <string, string>()
                   {
                       {"DisplayAllGuardianPhones",
                        "If you check this box, the report will display all available phone numbers for a child's related people. In JalmeVo, children can have two kinds of contacts: A) related people (aka as 'permanent contacts'), and B) simple contacts (aka as 'additional contacts'). First, related people have their own person records and must be added to a child's record by a JalmeVo admin. Guardians must be related people, they cannot be simple contacts. Second, simple contacts do not need to be added by JalmeVo admins, they can be added by guardians directly in their portal. Simple contacts include people like neighbors, friends, etc. who many be contacted in case of an emergency. Simple contacts do NOT have person records in JalmeVo. The checkbox here shows phone numbers for ALL related people (but not for simple contacts)."},

                       {"DisplayAllGuardianAddresses",
                        "If you check this box, the report will display all available mailing addresses for a child's related people. In JalmeVo, children can have two kinds of contacts: A) related people (aka as 'permanent contacts'), and B) simple contacts (aka as 'additional contacts'). First, related people have their own person records and must be added to a child's record by a JalmeVo admin. Guardians must be related people, they cannot be simple contacts. Second, simple contacts do not need to be added by JalmeVo admins, they can be added by guardians directly in their portal. Simple contacts include people like neighbors, friends, etc. who many be contacted in case of an emergency. Simple contacts do NOT have person records in JalmeVo. The checkbox here shows mailing addresses for ALL related people (but not for simple contacts)."},

                       {"DisplayAllContactPhones",
                        "If you check this box, the report will display all available phone numbers for a child's simple contacts. In JalmeVo, children can have two kinds of contacts: A) related people (aka as 'permanent contacts'), and B) simple contacts (aka as 'additional contacts'). First, related people have their own person records and must be added to a child's record by a JalmeVo admin. Guardians must be related people, they cannot be simple contacts. Second, simple contacts do not need to be added by JalmeVo admins, they can be added by guardians directly in their portal. Simple contacts include people like neighbors, friends, etc. who many be contacted in case of an emergency. Simple contacts do NOT have person records in JalmeVo. The checkbox here shows phone numbers for ALL simple contacts (but not for related people)." },

                       {"ShowNonEmergencyContacts", "Show non emergency contacts"},

                       {"HideRelatedPeople",
                        "If you check this box, the report will hide ALL related people including guardians (note: simple contacts may still be shown). In JalmeVo, children can have two kinds of contacts: A) related people (aka as 'permanent contacts'), and B) simple contacts (aka as 'additional contacts'). First, related people have their own person records and must be added to a child's record by a JalmeVo admin. Guardians must be related people, they cannot be simple contacts. Second, simple contacts do not need to be added by JalmeVo admins, they can be added by guardians directly in their portal. Simple contacts include people like neighbors, friends, etc. who many be contacted in case of an emergency. Simple contacts do NOT have person records in JalmeVo."},

                       {"HideNonGuardianRelatedPeople",
                        "If you check this box, the report will hide ALL related people EXCEPT guardians (note: simple contacts may still be shown). In JalmeVo, children can have two kinds of contacts: A) related people (aka as 'permanent contacts'), and B) simple contacts (aka as 'additional contacts'). First, related people have their own person records and must be added to a child's record by a JalmeVo admin. Guardians must be related people, they cannot be simple contacts. Second, simple contacts do not need to be added by JalmeVo admins, they can be added by guardians directly in their portal. Simple contacts include people like neighbors, friends, etc. who many be contacted in case of an emergency. Simple contacts do NOT have person records in JalmeVo."},

                       {"HideSimpleContacts",
                        "If you check this box, the report will hide ALL simple contacts (note: related people may still be shown). In JalmeVo, children can have two kinds of contacts: A) related people (aka as 'permanent contacts'), and B) simple contacts (aka as 'additional contacts'). First, related people have their own person records and must be added to a child's record by a JalmeVo admin. Guardians must be related people, they cannot be simple contacts. Second, simple contacts do not need to be added by JalmeVo admins, they can be added by guardians directly in their portal. Simple contacts include people like neighbors, friends, etc. who many be contacted in case of an emergency. Simple contacts do NOT have person records in JalmeVo."},

                       {"HealthConditionID",
                        "If you select a health condition below, then the report will return only students who have the health condition indicated below. Use this filter to see all students who have the health condition specified."},

                       {"HealthVaccinationID",
                        "If you select a vaccination below, then the report will return only students who have received the vaccination indicated below. Use this filter to see all students who have been vaccinated with the vaccine specified."},

                       {"HealthMedicationCategoryID",
                        "If you select a medication category below, then the report will return only students whose health record indicates that they receive a medication in the category listed here. This filter only narrows it down to a category; however, the specific medication they take will be listed in the report."},

                       {"MissingHealthConditionID",
                        "If you select a health condition below, then the report will return only students who do NOT have the health condition indicated below. Use this filter to see all students who do not have the health condition specified."},

                       {"MissingHealthVaccinationID",
                        "If you select a vaccination below, then the report will return only students who have NOT received the vaccination indicated below. Use this filter to see all students who are MISSING the vaccine specified."},

                       {"MissingHealthMedicationCategoryID",
                        "If you select a medication category below, then the report will return only students whose health records do NOT indicate that they receive any medications listed in the specified category."}
                   };
            }
        }

        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
    }
}
