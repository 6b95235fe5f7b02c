#pragma warning disable 1591

namespace Seldetro.Droid {
	
	
	public partial class Resource {
		
		public class Drawable
		{
			// aapt resource value: 0x7F07000A
			public const int abc_ab_share_pack_mtrl_alpha = 2131165194;
			
			// aapt resource value: 0x7F07000B
			public const int abc_action_bar_item_background_material = 2131165195;

			// aapt resource value: 0x7F07000C
			public const int abc_btn_borderless_material = 2131165196;

			// aapt resource value: 0x7F07000D
			public const int abc_btn_check_material = 2131165197;
			
			// aapt resource value: 0x7F07000E
			public const int abc_btn_check_to_on_mtrl_000 = 2131165198;
			
			// aapt resource value: 0x7F07000F
			public const int abc_btn_check_to_on_mtrl_015 = 2131165199;
			
			// aapt resource value: 0x7F070010
			public const int abc_btn_colored_material = 2131165200;
			
			// aapt resource value: 0x7F070011
			public const int abc_btn_default_mtrl_shape = 2131165201;
			
			// aapt resource value: 0x7F070012
			public const int abc_btn_radio_material = 2131165202;

			// aapt resource value: 0x7F070013
			public const int abc_btn_radio_to_on_mtrl_000 = 2131165203;

			// aapt resource value: 0x7F070014
			public const int abc_btn_radio_to_on_mtrl_015 = 2131165204;

			// aapt resource value: 0x7F070015
			public const int abc_btn_switch_to_on_mtrl_00001 = 2131165205;

			// aapt resource value: 0x7F070016
			public const int abc_btn_switch_to_on_mtrl_00012 = 2131165206;

			// aapt resource value: 0x7F070017
			public const int abc_cab_background_internal_bg = 2131165207;

			// aapt resource value: 0x7F070018
			public const int abc_cab_background_top_material = 2131165208;

			// aapt resource value: 0x7F070019
			public const int abc_cab_background_top_mtrl_alpha = 2131165209;

			// aapt resource value: 0x7F07001A
			public const int abc_control_background_material = 2131165210;

			// aapt resource value: 0x7F07001B
			public const int abc_dialog_material_background = 2131165211;

			// aapt resource value: 0x7F07001C
			public const int abc_edit_text_material = 2131165212;

			// aapt resource value: 0x7F07001D
			public const int abc_ic_ab_back_material = 2131165213;

			// aapt resource value: 0x7F07001E
			public const int abc_ic_arrow_drop_right_black_24dp = 2131165214;

			// aapt resource value: 0x7F07001F
			public const int abc_ic_clear_material = 2131165215;

			// aapt resource value: 0x7F070020
			public const int abc_ic_commit_search_api_mtrl_alpha = 2131165216;

			// aapt resource value: 0x7F070021
			public const int abc_ic_go_search_api_material = 2131165217;

			// aapt resource value: 0x7F070022
			public const int abc_ic_menu_copy_mtrl_am_alpha = 2131165218;

			// aapt resource value: 0x7F070023
			public const int abc_ic_menu_cut_mtrl_alpha = 2131165219;

			// aapt resource value: 0x7F070024
			public const int abc_ic_menu_overflow_material = 2131165220;

			// aapt resource value: 0x7F070025
			public const int abc_ic_menu_paste_mtrl_am_alpha = 2131165221;

			// aapt resource value: 0x7F070026
			public const int abc_ic_menu_selectall_mtrl_alpha = 2131165222;

			// aapt resource value: 0x7F070027
			public const int abc_ic_menu_share_mtrl_alpha = 2131165223;

			// aapt resource value: 0x7F070028
			public const int abc_ic_search_api_material = 2131165224;

			// aapt resource value: 0x7F070029
			public const int abc_ic_star_black_16dp = 2131165225;

			// aapt resource value: 0x7F07002A
			public const int abc_ic_star_black_36dp = 2131165226;

			// aapt resource value: 0x7F07002B
			public const int abc_ic_star_black_48dp = 2131165227;

			// aapt resource value: 0x7F07002C
			public const int abc_ic_star_half_black_16dp = 2131165228;

			// aapt resource value: 0x7F07002D
			public const int abc_ic_star_half_black_36dp = 2131165229;

			// aapt resource value: 0x7F07002E
			public const int abc_ic_star_half_black_48dp = 2131165230;

			// aapt resource value: 0x7F07002F
			public const int abc_ic_voice_search_api_material = 2131165231;

			// aapt resource value: 0x7F070030
			public const int abc_item_background_holo_dark = 2131165232;

			// aapt resource value: 0x7F070031
			public const int abc_item_background_holo_light = 2131165233;

			// aapt resource value: 0x7F070032
			public const int abc_list_divider_material = 2131165234;

			// aapt resource value: 0x7F070033
			public const int abc_list_divider_mtrl_alpha = 2131165235;

			// aapt resource value: 0x7F070034
			public const int abc_list_focused_holo = 2131165236;

			// aapt resource value: 0x7F070035
			public const int abc_list_longpressed_holo = 2131165237;

			// aapt resource value: 0x7F070036
			public const int abc_list_pressed_holo_dark = 2131165238;

			// aapt resource value: 0x7F070037
			public const int abc_list_pressed_holo_light = 2131165239;

			// aapt resource value: 0x7F070038
			public const int abc_list_selector_background_transition_holo_dark = 2131165240;

			// aapt resource value: 0x7F070039
			public const int abc_list_selector_background_transition_holo_light = 2131165241;

			// aapt resource value: 0x7F07003A
			public const int abc_list_selector_disabled_holo_dark = 2131165242;

			// aapt resource value: 0x7F07003B
			public const int abc_list_selector_disabled_holo_light = 2131165243;

			// aapt resource value: 0x7F07003C
			public const int abc_list_selector_holo_dark = 2131165244;

			// aapt resource value: 0x7F07003D
			public const int abc_list_selector_holo_light = 2131165245;

			// aapt resource value: 0x7F07003E
			public const int abc_menu_hardkey_panel_mtrl_mult = 2131165246;

			// aapt resource value: 0x7F07003F
			public const int abc_popup_background_mtrl_mult = 2131165247;

			// aapt resource value: 0x7F070040
			public const int abc_ratingbar_indicator_material = 2131165248;

