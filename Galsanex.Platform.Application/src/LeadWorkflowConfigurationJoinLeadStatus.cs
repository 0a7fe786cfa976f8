/*
 * Defines a persisted link between a lead workflow configuration and a lead status, together with
 * its data-access logic, delete checks, an extended read model and a picklist. The nested App
 * class filters, creates and updates links through the shared CRUD base and adds queries for a
 * lead's statuses and a phase's statuses. Update fills in a missing configuration ID from a phase
 * link before saving. Full carries the joined titles and status fields that the queries and
 * selections supply. Static queries open their own data context through NewDataContext and dispose
 * it when done.
 */
using System;
using System.Linq;
using Galsanex.Common.Lib;
using Galsanex.Common.Lib.Application;
using Galsanex.Common.Lib.Validation;
using Galsanex.Common.Lib.Linq;
using Galsanex.Common.Admin.Views;
using Galsanex.Platform.Application.Data;
using Galsanex.Platform.Application.Views;
using System.Collections.Generic;


namespace Galsanex.Platform.Application
{


	[LeadWorkflowConfigurationJoinLeadStatus.CascadingDelete ]
	public class LeadWorkflowConfigurationJoinLeadStatus : GalsanexPlatformObject<LeadWorkflowConfigurationJoinLeadStatus, tw_LeadWorkflowConfigurationJoinLeadStatus>
	{

		/// <summary>
		/// A new GUID is assigned when a record is created, so callers never need to supply the
		/// key.
		/// </summary>
		[PrimaryKey]
		[NewValue(NewValue.SpecialValue.NewGuid)]
		[IsRequired(true)]
		[NiceName("Lead Workflow Configuration Join Lead Status"), Sortable(true), DataField, DoNotEncode, Hidden(true), Disabled(true)]
		public Guid LeadWorkflowConfigurationJoinLeadStatusID { get; set; }


		/// <summary>
		/// The configuration's Title is exposed as LeadWorkflowConfigurationTitle, which is the
		/// property that Full declares.
		/// </summary>
		[PicklistField(PicklistName = typeof(Galsanex.Platform.Application.LeadWorkflowConfiguration.LeadWorkflowConfigurationPickList), Mode=PicklistMode.Read)]
		[ForeignKey(typeof(LeadWorkflowConfiguration), "Title", "LeadWorkflowConfigurationTitle", "Lead Workflow Configuration")]
		[IsRequired(true)]
		[NiceName("Lead Workflow Configuration"), Sortable(true), DataField, DoNotEncode]
		public Guid LeadWorkflowConfigurationID { get; set; }



		/// <summary>
		/// The picklist offers only statuses that are not already in a workflow, which keeps a
		/// configuration from linking the same status twice through the UI.
		/// </summary>
		[PicklistField(PicklistName = typeof(LeadStatusNotInWorkflowPickList), Mode=PicklistMode.Read)]
		[ForeignKey(typeof(LeadStatus), "Title", "LeadStatusTitle", "Lead Status")]
		[IsRequired(true)]
		[NiceName("Lead Status"), Sortable(true), DataField, DoNotEncode]
		public Guid LeadStatusID { get; set; }



		/// <summary>
		/// Filled with the current time on creation and disabled for editing in forms.
		/// </summary>
		[IsRequired(true)]
		[NewValue(NewValue.SpecialValue.DateTimeNow)]
		[NiceName("Created"), Sortable(true), DataField, DoNotEncode, Disabled(true)]
		public DateTime Created { get; set; }

		[NiceName("Created By"), Sortable(true), DataField, DoNotEncode, Disabled(true)]
		public Guid? CreatedBy { get; set; }

		/// <summary>
		/// Also set to the current time on creation, so a fresh record has Modified equal to
		/// Created.
		/// </summary>
		[IsRequired(true)]
		[NewValue(NewValue.SpecialValue.DateTimeNow)]
		[NiceName("Modified"), Sortable(true), DataField, DoNotEncode, Disabled(true)]
		public DateTime Modified { get; set; }

		[NiceName("Modified By"), Sortable(true), DataField, DoNotEncode, Disabled(true)]
		public Guid? ModifiedBy { get; set; }

      public LeadWorkflowConfigurationJoinLeadStatus()
         : base()
		{
		}

		public LeadWorkflowConfigurationJoinLeadStatus(tw_LeadWorkflowConfigurationJoinLeadStatus obj)
         : base(obj)
		{
		}


      /// <summary>
      /// CommandTimeout is in seconds, so 36000 lets a single command run for up to ten hours.
      /// </summary>
      public override System.Data.Linq.DataContext GetDataContext()
		{
			return new PlatformDataContext(GetConnectionString()) { CommandTimeout = 36000 };
		}

