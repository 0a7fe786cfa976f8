using System;
using System.Collections.Generic;
using System.Linq;
using Galsanex.Common.Lib;
using Galsanex.Common.Lib.Application;
using Galsanex.Common.Lib.Data;
using Galsanex.Common.Lib.Validation;

namespace Galsanex.Platform.Application
{
    /// <summary>
    /// Business object over a tw_AddressType row; the CascadingDelete attribute runs the nested
    /// check below before a type is deleted.
    /// </summary>
    [Galsanex.Common.Admin.Views.GenerateNiceView]
    [Galsanex.Common.Admin.Views.GenerateOrder("AddressTypeID", "Title", "Default", "IsPublic")]
    [HasDefaultTrait]
    [AddressType.CascadingDelete]
    public class AddressType : GalsanexPlatformObject<AddressType, Data.tw_AddressType>, IFilterable
    {
        /// <summary>
        /// Each new type gets a fresh GUID as its key; admin views keep it hidden and read-only.
        /// </summary>
        [Galsanex.Common.Lib.Application.PrimaryKey]
        [Galsanex.Common.Lib.Application.NewValue(NewValue.SpecialValue.NEW_GUID)]
        [Galsanex.Common.Lib.Application.IsRequired]
        [Galsanex.Common.Admin.Views.NiceName("Address Type")]
        [Galsanex.Common.Admin.Views.Sortable]
        [Galsanex.Common.Admin.Views.DataField]
        [Galsanex.Common.Admin.Views.DoNotEncode]
        [Galsanex.Common.Admin.Views.Hidden]
        [Galsanex.Common.Admin.Views.Disabled]
        

        

        public System.Guid AddressTypeID { get; set; }

        [Galsanex.Common.Lib.Application.IsRequired]
        [Galsanex.Common.Admin.Views.NiceName("Title")]
        [Galsanex.Common.Admin.Views.Sortable]
        [Galsanex.Common.Admin.Views.DataField]
        [Galsanex.Common.Admin.Views.DoNotEncode]
        [Galsanex.Common.Lib.Application.StringLength(100)]
        [Galsanex.Common.Admin.Views.Searchable]
        [Galsanex.Common.Lib.Application.NewValue("")]

        

        public string Title { get; set; }

        /// <summary>
        /// New types start as non-default. Nothing here limits the flag to one row, so
        /// GetDefaultAddressTypeID takes the first flagged row in its search page.
        /// </summary>
        [Galsanex.Common.Admin.Views.NiceName("Default")]
        [Galsanex.Common.Admin.Views.Sortable]
        [Galsanex.Common.Admin.Views.DataField]
        [Galsanex.Common.Admin.Views.DoNotEncode]
        [Galsanex.Common.Admin.Views.BoolDisplay("Yes","No", "unknown")]
        [Galsanex.Common.Lib.Application.NewValue(false)]

        

        public bool Default { get; set; }

        /// <summary>
        /// Defaults to true, so types made by GetOrCreate show up in GetPublic.
        /// </summary>
        [Galsanex.Common.Admin.Views.NiceName("Is Public")]
        [Galsanex.Common.Admin.Views.Sortable]
        [Galsanex.Common.Admin.Views.DataField]
        [Galsanex.Common.Admin.Views.DoNotEncode]
        [Galsanex.Common.Admin.Views.BoolDisplay("Yes","No", "unknown")]
        [Galsanex.Common.Lib.Application.NewValue(true)]

        

        public bool IsPublic { get; set; }

        /// <summary>
        /// Set to the current time on creation; Get uses it to choose the newest of several rows
        /// with the same title.
        /// </summary>
        [Galsanex.Common.Lib.Application.IsRequired]
        [Galsanex.Common.Admin.Views.NiceName("Created")]
        [Galsanex.Common.Admin.Views.Sortable]
        [Galsanex.Common.Admin.Views.DataField]
        [Galsanex.Common.Admin.Views.DoNotEncode]
        [Galsanex.Common.Admin.Views.Disabled]
        [Galsanex.Common.Lib.Application.NewValue(NewValue.SpecialValue.NOW)]
        [DatetimeDisplay(Display = DatetimeDisplayEnum.DatetimeMilitaryWithSorting)]
        

        

