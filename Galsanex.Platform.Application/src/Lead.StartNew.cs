/*
 * Checks whether a lead's Program or Academic Year (super term) can be switched, and starts a
 * newly created lead. Each check finds the enrollment configuration that would apply after the
 * switch and compares the workflow statuses that come before the lead's current status in the old
 * and new workflows. StartNewLead, inside one read-committed transaction, updates the lead, saves
 * each related person and gathers their households into one contact shape. It then moves the lead
 * into its initial status with a first task and saves the contact shape. Any failure leaves the
 * scope incomplete, so the whole set of writes rolls back.
 */
namespace Galsanex.Platform.Application
{
	using System;
	using System.Collections.Generic;
	using System.Data.Linq;
	using System.Linq;
	using System.Transactions;
	using System.Web;
	
	using Galsanex.Common.Admin;
	using Galsanex.Common.Admin.Views;
	using Galsanex.Common.Lib;
	using Galsanex.Common.Lib.Validation;
	using Galsanex.Common.Lib.Application;
	using JalmeVo.Common;
	
	
	public partial class Lead : GalsanexPlatformObject<Lead, Data.tw_Lead>, IFilterable, ITitleExpression<Data.tw_Lead>
	{
		#region Logic

		public partial class App : GalsanexCrudApplicationLogic<Lead, Data.tw_Lead, Lead.Full, Guid, Lead.App>
		{
            /// <summary>
            /// Returns a failure when no configuration exists for the lead's current super term,
            /// the new program and the same reenrollment flag. When the lead has a last status, it
            /// also fails if status codes before that status differ between the two workflows.
            /// Example: current status order 5; old workflow has codes A(1), B(3); new has A(1),
            /// C(2). B is reported as missing and C as new, giving two results.
            /// </summary>
            public static ValidationResultCollection VerifiyProgramCanBeChanged(Guid LeadID, Guid NewProgramID)
            {
                ValidationResultCollection results = ValidationResultCollection.Success;
                Lead.Full lead = GetFull(LeadID);
                Program program = Program.App.Get(NewProgramID);

                //Verify the new program is configured 
                LeadEnrollmentConfigurationJoinProgram joined_config = LeadEnrollmentConfigurationJoinProgram.App.GetForLead(LeadID);
                // Without the lead's current configuration there is no old workflow to compare
                // against, so this throws instead of returning a validation result.
                if (joined_config == null)
                    throw new Exception("Something is wrong in setup:  A LeadEnrollmentConfigurationJoinProgram does not exist for this Lead, I cannot continue!  Please contact support.");
                // Only the program is swapped; the super term and the reenrollment flag stay the
                // lead's current ones.
                LeadEnrollmentConfigurationJoinProgram new_joined_config = LeadEnrollmentConfigurationJoinProgram.App.GetFor(lead.SuperTermID, NewProgramID, lead.IsReenrollment);

                if (new_joined_config == null)
                {
                    results.AddResult("NewProgramID",
                        string.Format("The Program cannot be changed because the new Program ({0}) does not have a configuration setup for the Academic Year and Program.",
                        program.Title));
                    return results;
                }

                // A lead with no last status skips the status comparison and passes once the new
                // configuration exists.
                if (lead.LastLeadStatusID.HasValue)
                {
                    LeadStatus current_status = LeadStatus.App.Get(lead.LastLeadStatusID.Value);

                    // A null PagedData becomes an empty list, so Select still runs and yields no
                    // phase IDs.
                    List<Guid> old_phase_ids = (LeadWorkflowConfigurationJoinLeadPhase.App.GetByLeadWorkflowConfigurationID(joined_config.LeadWorkflowConfigurationID, null)
                                                    .PagedData ?? new List<LeadWorkflowConfigurationJoinLeadPhase.Full>()).Select(x => x.LeadPhaseID).ToList();
                    List<Guid> new_phase_ids = (LeadWorkflowConfigurationJoinLeadPhase.App.GetByLeadWorkflowConfigurationID(new_joined_config.LeadWorkflowConfigurationID, null)
                                                    .PagedData ?? new List<LeadWorkflowConfigurationJoinLeadPhase.Full>()).Select(x => x.LeadPhaseID).ToList();

                    //Check the phase in the old configuration is less than the current status order.
                    var old_statuses = (LeadWorkflowConfigurationJoinLeadStatus.App.GetByLeadWorkflowConfigurationID(joined_config.LeadWorkflowConfigurationID, null)
                                            .PagedData ?? new List<LeadWorkflowConfigurationJoinLeadStatus.Full>())
                                            .Where(x => x.LeadStatusOrder < current_status.Order)
                                            .Where(x => old_phase_ids.Contains(x.LeadPhaseID.Value));

                    // Each status list is fetched once here. The Where filters are deferred and
                    // rerun whenever the nested lookups below enumerate them. Each status row must
                    // carry a LeadPhaseID, because .Value throws when it is null.
                    var new_statuses = (LeadWorkflowConfigurationJoinLeadStatus.App.GetByLeadWorkflowConfigurationID(new_joined_config.LeadWorkflowConfigurationID, null)
                                            .PagedData ?? new List<LeadWorkflowConfigurationJoinLeadStatus.Full>())
                                            .Where(x => x.LeadStatusOrder < current_status.Order)
                                            .Where(x => new_phase_ids.Contains(x.LeadPhaseID.Value));

                    //validate that the old_statuses are also available in the new status
                    var missing_status_codes = old_statuses.Where(o => new_statuses.Where(n => n.LeadStatusCode == o.LeadStatusCode).FirstOrDefault() == null).ToList();

                    //validate that the new_statuses are also available in the old status
                    var new_status_codes = new_statuses.Where(n => old_statuses.Where(o => o.LeadStatusCode == n.LeadStatusCode).FirstOrDefault() == null).ToList();

                    // Statuses are matched by LeadStatusCode alone, so the same code under a
                    // different phase or order still counts as present on both sides.
                    if (missing_status_codes.Count > 0)
                    {
                        //create bullet list of missing status codes to output in the following result
                        string result_missing = String.Join(",<br/>", missing_status_codes.Select(x => { return string.Format("{0} - {1} ({2})", x.LeadPhaseTitle, x.LeadStatusTitle, x.LeadStatusOrder); }));
                        // Entries render as "Phase - Status (order)" joined with ",<br/>", so the
                        // message is meant to be shown as HTML.
                        results.AddResult("NewProgramID", "Unable to change program: Some lead statuses are missing from the new Program's Workflow Configuration which exist in the old Program's:<br/>" + result_missing);
                    }

                    // This is the reverse check; both checks can add a result, so one call may
                    // return two messages.
                    if (new_status_codes.Count > 0)
                    {
                        //create bullet list of new status codes to output in the following result
                        string result_new = String.Join(",<br/>", new_status_codes.Select(x => { return string.Format("{0} - {1} ({2})", x.LeadPhaseTitle, x.LeadStatusTitle, x.LeadStatusOrder); }));
                        results.AddResult("NewProgramID", "Unable to change program: Some lead statuses exist in the New Program's Workflow Configuration but NOT the old Program's:<br/>" + result_new);
                    }

                }

                return results;
            }

