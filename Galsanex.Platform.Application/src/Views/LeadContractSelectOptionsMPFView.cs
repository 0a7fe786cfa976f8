using DevExpress.XtraReports.UI;
using Galsanex.Common.Admin;
using Galsanex.Common.Admin.Views;
using Galsanex.Common.Lib;
using Galsanex.Common.Lib.Validation;
using Galsanex.Platform.Application.Views;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;

namespace Galsanex.Platform.Application.Views
{
	/// <summary>
	/// Lets the applicant tick which optional contract line items to keep. RuntimeAdditionalData
	/// fills the checkbox list, and DoOutsideSaveAndOrValidate writes each item's OptedIn back to
	/// the contract.
	/// </summary>
	public class LeadContractSelectOptionsMPFView : MPFViewBase
	{

		[DataField]
		public Guid LeadContractID { get; set; }


		[DataField]
		public List<LeadContractLineItem.Full> LineItems { get; set; }

		[DataField]
		[DoNotEncode]
		public string IncludeChoices { get; set; }

		[DataField]
		public string Message { get; set; }

		public override string Title {
			get { return "Lead Contract: Select Optional Line Items"; }
		}

		public override Guid MPFBaseID {
			get { return new Guid("FC6B8B73-5AC4-46DB-9754-A1100C802039"); }
		}

		public override List<int> CanOperateOnSystemClasses {
			get { return new List<Int32>() { new LeadContract().GetSystemClassId() }; }
		}

		public override List<string> DontStoreOrConvertDataFields
		{
			// Both values are rebuilt from the contract by RuntimeAdditionalData. Keep these names
			// in step with the keys set there and with RuntimeDataFields.
			get { return new List<string>() { "LineItems", "IncludeChoices" }; }
		}


		//usually used for validation to spit out some useful javascript message on a field without a right place for it.
		public override string ConstructQuestion(MultiPartFormPageItem Item, List<MultiPartFormPageItemData> PageData)
		{
			return "";
		}


		//used to generate the view a user will see when filling out their MPF
		public override MPFOutput EmitOutput(Guid MultiPartFormPageItemID, Guid MultiPartFormInstanceID, List<MultiPartFormInstanceData> Data, List<MultiPartFormPageItemData> PageDatas)
		{
			MPFOutput Ret = new MPFOutput();

			//get the Enrollment's Contract ID
			Guid? LeadContractID = Data.Where(x => x.PropertyName == "LeadContractID").FirstOrDefault() == null ? null : (Guid?)new Guid(Data.Where(x => x.PropertyName == "LeadContractID").FirstOrDefault().TextValue);
			if (LeadContractID == null)
			{
				// When nothing is stored, the first contract tied to this form instance is used.
				LeadContractID = LeadContract.App.GetByMultiPartFormInstanceID(MultiPartFormInstanceID).PagedData.FirstOrDefault().LeadContractID;
			}

			if (LeadContractID == null)
			{
				throw new Exception("Unable to derive a LeadContractID in LeadContractSelectOptions.");
			}

			//grab the line items with IsOptional==true
			LeadContractSummary ContractSummary = LeadContract.App.GetLeadContractSummary(LeadContractID.Value);
			// Union drops repeated items by the item type's default equality, and only Optional
			// items are kept.
			var LineItems = (ContractSummary.TuitionSection ?? new List<LeadContractLineItem.Full>()).Union((ContractSummary.TuitionIntermediateSection ?? new List<LeadContractLineItem.Full>()))
				.Union((ContractSummary.TuitionInsuranceSection ?? new List<LeadContractLineItem.Full>())).Union((ContractSummary.FeesSection ?? new List<LeadContractLineItem.Full>())).Where(x => x.Optional);

			//create surrounding border for the contract sections and extra statement
			var rows = new List<MPFViewBase.EmitRow>();
			foreach (LeadContractLineItem.Full Item in LineItems)
			{
				// Only an explicit OptedIn of false shows "Opted Out"; otherwise the amount is
				// shown.
				rows.Add(new EmitRow(new EmitCell[] { new EmitCell("Optional Line Item", Item.Title, 1, 8), new EmitCell("Amount", Item.Optional && Item.Optional && Item.OptedIn == false ? "Opted Out" : Item.AmountDisplay, 1, 4)}));
			}
			

			//Make this table inside similator to LeadContract.cs/EmitAcceptedLeadContractHTML
			//rather that LeadContractFillOutMPFView.cs/EmitOutput

			Ret.Html = EmitTable(true, rows.ToArray());
			Ret.Controls = new List<XRControl> { EmitTableDevEx(true, rows.ToArray()) };
			return Ret;
		}


