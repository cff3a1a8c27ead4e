/*
 * An event with no data, named by the literal "EggDestroy" rather than by a GameConst value.
 */
using UnityEngine;


public class EggDestroy: IEvent {

    public EggDestroy()
    {
    }

    public string GetName()
    {
        return "EggDestroy";
    }
}
