// Stand-in for NHunspell (not served by NuGet): the spell checker SpellCheck in 009 opens on an
// affix and a dictionary file, with the two calls it makes, handing the work on to
// WeCantSpell.Hunspell.
using System;
using System.Collections.Generic;
using System.Linq;
using WeCantSpell.Hunspell;

namespace NHunspell
{
    public class Hunspell : IDisposable
    {
        readonly WordList _words;

        /// <summary>
        /// Loads the dictionary; the affix file comes first, the dictionary second.
        /// </summary>
        public Hunspell(string affFile, string dictFile)
        {
            _words = WordList.CreateFromFiles(dictFile, affFile);
        }

        /// <summary>
        /// True when the word is spelled correctly.
        /// </summary>
        public bool Spell(string word)
        {
            return _words.Check(word);
        }

        /// <summary>
        /// Spellings the dictionary suggests for the word, best first.
        /// </summary>
        public List<string> Suggest(string word)
        {
            return _words.Suggest(word).ToList();
        }

        public void Dispose()
        {
        }
    }
}
