/*
 * Holds six shared static hashtables; each stays null until some code assigns it, since none is
 * initialized here.
 */
using System.Collections;

internal class LookupTables
{
    internal static Hashtable TableOne;
    internal static Hashtable TableTwo;
    internal static Hashtable TableThree;
    internal static Hashtable TableFour;
    internal static Hashtable TableFive;
    internal static Hashtable SubCommandIndex;

}