        public System.DateTime Created { get; set; }

        [Galsanex.Common.Admin.Views.NiceName("Created By")]
        [Galsanex.Common.Admin.Views.Sortable]
        [Galsanex.Common.Admin.Views.DataField]
        [Galsanex.Common.Admin.Views.DoNotEncode]
        [Galsanex.Common.Admin.Views.Disabled]
        

        

        public System.Guid? CreatedBy { get; set; }

        [Galsanex.Common.Lib.Application.IsRequired]
        [Galsanex.Common.Admin.Views.NiceName("Modified")]
        [Galsanex.Common.Admin.Views.Sortable]
        [Galsanex.Common.Admin.Views.DataField]
        [Galsanex.Common.Admin.Views.DoNotEncode]
        [Galsanex.Common.Admin.Views.Disabled]
        [Galsanex.Common.Lib.Application.NewValue(NewValue.SpecialValue.NOW)]
        [DatetimeDisplay(Display = DatetimeDisplayEnum.DatetimeMilitaryWithSorting)]
        

        

        public System.DateTime Modified { get; set; }

        [Galsanex.Common.Admin.Views.NiceName("Modified By")]
        [Galsanex.Common.Admin.Views.Sortable]
        [Galsanex.Common.Admin.Views.DataField]
        [Galsanex.Common.Admin.Views.DoNotEncode]
        [Galsanex.Common.Admin.Views.Disabled]
        

        

        public System.Guid? ModifiedBy { get; set; }


        /// <summary>
        /// Instantiates the class
        /// </summary>
        public AddressType() : base() 
        {
        }

        /// <summary>
        /// Instantiates the class using the provided type from a LINQ database
        /// </summary>
        /// <param name="obj"></param>
        public AddressType(Data.tw_AddressType obj) : base(obj) { }

        /// <summary>
        /// Create a new instantiation of a Data.PlatformDataContext which this object would use for the database, using this object's connectionstring
        /// </summary>
        /// <returns></returns>
        public override System.Data.Linq.DataContext GetDataContext()
        {
            var ctx = new Data.PlatformDataContext(this.GetConnectionString());
			// DataContext.CommandTimeout is in seconds, so this allows statements up to ten hours
			// instead of the default 30 seconds.
			ctx.CommandTimeout = 36000;
            return ctx;
        }

        /// <summary>
        /// Create a new instantiation of the Data.PlatformDataContext which this object uses for the database.  This version uses the context that this object specifies.
        /// Useful for when you're writing model code.  Don't create contexts directly unles you really need to, because you'll make your
        /// code Connection String dependent.
        /// 
        /// Using a New DataContext from this property will allow you to easily enumerate the member properties without repeating code as Types become added
        /// in the future with their properties.
        /// </summary>
        protected static Data.PlatformDataContext NewDataContext => new AddressType().GetDataContext() as Data.PlatformDataContext;

        /// <summary>
        /// Returns the count of records that this filtration object will return
        /// </summary>
        /// <param name="FilterIDOrFilterConditionID"></param>
        /// <returns></returns>
        int IFilterable.GetFilterCount(Guid FilterIDOrFilterConditionID)
        {
            QueryModifier qm = new QueryModifier();
            qm.FilterID = FilterIDOrFilterConditionID;
            using (var ctx = NewDataContext)
            {
                IQueryable<Full> q = App.search_query(ctx, qm);
                int c = q.Apply(ctx, qm).Count();
                return c;
            }
        }



        /// <summary>
        /// Gets the system class ID for this type of object
        /// </summary>
        /// <returns></returns>
        public override int GetSystemClassId()
        {

            // Always throws, because this type has no system class id.
            throw new Exception("The type AddressType does not have its SystemClassId set!");

        }

