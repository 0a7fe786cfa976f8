using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Serialization;
using System.Transactions;

using Galsanex.Common.Lib;
using Galsanex.Common.Lib.Application;
using Galsanex.Common.Lib.Linq;
using Galsanex.Common.Admin.Views;
using Galsanex.Platform.Application.Data;
using SqlMetal = System.Data.Linq.DataContext;
using Galsanex.Common.Lib.Validation;

namespace Galsanex.Platform.Application
{
    public partial class EvaluationMatrixJoin
    {

        /// <summary>
        /// This class is the "Full" or view for EvaluationMatrixJoin. It includes the main object and any
        /// objects that are connected by a foreign key.  This class B is used for displaying the foreign key relations by name rather
        /// than just displaying the values.  It also includes special objects such as -Selector objects and other objects that are not
        /// part of the database object, but are "web centered" so people can use calendars rather than just text boxes, etc.
        /// </summary>
        [XmlType("EvaluationMatrixJoinFull", Namespace = "https://schemas.example/EvaluationMatrixJoinFull")]
        public class Full : EvaluationMatrixJoin, IExtend<EvaluationMatrixJoin, EvaluationMatrixJoin.Full>
        {
            #region Constructors
            public Full()
            {
            }

            /// <summary>
            /// Fills this object from the given source by ApplicationCommon.Apply.
            /// </summary>
            public Full(object obj)
            {
                ApplicationCommon.Apply(this, new object[] { obj });
            }

            /// <summary>
            /// Applies each object in args in turn.
            /// </summary>
            public Full(object[] args)
            {
                ApplicationCommon.Apply(this, args);
            }
            #endregion

            #region FullOnlyFields
            [Galsanex.Common.Admin.Views.DataField]
            [NiceName("Parent System Class")]
            public string ParentSystemClassTitle { get; set; }

            [Galsanex.Common.Admin.Views.DataField]
            [NiceName("Evaluation Matrix")]
            public string EvaluationMatrixTitle { get; set; }

            [Galsanex.Common.Admin.Views.DataField]
            [NiceName("Parent")]
            public string ParentTitle { get; set; }

            //this is the full shape of a matrix (if one is set)
            public List<EvaluationMatrixItem.Full> EvaluationMatrixItems { get; set; }
            public List<EvaluationMatrixScaleItem> ScaleItems { get; set; }

            public Guid? EvaluationMatrixScaleID { get; set; }
            public string EvaluationMatrixScaleTitle { get; set; }
            public string EvaluationMatrixScaleDescription { get; set; }
            public int? EvaluationMatrixScaleOrder { get; set; }




            public Guid? AssessmentPeriodID { get; set; }
            public string AssessmentPeriodTitle { get; set; }
            public DateTime? AssessmentPeriodDueDate { get; set; }



            //from tw_EvaluationMatrix
            public string Title { get; set; }
            public string DisplayTitle { get; set; }
            /// <summary>
            /// This hides the base PublicDescription. A value set through a Full reference is not
            /// seen through an EvaluationMatrixJoin reference.
            /// </summary>
            public string PublicDescription { get; set; }
            public string ShowKey { get; set; }
            public string ScaleDescription { get; set; }
            public bool HideKeyOnReport { get; set; }
            public bool HideKeyOnPortal { get; set; }
            public bool DoNotShowScale { get; set; }

            public bool IsForDisplayOnly { get; set; }



            //course filtering
            public bool CourseHideNarrative { get; set; }
            public bool ActiveForCourse { get; set; }
            /// <summary>
            /// SearchCourses fills the term and teacher fields from the course.
            /// </summary>
            public Guid? TermID { get; set; }
            public string TermTitle { get; set; }
            public Guid? TeacherID { get; set; }
            public string TeacherTitle { get; set; }


            #endregion
        }
    }
}
