/*
 * Shared static settings read across scenes: scene names, the current level, gameplay and
 * difficulty values, tag strings, event names, sound clip names and next-scene keys. Every field
 * is a mutable static rather than a const, so any code can reassign values such as levelName or
 * currentOpponent at runtime, and the change is seen everywhere.
 */
using UnityEngine;
using System.Collections.Generic;
using System;
public class GameConst : MonoBehaviour
{
    /// <summary>
    /// WaterShoot passes this object to its bullets as their target.
    /// </summary>
    public static GameObject currentOpponent;
    public static GameObject specialCharacter;

    public static string SCENE_HOME = "HomeScene";
    public static string SCENE_MENU = "Menu";
    public static string SCENE_GAME = "Game";
    /// <summary>
    /// BackgroundController compares this against "krolewna" and "levelI" to decide whether
    /// recycled tiles are swapped for new backgrounds.
    /// </summary>
    public static string levelName = "levelF";
    public static string nextStage = "HomeScene";
    public static string[] levelsWithTurnedOffTears = { "levelA", "levelA_01", "levelA_02", "levelJ"  };

    /// <summary>
    /// Each hex byte is divided by 255 to give a 0 to 1 channel: 0xFB is 251, about 0.98; 0xE7 is
    /// 231, about 0.91; 0x01 is 1, about 0.004. The three-argument Color constructor sets alpha to
    /// 1.
    /// </summary>
    public static Color rainbowDefaultColor = new Color(0xFB / 255.0f, 0xE7 / 255.0f, 0x01 / 255.0f);

    #region Configuration
    public static string mainLevelMusic = string.Empty;
    public static bool GameOverPantheaHit = false;
    #endregion
    #region Gameplay
    // Level Variables
    public static bool GAME_PAUSE = false;
    public static int dustInLevel = 0;
    
    // Difficulty Variables
    public static float backgroundSpeed = 3.5f;
    public static float playerSpeed = 12f;
    public static float playerMaxSpeed = 10f;
    public static float obstacleSpeed = 3.2f;
    public static float fogModifier = 0.4f;
    public static float LOOP_DELAY = 1.5f;
    public static bool FIRE_ON_TAP = false;

    /// <summary>
    /// DUST holds the same text as DUST_TAG. TRUMPET differs from TRUMPTUS_TAG in letter case.
    /// </summary>
    public static string DUST = "Dust";
    public static string TRUMPET = "trumptus";
    public static float GOD_MODE_TIME_AFTER_HITTING_OBSTACKLE = 1f;
    
    // Skyward Paly Background Starting Size
    public static float backgroundStartSizeInPercen = 0.10f;

    public static int maxDustInLevel = 100;

    public static int dustOnStart = 0;

    public static Vector2 playerStartingPosition = new Vector2(0, -6.4f);
    #endregion
    
    #region TAGS

    /// <summary>
    /// These lowercase names are different strings from the capitalised Heart_* tag values below.
    /// </summary>
    public static string HEARTS_BLACK = "hearts_black";
    public static string HEARTS_BLUE = "hearts_blue";
    public static string HEARTS_RED = "hearts_red";
    public static string HEARTS_YELLOW = "hearts_yellow";

    public static string PLAYER_TAG = "Player";
    public static string UNTAGGED_TAG = "Untagged";
    public static string DUST_TAG = "Dust";
    public static string HEART_BLACK_TAG = "Heart_black";
    public static string HEARTS_BLUE_TAG = "Heart_blue";
    public static string HEARTS_RED_TAG = "Heart_red";
    public static string HEARTS_YELLOW_TAG = "Heart_yellow";
    public static string OBSTACLE_TAG = "Obstacle";
    public static string OBSTACLE_BACK_TAG = "ObstacleBack";
    public static string END_GAME_TAG = "EndGame";
    public static string HURRICANE_TAG = "Hurricane";
    /// <summary>
    /// TrumptusBoost looks up its parts with this tag.
    /// </summary>
    public static string TRUMPTUS_TAG = "Trumptus";
    public static string GREEN_FOG_TAG = "GreenFog";
    public static string SHOOTING_STAR_TAG = "ShootingStar";
    public static string APPLE_TAG = "Apple";
    public static string BUTTERFLY_TAG = "Butterfly";
    public static string STAR_TAG = "Star";
    /// <summary>
    /// X2Boost checks collected objects against this tag.
    /// </summary>
    public static string X2_RAINBOW_TAG = "X2Rainbow";
    public static string WATER_CANNON_TAG = "WaterCannon";
    public static string BACKGROUND_COLLIDER_TAG = "Background";


