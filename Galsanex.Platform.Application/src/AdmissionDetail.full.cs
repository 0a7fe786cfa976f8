using System;
using System.Linq.Expressions;
using System.Xml.Serialization;
using Galsanex.Common.Lib;
using Galsanex.Common.Lib.Application;
using Galsanex.Common.Lib.Linq;
using Galsanex.Common.Lib.Validation;
using Galsanex.Common.Admin.Views;
using Galsanex.Platform.Application.Data;

namespace Galsanex.Platform.Application
{
    public partial class AdmissionDetail
    {
		/// <summary>
		/// Instances of the Full type are describing a particular entity.
		/// <para>Admission Status Details are the facts concerning the individual status changes that occurred during the entire Admission process.</para>
		/// </summary>
		[XmlType("AdmissionDetailFull", Namespace = "https://www.schoolsuite.example/schemas/AdmissionDetailFull")]
		public class Full : AdmissionDetail, IExtend<AdmissionDetail, AdmissionDetail.Full>
		{
			/// <summary>
			/// Default constructor
			/// </summary>
			public Full() { }

			/// <summary>
			/// Copies values from obj onto this instance through ApplicationCommon.Apply.
			/// </summary>
			public Full(object obj)
			{
				ApplicationCommon.Apply(this, obj);
			}

			public Full(object[] args)
			{
				ApplicationCommon.Apply(this, args);
			}

				/// <summary>
				/// These titles are filled through the ForeignKey attributes on the ID properties.
				/// For example, MatriculationStatusID supplies MatriculationStatusTitle.
				/// </summary>
				[DataField]
				[NiceName("Matriculation Status")]
				public string MatriculationStatusTitle { get; set; }
				[DataField]
				[NiceName("Admitted Term Join Program")]
				public string AdmittedTermJoinProgramTitle { get; set; }
				[DataField]
				[NiceName("Admission")]
				public string AdmissionTitle { get; set; }

			/// <summary>
			/// Filled from AdditionalSelections: StatusIsLeft from the status's Withdrawn flag,
			/// StatusIsCompleted from Graduated.
			/// </summary>
			public bool StatusIsLeft { get; set; }
			public bool StatusIsCompleted { get; set; }
			public Guid? TermID { get; set; }
			public Guid? ProgramID { get; set; }
		} // end Full
    }

} // end namespace
