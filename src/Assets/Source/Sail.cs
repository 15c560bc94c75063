/*
 * Sail item giving its clone object name and an empty info text.
 */
using UnityEngine;

public class Sail : Item
{
    public override string GetName()
    {
        return "Sail(Clone)";
    }
    public override string GetInfo()
    {
        return "";
    }
}
