/*
 * Lists public relative types, choosing a gendered title from the PersonGender key entry, or from
 * OtherPersonGender when PersonGender is absent.
 */
using System;
using System.Collections.Generic;
using Galsanex.Common.Admin.Views;
using Galsanex.Common.Lib;

namespace Galsanex.Platform.Application {
  public class PublicRelativeTypePickList : PickList {
    public override List<PickListItem> GetItems(object key) {
      var Config = key as ParameterDictionary ?? new ParameterDictionary();
      Config = Config ?? new ParameterDictionary();
      var PersonGender = Config.GetValueOr<string>("PersonGender", Config.GetValueOr<string>("OtherPersonGender", null));
      if (!String.IsNullOrEmpty(PersonGender)) PersonGender = PersonGender.ToLower();
      var Items = new List<PickListItem>();
      foreach (var type in RelativeType.App.GetPublic()) {
        // Only "f" or "m", after lowering, choose FemaleTitle or MaleTitle. "Female" becomes
        // "female" and gets the plain Title.
        var Title = String.IsNullOrEmpty(PersonGender) ? type.Title : (PersonGender == "f" ? type.FemaleTitle : (PersonGender == "m" ? type.MaleTitle : type.Title));
        Items.Add(new PickListItem(Title, type.RelativeTypeID.ToString()));
      }
      return Items;
    }

    /// <summary>
    /// The getter always returns true, whatever the setter stores in the base.
    /// </summary>
    public override bool IsPublic { get => true; set => base.IsPublic = value; }

    public override PicklistConfiguration SetDefaults(PicklistConfiguration config) {
      // Forces static mode on whatever configuration is passed in.
      config.Mode = PicklistMode.Static;
      return config;
    }
  }
}