		/// <summary>
		/// A static member cannot call the instance GetDataContext, so a throwaway instance is
		/// created for it. Each read returns a new context, which the caller must dispose.
		/// </summary>
		protected static PlatformDataContext NewDataContext
		{
			get
			{
				return new LeadWorkflowConfigurationJoinLeadStatus().GetDataContext() as PlatformDataContext;
			}
		}

      /// <summary>
      /// This always throws, so any code path that asks this type for a system class id fails.
      /// </summary>
      public override int GetSystemClassId()
      {
         throw new Exception("The type LeadWorkflowConfigurationJoinLeadStatus does not have its SystemClassId set!");
      }
      

      public override string SecurableName
      {
         get
         {
            return "LeadWorkflowConfigurationJoinLeadStatus";
         }
      }



		/// <summary>
		/// The CRUD operations for the link type, keyed by Guid and returning Full rows.
		/// </summary>
		public class App : GalsanexCrudApplicationLogic<LeadWorkflowConfigurationJoinLeadStatus, tw_LeadWorkflowConfigurationJoinLeadStatus, Full, Guid, App>
		{
			/// <summary>
			/// A null modifier is replaced with an empty one. A caller's modifier receives the
			/// added column filter, so reusing it afterwards keeps that filter.
			/// </summary>
			public static PagedResult<Full> GetByLeadStatusID(Guid LeadStatusID, QueryModifier modifier = null)
			{
				modifier = modifier ?? new QueryModifier();

				modifier.AddColumnFilter(new ColumnFilter("LeadStatusID", "System.Guid", LeadStatusID.ToString()));
				return Search(modifier);
			}

			/// <summary>
			/// Only LeadStatusID is preset. Other defaults come from the NewValue attributes
			/// through the base New.
			/// </summary>
			public static LeadWorkflowConfigurationJoinLeadStatus NewWithLeadStatusID(Guid LeadStatusID)
			{
				var newObject = New(new ParameterDictionary().AddTo("LeadStatusID", LeadStatusID));
				return newObject;
			}

			public static PagedResult<Full> GetByLeadWorkflowConfigurationID(Guid LeadWorkflowConfigurationID, QueryModifier modifier = null)
			{
				modifier = modifier ?? new QueryModifier();

				modifier.AddColumnFilter(new ColumnFilter("LeadWorkflowConfigurationID", "System.Guid", LeadWorkflowConfigurationID.ToString()));
				return Search(modifier);
			}

			public static LeadWorkflowConfigurationJoinLeadStatus NewWithLeadWorkflowConfigurationID(Guid LeadWorkflowConfigurationID)
			{
				var newObject = New(new ParameterDictionary().AddTo("LeadWorkflowConfigurationID", LeadWorkflowConfigurationID));
				return newObject;
			}


			/// <summary>
			/// The extra columns are read through the status navigation: its phase ID, the phase
			/// title, its order and its code. GetForPhase filters on the search rows' LeadPhaseID
			/// and sorts by LeadStatusOrder, so it needs these names to stay in place.
			/// </summary>
			public override Dictionary<string, System.Linq.Expressions.Expression<Func<tw_LeadWorkflowConfigurationJoinLeadStatus, object>>> AdditionalSelections(System.Data.Linq.DataContext Context)
			{
			    var retval = new Dictionary<string, System.Linq.Expressions.Expression<Func<tw_LeadWorkflowConfigurationJoinLeadStatus, object>>>();
				retval.Add("LeadPhaseID", x => x.tw_LeadStatus.LeadPhaseID );
				retval.Add("LeadPhaseTitle", x => x.tw_LeadStatus.tw_LeadPhase.Title );
					retval.Add("LeadStatusOrder", x => x.tw_LeadStatus.Order);
					retval.Add("LeadStatusCode", x => x.tw_LeadStatus.Code);
				return retval;
			}



