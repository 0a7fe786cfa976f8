/*
 * Models the link between a multi-part form instance and a person who must sign it. Each row holds
 * a title, the e-signature text and date, offline flags and audit stamps. The nested App class
 * finds and creates rows by either key and adds computed columns for searches. It also makes sure
 * a signatory row exists for a form and person, can record a signature, and then asks the form
 * instance whether every signature is in. The bulk routines sort leads by their contracts, build a
 * JSON dictionary of person IDs for each contract, and pass it on for inserting. Every write
 * routine commits its transaction only when the accumulated validation result is successful.
 */
using System;
using System.Collections.Generic;
using System.Data.Linq;
using System.Linq;
using System.Linq.Expressions;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Transactions;
using Galsanex.Common.Admin.Views;
using Galsanex.Common.Lib;
using Galsanex.Common.Lib.Application;
using Galsanex.Common.Lib.Validation;
using Galsanex.Platform.Application.Data;
using System.CodeDom;
using System.Web.Script.Serialization;
using System.Xml.Serialization;
namespace Galsanex.Platform.Application
{
	/// <summary>
	/// Attaches the nested CascadingDelete class as the hook that runs before a row of this type is
	/// deleted.
	/// </summary>
	[MultiPartFormInstanceJoinPerson.CascadingDelete]
	public class MultiPartFormInstanceJoinPerson : GalsanexPlatformObject<MultiPartFormInstanceJoinPerson, Galsanex.Platform.Application.Data.tw_MultiPartFormInstanceJoinPerson>
	{
		public MultiPartFormInstanceJoinPerson()
		{
		}

		public MultiPartFormInstanceJoinPerson(Galsanex.Platform.Application.Data.tw_MultiPartFormInstanceJoinPerson obj) : base(obj)
		{
		}

		public override System.Data.Linq.DataContext GetDataContext() 
		{
		    // CommandTimeout is in seconds, so 36000 allows a single command to run for up to ten
		    // hours.
		    return new Galsanex.Platform.Application.Data.PlatformDataContext(GetConnectionString()) {CommandTimeout = 36000};
		}

		protected static Galsanex.Platform.Application.Data.PlatformDataContext NewDataContext
		{
		    get
		    {
                    // Builds a throwaway instance only to reach the instance method
                    // GetDataContext, so static code gets the same connection string and timeout;
                    // each read returns a new context that the caller must dispose.
                    return new MultiPartFormInstanceJoinPerson().GetDataContext() as Galsanex.Platform.Application.Data.PlatformDataContext;
		    }
		}

		

		public override int GetSystemClassId()
		{
			return 6506;
		}

		public override string SecurableName
		{
			get
			{
				return "MultiPartFormInstanceJoinPerson";
			}
		}
		

		
		/// <summary>
		/// The key is filled with a new GUID when a row is created and is hidden and disabled, so
		/// users never type it.
		/// </summary>
		[PrimaryKey]
		[NewValue( NewValue.SpecialValue.NewGuid )]
		[IsRequired]
		[NiceName( "Multi Part Form Instance Join Person" )]
		[Sortable]
		[DataField]
		[DoNotEncode]
		[Hidden]
		[Disabled]
		public Guid MultiPartFormInstanceJoinPersonID { get; set; }

		[PicklistField(PicklistName = typeof(MultiPartFormInstance.MultiPartFormInstancePickList), Mode = PicklistMode.DROPDOWN)]
		[ForeignKey(typeof(MultiPartFormInstance), "Description","MultiPartFormInstanceTitle", "Multi Part Form Instance")]
		[IsRequired]
		[NiceName( "Multi Part Form Instance" )]
		[Sortable]
		[DataField]
		[DoNotEncode]
		public Guid MultiPartFormInstanceID { get; set; }

		[PicklistField(PicklistName = typeof(Person.PersonPickListWithPersonIDSearch), TurnOffTypeAhead = true, FinderEditType = typeof(Galsanex.Platform.Application.Views.PersonView.NiceView), AllowNew = false, Mode = PicklistMode.ADDRESSBOOK, JITDisplayPropertyName = "PersonTitle", FinderNewReturnTitlePropertyName = "{{Lastname}}, {{Firstname}}")]
		[ForeignKey(typeof(Person), null, "PersonTitle", "Person")]
		[IsRequired]
		[NiceName( "Person" )]
		[Sortable]
		[DataField]
		[DoNotEncode]
		public Guid PersonID { get; set; }


