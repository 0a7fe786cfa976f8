/*
 * Manages the contracts attached to leads: creating one with its billing line items, finding or
 * creating a lead's contract, copying its multi-part form, updating it with metadata, querying
 * contracts for back-office and portal lists, and checking signatures. Most steps add their
 * outcome to a ValidationResultCollection with +=, and each later step runs only while
 * WasSuccessful holds. AddToLead, Reconcile and Update run inside a read-committed transaction and
 * call Complete only on success, so a failed step rolls back every save made before it.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using System.Web;
using Galsanex.Platform.Application.Data;
using Galsanex.Common.Lib;
using Galsanex.Common.Lib.Validation;
using Galsanex.Platform.Application.ClientSettings;
using Galsanex.Common.Lib.Application;


namespace Galsanex.Platform.Application
{
  public partial class LeadContract : GalsanexPlatformObject<LeadContract, Data.tw_LeadContract>, IFilterable
  {
    public partial class App : GalsanexCrudApplicationLogic<LeadContract, tw_LeadContract, Full, Guid, LeadContract.App>
    {
      /// <summary>
      /// Saves a new contract for the lead, copies billing line items into it, applies an optional
      /// split discount and stores the chosen related persons as metadata. With SplitAmount set,
      /// the items are cloned from the contract GetSingleForLead returns for the lead, then
      /// discounted. The new ID is handed back through LeadContractID only after the transaction
      /// commits.
      /// </summary>
      public static ValidationResultCollection AddToLead(Guid LeadID, string DueDateOverride, Guid? ResponsiblePersonID, int? SplitAmount, out Guid? LeadContractID,string SelectedRelatedPersonsFirstContract)
      {
        using (var t = TransactionHelper.NewReadCommitted())
        {
          // An out parameter must be assigned on every path, and it stays null whenever any step
          // fails.
          LeadContractID = null;

          var _VRC = ValidationResultCollection.Success;

          var _LeadContract = New();

          _LeadContract.LeadID = LeadID;
          _LeadContract.DueDateOverride = DueDateOverride;
          _LeadContract.ResponsiblePersonID = ResponsiblePersonID;
          // The contract date is the client's local time as a formatted string, not UTC.
          _LeadContract.DateOfContract = ClientSettingsHelper.ClientNow().ToProperString();
          _LeadContract.ReleaseToParents = true;
          // Qualifying the call with the base type picks the inherited overload that takes the
          // entity, not this class's Update(Guid, ParameterDictionary).
          _VRC += GalsanexCrudApplicationLogic<LeadContract, tw_LeadContract, Full, Guid, LeadContract.App>.Update(_LeadContract);
          if (_VRC.WasSuccessful)
          {
            // This can be null when the lead has no enrollment configuration joined to a program,
            // and then the default billing items are skipped.
            var _LeadEnrollmentConfigurationJoinProgram = LeadEnrollmentConfigurationJoinProgram.App.GetForLead(LeadID);

            //copy over the default billing line items if there's no split override
            if (_LeadEnrollmentConfigurationJoinProgram != null && !SplitAmount.HasValue)
              _VRC += LeadContractLineItem.App.Copy(_LeadEnrollmentConfigurationJoinProgram.LeadEnrollmentConfigurationJoinProgramID, _LeadContract.LeadContractID, _LeadContract.GetSystemClassId());

            if (_VRC.WasSuccessful)
            {
              //Clone_Line_Items
              if (SplitAmount.HasValue)
              {
                var Latest = GetSingleForLead(LeadID);
                _VRC += LeadContractLineItem.App.Copy(Latest.LeadContractID, _LeadContract.LeadContractID, _LeadContract.GetSystemClassId());
              }
              else
              {
                _VRC += LeadContractLineItem.App.Copy(LeadID, _LeadContract.LeadContractID, _LeadContract.GetSystemClassId());


              }
            }
            if (_VRC.WasSuccessful && SplitAmount.HasValue)
            {
              _VRC += LeadContractLineItem.App.ApplySplitDiscount(_LeadContract.LeadContractID, SplitAmount.Value);







            }

            // The related persons are saved as a text metadata value under a fixed key, and only
            // when the string is non-empty.
            if (_VRC.WasSuccessful && !String.IsNullOrEmpty(SelectedRelatedPersonsFirstContract))
            {
              MetaDataValue.App.QuickAddTextValue(_LeadContract.LeadContractID, _LeadContract.GetSystemClassId(), "LeadContractRelatedPersonsFirstContract", SelectedRelatedPersonsFirstContract);

            }
          }
          // Disposing the transaction without Complete rolls back the contract and its line items
          // together.
          if (_VRC.WasSuccessful)
          {
            t.Complete();
            LeadContractID = _LeadContract.LeadContractID;
          }

          return _VRC;
        }

      }

      /// <summary>
      /// Returns the first contract GetByLeadID yields for the lead, or null when it has none.
      /// </summary>
      public static Full GetSingleForLead(Guid LeadID)
      {
        var _Result = GetByLeadID(LeadID);

        return _Result.FirstOrDefault();
      }

      /// <summary>
      /// Turns Reconcile's null result or any exception it throws into a failed collection holding
      /// that exception, so callers get no exception.
      /// </summary>
      public static ValidationResultCollection TryReconcile(Guid LeadID)
      {
        try
        {
          if (Reconcile(LeadID) == null)
            throw new Exception("Unable to reconcile Lead Contract.");
          return ValidationResultCollection.Success;
        }
        catch (Exception exc)
        {
          var _VRC = ValidationResultCollection.Success;
          _VRC.Add(exc);

          return _VRC;
        }
      }

      /// <summary>
      /// Finds the lead's first contract or creates one, and returns it reloaded as Full; it
      /// returns null only when the metadata cascade fails. A new contract is dated from UtcNow
      /// converted to the client's timezone, and it inherits metadata values from the lead's
      /// application when both records have a metadata group.
      /// </summary>
      public static LeadContract Reconcile(Guid LeadID)
      {
        using (var t = TransactionHelper.NewReadCommitted())
        {
          var _VRC = ValidationResultCollection.Success;

          var _Result = GetByLeadID(LeadID);

          LeadContract _LeadContract = _Result.FirstOrDefault();

          if (_LeadContract == null)
          {
            _LeadContract = NewWithLeadID(LeadID);
            _LeadContract.DateOfContract = ClientSettingsHelper.NormalizeToClientTimezone(DateTime.UtcNow).ToProperString();

            _VRC += GalsanexCrudApplicationLogic<LeadContract, tw_LeadContract, Full, Guid, LeadContract.App>.Update(_LeadContract);

            // Throwing here, inside the using block, rolls back the insert; the message takes the
            // first collected entry.
            if (!_VRC.WasSuccessful)
              throw new Exception("Unable to create Lead Contract: " + _VRC.ExceptionsWarningsAndFatals[0].Message);

            var _LeadContractFull = GetFull(_LeadContract.LeadContractID);

            var _LeadApplication = LeadApplication.App.GetSingleForLead(LeadID);

            if (_LeadContractFull.MetaDataGroupID.HasValue && _LeadApplication != null && _LeadApplication.MetaDataGroupID.HasValue)
              _VRC += MetaDataValue.App.Cascade(_LeadApplication.LeadApplicationID, _LeadContractFull.LeadContractID, _LeadContractFull.GetSystemClassId(), _LeadContractFull.MetaDataGroupID.Value);


          }

          if (_VRC.WasSuccessful)
          {
            // The reload happens before Complete, so it reads inside the same transaction.
            var _Full = GetFull(_LeadContract.LeadContractID);
            t.Complete();

            return _Full;
          }
          else
          {
            return null;
          }
        }
      }

      /// <summary>
      /// Gives the target contract its own copy of the source contract's multi-part form instance,
      /// then saves the target. When the source has no form instance, this returns success and
      /// changes nothing. It opens no transaction of its own.
      /// </summary>
      public static ValidationResultCollection CopyMPFTo(Guid FromLeadContractID, Guid ToLeadContractID)
      {
        var _VRC = ValidationResultCollection.Success;

        var ToCloneFrom = Get(FromLeadContractID);
        var CloneTo = Get(ToLeadContractID);

        if (ToCloneFrom.MultiPartFormInstanceID == null)
          return _VRC;

        MultiPartFormInstance Clone = null;
        _VRC += MultiPartFormInstance.App.Copy(ToCloneFrom.MultiPartFormInstanceID.Value, out Clone);

        if (_VRC.WasSuccessful)
        {
          CloneTo.MultiPartFormInstanceID = Clone.MultiPartFormInstanceID;
          _VRC += GalsanexCrudApplicationLogic<LeadContract, tw_LeadContract, Full, Guid, LeadContract.App>.Update(CloneTo);
        }

        return _VRC;
      }

      /// <summary>
      /// Runs the generic update and then, when Changes has a "MetaDatas" dictionary and the
      /// contract has a metadata group, validates and reconciles those values. Without a group the
      /// metadata is ignored and the update still commits.
      /// </summary>
      public static ValidationResultCollection Update(Guid PrimaryKeyID, ParameterDictionary Changes)
      {
        using (var t = TransactionHelper.NewReadCommitted())
        {
          var _VRC = GalsanexCrudApplicationLogic<LeadContract, tw_LeadContract, Full, Guid, LeadContract.App>.Update(PrimaryKeyID, Changes);

          if (_VRC.WasSuccessful)
          {
            var _App = GetFull(PrimaryKeyID);
            var _MetaDatas = Changes.GetValueOr<Dictionary<string, object>>("MetaDatas", null);

            if (_MetaDatas != null)
            {
              if (_App.MetaDataGroupID.HasValue)
              {
                _VRC += MetaDataValue.App.ValidateAndReconcile(PrimaryKeyID, _App.GetSystemClassId(), _App, _App.MetaDataGroupID.Value, new ParameterDictionary(_MetaDatas));
              }
            }
          }

          if (_VRC.WasSuccessful)
            t.Complete();

          return _VRC;
        }


      }

      /// <summary>
      /// Both bounds are inclusive and are compared as strings, so the range only holds when the
      /// stored CompletedOn values sort in chronological order.
      /// </summary>
      public static PagedResult<LeadContract.Full> GetAllWithDateRange(string BeginDateTime, string EndDateTime, QueryModifier Modifier)
      {
        using (var ctx = NewDataContext)
        {
          var _PRB = from l in search_query(ctx).Where(l => l.CompletedOn.CompareTo(BeginDateTime) >= 0 && l.CompletedOn.CompareTo(EndDateTime) <= 0)
                     select l;



          return _PRB.Apply(ctx, Modifier);
        }
      }


      public static PagedResult<LeadContract.Full> GetByInvoiceIDBothWays(Guid InvoiceID, QueryModifier Modifier)
      {

        using (var ctx = NewDataContext)
        {
          IQueryable<LeadContract.Full> _Query = search_query(ctx);

          // A contract matches when it points at the invoice directly, or when its form instance
          // exists and its ID equals the invoice's OwnerID, meaning the invoice is owned by that
          // form instance.
          _Query = from c in _Query
                   where c.InvoiceID == InvoiceID || ctx.tw_MultiPartFormInstances.Where(x => x.MultiPartFormInstanceID == c.MultiPartFormInstanceID).Select(x => x.MultiPartFormInstanceID).FirstOrDefault() == ctx.tw_Invoices.Where(x => x.InvoiceID == InvoiceID).Select(x => x.OwnerID).FirstOrDefault()
                   select c;


          return _Query.Apply(ctx, Modifier);
        }
      }

      /// <summary>
      /// The contracts released to parents whose lead has the signed-in person as a guardian or
      /// whose form has them as a signatory, each with its portal buttons: fill out (the
      /// responsible person, or anyone when none is set), sign, and download.
      /// </summary>
      public static PagedResult<LeadContract.Full> GetForLoggedIn(QueryModifier modifier = null)
      {
        // Returns null when no one is signed in, rather than an empty page.
        Person loggedInPerson = Person.App.GetLoggedInPerson();
        if (loggedInPerson == null) return null;
        var me = loggedInPerson.PersonID;
        var viewName = Galsanex.Common.Lib.Extension.GetFullName(typeof(Galsanex.Platform.Application.Views.LeadContractView));

        using (var ctx = NewDataContext)
        {
          // The page returned by Apply is changed in place below, so callers receive records that
          // already carry their button fields.
          var result = search_query(ctx)
            .Where(c => c.ReleaseToParents
              && (ctx.tw_LeadJoinPersons.Any(j => j.LeadID == c.LeadID && j.IsGuardian && j.PersonID == me)
                || ctx.tw_MultiPartFormInstanceJoinPersons.Any(m => m.MultiPartFormInstanceID == c.MultiPartFormInstanceID && m.PersonID == me)))
            .Apply(ctx, modifier);

          foreach (var rec in result)
          {
            var signatory = rec.MultiPartFormInstanceID.HasValue ? MultiPartFormInstanceJoinPerson.App.GetByMultiPartFormInstanceIDAndPersonID(rec.MultiPartFormInstanceID.Value, me) : null;
            // Guid.Empty is passed when there is no form instance, and both a null result and an
            // Empty result count as no document.
            var documentID = Document.App.GetDocumentIDForPressedWithoutFileCheckByMPFInstanceID(rec.MultiPartFormInstanceID ?? Guid.Empty);
            var hasDocument = documentID.HasValue && documentID != Guid.Empty;
            // A contract is open only while it is neither completed nor canceled and has no
            // pressed document.
            var open = String.IsNullOrEmpty(rec.CompletedOn) && String.IsNullOrEmpty(rec.CanceledOn) && !hasDocument;

            rec.CompletedDate = rec.CompletedOn;
            rec.CanceledDate = rec.CanceledOn;
            rec.DueDateOverrideDisplay = rec.DueDateOverride;

            rec.AppButtonReadOnly = true;
            // Canceled wins over everything else. For example, a canceled contract that also has a
            // document still shows Canceled.
            if (!String.IsNullOrEmpty(rec.CanceledOn)) rec.AppButtonTitle = "<em>Canceled</em>";
            else if (!open) rec.AppButtonTitle = "<em style='color: green'>Completed</em>";
            else if (rec.ResponsiblePersonID == null || rec.ResponsiblePersonID == me)
            {
              rec.AppButtonTitle = "<button style='min-width: 124px; width: auto; min-height: 33px; padding: 0px 8px; margin: 0px;' class='btn btn-app btn-xs btn-primary'>Fill Out Contract</button>";
              rec.CommandForAction = "VIEWFORPORTAL";
              rec.ViewNameForAction = viewName;
              rec.AppButtonReadOnly = false;
            }
            else rec.AppButtonTitle = String.Format("<em>Contract assigned to:<br />{0}</em>", HttpUtility.HtmlEncode(rec.ResponsiblePersonTitleForward));

            rec.SignatoryButtonReadOnly = true;
            // The signing state is decided in this order. With no signatory row for this person,
            // no signature is required. A stored signature or an offline flag shows Signed. A
            // pressed document offers the Sign button. Otherwise the person must wait for the
            // contract to be completed.
            if (signatory == null) rec.SignatoryButtonTitle = "<em>Signature not required</em>";
            else if (!String.IsNullOrEmpty(signatory.Signature) || signatory.IsOffline == true) rec.SignatoryButtonTitle = "<em style='color: green'>Signed</em>";
            else if (hasDocument)
            {
              rec.SignatoryButtonTitle = "<button style='min-width: 124px; width: auto; min-height: 33px; padding: 0px 8px; margin: 0px;' class='btn btn-app btn-xs btn-pink'>Sign Contract</button>";
              rec.CommandForSignatoryAction = "SIGNATUREVIEWFORPORTAL";
              rec.ViewNameForSignatoryAction = viewName;
              rec.SignatoryButtonReadOnly = false;
            }
            else rec.SignatoryButtonTitle = "<em>Sign after the contract is completed</em>";

            // Download becomes available as soon as a pressed document exists, whatever the
            // signing state.
            rec.DownloadButtonReadOnly = !hasDocument;
            rec.LabelForDownload = hasDocument ? "<button style='min-width: 124px; width: auto; min-height: 33px; padding: 0px 8px; margin: 0px;' class='btn btn-app btn-xs btn-purple'>Download Contract</button>" : "<em>Not yet available</em>";
          }
          return result;
        }
      }

      /// <summary>
      /// Returns false when the form has no signatories. Otherwise each signatory without a
      /// signature must be marked offline, and when the client setting requires verification of
      /// offline signatures, that offline signature must also be verified. Example: one signed
      /// person plus one unverified offline person gives true with the setting off and false with
      /// it on.
      /// </summary>
      public static bool CheckIfContractHasRequiredSignaturesAndAllCompleted(Guid LeadContractID)
      {
        var MultiPartFormInstanceID = LeadContract.App.Get(LeadContractID).MultiPartFormInstanceID;



        using (var ctx = NewDataContext)
        {
          var _Query = from x in ctx.tw_MultiPartFormInstanceJoinPersons
                       where x.MultiPartFormInstanceID == MultiPartFormInstanceID
                       select new MultiPartFormInstanceJoinPerson(x);

          var JoinMPFPersons = _Query.ToList();


          if (JoinMPFPersons.Count > 0)
          {
            foreach (var JoinMPFPerson in JoinMPFPersons)
            {
              if (String.IsNullOrEmpty(JoinMPFPerson.Signature))
              {
                if (JoinMPFPerson.IsOffline.GetValueOrDefault())
                {
                  if (ClientSettingBase<bool, RequireVerificationForOfflineSignaturesForLeadContracts>.GetValue())
                  {
                    if (!JoinMPFPerson.OfflineIsVerified.GetValueOrDefault())
                    {
                      return false;
                    }
                  }
                }
                else
                {
                  // An unsigned signatory who is not offline fails the check immediately.
                  return false;
                }
              }
            }
          }
          else
          {
            return false;
          }
        }

        return true;
      }
    }
  }
}