			/// <summary>
			/// Hides the base Update so that a change set carrying only a phase link can still
			/// resolve its configuration.
			/// </summary>
			public static new ValidationResultCollection Update(Guid PrimaryKeyID, ParameterDictionary Changes)
			{

				// This was put in because in the LeadWorkflowConfigurationInterface, we allow NEW changes in the LeadWorkflowConfigurationJoinLeadPhaseID
				// so that we can save out back into LeadWorkflowConfigurationJoinLeadStatus the 'orphaned' LeadWorkflowConfigurationJoinLeadStatus's, which
				// break the validation rule which we have in ValidateForConditions().  So... we fixed this so that when we put the rule back in, these
				// 'orphaned' LeadWorkflowConfigurationJoinLeadStatus's will still be updated withat problem.
				var lwcjlpID = Changes.GetValueOr<Guid?>("LeadWorkflowConfigurationJoinLeadPhaseID", null);

				// The lookup runs only when a phase link ID is present and no configuration ID is.
				// For example, Changes {LeadWorkflowConfigurationJoinLeadPhaseID: P} picks up
				// LeadWorkflowConfigurationID from link P.
				var lwcid = Changes.GetValueOr<Guid?>("LeadWorkflowConfigurationID", null);
				if (lwcjlpID != null && lwcid == null)
				{
				   var link = GalsanexCrudApplicationLogic<LeadWorkflowConfigurationJoinLeadPhase, tw_LeadWorkflowConfigurationJoinLeadPhase, LeadWorkflowConfigurationJoinLeadPhase.Full, Guid, LeadWorkflowConfigurationJoinLeadPhase.App>.Get(lwcjlpID.Value);
   
					// If the phase link does not exist, Changes is passed on unchanged.
					if (link != null)
					{
					   // This writes into the caller's dictionary, so the caller sees the added
					   // key after the call.
					   Changes["LeadWorkflowConfigurationID"] = link.LeadWorkflowConfigurationID;
					}
				}

			   return GalsanexCrudApplicationLogic<LeadWorkflowConfigurationJoinLeadStatus, tw_LeadWorkflowConfigurationJoinLeadStatus, Full, Guid, App>.Update(PrimaryKeyID, Changes);
			}


			#region "Coding Category"
			/// <summary>
			/// Gets the statuses of the workflow configuration and phase named by a workflow configuration phase link, ordered by status order.
			/// </summary>
			/// <param name="LeadWorkflowConfigurationJoinLeadPhaseID">The workflow configuration phase link.</param>
			/// <summary>
			/// The active statuses of the workflow configuration that applies to the lead (by its
			/// super term, program and re-enrollment), in order; empty when none applies.
			/// </summary>
			public static List<LeadStatus.Full> GetForLead(Guid LeadID)
			{
				// A missing lead or a missing configuration for the lead's super term, program and
				// re-enrollment flag yields an empty list, not null.
				var lead = Lead.App.Get(LeadID);
				if (lead == null) return new List<LeadStatus.Full>();
				var config = LeadEnrollmentConfigurationJoinProgram.App.GetFor(lead.SuperTermID, lead.ProgramID, lead.IsReenrollment);
				if (config == null) return new List<LeadStatus.Full>();
				// Statuses are joined directly rather than through search_query. Inactive statuses
				// are dropped, and the rest are sorted by their Order.
				using (var ctx = NewDataContext)
				{
					return (from j in ctx.tw_LeadWorkflowConfigurationJoinLeadStatus
							join st in ctx.tw_LeadStatus on j.LeadStatusID equals st.LeadStatusID
							where j.LeadWorkflowConfigurationID == config.LeadWorkflowConfigurationID && st.Active
							orderby st.Order
							select new LeadStatus.Full(st)).ToList();
				}
			}

			/// <summary>
			/// Returns the links whose configuration and phase both match those of the given phase
			/// link. An unknown link ID makes both subqueries empty, so the result has no rows.
			/// </summary>
			public static PagedResult<Full> GetForPhase(Guid LeadWorkflowConfigurationJoinLeadPhaseID)
			{

				using (var Context = NewDataContext)
				{
				   var qry = from s in search_query(Context)
				             where (from p in Context.tw_LeadWorkflowConfigurationJoinLeadPhases where p.LeadWorkflowConfigurationJoinLeadPhaseID == LeadWorkflowConfigurationJoinLeadPhaseID select p.LeadWorkflowConfigurationID).Contains(s.LeadWorkflowConfigurationID) &&
                          (from p in Context.tw_LeadWorkflowConfigurationJoinLeadPhases where p.LeadWorkflowConfigurationJoinLeadPhaseID == LeadWorkflowConfigurationJoinLeadPhaseID select p.LeadPhaseID).Contains(s.LeadPhaseID.Value)
                          orderby s.LeadStatusOrder
                          select s;

               // The query is run while the context is still open, before the using block disposes
               // it.
               return qry.Apply(Context, null);

				}
			}

			#endregion


		}


      public class SystemFilters
      {

      }