            /// <summary>
            /// Mirrors the program check, but swaps in the new super term and keeps the lead's
            /// program and reenrollment flag. The no-configuration result is keyed NewProgramID,
            /// while the status mismatch results are keyed NewSuperTermID.
            /// </summary>
            public static ValidationResultCollection VerifiySuperTermCanBeChanged(Guid LeadID, Guid NewSuperTermID)
            {
                ValidationResultCollection results = ValidationResultCollection.Success;
                Lead.Full lead = GetFull(LeadID);
                SuperTerm super_term = SuperTerm.App.Get(NewSuperTermID);

                //Verify the new SuperTerm is configured
                LeadEnrollmentConfigurationJoinProgram joined_config = LeadEnrollmentConfigurationJoinProgram.App.GetForLead(LeadID);
                // Same guard as the program check: a lead with no current configuration throws.
                if (joined_config == null)
                    throw new Exception("Something is wrong in setup:  A LeadEnrollmentConfigurationJoinProgram does not exist for this Lead, I cannot continue!  Please contact support.");
                LeadEnrollmentConfigurationJoinProgram new_joined_config = LeadEnrollmentConfigurationJoinProgram.App.GetFor(NewSuperTermID, lead.ProgramID, lead.IsReenrollment);

                if (new_joined_config == null)
                {
                    results.AddResult("NewProgramID",
                        string.Format("The Academic Year cannot be changed because the new Academic Year ({0}) does not have a configuration setup for the Academic Year and Program.",
                        super_term.Title));
                    return results;
                }

                // Same comparison as the program check: statuses ordered before the current one,
                // limited to each workflow's phases, matched by status code.
                if (lead.LastLeadStatusID.HasValue)
                {
                    LeadStatus current_status = LeadStatus.App.Get(lead.LastLeadStatusID.Value);

                    List<Guid> old_phase_ids = (LeadWorkflowConfigurationJoinLeadPhase.App.GetByLeadWorkflowConfigurationID(joined_config.LeadWorkflowConfigurationID, null)
                                                    .PagedData ?? new List<LeadWorkflowConfigurationJoinLeadPhase.Full>()).Select(x => x.LeadPhaseID).ToList();
                    List<Guid> new_phase_ids = (LeadWorkflowConfigurationJoinLeadPhase.App.GetByLeadWorkflowConfigurationID(new_joined_config.LeadWorkflowConfigurationID, null)
                                                    .PagedData ?? new List<LeadWorkflowConfigurationJoinLeadPhase.Full>()).Select(x => x.LeadPhaseID).ToList();

                    //Check the phase in the old configuration is less than the current status order.
                    var old_statuses = (LeadWorkflowConfigurationJoinLeadStatus.App.GetByLeadWorkflowConfigurationID(joined_config.LeadWorkflowConfigurationID, null)
                                            .PagedData ?? new List<LeadWorkflowConfigurationJoinLeadStatus.Full>())
                                            .Where(x => x.LeadStatusOrder < current_status.Order)
                                            .Where(x => old_phase_ids.Contains(x.LeadPhaseID.Value));

                    var new_statuses = (LeadWorkflowConfigurationJoinLeadStatus.App.GetByLeadWorkflowConfigurationID(new_joined_config.LeadWorkflowConfigurationID, null)
                                            .PagedData ?? new List<LeadWorkflowConfigurationJoinLeadStatus.Full>())
                                            .Where(x => x.LeadStatusOrder < current_status.Order)
                                            .Where(x => new_phase_ids.Contains(x.LeadPhaseID.Value));

                    //validate that the old_statuses are also available in the new status
                    var missing_status_codes = old_statuses.Where(o => new_statuses.Where(n => n.LeadStatusCode == o.LeadStatusCode).FirstOrDefault() == null).ToList();

                    //validate that the new_statuses are also available in the old status
                    var new_status_codes = new_statuses.Where(n => old_statuses.Where(o => o.LeadStatusCode == n.LeadStatusCode).FirstOrDefault() == null).ToList();

                    // Old statuses with no matching code in the new Academic Year's workflow are
                    // listed in one result.
                    if (missing_status_codes.Count > 0)
                    {
                        //create bullet list of missing status codes to output in the following result
                        string result_missing = String.Join(",<br/>", missing_status_codes.Select(x => { return string.Format("{0} - {1} ({2})", x.LeadPhaseTitle, x.LeadStatusTitle, x.LeadStatusOrder); }));
                        results.AddResult("NewSuperTermID", "Unable to change program: Some lead statuses are missing from the new Academic Year's Workflow Configuration which exist in the old Academic Year's:<br/>" + result_missing);
                    }

                    // New statuses absent from the old workflow are listed in a separate result.
                    if (new_status_codes.Count > 0)
                    {
                        //create bullet list of new status codes to output in the following result
                        string result_new = String.Join(",<br/>", new_status_codes.Select(x => { return string.Format("{0} - {1} ({2})", x.LeadPhaseTitle, x.LeadStatusTitle, x.LeadStatusOrder); }));
                        results.AddResult("NewSuperTermID", "Unable to change Academic Year: Some lead statuses exist in the New Academic Year's Workflow Configuration but NOT the old Academic Year's:<br/>" + result_new);
                    }

                }

                return results;
            }

