/*
 * Plain data holder for a student's admission: dates are kept as strings, the admission id as a
 * Guid, and flags mark future leave or readmission.
 */
using System;
using Galsanex.Common.Lib;
using Galsanex.Common.Admin.Views;

namespace Galsanex.Platform.Application
{
    public class StudentAdmissionDescription
    {
        public string AdmittedDate{ get; set; }

        public string AdmissionText{ get; set; }

        public string AdmissionState{ get; set; }

        public Guid AdmissionID { get; set; }

        public bool HasFutureLeft { get; set; }

        public string FutureLeftDate { get; set; }


        public bool HasFutureReadmit { get; set; }
        public string FutureReadmitDate { get; set; }

        public bool HasFutureAnything { get; set; }
    }
}
