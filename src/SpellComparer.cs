/*
 * Compare returns 0 for every pair, so all spells rank equal.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class SpellComparer : IComparer<SpellAttained>
{
    public int Compare (SpellAttained s1, SpellAttained s2)
    {
	    return 0;
    }
}