		[NiceName("Title")]
		[Sortable]
		[DataField]
		[DoNotEncode]
		[Searchable]
		[StringLength( 255 )]
		[NewValue( "" )]
		public string Title { get; set; }

		[NiceName( "eSignature" )]
		[Sortable]
		[DataField]
		[DoNotEncode]
        [Searchable]
		[StringLength( 1000 )]
		[NewValue( "" )]
		public string Signature { get; set; }

		/// <summary>
		/// The date is kept as text of up to 50 characters, not as a DateTime; the computed columns
		/// below treat both null and the empty string as "no date".
		/// </summary>
		[NiceName("eSignature Date")]
		[Sortable]
		[DataField]
		[DoNotEncode]
		[Searchable]
		[StringLength(50)]
		[NewValue("")]
		public string SignatureDate { get; set; }

		/// <summary>
		/// Nullable flag; the computed date columns and ReconcileSignatoryAndSign treat null the
		/// same as false, meaning not offline.
		/// </summary>
		[NiceName("Is Offline", "When a signature is marked as 'Is Offline' then it cannot be collected as an eSignature. It is up to your organization to collect the signature outside of JalmeVo and then verify it by checking the box 'Offline Is Verified' after receving the signature. This option is disabled if the signatory has already e-signed instead.")]
		[Sortable]
		[DataField]
		[DoNotEncode]
		[BoolDisplay("Yes", "No", "No")]
		[NewValue(false)]
		public bool? IsOffline { get; set; }

		[NiceName("Offline Is Verified", "Check this box after receiving and verifying the signatory's offline signature. This option is disabled if the signatory has already e-signed instead.")]
		[Sortable]
		[DataField]
		[DoNotEncode]
		[BoolDisplay("Yes", "No", "No")]
		[NewValue(false)]
		public bool? OfflineIsVerified { get; set; }

		[NiceName( "Created" )]
		[Sortable]
		[DataField]
		[DoNotEncode]
		[Disabled]
		[IsRequired]
		[NewValue( NewValue.SpecialValue.Now )]
		public DateTime Created { get; set; }

		[NiceName( "Created By" )]
		[Sortable]
		[DataField]
		[DoNotEncode]
		[Disabled]
		public Guid? CreatedBy { get; set; }

		[NiceName( "Modified" )]
		[Sortable]
		[DataField]
		[DoNotEncode]
		[Disabled]
        [IsRequired]
		[NewValue( NewValue.SpecialValue.Now )]
		public DateTime Modified { get; set; }

		[NiceName( "Modified By" )]
		[Sortable]
		[DataField]
		[DoNotEncode]
		[Disabled]
		public Guid? ModifiedBy { get; set; }

		public class App : GalsanexCrudApplicationLogic<MultiPartFormInstanceJoinPerson,Galsanex.Platform.Application.Data.tw_MultiPartFormInstanceJoinPerson,MultiPartFormInstanceJoinPerson.Full,System.Guid,MultiPartFormInstanceJoinPerson.App>
		{
			
			
			public static PagedResult<MultiPartFormInstanceJoinPerson.Full> GetByMultiPartFormInstanceID( Guid MultiPartFormInstanceID, QueryModifier modifier = null )
			{
				// A null modifier is replaced with a fresh one; a modifier the caller supplies is
				// changed in place by the filter added next.
				modifier = modifier ?? new QueryModifier();
				// The GUID is passed as text together with its type name, and the search layer
				// uses both to build the equality filter.
				modifier.AddColumnFilter( new Galsanex.Common.Lib.Linq.ColumnFilter( "MultiPartFormInstanceID" , "System.Guid" , MultiPartFormInstanceID.ToString() ) );
				
				return Search( modifier );
			}
			
