/*
 * An event with no data, named GameConst.SPECIAL_CHARACTER_EVENT.
 */
using UnityEngine;


public class SpecialCharacterEndAnimationEvent: IEvent {

    public SpecialCharacterEndAnimationEvent()
    {
    }

    public string GetName()
    {
        return GameConst.SPECIAL_CHARACTER_EVENT;
    }
}
