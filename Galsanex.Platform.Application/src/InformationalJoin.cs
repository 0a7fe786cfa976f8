/*
 * Stores a link between two records, each given by a Guid and a SystemClass id, with a note of up
 * to 100 characters and an optional code. App.NewInformationalJoin builds and saves such a link
 * and cuts the note down to fit. RelatedInvoices reads links where a given invoice is on either
 * side and fills the extra properties on Full with both invoice numbers and the other invoice's
 * id. GetListForRightObject lists links by their right side only. A delete hook, a pick list
 * ordered by note and the Full subtype complete the type.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Galsanex.Common.Lib;
using Galsanex.Common.Lib.Application;
using Galsanex.Common.Admin.Views;
using Galsanex.Common.Admin;
using Galsanex.Common.Lib.Validation;
using Galsanex.Platform.Application.Data;
using System.Transactions;
using Galsanex.Platform.Application.Views;
using System.Data.Linq.SqlClient;
using System.Xml.Serialization;


namespace Galsanex.Platform.Application
{
[GenerateOrder(new String[] {"InformationalJoinID","LeftObjectID","LeftSystemClassID","RightObjectID","RightSystemClassID","Note"})]
[InformationalJoin.CascadingDelete]
public class InformationalJoin : GalsanexPlatformObject<InformationalJoin,tw_InformationalJoin>
{
	[PrimaryKey]
	[NewValue(NewValue.SpecialValue.NewGuid)]

	[IsRequired] [NiceName("Informational Join") ] [Sortable][DataField][DoNotEncode]	[Hidden]	[Disabled]	
	public System.Guid InformationalJoinID
	{
		get;
		set;
	}

	[IsRequired] [NiceName("Left Object") ] [Sortable][DataField][DoNotEncode]	
	public System.Guid LeftObjectID
	{
		get;
		set;
	}

	// Pairs with LeftObjectID: the Guid picks the record and this id its SystemClass, so callers
	// set both together; RelatedInvoices ignores the class ids and instead checks whether each
	// Guid matches an invoice.
	[ForeignKey(typeof(SystemClass), "Title", "LeftSystemClassTitle", "LeftSystemClass")][PicklistField(PicklistName=typeof(SystemClass.SystemClassPickList), Mode=PicklistMode.Locate)][IsRequired] [NiceName("Left System Class") ] [Sortable][DataField][DoNotEncode]	
	public System.Int32 LeftSystemClassID
	{
		get;
		set;
	}

	[IsRequired] [NiceName("Right Object") ] [Sortable][DataField][DoNotEncode]	
	public System.Guid RightObjectID
	{
		get;
		set;
	}

	[ForeignKey(typeof(SystemClass), "Title", "RightSystemClassTitle", "RightSystemClass")][PicklistField(PicklistName=typeof(SystemClass.SystemClassPickList), Mode=PicklistMode.Locate)][IsRequired] [NiceName("Right System Class") ] [Sortable][DataField][DoNotEncode]	
	public System.Int32 RightSystemClassID
	{
		get;
		set;
	}

	[IsRequired] [NiceName("Note") ] [Sortable][DataField][DoNotEncode]	[StringLength(100)]	[Searchable]	[NewValue("")]	
	public string Note
	{
		get;
		set;
	}

	[IsRequired] [NiceName("Created") ] [Sortable][DataField][DoNotEncode]	[Disabled]	[NewValue(NewValue.SpecialValue.Now)]	[DatetimeDisplay(Display=DatetimeDisplayEnum.Time)]	
	public System.DateTime Created
	{
		get;
		set;
	}

	[NiceName("Created By") ] [Sortable][DataField][DoNotEncode]	[Disabled]	
	public System.Guid? CreatedBy
	{
		get;
		set;
	}

	[IsRequired] [NiceName("Modified") ] [Sortable][DataField][DoNotEncode]	[Disabled]	[NewValue(NewValue.SpecialValue.Now)]	[DatetimeDisplay(Display=DatetimeDisplayEnum.Time)]	
	public System.DateTime Modified
	{
		get;
		set;
	}

	[NiceName("Modified By") ] [Sortable][DataField][DoNotEncode]	[Disabled]	
	public System.Guid? ModifiedBy
	{
		get;
		set;
	}

	// Unlike Note, Code is not marked IsRequired, and NewInformationalJoin copies whatever it is
	// given, including null.
	[NiceName("Code") ] [Sortable][DataField][DoNotEncode]	[Searchable]	[StringLength(50)]	[NewValue("")]	
	public string Code
	{
		get;
		set;
	}

	public InformationalJoin()
	{
	}

	public InformationalJoin(tw_InformationalJoin obj) : base(obj)
	{
	}

	public override System.Data.Linq.DataContext GetDataContext()
	{
		PlatformDataContext ctx = new PlatformDataContext(GetConnectionString());
		// 36000 seconds gives each command up to ten hours.
		ctx.CommandTimeout = 36000;
		return ctx;
	}

	protected static PlatformDataContext NewDataContext
	{
	    get
	    {
	        // Every read yields a new context that the caller must dispose.
	        return new InformationalJoin().GetDataContext() as PlatformDataContext;
	    }
	}

	public override int GetSystemClassId()
	{
		throw new Exception("The type InformationalJoin does not have its SystemClassId set!");
	}

	public override string SecurableName
	{
		get
		{
			return "InformationalJoin";
		}
	}

	public class App : GalsanexCrudApplicationLogic<InformationalJoin, tw_InformationalJoin, InformationalJoin.Full, System.Guid, InformationalJoin.App>
	{
        /// <summary>
        /// Adds a new Informational Join between the supplied relationships.
        /// </summary>
        public static ValidationResultCollection NewInformationalJoin( string Code, Guid LeftObjectID, int LeftObjectSystemClassID, Guid RightObjectID, int RightObjectSystemClassID, string Note )
        {
            // New() supplies the starting values, then every caller-supplied field is set before
            // the single Update, whose ValidationResultCollection is handed back as is.
            var ij = New();
            ij.Code = Code;
            ij.LeftObjectID = LeftObjectID;
            ij.LeftSystemClassID = LeftObjectSystemClassID;
            ij.RightObjectID = RightObjectID;
            ij.RightSystemClassID = RightObjectSystemClassID;

            // Null or empty becomes "" because Note is required; longer notes are cut to fit
            // StringLength(100), so a 130-character note keeps its first 100 characters and a
            // 100-character note is kept whole.
            if ( String.IsNullOrEmpty( Note ) )
                ij.Note = "";
            else
            {
                if ( Note.Length > 100 )
                    ij.Note = Note.Substring( 0, 100 );
                else
                    ij.Note = Note;
            }

            return Update( ij );
        }
        
        
        /// <summary>
        /// The joins between the invoice and other invoices (the invoice on either side), each
        /// with the other invoice's ID and both sides' invoice numbers.
        /// </summary>
        public static PagedResult<InformationalJoin.Full> RelatedInvoices( Guid InvoiceID, QueryModifier modifier = null )
        {
            using ( var ctx = NewDataContext )
            {
                // A join is kept only when both ends resolve to an invoice number. Each let clause
                // looks up the invoice whose id is that side's Guid, and a side with no such
                // invoice, or with a null number, gives null and drops the row. ToList runs the
                // whole query before the projection below.
                var rows = ( from j in ctx.tw_InformationalJoins
                             where j.LeftObjectID == InvoiceID || j.RightObjectID == InvoiceID
                             let left = ctx.tw_Invoices.Where( i => i.InvoiceID == j.LeftObjectID ).Select( i => i.InvoiceNumber ).FirstOrDefault()
                             let right = ctx.tw_Invoices.Where( i => i.InvoiceID == j.RightObjectID ).Select( i => i.InvoiceNumber ).FirstOrDefault()
                             where left != null && right != null
                             select new { j, left, right } ).ToList();
                // OtherInvoiceID takes the side opposite InvoiceID: for a join with Left A and
                // Right B, asking for B gives A. AsQueryable over a List runs in memory, so
                // whatever Apply does with modifier happens after every matching row has been
                // loaded.
                return rows.Select( x => new InformationalJoin.Full( x.j )
                {
                    LeftTitle = x.left,
                    RightTitle = x.right,
                    OtherInvoiceID = x.j.LeftObjectID == InvoiceID ? x.j.RightObjectID : x.j.LeftObjectID
                } ).AsQueryable().Apply( ctx, modifier );
            }
        }

        /// <summary>
        /// Gets the Informational Join for a Right Object (Like an Order)
        /// </summary>
        public static List< InformationalJoin > GetListForRightObject( Guid RightObjectID )
        {
            using ( var ctx = NewDataContext )
            {
                // Only the right side is matched, so a join where this object is on the left is
                // not returned.
                var ij = from x in ctx.tw_InformationalJoins where x.RightObjectID == RightObjectID select new InformationalJoin( x );
                // ToList runs the query while the context is open; returning the deferred query
                // instead would leave it to run after the using block has disposed the context.
                return ij.ToList();
            }
        }
	}

	public class SystemFilters
	{
	}

	public class CascadingDelete : Galsanex.Common.Lib.Application.CascadingDelete
	{
	    public override ValidationResultCollection OnBeforeDelete(object to_delete, bool Confirmed, System.Data.Linq.DataContext ctx)
	    {
            /*
	         * To display a delete confirmation pop-up, go to the "OnBeforeDelete" function of the deleted 
	         * object's type (Like InformationalJoin) within the solution files  
	         * and add to the delete_string variable. If there's nothing that warrants a delete confirmation 
	         * popup then there's still some works we need to do like deleting the values that a Parent
	         * Cascaded Delete relationship doesn't by default
	         * (Like ProductIdentifierType not deleting ProductID values and DistributorIdentifierType value deletes)
	         */

            ValidationResultCollection vrc = ValidationResultCollection.Success;

            // An object that is not an InformationalJoin returns success without opening a
            // transaction.
            InformationalJoin me = to_delete as InformationalJoin;
            if ( me == null ) return vrc;

            using ( TransactionScope t = TransactionHelper.NewReadCommitted() )
            {
                string delete_string = "";
                
                if ( !String.IsNullOrEmpty( delete_string ) && vrc.WasSuccessful )
                {
                    vrc.AddResult( new ValidationResult
                    {
                        Message = "Are you sure you want to delete this record?<br/><br/>" + delete_string,
                        ResultWarningLevel = ValidationResult.ValidateResultWarningLevelEnum.Warning
                    } );
                }

                if ( vrc.WasSuccessful )
                    t.Complete();

                return vrc;
            }
        }
	}

	public class InformationalJoinPickList : PickList
	{
		public override List<PickListItem> GetItems(object key)
		{
			List<PickListItem> list = new List<PickListItem>();

			// Items are ordered by Note, and the key adds no filter.
			var qm = QueryModifier.EnsureDefaultSorting(null, "Note");
			PagedResult<InformationalJoin.Full> informationalJoin = null;

			bool ok = true;

		    ParameterDictionary dict = key as ParameterDictionary ?? new ParameterDictionary();
			if ( dict != null )
			{
			}
			
			
			if ( ok )
				informationalJoin = InformationalJoin.App.Search(qm);

			// No rows yields a single placeholder item whose value is null.
			if ( informationalJoin == null || informationalJoin.TotalRecords == 0 )
			{
				return new List<PickListItem>
				{
					new PickListItem("None to display", null)
				};
			}

			foreach ( var p in informationalJoin )
				list.Add(new PickListItem(p.Note.ToString(), p.InformationalJoinID.ToString() ) );

			return list;
		}

		public override System.Type OperatingOnType
		{
			get
			{
				return typeof( InformationalJoin );
			}

			// The setter discards any assignment, so OperatingOnType stays InformationalJoin.
			set{}
		}

		public override System.Type FinderType
		{
			get
			{
				return typeof ( InformationalJoinView );
			}
		}
	}

	//***No Foreign Key References to This Type Found***//

	[XmlType("InformationalJoinFull", Namespace="https://www.vendor.example/schemas/InformationalJoinFull")]
	public class Full : InformationalJoin, IExtend<InformationalJoin, InformationalJoin.Full>
	{
		public Full()
		{
		}

		public Full(object obj) 
		{
			ApplicationCommon.Apply( this, obj );
		}

		public Full(object[] args) 
		{
            ApplicationCommon.Apply( this, args );
		}

		
			
			/// <summary>
			/// RelatedInvoices fills these: the right and left invoice numbers, and the id of the
			/// invoice opposite the one queried.
			/// </summary>
			public string RightTitle { get; set; }
			public string LeftTitle { get; set; }
			public Guid OtherInvoiceID { get; set; }
		
	}

	#region Security Helper Classes
	#endregion 
}
}
