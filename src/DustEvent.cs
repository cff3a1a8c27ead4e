/*
 * An event carrying an amount of dust to add, named GameConst.DUST_EVENT.
 */
using UnityEngine;


public class DustEvent: IEvent {

    public int dustToAdd;

    public DustEvent(int dust)
    {
        dustToAdd = dust;
    }

    public string GetName()
    {
        return GameConst.DUST_EVENT;
    }
}