			// aapt resource value: 0x7F070041
			public const int abc_ratingbar_material = 2131165249;

			// aapt resource value: 0x7F070042
			public const int abc_ratingbar_small_material = 2131165250;

			// aapt resource value: 0x7F070043
			public const int abc_scrubber_control_off_mtrl_alpha = 2131165251;

			// aapt resource value: 0x7F070044
			public const int abc_scrubber_control_to_pressed_mtrl_000 = 2131165252;

			// aapt resource value: 0x7F070045
			public const int abc_scrubber_control_to_pressed_mtrl_005 = 2131165253;

			// aapt resource value: 0x7F070046
			public const int abc_scrubber_primary_mtrl_alpha = 2131165254;

			// aapt resource value: 0x7F070047
			public const int abc_scrubber_track_mtrl_alpha = 2131165255;

			// aapt resource value: 0x7F070048
			public const int abc_seekbar_thumb_material = 2131165256;

			// aapt resource value: 0x7F070049
			public const int abc_seekbar_tick_mark_material = 2131165257;

			// aapt resource value: 0x7F07004A
			public const int abc_seekbar_track_material = 2131165258;

			// aapt resource value: 0x7F07004B
			public const int abc_spinner_mtrl_am_alpha = 2131165259;

			// aapt resource value: 0x7F07004C
			public const int abc_spinner_textfield_background_material = 2131165260;

			// aapt resource value: 0x7F07004D
			public const int abc_switch_thumb_material = 2131165261;

			// aapt resource value: 0x7F07004E
			public const int abc_switch_track_mtrl_alpha = 2131165262;

			// aapt resource value: 0x7F07004F
			public const int abc_tab_indicator_material = 2131165263;

			// aapt resource value: 0x7F070050
			public const int abc_tab_indicator_mtrl_alpha = 2131165264;

			// aapt resource value: 0x7F070058
			public const int abc_textfield_activated_mtrl_alpha = 2131165272;

			// aapt resource value: 0x7F070059
			public const int abc_textfield_default_mtrl_alpha = 2131165273;

			// aapt resource value: 0x7F07005A
			public const int abc_textfield_search_activated_mtrl_alpha = 2131165274;

			// aapt resource value: 0x7F07005B
			public const int abc_textfield_search_default_mtrl_alpha = 2131165275;

			// aapt resource value: 0x7F07005C
			public const int abc_textfield_search_material = 2131165276;

			// aapt resource value: 0x7F070051
			public const int abc_text_cursor_material = 2131165265;

			// aapt resource value: 0x7F070052
			public const int abc_text_select_handle_left_mtrl_dark = 2131165266;

			// aapt resource value: 0x7F070053
			public const int abc_text_select_handle_left_mtrl_light = 2131165267;

			// aapt resource value: 0x7F070054
			public const int abc_text_select_handle_middle_mtrl_dark = 2131165268;

			// aapt resource value: 0x7F070055
			public const int abc_text_select_handle_middle_mtrl_light = 2131165269;

			// aapt resource value: 0x7F070056
			public const int abc_text_select_handle_right_mtrl_dark = 2131165270;

			// aapt resource value: 0x7F070057
			public const int abc_text_select_handle_right_mtrl_light = 2131165271;

			// aapt resource value: 0x7F07005D
			public const int abc_vector_test = 2131165277;

			// aapt resource value: 0x7F07005E
			public const int abortion = 2131165278;

			// aapt resource value: 0x7F07005F
			public const int abortion_multi = 2131165279;

			// aapt resource value: 0x7F070060
			public const int abortion_new_lactation_multi = 2131165280;

			// aapt resource value: 0x7F070061
			public const int abortion_same_lactation = 2131165281;

			// aapt resource value: 0x7F070062
			public const int abortion_same_lactation_multi = 2131165282;

			// aapt resource value: 0x7F070063
			public const int about = 2131165283;

			// aapt resource value: 0x7F070064
			public const int add = 2131165284;

			// aapt resource value: 0x7F070065
			public const int add_cow = 2131165285;

			// aapt resource value: 0x7F070066
			public const int add_cow_multi = 2131165286;

			// aapt resource value: 0x7F070067
			public const int add_item = 2131165287;

			// aapt resource value: 0x7F070068
			public const int alert = 2131165288;

			// aapt resource value: 0x7F070069
			public const int AlertViewDialogBottomLine = 2131165289;

			// aapt resource value: 0x7F07006A
			public const int valbelio_logo = 2131165290;

			// aapt resource value: 0x7F07006B
			public const int allow_breeding = 2131165291;

			// aapt resource value: 0x7F07006E
			public const int apply = 2131165294;

			// aapt resource value: 0x7F07006C
			public const int app_icon = 2131165292;

			// aapt resource value: 0x7F07006D
			public const int app_icon_round = 2131165293;

			// aapt resource value: 0x7F07006F
			public const int arrow_down = 2131165295;

			// aapt resource value: 0x7F070070
			public const int arrow_up = 2131165296;

			// aapt resource value: 0x7F070071
			public const int assign_flex = 2131165297;

			// aapt resource value: 0x7F070072
			public const int avd_hide_password = 2131165298;

			// aapt resource value: 0x7F070073
			public const int avd_show_password = 2131165299;

			// aapt resource value: 0x7F070074
			public const int avg_milk = 2131165300;

			// aapt resource value: 0x7F070075
			public const int avg_milk_time = 2131165301;

			// aapt resource value: 0x7F070076
			public const int back = 2131165302;

			// aapt resource value: 0x7F070077
			public const int back_button_head = 2131165303;

			// aapt resource value: 0x7F070078
			public const int back_from_pasture = 2131165304;

			// aapt resource value: 0x7F070079
			public const int back_from_pasture_multi = 2131165305;

			// aapt resource value: 0x7F07007A
			public const int background_control_border = 2131165306;

			// aapt resource value: 0x7F07007B
			public const int background_control_default = 2131165307;

			// aapt resource value: 0x7F07007C
			public const int background_control_error = 2131165308;

			// aapt resource value: 0x7F07007D
			public const int background_single_line = 2131165309;

			// aapt resource value: 0x7F07007E
			public const int background_splash = 2131165310;

			// aapt resource value: 0x7F07007F
			public const int background_splash_ch = 2131165311;

			// aapt resource value: 0x7F070080
			public const int beef_cover = 2131165312;

