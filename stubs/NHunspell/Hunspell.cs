// Stand-in for NHunspell's Hunspell class (NHunspell itself is not served): it hands the spell
// checking on to WeCantSpell.Hunspell, with only the members the platform calls.
using System;
using System.Collections.Generic;
using System.Linq;
using WeCantSpell.Hunspell;

namespace NHunspell
{
    public class Hunspell : IDisposable
    {
        private readonly WordList words;

        /// <summary>Loads the affix file and the dictionary file (NHunspell's order: affix first).</summary>
        public Hunspell(string affFile, string dictFile)
        {
            words = WordList.CreateFromFiles(dictFile, affFile);
        }

        public bool Spell(string word) => words.Check(word);

        public List<string> Suggest(string word) => words.Suggest(word).ToList();

        public void Dispose() { }
    }
}
