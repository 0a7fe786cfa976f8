/*
 * Configures the admin create, edit and list screens for course programs of study using the same
 * pattern as other CrudViewBaseSimple views. Attributed properties define the key, required and
 * read-only fields and the values new records start with. The grid lists five columns sorted by
 * Order. The edit form reuses the new-form fields and appends a tab strip with course template and
 * course subviews, both scoped by the FORCOURSEPROGRAMOFSTUDY key, plus a modifiable tab keyed on
 * the record ID.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using Galsanex.Common.Admin.Views;
using Galsanex.Common.Lib.Linq;
using Galsanex.Common.Lib;
using Galsanex.Common.Lib.Application;
using Galsanex.Platform.Application.Data;
using Galsanex.Common.Admin;
using Galsanex.Platform.Application;

namespace Galsanex.Platform.Application.Views
{
	public class CourseProgramOfStudyView : CrudViewBaseSimple<CourseProgramOfStudy, CourseProgramOfStudy.Full, CourseProgramOfStudy.App, tw_CourseProgramOfStudy, Guid>
	{
		/// <summary>
		/// New records start with an empty Guid. The key is hidden and disabled, so it reaches the
		/// form only through NewFormAdditionalDataFields.
		/// </summary>
		[PrimaryKey] [NewValue (NewValue.SpecialValue.Empty)] [IsRequired] [NiceName ("Course Program Of Study")] [Sortable] [DataField] [DoNotEncode] [Hidden] [Disabled]
		public virtual Guid CourseProgramOfStudyID { get; set; }
		[IsRequired] [NiceName ("Title")] [Sortable] [DataField] [DoNotEncode] [Searchable] [StringLength (100)] [NewValue("")]
		public virtual string Title { get; set; }
		/// <summary>
		/// Code is required, capped at 10 characters and starts empty.
		/// </summary>
		[IsRequired] [NiceName ("Code")] [Sortable] [DataField] [DoNotEncode] [Searchable] [StringLength (10)] [NewValue("")]
		public virtual string Code { get; set; }
		/// <summary>
		/// Default starts false and is shown as Yes or No.
		/// </summary>
		[IsRequired] [NiceName ("Default")] [Sortable] [DataField] [DoNotEncode] [BoolDisplay ("Yes", "No", "unknown")]
		[NewValue(false)]
		public virtual bool Default { get; set; }
		[IsRequired] [NiceName ("Order")] [Sortable] [DataField] [DoNotEncode] [Searchable]
		public virtual int Order { get; set; }
		/// <summary>
		/// Created and Modified are seeded with the creation date and are disabled. CreatedBy and
		/// ModifiedBy are nullable and have no new-record value.
		/// </summary>
		[IsRequired] [NiceName ("Created")] [Sortable] [DataField] [DoNotEncode] [Disabled]
		[NewValue (NewValue.SpecialValue.CreatedDate)]
		public virtual DateTime Created { get; set; }
		[NiceName ("Created By")] [Sortable] [DataField] [DoNotEncode] [Disabled]
		public virtual Guid? CreatedBy { get; set; }
		[IsRequired] [NiceName ("Modified")] [Sortable] [DataField] [DoNotEncode] [Disabled]
		[NewValue (NewValue.SpecialValue.CreatedDate)]
		public virtual DateTime Modified { get; set; }
		[NiceName ("Modified By")] [Sortable] [DataField] [DoNotEncode] [Disabled]
		public virtual Guid? ModifiedBy { get; set; }
		/// <summary>
		/// The key column gets width 0, and Default gets a narrow 63.
		/// </summary>
		public override List<GridColumnConfiguration> GridColumns { get { var cc = new FastColumnList { { "Title", 240 }, { "CourseProgramOfStudyID", 0 }, { "Code", 120 }, { "Default", 63 }, { "Order", 120 }}; return cc; } }
		public override string GridLabelText { get { return "Course Program Of Studies"; } }
		public override SortBy GridInitialSort { get { return new SortBy { PropertyName = "Order", Direction = SortDirection.Ascending }; } }
		public override string EditFormTitle { get { return "Edit Course Program Of Study: {{Title}}"; } }
		public override List<LayoutFieldConfiguration> EditFormFields {
			get {
				// A non-null OverrideNewFormItems replaces the adjusted new-form list. The edit
				// form then appends one 400-high tab container with the two scoped subviews and
				// the modifiable tab.
				var f = OverrideNewFormItems ?? AdjustNewFormItems (NewFormFields);
				f.Add(new TabConfiguration { Size = SizeConfiguration.Anchor95AndHeight(400), Items = new List<LayoutFieldConfiguration>
				{
					SubviewConfiguration.SimpleAsFit("Course Templates", typeof(CourseTemplateView), "FORCOURSEPROGRAMOFSTUDY"),
					SubviewConfiguration.SimpleAsFit("Courses", typeof(CourseView), "FORCOURSEPROGRAMOFSTUDY"),
					GetModifiableTab(nameof(CourseProgramOfStudy.Full.CourseProgramOfStudyID))
				}});
				return f;
			}
		}
		/// <summary>
		/// Adds each audit field only when missing. For example, ["CourseProgramOfStudyID"] becomes
		/// [CourseProgramOfStudyID, Created, CreatedBy, Modified, ModifiedBy].
		/// </summary>
		public override string[] EditFormAdditionalDataFields { get { var f = NewFormAdditionalDataFields.ToList(); if (!f.Contains(nameof (CourseProgramOfStudy.Full.Created))) f.Add(nameof (CourseProgramOfStudy.Full.Created)); if (!f.Contains(nameof (CourseProgramOfStudy.Full.CreatedBy))) f.Add(nameof (CourseProgramOfStudy.Full.CreatedBy)); if (!f.Contains(nameof (CourseProgramOfStudy.Full.Modified))) f.Add(nameof (CourseProgramOfStudy.Full.Modified)); if (!f.Contains(nameof (CourseProgramOfStudy.Full.ModifiedBy))) f.Add(nameof (CourseProgramOfStudy.Full.ModifiedBy)); return f.ToArray();; } }
		public override string NewFormTitle { get { return "Add Course Program Of Study"; } }
		public override List<LayoutFieldConfiguration> NewFormFields 
		{ 
			get{ 
				return new List<LayoutFieldConfiguration> { 
					FieldConfiguration.Auto(nameof (CourseProgramOfStudy.Full.Title)),
					FieldConfiguration.Auto(nameof (CourseProgramOfStudy.Full.Code)),
					FieldConfiguration.Auto(nameof (CourseProgramOfStudy.Full.Default)),
					FieldConfiguration.Auto(nameof (CourseProgramOfStudy.Full.Order))
				};
			}
		}
        /// <summary>
        /// Only the key rides along on the new form; the edit form adds the audit fields to this
        /// list.
        /// </summary>
        public override string[] NewFormAdditionalDataFields { get { return new string[] { nameof (CourseProgramOfStudy.Full.CourseProgramOfStudyID) }; } }
    }
}