			// aapt resource value: 0x7F070081
			public const int bf_bugfender_logo = 2131165313;

			// aapt resource value: 0x7F070082
			public const int bf_ic_close = 2131165314;

			// aapt resource value: 0x7F070083
			public const int birth = 2131165315;

			// aapt resource value: 0x7F070084
			public const int birth_multi = 2131165316;

			// aapt resource value: 0x7F070085
			public const int blood_in_milk = 2131165317;

			// aapt resource value: 0x7F070086
			public const int body_scoring = 2131165318;

			// aapt resource value: 0x7F070087
			public const int body_scoring_multi = 2131165319;

			// aapt resource value: 0x7F070088
			public const int BookmarkBorder = 2131165320;

			// aapt resource value: 0x7F070089
			public const int breeding = 2131165321;

			// aapt resource value: 0x7F07008A
			public const int breeding_multi = 2131165322;

			// aapt resource value: 0x7F07008C
			public const int btnRoundedCorners = 2131165324;

			// aapt resource value: 0x7F07008B
			public const int btn_rounded = 2131165323;

			// aapt resource value: 0x7F07008D
			public const int bugfender_logo = 2131165325;

			// aapt resource value: 0x7F07008E
			public const int builtinSearchEntry = 2131165326;

			// aapt resource value: 0x7F07008F
			public const int calculated_milk_shape = 2131165327;

			// aapt resource value: 0x7F070090
			public const int calendar = 2131165328;

			// aapt resource value: 0x7F070091
			public const int calving = 2131165329;

			// aapt resource value: 0x7F070092
			public const int calving_multi = 2131165330;

			// aapt resource value: 0x7F070093
			public const int cancel = 2131165331;

			// aapt resource value: 0x7F070094
			public const int card_view_shape = 2131165332;

			// aapt resource value: 0x7F070095
			public const int caution = 2131165333;

			// aapt resource value: 0x7F070096
			public const int check_filled = 2131165334;

			// aapt resource value: 0x7F070097
			public const int check_filled_crossed = 2131165335;

			// aapt resource value: 0x7F070098
			public const int CheckableMaterialColor = 2131165336;

			// aapt resource value: 0x7F070099
			public const int checkbox_checked = 2131165337;

			// aapt resource value: 0x7F07009A
			public const int checkbox_notselected = 2131165338;

			// aapt resource value: 0x7F07009B
			public const int checkbox_selected_white = 2131165339;

			// aapt resource value: 0x7F07009C
			public const int checkbox_selector = 2131165340;

			// aapt resource value: 0x7F07009D
			public const int checkbox_unchecked = 2131165341;

			// aapt resource value: 0x7F07009E
			public const int close_button_background = 2131165342;

			// aapt resource value: 0x7F07009F
			public const int cloud_happy = 2131165343;

			// aapt resource value: 0x7F0700A0
			public const int cloud_sad = 2131165344;

			// aapt resource value: 0x7F0700A1
			public const int colorButton = 2131165345;

			// aapt resource value: 0x7F0700A2
			public const int ColorCursor = 2131165346;

			// aapt resource value: 0x7F0700A3
			public const int comment = 2131165347;

			// aapt resource value: 0x7F0700A4
			public const int comment_multi = 2131165348;

			// aapt resource value: 0x7F0700A5
			public const int common_full_open_on_phone = 2131165349;

			// aapt resource value: 0x7F0700A6
			public const int common_google_signin_btn_icon_dark = 2131165350;

			// aapt resource value: 0x7F0700A7
			public const int common_google_signin_btn_icon_dark_focused = 2131165351;

			// aapt resource value: 0x7F0700A8
			public const int common_google_signin_btn_icon_dark_normal = 2131165352;

			// aapt resource value: 0x7F0700A9
			public const int common_google_signin_btn_icon_dark_normal_background = 2131165353;

			// aapt resource value: 0x7F0700AA
			public const int common_google_signin_btn_icon_disabled = 2131165354;

			// aapt resource value: 0x7F0700AB
			public const int common_google_signin_btn_icon_light = 2131165355;

			// aapt resource value: 0x7F0700AC
			public const int common_google_signin_btn_icon_light_focused = 2131165356;

			// aapt resource value: 0x7F0700AD
			public const int common_google_signin_btn_icon_light_normal = 2131165357;

			// aapt resource value: 0x7F0700AE
			public const int common_google_signin_btn_icon_light_normal_background = 2131165358;

			// aapt resource value: 0x7F0700AF
			public const int common_google_signin_btn_text_dark = 2131165359;

			// aapt resource value: 0x7F0700B0
			public const int common_google_signin_btn_text_dark_focused = 2131165360;

			// aapt resource value: 0x7F0700B1
			public const int common_google_signin_btn_text_dark_normal = 2131165361;

			// aapt resource value: 0x7F0700B2
			public const int common_google_signin_btn_text_dark_normal_background = 2131165362;

			// aapt resource value: 0x7F0700B3
			public const int common_google_signin_btn_text_disabled = 2131165363;

			// aapt resource value: 0x7F0700B4
			public const int common_google_signin_btn_text_light = 2131165364;

			// aapt resource value: 0x7F0700B5
			public const int common_google_signin_btn_text_light_focused = 2131165365;

			// aapt resource value: 0x7F0700B6
			public const int common_google_signin_btn_text_light_normal = 2131165366;

			// aapt resource value: 0x7F0700B7
			public const int common_google_signin_btn_text_light_normal_background = 2131165367;

			// aapt resource value: 0x7F0700B8
			public const int contact_us = 2131165368;

			// aapt resource value: 0x7F0700B9
			public const int cooling = 2131165369;

			// aapt resource value: 0x7F0700BA
			public const int cooling_multi = 2131165370;

			// aapt resource value: 0x7F0700BB
			public const int cow = 2131165371;

			// aapt resource value: 0x7F0700BC
			public const int cowcard_background = 2131165372;

			// aapt resource value: 0x7F0700BD
			public const int cowcard_background_multi = 2131165373;

			// aapt resource value: 0x7F0700BE
			public const int culling = 2131165374;

			// aapt resource value: 0x7F0700BF
			public const int culling_multi = 2131165375;

			// aapt resource value: 0x7F0700C0
			public const int curserstyle = 2131165376;

