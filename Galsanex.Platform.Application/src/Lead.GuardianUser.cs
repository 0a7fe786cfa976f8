/*
 * Chooses one user account to stand for a lead's guardians, and declares a view shape that widens
 * Lead.Full with related records. GetMostRecentGuardianUserIDByLeadID loads every guardian link of
 * the lead into memory, along with each person's gender and newest user. It then ranks the
 * guardians first by gender and then by how recently each link was created. QuickViewShape holds
 * only settable properties.
 */
#define TRACE

using Microsoft.VisualBasic;
using System;
using System.Collections.Generic;
using System.Data.Linq;
using System.Data.SqlTypes;
using System.Linq;
using Galsanex.Common.Admin.Views;
using Galsanex.Common.Lib.Application;
using Galsanex.Platform.Application;
using Galsanex.Platform.Application.Data;


namespace Galsanex.Platform.Application
{
    public partial class Lead : GalsanexPlatformObject<Lead, Galsanex.Platform.Application.Data.tw_Lead>, IFilterable, ITitleExpression<Data.tw_Lead>
    {
        public new partial class App : GalsanexCrudApplicationLogic<Lead, Data.tw_Lead, Lead.Full, Guid, Lead.App>
        {
            public static Guid? GetMostRecentGuardianUserIDByLeadID(Guid? LeadID)
            {

                // A null or empty ID returns null without opening a data context.
                if (LeadID == Guid.Empty || !LeadID.HasValue)
                {
                    return null;
                }

                using (var ctx = NewDataContext)
                {
                    // Builds one row per guardian link. UserID is the person's most recently
                    // created user, or Guid.Empty when the person has none, so later filters can
                    // drop people without an account. ToList runs the database query here, and all
                    // ranking below happens in memory.
                    var guardianUsersByMostRecentLeadDetection =
                                ctx.tw_LeadJoinPersons.Where(ljp => ljp.LeadID == LeadID)
                                                            .Where(ljp => ljp.IsGuardian)
                                                            .Select(ljp => new { ljp = ljp, userquery = ctx.tw_Users.Where(u => u.PersonID == ljp.PersonID).OrderByDescending(u => u.Created).Select(u => u.UserID).FirstOrDefault() })
                                                            .Select(x => new { PersonID = x.ljp.PersonID, RelativeTypeID = x.ljp.RelativeTypeID, Gender = ctx.tw_Persons.Where(p => p.PersonID == x.ljp.PersonID).Select(p => p.Gender).FirstOrDefault(), Created = x.ljp.Created, UserID = x.userquery != null && x.userquery!=Guid.Empty ? x.userquery : Guid.Empty })
                                                            .ToList();
                    // Within one gender, the guardian whose link row has the latest Created wins.
                    // FirstOrDefault yields Guid.Empty when no guardian of that gender has a user.
                    Guid nbUserID = guardianUsersByMostRecentLeadDetection.Where(x => x.Gender == "NB" && x.UserID != Guid.Empty).OrderByDescending(x => x.Created).Select(x => x.UserID).FirstOrDefault();
                    Guid fUserID = guardianUsersByMostRecentLeadDetection.Where(x => x.Gender == "F" && x.UserID != Guid.Empty).OrderByDescending(x => x.Created).Select(x => x.UserID).FirstOrDefault();
                    Guid mUserID = guardianUsersByMostRecentLeadDetection.Where(x => x.Gender == "M" && x.UserID != Guid.Empty).OrderByDescending(x => x.Created).Select(x => x.UserID).FirstOrDefault();
                    // Takes the newest link of any gender. It only decides the result when every
                    // guardian with a user has a gender other than the three codes above.
                    Guid genderlessAdultUserID = guardianUsersByMostRecentLeadDetection.Where(x => x.UserID != Guid.Empty).OrderByDescending(x => x.Created).Select(x => x.UserID).FirstOrDefault();
                    // Gender order outranks recency. If an F guardian was linked earlier and an M
                    // guardian later, and both have users, the F guardian's user is returned. The
                    // result is null only when no guardian has a user.
                    return nbUserID != Guid.Empty ? nbUserID : fUserID != Guid.Empty ? fUserID : mUserID != Guid.Empty ? mUserID : genderlessAdultUserID != Guid.Empty ? genderlessAdultUserID : (Guid?)null;
                }

            }



            /// <summary>
            /// Adds the lead's related people, related leads, and questions and notes for each
            /// stage to Lead.Full. Nothing here fills these lists, so each stays null until
            /// assigned.
            /// </summary>
            public class QuickViewShape : Lead.Full
            {
                public List<LeadJoinPerson.Full> RelatedPeople { get; set; }
                public List<Note.Full> RelatedPeopleNotes { get; set; }
                public List<Lead.Full> RelatedLeads { get; set; }
                public List<MetaDataGroupItem.Full> LeadQuestions { get; set; }
                public List<Note.Full> LeadNotes { get; set; }
                public List<MetaDataGroupItem.Full> InquiryQuestions { get; set; }
                public List<Note.Full> InquiryNotes { get; set; }
                public List<MetaDataGroupItem.Full> ApplicationQuestions { get; set; }
                public List<Note.Full> ApplicationNotes { get; set; }
                public List<MetaDataGroupItem.Full> ContractQuestions { get; set; }
                public List<Note.Full> ContractNotes { get; set; }
                public string ApplicationCompletedOn { get; set; }
                public string ContractCompletedOn { get; set; }
            }


        }
    }
}
