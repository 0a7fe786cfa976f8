/*
 * Extends CourseJoinPerson with display titles for its role type, person and course; it is the row
 * type that the App searches return. Each title property has the same name as the third argument
 * of the ForeignKey attribute on the matching ID property of CourseJoinPerson.
 */
using System;
using Galsanex.Common.Lib.Application;
using Galsanex.Platform.Application.Data;
using Galsanex.Common.Admin.Views;
using System.Xml.Serialization;

namespace Galsanex.Platform.Application
{
    public partial class CourseJoinPerson
    {


        [XmlType("CourseJoinPersonFull", Namespace = "https://schemas.example/schemas/CourseJoinPersonFull")]
        public partial class Full : CourseJoinPerson, IExtend<CourseJoinPerson, Full>
        {
            public Full() { }

            /// <summary>
            /// Wraps the single argument in a one-element array, so both constructors go through
            /// the same ApplicationCommon.Apply call.
            /// </summary>
            public Full(object obj)
            {
                ApplicationCommon.Apply(this, new object[] { obj });
            }

            public Full(object[] args)
            {
                ApplicationCommon.Apply(this, args);
            }


            /// <summary>
            /// Holds text only; the role type itself is still identified by ApplicationRoleTypeID
            /// on the base class.
            /// </summary>
            [NiceName("Application Role Type")]
            [DataField]
            public string ApplicationRoleTypeTitle { get; set; }



            [NiceName("Person")]
            [DataField]
            public string PersonTitle { get; set; }



            [NiceName("Course")]
            [DataField]
            public string CourseTitle { get; set; }
        }

    }

}