			// aapt resource value: 0x7F0700C1
			public const int dairy_cover = 2131165377;

			// aapt resource value: 0x7F0700C2
			public const int dashboard = 2131165378;

			// aapt resource value: 0x7F0700C3
			public const int dashboard_background = 2131165379;

			// aapt resource value: 0x7F0700C4
			public const int dashboard_divider = 2131165380;

			// aapt resource value: 0x7F0700C5
			public const int dashboard_graphics_beef = 2131165381;

			// aapt resource value: 0x7F0700C6
			public const int dashboard_graphics_dairy = 2131165382;

			// aapt resource value: 0x7F0700C7
			public const int dataflow_logo = 2131165383;

			// aapt resource value: 0x7F0700C8
			public const int deliver_fresh_food = 2131165384;

			// aapt resource value: 0x7F0700C9
			public const int deliver_fresh_food_multi = 2131165385;

			// aapt resource value: 0x7F0700CA
			public const int design_bottom_navigation_item_background = 2131165386;

			// aapt resource value: 0x7F0700CB
			public const int design_fab_background = 2131165387;

			// aapt resource value: 0x7F0700CC
			public const int design_ic_visibility = 2131165388;

			// aapt resource value: 0x7F0700CD
			public const int design_ic_visibility_off = 2131165389;

			// aapt resource value: 0x7F0700CE
			public const int design_password_eye = 2131165390;

			// aapt resource value: 0x7F0700CF
			public const int design_snackbar_background = 2131165391;

			// aapt resource value: 0x7F0700D0
			public const int details = 2131165392;

			// aapt resource value: 0x7F0700D1
			public const int details_text_shape = 2131165393;

			// aapt resource value: 0x7F0700D2
			public const int disqualified_by_breeder = 2131165394;

			// aapt resource value: 0x7F0700D3
			public const int disqualified_by_breeder_multi = 2131165395;

			// aapt resource value: 0x7F0700D4
			public const int distress = 2131165396;

			// aapt resource value: 0x7F0700D5
			public const int distress_multi = 2131165397;

			// aapt resource value: 0x7F0700D6
			public const int dnb_multi = 2131165398;

			// aapt resource value: 0x7F0700D7
			public const int do_not_breed = 2131165399;

			// aapt resource value: 0x7F0700D8
			public const int do_not_breed_multi = 2131165400;

			// aapt resource value: 0x7F0700D9
			public const int dropdown_arrow = 2131165401;

			// aapt resource value: 0x7F0700DA
			public const int dropdownbuttonimage = 2131165402;

			// aapt resource value: 0x7F0700DB
			public const int dry_off = 2131165403;

			// aapt resource value: 0x7F0700DC
			public const int dry_off_multi = 2131165404;

			// aapt resource value: 0x7F0700DD
			public const int dump_milk = 2131165405;

			// aapt resource value: 0x7F0700DE
			public const int edit = 2131165406;

			// aapt resource value: 0x7F0700DF
			public const int edit_animal_details = 2131165407;

			// aapt resource value: 0x7F0700E0
			public const int edit_animal_details_multi = 2131165408;

			// aapt resource value: 0x7F0700E1
			public const int edit_login_text_shape = 2131165409;

			// aapt resource value: 0x7F0700E2
			public const int edit_text_error_shape = 2131165410;

			// aapt resource value: 0x7F0700E3
			public const int edit_text_shape = 2131165411;

			// aapt resource value: 0x7F0700E4
			public const int edit_text_shape_border = 2131165412;

			// aapt resource value: 0x7F0700E5
			public const int editor_date_picker = 2131165413;

			// aapt resource value: 0x7F0700E6
			public const int editor_drop_down = 2131165414;

			// aapt resource value: 0x7F0700E7
			public const int editor_fold_up = 2131165415;

			// aapt resource value: 0x7F0700E8
			public const int editors_time = 2131165416;

			// aapt resource value: 0x7F0700E9
			public const int edittextPageCount = 2131165417;

			// aapt resource value: 0x7F0700EA
			public const int EditTextStyle = 2131165418;

			// aapt resource value: 0x7F0700EB
			public const int effective_breeding = 2131165419;

			// aapt resource value: 0x7F0700EC
			public const int effective_breeding_multi = 2131165420;

			// aapt resource value: 0x7F0700ED
			public const int entrance_id = 2131165421;

			// aapt resource value: 0x7F0700EE
			public const int error = 2131165422;

			// aapt resource value: 0x7F0700EF
			public const int event_alert_to_parlor = 2131165423;

			// aapt resource value: 0x7F0700F0
			public const int event_alert_to_parlor_multi = 2131165424;

			// aapt resource value: 0x7F0700F1
			public const int event_alret_to_parlor = 2131165425;

			// aapt resource value: 0x7F0700F2
			public const int event_milestone = 2131165426;

			// aapt resource value: 0x7F0700F3
			public const int event_milestone_multi = 2131165427;

			// aapt resource value: 0x7F0700F4
			public const int event_radio_selector = 2131165428;

			// aapt resource value: 0x7F0700F5
			public const int events = 2131165429;

			// aapt resource value: 0x7F0700F6
			public const int farm = 2131165430;

			// aapt resource value: 0x7F0700F7
			public const int favorites = 2131165431;

			// aapt resource value: 0x7F0700F8
			public const int favorites_remove = 2131165432;

			// aapt resource value: 0x7F0700F9
			public const int feed_pushup = 2131165433;

			// aapt resource value: 0x7F0700FA
			public const int feed_pushup_multi = 2131165434;

			// aapt resource value: 0x7F0700FB
			public const int filter_add = 2131165435;

			// aapt resource value: 0x7F0700FC
			public const int filter_buttom_line = 2131165436;

			// aapt resource value: 0x7F0700FD
			public const int filter_remove_all = 2131165437;

			// aapt resource value: 0x7F0700FE
			public const int flag_brazil = 2131165438;

			// aapt resource value: 0x7F0700FF
			public const int flag_bulgaria = 2131165439;

			// aapt resource value: 0x7F070100
			public const int flag_bulgria = 2131165440;

			// aapt resource value: 0x7F070101
			public const int flag_chinese = 2131165441;

			// aapt resource value: 0x7F070102
			public const int flag_croatia = 2131165442;

			// aapt resource value: 0x7F070103
			public const int flag_czech_republic = 2131165443;

