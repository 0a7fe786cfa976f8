/*
 * Defines a read-only form item that shows the lead behind the current form instance: name,
 * program and term, gender and date of birth. DeriveLeadID finds the lead through the instance's
 * lead contract first and its lead application second. RuntimeAdditionalData copies the lead's
 * details into runtime values for the template in RuntimeFields. EmitOutput loads the lead again
 * to build the summary table, and the item has no design fields or validation of its own.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Galsanex.Common.Admin.Views;
using Galsanex.Common.Lib.Validation;
using Galsanex.Common.Lib;
using DevExpress.XtraReports.UI;
using Galsanex.Platform.Application.Data;
using Galsanex.Common.Lib.Application;

namespace Galsanex.Platform.Application.Views {
    public class LeadSummaryMPFView : MPFViewBase {
        /// <summary>
        /// These runtime values are filled by RuntimeAdditionalData and used only by the display
        /// template; RuntimeFields offers no input control for them.
        /// </summary>
        [DataField]
        public Guid LeadID { get; set; }

        [DataField]
        public string LeadFirstname { get; set; }
        [DataField]
        public string LeadLastname { get; set; }
       
        [DataField]
        public string ProgramTitle { get; set; }

        [DataField]
        public string Gender { get; set; }

        [DataField]
        public string DateOfBirth { get; set; }

        [DataField]
        public string SuperTermTitle { get; set; }
        
        public override string Title {
            get {
                return "Lead Summary";
            }
        }

        public override Guid MPFBaseID {
            get {
                return new Guid("C8F52C8D-91CD-483D-8EF5-3823EF3EEF7E");
            }
        }

        public override List<int> CanOperateOnSystemClasses {
            get {
                return new List<int>() { new LeadContract().GetSystemClassId(), new LeadApplication().GetSystemClassId() };
            }
        }

        /// <summary>
        /// Returns an empty string as this item's question, whatever the page data holds.
        /// </summary>
        public override string ConstructQuestion(MultiPartFormPageItem Item, List<MultiPartFormPageItemData> PageData) {
            return "";
        }

        /// <summary>
        /// Ignores the stored Data and PageDatas: the lead is loaded again from the instance id, so
        /// the summary shows the lead's details at the time of output, not values captured when the
        /// form was filled.
        /// </summary>
        public override MPFOutput EmitOutput(Guid MultiPartFormPageItemID, Guid MultiPartFormInstanceID, List<MultiPartFormInstanceData> Data, List<MultiPartFormPageItemData> PageDatas) {
            var Output = new MPFOutput();

            var LeadID = DeriveLeadID(MultiPartFormInstanceID);
            var Lead = Galsanex.Platform.Application.Lead.App.GetFull(LeadID);

            List<EmitRow> rows;
            rows = new List<EmitRow>();
            // The first row holds name, date of birth and gender; DateOfBirth and Gender are
            // strings on the lead and are shown as stored.
            rows.Add(new EmitRow(new EmitCell("First name", Lead.Firstname, 1,4), 
                                 new EmitCell("Last name", Lead.Lastname, 1,4), 
                                 new EmitCell("Date of Birth", Lead.DateOfBirth, 1,2), 
                                 new EmitCell("Gender", Lead.Gender,1,2))); 
            // The second row holds a single cell joining term and program as "Term - Program", for
            // example "Fall - Nursing".
            rows.Add(new EmitRow(new EmitCell("Term and Program", string.Format("{0} - {1}", Lead.SuperTermTitle, Lead.ProgramTitle),4,12)));

            Output.Html = EmitTable(rows.ToArray());
            // Replaces the Controls list instead of adding to it, so the report output holds just
            // this table.
            Output.Controls = new List<XRControl>() { EmitTableDevEx(rows.ToArray()) };
            return Output;
        }

        public override List<string> DesignDataFields {
            get {
                return new List<string>() { "Message" };
            }
        }

        public override List<LayoutFieldConfiguration> DesignFields {
            get {
                return new List<LayoutFieldConfiguration>() {
                    
                };
            }
        }
        
        public override Dictionary<string, string> ViewDisplayLabels {
            get {
                return new Dictionary<string, string>() { };
            }
        }

        public override List<string> RuntimeDataFields {
            get {
                return new List<string>() { "LeadID", "LeadFirstname", "LeadLastname", "ProgramTitle", "SuperTermTitle", "Gender", "DateOfBirth" };
            }
        }


        public override List<LayoutFieldConfiguration> RuntimeFields {
            get {
                return new List<LayoutFieldConfiguration> () {
                    FieldConfiguration.TemplateField(@"
                                    <div>{{LeadFirstname}} {{LeadLastname}}</div>
                                    <div>{{ProgramTitle}} - {{SuperTermTitle}}</div>
                                    {{#notEmpty Gender}}<div>Gender: {{Gender}}</div>{{/notEmpty}}
                                    {{#notEmpty DateOfBirth}}<div>Date of Birth: {{date DateOfBirth ""m/d/y""}}</div>{{/notEmpty}}
                            ")
                };
            }
        }

        /// <summary>
        /// Reads MultiPartFormInstanceID from Parameters; if it is absent, reading Value on the
        /// empty nullable throws InvalidOperationException. When the lead lookup returns null, no
        /// lead fields are added and an empty dictionary is returned.
        /// </summary>
        public override ParameterDictionary RuntimeAdditionalData(ParameterDictionary Parameters) {
            var Output = new ParameterDictionary();

            var MPFID = Parameters.GetValueOr<Guid?>("MultiPartFormInstanceID", null);
            var LeadID = DeriveLeadID(MPFID.Value);
            var Lead = Galsanex.Platform.Application.Lead.App.GetFull(LeadID);

            if (Lead != null) {
                Output["LeadID"] = LeadID;
                Output["LeadFirstname"] = Lead.Firstname;
                Output["LeadLastname"] = Lead.Lastname;
                Output["ProgramTitle"] = Lead.ProgramTitle;
                Output["SuperTermTitle"] = Lead.SuperTermTitle;
                Output["Gender"] = Lead.Gender;
                Output["DateOfBirth"] = Lead.DateOfBirth;
            }
            return Output;
        }

        /// <summary>
        /// Lead contracts take precedence: the first contract linked to the instance supplies the
        /// lead id, and the first lead application is used only when there is no contract. If
        /// neither exists an exception is thrown, so EmitOutput and RuntimeAdditionalData both fail
        /// for such instances.
        /// </summary>
        private Guid DeriveLeadID(Guid MultiPartFormInstanceID) {
            var Contracts = LeadContract.App.GetByMultiPartFormInstanceID(MultiPartFormInstanceID).PagedData;
            if(Contracts != null &&  Contracts.Count > 0){
                return Contracts.FirstOrDefault().LeadID;
            }else{
                var Applications = LeadApplication.App.GetByMultiPartFormInstanceID(MultiPartFormInstanceID).PagedData;
                if(Applications != null && Applications.Count > 0){
                    return Applications.FirstOrDefault().LeadID;
                }else{
                    throw new Exception("Unable to derive a LeadID using Lead Contract and Lead Application");
                }
            }
        }

        /// <summary>
        /// Always returns success, since the item has nothing for the user to enter.
        /// </summary>
        public override ValidationResultCollection DoOutsideSaveAndOrValidate(ParameterDictionary Parameters, ParameterDictionary OriginalParametersForFileUploads, bool IsRequired, bool Validate) {
            var Result = ValidationResultCollection.Success;
            return Result;
        }

        /// <summary>
        /// Apply Any Logic here to alter the display title of the MPF Item
        /// </summary>
        public override MultiPartFormInstanceData SetDisplayTitle(MultiPartFormInstanceData Data) {
            return Data;
        }
    }
}