            /// <summary>
            /// Writes IsReenrollment into the caller's own dictionary, so Update inside
            /// StartNewLead stores the flag with the other changes.
            /// </summary>
            public static ValidationResultCollection StartNewLeadForReenroll(Guid PrimaryKeyID, ParameterDictionary Changes)
            {
                Changes["IsReenrollment"] = true;
                return StartNewLead(PrimaryKeyID, Changes);
            }

			/// <summary>
			/// Order matters: the lead fields are updated first, then relatives are saved one by
			/// one, then the initial status and first task are created, and the contact shape is
			/// written last. Relatives are only saved if the lead update succeeded.
			/// </summary>
			public static ValidationResultCollection StartNewLead(Guid PrimaryKeyID, ParameterDictionary Changes)
			{
				// The scope completes only at the end when every step succeeded. Returning early
				// or failing lets disposal roll back the update, the relative saves and the status
				// move together.
				using (TransactionScope scope = TransactionHelper.NewReadCommitted())
				{
					var results = Update(PrimaryKeyID, Changes);

					if (results.WasSuccessful)
					{
						// A missing RelatedPersons entry gives an empty list. The relative loop is
						// then skipped, but the status move and contact shape save still run.
						var relatives = Changes.GetValueOr<List<ParameterDictionary>>("RelatedPersons", null) ?? new List<ParameterDictionary>();
						bool sameAddress = false;
						Guid? existingAddressId = null;
						// Address sharing needs at least two relatives. With one, sameAddress
						// stays false and the later same-address branches never fire.
						if (relatives.Count > 1)
						{
							var leadPersonPrimary = relatives[0];
							existingAddressId =
							    leadPersonPrimary.GetValueOr<Guid?>("ExistingAddressID", null);
							var leadPersonSecondary = relatives[1];
							// UsePrimary on the second relative means it should live at the first
							// relative's address.
							sameAddress = leadPersonSecondary.GetValueOr<bool>("UsePrimary", false);
							if (sameAddress && existingAddressId.HasValue)
							{
								leadPersonSecondary["ExistingAddressID"] = existingAddressId;
								leadPersonSecondary["AddressChoice"] = "Existing";
							}
						}
                        // Both households start as "None" and are filled in only from relatives
                        // whose saved ContactsShape carries a household address.
                        var contactShape = new PublicLeadContactShape { LeadID = PrimaryKeyID, 
                            Household1Choice = "None",
                            Household2Choice = "None"
                        };
					    // i is the relative's position: 0 is the primary, 1 the secondary, and
					    // later ones only affect the household mapping.
					    int i = 0;
					    foreach (var relative in relatives)
						{
							// The relative's dictionary values are copied onto a fresh view. Email
							// and phone come from the QuickEmail and QuickPhoneNumber keys.
							var toSave_ = (LeadPersonViewQuick)relative.ApplyTo(new LeadPersonViewQuick(false));
							toSave_.Email = relative.GetValueOr<string>("QuickEmail", null);
							toSave_.PhoneNumber = relative.GetValueOr<string>("QuickPhoneNumber", null);
							toSave_.ReceiveCommunication = toSave_.ReceiveCommunication; //edge case
							toSave_.LeadID = PrimaryKeyID;
							// An existing person brings their default address. It also overwrites
							// existingAddressId, so a later secondary with UsePrimary reuses it.
							// Example: primary is an existing person at address X, so the
							// secondary gets X.
							if (toSave_.ExistingPersonID.HasValue)
							{
								toSave_.AddressChoice = "Existing";
								var person = AddressJoin.App.GetDefaultForParent(
								    toSave_.ExistingPersonID.Value);
							    if (person != null)
							    {
							        toSave_.ExistingAddressID = person.AddressID;
							        existingAddressId = person.AddressID;
							    }
							}
							// This repeats the earlier copy for the secondary and also covers an
							// address found from the primary's existing person or primary save
							// during the loop.
							if (sameAddress && i == 1 && existingAddressId.HasValue)
							{
								toSave_.ExistingAddressID = existingAddressId;
								toSave_.AddressChoice = "Existing";
							}
							var resultsSaveRelative = toSave_.Save();
						    // RecordId is carried onto the save result so the caller can tie its
						    // messages to the submitted relative row.
						    resultsSaveRelative.ParentID = relative.GetValueOr<string>("RecordId", null);
							if (!resultsSaveRelative.WasSuccessful)
							{
								foreach (var r in resultsSaveRelative.ExceptionsWarningsAndFatals)
								{
									// First and last name errors are merged under one "Relative
									// Name" property with a single friendly message.
									if (r.PropertyCode == "Firstname" || r.PropertyCode == "Lastname")
									{
										r.PropertyCode = "Relative Name";
										r.Message = "Please provide a full name";
									}
								}
							}
						    results += resultsSaveRelative;
						    // The first failed relative stops the loop. Later relatives are not
						    // saved and the incomplete scope rolls back the earlier ones.
						    if (!results.WasSuccessful) return results;
							// A newly created primary has no known address until saved. When the
							// secondary wants the same address, the address just created for the
							// primary is looked up here so iteration 1 can use it.
							if (i == 0 && sameAddress &&
							    toSave_.PersonIDUsedForSave != null && !existingAddressId.HasValue)
							{
								var person = AddressJoin.App.GetDefaultForParent(toSave_.PersonIDUsedForSave.Value);
							    if (person != null)
							    {
							        existingAddressId = person.AddressID;
							    }
							}
                            // Household mapping: the primary's address becomes household 1, and a
                            // later relative at a different address becomes household 2, with the
                            // last such relative winning.
                            if (toSave_.ContactsShape != null && toSave_.ContactsShape.Household1AddressID != null)
                            {
                                // Defaults to true, so the primary and anyone at the household 1
                                // address are placed in household 1.
                                var sameAddressAsHousehold1 = true;
                                if (i == 0)
                                {
                                    contactShape.Household1Choice = "Existing";
                                    contactShape.Household1AddressID = toSave_.ContactsShape.Household1AddressID;
                                }
                                else if (contactShape.Household1AddressID != 
                                         toSave_.ContactsShape.Household1AddressID)
                                {
                                    contactShape.Household2Choice = "Existing";
                                    contactShape.Household2AddressID = toSave_.ContactsShape.Household1AddressID;
                                    sameAddressAsHousehold1 = false;
                                }
                                // Guardian slots: the primary fills household 1 guardian 1, a
                                // later relative at the same address fills household 1 guardian 2,
                                // and one at another address fills household 2 guardian 1.
                                // Example: A at X and B at Y give H1=X with guardian A, and H2=Y
                                // with guardian B.
                                if (toSave_.ContactsShape.Household1Guardian1PersonID != null)
                                {
                                    if (sameAddressAsHousehold1)
                                    {
                                        if (i == 0)
                                        {
                                            contactShape.Household1Guardian1Choice = "Existing";
                                            contactShape.Household1Guardian1PersonID = 
                                                toSave_.ContactsShape.Household1Guardian1PersonID;
                                            contactShape.Household1Guardian1RelativeTypeID =
                                                toSave_.ContactsShape.Household1Guardian1RelativeTypeID;
                                            // Each placed guardian is flagged to receive
                                            // communication and marked as guardian.
                                            contactShape.Household1Guardian1ReceiveCommunication = true;
                                            contactShape.Household1Guardian1IsGuardian = true;
                                        }
                                        else
                                        {
                                            contactShape.Household1Guardian2Choice = "Existing";
                                            contactShape.Household1Guardian2PersonID =
                                                toSave_.ContactsShape.Household1Guardian1PersonID;
                                            contactShape.Household1Guardian2RelativeTypeID =
                                                toSave_.ContactsShape.Household1Guardian1RelativeTypeID;
                                            contactShape.Household1Guardian2ReceiveCommunication = true;
                                            contactShape.Household1Guardian2IsGuardian = true;
                                        }
                                    }
                                    else
                                    {
                                        contactShape.Household2Guardian1Choice = "Existing";
                                        contactShape.Household2Guardian1PersonID =
                                            toSave_.ContactsShape.Household1Guardian1PersonID;
                                        contactShape.Household2Guardian1RelativeTypeID = 
                                            toSave_.ContactsShape.Household1Guardian1RelativeTypeID;
                                        contactShape.Household2Guardian1ReceiveCommunication = true;
                                        contactShape.Household2Guardian1IsGuardian = true;
                                    }
                                }
                            }
                            // i advances for every relative, including those without a household
                            // address.
                            i++;
						}
                        // DateOfLead is passed as the override date for the initial status move.
                        results += MoveLeadIntoInitialStatusAndTriggerFirstTask(PrimaryKeyID, Changes.GetValueOr<string>("DateOfLead", null));
                        if (results.WasSuccessful)
                        {
                            contactShape.LeadID = PrimaryKeyID;
                            // The contact shape is saved only when the status move and first task
                            // succeeded.
                            results += UpdatePublicLeadContactShape(contactShape);
                        }
					}

					if (results.WasSuccessful)
						scope.Complete();

					return results;
				}
			}