			// aapt resource value: 0x7F070104
			public const int flag_denmark = 2131165444;

			// aapt resource value: 0x7F070105
			public const int flag_estonia = 2131165445;

			// aapt resource value: 0x7F070106
			public const int flag_finland = 2131165446;

			// aapt resource value: 0x7F070107
			public const int flag_french = 2131165447;

			// aapt resource value: 0x7F070108
			public const int flag_french_canadian = 2131165448;

			// aapt resource value: 0x7F070109
			public const int flag_germany = 2131165449;

			// aapt resource value: 0x7F07010A
			public const int flag_greece = 2131165450;

			// aapt resource value: 0x7F07010B
			public const int flag_hong_kong = 2131165451;

			// aapt resource value: 0x7F07010C
			public const int flag_hungary = 2131165452;

			// aapt resource value: 0x7F07010D
			public const int flag_italy = 2131165453;

			// aapt resource value: 0x7F07010E
			public const int flag_japan = 2131165454;

			// aapt resource value: 0x7F07010F
			public const int flag_korea = 2131165455;

			// aapt resource value: 0x7F070110
			public const int flag_latvia = 2131165456;

			// aapt resource value: 0x7F070111
			public const int flag_lithuania = 2131165457;

			// aapt resource value: 0x7F070112
			public const int flag_netherlands = 2131165458;

			// aapt resource value: 0x7F070113
			public const int flag_norway = 2131165459;

			// aapt resource value: 0x7F070114
			public const int flag_poland = 2131165460;

			// aapt resource value: 0x7F070115
			public const int flag_portugal = 2131165461;

			// aapt resource value: 0x7F070116
			public const int flag_romania = 2131165462;

			// aapt resource value: 0x7F070117
			public const int flag_russia = 2131165463;

			// aapt resource value: 0x7F070118
			public const int flag_slovakia = 2131165464;

			// aapt resource value: 0x7F070119
			public const int flag_slovenia = 2131165465;

			// aapt resource value: 0x7F07011A
			public const int flag_spain = 2131165466;

			// aapt resource value: 0x7F07011B
			public const int flag_sweden = 2131165467;

			// aapt resource value: 0x7F07011C
			public const int flag_thailand = 2131165468;

			// aapt resource value: 0x7F07011D
			public const int flag_turkey = 2131165469;

			// aapt resource value: 0x7F07011E
			public const int flag_uk = 2131165470;

			// aapt resource value: 0x7F07011F
			public const int flag_us = 2131165471;

			// aapt resource value: 0x7F070120
			public const int flag_vietnam = 2131165472;

			// aapt resource value: 0x7F070121
			public const int FormFieldCheckbox = 2131165473;

			// aapt resource value: 0x7F070122
			public const int FormFieldCheckbox_Checked = 2131165474;

			// aapt resource value: 0x7F070123
			public const int FormFieldCheckbox_UnChecked = 2131165475;

			// aapt resource value: 0x7F070124
			public const int formfieldradiobuttonstyle = 2131165476;

			// aapt resource value: 0x7F070125
			public const int formfieldtextboxcursorcolor = 2131165477;

			// aapt resource value: 0x7F070126
			public const int fresh_feed_deliver = 2131165478;

			// aapt resource value: 0x7F070127
			public const int fresh_feed_deliver_multi = 2131165479;

			// aapt resource value: 0x7F070128
			public const int germany = 2131165480;

			// aapt resource value: 0x7F070129
			public const int googleg_disabled_color_18 = 2131165481;

			// aapt resource value: 0x7F07012A
			public const int googleg_standard_color_18 = 2131165482;

			// aapt resource value: 0x7F07012B
			public const int graph_series_area = 2131165483;

			// aapt resource value: 0x7F07012C
			public const int graph_series_bars = 2131165484;

			// aapt resource value: 0x7F07012D
			public const int graph_series_line = 2131165485;

			// aapt resource value: 0x7F07012E
			public const int graph_setup = 2131165486;

			// aapt resource value: 0x7F07012F
			public const int graphs = 2131165487;

			// aapt resource value: 0x7F070130
			public const int great_britan = 2131165488;

			// aapt resource value: 0x7F070131
			public const int group = 2131165489;

			// aapt resource value: 0x7F070132
			public const int group_consistency_red = 2131165490;

			// aapt resource value: 0x7F070133
			public const int group_consistency_yellow = 2131165491;

			// aapt resource value: 0x7F070134
			public const int group_multi = 2131165492;

			// aapt resource value: 0x7F070135
			public const int group_routine_no_list_background = 2131165493;

			// aapt resource value: 0x7F070136
			public const int head_locking = 2131165494;

			// aapt resource value: 0x7F070137
			public const int header_shadow = 2131165495;

			// aapt resource value: 0x7F070138
			public const int health = 2131165496;

			// aapt resource value: 0x7F070139
			public const int health_multi = 2131165497;

			// aapt resource value: 0x7F07013A
			public const int heat = 2131165498;

			// aapt resource value: 0x7F07013B
			public const int heat_multi = 2131165499;

			// aapt resource value: 0x7F07013C
			public const int herd_entry_multi = 2131165500;

			// aapt resource value: 0x7F07013D
			public const int hungary = 2131165501;

			// aapt resource value: 0x7F07013E
			public const int ic_chevron_left_white_24dp = 2131165502;

			// aapt resource value: 0x7F07013F
			public const int ic_clear_black_18dp = 2131165503;

			// aapt resource value: 0x7F070140
			public const int ic_launcher = 2131165504;

			// aapt resource value: 0x7F070141
			public const int ic_menu_camera = 2131165505;

			// aapt resource value: 0x7F070142
			public const int ic_menu_gallery = 2131165506;

			// aapt resource value: 0x7F070143
			public const int ic_menu_manage = 2131165507;

			// aapt resource value: 0x7F070144
			public const int ic_menu_send = 2131165508;

			// aapt resource value: 0x7F070145
			public const int ic_menu_share = 2131165509;

			// aapt resource value: 0x7F070146
			public const int ic_menu_slideshow = 2131165510;

			// aapt resource value: 0x7F070147
			public const int ic_more_vert_white_24dp = 2131165511;

			// aapt resource value: 0x7F070148
			public const int ic_mtrl_chip_checked_black = 2131165512;