			public static MultiPartFormInstanceJoinPerson NewWithMultiPartFormInstanceID( Guid MultiPartFormInstanceID )
			{
				// Pre-fills only the form-instance key through New; nothing here saves the row, so
				// the caller must call Update.
				MultiPartFormInstanceJoinPerson result =  New( new ParameterDictionary().AddTo( "MultiPartFormInstanceID" , MultiPartFormInstanceID ) );
				return result;
			}
			
			
			public static PagedResult<MultiPartFormInstanceJoinPerson.Full> GetByPersonID( Guid PersonID, QueryModifier modifier = null )
			{
				modifier = modifier ?? new QueryModifier();
				// Same pattern as the form-instance lookup, but filtering on PersonID; the
				// caller's modifier also gains this filter.
				modifier.AddColumnFilter( new Galsanex.Common.Lib.Linq.ColumnFilter( "PersonID" , "System.Guid" , PersonID.ToString() ) );
				
				return Search( modifier );
			}
			
			public static MultiPartFormInstanceJoinPerson NewWithPersonID( Guid PersonID )
			{
				MultiPartFormInstanceJoinPerson result =  New( new ParameterDictionary().AddTo( "PersonID" , PersonID ) );
				return result;
			}
			
			
			
			/// <summary>
			/// Supplies extra projected columns, each keyed by a name that matches a property on
			/// Full, so search results can fill those properties.
			/// </summary>
			public override Dictionary<string , Expression<Func<Galsanex.Platform.Application.Data.tw_MultiPartFormInstanceJoinPerson, object>>> AdditionalSelections( System.Data.Linq.DataContext Context )
			{
				// Fake a parameter to the function.
				MultiPartFormInstanceJoinPerson.App.fpw allocate_parameters = new MultiPartFormInstanceJoinPerson.App.fpw();
				// The context is stored in a field of a holder object so the expression trees
				// below reference it as a member access rather than as a method argument.
				allocate_parameters.Context = Context;

                Dictionary<string, Expression<Func<Galsanex.Platform.Application.Data.tw_MultiPartFormInstanceJoinPerson, object>>> ret = new Dictionary<string, Expression<Func<Galsanex.Platform.Application.Data.tw_MultiPartFormInstanceJoinPerson, object>>>();
                // Builds the signatory name in "Lastname, Firstname" form from the linked person
                // row.
                ret.Add("SearchName",x => x.tw_Person.Lastname + ", " + x.tw_Person.Firstname);
                // True when a non-empty signature exists or the offline signature was verified; a
                // null OfflineIsVerified counts as false.
                ret.Add("IsSignedOrVerified", x => (x.Signature != null && x.Signature != "") || (x.OfflineIsVerified??false));
                ret.Add("IsSigned", x=> x.Signature != null && x.Signature != "");
                // Correlated subquery on the same row that returns SignatureDate only when the row
                // is not offline (null or false) and the date is non-empty; otherwise it yields
                // null.
                ret.Add("eSignatureDate", x => allocate_parameters.Context.GetTable<Galsanex.Platform.Application.Data.tw_MultiPartFormInstanceJoinPerson>().Where(m => m.MultiPartFormInstanceJoinPersonID == x.MultiPartFormInstanceJoinPersonID && m.SignatureDate != null && m.SignatureDate != "" && (m.IsOffline == null || m.IsOffline == false)).Select(m => m.SignatureDate).FirstOrDefault());
                // Mirror of eSignatureDate: the same stored date appears here only when IsOffline
                // is true, so a row with IsOffline true shows its date as VerificationDate and
                // leaves eSignatureDate null.
                ret.Add("VerificationDate", x => allocate_parameters.Context.GetTable<Galsanex.Platform.Application.Data.tw_MultiPartFormInstanceJoinPerson>().Where(m => m.MultiPartFormInstanceJoinPersonID == x.MultiPartFormInstanceJoinPersonID && m.SignatureDate != null && m.SignatureDate != "" && m.IsOffline == true).Select(m => m.SignatureDate).FirstOrDefault());
                return ret;
			}
			
