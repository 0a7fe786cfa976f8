/*
 * Keeps a registry of lead contract line item types found by reflection, plus fixed maps from type
 * Code to a number for tuition sections, fees and default tuition-subtotal exclusions. GetAllTypes
 * builds the list by creating one instance of each direct subclass, and LineItemCanDoBehavior,
 * GetTitle and Get search that list by Code. The single-type getters return a new instance of one
 * concrete subclass on each call.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;

namespace Galsanex.Platform.Application
{
    /// <summary>
    /// Line item types for lead contracts, typically includes charges, tuition, etc.
    /// The sub-type option should be Main.
    /// </summary>
    public abstract class LeadContractLineItemTypeBase : InvoiceLineItemTypeBase
    {
        /// <summary>
        /// LineItemCanDoBehavior tests this with string.Contains, so any behavior name that appears
        /// inside this string counts as a match.
        /// </summary>
        public abstract string AppliesToBehaviorType { get; }

        public virtual string LeadContractSubType
        {
            get
            {
                return "Main";
            }
        }

        /// <summary>
        /// Holds the list from the latest GetAllTypes call; each call rebuilds the list and
        /// replaces this field.
        /// </summary>
        static List<LeadContractLineItemTypeBase> _all_lc_types = null;

        /// <summary>
        /// True/false whether a given Code value can do a certain type of behavior.
        /// Ex.:
        /// LineItemCanDoBehavior("tuition.fee", "Charge") => true;
        /// </summary>
        public static bool LineItemCanDoBehavior(string LineItemType, string BehaviorType)
        {
            // An unknown code leaves cls null and the method returns false; if two types share a
            // Code, the first one by Title wins.
            var cls = GetAllTypes().Where(x => x.Code == LineItemType).FirstOrDefault();

            // Contains is a substring test. For "tuition.fee" the value is "Charge", so both
            // "Charge" and "Char" return true.
            return cls != null && cls.AppliesToBehaviorType.Contains(BehaviorType);
        }

        /// <summary>
        /// Returns the collection which should be excluded from tuition subtotals by default.
        /// The key is a string MetaData Code. The value is a number code representing the type.
        /// </summary>
        public static Dictionary<string, int> GetDefaultExcludeFromTuitionSubtotalTypes()
        {
            // Each call creates new instances just to read their Code; if two of these types
            // shared a Code, the initializer would throw on the duplicate key.
            return new Dictionary<string, int>() {
                { new Galsanex.Platform.Application.TeacherDiscountLeadContractLineItemType().Code, 3 }, 
                { new Galsanex.Platform.Application.SiblingDiscountLeadContractLineItemType().Code, 4 }, 
                { new OtherDiscountLeadContractLineItemType().Code,  4 } 
            };
        }

        public static Dictionary<string, int> GetTuitionSectionTypes()
        {
            // Numbers run from 1 to 7 in the listed order, so the "tuition" code maps to 1 and the
            // scholarship discount maps to 7.
            return new Dictionary<string, int>() {
                { new TuitionLeadContractLineItemType().Code, 1 },
                { new TuitionAssistanceLeadContractLineItemType().Code, 2 },
                { new TeacherDiscountLeadContractLineItemType().Code, 3 },
                { new SiblingDiscountLeadContractLineItemType().Code, 4 },
                { new OtherDiscountLeadContractLineItemType().Code,  5},
                { new ExtendedCareFeeLineItemType().Code,  6},
                { new ScholarshipDiscountLineItemType().Code,  7}
            };
        }

        public static LeadContractLineItemTypeBase GetTuitionInsuranceType()
        {
            return new TuitionInsuranceLeadContractLineItemType();
        }

        public static LeadContractLineItemTypeBase GetSplitContractType()
        {
            return new SplitContractAdjustmentLeadContractLineItemType();
        }

        public static Dictionary<string, int> GetFeeTypes()
        {
            // Fee codes are numbered 1 to 6, with the generic "tuition.fee" as 1 and late fees as
            // 6.
            return new Dictionary<string, int>() {
                { new FeeLeadContractLineItemType().Code, 1 },
                { new FeeDueWithDepositLeadContractLineItemType().Code, 2 },
                { new PaymentScheduleFee().Code, 3 },
                { new PaymentScheduleDiscount().Code,  4},
                { new FeeDueWithFirstPaymentLineItemType().Code,  5},
                { new LateFee().Code, 6}
            };
        }

        public static LeadContractLineItemTypeBase GetContractDepositType()
        {
            return new ContractDepositLeadContractLineItemType();
        }

        public static List<LeadContractLineItemTypeBase> GetAllTypes()
        {
            // Only types whose direct base is this class are picked, so a subclass of a subclass
            // is left out. Each one needs a parameterless constructor for
            // Activator.CreateInstance, and the list is sorted by Title, not Order.
            _all_lc_types = System.Reflection.Assembly.GetAssembly(typeof(Person)).GetTypes().Where(x => x.BaseType == typeof(LeadContractLineItemTypeBase)).Select(x => Activator.CreateInstance(x) as LeadContractLineItemTypeBase).OrderBy(x => x.Title).ToList();

            return _all_lc_types;
        }

        public static string GetTitle(string Code)
        {
            // Returns null when no type has this Code.
            var rtn = LeadContractLineItemTypeBase.GetAllTypes().Where(x => x.Code == Code).Select(x => x.Title).FirstOrDefault();

            return rtn;
        }

        public static LeadContractLineItemTypeBase Get(string Code)
        {
            // Returns a freshly created instance, or null when the Code is unknown.
            var rtn = LeadContractLineItemTypeBase.GetAllTypes().Where(x => x.Code == Code).FirstOrDefault();

            return rtn;
        }
    }
}
