/*
 * An event with no data, named GameConst.END_GAME_EVENT.
 */
using UnityEngine;


public class EndGameEvent: IEvent {

    public EndGameEvent()
    {
    }

    public string GetName()
    {
        return GameConst.END_GAME_EVENT;
    }
}