			//custom added function
			public static ValidationResultCollection AddSignatoriesFromParameterDictionary(Guid MultiPartFormInstanceID, string SignatoriesDictionary)
			{
				// Loads every join row in the table, not just this form's rows, and the matching
				// below is done in memory against that snapshot.
				using (PlatformDataContext context = NewDataContext)
				{
					var q = from mjp in context.tw_MultiPartFormInstanceJoinPersons
							select mjp;

					var r = q.ToList();

					// Rows are read before the transaction opens; only the inserts made through
					// Update run inside the read-committed scope.
					using (TransactionScope ts = TransactionHelper.NewReadCommitted())
					{
						ValidationResultCollection vrc = ValidationResultCollection.Success;

						ParameterDictionary NewSignatories = new ParameterDictionary();
						// A null string leaves the dictionary empty, so nothing is inserted and
						// the method returns Success after completing the scope.
						if (SignatoriesDictionary != null)
							NewSignatories = new System.Web.Script.Serialization.JavaScriptSerializer().Deserialize<ParameterDictionary>(SignatoriesDictionary);

						if (NewSignatories != null && NewSignatories.Count > 0)
						{
							// Only the keys matter and each must be GUID text, because a malformed
							// key makes the Guid constructor throw; the values are never read.
							List<Guid> guids = NewSignatories.Keys.Select(x => new Guid(x)).ToList();
							if (guids.Count > 0)
							{
								foreach (Guid personid in guids)
								{
									// A person gets a new row only when no row already links them
									// to this form instance; existing rows are left untouched.
									var mjp = r.Where(x => x.PersonID == personid && x.MultiPartFormInstanceID == MultiPartFormInstanceID).ToList();
									if (mjp.Count == 0)
									{
										MultiPartFormInstanceJoinPerson inst = New();
										inst.MultiPartFormInstanceID = MultiPartFormInstanceID;
										inst.PersonID = personid;
										// Failures are accumulated rather than stopping the loop,
										// and one failure is enough to keep the scope from
										// completing, which rolls back every insert.
										vrc += Update(inst);
									}
								}
							}
						}

						// If Complete is not called, disposing the scope rolls back every write
						// made inside it.
						if (vrc.WasSuccessful)
						{
							ts.Complete();
						}

						return vrc;
					}
				}
			}

			/// <summary>
			/// Single-person version of AddSignatoriesFromParameterDictionary: it inserts a row
			/// only when this form and person have none.
			/// </summary>
			public static ValidationResultCollection ReconcileSignatoryByMultiPartFormInstanceIDAndPersonID(Guid MultiPartFormInstanceID, Guid PersonID)
			{
				using (PlatformDataContext context = NewDataContext)
				{
					var q = from mjp in context.tw_MultiPartFormInstanceJoinPersons
							select mjp;

					var r = q.ToList();

					using (TransactionScope ts = TransactionHelper.NewReadCommitted())
					{
						ValidationResultCollection vrc = ValidationResultCollection.Success;

						var existingmjp = r.Where(x => x.PersonID == PersonID && x.MultiPartFormInstanceID == MultiPartFormInstanceID).ToList();

						if (existingmjp.Count == 0)
						{
							MultiPartFormInstanceJoinPerson inst = New();
							inst.MultiPartFormInstanceID = MultiPartFormInstanceID;
							inst.PersonID = PersonID;
							vrc += Update(inst);
						}

						if (vrc.WasSuccessful)
						{
							ts.Complete();
						}

						return vrc;
					}
				}
			}

