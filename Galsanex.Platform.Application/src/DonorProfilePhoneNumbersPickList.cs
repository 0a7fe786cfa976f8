using System;
using System.Collections.Generic;
using System.Linq;
using Galsanex.Common.Admin.Views;
using Galsanex.Platform.Application.Views;

namespace Galsanex.Platform.Application
{
    /// <summary>
    /// Lists a donor profile's phone numbers: the profile default first, then any chosen override,
    /// then the remaining numbers. Each number appears at most once.
    /// </summary>
    public class DonorProfilePhoneNumbersPickList : PickList
    {
        public override List<PickListItem> GetItems(object key)
        {
            var items = new List<PickListItem>();
            var p = (key as Common.Lib.ParameterDictionary) ?? new Common.Lib.ParameterDictionary();

            var DonorProfileID = p.GetValueOr("DonorProfileID", (Guid?)null);
            // Without a DonorProfileID the result is an empty list.
            if (DonorProfileID.HasValue)
            {
                var profile = DonorProfile.App.GetFull(DonorProfileID.Value);
                if (profile != null)
                {
                    //List all the ones they have
                    var numbers = DonorProfile.App.GetPhoneNumbersFor(DonorProfileID.Value);

                    //Find the first one to guess which one is (or should be) their profile default number if not within the list already picked.
                    var defaultNumber = numbers.Where(x => x.PhoneNumberID == profile.ActualPhoneNumberID).FirstOrDefault();
                    // A default entry appears only when ActualPhoneNumberID is among the profile's
                    // own numbers.
                    if (defaultNumber != null)
                        items.Add(new PickListItem(string.Format("Profile Default ({0})", defaultNumber.Number), defaultNumber.PhoneNumberID.ToString()));

                    //If they have a profile override, show that as well in this picklist
                    var profileOverride = p.GetValueOr("PhoneNumberID", (Guid?)null);
                    // The override is listed only when it differs from the default, so it never
                    // appears twice. It is loaded directly, so it may be a number outside the
                    // profile's list.
                    if (profileOverride.HasValue && profileOverride != profile.ActualPhoneNumberID)
                    {
                        var overrideAddress = Common.Lib.Application.GalsanexCrudApplicationLogic<PhoneNumber, Platform.Application.Data.tw_PhoneNumber, PhoneNumber.Full, Guid, PhoneNumber.App>.Get(profileOverride.Value);
                        if(overrideAddress != null)
                            items.Add(new PickListItem(overrideAddress.Number, overrideAddress.PhoneNumberID.ToString()));
                    }

                    //Include all the rest of the choices in this picklist
                    foreach (var number in numbers)
                    {
                        // Skips the override and the default because both were added above. A null
                        // override compares unequal, so every non-default number is kept.
                        if (number.PhoneNumberID != profileOverride && (defaultNumber == null || number.PhoneNumberID != defaultNumber.PhoneNumberID))
                            items.Add(new PickListItem(number.Number, number.PhoneNumberID.ToString()));
                    }
                }
                else
                {
                    //This is a scenario where a completely new record is being created with a new donor profile.  And so we need to 
                    //offer an option if they selected an override in the prior step.
                    var profileOverride = p.GetValueOr("PhoneNumberID", (Guid?)null);
                    // No profile was found, so only the override chosen earlier can be offered.
                    if (profileOverride.HasValue)
                    {
                        var overrideAddress = Common.Lib.Application.GalsanexCrudApplicationLogic<PhoneNumber, Platform.Application.Data.tw_PhoneNumber, PhoneNumber.Full, Guid, PhoneNumber.App>.Get(profileOverride.Value);
                        if(overrideAddress != null)
                            items.Add(new PickListItem(overrideAddress.Number, overrideAddress.PhoneNumberID.ToString()));
                    }
                }
            }
            return items;
        }


        public override Type FinderType
        {
            get
            {
                return typeof(PhoneNumberView);
            }
        }

        /// <summary>
        /// A new list is built on each read. A value set here goes to the base but is not returned
        /// by this getter.
        /// </summary>
        public override List<Type> OperatingOnTypes
        {
            get
            {
                var ops = new List<Type>();
                ops.Add(typeof(PhoneNumber));
                ops.Add(typeof(PhoneNumberJoin));
                ops.Add(typeof(DonorProfileJoin));
                return ops;
            }
            set
            {
                base.OperatingOnTypes = value;
            }
        }
    }
}