    #endregion


    public static string MOBILE_APP_NAME = "MiaAndMePrototype4.3";

    public static string PLAYER_NAME = "Player";

    public static string LOW_GRAPHICS = "Low";
    public static string MED_GRAPHICS = "Med";
    public static string HIGH_GRAPHICS = "High";

    /// <summary>
    /// Event names returned by the matching event classes' GetName: DustEvent, EndGameEvent,
    /// GameOverEvent and SpecialCharacterEndAnimationEvent.
    /// </summary>
    public static string DUST_EVENT = "dustEvent";

    public static string END_GAME_EVENT = "END_GAME_EVENT";
    public static string GAME_OVER_EVENT = "GAME_OVER_EVENT";
    public static string SPECIAL_CHARACTER_EVENT = "SPECIAL_CHARACTER_EVENT";


    /// <summary>
    /// Starts empty and is shared by everything that reads it.
    /// </summary>
    public static List<String> downloadLevels = new List<string>();

    #region Sounds

    public static string SOUND_MUSIC = "batleCraft_buildTheme_01";
    public static string SOUND_LOOP = "Loop";
    public static string SOUND_HIT_OBSTACLE_PREFIX = "HitObstacle0";

    public static string SOUND_COLLECT_TEAR = "picking_up_unicorn_tear";
    public static string SOUND_COLLECT_DUST = "picking_up_unicorn_dust";
    public static string SOUND_COLLECT_DUST_GROUP = "reaction_sound_stars";
    public static string SOUND_COUNTER_COUNTING_UP = "counter_counting_up";
    public static string SOUND_COLLECT_LAST_DUST_VERBAL = "collect_last_dust_verbal";
    public static string SOUND_PICK_UP_TEAR = "picking_up_unicorn_tear";
    public static string SOUND_PICK_UP_TRUMPTUS_PART = "collecting_trumptus_part";
    public static string SOUND_DUST_COUNTING_CONGRATULATION = "counting_the_score_all_in_a";
    
    public static string SOUND_COLLECT_APPLE = "hitting_apple";
    public static string SOUND_COLLECT_BUTTERFLY = "butterfly_wings";
    public static string SOUND_COLLECT_STAR = "hitting_sun";
    public static string SOUND_COLLECT_X2 = "all_elements_in_one";
    
    public static string SOUND_HIT_MUNCH_SHIELD = "Hitting_munchs_and_snakes__without_loosing_points";
    public static string SOUND_HIT_OBSTACKLE_SHIELD = "Hitting_objects_without_loosing_points";
    public static string SOUND_UNLOCK_ALL_PIECES_OF_TRUMPTUS = "unlocking_all_pieces_of_trumptus";

    public static string SOUND_COUNTER_LOST = "CounterLost";
    public static string SOUND_WINGS = "Wings";
    public static string SOUND_WINGS_UP = "mia_up";
    public static string SOUND_WINGS_DOWN = "mia_down";
    public static string SOUND_HURRICANE = "Hurricanes";
    #endregion
    
    #region NextSceneParams

    public static string NEXT_SCENE_PARAM_LEVEL_SELECT = "levelSelector";
    public static string NEXT_SCENE_PARAM_BOOST_AREA = "boostArea";

    #endregion
}