			/// <summary>
			/// Ensures a signatory row exists, records an online signature when allowed, then
			/// checks whether the form is now fully signed, all inside one transaction.
			/// </summary>
			public static ValidationResultCollection ReconcileSignatoryAndSign(Guid MultiPartFormInstanceID, Guid PersonID, string Signature, string SignatureDate, bool IsOffline)
			{
				using (PlatformDataContext context = NewDataContext)
				{
					var q = from mjp in context.tw_MultiPartFormInstanceJoinPersons
							select mjp;

					var r = q.ToList();

					using (TransactionScope ts = TransactionHelper.NewReadCommitted())
					{
						ValidationResultCollection vrc = ValidationResultCollection.Success;

						var existingmjp = r.Where(x => x.PersonID == PersonID && x.MultiPartFormInstanceID == MultiPartFormInstanceID).ToList();

						if (existingmjp.Count == 0)
						{
							MultiPartFormInstanceJoinPerson inst = New();
							inst.MultiPartFormInstanceID = MultiPartFormInstanceID;
							inst.PersonID = PersonID;
							// A new row receives the signature and date only when the call is not
							// offline; an offline call saves the row without either.
							if (!IsOffline)
							{
								inst.Signature = Signature;
								inst.SignatureDate = SignatureDate;
							}

							vrc += Update(inst);
						}
						else if (existingmjp.Count > 0)
						{
							//if more than one instances exist then pull only the last one
							var oldinstance = existingmjp.OrderByDescending(x => x.Created).FirstOrDefault();
							// With duplicate rows, the one with the latest Created is reloaded
							// through Get, and only that row is changed.
							MultiPartFormInstanceJoinPerson inst = Get(oldinstance.MultiPartFormInstanceJoinPersonID);

							// Overwrites only when the stored row is not offline and the caller
							// passes an online, non-null signature; for example, a stored
							// IsOffline of true makes the incoming signature be ignored, although
							// Update still runs.
							if ((inst.IsOffline == null || inst.IsOffline == false) && (!IsOffline && Signature != null))
							{
								inst.Signature = Signature;
								inst.SignatureDate = SignatureDate;
								inst.IsOffline = false;			//now that a signature has been collected digitially, disable all the offline options
								inst.OfflineIsVerified = false;
							}
							vrc += Update(inst);
						}

						bool isfinalsignature = false;
						// The form instance decides whether this was the final signature; its
						// result is merged so that a failure there also blocks the commit.
						vrc += MultiPartFormInstance.App.CheckIfFinalSignatureAndComplete(MultiPartFormInstanceID, out isfinalsignature);

						if (vrc.WasSuccessful)
						{
							ts.Complete();
						}

						return vrc;
					}
				}
			}

			/// <summary>
			/// Appends each shared person's relation to the lead, such as their relative type, to
			/// that person's signatory title on the given form instance; this runs without its own
			/// transaction.
			/// </summary>
			public static ValidationResultCollection AddRelativeTypeToTitleForContract(Guid LeadContractID, Guid MultiPartFormInstanceID)
			{
				ValidationResultCollection vrc = ValidationResultCollection.Success;
				LeadContract ctr = LeadContract.App.Get(LeadContractID);
				// A contract that is missing gives Guid.Empty, which skips all work and returns
				// Success.
				Guid LeadID = ctr != null ? ctr.LeadID : Guid.Empty;
				Lead L = new Lead();
				if(LeadID != Guid.Empty && MultiPartFormInstanceID != Guid.Empty)
				{
					L = Lead.App.GetFull(LeadID);
					PagedResult<LeadJoinPerson.Full> leadjps = LeadJoinPerson.App.GetByLeadID(LeadID, null);
					PagedResult<MultiPartFormInstanceJoinPerson.Full> ctrjps = MultiPartFormInstanceJoinPerson.App.GetByMultiPartFormInstanceID(MultiPartFormInstanceID, null);

					foreach (LeadJoinPerson.Full ljp in leadjps)
					{
						foreach (MultiPartFormInstanceJoinPerson.Full cjp in ctrjps)
						{
							// Matches people who appear both on the lead and as signatories of
							// this form instance.
							if (ljp.PersonID == cjp.PersonID)
							{
								RelativeType.Full ljptype = RelativeType.App.GetFull(ljp.RelativeTypeID);
								Person p = Person.App.Get(ljp.PersonID);
								string relativetitle = "";
								if (p != null && ljptype != null)
									relativetitle = p.Gender.ToLower().StartsWith("f") ? ljptype.FemaleTitle : p.Gender.ToLower().StartsWith("m") ? ljptype.MaleTitle : ljptype.Title;
								else if (ljptype != null)
									relativetitle = ljptype.Title;
								 
								if(!string.IsNullOrEmpty(relativetitle))
									cjp.Title = string.IsNullOrEmpty(cjp.Title) ? relativetitle : cjp.Title.Contains(relativetitle) ? cjp.Title : cjp.Title + " - (" + relativetitle + ")";
								// Update runs for every matched pair, even when the title did not
								// change.
								vrc += App.Update(cjp);
							}
						}
					}
				}
				return vrc;
			}
			
