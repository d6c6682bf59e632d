/*
 * Treats two JournalItem objects as equal when their _nummPart values match, and hashes on that
 * same value so hashed collections group by it.
 */
using System.Collections.Generic;

namespace UsbPribors
{
    class JournalItemComparer : IEqualityComparer<JournalItem>
    {
        public bool Equals(JournalItem x, JournalItem y)
        {
            return x._nummPart == y._nummPart;
        }
        public int GetHashCode(JournalItem it)
        {
            object part = it._nummPart;
            return part == null ? 0 : part.GetHashCode();
        }
    }
}