      /// <summary>
      /// Applied to the entity through the class attribute, it runs its checks before a delete.
      /// </summary>
      public class CascadingDelete : Galsanex.Common.Lib.Application.CascadingDelete
      {
         /// <summary>
         /// Does any checking prior to deleting of the object.  Does not do any actual deleting though.
         /// </summary>
         public override ValidationResultCollection OnBeforeDelete(Object to_delete, Boolean Confirmed, System.Data.Linq.DataContext ctx)
         {
            var retval = ValidationResultCollection.Success;
            var obj = to_delete as LeadWorkflowConfigurationJoinLeadStatus;
            if (obj == null)
               return retval;

            // The read-committed transaction is completed only when validation succeeded.
            // Otherwise it is disposed without completing.
            using (var ts = TransactionHelper.NewReadCommitted())
            {
                var warnings = "";


                // A non-empty warning list turns a successful result into a confirmation prompt,
                // with the warnings appended after the question.
                if (!string.IsNullOrEmpty(warnings) && retval.WasSuccessful)
                   retval.AddResult(new ValidationResult() { ResultWarningLevel=ValidationResult.ValidateResultWarningLevelEnum.Warning, Message="Are you sure you want to delete this record?<br/><br/>" + warnings } );

					// if we've made it this far, the validation passed and we need to commit the transaction 
					if (retval.WasSuccessful) 
	               ts.Complete();

   				return retval;
            }
         }
      }



		[System.Xml.Serialization.XmlTypeAttribute("LeadWorkflowConfigurationJoinLeadStatusFull", Namespace = "https://www.lms-vendor.example/schemas/LeadWorkflowConfigurationJoinLeadStatusFull")]
		public class Full : LeadWorkflowConfigurationJoinLeadStatus, IExtend<LeadWorkflowConfigurationJoinLeadStatus, Full>
		{
			public Full()
				: base()
			{
			}

			/// <summary>
			/// Copies matching values from an arbitrary source object, such as a data row or
			/// another entity, through ApplicationCommon.Apply.
			/// </summary>
			public Full(object obj)
			{
				ApplicationCommon.Apply(this, obj);
			}

         /// <summary>
         /// The array overload lets a row of values populate the object in the same way.
         /// </summary>
         public Full(object[] args)
			{
				ApplicationCommon.Apply(this, args);
			}


			/// <summary>
			/// The name matches the ForeignKey display alias on LeadStatusID.
			/// </summary>
			[DataField, NiceName("Lead Status")]
         public string LeadStatusTitle { get; set; }

			[DataField, NiceName("Lead Workflow Configuration")]
         public string LeadWorkflowConfigurationTitle { get; set; }


			// These aren't included in the Full class for LeadWorkflowConfigurationJoinLeadStatus but they probably should be for their respective secondary level classes
			public Guid? LeadPhaseID { get; set; }
			/// <summary>
			/// Filled from the status Order, and the sort key used by GetForPhase.
			/// </summary>
			public int? LeadStatusOrder { get; set; }
			public bool Include { get; set; }

				public string LeadStatusCode { get; set; }
			public string LeadPhaseTitle { get; set; }

		}


        /// <summary>
        /// Lists links by their ID for selection controls.
        /// </summary>
        public class LeadWorkflowConfigurationJoinLeadStatusPickList : PickList
        {
		public override List<PickListItem> GetItems(object key)
		{
        	var retval = new List<PickListItem>();

  				// Defaults the sort to the key column when no other sort applies.
  				var modifier = QueryModifier.EnsureDefaultSorting(null, "LeadWorkflowConfigurationJoinLeadStatusID");

				PagedResult<LeadWorkflowConfigurationJoinLeadStatus.Full> list = null;

				bool doit = true;
				// A non-dictionary or null key becomes an empty dictionary, so every link is
				// searched.
				ParameterDictionary searchParams = key as ParameterDictionary ?? new ParameterDictionary();

				if (searchParams != null && searchParams.ContainsKey("LeadWorkflowConfigurationJoinLeadStatusID"))
				{
               object oval = searchParams["LeadWorkflowConfigurationJoinLeadStatusID"];
               // A null ID value adds no filter and is treated as unfiltered.
               if (oval != null)
                  modifier.AddSearch("LeadWorkflowConfigurationJoinLeadStatusID", oval.ToString());
				}

				if (doit)
					list = LeadWorkflowConfigurationJoinLeadStatus.App.Search(modifier);

				// When nothing matches, a single "None to display" entry is returned instead of an
				// empty list.
				if ((list == null) || (list.TotalRecords == 0))
				{
                    return new List<PickListItem>() { new PickListItem("None to display") };
                }

				// Each item uses the link's GUID string for both its value and its text.
				foreach (var obj in list)
					retval.Add(new PickListItem(Convert.ToString(obj.LeadWorkflowConfigurationJoinLeadStatusID), Convert.ToString(obj.LeadWorkflowConfigurationJoinLeadStatusID)));

        	return retval;
		}

     public override Type OperatingOnType
		{
			get { return typeof(LeadWorkflowConfigurationJoinLeadStatus); }
         set { }
		}

		public override Type FinderType
		{
			// Points finder UI at the view type for this entity.
			get { return typeof(LeadWorkflowConfigurationJoinLeadStatusView); }
		}


	      }




	}


}