        /// <summary>
        /// Gets the security name of this object
        /// </summary>
        public override string SecurableName
        {
            get
            {
                return "AddressType";
            }
        }

        public class SystemFilters
        {
            public SystemFilters()
            {
            }
        }


        /// <summary>
        /// Any rules that determines how generic logic operates on the Business Object
        /// </summary>
        public class App : GalsanexCrudApplicationLogic<AddressType, Data.tw_AddressType, Full, Guid, App>
        {
			/// <summary>
		    /// Retrieves the default address type
		    /// </summary>
			public static Guid GetDefaultAddressTypeID()
			{
			    Guid? addressType = null;
				var ats = AddressType.App.Search();

				if (ats != null && ats.PagedData.Count > 0)
				{
					// A row flagged Default wins. Otherwise the first row of the search page is
					// used, so the result depends on the search's default order.
					var defaultAT = ats.PagedData.Where(at => at.Default).FirstOrDefault();
					if (defaultAT != null)
						addressType = defaultAT.AddressTypeID;
					else
						addressType = ats.PagedData[0].AddressTypeID;
				}
				// An empty table throws here rather than returning an empty Guid, so callers
				// always get a real key.
				if (!addressType.HasValue) throw new Exception("Please add an Address Type before adding new addresses.");
				return addressType.Value;
			}

		    /// <summary>
		    /// Retrieves the "Work" type address.  If one does not exist, one will be created
		    /// </summary>
		    /// <returns></returns>
			public static AddressType GetOrCreateWorkType() { return GetOrCreate("Work"); }
		    /// <summary>
		    /// Retrieves the address type with the specified title.  If one does not exist, one will be created
		    /// </summary>
		    /// <returns></returns>
			public static AddressType GetOrCreate(string Title)
			{
				using (var ctx = AddressType.NewDataContext)
				{
					// Looks up an exact title match. A new row takes the NewValue defaults: public
					// and non-default.
					var at = AddressType.App.Get(Title);
					if (at == null)
					{
						at = AddressType.App.New();
						at.Title = Title;
						AddressType.App.Update(at);
					}
					return at;
				}
			}

		    /// <summary>
		    /// Retrieves a list of address types that have IsPublic set to True or Default set as True
		    /// </summary>
		    /// <returns></returns>
			public static List<Full> GetPublic()
			{
				using (var ctx = AddressType.NewDataContext)
				{
					// Default rows are included even when not public. The list is ordered by title
					// from Z to A.
					var addressTypes = search_query(ctx).OrderByDescending(at => at.Title).Where(at => at.IsPublic || at.Default);
					return addressTypes.ToList();
				}
			}

			/// <summary>
			/// Gets a specific address type by using the exact name of the type.
			/// </summary>
			public static AddressType Get(string Title)
			{
                using (var ctx = AddressType.NewDataContext)
                {
                    // The comparison runs in SQL, so case sensitivity follows the column's
                    // collation. With duplicate titles, the most recently created row is returned.
                    IQueryable<AddressType> q = from adt in ctx.tw_AddressTypes
                                                where adt.Title == Title
												orderby adt.Created descending
                                                select new AddressType(adt);
                    return q.FirstOrDefault();
                }

			}

		    /// <summary>
		    /// Replaces AddressType keys with others and deletes the original Address type
		    /// </summary>
			public static ValidationResultCollection ReplaceAndDelete(Guid ReplaceID, Guid WithID)
			{
				using (var ctx = NewDataContext)
				{
					// Moves references from ReplaceID to WithID in this context; the list passes
					// the address-type table's own name.
					var result = FindGuid.ReplaceGuid(ReplaceID, WithID, ctx, new List<string>() { nameof(Data.tw_AddressType) });
					// Delete runs only after the replace succeeded. A failed replace returns its
					// result and the old type stays.
					if (result.WasSuccessful) result += Delete(ReplaceID, true);
					return result;
				}
			}
        }


