/*
 * Declares nine static Hashtable fields shared program-wide; none is initialized here, so each
 * stays null until something assigns it.
 */
using System.Collections;

internal class HashtableStore
{
    internal static Hashtable MainTable;
    internal static Hashtable ListTable;
    internal static Hashtable GroupListTable;
    internal static Hashtable ValueTable;
    internal static Hashtable NameTable;
    internal static Hashtable RowTable;
    internal static Hashtable QueryTable;
    internal static Hashtable AllTable;
    internal static Hashtable IndexTable;
}
