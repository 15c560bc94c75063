/*
 * Ship handle item whose name doubles as its saved count key.
 */
using UnityEngine;

public class Handle : Item
{
    public override string GetName() => "ShipHandle(Clone)";
    public override string GetInfo() => "방향 전환이 느려져 적과의 충돌이 증가된다";
}