			// aapt resource value: 0x7F070149
			public const int ic_mtrl_chip_checked_circle = 2131165513;

			// aapt resource value: 0x7F07014A
			public const int ic_mtrl_chip_close_circle = 2131165514;

			// aapt resource value: 0x7F07014B
			public const int ic_search_black_18dp = 2131165515;

			// aapt resource value: 0x7F07014C
			public const int ic_search_white_18dp = 2131165516;

			// aapt resource value: 0x7F07014E
			public const int identified_cows = 2131165518;

			// aapt resource value: 0x7F07014F
			public const int italy = 2131165519;

			// aapt resource value: 0x7F070150
			public const int japan = 2131165520;

			// aapt resource value: 0x7F070151
			public const int kicking_cow = 2131165521;

			// aapt resource value: 0x7F070152
			public const int led_lightning = 2131165522;

			// aapt resource value: 0x7F070153
			public const int led_off = 2131165523;

			// aapt resource value: 0x7F070154
			public const int legal_cloud_white = 2131165524;

			// aapt resource value: 0x7F070155
			public const int light_background = 2131165525;

			// aapt resource value: 0x7F070156
			public const int linear_layout_divider = 2131165526;

			// aapt resource value: 0x7F070157
			public const int link = 2131165527;

			// aapt resource value: 0x7F070158
			public const int lock_up_time = 2131165528;

			// aapt resource value: 0x7F070159
			public const int lock_up_time_multi = 2131165529;

			// aapt resource value: 0x7F07015A
			public const int login_back_image = 2131165530;

			// aapt resource value: 0x7F07015B
			public const int login_background = 2131165531;

			// aapt resource value: 0x7F07015C
			public const int login_button = 2131165532;

			// aapt resource value: 0x7F07015D
			public const int login_button_state = 2131165533;

			// aapt resource value: 0x7F07015E
			public const int logout = 2131165534;

			// aapt resource value: 0x7F07015F
			public const int maintenance = 2131165535;

			// aapt resource value: 0x7F070160
			public const int male = 2131165536;

			// aapt resource value: 0x7F070161
			public const int manual_milk_shape = 2131165537;

			// aapt resource value: 0x7F070162
			public const int menu = 2131165538;

			// aapt resource value: 0x7F070163
			public const int menu_backward = 2131165539;

			// aapt resource value: 0x7F070164
			public const int menu_backward_item = 2131165540;

			// aapt resource value: 0x7F070165
			public const int milk_drop = 2131165541;

			// aapt resource value: 0x7F070166
			public const int milk_manual = 2131165542;

			// aapt resource value: 0x7F070167
			public const int milked_outside_her_group = 2131165543;

			// aapt resource value: 0x7F070168
			public const int milked_outside_her_group_multi = 2131165544;

			// aapt resource value: 0x7F070169
			public const int milking = 2131165545;

			// aapt resource value: 0x7F07016A
			public const int milking_multi = 2131165546;

			// aapt resource value: 0x7F07016B
			public const int milking_point_action_button_background = 2131165547;

			// aapt resource value: 0x7F07016C
			public const int milking_point_quicksort_background_shape = 2131165548;

			// aapt resource value: 0x7F07016D
			public const int milking_with_alert = 2131165549;

			// aapt resource value: 0x7F07016E
			public const int mobile_menu = 2131165550;

			// aapt resource value: 0x7F07016F
			public const int more_actions = 2131165551;

			// aapt resource value: 0x7F070170
			public const int mtrl_snackbar_background = 2131165552;

			// aapt resource value: 0x7F070171
			public const int mtrl_tabs_default_indicator = 2131165553;

			// aapt resource value: 0x7F070172
			public const int navigation_empty_icon = 2131165554;

			// aapt resource value: 0x7F070173
			public const int network_error = 2131165555;

			// aapt resource value: 0x7F070174
			public const int next = 2131165556;

			// aapt resource value: 0x7F070175
			public const int nfc = 2131165557;

			// aapt resource value: 0x7F070176
			public const int no_working_list = 2131165558;

			// aapt resource value: 0x7F070177
			public const int non_paired_milking_point_item_background = 2131165559;

			// aapt resource value: 0x7F070178
			public const int note = 2131165560;

			// aapt resource value: 0x7F070179
			public const int note_multi = 2131165561;

			// aapt resource value: 0x7F07017A
			public const int notification_action_background = 2131165562;

			// aapt resource value: 0x7F07017B
			public const int notification_bg = 2131165563;

			// aapt resource value: 0x7F07017C
			public const int notification_bg_low = 2131165564;

			// aapt resource value: 0x7F07017D
			public const int notification_bg_low_normal = 2131165565;

			// aapt resource value: 0x7F07017E
			public const int notification_bg_low_pressed = 2131165566;

			// aapt resource value: 0x7F07017F
			public const int notification_bg_normal = 2131165567;

			// aapt resource value: 0x7F070180
			public const int notification_bg_normal_pressed = 2131165568;

			// aapt resource value: 0x7F070181
			public const int notification_icon_background = 2131165569;

			// aapt resource value: 0x7F070182
			public const int notification_template_icon_bg = 2131165570;

			// aapt resource value: 0x7F070183
			public const int notification_template_icon_low_bg = 2131165571;

			// aapt resource value: 0x7F070184
			public const int notification_tile_bg = 2131165572;

			// aapt resource value: 0x7F070185
			public const int notify_panel_notification_icon_bg = 2131165573;

			// aapt resource value: 0x7F070186
			public const int opacityButton = 2131165574;

			// aapt resource value: 0x7F070187
			public const int out_to_pasture = 2131165575;

			// aapt resource value: 0x7F070188
			public const int out_to_pasture_multi = 2131165576;

			// aapt resource value: 0x7F070189
			public const int ovalbtn = 2131165577;

			// aapt resource value: 0x7F07018A
			public const int pair_eid_and_flex = 2131165578;

			// aapt resource value: 0x7F07018B
			public const int paired_milking_points_list_header_shape = 2131165579;

			// aapt resource value: 0x7F07018C
			public const int PasswordAlertDialogCursorStyle = 2131165580;

			// aapt resource value: 0x7F07018D
			public const int preg_check = 2131165581;

			// aapt resource value: 0x7F07018E
			public const int preg_check_multi = 2131165582;

