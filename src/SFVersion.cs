/*
 * Holds a named version string, and adds list helpers that treat Name as a key: a matching entry
 * has its Version overwritten in place, and otherwise the new item is appended.
 */
using System.Collections.Generic;

namespace SFAdministrationTool
{
    public class SFVersion
    {
        protected string _Name;
        protected string _Version;
        // Constructor

        public SFVersion(string name, string version)
        {
            Name = name;
            Version = version;
        }

        public virtual string Name
        {
            get
            {
                return _Name;
            }
            set
            {
                _Name = value;
            }
        }

        public string Version
        {
            get { return _Version; }

            set
            {
                _Version = value;
            }
        }
    }

    public static class ListExtension4SFVersion
    {
        public static void AddSFVersion(this List<SFVersion> items, SFVersion newItem)
        {
            // Name
            bool added = false;
            // Names are compared with ==, so matching is exact and case-sensitive, and only the
            // first match is updated; e.g. adding ("A","2.0") to [("A","1.0")] leaves one entry
            // that reads 2.0.
            foreach (var version in items)
            {
                if (version.Name == newItem.Name)
                {
                    version.Version = newItem.Version;
                    added = true;
                    break;
                }
            }

            if (!added)
            {
                // The new object itself is stored, not a copy, so later changes to it show up in
                // the list.
                items.Add(newItem);
            }
        }

        public static void AddRangeSFVersion(this List<SFVersion> items, List<SFVersion> newItems)
        {
            // Name
            foreach (SFVersion newItem in newItems)
            {
                // Each new item is merged as AddSFVersion merges one; two new items with the same
                // name end with the later one's version on the earlier one's object.
                bool added = false;
                foreach (var version in items)
                {
                    if (version.Name == newItem.Name)
                    {
                        version.Version = newItem.Version;
                        added = true;
                        break;
                    }
                }

                if (!added)
                {
                    items.Add(newItem);
                }
            }
        }
    }
}
