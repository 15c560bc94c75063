/*
 * Oar item whose info text says losing both oar and sail ends the game.
 */
using UnityEngine;

public class Oar : Item
{
    public override string GetName()
    {
        return "Oar(Clone)";
    }
    public override string GetInfo()
    {
        return "돛이 없을 때 비상으로 사용가능하고 돛과 노 모두 파손되면 게임오버";
    }
}
