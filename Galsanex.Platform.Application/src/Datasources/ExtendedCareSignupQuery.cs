/*
 * Declares extended care signup rows for ExtendedCareSignupView. It overrides only the identifying
 * members and declares the row shape, with no data-loading method of its own. The check-in and
 * check-out times appear both as raw DateTime values, marked DoNotExport, and as string fields.
 */
using Galsanex.Common.Lib;
using System;
using Galsanex.Common.Admin.Views;
using Galsanex.Platform.Application.Data;
using Galsanex.Platform.Application.Views;

namespace Galsanex.Platform.Application.Datasources
{
    public class ExtendedCareSignupQuery : GalsanexDatasourceBase<ExtendedCareSignup, ExtendedCareSignupQuery, ExtendedCareSignupQuery>
    {
        #region Implementation of abstract members

        public override Type ViewName()
        {
            return typeof(ExtendedCareSignupView);
        }

        public override Guid DatasourceID()
        {
            return new Guid("A97D1713-F9F1-43E4-9E27-34E9DE9CE0FB");
        }
        public override string DatasourceTitle()
        {
            return "Extended Care Signup Query";
        }

        public override string MetaDataParentPropertyName()
        {
            // Must match the ExtendedCareSignupID property name below.
            return "ExtendedCareSignupID";
        }

        #endregion

        #region Properties

        public Guid ExtendedCareSignupID { get; set; }
        public Guid ExtendedCareParticipantID { get; set; }
        public Guid ExtendedCareSessionID { get; set; }
        public Guid OccurrenceID { get; set; }
        /// <summary>
        /// The nullable DateTime is marked DoNotExport, leaving the CheckedIn string as the
        /// exported form.
        /// </summary>
        [DoNotExport]
        public DateTime? CheckInDateTime { get; set; }
        public string CheckedIn { get; set; }
        [DoNotExport]
        public DateTime? CheckOutDateTime { get; set; }
        public string CheckedOut { get; set; }
        public string ParticipantName { get; set; }
        public string AttendanceType { get; set; }
        public string CheckedOutBy { get; set; }
        /// <summary>
        /// The money fields are nullable, so a signup with no amount has null rather than zero.
        /// </summary>
        public Decimal? Charges { get; set; }
        public Decimal? Fees { get; set; }
        public Decimal? OvertimeCharges { get; set; }
        public Decimal? Total { get; set; }
        public string Occurrence { get; set; }
        public string ExtendedCareSessionTitle { get; set; }

        #endregion

        #region Methods

        #endregion


    }
}