			// aapt resource value: 0x7F07018F
			public const int preg_check_result_negative = 2131165583;

			// aapt resource value: 0x7F070190
			public const int preg_check_result_negative_multi = 2131165584;

			// aapt resource value: 0x7F070191
			public const int preg_check_result_positive = 2131165585;

			// aapt resource value: 0x7F070192
			public const int preg_check_result_positive_multi = 2131165586;

			// aapt resource value: 0x7F070193
			public const int prevent_milk_enable = 2131165587;

			// aapt resource value: 0x7F070194
			public const int prevent_milking_disable = 2131165588;

			// aapt resource value: 0x7F070195
			public const int prevent_milking_enable = 2131165589;

			// aapt resource value: 0x7F070196
			public const int previous = 2131165590;

			// aapt resource value: 0x7F070197
			public const int push_calving_large = 2131165591;

			// aapt resource value: 0x7F070198
			public const int push_distress_large = 2131165592;

			// aapt resource value: 0x7F070199
			public const int push_group_large = 2131165593;

			// aapt resource value: 0x7F07019A
			public const int push_health_report_large = 2131165594;

			// aapt resource value: 0x7F07019B
			public const int push_heat_report_large = 2131165595;

			// aapt resource value: 0x7F07019C
			public const int push_sensetime_small = 2131165596;

			// aapt resource value: 0x7F07019D
			public const int pushup_feed = 2131165597;

			// aapt resource value: 0x7F07019E
			public const int quicksort = 2131165598;

			// aapt resource value: 0x7F07019F
			public const int radio_group_divider = 2131165599;

			// aapt resource value: 0x7F0701A0
			public const int radio_not_selected = 2131165600;

			// aapt resource value: 0x7F0701A1
			public const int radio_selected_blue = 2131165601;

			// aapt resource value: 0x7F0701A2
			public const int Rect = 2131165602;

			// aapt resource value: 0x7F0701A3
			public const int Rectanglehigh = 2131165603;

			// aapt resource value: 0x7F0701A4
			public const int rectangleouter = 2131165604;

			// aapt resource value: 0x7F0701A5
			public const int Recurrence = 2131165605;

			// aapt resource value: 0x7F0701A6
			public const int refresh = 2131165606;

			// aapt resource value: 0x7F0701A7
			public const int remove = 2131165607;

			// aapt resource value: 0x7F0701A8
			public const int report_checkbok_check = 2131165608;

			// aapt resource value: 0x7F0701A9
			public const int report_checkbok_selector = 2131165609;

			// aapt resource value: 0x7F0701AA
			public const int report_checkbox_uncheck = 2131165610;

			// aapt resource value: 0x7F0701AB
			public const int reports = 2131165611;

			// aapt resource value: 0x7F0701AC
			public const int restore = 2131165612;

			// aapt resource value: 0x7F0701AD
			public const int romania = 2131165613;

			// aapt resource value: 0x7F0701AE
			public const int rounded_corner_textview = 2131165614;

			// aapt resource value: 0x7F0701AF
			public const int save = 2131165615;

			// aapt resource value: 0x7F0701B0
			public const int save_action_selector = 2131165616;

			// aapt resource value: 0x7F0701B1
			public const int search = 2131165617;

			// aapt resource value: 0x7F0701B2
			public const int search_shade = 2131165618;

			// aapt resource value: 0x7F0701B3
			public const int selector_eula_button_background_color = 2131165619;

			// aapt resource value: 0x7F0701B4
			public const int selector_eula_button_text_color = 2131165620;

			// aapt resource value: 0x7F0701B5
			public const int selector_radio_button = 2131165621;

			// aapt resource value: 0x7F0701B6
			public const int selector_square_checkbox = 2131165622;

			// aapt resource value: 0x7F0701B7
			public const int settings = 2131165623;

			// aapt resource value: 0x7F0701B8
			public const int settings_24 = 2131165624;

			// aapt resource value: 0x7F0701B9
			public const int sfprogressbar_determinate_linear = 2131165625;

			// aapt resource value: 0x7F0701BA
			public const int sfprogressbar_indeterminate_circular = 2131165626;

			// aapt resource value: 0x7F0701BB
			public const int sfprogressbar_indeterminate_linear = 2131165627;

			// aapt resource value: 0x7F0701BC
			public const int shape_black_border = 2131165628;

			// aapt resource value: 0x7F0701BD
			public const int share = 2131165629;

			// aapt resource value: 0x7F0701BE
			public const int SignaturePadBottomCorner = 2131165630;

			// aapt resource value: 0x7F0701BF
			public const int SignaturepadRoundedCorners = 2131165631;

			// aapt resource value: 0x7F0701C0
			public const int SignaturePadTopCorner = 2131165632;

			// aapt resource value: 0x7F0701C1
			public const int slovenia = 2131165633;

			// aapt resource value: 0x7F0701C2
			public const int sorting = 2131165634;

			// aapt resource value: 0x7F0701C3
			public const int sorting_gate_checkbox_selector = 2131165635;

			// aapt resource value: 0x7F0701C4
			public const int sorting_report_animal_background = 2131165636;

			// aapt resource value: 0x7F0701C5
			public const int sorting_task_animal_background = 2131165637;

			// aapt resource value: 0x7F0701C6
			public const int sorting_task_day_circle_background_checked = 2131165638;

			// aapt resource value: 0x7F0701C7
			public const int sorting_task_day_circle_background_selector = 2131165639;

			// aapt resource value: 0x7F0701C8
			public const int sorting_task_day_circle_background_unchecked = 2131165640;

			// aapt resource value: 0x7F0701C9
			public const int spain = 2131165641;

			// aapt resource value: 0x7F0701CA
			public const int spinner_color_selector = 2131165642;

			// aapt resource value: 0x7F0701CB
			public const int spinner_color_selector_background = 2131165643;

			// aapt resource value: 0x7F0701CC
			public const int spinner_color_selector_background_selected = 2131165644;

			// aapt resource value: 0x7F0701CD
			public const int spinner_color_selector_background_unselected = 2131165645;

			// aapt resource value: 0x7F0701CE
			public const int square_checkbox_checked = 2131165646;

			// aapt resource value: 0x7F0701CF
			public const int square_checkbox_unchecked = 2131165647;

			// aapt resource value: 0x7F0701D0
			public const int status_before = 2131165648;

