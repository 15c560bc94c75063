/*
 * Window item giving its clone object name and an empty info text.
 */
using UnityEngine;

public class Window : Item
{
    public override string GetName()
    {
        return "Window(Clone)";
    }
    public override string GetInfo()
    {
        return "";
    }
}