		/// <summary>
		/// Gives the derived class its own XML type name and namespace, separate from AddressType.
		/// </summary>
		[System.Xml.Serialization.XmlType("AddressTypeFull", Namespace = "https://schemas.vendor.example/schemas/AddressTypeFull")]
		public class Full : AddressType, IExtend<AddressType, Full>
		{


			/// <summary>Initializes a new instance of the <see cref="Full" /> class.</summary>
			public Full() : base() { }
			/// <summary>Initializes a new instance of the <see cref="Full" /> class.</summary>
			/// <param name="obj">The object.</param>
			public Full(object obj) => ApplicationCommon.Apply(this, obj);

			/// <summary>Initializes a new instance of the <see cref="Full" /> class.</summary>
			/// <param name="args">The arguments.</param>
			public Full(params object[] args) => ApplicationCommon.Apply(this, args);
		}

		public class CascadingDelete : Galsanex.Common.Lib.Application.CascadingDelete
        {
            public override ValidationResultCollection OnBeforeDelete(object to_delete, bool Confirmed, System.Data.Linq.DataContext ctx)
			{
				var result = ValidationResultCollection.Success;
				// Objects of any other type pass with an unchanged success result.
				if (!(to_delete is AddressType at)) return result;
				// The scope completes only when the delete is allowed. Otherwise it is disposed
				// without Complete, so its work is not committed.
				using (var trn = TransactionHelper.NewReadCommitted())
				{
					string warningMessage = "";
					int results = 0;
					var ajs = AddressJoin.App.GetByAddressTypeID(at.AddressTypeID);
					// A null result or a zero total counts as unused; any use at all blocks the
					// delete.
					if (ajs?.TotalRecords > 0) results = (int)ajs.TotalRecords;
					if(results > 0)
						result += ValidationResult.Exception($"Cannot delete because <b>{ajs.TotalRecords}</b> Addresses are using this Address Types");
					if (!string.IsNullOrEmpty(warningMessage) && result.WasSuccessful) result.AddResult(new ValidationResult() { ResultWarningLevel = ValidationResult.ValidateResultWarningLevelEnum.Warning, Message = $"Are you sure you want to delete this record?<br/><br/>" + warningMessage });
					if (result.WasSuccessful) trn.Complete();
					return result;
				}


			}
        }

        public class AddressTypePickList : Galsanex.Common.Admin.Views.PickList
        {
            public override List<Galsanex.Common.Admin.Views.PickListItem> GetItems(object key)
            {
                var pli = new List<Galsanex.Common.Admin.Views.PickListItem>();
                // Items are sorted by Title unless other sorting is set.
                var qm = QueryModifier.EnsureDefaultSorting(null, nameof(AddressType.Title));
                PagedResult<AddressType.Full> objs = null;
                bool go = true;
                var pl_params = key as ParameterDictionary ?? new ParameterDictionary();
                if (pl_params != null)
                {
                }
                if (go)
                    objs = AddressType.App.Search(qm);
                // An empty result yields one placeholder item with a null value, so the list is
                // never empty.
                if (objs == null || objs.TotalRecords == 0)
                {
                    var li = new List<Galsanex.Common.Admin.Views.PickListItem>();
                    li.Add(new Galsanex.Common.Admin.Views.PickListItem("None to display", null));
                    return li;
                }
                foreach (var item in objs)
                    pli.Add(new Galsanex.Common.Admin.Views.PickListItem(item.Title.ToString(), item.AddressTypeID.ToString()));

                return pli;
            }

            public override Type OperatingOnType
            {
                get { return typeof(AddressType); }
                // Assignments are ignored; the type is always AddressType.
                set { }
            }

            public override Type FinderType
            {
                get
                {
                    return typeof(Galsanex.Platform.Application.Views.AddressTypeView);
                }
            }

        }
    }
}