			public static MultiPartFormInstanceJoinPerson GetByMultiPartFormInstanceIDAndPersonID(Guid MultiPartFormInstanceID, Guid PersonID)
			{
				using (PlatformDataContext context = NewDataContext)
				{
					// Returns the newest row by Created when duplicates exist, or null when there
					// are none; FirstOrDefault runs the query before the context is disposed.
					IQueryable<MultiPartFormInstanceJoinPerson> all = from x in context.tw_MultiPartFormInstanceJoinPersons.Where(x => x.MultiPartFormInstanceID == MultiPartFormInstanceID && x.PersonID == PersonID).OrderByDescending(x => x.Created) select new MultiPartFormInstanceJoinPerson(x);
					return all.FirstOrDefault();
				}
			}
			
			



			/// <summary>
			/// Puts each lead in one of four lists. Leads with no contracts or with more than one
			/// contract go to the two lead lists. A lead with a single contract goes to the
			/// completed list when its form instance has a non-empty CompletedOn, and to the
			/// incomplete list otherwise.
			/// </summary>
			public static MultiPartFormInstanceJoinPerson.Full GetFullForBulkAddRequiredSignaturesForLeadContracts(List<Guid> LeadIDs)
			{
				//this function takes the IDs of the checked leads looks through the lead contracts to determine if they have
				//missing signatories in order to then call the function to reconcile them
				MultiPartFormInstanceJoinPerson.Full MJF = new MultiPartFormInstanceJoinPerson.Full
				{
					HasNoContracts = new List<Lead.Full>(),
					HasSplitContracts = new List<Lead.Full>(),
					CompletedContracts = new List<LeadContract.Full>(),
					IncompleteContracts = new List<LeadContract.Full>(),
				};

				foreach (Guid l in LeadIDs)
				{
					Lead.Full lead = Lead.App.GetFull(l);
					// A null PagedData is treated the same as an empty list of contracts.
					List<LeadContract.Full> contracts = LeadContract.App.GetByLeadID(l, null).PagedData;
					if (contracts == null || contracts.Count == 0)
					{
						MJF.HasNoContracts.Add(lead);
					}
					else if (contracts.Count > 1)
					{
						MJF.HasSplitContracts.Add(lead);
					}
					else
					{
						LeadContract.Full ctr = contracts.FirstOrDefault();
						// A contract without a form instance leaves mi null, which puts it in the
						// incomplete list.
						MultiPartFormInstance mi = ctr.MultiPartFormInstanceID.HasValue ? MultiPartFormInstance.App.Get(ctr.MultiPartFormInstanceID.Value) : null;
						if (mi != null && !string.IsNullOrEmpty(mi.CompletedOn))
							MJF.CompletedContracts.Add(ctr);
						else
							MJF.IncompleteContracts.Add(ctr);
					}
				}
				return MJF;
			}
			