			// aapt resource value: 0x7F0701D1
			public const int status_bull_calf_finish = 2131165649;

			// aapt resource value: 0x7F0701D2
			public const int status_calf = 2131165650;

			// aapt resource value: 0x7F0701D3
			public const int status_colostrum = 2131165651;

			// aapt resource value: 0x7F0701D4
			public const int status_dry = 2131165652;

			// aapt resource value: 0x7F0701D5
			public const int status_fresh = 2131165653;

			// aapt resource value: 0x7F0701D6
			public const int status_heifer = 2131165654;

			// aapt resource value: 0x7F0701D7
			public const int status_heifer_beef = 2131165655;

			// aapt resource value: 0x7F0701D8
			public const int status_inseminated = 2131165656;

			// aapt resource value: 0x7F0701D9
			public const int status_milk = 2131165657;

			// aapt resource value: 0x7F0701DA
			public const int status_no_heat = 2131165658;

			// aapt resource value: 0x7F0701DB
			public const int status_open = 2131165659;

			// aapt resource value: 0x7F0701DC
			public const int status_open_no_heat = 2131165660;

			// aapt resource value: 0x7F0701DD
			public const int status_pregnant = 2131165661;

			// aapt resource value: 0x7F0701DE
			public const int status_ready = 2131165662;

			// aapt resource value: 0x7F0701DF
			public const int status_steer = 2131165663;

			// aapt resource value: 0x7F0701E0
			public const int stop = 2131165664;

			// aapt resource value: 0x7F0701E1
			public const int succeeded = 2131165665;

			// aapt resource value: 0x7F0701E2
			public const int swipe = 2131165666;

			// aapt resource value: 0x7F0701E3
			public const int TabIndicator = 2131165667;

			// aapt resource value: 0x7F0701E4
			public const int TabIndicatorSelected = 2131165668;

			// aapt resource value: 0x7F0701E5
			public const int TabIndicatorUnselected = 2131165669;

			// aapt resource value: 0x7F0701E6
			public const int tag_assign = 2131165670;

			// aapt resource value: 0x7F0701E7
			public const int tag_assign_multi = 2131165671;

			// aapt resource value: 0x7F0701E8
			public const int tag_change = 2131165672;

			// aapt resource value: 0x7F0701E9
			public const int tag_change_multi = 2131165673;

			// aapt resource value: 0x7F0701EA
			public const int tag_remove = 2131165674;

			// aapt resource value: 0x7F0701EB
			public const int tag_remove_multi = 2131165675;

			// aapt resource value: 0x7F0701EC
			public const int tag_update = 2131165676;

			// aapt resource value: 0x7F0701ED
			public const int tag_update_multi = 2131165677;

			// aapt resource value: 0x7F0701EE
			public const int thicknessouter = 2131165678;

			// aapt resource value: 0x7F0701EF
			public const int toggleButton_disabled_off = 2131165679;

			// aapt resource value: 0x7F0701F0
			public const int toggleButton_disabled_on = 2131165680;

			// aapt resource value: 0x7F0701F1
			public const int toggleButton_enabled_off = 2131165681;

			// aapt resource value: 0x7F0701F2
			public const int toggleButton_enabled_on = 2131165682;

			// aapt resource value: 0x7F0701F3
			public const int toggleButton_led_selector = 2131165683;

			// aapt resource value: 0x7F0701F4
			public const int toggleButton_selector = 2131165684;

			// aapt resource value: 0x7F0701F5
			public const int tooltip_frame_dark = 2131165685;

			// aapt resource value: 0x7F0701F6
			public const int tooltip_frame_light = 2131165686;

			// aapt resource value: 0x7F0701F7
			public const int trend_decrease = 2131165687;

			// aapt resource value: 0x7F0701F8
			public const int trend_increase = 2131165688;

			// aapt resource value: 0x7F0701F9
			public const int trend_no_change = 2131165689;

			// aapt resource value: 0x7F0701FA
			public const int triangle = 2131165690;

			// aapt resource value: 0x7F0701FB
			public const int triangle_background = 2131165691;

			// aapt resource value: 0x7F0701FC
			public const int unculled = 2131165692;

			// aapt resource value: 0x7F0701FD
			public const int unidentified_animals = 2131165693;

			// aapt resource value: 0x7F0701FE
			public const int unidentified_animals_multi = 2131165694;

			// aapt resource value: 0x7F0701FF
			public const int unidentified_cows = 2131165695;

			// aapt resource value: 0x7F070200
			public const int unknown_tag = 2131165696;

			// aapt resource value: 0x7F070201
			public const int unsort = 2131165697;

			// aapt resource value: 0x7F070202
			public const int veterinary = 2131165698;

			// aapt resource value: 0x7F070203
			public const int veterinary_multi = 2131165699;

			// aapt resource value: 0x7F070204
			public const int walk_on_scale = 2131165700;

			// aapt resource value: 0x7F070205
			public const int walk_on_scale_multi = 2131165701;

			// aapt resource value: 0x7F070206
			public const int wand = 2131165702;

			// aapt resource value: 0x7F070207
			public const int wand_action_select = 2131165703;

			// aapt resource value: 0x7F070208
			public const int weaned_calf = 2131165704;

			// aapt resource value: 0x7F070209
			public const int weaned_calf_multi = 2131165705;

			// aapt resource value: 0x7F07020A
			public const int weaning = 2131165706;

			// aapt resource value: 0x7F07020B
			public const int welcome = 2131165707;

			// aapt resource value: 0x7F07020C
			public const int welcome_ch = 2131165708;

			// aapt resource value: 0x7F07020D
			public const int working_list = 2131165709;

			// aapt resource value: 0x7F07020E
			public const int working_list_beep_circle_background_checked = 2131165710;

			// aapt resource value: 0x7F07020F
			public const int working_list_beep_circle_background_selector = 2131165711;

			// aapt resource value: 0x7F070210
			public const int working_list_beep_circle_background_unchecked = 2131165712;

			// aapt resource value: 0x7F070211
			public const int young_stock = 2131165713;

			// aapt resource value: 0x7F07014D
			public const int Icon = 2131165517;
			
			static Drawable() {
				global::Android.Runtime.ResourceIdManager.UpdateIdValues();
			}
			
			private Drawable() {
			}
		}
	}
}
#pragma warning restore 1591
