/*
 * Spell-checks text with Hunspell. The text is stripped of HTML and tokens and split into words,
 * and each unknown word is reported once with up to five suggestions.
 */
namespace Galsanex.Platform.Application
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using NHunspell;
    using Galsanex.Common.Lib.Helpers;
    
    public static class SpellCheck
    {
        /// <summary>
        /// Checks the given string for spelling errors.
        /// </summary>
        public static List<string> CheckSpelling(string Text, string DictionaryPath, string AffixPath)
        {
            // Null or empty text throws instead of returning an empty list.
            if (string.IsNullOrEmpty(Text))
                throw new Exception("There was no text to spell check!");

            Text = Text.Replace("<br />", " ");
            Text = TextHelper.StripHTML(Text);
            Text = TextHelper.StripTokens(Text);

            List<string> Errors = new List<string>();
            // The Hunspell instance is loaded from the given affix and dictionary files on each
            // call and disposed at the end.
            using (Hunspell spell = new Hunspell(AffixPath, DictionaryPath))
            {
                Text = Text.Replace("\n", " ").Replace("<br/>", " ");
                string[] Words = Text.Split(new string[] { " ", ".", ",", "?" }, StringSplitOptions.RemoveEmptyEntries);
                foreach (string Word in Words)
                {
                    // Removes punctuation left inside the word plus one leading or trailing
                    // apostrophe, so "'word'" is checked as word while "don't" keeps its inner
                    // apostrophe.
                    string newWord = Word.Trim().Replace(".", "").Replace(",", "").Replace(":", "").Replace(";", "").Replace("[", "").Replace("]", "").Replace("!", "").Replace("?", "").Replace("\"", "").Replace("--", "");
                    if (newWord.StartsWith("'"))
                        newWord = newWord.Substring(1);
                    if (newWord.EndsWith("'"))
                        newWord = newWord.Substring(0, newWord.Length - 1);
                    if (!spell.Spell(newWord))
                    {
                        // Both branches below store errors as "word (…)", so a word already
                        // reported starts with that prefix and is skipped.
                        if (!Errors.Any(e => e.StartsWith(newWord + " (", StringComparison.Ordinal)))
                        {
                            string Error = newWord;
                            List<string> Suggestions = spell.Suggest(newWord);
                            int Count = 0;
                            // Appends at most five suggestions, for example "wrod (word, rod)"; a
                            // word with no suggestions becomes "wrod (no suggestions found)".
                            foreach (string Suggestion in Suggestions)
                            {
                                if (Count == 0)
                                    Error += " (";
                                else
                                    Error += ", ";

                                Error += Suggestion;
                                Count++;
                                if (Count == 5)
                                    break;
                            }

                            if (Suggestions.Count > 0)
                                Error += ")";
                            else
                                Error += " (no suggestions found)";

                            Errors.Add(Error);
                        }
                    }
                }
            }

            return Errors;
        }
        
    }
}
