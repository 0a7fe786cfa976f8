/*
 * Defines the school district entity. Attributes on its properties set labels, validation limits
 * and new-record defaults. The nested App class adds lookup and creation by title on top of the
 * shared CRUD logic. Deletes go through the CascadingDelete attribute, which refuses the delete
 * while enrollments still reference the district. Filter counts and the pick list both read
 * through App's search. Each data access opens its own context from NewDataContext and disposes
 * it.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using Galsanex.Common.Admin.Views;
using Galsanex.Common.Lib;
using Galsanex.Common.Lib.Application;
using Galsanex.Common.Lib.Linq;
using Galsanex.Common.Lib.Validation;
using System.Transactions;
using System.Data.Linq;
using System.Web;

namespace Galsanex.Platform.Application
{
    /// <summary>
    /// The CascadingDelete attribute names the nested class below, which vets deletes of this type.
    /// </summary>
    [GenerateOrder("SchoolDistrictID", "Title", "Description", "Abbreviation", "Code", "Default")]
    [SchoolDistrict.CascadingDelete]
    public class SchoolDistrict : GalsanexPlatformObject<SchoolDistrict, Data.tw_SchoolDistrict>, IFilterable
    {
        /// <summary>
        /// The primary key is hidden and not editable, and new objects get a fresh Guid.
        /// </summary>
        [NiceName("School District")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        [Hidden]
        [Disabled]
        [PrimaryKey]
        [NewValue(NewValue.SpecialValue.NewGuid)]
        [IsRequired()]
        public System.Guid SchoolDistrictID { get; set; }

        /// <summary>
        /// Title is the only required text field. Get and GetOrCreate match districts on it by
        /// equality.
        /// </summary>
        [NiceName("Title")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        [StringLength(100)]
        [Searchable]
        [IsRequired()]
        [NewValue("")]
        public System.String Title { get; set; }

        [NiceName("Description")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        [StringLength(1000)]
        [Searchable]
        [IsTextArea()]
        [NewValue("")]
        public System.String Description { get; set; }

        [NiceName("Abbreviation")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        [StringLength(50)]
        [Searchable]
        [NewValue("")]
        public System.String Abbreviation { get; set; }

        /// <summary>
        /// Code is limited to 20 characters. GetOrCreate derives it from the title.
        /// </summary>
        [NiceName("Code")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        [StringLength(20)]
        [Searchable]
        [NewValue("")]
        public System.String Code { get; set; }

        [NiceName("Default")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        [BoolDisplay("Yes", "No")]
        [NewValue(false)]
        public System.Boolean Default { get; set; }

        /// <summary>
        /// Created is stamped on new objects and decides which district Get returns when several
        /// share a title.
        /// </summary>
        [NiceName("Created")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        [Disabled]
        [NewValue(NewValue.SpecialValue.DateTimeNow)]
        [IsRequired()]
        [DatetimeDisplay(Display = DatetimeDisplayEnum.Full)]
        public System.DateTime Created { get; set; }

        [NiceName("Created By")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        [Disabled]
        public System.Guid? CreatedBy { get; set; }

        [NiceName("Modified")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        [Disabled]
        [NewValue(NewValue.SpecialValue.DateTimeNow)]
        [IsRequired()]
        [DatetimeDisplay(Display = DatetimeDisplayEnum.Full)]
        public System.DateTime Modified { get; set; }

        [NiceName("Modified By")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        [Disabled]
        public System.Guid? ModifiedBy { get; set; }

        public SchoolDistrict() : base()
        {
        }

        public SchoolDistrict(Data.tw_SchoolDistrict obj) : base(obj)
        {
        }

        public override System.Data.Linq.DataContext GetDataContext()
        {
            // 36000 seconds is a 10-hour command timeout for every query on this context.
            return new Data.PlatformDataContext(GetConnectionString()) { CommandTimeout = 36000 };
        }

        protected static Data.PlatformDataContext NewDataContext
        {
            // A throwaway instance supplies the connection. Callers own the returned context and
            // dispose it with using.
            get { return new SchoolDistrict().GetDataContext() as Data.PlatformDataContext; }
        }

        /// <summary>
        /// Wraps a filter or filter-condition ID in a query modifier and counts the rows the
        /// filtered search yields.
        /// </summary>
        int IFilterable.GetFilterCount(Guid FilterIDOrFilterConditionID)
        {
            var mod = new QueryModifier();

            mod.FilterID = FilterIDOrFilterConditionID;

            using (var ctx = NewDataContext)
            {
                var query = App.search_query(ctx, mod);
                query = query.Apply(ctx, mod).AsQueryable();
                return query.Count();
            }
        }

        public override int GetSystemClassId()
        {
            throw new Exception("The type SchoolDistrict does not have its SystemClassId set!");
        }

        public override string SecurableName
        {
            get
            {
                return "SchoolDistrict";
            }
        }

        public class App : GalsanexCrudApplicationLogic<SchoolDistrict, Data.tw_SchoolDistrict, Full, Guid, SchoolDistrict.App>
        {
            public static SchoolDistrict GetOrCreate(string Title)
            {
                // A null or empty title returns null without touching the database.
                if (String.IsNullOrEmpty(Title)) return null;

                // The lookup runs first, so an existing district with this title is reused instead
                // of duplicated.
                var d = Get(Title);

                if (d == null)
                {
                    d = New();
                    d.Title = Title;

                    // Abbreviation is the first character of the title. Code is the title
                    // upper-cased with spaces removed, passed through SubstringForgiving(0, 19).
                    // For example, "North Valley" gives "N" and "NORTHVALLEY".
                    d.Abbreviation = Title.First().ToString();
                    d.Code = Title.ToUpper().Replace(" ", "").SubstringForgiving(0, 19);
                    // Update saves the new district, and d is returned after it.
                    var result = Update(d);
                }

                return d;
            }

            public static SchoolDistrict Get(string Title)
            {
                using (var ctx = NewDataContext)
                {
                    // When several districts share the title, the one with the earliest Created
                    // wins. No match gives null.
                    var obj = (from x in ctx.tw_SchoolDistricts where x.Title == Title orderby x.Created select new SchoolDistrict(x)).FirstOrDefault();
                    return obj;
                }
            }

        }

        public class SystemFilters
        {
        }

        public class CascadingDelete : Galsanex.Common.Lib.Application.CascadingDelete
        {
            /// <summary>
            /// Runs before a delete. For objects that are not SchoolDistricts it returns Success
            /// unchanged.
            /// </summary>
            public override ValidationResultCollection OnBeforeDelete(object to_delete, bool Confirmed, System.Data.Linq.DataContext ctx)
            {
                var result = ValidationResultCollection.Success;

                var del = to_delete as SchoolDistrict;

                if (del == null) return result;

                // The checks run in a read-committed transaction, which is completed only when
                // every check has passed.
                using (var transaction = TransactionHelper.NewReadCommitted())
                {

                    #region Delete Checks
                    string confirmation_text = "";                    

                    #region Usage

                    // Any enrollment that references the district adds an exception result, which
                    // blocks the delete and reports the count. For example, 3 enrollments give
                    // "Cannot delete because <b>3</b> Enrollments are using this School
                    // Districts".
                    var Enrollments = Enrollment.App.GetBySchoolDistrictID(del.SchoolDistrictID);
                    if (Enrollments != null && Enrollments.TotalRecords > 0) result += (ValidationResult.Exception(String.Format("Cannot delete because <b>{0}</b> Enrollments are using this School Districts", Enrollments.TotalRecords)));
                    #endregion

                    #region Confirmation

                    if (!String.IsNullOrEmpty(confirmation_text) && result.WasSuccessful) result.AddResult(new ValidationResult()
                    {
                        ResultWarningLevel = ValidationResult.ValidateResultWarningLevelEnum.Warning,
                        Message = "Are you sure you want to delete this record?<br/><br/>" + confirmation_text
                    });
                    #endregion

                    #endregion

                    // Disposing the scope without calling Complete rolls the transaction back.
                    if (result.WasSuccessful) transaction.Complete();
                    return result;
                }
            }
        }

        [System.Xml.Serialization.XmlType("SchoolDistrictFull", Namespace = "https://schemas.example/schemas/SchoolDistrictFull")]
        public class Full : SchoolDistrict, IExtend<SchoolDistrict, SchoolDistrict.Full>
        {
            public Full() : base() { }
            public Full(object obj)
            {
                ApplicationCommon.Apply(this, obj);
            }
            public Full(object[] args)
            {
                ApplicationCommon.Apply(this, args);
            }
        }

        public class SchoolDistrictPickList : Galsanex.Common.Admin.Views.PickList
        {
            public override List<PickListItem> GetItems(object key)
            {
                var list = new List<PickListItem>();

                // Pick list items are sorted by Title.
                var qm = QueryModifier.EnsureDefaultSorting(null, "Title");

                PagedResult<Full> objs = null;
                var good_key = true;
                var prms = key as ParameterDictionary ?? new ParameterDictionary();

                if (good_key) objs = App.Search(qm);

                // An empty result gives one placeholder item with a null value, so callers never
                // receive an empty list.
                if (objs == null || objs.TotalRecords == 0)
                {
                    return new List<PickListItem>() { new PickListItem("None to display", null) };
                }

                foreach (var obj in objs)
                {
                    // The displayed text is the title and the value is the district ID as a
                    // string.
                    list.Add(new PickListItem(obj.Title.ToString(), obj.SchoolDistrictID.ToString()));
                }

                return list;
            }

            public override Type OperatingOnType
            {
                get
                {
                    return typeof(Galsanex.Platform.Application.SchoolDistrict);
                }
                // Assignments are ignored, so the type always stays SchoolDistrict.
                set
                {
                }
            }

            public override Type FinderType
            {
                get
                {
                    // SchoolDistrictView is returned as the finder view for this pick list.
                    return typeof(Galsanex.Platform.Application.Views.SchoolDistrictView);
                }
            }
        }
    }
}