			/// <summary>
			/// Looks up the lead's initial status. If none is found, it returns a single ProgramID
			/// error and moves nothing.
			/// </summary>
			public static ValidationResultCollection MoveLeadIntoInitialStatusAndTriggerFirstTask(Guid LeadID, string OverrideDate)
			{
				ValidationResultCollection results = ValidationResultCollection.Success;

				//Get First Line Status for this Lead
				LeadStatus leadStatus = LeadStatus.App.GetInitialStatusFor(LeadID);
				if (leadStatus == null)
				{
					results.AddResult("ProgramID", "Unable to create the lead because no enrollment configuration could be found for the program and Academic Year selected for this lead.<br />Go to Admissions > Other > Lead Enrollment Configuration to add a new one.");
					return results;
				}

				//Move Status on Lead
				results += LeadStatus.App.MoveLeadIntoStatus(LeadID, leadStatus.LeadStatusID, OverrideDate.ToDateTimeNullable());

				// The first task is created even when the status move returned failures. Both
				// outcomes are combined in the returned results.
				results += LeadWorkflowConfigurationJoinLeadPhaseJoinTaskTemplate.App.CreateInitialTaskForLead(LeadID);

				return results;
			}

			/// <summary>
			/// Convenience overload that discards the ID of the created reenrollment lead.
			/// </summary>
			public static ValidationResultCollection CreateReenrollmentLeadFor(Guid EnrollmentID, Guid LeadID, Guid? SuperTermID, Guid? ProgramID)
			{
				Guid? leadID;
				return CreateReenrollmentLeadForWithResult(EnrollmentID, LeadID, SuperTermID, ProgramID, out leadID);
			}
		}
		#endregion Logic
	}
}