		public override List<string> DesignDataFields
		{
			get
			{
				// important to note that below is a distinct list of data fields. No more needed.
				return new List<string>() { 
                "Message"
            };
			}
		}

		public override List<LayoutFieldConfiguration> DesignFields
		{
			get
			{
				return new List<LayoutFieldConfiguration>(){
					//nothing to do here. No way to configure the Leack Contract via MPF
				};
			}
		}

		public override List<string> RuntimeDataFields
		{
			get
			{
				return new List<string> { 
                "LeadContractID"
                ,"LineItems"
				,"IncludeChoices"
            };
			}
		}

		#region Function Overrides

		public override Dictionary<string, string> ViewDisplayLabels
		{
			get { return new Dictionary<string, string>();}
		}

		/// <summary>
		/// //from https://developer.mozilla.org/en-US/docs/Web/HTML/Attributes/type/checkbox
		///	<!-- Allow users to select multiple values -->
		/// 
		///	<input type="checkbox" name="interest" value="coding" id="coding" [required] [onchange="onCB(this)"]/>
		///	<label for="coding">Programming</label><br>
		/// 
		///	<input type="checkbox" name="interest" value="music" id="music" [required] [onchange="onCB(this)"]/>
		///	<label for="music">Music</label><br>
		/// 
		///	<input type="checkbox" name="interest" value="art" id="art" [required] [onchange="onCB(this)"]/>
		///	<label for="art">Art</label><br>
		/// </summary>
		/// <returns></returns>
		public override List<LayoutFieldConfiguration> RuntimeFields
		{
			get
			{
				return new List<LayoutFieldConfiguration>(){
					new CheckboxGroupConfiguration(){ PropertyName="IncludeChoices", GetItemsFromPropertyName="LineItems", GetItemsTextPropertyName="Title", GetItemsValuePropertyName="LeadContractLineItemID", Columns=12}
				};
			}
		}

		public override ParameterDictionary RuntimeAdditionalData(ParameterDictionary Parameters)
		{
			ParameterDictionary RetVal = new ParameterDictionary();

			//set the LeadContractID, we re-set this because it can be set null during MPF save() for some reason.
			Guid MultiPartFormInstanceID = Parameters.GetValueOr<Guid?>("MultiPartFormInstanceID",null).Value;
			List<LeadContract.Full> Enrollments = LeadContract.App.GetByMultiPartFormInstanceID(MultiPartFormInstanceID).PagedData;
			// Only the first contract for the instance is used. With none, this throws below
			// instead of returning empty data.
			if (Enrollments != null && Enrollments.FirstOrDefault() != null){
				RetVal["LeadContractID"] = Enrollments.FirstOrDefault().LeadContractID;

				LeadContractSummary ContractSummary = LeadContract.App.GetLeadContractSummary(Enrollments.FirstOrDefault().LeadContractID);
				var LineItems = (ContractSummary.TuitionSection ?? new List<LeadContractLineItem.Full>()).Union((ContractSummary.TuitionIntermediateSection ?? new List<LeadContractLineItem.Full>()))
					.Union((ContractSummary.TuitionInsuranceSection ?? new List<LeadContractLineItem.Full>())).Union((ContractSummary.FeesSection ?? new List<LeadContractLineItem.Full>()))
					.Union(ContractSummary.ContractDeposit == null ? new List<LeadContractLineItem.Full>() : new List<LeadContractLineItem.Full>() { ContractSummary.ContractDeposit }).Where(x => x.Optional);

				// Items whose LineItemType equals the tuition insurance type code get a due date
				// added to their title.
				var TuitionDueDateType = new TuitionInsuranceLeadContractLineItemType().Code;

				System.Collections.Generic.Dictionary<string,string> IncludeChoices = new Dictionary<string,string>();
				foreach (LeadContractLineItem.Full Item in LineItems)
				{
					//they are always default on
					if (Item.Optional == false || (Item.Optional && Item.OptedIn == true)){ IncludeChoices[Item.LeadContractLineItemID.ToString()] = "1"; }

					if (Item.LineItemType == TuitionDueDateType)
					{
						string DueDate = LeadContract.App.GetTuitionInsuranceDueDateFor(Enrollments.FirstOrDefault().LeadContractID);
						if (string.IsNullOrEmpty(DueDate))
						{
							Item.Title = string.Format("{0} (due date unknown)", Item.Title);
						}
						else { Item.Title = string.Format("{0} (due {1:d})", Item.Title, Convert.ToDateTime(DueDate)); }
					}

					//add the amount due to the name
					Item.Title = string.Format("{0}: {1}: {2:C2}",Item.Title, Item.LineItemTypeTitle, Item.Total);
				}

				// ToList re-runs the deferred query over the same summary lists. It therefore
				// yields the same objects whose Title was changed above.
				RetVal["LineItems"] = LineItems.ToList();
				// The result is a JSON object mapping each checked line item ID to "1", the format
				// read back in DoOutsideSaveAndOrValidate.
				RetVal["IncludeChoices"] = Galsanex.Common.Lib.Serialization.SimpleJSON.Serialize(IncludeChoices);

			}
			else
			{
				throw new Exception("There is no Lead Contract tied to this MultiPartFormInstanceID!");
			}

			return RetVal;
		}

