/*
 * Holds one roster entry as plain get/set properties with no logic of its own, so the code that
 * builds or reads it decides which fields are filled. Names, IDs, roles and enrollment values from
 * both sides sit side by side in the same object.
 */
using System;
using Newtonsoft.Json;
using Galsanex.Platform.Application.Data;

namespace Galsanex.Platform.Application
{
    /// <summary>
    /// One course roster entry. Fields suffixed JalmeVo hold local values, and fields named Canvas
    /// hold values from Canvas.
    /// </summary>
    public class CanvasRosterItem
    {
        public string FirstnameJalmeVo { get; set; }
        public string LastnameJalmeVo { get; set; }
        public string NameCanvas { get; set; }
        public string Firstname { get; set; }
        public string Lastname { get; set; }
        public Guid ParentID { get; set; }
        public int ParentSystemClassID { get; set; }
        public string CanvasUserID { get; set; }
        public string CanvasEnrollmentType { get; set; }
        public string JalmeVoRole { get; set; }
        public Guid CourseID { get; set; }
        public int CanvasCourseID { get; set; }

        /// <summary>
        /// Three strings that describe an action tied to this entry: a view name, a command and a
        /// button title.
        /// </summary>
        public string ViewNameForAction { get; set; }
        public string CommandForAction { get; set; }
        public string AppButtonTitle { get; set; }
        public string JalmeVoEmail { get; set; }
        public string CanvasEnrollmentStatus { get; set; }
        public Guid StudentID { get; set; }

    }
}
