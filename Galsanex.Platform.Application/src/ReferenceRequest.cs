using System;
using System.Collections.Generic;
using System.Linq;
using System.Data.Linq;
using System.Data.Linq.Mapping;
using Galsanex.Common.Lib;
using Galsanex.Platform.Application.Data;
using Galsanex.Common.Lib.Security;
using Galsanex.Common.Lib.Linq;
using System.Xml.Serialization;
using Galsanex.Common.Admin.Views;
using Galsanex.Common.Lib.Validation;
using Galsanex.Common.Lib.Application;

using System.Transactions;
	namespace Galsanex.Platform.Application{


 

	[GenerateOrder("ReferenceRequestID", "ReferenceRequestTemplateID", "ReferenceRequestTemplateJoinLeadID")]
	[ReferenceRequest.CascadingDelete]
	public partial class ReferenceRequest : GalsanexPlatformObject<ReferenceRequest, tw_ReferenceRequest>{

    		
        // Properties

		/*
		<summary>
		Gets/Sets the parameter ReferenceRequestID
		</summary>
		<value>Uuid</value>
		<purpose>Defines ReferenceRequestID.</purpose>
		*/


        [PicklistField(PicklistName = typeof(ReferenceRequestTemplate.ReferenceRequestTemplatePickList), Mode = PicklistMode.List)]
        [Galsanex.Common.Lib.Application.ForeignKey(typeof(ReferenceRequestTemplate), "Title", "ReferenceRequestTitle", "Reference Request")]
		[Galsanex.Common.Lib.Application.PrimaryKey]
		[Galsanex.Common.Lib.Application.NewValue(Galsanex.Common.Lib.Application.NewValue.SpecialValue.Guid)]
		[Galsanex.Common.Lib.Application.IsRequired]
        [NiceName("Reference Request")]
		[Sortable]
		[DataField]
        [DoNotEncode]
		[Hidden]
		[Disabled]
		public System.Guid ReferenceRequestID {get; set;}

		/*
		<summary>
		Gets/Sets the parameter ReferenceRequestTemplateID
		</summary>
		<value>Uuid</value>
		<purpose>Defines ReferenceRequestTemplateID.</purpose>
		*/


        [PicklistField(PicklistName = typeof(ReferenceRequestTemplate.ReferenceRequestTemplatePickList), Mode = PicklistMode.List)]
		[Galsanex.Common.Lib.Application.IsRequired]
        [NiceName("Reference Request Template")]
		[Sortable]
		[DataField]
        [DoNotEncode]
		public System.Guid ReferenceRequestTemplateID {get; set;}

		/*
		<summary>
		Gets/Sets the parameter EmailAddress
		</summary>
		<value>String</value>
		<purpose>Defines EmailAddress.</purpose>
		*/


		[Galsanex.Common.Lib.Application.IsRequired]
        [NiceName("Email Address")]
		[Sortable]
		[DataField]
        [DoNotEncode]
		[Searchable]
		[StringLength(250)]
		[NewValue("")]
		public System.String EmailAddress {get; set;}

		/*
		<summary>
		Gets/Sets the parameter LeadID
		</summary>
		<value>Uuid</value>
		<purpose>Defines LeadID.</purpose>
		*/


        [PicklistField(PicklistName = typeof(Lead.LeadPickList), Mode = PicklistMode.List)]
        [Galsanex.Common.Lib.Application.ForeignKey(typeof(Lead), "DateOfLead", "LeadTitle", "Lead")]
		[Galsanex.Common.Lib.Application.IsRequired]
        [NiceName("Lead")]
		[Sortable]
		[DataField]
        [DoNotEncode]
		public System.Guid LeadID {get; set;}

		/*
		<summary>
		Gets/Sets the parameter TextEntry
		</summary>
		<value>String</value>
		<purpose>Defines TextEntry.</purpose>
		*/


        [NiceName("Text Entry")]
		[DataField]
        [DoNotEncode]
		[Searchable]
		[IsTextArea]
		[NewValue("")]
		public System.String TextEntry {get; set;}

		/*
		<summary>
		Gets/Sets the parameter DocumentID
		</summary>
		<value>Uuid</value>
		<purpose>Defines DocumentID.</purpose>
		*/


        [NiceName("Document")]
		[Sortable]
		[DataField]
        [DoNotEncode]
		public Nullable<System.Guid> DocumentID {get; set;}

		/*
		<summary>
		Gets/Sets the parameter Firstname
		</summary>
		<value>String</value>
		<purpose>Defines Firstname.</purpose>
		*/


        [NiceName("Firstname")]
		[Sortable]
		[DataField]
        [DoNotEncode]
		[Searchable]
		[StringLength(100)]
		[NewValue("")]
		public System.String Firstname {get; set;}

		/*
		<summary>
		Gets/Sets the parameter Lastname
		</summary>
		<value>String</value>
		<purpose>Defines Lastname.</purpose>
		*/


        [NiceName("Lastname")]
		[Sortable]
		[DataField]
        [DoNotEncode]
		[Searchable]
		[StringLength(100)]
		[NewValue("")]
		public System.String Lastname {get; set;}

		/*
		<summary>
		Gets/Sets the parameter Institution
		</summary>
		<value>String</value>
		<purpose>Defines Institution.</purpose>
		*/


        [NiceName("Institution")]
		[Sortable]
		[DataField]
        [DoNotEncode]
		[Searchable]
		[StringLength(100)]
		[NewValue("")]
		public System.String Institution {get; set;}

		/*
		<summary>
		Gets/Sets the parameter Position
		</summary>
		<value>String</value>
		<purpose>Defines Position.</purpose>
		*/


        [NiceName("Position")]
		[Sortable]
		[DataField]
        [DoNotEncode]
		[Searchable]
		[StringLength(100)]
		[NewValue("")]
		public System.String Position {get; set;}

		/*
		<summary>
		Gets/Sets the parameter FirstAccessedDateTime
		</summary>
		<value>Datetime</value>
		<purpose>Defines FirstAccessedDateTime.</purpose>
		*/


        [NiceName("First Accessed Date Time")]
		[Sortable]
		[DataField]
        [DoNotEncode]
		[DatetimeDisplay(Display = DatetimeDisplayEnum.Date)]
        [ManagedDate]
		public Nullable<System.DateTime> FirstAccessedDateTime {get; set;}

		/*
		<summary>
		Gets/Sets the parameter ExpirationDateTime
		</summary>
		<value>Datetime</value>
		<purpose>Defines ExpirationDateTime.</purpose>
		*/


		[Galsanex.Common.Lib.Application.IsRequired]
        [NiceName("Expiration")]
		[Sortable]
		[DataField]
        [DoNotEncode]
		[DatetimeDisplay(Display = DatetimeDisplayEnum.Date)]
        [ManagedDate]
		public System.DateTime ExpirationDateTime {get; set;}

		/*
		<summary>
		Gets/Sets the parameter Created
		</summary>
		<value>Datetime</value>
		<purpose>Defines Created.</purpose>
		*/


		[Galsanex.Common.Lib.Application.IsRequired]
        [NiceName("Created")]
		[Sortable]
		[DataField]
        [DoNotEncode]
		[Disabled]
		[NewValue(NewValue.SpecialValue.DateTime)]
		public System.DateTime Created {get; set;}

		/*
		<summary>
		Gets/Sets the parameter CreatedBy
		</summary>
		<value>Uuid</value>
		<purpose>Defines CreatedBy.</purpose>
		*/


        [NiceName("Created By")]
		[Sortable]
		[DataField]
        [DoNotEncode]
		[Disabled]
		public Nullable<System.Guid> CreatedBy {get; set;}

		/*
		<summary>
		Gets/Sets the parameter Modified
		</summary>
		<value>Datetime</value>
		<purpose>Defines Modified.</purpose>
		*/


		[Galsanex.Common.Lib.Application.IsRequired]
        [NiceName("Modified")]
		[Sortable]
		[DataField]
        [DoNotEncode]
		[Disabled]
		[NewValue(NewValue.SpecialValue.DateTime)]
		public System.DateTime Modified {get; set;}

		/*
		<summary>
		Gets/Sets the parameter ModifiedBy
		</summary>
		<value>Uuid</value>
		<purpose>Defines ModifiedBy.</purpose>
		*/


        [NiceName("Modified By")]
		[Sortable]
		[DataField]
        [DoNotEncode]
		[Disabled]
		public Nullable<System.Guid> ModifiedBy {get; set;}
        

          

		// Methods 	
		public override DataContext GetDataContext()
        {
            // Each call builds a new context. CommandTimeout is in seconds, so 36000 allows a
            // command to run for up to ten hours.
            return new PlatformDataContext(GetConnectionString()) { CommandTimeout = 36000 };
        }

        protected static PlatformDataContext NewDataContext
        {
            // A throwaway instance is created only to reach the instance GetDataContext. Every
            // read of this property returns a new context, and the caller owns its disposal.
            get { return new ReferenceRequest().GetDataContext() as PlatformDataContext; }
        }

        


		// constructors

		/*
		<summary>
		Default constructor used by DataContext
		</summary>
		<purpose>
		Default constructor used by DataContext.
		</purpose>
		*/
		public ReferenceRequest() {}

		/*
		<summary>
		Overloaded constructor to map DataObject to Object
		</summary>
		<purpose>
		This method was manually created to allow the object to
		be constructed from a tw_ReferenceRequest.
		</purpose>
		*/
		public ReferenceRequest(tw_ReferenceRequest obj): base(obj){}
        #region Static SystemClassID Handlers
        /// <summary>
        /// This number identifies the class when custom answer values are validated and reconciled
        /// in Update. It must stay stable for those values to keep matching this class.
        /// </summary>
        public override int GetSystemClassId() { return 6007; }
        #endregion

        #region Performs Application Logic on Objects; Validation, Save, Update, and Delete
        public override string SecurableName { get { return "ReferenceRequest"; } }

        /*
		<summary>
		Class to perform the logic against the object
		</summary>
		<purpose>
		This class will perform the validation, save, update, 
		and delete functions of the object.
        Returns a Generic Search Object to be used
        with various AdminEngine Controls
		</purpose>
		*/
        public partial class App : GalsanexCrudApplicationLogic<ReferenceRequest, tw_ReferenceRequest, ReferenceRequest.Full, Guid, ReferenceRequest.App>{
             
			/// <summary>
			/// Gets ReferenceRequest objects by ReferenceRequestTemplateID
			/// </summary>
			/// <param name="ReferenceRequestTemplateID">ReferenceRequestTemplateID.</param>
			/// <param name="modifier">Query modifier</param>
			/// <returns>See return value.</returns>
			/// <purpose>This method was automatically generated </purpose>
			public static PagedResult<ReferenceRequest.Full> GetByReferenceRequestTemplateID(Guid ReferenceRequestTemplateID, QueryModifier modifier = null)
			{   
				// A null modifier is replaced with an empty one. A caller's modifier is not
				// copied, so the filter below is added to the caller's own object.
				modifier = modifier ?? new QueryModifier();
				// The Guid is passed as text, with its type name, so the search can filter on the
				// column.
				modifier.AddColumnFilter(new ColumnFilter("ReferenceRequestTemplateID", "System.Guid", ReferenceRequestTemplateID.ToString()));	
				// The result is paged according to the modifier, so it may not hold every matching
				// request.
				return Search(modifier);
			}
			/// <summary>
			/// Instantiate a new ReferenceRequest object with ReferenceRequestTemplateID
			/// </summary>
			/// <param name="ReferenceRequestTemplateID">ReferenceRequestTemplateID.</param>
			/// <returns>New Object</returns>
			/// <purpose>This method was automatically generated </purpose>
			public static ReferenceRequest NewWithReferenceRequestTemplateID(Guid ReferenceRequestTemplateID)
			{                
                // Only ReferenceRequestTemplateID is preset. LeadID, EmailAddress and
                // ExpirationDateTime are marked IsRequired and still need values before the object
                // can be saved.
                ReferenceRequest obj = GalsanexCrudApplicationLogic<ReferenceRequest, tw_ReferenceRequest, ReferenceRequest.Full, Guid, ReferenceRequest.App>.New(
                    new ParameterDictionary().AddTo("ReferenceRequestTemplateID", ReferenceRequestTemplateID));
				return obj;
			}
			/// <summary>
			/// Gets ReferenceRequest objects by LeadID
			/// </summary>
			/// <param name="LeadID">LeadID.</param>
			/// <param name="modifier">Query modifier</param>
			/// <returns>See return value.</returns>
			/// <purpose>This method was automatically generated </purpose>
			public static PagedResult<ReferenceRequest.Full> GetByLeadID(Guid LeadID, QueryModifier modifier = null)
			{   
				// As in GetByReferenceRequestTemplateID, a null modifier becomes an empty one, and
				// a supplied modifier gets the LeadID filter added to it directly.
				modifier = modifier ?? new QueryModifier();
				modifier.AddColumnFilter(new ColumnFilter("LeadID", "System.Guid", LeadID.ToString()));	
				return Search(modifier);
			}
			/// <summary>
			/// Instantiate a new ReferenceRequest object with LeadID
			/// </summary>
			/// <param name="LeadID">LeadID.</param>
			/// <returns>New Object</returns>
			/// <purpose>This method was automatically generated </purpose>
			public static ReferenceRequest NewWithLeadID(Guid LeadID)
			{                
                // Only LeadID is preset. ReferenceRequestTemplateID, EmailAddress and
                // ExpirationDateTime are also marked IsRequired and must be set before saving.
                ReferenceRequest obj = GalsanexCrudApplicationLogic<ReferenceRequest, tw_ReferenceRequest, ReferenceRequest.Full, Guid, ReferenceRequest.App>.New(
                    new ParameterDictionary().AddTo("LeadID", LeadID));
				return obj;
			}
            

                
            
             /*
            <summary>
            Updates the ReferenceRequest object with the supplied Changes
            </summary>
            <purpose>
            This method updates the ReferenceRequest identified by the 
            PrimaryKeyID given.  It updates the fields in the DataObject
            that are stored in the database.
            
            This method 
            
            * Updates the object
            * Validates and reconciles the supplied meta data values [if successful]
            * Commits the transaction [if successful]
            
            Returns the collection of validation results.
            </purpose>
            */
			 public static ValidationResultCollection Update(Guid PrimaryKeyID, ParameterDictionary Changes )
            {
                // The base Update and the custom answer reconciliation run inside one
                // read-committed transaction. If either step fails, Complete is never called, so
                // disposing the scope rolls back the row edit as well and nothing is half-saved.
                using (var ts = TransactionHelper.NewReadCommitted())
                {
					ValidationResultCollection res = GalsanexCrudApplicationLogic<ReferenceRequest, tw_ReferenceRequest, ReferenceRequest.Full, Guid, ReferenceRequest.App>.Update(PrimaryKeyID, Changes);
					if( res.WasSuccessful ) {
						// Custom answer values are reconciled only when the changes carry both a
						// "MetaDatas" dictionary and a "MetaDataGroupID". If either is missing,
						// only the row fields are updated and committed.
						var MetaDatas = Changes.GetValueOr<ParameterDictionary>("MetaDatas", null);
                        if (MetaDatas != null)
                        {
							Guid? MetaDataGroupID = Changes.GetValueOr<Guid?>("MetaDataGroupID",null);
                            if (MetaDataGroupID.HasValue)
                            {
								// The class ID passed here is the same 6007 returned by
								// GetSystemClassId. Values are reconciled under that ID, so
								// changing it would separate this row from the custom answers
								// already stored for it. The results are added to the update
								// results, so a failure in either one blocks the commit.
								res += MetaDataValue.App.ValidateAndReconcile(PrimaryKeyID,
																	new ReferenceRequest().GetSystemClassId(),
																	null,
																	MetaDataGroupID.Value,
                                                                    MetaDatas);
							}
                        }

					}
				    // Complete is reached only after the row update and any reconciliation have
				    // both succeeded. Otherwise the transaction rolls back on dispose.
				    if(res.WasSuccessful) ts.Complete();
					return res;
				}
            }

			
			
			

            /// <summary>
            /// The request as the public reference form shows it: the template's instructions,
            /// entry choices and custom-data group, the lead's student and program, and the school.
            /// Null when no such request exists.
            /// </summary>
            public static ReferenceRequest.Full GetForPublicForm(Guid ReferenceRequestID)
            {
                ReferenceRequest.Full request = GetFull(ReferenceRequestID);
                if (request == null) return null;
                ReferenceRequestTemplate template = ReferenceRequestTemplate.App.Get(request.ReferenceRequestTemplateID);
                if (template != null)
                {
                    request.Instructions = template.Instructions;
                    request.ShowTextEntry = template.ShowTextEntry;
                    request.ShowDocumentEntry = template.ShowDocumentEntry;
                    request.MetaDataGroupID = template.MetaDataGroupID;
                }
                Lead.Full lead = Lead.App.GetFull(request.LeadID);
                if (lead != null)
                {
                    request.StudentTitle = lead.StudentTitle;
                    request.ProgramTitle = lead.ProgramTitle;
                }
                request.SchoolTitle = Galsanex.Platform.Application.ClientSettings.CompanyName.GetValue();
                return request;
            }
        }// end class
        #endregion


      

        #region Customize Queries
        public class SystemFilters
		{
		}
		#endregion

        /// <summary>
        /// The composite class is a simple
        /// version of the base class which supports
        /// "wrapping" the base class when passing to
        /// an API, WebService, other systems.  Useful
        /// for simplifying the content available to the 
        /// end user. NOTE, although this is defined here,
        /// it may be considered for this version ONLY data
        /// and not a complete definition.
        /// </summary>
        ///
        [XmlType("ReferenceRequestComposite", Namespace = "https://schemas.example/schemas/ReferenceRequestComposite")]
        public class Composite : ReferenceRequest.Full, IComposite<ReferenceRequest, ReferenceRequest>
        {
            public Composite() {}

			/// <summary>
			/// Apply fills this composite from both data rows. Target and Join then wrap the same
			/// rows in new ReferenceRequest objects.
			/// </summary>
			public Composite(tw_ReferenceRequest obj, tw_ReferenceRequest join )
            {
                ApplicationCommon.Apply(this, obj, join);
                Target = new ReferenceRequest(obj);
                Join = new ReferenceRequest(join);
            }

            /// <summary>
            /// Unlike the data-row overload, Target and Join keep the very instances passed in, so
            /// later edits to those instances show through here.
            /// </summary>
            public Composite(ReferenceRequest obj, ReferenceRequest join )
            {
                ApplicationCommon.Apply(this, obj, join);
                Target = obj;
                Join = join;
            }

            public ReferenceRequest Target { get; set; }
            public ReferenceRequest Join { get; set; }
            public String ReferenceRequestTitle { get; set; }
        }

        public class CascadingDelete : Galsanex.Common.Lib.Application.CascadingDelete
        {
            public override ValidationResultCollection OnBeforeDelete(object to_delete, bool Confirmed, DataContext ctx)
            {
                // The result starts as success. An object that is not a ReferenceRequest is let
                // through without any check.
                ValidationResultCollection results = ValidationResultCollection.Success;
                ReferenceRequest det = to_delete as ReferenceRequest;
                if (det == null) return results;

                // The check runs in its own read-committed scope, which is completed only when no
                // result has failed.
                using (var ts = TransactionHelper.NewReadCommitted())
                {
                    String QMsg = "";

                    // A question-level result, asking the user to confirm, is added only when a
                    // message has been gathered and no earlier result has failed.
                    if (!String.IsNullOrEmpty(QMsg) && results.WasSuccessful) results.AddResult(new ValidationResult() { ResultWarningLevel = ValidationResult.ValidateResultWarningLevelEnum.Question, Message = "Are you sure you want to delete this record?<br/><br/>" + QMsg });
                    if (results.WasSuccessful) ts.Complete();
                    return results;
                }
            }
        }

        /// <summary>
        /// The full class is a complete
        /// version of the base class which supports
        /// all forseen fields of a complex object.
        /// Useful for complex objects which are used
        /// to enable support for complex datagrids,
        /// reports, and other components.
        /// </summary>
        ///
        [XmlType("ReferenceRequestFull", Namespace = "https://schemas.example/schemas/ReferenceRequestFull")]
        public class Full : ReferenceRequest, IExtend<ReferenceRequest, ReferenceRequest.Full>
        {
            public Full() {}

            public Full(object obj)
            {
                ApplicationCommon.Apply(this, obj);
            }

            public Full(object[] args)
            {
                ApplicationCommon.Apply(this, args);
            }
            /// <summary>
            /// Display titles for the foreign keys are filled from the template and the lead. They
            /// are not stored in this table.
            /// </summary>
            [DataField]
            [NiceName("Reference Request Template")]
            public String ReferenceRequestTemplateTitle { get; set; }

            [DataField]
            [NiceName("Lead")]
            public String LeadTitle { get; set; }
            
            
            /// <summary>
            /// The properties from here down carry no DataField attribute, unlike the two titles
            /// above.
            /// </summary>
            public System.String Status { get; set; }

            
            
            
            
            
            public System.DateTime? SentDate { get; set; }
            
            
            public System.String Instructions { get; set; }
            public String StudentTitle { get; set; }
            public String ProgramTitle { get; set; }
            public String SchoolTitle { get; set; }
            /// <summary>
            /// These flags pair with the two kinds of answer a referee can give: TextEntry for a
            /// written answer, DocumentID for an uploaded document.
            /// </summary>
            public bool ShowDocumentEntry { get; set; }
            public bool ShowTextEntry { get; set; }
            public System.Guid? MetaDataGroupID { get; set; }
            public System.String SignupLink { get; set; }
            public List<MetaDataGroupItem.Full> MetaDataGroupItems { get; set; }
            
            
        }// end class

            #region ReferenceRequestPickList

			/// <summary>
			/// The ReferenceRequestPickList class can be used via drop-down remoting to produce
            /// a drop down box or a list box
			/// </summary>
			public class ReferenceRequestPickList : PickList
			{

				/// <summary>
				/// Performs the logic to return the results.
				/// </summary>
				/// <param name="key">Key that defines the selection criteria.  Often times this is the foreign Primary Key for the current object used to select a list of objects; for example, all campuses within a specific company.</param>
				/// <returns>List of PickListItem objects</returns>
				public override List<Galsanex.Common.Admin.Views.PickListItem> GetItems(object key)
				{
					List<Galsanex.Common.Admin.Views.PickListItem> results = new List<Galsanex.Common.Admin.Views.PickListItem>();
					// With no modifier passed in, the default sorting is the only thing the search
					// receives, so no filter narrows the list.
					var modifier = QueryModifier.EnsureDefaultSorting(null, "EmailAddress");
					PagedResult<ReferenceRequest.Full> picklist = null;

					bool parsed = true;

					if (parsed) picklist = GalsanexCrudApplicationLogic<ReferenceRequest, tw_ReferenceRequest, ReferenceRequest.Full, Guid, ReferenceRequest.App>.Search(modifier);
						
					// A null result or zero records yields one placeholder item whose value is
					// null. Callers therefore always get at least one item and must treat a null
					// value as "nothing selected".
					if(picklist == null || picklist.TotalRecords == 0){
						return new List<PickListItem>(){ new PickListItem("None to display", null) };
					}

					// The label is the email address and the value is the ID as text. Two requests
					// sent to the same address produce identical labels and differ only in their
					// values.
					foreach (ReferenceRequest.Full data in picklist)
						results.Add(new PickListItem(data.EmailAddress, data.ReferenceRequestID.ToString()));
	
					// Only the items of the page the search returned are listed.
					return results;
				}

				#region Threshold Types
				/// <summary>Type of parent object</summary>
				/// <purpose>Indicates the object type for the parent object
				/// which this component is attached to.</purpose>
				public override Type OperatingOnType { get { return typeof(ReferenceRequest); } set { } }

				/// <summary>Type of associated finder</summary>
				/// <purpose>Returns the type of finder object used [if any] by this
				/// editor.  This is useful for redirection.</purpose>
				public override Type FinderType { get { return typeof(Galsanex.Platform.Application.Views.ReferenceRequestView); } }

				#endregion
           	}// end ReferenceRequestPickList class
            #endregion
    }// end class

	}
