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
	/// Read-only summary of the signatures on a form instance. It asks no question and saves
	/// nothing.
	/// </summary>
	public class SignatureSummaryMPFView : MPFViewBase
	{

		public override string Title {
			get { return "Signature Summary (System)"; }
		}

		public override Guid MPFBaseID {
			get { return new Guid("37DF67F0-9970-4989-909F-39FF29637DCA"); }
		}

		public override List<int> CanOperateOnSystemClasses {
			get { return new List<Int32>() { new Person().GetSystemClassId(), new LeadApplication().GetSystemClassId(), new Enrollment().GetSystemClassId(), new LeadContract().GetSystemClassId() }; }
		}


		//no javascript validation is done
		public override string ConstructQuestion(MultiPartFormPageItem Item, List<MultiPartFormPageItemData> PageData)
		{
			return "";
		}

		//used to generate the view a user will see when filling out their MPF
		public override MPFOutput EmitOutput(Guid MultiPartFormPageItemID, Guid MultiPartFormInstanceID, List<MultiPartFormInstanceData> Data, List<MultiPartFormPageItemData> PageDatas)
		{
			MPFOutput Ret = new MPFOutput();

			//Get the signature
			MultiPartFormInstance MPFInst = MultiPartFormInstance.App.Get(MultiPartFormInstanceID);

			//query the joins
			var JoinTable = MultiPartFormInstanceJoinPerson.App.GetByMultiPartFormInstanceID(MultiPartFormInstanceID).OrderBy(x => x.Modified);

			//then split up accordingly
			var SignaturesOnline = JoinTable.Where(x => x.IsOffline == false || x.IsOffline == null);//online will either be a honest false or a NULL value for legacy compatibility
			// Only an explicit true counts as offline, so null and false both land in the online
			// group. Online rows are emitted first, then offline rows, each oldest Modified first.
			var SignaturesOffline = JoinTable.Where(x => x.IsOffline == true);

			//create surrounding border for the contract sections and extra statement
			var rows = new List<MPFViewBase.EmitRow>();

			//start outputing to the rows
			if (JoinTable.Count() > 0)
			{
				//determine which ones to show (ordered by modified date) starting with the oldest
				foreach (MultiPartFormInstanceJoinPerson.Full row in SignaturesOnline)
				{
					if (!string.IsNullOrEmpty(row.Signature))
					{
						// {0:d} is the current culture's short date. A null SignatureDate passed
						// to Convert.ToDateTime shows as DateTime.MinValue.
						rows.Add(new EmitRow(new EmitCell[] { new EmitCell("Signature", row.Signature, 1, 8), new EmitCell("Date", string.Format("{0:d}", Convert.ToDateTime(row.SignatureDate)), 1, 4) }));
					}
					else
					{
						// A join row without a signature still takes a line, filled with &nbsp; so
						// the cells are not empty.
						rows.Add(new EmitRow(new EmitCell[] { new EmitCell("Signature", "&nbsp;", 1, 8), new EmitCell("Date", "&nbsp;", 1, 4) }));
					}
				}

				foreach (MultiPartFormInstanceJoinPerson.Full row in SignaturesOffline)
				{
					if (!string.IsNullOrEmpty(row.Signature))
					{
						//handle online/offline
						if (row.OfflineIsVerified == true) //a verified signature
						{
							// For a verified offline signature, its SignatureDate is labelled as
							// the verified date.
							rows.Add(new EmitRow(new EmitCell[] { new EmitCell("Signature", row.Signature, 1, 8), new EmitCell("Verified Date", string.Format("{0:d}", Convert.ToDateTime(row.SignatureDate)), 1, 4) }));
						}
						else //unverified signature
						{
							// An unverified offline signature shows the text Unverified in place
							// of any date.
							rows.Add(new EmitRow(new EmitCell[] { new EmitCell("Signature", row.Signature, 1, 8), new EmitCell("Dated", "Unverified", 1, 4) }));
						}

					}
					else
					{
						rows.Add(new EmitRow(new EmitCell[] { new EmitCell("Signature", "&nbsp;", 1, 8), new EmitCell("Date", "&nbsp;", 1, 4) }));
					}
				}

				//this is the default case. We don't have legacy support for signatures that don't live in the MPF related data models, so we just need to rip these two straight off.
			}
			else if (!string.IsNullOrEmpty(MPFInst.Signature))
			{
				// Used only when there are no join rows. It falls back to the signature stored on
				// the instance itself.
				rows.Add(new EmitRow(new EmitCell[] { new EmitCell("Signature", MPFInst.Signature, 1, 8), new EmitCell("Date", string.Format("{0:d}", Convert.ToDateTime(MPFInst.SignatureDate)), 1, 4) }));
			}
			else
			{
				//null
				rows.Add(new EmitRow(new EmitCell[] { new EmitCell("Signature", "&nbsp;", 1, 8), new EmitCell("Date", "&nbsp;", 1, 4) }));
				// With no join rows and no instance signature, two blank signature lines are
				// emitted.
				rows.Add(new EmitRow(new EmitCell[] { new EmitCell("Signature", "&nbsp;", 1, 8), new EmitCell("Date", "&nbsp;", 1, 4) }));
			}

			// The same rows feed both the HTML and the report controls, so both outputs list
			// identical lines.
			Ret.Html = EmitTable(rows.ToArray());
			Ret.Controls = new List<XRControl> { EmitTableDevEx(rows.ToArray()) };

			return Ret;
		}


		public override List<string> DesignDataFields
		{
			get
			{
				return new List<string>() { "*" };
			}
		}

		public override List<LayoutFieldConfiguration> DesignFields
		{
			get
			{
				return new List<LayoutFieldConfiguration>(){
				};
			}
		}

		public override List<string> RuntimeDataFields
		{
			get
			{
				return new List<string> { 
                "Signature"
                ,"SignatureDate" 
            };
			}
		}

		#region Function Overrides

		public override Dictionary<string, string> ViewDisplayLabels
		{
			get { return new Dictionary<string, string>();}
		}

		public override List<LayoutFieldConfiguration> RuntimeFields {
			get { return new List<LayoutFieldConfiguration> { FieldConfiguration.TemplateField("Signature: {{Signature}}") }; }
		}
		public override ParameterDictionary RuntimeAdditionalData(ParameterDictionary Parameters)
		{
			ParameterDictionary RetVal = new ParameterDictionary();

			return RetVal;
		}
		public override ValidationResultCollection DoOutsideSaveAndOrValidate(Galsanex.Common.Lib.ParameterDictionary Parameters, ParameterDictionary OriginalParametersForFileUploads, bool IsRequired, bool Validate)
		{
			ValidationResultCollection RetVal = ValidationResultCollection.Success;

			return RetVal;
		}

		public override MultiPartFormInstanceData SetDisplayTitle(MultiPartFormInstanceData Data)
		{
			return Data;
		}

		#endregion
	}
}
