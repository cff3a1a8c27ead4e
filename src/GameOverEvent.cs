/*
 * An event with no data, named GameConst.GAME_OVER_EVENT.
 */
using UnityEngine;


public class GameOverEvent: IEvent {

    public GameOverEvent()
    {
    }

    public string GetName()
    {
        return GameConst.GAME_OVER_EVENT;
    }
}