		public override ValidationResultCollection DoOutsideSaveAndOrValidate(Galsanex.Common.Lib.ParameterDictionary Parameters, ParameterDictionary OriginalParametersForFileUploads, bool IsRequired, bool Validate)
		{
			ValidationResultCollection RetVal = ValidationResultCollection.Success;

			//Check to see if there are any modifications to the pending check value
			string IncludeChoices = Parameters.GetValueOr<string>("IncludeChoices",null);

			//format passed in for IncludeChoices: "IncludeChoices":{"8e5e3637-b32c-4feb-b1a7-d0d1993c9a23":"1","338db120-5229-4358-9cea-dde87adad1b3":"1","fd700045-702b-46b0-b5b7-b456ec76489a":"1"}
			if (string.IsNullOrEmpty(IncludeChoices) == false)
			{
				// .Value throws InvalidOperationException when MultiPartFormInstanceID is absent.
				System.Guid MultiPartFormInstanceID = Parameters.GetValueOr<Guid?>("MultiPartFormInstanceID", null).Value;
				List<LeadContract.Full> Enrollments = LeadContract.App.GetByMultiPartFormInstanceID(MultiPartFormInstanceID).PagedData;

				// Only the first contract is updated, matching RuntimeAdditionalData.
				LeadContract.Full Contract = Enrollments.FirstOrDefault();
				LeadContractSummary ContractSummary = LeadContract.App.GetLeadContractSummary(Contract.LeadContractID);
				var LineItems = (ContractSummary.TuitionSection ?? new List<LeadContractLineItem.Full>()).Union((ContractSummary.TuitionIntermediateSection ?? new List<LeadContractLineItem.Full>()))
					.Union((ContractSummary.TuitionInsuranceSection ?? new List<LeadContractLineItem.Full>())).Union((ContractSummary.FeesSection ?? new List<LeadContractLineItem.Full>()))
					.Union(ContractSummary.ContractDeposit == null ? new List<LeadContractLineItem.Full>() : new List<LeadContractLineItem.Full>() { ContractSummary.ContractDeposit }).Where(x => x.Optional);

				// Values are compared as the string "1". Any other value, or a missing key, means
				// opted out.
				System.Collections.Generic.Dictionary<string, string> IncludeChoicesDeserialized = new System.Web.Script.Serialization.JavaScriptSerializer().Deserialize(IncludeChoices, typeof(System.Collections.Generic.Dictionary<string, string>)) as System.Collections.Generic.Dictionary<string, string>;

				//set the properties- NOTE: this only takes affect in Full Rendering mode (MPF closed, RenderFull=true)
				foreach (LeadContractLineItem.Full Item in LineItems)
				{
					string LIID = Item.LeadContractLineItemID.ToString();
					// Every optional item is rewritten. For example, with items A and B posted as
					// {"A":"1"}, A becomes opted in and B opted out.
					Item.OptedIn = IncludeChoicesDeserialized.ContainsKey(LIID) && IncludeChoicesDeserialized[LIID] == "1";

					// Results accumulate into RetVal, so one failure marks the whole save
					// unsuccessful.
					RetVal += LeadContractLineItem.App.Update(Item);

					// The loop stops at the first failed update. Items already updated in this
					// loop are not reverted here.
					if (RetVal.WasSuccessful == false) { break; }
				}

			}

			return RetVal;
		}
		

		public override MultiPartFormInstanceData SetDisplayTitle(MultiPartFormInstanceData Data)
		{
			return Data;
		}

		#endregion
	}
}
