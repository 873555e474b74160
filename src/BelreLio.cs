/*
 * Translates English UI strings using text sources held in memory by one shared instance. Each
 * source begins with a header block of lines of the form "locale=key", ended by a blank line.
 * Setting Locale or adding a source picks the key for the current locale. Loc then finds the block
 * headed "English=text" and returns the part after '=' of that block's line starting with the key.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.IO;

namespace SFAdministrationTool
{
    public sealed class BelreLio
    {
        private static BelreLio _theLoc=null;

        /// <summary>
        /// The instance is created on the first call, and every caller shares its sources and
        /// locale.
        /// </summary>
        public static BelreLio GetLoc()
        {
            if (_theLoc == null)
            {
                _theLoc = new BelreLio();
            }
            return _theLoc;
        }

        private int _Locale;
        public int Locale
        {
            get
            {
                return this._Locale;
            }
            set
            {
                this._Locale=value;
                // Re-derives the search key, so a locale change applies to the next Loc call
                // without reloading any source.
                this.FindSearchKey();
            }
        }

        private string _SearchKey=String.Empty;

        private List<string> _LocSourceList = new List<string>();

        private BelreLio()
        {
        }

        public void AddLocalizeSrc(string filepath)
        {
            // A missing file is skipped silently, and Loc then keeps returning its input for texts
            // that only that file would have translated.
            if (!File.Exists(filepath))
            {
                return;
            }
            using (FileStream fs = new FileStream(filepath, FileMode.Open, FileAccess.Read, FileShare.ReadWrite))
            {
                using (StreamReader sr = new StreamReader(fs))
                {
                    string text = sr.ReadToEnd();
                    _LocSourceList.Add(text);
                }
            }
            // Re-runs the key search over all sources loaded so far, since the new source may be
            // the first with a header line for the current locale.
            this.FindSearchKey();
        }

        public void ClearLocalizeSrc()
        {
            // Only the texts are removed. The current search key stays until Locale is set or
            // another source is added.
            this._LocSourceList.Clear();
        }

        public void FindSearchKey()
        {
            foreach (string locsrc in _LocSourceList)
            {
                StringReader reader = new StringReader(locsrc);
                try
                {
                    while (reader.Peek() > -1)
                    {
                        string aLine = reader.ReadLine();

                        if (aLine == String.Empty)
                        {
                            break;
                        }
                        // This is a prefix match on the locale's digits, and the first matching
                        // header line in the first source that has one decides the key. If that
                        // line has no '=', IndexOf gives -1 and the whole line becomes the key.
                        if (aLine.StartsWith(this._Locale.ToString()))
                        {
                            this._SearchKey = aLine.Substring(aLine.IndexOf('=')+1);
                            return;
                        }
                    }
                }
                finally
                {
                    if (reader != null) reader.Dispose();
                }
            }
            // Reached when no header matches the locale. Loc then returns its input untranslated.
            this._SearchKey = String.Empty;
        }

        public string Loc(string str)
        {
            string retloc = str;
            // With an empty key no source is searched, but the '~' trimming below still applies.
            if (this._SearchKey != String.Empty)
            {
                string target = "English=" + str;
                foreach (string locsrc in _LocSourceList)
                {
                    StringReader reader = new StringReader(locsrc);
                    try
                    {
                        bool findOriginal = false;
                        while (reader.Peek() > -1)
                        {
                            string readLine = reader.ReadLine();

                            // Lines starting with ':' are skipped everywhere, both before a block
                            // is found and inside it.
                            if (readLine.StartsWith(":"))
                            {
                                continue;
                            }
                            if (!findOriginal)
                            {
                                if (readLine == target)
                                {
                                    findOriginal = true;
                                }
                                continue;
                            }

                            if (readLine == String.Empty)
                            {
                                break;
                            }
                            // Every source is searched without stopping, so when several sources
                            // translate the same text, the last one wins.
                            if (readLine.StartsWith(this._SearchKey))
                            {
                                retloc = readLine.Substring(readLine.IndexOf('=') + 1);
                                break;
                            }
                        }
                    }
                    finally
                    {
                        if (reader != null) reader.Dispose();
                    }
                }
            }
            // Everything from the last '~' onward is dropped. For example, "Open~menu" becomes
            // "Open", and "a~b~c" becomes "a~b".
            if (retloc.Contains("~"))
            {
                retloc = retloc.Substring(0, retloc.LastIndexOf('~'));
            }
            return retloc;
        }

    }
}
