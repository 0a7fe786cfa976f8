/*
 * Describes admission records as a datasource. The class derives from GalsanexDatasourceBase with
 * Admission as the entity type and itself as both other type arguments. It overrides four methods
 * to supply its view type, a fixed identifier, a display title and the name of the property that
 * metadata is keyed by, and it exposes the admission fields as public properties.
 */
using System;

using Galsanex.Common.Lib;
using Galsanex.Common.Lib.Linq;
using Galsanex.Platform.Application.Data;
using Galsanex.Common.Lib.Helpers;
using Galsanex.Platform.Application.ClientSettings;
using Galsanex.Common.Admin.Views;
using System.Linq.Expressions;
using System.Data.Linq;



namespace Galsanex.Platform.Application.Datasources
{
    /// <summary>
    /// GetRawData is not overridden here, so row loading is inherited unchanged from the base
    /// class.
    /// </summary>
    public class AdmissionsBasicQuery : GalsanexDatasourceBase<Admission, AdmissionsBasicQuery, AdmissionsBasicQuery>
    {
        public override Type ViewName()
        {
            return typeof(Views.AdmissionView);
        }

        public override Guid DatasourceID()
        {
            // A new Guid is parsed from the same literal on each call, so every call returns an
            // equal value that identifies this datasource.
            return new Guid("A2331E29-3871-4F3F-BC61-900C423693D6");
        }

        public override string DatasourceTitle()
        {
            return "Admissions";
        }

        public override string MetaDataParentPropertyName()
        {
            // The string must match the AdmissionID property name below; nothing in the compiler
            // ties the two, so renaming one needs the other changed too.
            return "AdmissionID";
        }

        public Guid? AdmissionID { get; set; }


        public Guid? MatriculationStatusID { get; set; }
        public string MatriculationStatusTitle { get; set; }
        /// <summary>
        /// Date fields such as this one are strings, while Created and Modified are DateTime?, so
        /// only those two keep a date type.
        /// </summary>
        public string AdmittedDate { get; set; }
        
        public Guid? AdmittedProgramID { get; set; }
        public string AdmittedProgramTitle { get; set; }
        public Guid? AdmittedTermID { get; set; }
        public string AdmittedTermTitle { get; set; }
        public Guid? ClassOfID { get; set; }
        public string ClassOfTitle { get; set; }
        /// <summary>
        /// Unlike the nullable Guid and decimal properties, ClassRank and AdmissionDetailCount are
        /// plain int and read 0 when never set.
        /// </summary>
        public int ClassRank { get; set; }
        public string ClassRankLastUpdated { get; set; }
        public decimal? CumulativeGPA { get; set; }
        public string CumulativeGPALastUpdated { get; set; }
        public Guid? DefaultCreditTypeID { get; set; }
        public string DefaultCreditTypeTitle { get; set; }
        public string GraduationDate { get; set; }
        public bool CurrentlyLeft { get; set; }
        public bool IncludeInRankings { get; set; }
        public Guid? SchoolDistrictID { get; set; }
        public string SchoolDistrictTitle { get; set; }
        public Guid? StudentID { get; set; }
        public string StudentTitle { get; set; }
        public string TranscriptNotes { get; set; }
        public DateTime? Created { get; set; }
        public DateTime? Modified { get; set; }


        public string HighestEnrollmentProgramTitle { get; set; }
        public int AdmissionDetailCount { get; set; }
        public string AdmissionDetailMatriculationStatusTitle { get; set; }
        public string AdmissionDetailReason { get; set; }
        public string AdmissionDetailLeftDate { get; set; }
        public string Notes { get; set; }
    }

}
