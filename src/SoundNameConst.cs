/*
 * Names the game's sounds and music as string fields grouped by screen: home, boost area, level
 * select, popups, in-game and landing page. Every field is public static but neither const nor
 * readonly, so any code can reassign one, and all later readers then get the new name.
 */
using UnityEngine;

public class SoundNameConst {


	//MUSIC (MASTER, PLAYLIST)
	public static string HOME_MUSIC="home_backgroun_loop";
	public static string PLAY_BUTTON="tap_play";
	
	public static string HOME_LEVEL_SELECTOR ="tap_subpage_all_levels_completed";
	/// <summary>
	/// Holds the same text as HOME_GO_BACK_TO_CHOOSE_LANGUAGE below, so both fields name one sound,
	/// yet reassigning one leaves the other unchanged.
	/// </summary>
	public static string HOME_LEVEL_LANGUAGE_SELECTOR="tap_go_back_to_choose_laguage";
	
	public static string SOUND_BUTTON = "stop_play_sound_button";
	public static string TAP_FLAG="Tap_flag";
	/// <summary>
	/// Values ending in _loop, such as this one and the home, boost area, story, how-to-play and
	/// friendship popup music, name looping background tracks.
	/// </summary>
	public static string LEVEL_SELECTOR_MUSIC="backgound_soundscape_loop";
	public static string PAUSE="Pause";
	public static string REPLAY="Rewind_Replay_Gohome";
	public static string DRAGONS_FLYING="dragons_flying_through_the_air"; // flying_dragon
	public static string QUEEN_FLYING="queen_flying_in_the_air";// queen flying

	//how to play
	public static string FLYING_MUNCHS_THOWING_SNAKES="flying_munchs_thowing_snakes";
	public static string PANTHEA_THOWING_SNAKES="queen_throwing_snakes";
	public static string MIA_FLYING_INTO_MUNCHS="mia_flying_into_munchs";
	/// <summary>
	/// The value, Dragons, does not follow the field's wording, so search for sounds by value text
	/// rather than by field name.
	/// </summary>
	public static string MIA_FLYING_INTO_DRAGON="Dragons";
	public static string MIA_FLYING_INTO_QUEEN="mia_against_queen";
	public static string MIA_GETTING_CAUGHT_BY_SNAKE="mia_getting_caught_by_snake";
	public static string MUNCHS_SHRINKS="munchs_shrinks";
	public static string SHOOTING_WATERGRARES="shooting_waterglares";
	public static string COLLECTING_TRUMPTUS_PART="collecting_trumptus_part";
	public static string COLLECTING_ALL_TRUMPTUS_PART="pop_up_when_collected_all_trumptus_pieces";
	public static string SHOOT_TRUMPTUS="using_trumptus";
	/// <summary>
	/// Field names and values are spelled independently, as with LOOS here against loose in the
	/// value, so match on the value text.
	/// </summary>
	public static string LOOS_DUST="loose_unicorn_dust";

	// boost scene
	public static string BOOST_AREA_MUSIC="Boast_area_background_loop"; 
	/// <summary>
	/// Values in this group spell the word as Boast, while the field names use BOOST.
	/// </summary>
	public static string BOOST_AREA_ADD_BOOST_TO_SELECTED="adding_boast_to_selected_boast";
	public static string BOOST_AREA_ADDING_DUST="adding_collected_dust";
	public static string BOOST_AREA_BACK_TO_LVL_OR_PLAY="back_to_levels_or_play"; 
	public static string BOOST_AREA_DUST_IS_CHANGED="customized_dust_is_changed";
	public static string BOOST_AREA_REMOVE_SELECTED_BOOST="deleting_collected_boast"; 
	public static string BOOST_AREA_NOT_ENOUGH_DUST="not_enough_dust"; 
	public static string BOOST_AREA_TAPPING_NOT_AVAILABLE="tapping_still_not_available";

	// after level scene
	public static string LEVEL_SELECT_SWIPE="swipe_between_levels"; 
	public static string LEVEL_SELECT_BOOST_BTN="tap_boast_area"; 
	public static string LEVEL_SELECT_HOME_BTN="tap_home"; 
	public static string LEVEL_SELECT_LEVELS_BTN="tap_levels_completed"; 

	// lando scene
	public static string STORY_BG_MUSIC="The_story_behind_bacground_loop";

	//how to play
	public static string HOW_TO_PLAY_BG_MUSIC="How_to_play_background_loop";

	// home
	public static string HOME_HOW_TO_NAVIGATE="tap_subpage_how_to_navigate";
	public static string HOME_PEOPLE_BEHIND="tap_subpage_people_behind";
	public static string HOME_SCORE_COUNTING_UP="score_counting_up";
	/// <summary>
	/// Same value as HOME_LEVEL_LANGUAGE_SELECTOR above.
	/// </summary>
	public static string HOME_GO_BACK_TO_CHOOSE_LANGUAGE="tap_go_back_to_choose_laguage";
	public static string TAP_GO_BACK_TO_HOME="tap_go_back_to_home";

	//GAME OVER
	public static string GAME_OVER_GAME_OVER="Game_over";
	public static string GAME_OVER_TAP_START_ALL_OVER="tap_start_all_over";

	// before level popup
	public static string POPUP_SOUND="Pop_up";

	// after level popup
	public static string FRIEND_POPUP_TAP_NEXT_LEVEL="tap_next_level";
	public static string FRIEND_POPUP_MUSIC="End_level_friendship_opoup_background_loop";
	public static string START_LEVEL_POPUP_APPEARING="pop_up_appearing"; // level ending

	//BOOST 
	public static string BOOST_APPLE_BOOST_ACTIVATED_MUSIC="apple_boast_activated";

	// ingame
	public static string BOOST_HIT_OBJECT_WO_POINTS_APPLE="hitting_obstacles_without_loosing_point_apple"; 
	public static string SHOW_BOOST_UNLOCKED_POPUP="pop_up_showing_boast"; 
	public static string SOUND_WATER_CANNON_SHOOT = "hills_with_water_shot_up_in_the_air"; 
	public static string  TRUMPTUS_PANTHEA = "pantheaExplosion"; 

	//landing page 
	public static string SWIPE_PAGE="Swiping_pages";  
	public static string TAP_MAIL="tap_Mail";  
	public static string TOUCH_DOWN_SCENE="touch_down_scene";

	public static string FRONT_PAGE = "Front_page";
}