			public static ValidationResultCollection BulkAddRequiredSignaturesToLeadContracts(List<LeadContract.Full> IncompleteLeadContracts, List<LeadContract.Full> CompletedLeadContracts, string BulkAddRequiredSignatoriesChoice)
			{
				ValidationResultCollection vrc = ValidationResultCollection.Success;
				// When both lists are null or empty, the method returns Success without opening a
				// transaction.
				if ((IncompleteLeadContracts == null || IncompleteLeadContracts.Count == 0) && (CompletedLeadContracts == null || CompletedLeadContracts.Count == 0))
				{
					return vrc;
				}
				else
				{
					using (TransactionScope ts = TransactionHelper.NewReadCommitted())
					{

                        foreach (LeadContract.Full ctr in IncompleteLeadContracts ?? new List<LeadContract.Full>())
                        {
                            ParameterDictionary ParameterDictionary = new ParameterDictionary();
                            // "GuardiansOnly" adds only the lead's guardians and "AllRelatives"
                            // adds every person joined to the lead; any other value leaves the
                            // dictionary empty, but it is still passed on.
                            if (BulkAddRequiredSignatoriesChoice == "GuardiansOnly")
                            {
                                //add guardians
                                IEnumerable<LeadJoinPerson.Full> ljps = LeadJoinPerson.App.GetByLeadID(ctr.LeadID, null).Where(x => x.IsGuardian);

                                foreach (LeadJoinPerson.Full ljp in ljps)
                                    ParameterDictionary[ljp.PersonID.ToString().ToUpper()] = "1";
                            }
                            else if (BulkAddRequiredSignatoriesChoice == "AllRelatives")
                            {
                                PagedResult<LeadJoinPerson.Full> ljps = LeadJoinPerson.App.GetByLeadID(ctr.LeadID, null);

                                foreach (LeadJoinPerson.Full ljp in ljps)
                                    ParameterDictionary[ljp.PersonID.ToString().ToUpper()] = "1";
                            }

                            // Serialized here and later deserialized with JavaScriptSerializer, so
                            // both must agree on a flat object keyed by GUID strings.
                            string PassableParameterDictionary = Galsanex.Common.Lib.Serialization.SimpleJSON.Serialize(ParameterDictionary);

                            // A contract with no form instance yet is handed to LeadContract with
                            // the dictionary; otherwise signatories are added to the existing
                            // instance.
                            if (!ctr.MultiPartFormInstanceID.HasValue)
                                vrc += LeadContract.App.ReconcileMultiPartForm(ctr.LeadContractID, PassableParameterDictionary);
                            else
                                vrc += AddSignatoriesFromParameterDictionary(ctr.MultiPartFormInstanceID.Value, PassableParameterDictionary);
                        }

                        if (CompletedLeadContracts != null)
                        {
                            foreach (LeadContract.Full ctr in CompletedLeadContracts)
                            {

                                // Builds the dictionary the same way as for incomplete contracts.
                                ParameterDictionary ParameterDictionary = new ParameterDictionary();
                                if (BulkAddRequiredSignatoriesChoice == "GuardiansOnly")
                                {
                                    //add guardians
                                    IEnumerable<LeadJoinPerson.Full> ljps = LeadJoinPerson.App.GetByLeadID(ctr.LeadID, null).Where(x => x.IsGuardian);

                                    foreach (LeadJoinPerson.Full ljp in ljps)
                                        ParameterDictionary[ljp.PersonID.ToString().ToUpper()] = "1";
                                }
                                else if (BulkAddRequiredSignatoriesChoice == "AllRelatives")
                                {
                                    PagedResult<LeadJoinPerson.Full> ljps = LeadJoinPerson.App.GetByLeadID(ctr.LeadID, null);

                                    foreach (LeadJoinPerson.Full ljp in ljps)
                                        ParameterDictionary[ljp.PersonID.ToString().ToUpper()] = "1";
                                }

                                string PassableParameterDictionary = Galsanex.Common.Lib.Serialization.SimpleJSON.Serialize(ParameterDictionary);

                                if (!ctr.MultiPartFormInstanceID.HasValue)
                                    vrc += LeadContract.App.ReconcileMultiPartForm(ctr.LeadContractID, PassableParameterDictionary);
                                else
                                {
                                    vrc += AddSignatoriesFromParameterDictionary(ctr.MultiPartFormInstanceID.Value, PassableParameterDictionary);

                                    //setting the completed on to blank for this contract since we are adding new guardians to the signatories
                                    MultiPartFormInstance MPFInstance = MultiPartFormInstance.App.Get(ctr.MultiPartFormInstanceID.Value);
                                    // Blanking CompletedOn makes the form read as incomplete
                                    // again, both in the classification routine and for later
                                    // signature checks; this runs whether or not any row was
                                    // actually added.
                                    MPFInstance.CompletedOn = "";
                                    MultiPartFormInstance.App.Update(MPFInstance);
                                }
                            }
                        }
                        // The commit happens only when every reconcile and add call succeeded.
                        if (vrc.WasSuccessful)
                        {
                            ts.Complete();
                        }
					}
					return vrc;						
				}				
			}

