/*
 * Maps a gender string to a set of five pronoun forms. Each pick item carries a word-type name as
 * its text and the pronoun as its value. GetItems picks the Male, Female or NonBinary nested set,
 * Get looks up one form by word type, and ValidWordType guards that lookup. Anything not
 * recognized as male or female falls back to the NonBinary set, including null, empty or
 * non-string keys.
 */
using System;
using System.Linq;
using System.Collections.Generic;
using Galsanex.Common.Admin.Views;

namespace Galsanex.Platform.Application {
  public class PronounsPickList : PickList {
    /// <summary>
    /// These five names are the word types. They form the Text of every pronoun item and are the
    /// only values ValidWordType accepts.
    /// </summary>
    public const string PersonalPronounSubject = "PersonalPronounSubject";
    public const string PersonalPronounVerb = "PersonalPronounVerb";
    public const string PersonalPronounObject = "PersonalPronounObject";
    public const string PossessivePronoun = "PossessivePronoun";
    public const string PossessiveAdjective = "PossessiveAdjective";

    public override List<PickListItem> GetItems(object key) {
      // A key that is not a string becomes null here and therefore gets the NonBinary forms.
      string Gender = key as string;
      if (String.IsNullOrEmpty(Gender)) {
        return NonBinary.GetItems(null);
      } else if (Gender.ToLower() == "m" || Gender.ToLower() == "male") {
        return Male.GetItems(null);
      } else if (Gender.ToLower() == "f" || Gender.ToLower() == "female" || Gender.ToLower().StartsWith("fe")) {
        return Female.GetItems(null);
      } else {
        // Unrecognized values such as "x" or "nonbinary" land here.
        return NonBinary.GetItems(null);
      }
    }

    public static bool ValidWordType(string WordType) {
      if (WordType == PersonalPronounSubject || WordType == PersonalPronounVerb || WordType == PersonalPronounObject || WordType == PossessivePronoun || 
        WordType == PossessiveAdjective) {
        return true;
      } else return false;
    }

    /// <summary>
    /// Returns the pronoun for one word type; for example, Get("female", "PossessivePronoun") gives
    /// "hers". An unknown word type returns the empty string without building the list.
    /// </summary>
    public static string Get(string Gender, string WordType) {
      return ValidWordType(WordType) ? new PronounsPickList().GetItems(Gender).Where(x => x.Text == WordType).Select(x => x.Value).FirstOrDefault() : "";
    }

    /// <summary>
    /// Each nested set is static and ignores its key. Item Text comes from the outer word-type
    /// constants, and each Value equals the nested constant of the same name.
    /// </summary>
    public class Male {
      public const string PersonalPronounSubject = "he";
      public const string PersonalPronounVerb = "is";
      public const string PersonalPronounObject = "him";
      public const string PossessivePronoun = "his";
      public const string PossessiveAdjective = "his";

      public static List<PickListItem> GetItems(object key) {
        return new List<PickListItem>() {
          new PickListItem(PronounsPickList.PersonalPronounSubject, PersonalPronounSubject),
          new PickListItem(PronounsPickList.PersonalPronounVerb, PersonalPronounVerb),
          new PickListItem(PronounsPickList.PersonalPronounObject, PersonalPronounObject),
          new PickListItem(PronounsPickList.PossessivePronoun, "his"),
          new PickListItem(PronounsPickList.PossessiveAdjective, "his"),
        };
      }
    }

    public class Female {
      public const string PersonalPronounSubject = "she";
      public const string PersonalPronounVerb = "is";
      public const string PersonalPronounObject = "her";
      public const string PossessivePronoun = "hers";
      public const string PossessiveAdjective = "her";

      public static List<PickListItem> GetItems(object key) {
        return new List<PickListItem>() {
          new PickListItem(PronounsPickList.PersonalPronounSubject, PersonalPronounSubject),
          new PickListItem(PronounsPickList.PersonalPronounVerb, PersonalPronounVerb),
          new PickListItem(PronounsPickList.PersonalPronounObject, "her"),
          new PickListItem(PronounsPickList.PossessivePronoun, PossessivePronoun),
          new PickListItem(PronounsPickList.PossessiveAdjective, "her"),
        };
      }
    }

    /// <summary>
    /// This set serves empty, unrecognized and non-string gender keys, and its verb form is "are"
    /// rather than "is".
    /// </summary>
    public class NonBinary {
      public const string PersonalPronounSubject = "they";
      public const string PersonalPronounVerb = "are";
      public const string PersonalPronounObject = "them";
      public const string PossessivePronoun = "theirs";
      public const string PossessiveAdjective = "their";

      public static List<PickListItem> GetItems(object key) {
        return new List<PickListItem>() {
          new PickListItem(PronounsPickList.PersonalPronounSubject, PersonalPronounSubject),
          new PickListItem(PronounsPickList.PersonalPronounVerb, PersonalPronounVerb),
          new PickListItem(PronounsPickList.PersonalPronounObject, PersonalPronounObject),
          new PickListItem(PronounsPickList.PossessivePronoun, PossessivePronoun),
          new PickListItem(PronounsPickList.PossessiveAdjective, PossessiveAdjective),
        };
      }
    }
  }
}