			/// <summary>
			/// Holder whose field is captured by the expression trees in AdditionalSelections.
			/// </summary>
			internal sealed class fpw
			{
				public System.Data.Linq.DataContext Context;
			}
		}
		
		public class SystemFilters
		{
		    
		}
		
		
		public class CascadingDelete : Galsanex.Common.Lib.Application.CascadingDelete
		{
			/// <summary>
			/// Runs before a delete. It returns Success unchanged for objects of any other type and
			/// otherwise returns a result inside its own read-committed scope.
			/// </summary>
			public override ValidationResultCollection OnBeforeDelete(object to_delete, bool Confirmed, System.Data.Linq.DataContext ctx)
			{
				ValidationResultCollection result = ValidationResultCollection.Success;
				if(!(to_delete is MultiPartFormInstanceJoinPerson))
				return result;
				using (TransactionScope ts = TransactionHelper.NewReadCommitted())
				{
					string warning = "";
					if (!string.IsNullOrEmpty(warning) && result.WasSuccessful)
						result.AddResult(new ValidationResult { ResultWarningLevel = ValidationResult.ValidateResultWarningLevelEnum.AreYouSure, Message = "Are you sure you want to delete this record?<br/><br/>" + warning });

					if (result.WasSuccessful) ts.Complete();
					return result;
				}
			}
		}
		
		/// <summary>
		/// Extends the entity with display-only fields. Most are filled by matching names from
		/// AdditionalSelections or from the foreign-key titles, and the four lists hold the output
		/// of the bulk classification.
		/// </summary>
		[XmlType("MultiPartFormInstanceJoinPersonFull", Namespace = "https://www.product.example/schemas/MultiPartFormInstanceJoinPersonFull")]
		public class Full : MultiPartFormInstanceJoinPerson, Galsanex.Common.Lib.Application.IExtend<MultiPartFormInstanceJoinPerson, MultiPartFormInstanceJoinPerson.Full>
			{
		        public Full()
			    {
			    }

                public Full(object obj)
                {
                    ApplicationCommon.Apply(this, obj);
                }

                public Full(object[] args)
                {
                    ApplicationCommon.Apply(this, args);
                }

                [DataField]
				[NiceName( "Multi Part Form Instance" )]
				public string MultiPartFormInstanceTitle { get; set; }
				[DataField]
				[NiceName( "Person" )]
				public string PersonTitle { get; set; }
				[DataField]
				[NiceName( "Signatory" )]
				public string SearchName { get; set; }
				[DataField]
				public bool IsSignedOrVerified { get; set; }
				[DataField]
				public bool IsSigned { get; set; }
				//these completed and incomplete contracts are containers for different contracts
				[DataField]
				public List<LeadContract.Full> CompletedContracts { get; set; }
				[DataField]
				public List<LeadContract.Full> IncompleteContracts { get; set; }
				[DataField]
				public List<Lead.Full> HasNoContracts { get; set; }
				[DataField]
				public List<Lead.Full> HasSplitContracts { get; set; }

                /// <summary>
                /// Filled by the same-named selection, so it is set only for rows that are not
                /// offline.
                /// </summary>
                [DataField]
				public string eSignatureDate { get; set; }

                /// <summary>
                /// Filled by the same-named selection, so it is set only for rows where IsOffline
                /// is true.
                /// </summary>
                [DataField]
                public string VerificationDate { get; set; }
		}



        public class MultiPartFormInstanceJoinPersonPickList : PickList
        {
            public override List<PickListItem> GetItems(object key)
            {
                ParameterDictionary pd = key as ParameterDictionary;
                return null;
            }
            
            /// <summary>
            /// The setter ignores its value, so the picklist always reports this type.
            /// </summary>
            public override Type OperatingOnType { get => typeof(MultiPartFormInstanceJoinPerson); set { } }
            public override Type FinderType => typeof(Galsanex.Platform.Application.Views.MultiPartFormInstanceJoinPersonView);                    

        }
    }
}
