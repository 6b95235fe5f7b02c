#pragma warning disable 1591

namespace Seldetro.Droid {
	
	
	public partial class Resource {
		
		public partial class Animation
		{

			// aapt resource value: 0x7F010000
			public const int animation_left_without_slide = 2130771968;

			// aapt resource value: 0x7F010001
			public const int animation_right_without_slide = 2130771969;

			// aapt resource value: 0x7F010002
			public const int slide_from_left = 2130771970;

			// aapt resource value: 0x7F010003
			public const int slide_from_right = 2130771971;

			// aapt resource value: 0x7F010004
			public const int slide_in_left = 2130771972;

			// aapt resource value: 0x7F010005
			public const int slide_in_right = 2130771973;

			// aapt resource value: 0x7F010006
			public const int slide_out_left = 2130771974;

			// aapt resource value: 0x7F010007
			public const int slide_out_right = 2130771975;

			static Animation()
			{
				global::Android.Runtime.ResourceIdManager.UpdateIdValues();
			}

			private Animation()
			{
			}
		}

		public partial class Attribute
		{

			// aapt resource value: 0x7F030000
			public const int imageName = 2130903040;

			static Attribute()
			{
				global::Android.Runtime.ResourceIdManager.UpdateIdValues();
			}

			private Attribute()
			{
			}
		}

		public partial class Color
		{

			// aapt resource value: 0x7F050000
			public const int control_details_blue = 2131034112;

			// aapt resource value: 0x7F050001
			public const int delete_color = 2131034113;

			// aapt resource value: 0x7F050002
			public const int gauge_green = 2131034114;

			// aapt resource value: 0x7F050003
			public const int searchColor = 2131034115;

			// aapt resource value: 0x7F050004
			public const int SecondaryColor = 2131034116;

			// aapt resource value: 0x7F050005
			public const int toolbarColor = 2131034117;

			// aapt resource value: 0x7F050006
			public const int txtBlackColor = 2131034118;

			// aapt resource value: 0x7F050007
			public const int White = 2131034119;

			static Color()
			{
				global::Android.Runtime.ResourceIdManager.UpdateIdValues();
			}

			private Color()
			{
			}
		}

		public partial class Dimension
		{

			// aapt resource value: 0x7F060000
			public const int abnormal_milking_item_size = 2131099648;

			// aapt resource value: 0x7F060001
			public const int milking_effectiveness_control_cow_type_height = 2131099649;

			// aapt resource value: 0x7F060002
			public const int milking_effectiveness_control_height = 2131099650;

			// aapt resource value: 0x7F060003
			public const int text_size_normal = 2131099651;

			static Dimension()
			{
				global::Android.Runtime.ResourceIdManager.UpdateIdValues();
			}

			private Dimension()
			{
			}
		}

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

			// aapt resource value: 0x7F070212
			public const int back_login = 2131165714;

			// aapt resource value: 0x7F070213
			public const int back_title = 2131165715;

			// aapt resource value: 0x7F070214
			public const int context_add = 2131165716;

			// aapt resource value: 0x7F070215
			public const int img_TempSunFilled = 2131165717;

			// aapt resource value: 0x7F070216
			public const int img_TempSunOutlinedChecked = 2131165718;

			// aapt resource value: 0x7F070217
			public const int img_TempSunOutlinedDisabled = 2131165719;

			// aapt resource value: 0x7F070218
			public const int menu_dataManagment = 2131165720;

			// aapt resource value: 0x7F070219
			public const int pink_filter_icon = 2131165721;

			// aapt resource value: 0x7F07021A
			public const int placholder = 2131165722;

			// aapt resource value: 0x7F07021B
			public const int ripple_Background = 2131165723;
			
			static Drawable() {
				global::Android.Runtime.ResourceIdManager.UpdateIdValues();
			}
			
			private Drawable() {
			}
		}

		public partial class Id
		{
			public const int abnormal_icon = 2131230753;
			public const int abnormal_list = 2131230754;
			public const int abnormal_separator = 2131230755;
			public const int abnormal_title = 2131230756;
			public const int abortion_date_picker = 2131230757;
			public const int abortion_group_comobox = 2131230758;
			public const int about_mainLayout = 2131230759;
			public const int accelerate = 2131230760;
			public const int action0 = 2131230761;
			public const int actions = 2131230787;
			public const int action_bar = 2131230762;
			public const int action_bar_activity_content = 2131230763;
			public const int action_bar_container = 2131230764;
			public const int action_bar_root = 2131230765;
			public const int action_bar_spinner = 2131230766;
			public const int action_bar_subtitle = 2131230767;
			public const int action_bar_title = 2131230768;
			public const int action_buttons_layout = 2131230769;
			public const int action_container = 2131230770;
			public const int action_context_bar = 2131230771;
			public const int action_control_PlaceHolder = 2131230772;
			public const int action_divider = 2131230773;
			public const int action_image = 2131230774;
			public const int action_list = 2131230775;
			public const int action_list_layout = 2131230776;
			public const int action_menu_divider = 2131230777;
			public const int action_menu_presenter = 2131230778;
			public const int action_mode_bar = 2131230779;
			public const int action_mode_bar_stub = 2131230780;
			public const int action_mode_close_button = 2131230781;
			public const int action_moreActions_menu = 2131230782;
			public const int action_moreActions_subMenu = 2131230783;
			public const int action_search = 2131230784;
			public const int action_text = 2131230785;
			public const int action_title = 2131230786;
			public const int activity_chooser_view_content = 2131230788;
			public const int add = 2131230789;
			public const int add_animals_grid = 2131230790;
			public const int add_animals_icon = 2131230791;
			public const int add_bull_btn = 2131237888;
			public const int add_bull_item_remove = 2131237889;
			public const int add_bull_item_sire = 2131237890;
			public const int add_cow_pager = 2131230792;
			public const int add_eid_number_btn = 2131230793;
			public const int add_groups_grid = 2131230794;
			public const int add_newborn_txt = 2131230796;
			public const int add_new_born_btn = 2131230795;
			public const int add_report_icon = 2131230797;
			public const int add_tag_number_btn = 2131230798;
			public const int adjust_height = 2131230799;
			public const int adjust_width = 2131230800;
			public const int aggregation_text = 2131230801;
			public const int alertTitle = 2131230802;
			public const int alertToParlor_message_label = 2131230803;
			public const int alertToParlor_message_text = 2131230804;
			public const int alertToParlor_segmentFour = 2131230805;
			public const int alertToParlor_segmentMessage_label = 2131230806;
			public const int alertToParlor_segmentOne = 2131230807;
			public const int alertToParlor_segmentThree = 2131230808;
			public const int alertToParlor_segmentTwo = 2131230809;
			public const int alert_actions_layout = 2131230810;
			public const int alert_dialog_body_layout = 2131230811;
			public const int alert_dialog_layout = 2131230812;
			public const int alert_indicator = 2131230813;
			public const int alert_main_root = 2131230814;
			public const int aligned = 2131230815;
			public const int all = 2131230816;
			public const int all_milking_points_background_view = 2131230817;
			public const int all_milking_points_not_paired_recycler_view = 2131230818;
			public const int all_milking_points_not_paired_text_view = 2131230819;
			public const int all_milking_points_paired_container_view = 2131230820;
			public const int all_milking_points_paired_filter_image_button = 2131230821;
			public const int all_milking_points_paired_header_view = 2131230822;
			public const int all_milking_points_paired_recycler_view = 2131230823;
			public const int all_milking_points_paired_text_view = 2131230824;
			public const int all_milking_points_top_line_view = 2131230825;
			public const int ALT = 2131230720;
			public const int always = 2131230826;
			public const int animals_autocomplete = 2131230834;
			public const int animals_count = 2131230835;
			public const int animals_grid = 2131230836;
			public const int animal_cow_icon = 2131230827;
			public const int animal_header_layout = 2131230828;
			public const int animal_id = 2131230829;
			public const int animal_id_autocomplete = 2131230830;
			public const int animal_list = 2131230831;
			public const int animal_list_indicator_layout = 2131230832;
			public const int animal_search_box = 2131230833;
			public const int animateToEnd = 2131230837;
			public const int animateToStart = 2131230838;
			public const int animation_view = 2131230839;
			public const int annotation = 2131230840;
			public const int annotationLayout = 2131230841;
			public const int annotation_list = 2131230842;
			public const int annotbutton = 2131230843;
			public const int anticlockwise = 2131230844;
			public const int appbar_rl = 2131230848;
			public const int append = 2131230849;
			public const int application_plans_list = 2131230851;
			public const int application_plan_layout = 2131230850;
			public const int apply_action_btn = 2131230852;
			public const int apply_button = 2131230853;
			public const int apply_setup_btn = 2131230854;
			public const int app_bar = 2131230845;
			public const int app_mode_name = 2131230846;
			public const int app_name = 2131230847;
			public const int arrow = 2131230855;
			public const int arrowbutton = 2131230856;
			public const int asConfigured = 2131230857;
			public const int assignTagAutoComplete = 2131230858;
			public const int assignTag_date_picker = 2131230859;
			public const int assign_button = 2131230860;
			public const int async = 2131230861;
			public const int auto = 2131230862;
			public const int autoComplete = 2131230863;
			public const int autoCompleteToEnd = 2131230864;
			public const int autoCompleteToStart = 2131230865;
			public const int automatic = 2131230866;
			public const int average_dimAge_title = 2131230867;
			public const int away = 2131230868;
			public const int axisLayout = 2131230869;
			public const int backBtnGrid = 2131230870;
			public const int backButton = 2131230871;
			public const int backButtonannotation = 2131230874;
			public const int backButtonGrid = 2131230872;
			public const int backButtonselected = 2131230875;
			public const int backButtonSeparator = 2131230873;
			public const int backgroud = 2131230877;
			public const int backgrounding_date_picker = 2131230879;
			public const int background_image_multi_card = 2131230878;
			public const int backseparator = 2131230880;
			public const int backToParentButton = 2131230876;
			public const int backward = 2131230881;
			public const int ball = 2131230882;
			public const int bar = 2131230883;
			public const int barrier = 2131230884;
			public const int baseline = 2131230885;
			public const int battery = 2131230886;
			public const int beginning = 2131230888;
			public const int beginOnFirstDraw = 2131230887;
			public const int birthdate_txt = 2131230890;
			public const int birthdate_txt_value = 2131230891;
			public const int birth_date_picker = 2131230889;
			public const int bizmodel_layout = 2131230892;
			public const int blocking = 2131230893;
			public const int blue = 2131230894;
			public const int body_layout = 2131230895;
			public const int body_second_text = 2131230896;
			public const int body_text = 2131230897;
			public const int body_txt = 2131230898;
			public const int bold = 2131230899;
			public const int boldMessageLabel = 2131230900;
			public const int bookmarkBackButton = 2131230901;
			public const int bookmarkButton = 2131230902;
			public const int bookmarkCloseButton = 2131230903;
			public const int bookmarkTitle = 2131230904;
			public const int bookmarkView = 2131230905;
			public const int both = 2131230906;
			public const int bottom = 2131230907;
			public const int bottomBar = 2131230908;
			public const int bottomcustom = 2131230911;
			public const int bottomRight = 2131230909;
			public const int bottom_labels = 2131230910;
			public const int bounce = 2131230912;
			public const int box = 2131230913;
			public const int breeding_date_picker = 2131230914;
			public const int breeding_event_search = 2131230915;
			public const int brunch_group_comobox = 2131230916;
			public const int btnCancel = 2131230917;
			public const int btnSet = 2131230918;
			public const int btns_layout = 2131230934;
			public const int btn_clearSelection = 2131230919;
			public const int btn_close = 2131230920;
			public const int btn_close_layout = 2131230921;
			public const int btn_login = 2131230922;
			public const int btn_next = 2131235328;
			public const int btn_save = 2131230923;
			public const int btn_save_details = 2131230924;
			public const int btn_tabItem_cows = 2131230925;
			public const int btn_tabItem_details = 2131230926;
			public const int btn_tabItem_events = 2131230927;
			public const int btn_tabItem_graph = 2131230928;
			public const int btn_tabItem_groupMembers = 2131230929;
			public const int btn_tabItem_groups = 2131230930;
			public const int btn_tabItem_ledLightning = 2131230931;
			public const int btn_tabItem_report = 2131230932;
			public const int btn_tabItem_workingList = 2131230933;
			public const int bugfender_tv = 2131230935;
			public const int bulls_list_view = 2131230936;
			public const int busyIndicator = 2131230937;
			public const int button = 2131230938;
			public const int buttonPanel = 2131230939;
			public const int buttonselected = 2131230942;
			public const int buttons_layout = 2131230941;
			public const int button_setup_layout = 2131230940;
			public const int calanderImg = 2131230943;
			public const int calving_date_picker = 2131230944;
			public const int calving_group_comobox = 2131230945;
			public const int calving_newBorn_layout = 2131230946;
			public const int cancel = 2131230947;
			public const int cancelButton = 2131230948;
			public const int cancelbutton = 2131230953;
			public const int cancelgrid = 2131230954;
			public const int canceltext = 2131230955;
			public const int cancel_action = 2131230949;
			public const int cancel_action_btn = 2131230950;
			public const int cancel_button = 2131230951;
			public const int cancel_image = 2131230952;
			public const int canvasView = 2131230956;
			public const int card_background_img = 2131230957;
			public const int card_placeholer = 2131230958;
			public const int card_toolbar = 2131230959;
			public const int card_view_pager = 2131230960;
			public const int castration_date_picker = 2131230961;
			public const int category = 2131230962;
			public const int category_header = 2131230963;
			public const int Center = 2131230722;
			public const int center = 2131230964;
			public const int center_horizontal = 2131230965;
			public const int center_vertical = 2131230966;
			public const int chain = 2131230967;
			public const int chains = 2131230968;
			public const int changedTag_date_picker = 2131230971;
			public const int changeGroup_date_picker = 2131230969;
			public const int ChangeRFIDTagAutoComplete = 2131230723;
			public const int ChangeTagAutoComplete = 2131230724;
			public const int change_group_comobox = 2131230970;
			public const int chartBehaviorLayout = 2131230972;
			public const int chartLegendScrollView = 2131230973;
			public const int chart_category_txt = 2131230974;
			public const int chart_consistency_layout = 2131230975;
			public const int chart_consistency_wrapper_layout = 2131230976;
			public const int chart_event_action_list = 2131230977;
			public const int chart_event_title = 2131230978;
			public const int chart_layout = 2131230979;
			public const int chart_pager = 2131230980;
			public const int chart_panel = 2131230981;
			public const int chart_panel_wrapper_layout = 2131230982;
			public const int chart_setup_imag = 2131230983;
			public const int chart_setup_menu = 2131230984;
			public const int chart_types_list = 2131243520;
			public const int checkbox = 2131230985;
			public const int @checked = 2131230986;
			public const int chk_baseProxyUrl = 2131230987;
			public const int chk_logLevel = 2131230988;
			public const int chronometer = 2131230989;
			public const int circle = 2131230990;
			public const int clearButton = 2131230991;
			public const int clearSearchResult = 2131230992;
			public const int clear_btn = 2131230993;
			public const int clip_horizontal = 2131230994;
			public const int clip_vertical = 2131230995;
			public const int clockwise = 2131230996;
			public const int closeBtn = 2131230997;
			public const int closeIcon = 2131230998;
			public const int closeImage = 2131230999;
			public const int close_action_btn = 2131231000;
			public const int close_image = 2131231001;
			public const int close_iv = 2131231002;
			public const int close_setup_btn = 2131231003;
			public const int cloudbutton = 2131231004;
			public const int collapseActionView = 2131231005;
			public const int colorbutton = 2131231006;
			public const int colorbuttongrid = 2131231007;
			public const int colorgrid = 2131231008;
			public const int colorgrideditGrid = 2131231009;
			public const int colorgridscroll = 2131231010;
			public const int colorgridselect = 2131231011;
			public const int colorgridselected = 2131231012;
			public const int colorgridselectedouter = 2131231013;
			public const int colorgridselectouter = 2131231014;
			public const int colorpicker = 2131231015;
			public const int colorselectorgrid = 2131231016;
			public const int commentbutton = 2131231017;
			public const int container = 2131231018;
			public const int container_layout = 2131231019;
			public const int contains = 2131231020;
			public const int containsWithCaseSensitive = 2131231021;
			public const int content = 2131231022;
			public const int contentPanel = 2131231023;
			public const int contentview = 2131231025;
			public const int content_frame = 2131231024;
			public const int continuousbutton = 2131231026;
			public const int continuousgrid = 2131231027;
			public const int continuoustext = 2131231028;
			public const int coordinator = 2131231029;
			public const int cos = 2131231030;
			public const int cowCard_frame = 2131231031;
			public const int cowIdtxt = 2131231032;
			public const int cows_event_details_list = 2131231040;
			public const int cows_event_list = 2131231041;
			public const int cow_card_header = 2131231033;
			public const int cow_card_header_title = 2131231034;
			public const int cow_event_control = 2131231035;
			public const int cow_id_autocomplete = 2131231036;
			public const int cow_list = 2131231037;
			public const int cow_report_details_list = 2131231038;
			public const int cow_title = 2131231039;
			public const int create_new_button = 2131231042;
			public const int CTRL = 2131230721;
			public const int culling_date_picker = 2131231043;
			public const int culling_reason_combo = 2131231044;
			public const int cupertino = 2131231045;
			public const int current_value_txt = 2131231046;
			public const int custom = 2131231047;
			public const int customLayout = 2131231048;
			public const int customPanel = 2131231049;
			public const int customTextView1 = 2131231050;
			public const int customTextView2 = 2131231051;
			public const int dark = 2131231052;
			public const int dataMarkerLayout = 2131231053;
			public const int DateOnly = 2131230725;
			public const int dateTime = 2131231054;
			public const int dateTimeCategory = 2131231055;
			public const int days_left_layout = 2131231057;
			public const int days_left_title_text = 2131231058;
			public const int days_pregnant = 2131231059;
			public const int dayView = 2131231056;
			public const int decelerate = 2131231060;
			public const int decelerateAndComplete = 2131231061;
			public const int decor_content_parent = 2131231062;
			public const int Default = 2131230726;
			public const int default_activity_button = 2131231063;
			public const int deletebtn = 2131231068;
			public const int delete_btn = 2131231064;
			public const int delete_container = 2131231065;
			public const int delete_evet_button = 2131231066;
			public const int delete_task_btn = 2131231067;
			public const int delimiter = 2131231069;
			public const int deltaRelative = 2131231070;
			public const int description_note_search = 2131231071;
			public const int description_note_text = 2131231072;
			public const int design_bottom_sheet = 2131231073;
			public const int design_menu_item_action_area = 2131231074;
			public const int design_menu_item_action_area_stub = 2131231075;
			public const int design_menu_item_text = 2131231076;
			public const int design_navigation_view = 2131231077;
			public const int DetailsView_RegNumber = 2131230727;
			public const int details_action_Layout = 2131231081;
			public const int details_date_picker = 2131231082;
			public const int details_edit_image = 2131231083;
			public const int details_edit_txt = 2131231084;
			public const int details_image_list = 2131231085;
			public const int details_searchControl = 2131231086;
			public const int details_spinnerControl = 2131231087;
			public const int details_title_text = 2131231088;
			public const int details_Value_container = 2131231078;
			public const int details_Value_icon = 2131231079;
			public const int details_Value_text = 2131231080;
			public const int dialog_filter_search = 2131231089;
			public const int diamond = 2131231090;
			public const int dimensions = 2131231093;
			public const int dim_age = 2131231091;
			public const int dim_age_layout = 2131231092;
			public const int direct = 2131231094;
			public const int directIpDescriptionTextView = 2131231095;
			public const int directIpEntryContainerLayout = 2131231096;
			public const int directIpHeaderTextView = 2131231097;
			public const int directIpHostPartOneTextEdit = 2131231098;
			public const int directIpHostPartTwoTextEdit = 2131231099;
			public const int directIpNetworkPartOneTextEdit = 2131231100;
			public const int directIpNetworkPartTwoTextEdit = 2131231101;
			public const int directIp_settings = 2131231102;
			public const int disableHome = 2131231103;
			public const int disablePostScroll = 2131231104;
			public const int disableScroll = 2131231105;
			public const int discription_event_search = 2131231106;
			public const int doneButton = 2131231110;
			public const int donNotBreed_end_date_picker = 2131231107;
			public const int donNotBreed_start_date_label = 2131231108;
			public const int donNotBreed_start_date_picker = 2131231109;
			public const int doubleCircle = 2131231111;
			public const int dragDown = 2131231112;
			public const int dragEnd = 2131231113;
			public const int dragLeft = 2131231114;
			public const int dragRight = 2131231115;
			public const int dragStart = 2131231116;
			public const int dragUp = 2131231117;
			public const int drawer_layout = 2131231118;
			public const int dryOff_comobox = 2131231119;
			public const int dryOff_date_picker = 2131231120;
			public const int easeIn = 2131231121;
			public const int easeInOut = 2131231122;
			public const int easeOut = 2131231123;
			public const int ecg = 2131231124;
			public const int editButton = 2131231125;
			public const int editviewgrid = 2131231127;
			public const int Edit_event_button = 2131230728;
			public const int edit_query = 2131231126;
			public const int eid_number_autocomplete = 2131231128;
			public const int eid_number_txt = 2131231129;
			public const int eightCrossEightDotMatrix = 2131231130;
			public const int eightsegment = 2131231131;
			public const int enabledsave = 2131231132;
			public const int end = 2131231133;
			public const int endDate = 2131231134;
			public const int endsWith = 2131231137;
			public const int endsWithCaseSensitive = 2131231138;
			public const int end_padder = 2131231135;
			public const int end_text = 2131231136;
			public const int enterAlways = 2131231139;
			public const int enterAlwaysCollapsed = 2131231140;
			public const int entityImage = 2131231141;
			public const int entrance_id_image_view = 2131231142;
			public const int entrance_id_separator_view = 2131231143;
			public const int entrance_id_text_view = 2131231144;
			public const int entrydate_txt = 2131231146;
			public const int entrydate_txt_value = 2131231147;
			public const int entry_date_picker = 2131231145;
			public const int equals = 2131231148;
			public const int equalsWithCaseSensitive = 2131231149;
			public const int errorview = 2131231150;
			public const int eula_button_agree = 2131231151;
			public const int eula_description = 2131231152;
			public const int eula_license_agreement = 2131231153;
			public const int eula_name_layout = 2131231154;
			public const int eula_privacy_policy = 2131231155;
			public const int eula_read_and_agree = 2131231156;
			public const int eula_terms_of_use = 2131231157;
			public const int eula_toolbar = 2131231158;
			public const int eula_view = 2131231159;
			public const int event_action_list = 2131231161;
			public const int event_dateTime = 2131231162;
			public const int event_details_name = 2131231163;
			public const int event_error_layout = 2131231164;
			public const int event_error_message = 2131231165;
			public const int event_error_title = 2131231166;
			public const int event_icon = 2131231167;
			public const int event_image = 2131231168;
			public const int event_name = 2131231169;
			public const int even_action_image = 2131231160;
			public const int exitUntilCollapsed = 2131231170;
			public const int expandButton = 2131231171;
			public const int expanded_button = 2131231173;
			public const int expanded_menu = 2131231174;
			public const int expand_activities_button = 2131231172;
			public const int expended_detail_layout = 2131231175;
			public const int extend_details_background = 2131231177;
			public const int extend_details_Image = 2131231176;
			public const int extra_details = 2131231178;
			public const int extra_footer_details = 2131231179;
			public const int extra_header_details = 2131231180;
			public const int fab = 2131231181;
			public const int fab_placeHolder = 2131231182;
			public const int far = 2131231183;
			public const int favorite_image = 2131231184;
			public const int feedback_message_et = 2131231185;
			public const int feedback_title_et = 2131231186;
			public const int filer_dailog_content = 2131231187;
			public const int fill = 2131231188;
			public const int filled = 2131231191;
			public const int fill_horizontal = 2131231189;
			public const int fill_vertical = 2131231190;
			public const int filter_condition_combo = 2131244032;
			public const int filter_dailog_apply = 2131231192;
			public const int filter_dailog_cancel = 2131231193;
			public const int filter_icon = 2131231194;
			public const int filter_item_header = 2131231195;
			public const int filter_layout_landscape = 2131231196;
			public const int filter_layout_portrait = 2131231197;
			public const int filter_sort_layout = 2131231198;
			public const int finishing_date_picker = 2131231199;
			public const int first_separator_view = 2131231200;
			public const int @fixed = 2131231201;
			public const int flag = 2131231202;
			public const int flex_tag_label = 2131231203;
			public const int flip = 2131231204;
			public const int floating = 2131231205;
			public const int flyout_cancel_button = 2131231206;
			public const int flyout_confirmation_button = 2131231207;
			public const int flyout_description_text_view = 2131231208;
			public const int flyout_header_text_view = 2131231209;
			public const int flyout_icon_image_view = 2131231210;
			public const int footerview = 2131231211;
			public const int forever = 2131231212;
			public const int formCheckBoxButton = 2131231213;
			public const int formContentButton = 2131231214;
			public const int formfieldButton = 2131231218;
			public const int formListLayout = 2131231215;
			public const int formRadioButton = 2131231216;
			public const int formTextButton = 2131231217;
			public const int forward = 2131231219;
			public const int fourteensegment = 2131231220;
			public const int frame_id_layout = 2131231221;
			public const int frame_name_layout = 2131231222;
			public const int freeText = 2131231223;
			public const int free_text = 2131231224;
			public const int FUNCTION = 2131230729;
			public const int gate_pass_time_label = 2131231225;
			public const int gate_pass_time_layout = 2131231226;
			public const int gaugeBottom = 2131231227;
			public const int gaugeBottomLeft = 2131231228;
			public const int gaugeBottomRight = 2131231229;
			public const int gaugeCenter = 2131231230;
			public const int gaugeCustom = 2131231231;
			public const int gaugeHorizontalHeaderCenter = 2131231232;
			public const int gaugeHorizontalHeaderEnd = 2131231233;
			public const int gaugeHorizontalHeaderStart = 2131231234;
			public const int gaugeLeft = 2131231235;
			public const int gaugeRight = 2131231236;
			public const int gaugeTop = 2131231237;
			public const int gaugeTopLeft = 2131231238;
			public const int gaugeTopRight = 2131231239;
			public const int gaugeVerticalHeaderCenter = 2131231240;
			public const int gaugeVerticalHeaderEnd = 2131231241;
			public const int gaugeVerticalHeaderStart = 2131231242;
			public const int gauge_layout = 2131231243;
			public const int gearBox = 2131231244;
			public const int ghost_view = 2131231245;
			public const int gifImageView = 2131231246;
			public const int globe = 2131231247;
			public const int gone = 2131231249;
			public const int go_to_animal_card_button = 2131231248;
			public const int graph = 2131231250;
			public const int graph_wrap = 2131231251;
			public const int gridLineLayout = 2131231252;
			public const int gridLinesLayout = 2131231253;
			public const int group = 2131231254;
			public const int groupKey = 2131231255;
			public const int groups = 2131231271;
			public const int groupSelection = 2131231256;
			public const int groups_autocomplete = 2131231272;
			public const int groups_count = 2131231273;
			public const int group_category_txt_landscape = 2131231257;
			public const int group_category_txt_portrait = 2131231258;
			public const int group_comobox = 2131231259;
			public const int group_count = 2131231260;
			public const int group_divider = 2131231261;
			public const int group_id_autocomplete = 2131231262;
			public const int group_image = 2131231263;
			public const int group_name = 2131231264;
			public const int group_notes_list = 2131231265;
			public const int group_placeholder = 2131231266;
			public const int group_setup_landscape = 2131231267;
			public const int group_setup_portrait = 2131231268;
			public const int group_txt = 2131231269;
			public const int group_txt_value = 2131231270;
			public const int hardware = 2131231274;
			public const int headerLabel = 2131231275;
			public const int headerView = 2131231276;
			public const int header_drawer = 2131231277;
			public const int header_layout = 2131231278;
			public const int header_separator = 2131231279;
			public const int header_titel_txt = 2131231280;
			public const int header_title_image = 2131231281;
			public const int health_dim_checkbox = 2131243521;
			public const int highlight = 2131231282;
			public const int highlightbtnselected = 2131231283;
			public const int highlightbutton = 2131231284;
			public const int home = 2131231285;
			public const int homeAsUp = 2131231286;
			public const int honorRequest = 2131231287;
			public const int horizontal = 2131231288;
			public const int horizontalPulsingBox = 2131231289;
			public const int hscrollView = 2131231290;
			public const int icon = 2131231291;
			public const int iconView = 2131231292;
			public const int icon_error = 2131231293;
			public const int icon_group = 2131231294;
			public const int icon_layout = 2131231295;
			public const int icon_name = 2131231296;
			public const int icon_only = 2131231297;
			public const int ifRoom = 2131231298;
			public const int ignore = 2131231299;
			public const int ignoreRequest = 2131231300;
			public const int image = 2131231301;
			public const int image_list = 2131231302;
			public const int img = 2131231303;
			public const int imgButton = 2131231304;
			public const int img_consistancy = 2131231305;
			public const int img_display_Time = 2131231306;
			public const int info = 2131231307;
			public const int ink = 2131231308;
			public const int inkbutton = 2131231309;
			public const int inline = 2131231310;
			public const int inside = 2131231311;
			public const int invertedTriangle = 2131231312;
			public const int invisible = 2131231313;
			public const int italic = 2131231314;
			public const int Itemname = 2131230730;
			public const int items_list = 2131231317;
			public const int item_control = 2131231315;
			public const int item_touch_helper_previous_elevation = 2131231316;
			public const int jumpToEnd = 2131231318;
			public const int jumpToStart = 2131231319;
			public const int kpiButtonRow = 2131231320;
			public const int kpiDisplay = 2131231321;
			public const int kpiItemSeparator = 2131231322;
			public const int KpiList = 2131230731;
			public const int kpiRowSeparator = 2131231323;
			public const int kpiTitle = 2131231324;
			public const int kpiValue = 2131231325;
			public const int kpi_gauge = 2131231326;
			public const int kpi_grid = 2131231327;
			public const int kpi_main_value = 2131231328;
			public const int kpi_name = 2131231329;
			public const int kpi_row = 2131231330;
			public const int kpi_secondary_value = 2131231331;
			public const int label = 2131231332;
			public const int labelcontailner = 2131231333;
			public const int labeled = 2131231334;
			public const int LabelGroups = 2131230732;
			public const int labelseparater = 2131231335;
			public const int lactation_number_txt = 2131231336;
			public const int lactation_number_txt_value = 2131231337;
			public const int lactation_status_image = 2131231338;
			public const int lactation_title = 2131231339;
			public const int languageRadioButton = 2131231340;
			public const int language_report_list = 2131231341;
			public const int largeLabel = 2131231342;
			public const int layMain = 2131231343;
			public const int layout = 2131231345;
			public const int layTitle = 2131231344;
			public const int lblBaseUrl = 2131231346;
			public const int lblFarmName = 2131231347;
			public const int lblMessage = 2131231348;
			public const int lblSubTitle = 2131231349;
			public const int lblTitle = 2131231350;
			public const int lbl_duration = 2131231351;
			public const int lbl_error = 2131231352;
			public const int lbl_errorMessage = 2131231353;
			public const int lbl_leftText = 2131231354;
			public const int lbl_rightText = 2131231355;
			public const int lbl_weight = 2131231356;
			public const int ledTaskName = 2131231357;
			public const int ledTask_repeats_for_checkbox = 2131231358;
			public const int led_animals_view = 2131231359;
			public const int led_blink_fast = 2131237380;
			public const int led_blink_slow = 2131237381;
			public const int led_entities_grid = 2131231360;
			public const int led_group_view = 2131231361;
			public const int led_reason_view = 2131231362;
			public const int led_task_days = 2131237376;
			public const int led_task_end_time = 2131237377;
			public const int led_task_new = 2131237382;
			public const int led_task_reports = 2131237378;
			public const int led_task_start_time = 2131237379;
			public const int Left = 2131230733;
			public const int left = 2131231363;
			public const int leftImage = 2131231364;
			public const int leftText = 2131231365;
			public const int left_drawer = 2131231366;
			public const int left_icon_toolbar = 2131231367;
			public const int legendHeader = 2131231368;
			public const int legendItemsLayout = 2131231369;
			public const int legendLayout = 2131231370;
			public const int legendScrollView = 2131231371;
			public const int legendViewGroup = 2131231372;
			public const int legend_devider_landscape = 2131231373;
			public const int legend_items_Gridlayout = 2131231378;
			public const int legend_items_layout = 2131231379;
			public const int legend_item_image = 2131231374;
			public const int legend_item_marker = 2131231375;
			public const int legend_item_title = 2131231376;
			public const int legend_item_value = 2131231377;
			public const int legend_landscape_Grid = 2131231380;
			public const int legend_landscape_layout = 2131231381;
			public const int legend_landscape_top_layout = 2131231382;
			public const int legend_portrait_Grid = 2131231383;
			public const int legend_portrait_layout = 2131231384;
			public const int light = 2131231385;
			public const int line = 2131231386;
			public const int line1 = 2131231387;
			public const int line3 = 2131231388;
			public const int linear = 2131231390;
			public const int linearGauge_placeholder = 2131231391;
			public const int linearLayout1 = 2131231392;
			public const int linebutton = 2131231393;
			public const int linefive = 2131231394;
			public const int linefivecontainer = 2131231395;
			public const int linefour = 2131231396;
			public const int linefourcontainer = 2131231397;
			public const int lineone = 2131231398;
			public const int lineonecontainer = 2131231399;
			public const int lines = 2131231400;
			public const int linethree = 2131231401;
			public const int linethreecontainer = 2131231402;
			public const int linetwo = 2131231403;
			public const int linetwocontainer = 2131231404;
			public const int line_view = 2131231389;
			public const int link_services_layout = 2131231405;
			public const int listMode = 2131231406;
			public const int list_indicator = 2131231407;
			public const int list_item = 2131231408;
			public const int list_pager = 2131231409;
			public const int list_view = 2131231410;
			public const int logarithmic = 2131231411;
			public const int login_main_layout = 2131231412;
			public const int login_validation_layout = 2131231413;
			public const int lottie_layer_name = 2131231414;
			public const int mainLayout = 2131231415;
			public const int main_chart_layout = 2131231416;
			public const int main_frame_layout = 2131231417;
			public const int main_layout = 2131231418;
			public const int manage_sire_view_layout = 2131231419;
			public const int masked = 2131231420;
			public const int media_actions = 2131231421;
			public const int menu_action_btn = 2131231422;
			public const int menu_header_image = 2131231423;
			public const int menu_image = 2131231424;
			public const int menu_title = 2131231425;
			public const int message = 2131231426;
			public const int messageLabel = 2131231427;
			public const int messageSecondLabel = 2131231428;
			public const int message_tv = 2131231429;
			public const int META = 2131230734;
			public const int metro = 2131231430;
			public const int middle = 2131231431;
			public const int milking_point_add_event_image_button = 2131231432;
			public const int milking_point_background_view = 2131231433;
			public const int milking_point_dump_milk_recycler_view = 2131231434;
			public const int milking_point_effect_header_effect_additional_image_view = 2131231435;
			public const int milking_point_effect_header_effect_image_view = 2131231436;
			public const int milking_point_effect_header_effect_name_text_view = 2131231437;
			public const int milking_point_effect_header_separator = 2131231438;
			public const int milking_point_entrance_id_actions_recycler_view = 2131231439;
			public const int milking_point_events_separator_view = 2131231440;
			public const int milking_point_events_text_view = 2131231441;
			public const int milking_point_fab = 2131231442;
			public const int milking_point_header_background_view = 2131231443;
			public const int milking_point_header_cow_icon_image_view = 2131231444;
			public const int milking_point_header_cow_number_text_view = 2131231445;
			public const int milking_point_header_side_icon_background = 2131231446;
			public const int milking_point_header_side_icon_image_view = 2131231447;
			public const int milking_point_holder_main_background = 2131231448;
			public const int milking_point_holder_main_number_text_view = 2131231449;
			public const int milking_point_holder_main_pin_image_view = 2131231450;
			public const int milking_point_holder_main_position_text_view = 2131231451;
			public const int milking_point_holder_separator = 2131231452;
			public const int milking_point_manual_milking_recycler_view = 2131231453;
			public const int milking_point_menu_close_button = 2131231454;
			public const int milking_point_milking_with_alert_recycler_view = 2131231455;
			public const int milking_point_non_paired_add_image_view = 2131231456;
			public const int milking_point_non_paired_background = 2131231457;
			public const int milking_point_non_paired_number_text_view = 2131231458;
			public const int milking_point_prevent_milking_recycler_view = 2131231459;
			public const int milking_point_quicksort_background_view = 2131231460;
			public const int milking_point_quicksort_switch = 2131231461;
			public const int milking_point_quicksort_text_view = 2131231462;
			public const int milking_time = 2131231463;
			public const int milking_time_img = 2131231464;
			public const int mini = 2131231465;
			public const int mobile_version_layout = 2131231466;
			public const int monthView = 2131231467;
			public const int moreButton = 2131231468;
			public const int moreoptions = 2131231471;
			public const int more_actions_menu = 2131231469;
			public const int more_actions_sub_menu = 2131231470;
			public const int motion_base = 2131231472;
			public const int movieTimer = 2131231473;
			public const int mtrl_child_content_container = 2131231474;
			public const int mtrl_internal_children_alpha_tag = 2131231475;
			public const int multiply = 2131231476;
			public const int MvvmCrossTagId = 2131230735;
			public const int MvxBindingTagUnique = 2131230736;
			public const int natural = 2131231477;
			public const int navigation_header_container = 2131231478;
			public const int never = 2131231479;
			public const int newborn_condition_combobox = 2131231485;
			public const int newborn_group_combobox = 2131231486;
			public const int newborn_save = 2131231487;
			public const int newBorn_sex_combobox = 2131231480;
			public const int new_born_layout = 2131231481;
			public const int new_button = 2131231482;
			public const int new_sire_name = 2131240448;
			public const int new_sire_number = 2131240449;
			public const int new_sorting_task_image = 2131231483;
			public const int new_sorting_task_title = 2131231484;
			public const int next_week_btn = 2131236864;
			public const int nfc_button_separator = 2131231488;
			public const int nfc_tag_number_btn = 2131231489;
			public const int nobookmarklabel = 2131231491;
			public const int none = 2131231492;
			public const int normal = 2131231493;
			public const int note_control = 2131231494;
			public const int notification_background = 2131231495;
			public const int notification_main_column = 2131231496;
			public const int notification_main_column_container = 2131231497;
			public const int no_button = 2131231490;
			public const int NO_DEBUG = 2131230737;
			public const int numerical = 2131231498;
			public const int okbutton = 2131231499;
			public const int onDemand = 2131231500;
			public const int opacity = 2131231501;
			public const int opacitybutton = 2131231502;
			public const int opacityicon = 2131231503;
			public const int open_action_select = 2131231504;
			public const int open_setup_btn = 2131231505;
			public const int open_sire_btn = 2131231506;
			public const int outline = 2131231507;
			public const int outside = 2131231508;
			public const int ovalbutton = 2131231509;
			public const int packed = 2131231510;
			public const int pagecounttext = 2131231511;
			public const int pagenumberentry = 2131231513;
			public const int pagenumberGrid = 2131231512;
			public const int paragraph_text_view = 2131231514;
			public const int parallax = 2131231515;
			public const int parent = 2131231516;
			public const int parentPanel = 2131231517;
			public const int parentRelative = 2131231518;
			public const int parent_matrix = 2131231519;
			public const int passwordedit = 2131231521;
			public const int passwordEditText = 2131231520;
			public const int path = 2131231522;
			public const int pathRelative = 2131231523;
			public const int PdfViewer = 2131230738;
			public const int pens_groups_list = 2131231524;
			public const int percent = 2131231525;
			public const int percentage_pregnant_title = 2131231526;
			public const int pin = 2131231527;
			public const int pineapple = 2131231528;
			public const int placeholder_view = 2131231529;
			public const int polygonbutton = 2131231530;
			public const int position = 2131231531;
			public const int positive_action_tv = 2131231532;
			public const int postLayout = 2131231533;
			public const int pregnancy_date_picker = 2131231534;
			public const int pregnancy_spinner = 2131231535;
			public const int premium_info_text = 2131231536;
			public const int previous_week_btn = 2131236865;
			public const int print = 2131231537;
			public const int printbutton = 2131231538;
			public const int printgrid = 2131231539;
			public const int printtext = 2131231540;
			public const int progress = 2131231541;
			public const int progress_circular = 2131231542;
			public const int progress_horizontal = 2131231543;
			public const int question = 2131231544;
			public const int quicksort_select_yard = 2131231545;
			public const int radio = 2131231546;
			public const int rangeControl = 2131231547;
			public const int ratio = 2131231548;
			public const int rd_party_layout = 2131231549;
			public const int rectangle = 2131231550;
			public const int rectanglebutton = 2131231551;
			public const int rectangles = 2131231552;
			public const int redo = 2131231553;
			public const int redobutton = 2131231554;
			public const int redogrid = 2131231555;
			public const int redotext = 2131231556;
			public const int registration_number_txt = 2131231557;
			public const int registration_number_txt_value = 2131231558;
			public const int relativeLayout1 = 2131231559;
			public const int removeTag_date_picker = 2131231560;
			public const int remove_eid_number_btn = 2131231561;
			public const int remove_registration_number_btn = 2131231562;
			public const int remove_tag_number_btn = 2131231563;
			public const int repeats_every_shift_checkbox = 2131231564;
			public const int repeats_every_shift_text = 2131231565;
			public const int replaceTag_tagType_combo = 2131231566;
			public const int replaceTag_tagType_label = 2131231567;
			public const int reports_action_list = 2131231593;
			public const int reports_browser_group_list = 2131231594;
			public const int reports_browser_rows_list = 2131231595;
			public const int reports_browser_scrollView = 2131231596;
			public const int reports_grid = 2131231597;
			public const int reports_list = 2131231598;
			public const int report_action_image = 2131231568;
			public const int report_action_main_layout = 2131231569;
			public const int report_action_separator = 2131231570;
			public const int report_badge_placeholder = 2131231571;
			public const int report_badge_title = 2131231572;
			public const int report_browser_favorite_layout = 2131231573;
			public const int report_browser_row_action_Layout = 2131231574;
			public const int Report_browser_swipe_row_layout = 2131230739;
			public const int report_cell_imageView = 2131231575;
			public const int report_cell_keyTextView = 2131231576;
			public const int report_cell_seperator = 2131231577;
			public const int report_cell_valueTextView = 2131231578;
			public const int report_cow_icon = 2131231579;
			public const int report_details_layout = 2131231580;
			public const int report_favorite_image = 2131231581;
			public const int report_group_title = 2131231582;
			public const int report_icon_land = 2131231583;
			public const int report_lactation_image = 2131231584;
			public const int report_list = 2131231585;
			public const int report_name = 2131231586;
			public const int report_pen_title = 2131231587;
			public const int report_rowItem_title = 2131231588;
			public const int report_row_action_Layout = 2131231589;
			public const int report_row_main_layout = 2131231590;
			public const int report_toolbar = 2131231591;
			public const int report_value = 2131231592;
			public const int resources_pager = 2131231599;
			public const int restart = 2131231600;
			public const int result_count = 2131231601;
			public const int resume_button = 2131231602;
			public const int reverse = 2131231603;
			public const int reverseSawtooth = 2131231604;
			public const int Right = 2131230740;
			public const int right = 2131231605;
			public const int rightContainer = 2131231606;
			public const int rightImage = 2131231607;
			public const int rightText = 2131231608;
			public const int right_arrow_img = 2131231609;
			public const int right_icon = 2131231610;
			public const int right_icon_toolbar = 2131231611;
			public const int right_side = 2131231612;
			public const int rollingBall = 2131231613;
			public const int root = 2131231614;
			public const int rootLayout = 2131231615;
			public const int root_vg = 2131231616;
			public const int row_count_text = 2131231617;
			public const int savebutton = 2131231623;
			public const int savegrid = 2131231624;
			public const int savetext = 2131231625;
			public const int saveundoredo = 2131231626;
			public const int save_btn = 2131231618;
			public const int save_image_matrix = 2131231619;
			public const int save_non_transition_alpha = 2131231620;
			public const int save_scale_type = 2131231621;
			public const int save_setup_btn = 2131231622;
			public const int sawtooth = 2131231627;
			public const int schedule_Layout = 2131231628;
			public const int screen = 2131231629;
			public const int scroll = 2131231630;
			public const int scrollable = 2131231635;
			public const int scrollIndicatorDown = 2131231631;
			public const int scrollIndicatorUp = 2131231632;
			public const int scrollView = 2131231633;
			public const int scroll_view = 2131231634;
			public const int seanse_time_version_layout = 2131231636;
			public const int search = 2131231637;
			public const int searchButton = 2131231638;
			public const int searchcount = 2131231660;
			public const int searchcustom = 2131231661;
			public const int searchGrid = 2131231639;
			public const int searchinstance = 2131231662;
			public const int searchnextbutton = 2131231663;
			public const int searchpreviousbutton = 2131231664;
			public const int search_back_button = 2131231640;
			public const int search_badge = 2131231641;
			public const int search_bar = 2131231642;
			public const int search_button = 2131231643;
			public const int search_close_btn = 2131231644;
			public const int search_control = 2131231645;
			public const int search_edit_frame = 2131231646;
			public const int search_go_btn = 2131231647;
			public const int search_input_text_view = 2131231648;
			public const int search_item_separator = 2131231649;
			public const int search_item_shade = 2131231650;
			public const int search_mag_icon = 2131231651;
			public const int search_plate = 2131231652;
			public const int search_recycler_view = 2131231653;
			public const int search_search_button = 2131231654;
			public const int search_separator_view = 2131231655;
			public const int search_src_text = 2131231656;
			public const int search_view_item_template_name_text_view = 2131231657;
			public const int search_view_item_template_separator = 2131231658;
			public const int search_voice_btn = 2131231659;
			public const int secondary_menu_child_item_icon_image_view = 2131231666;
			public const int secondary_menu_child_item_separator_view = 2131231667;
			public const int secondary_menu_parent_item_icon_image_view = 2131231668;
			public const int secondary_menu_parent_item_is_expanded_image_view = 2131231669;
			public const int secondary_menu_parent_item_separator_view = 2131231670;
			public const int secondary_menu_view_list = 2131231671;
			public const int second_separator_view = 2131231665;
			public const int seekbar = 2131231672;
			public const int segmentFourteen = 2131231673;
			public const int segmentSeven = 2131231674;
			public const int segmentSixteen = 2131231675;
			public const int selectcolorandthickness = 2131231677;
			public const int selected = 2131231678;
			public const int selected_shift_text = 2131231679;
			public const int select_dialog_listview = 2131231676;
			public const int separator = 2131231680;
			public const int separator_line = 2131231681;
			public const int separator_term_condition_view = 2131231682;
			public const int separator_view = 2131231683;
			public const int separetor = 2131231684;
			public const int sepatator = 2131231685;
			public const int seriesLayout = 2131231686;
			public const int series_setup_list = 2131231687;
			public const int settings_mainLayout = 2131231690;
			public const int settings_toolbar = 2131231691;
			public const int setting_secondary_title = 2131231688;
			public const int setting_title = 2131231689;
			public const int setup_check_box = 2131231692;
			public const int setup_item_image = 2131231693;
			public const int setup_item_title = 2131231694;
			public const int sevensegment = 2131231695;
			public const int sfLinearGauge = 2131231696;
			public const int sfprogressbar_progress = 2131231697;
			public const int sfprogressbar_secondary_progress = 2131231698;
			public const int sfprogressbar_track = 2131231699;
			public const int shape = 2131231700;
			public const int shapebutton = 2131231701;
			public const int share_report = 2131231702;
			public const int SHIFT = 2131230741;
			public const int shift_milk_details_calculated_marker_landscape = 2131231703;
			public const int shift_milk_details_calculated_marker_portrait = 2131231704;
			public const int shift_milk_details_calculated_title_landscape = 2131231705;
			public const int shift_milk_details_calculated_title_portrait = 2131231706;
			public const int shift_milk_details_layout_landscape = 2131231707;
			public const int shift_milk_details_layout_portrait = 2131231708;
			public const int shift_milk_details_manual_marker_landscape = 2131231709;
			public const int shift_milk_details_manual_marker_portrait = 2131231710;
			public const int shift_milk_details_manual_title_landscape = 2131231711;
			public const int shift_milk_details_manual_title_portrait = 2131231712;
			public const int shift_milk_details_separator_landscape = 2131231713;
			public const int shift_milk_details_separator_portrait = 2131231714;
			public const int shift_title = 2131231715;
			public const int shortcut = 2131231717;
			public const int shortText = 2131231716;
			public const int showCustom = 2131231718;
			public const int showHome = 2131231719;
			public const int showTitle = 2131231720;
			public const int SHOW_ALL = 2131230742;
			public const int SHOW_PATH = 2131230743;
			public const int SHOW_PROGRESS = 2131230744;
			public const int signatureButton = 2131231721;
			public const int signatureLabel = 2131231722;
			public const int signaturePadContainer = 2131231723;
			public const int signatureviewlayout = 2131231724;
			public const int sin = 2131231725;
			public const int singleCircle = 2131231726;
			public const int singlepagebutton = 2131231727;
			public const int singlepagegrid = 2131231728;
			public const int singlepagetext = 2131231729;
			public const int sire_list = 2131231730;
			public const int sire_menu = 2131231731;
			public const int sixteensegment = 2131231732;
			public const int slicedCircle = 2131231733;
			public const int slider_duration = 2131231734;
			public const int smallLabel = 2131231735;
			public const int snackbar_action = 2131231736;
			public const int snackbar_text = 2131231737;
			public const int snap = 2131231738;
			public const int snapMargins = 2131231739;
			public const int software = 2131231740;
			public const int sortingtask_date_label = 2131231766;
			public const int sortingtask_date_picker = 2131231767;
			public const int sortingtask_report_combo = 2131231768;
			public const int sortingtask_report_filter_checkbox = 2131231769;
			public const int sortingtask_shift_combo = 2131231770;
			public const int sortingtask_shift_label = 2131231771;
			public const int sortingtask_sortby_label = 2131231772;
			public const int sortingtask_type_combo = 2131231773;
			public const int sorting_animal_autocomplete = 2131231745;
			public const int sorting_comment = 2131231746;
			public const int sorting_comment_label = 2131231747;
			public const int sorting_comment_txt = 2131231748;
			public const int sorting_days_of_week_grid = 2131231749;
			public const int sorting_group_autocomplete = 2131236866;
			public const int sorting_pen_combo = 2131231750;
			public const int sorting_reason_image = 2131231751;
			public const int sorting_reason_title = 2131231752;
			public const int sorting_repeats_every_checkbox = 2131231753;
			public const int sorting_repeats_every_shifts_grid = 2131231754;
			public const int sorting_repeats_every_weeks_combo = 2131231755;
			public const int sorting_repeats_for_checkbox = 2131231756;
			public const int sorting_repeats_for_days_combo = 2131231757;
			public const int sorting_report_animal = 2131236869;
			public const int sorting_report_header_layout = 2131231758;
			public const int sorting_report_list = 2131231759;
			public const int sorting_report_toolbar = 2131231760;
			public const int sorting_scroll = 2131231761;
			public const int sorting_shifts_list = 2131236870;
			public const int sorting_task_animals = 2131231762;
			public const int sorting_task_animal_items = 2131236867;
			public const int sorting_task_day_of_week_checkbox = 2131231763;
			public const int sorting_task_day_of_week_text = 2131231764;
			public const int sorting_task_group_items = 2131236868;
			public const int sorting_task_subtitle = 2131231765;
			public const int sorting_view_by_list = 2131236871;
			public const int sort_button = 2131231741;
			public const int sort_filter_resote_view = 2131231742;
			public const int sort_icon = 2131231743;
			public const int sort_icon_mode = 2131231744;
			public const int spacer = 2131231774;
			public const int spinnerLedDiscover = 2131231775;
			public const int spinnerReportItems = 2131231776;
			public const int spinner_caption = 2131231777;
			public const int spinner_dropItem_layout = 2131231778;
			public const int spinner_environment = 2131231779;
			public const int spinner_farmMode = 2131231780;
			public const int spinner_item = 2131231781;
			public const int spinner_verbosityLevel = 2131231782;
			public const int spline = 2131231783;
			public const int split_action_bar = 2131231784;
			public const int spread = 2131231785;
			public const int spread_inside = 2131231786;
			public const int square = 2131231787;
			public const int src_atop = 2131231788;
			public const int src_in = 2131231789;
			public const int src_over = 2131231790;
			public const int standard = 2131231791;
			public const int start = 2131231792;
			public const int startDate = 2131231793;
			public const int startHorizontal = 2131231794;
			public const int startsWith = 2131231799;
			public const int startsWithCaseSensitive = 2131231800;
			public const int startVertical = 2131231795;
			public const int start_free_trial_layout = 2131231796;
			public const int start_text = 2131231797;
			public const int start_time = 2131231798;
			public const int staticLayout = 2131231801;
			public const int staticPostLayout = 2131231802;
			public const int status_bar_latest_event_content = 2131231803;
			public const int status_placeholder = 2131231804;
			public const int stop = 2131231805;
			public const int Stop_evet_button = 2131230746;
			public const int stretch = 2131231806;
			public const int strikethrough = 2131231807;
			public const int strikoutbutton = 2131231808;
			public const int stripLinesLayout = 2131231809;
			public const int submenuarrow = 2131231810;
			public const int submit_area = 2131231811;
			public const int suggest = 2131231812;
			public const int suggestAppend = 2131231813;
			public const int suspend_message_layout = 2131231814;
			public const int swipeList = 2131231815;
			public const int swipe_details_layout = 2131231816;
			public const int swipe_refresh_layout = 2131231817;
			public const int SYM = 2131230745;
			public const int tabMode = 2131231818;
			public const int tabs_layout = 2131231820;
			public const int tabTitleIcon = 2131231819;
			public const int tag_number_autocomplete = 2131231821;
			public const int tag_number_txt = 2131231822;
			public const int tag_transition_group = 2131231823;
			public const int tag_unhandled_key_event_manager = 2131231824;
			public const int tag_unhandled_key_listeners = 2131231825;
			public const int technicalIndicatorLayout = 2131231826;
			public const int term_condition_layout = 2131231827;
			public const int text = 2131231828;
			public const int text2 = 2131231829;
			public const int textannotation = 2131231842;
			public const int textannotationScroll = 2131231843;
			public const int textannotbutton = 2131231844;
			public const int textinput_counter = 2131231845;
			public const int textinput_error = 2131231846;
			public const int textinput_helper_text = 2131231847;
			public const int textSpacerNoButtons = 2131231830;
			public const int textSpacerNoTitle = 2131231831;
			public const int textStart = 2131231832;
			public const int textView = 2131231833;
			public const int textViewDate = 2131231834;
			public const int TextViewDays = 2131230747;
			public const int textViewDiscover = 2131231835;
			public const int TextViewGroups = 2131230748;
			public const int TextViewHours = 2131230749;
			public const int textViewLedReason = 2131231836;
			public const int textViewLedRepeatEvery = 2131231837;
			public const int TextViewName = 2131230750;
			public const int textViewTime = 2131231838;
			public const int text_duration = 2131231839;
			public const int text_input_password_toggle = 2131231840;
			public const int text_layout = 2131231841;
			public const int thicklinefifthcell = 2131231848;
			public const int thicklinefirstcell = 2131231849;
			public const int thicklinefourthcell = 2131231850;
			public const int thicklinesecondcell = 2131231851;
			public const int thicklinethirdcell = 2131231852;
			public const int thicknessbutton = 2131231853;
			public const int third_party_ingo_layout = 2131231854;
			public const int thumbLayout = 2131231855;
			public const int time = 2131231856;
			public const int TimeOnly = 2131230751;
			public const int title = 2131231857;
			public const int titleDividerNoCustom = 2131231858;
			public const int titleIcon = 2131231859;
			public const int titleLayout = 2131231860;
			public const int titleView = 2131231861;
			public const int title_layout = 2131231862;
			public const int title_template = 2131231863;
			public const int title_text_view = 2131231864;
			public const int title_tv = 2131231865;
			public const int toastImage = 2131231866;
			public const int toastText = 2131231867;
			public const int toggle = 2131231868;
			public const int ToggleButtonIsActive = 2131230752;
			public const int token = 2131231869;
			public const int tomatoSpectrum = 2131231870;
			public const int toolbar = 2131231871;
			public const int toolbar_landscpe_layout = 2131231872;
			public const int toolbar_layout = 2131231873;
			public const int toolbar_main_layout = 2131231874;
			public const int top = 2131231875;
			public const int topBar = 2131231876;
			public const int topLayout = 2131231877;
			public const int topLeft = 2131231878;
			public const int topPanel = 2131231879;
			public const int toptoolbar = 2131231881;
			public const int top_labels = 2131231880;
			public const int total_count = 2131231882;
			public const int total_title = 2131231883;
			public const int touch_outside = 2131231884;
			public const int transitionToEnd = 2131231885;
			public const int transitionToStart = 2131231886;
			public const int transition_current_scene = 2131231887;
			public const int transition_layout_save = 2131231888;
			public const int transition_position = 2131231889;
			public const int transition_scene_layoutid_cache = 2131231890;
			public const int transition_transform = 2131231891;
			public const int trial_plan_layout = 2131231892;
			public const int triangle = 2131231893;
			public const int triangleDraw = 2131231894;
			public const int turn_led_off_image = 2131231895;
			public const int txtDisplay = 2131231896;
			public const int txtview1 = 2131231925;
			public const int txt_bloat = 2131231899;
			public const int txt_Condition = 2131231897;
			public const int txt_Condition_value = 2131231898;
			public const int txt_consistancy = 2131231900;
			public const int txt_cowId = 2131231901;
			public const int txt_display_date = 2131231904;
			public const int txt_display_date_view = 2131231905;
			public const int txt_display_Time = 2131231902;
			public const int txt_display_Time_view = 2131231903;
			public const int txt_farmId = 2131231906;
			public const int txt_farm_name = 2131231907;
			public const int txt_group_name = 2131231908;
			public const int txt_group_number = 2131231909;
			public const int txt_heat_index = 2131231910;
			public const int txt_id = 2131231911;
			public const int txt_id_value = 2131231912;
			public const int txt_lactation = 2131231913;
			public const int txt_last_days_consistency = 2131231914;
			public const int txt_last_days_rumination = 2131231915;
			public const int txt_networkCheckWifi = 2131231916;
			public const int txt_networkConnection = 2131231917;
			public const int txt_password = 2131231918;
			public const int txt_rumination = 2131231919;
			public const int txt_suspended = 2131231920;
			public const int txt_title = 2131231921;
			public const int txt_userName = 2131231922;
			public const int txt_validationMessage = 2131231923;
			public const int txt_weight = 2131231924;
			public const int @unchecked = 2131231926;
			public const int underline = 2131231927;
			public const int underlinebutton = 2131231928;
			public const int undo = 2131231929;
			public const int undobutton = 2131231930;
			public const int undogrid = 2131231931;
			public const int undotext = 2131231932;
			public const int uniform = 2131231933;
			public const int unlabeled = 2131231934;
			public const int unsort_end_date_picker = 2131231935;
			public const int unsort_start_date_picker = 2131231936;
			public const int up = 2131231937;
			public const int useLogo = 2131231938;
			public const int userNameEditText = 2131231939;
			public const int username_info_layout = 2131231941;
			public const int user_layout = 2131231940;
			public const int validationErrorContainer = 2131231942;
			public const int validationErrorImage = 2131231943;
			public const int validationErrorTextView = 2131231944;
			public const int validation_farmId = 2131231945;
			public const int validation_password = 2131231946;
			public const int validation_userName = 2131231947;
			public const int value_container = 2131231948;
			public const int vertical = 2131231949;
			public const int view1 = 2131231950;
			public const int viewmodeButton = 2131231952;
			public const int viewmodeoptions = 2131231953;
			public const int view_offset_helper = 2131231951;
			public const int visible = 2131231954;
			public const int weaning_comobox = 2131231955;
			public const int weaning_date_picker = 2131231956;
			public const int webView = 2131231957;
			public const int weekView = 2131231958;
			public const int weightning_date_picker = 2131231959;
			public const int wide = 2131231960;
			public const int withText = 2131231961;
			public const int workingList_pager = 2131231963;
			public const int working_list_beeps_checkbox = 2131231964;
			public const int working_list_beeps_grid = 2131231965;
			public const int working_list_list = 2131231966;
			public const int working_list_name = 2131231967;
			public const int workWeekView = 2131231962;
			public const int wrap = 2131231968;
			public const int wrap_content = 2131231969;
			public const int yes_button = 2131231970;
			public const int zoomingTarget = 2131231971;

			// aapt resource value: 0x7F0804E4
			public const int abortionComboBox = 2131231972;

			// aapt resource value: 0x7F0804E5
			public const int action_quick_sort = 2131231973;

			// aapt resource value: 0x7F0804E6
			public const int action_swipe_layout = 2131231974;

			// aapt resource value: 0x7F0804E7
			public const int actionbar_more = 2131231975;

			// aapt resource value: 0x7F0804E8
			public const int actionbar_quick_sort = 2131231976;

			// aapt resource value: 0x7F0804E9
			public const int actionbar_sort = 2131231977;

			// aapt resource value: 0x7F0804EA
			public const int add_animals_dialog_apply_button = 2131231978;

			// aapt resource value: 0x7F0804EB
			public const int add_animals_dialog_cancel_button = 2131231979;

			// aapt resource value: 0x7F0804EC
			public const int add_cow_input_acs_group = 2131231980;

			// aapt resource value: 0x7F0804ED
			public const int add_cow_input_cacte_renrevel_tag_number = 2131231981;

			// aapt resource value: 0x7F0804EE
			public const int add_cow_input_ctdtpc_birth_date = 2131231982;

			// aapt resource value: 0x7F0804EF
			public const int add_cow_input_et_lactation = 2131231983;

			// aapt resource value: 0x7F0804F0
			public const int add_cow_input_et_name = 2131231984;

			// aapt resource value: 0x7F0804F1
			public const int add_cow_stage1_test_etbox_access_nfc_device = 2131231985;

			// aapt resource value: 0x7F0804F2
			public const int add_cow_stage2_ctdtpc_calving_date = 2131231986;

			// aapt resource value: 0x7F0804F3
			public const int add_cow_stage2_giv_nfc = 2131231987;

			// aapt resource value: 0x7F0804F4
			public const int add_group_input_et_group_name = 2131231988;

			// aapt resource value: 0x7F0804F5
			public const int add_group_input_et_num_of_group = 2131231989;

			// aapt resource value: 0x7F0804F6
			public const int add_report_dialog_apply_button = 2131231990;

			// aapt resource value: 0x7F0804F7
			public const int add_report_dialog_cancel_button = 2131231991;

			// aapt resource value: 0x7F0804F8
			public const int addAnimalActionScrollView = 2131231992;

			// aapt resource value: 0x7F0804F9
			public const int addIcon = 2131231993;

			// aapt resource value: 0x7F0804FA
			public const int ainLayout = 2131231994;

			// aapt resource value: 0x7F0804FB
			public const int applicationPlanLayout = 2131231995;

			// aapt resource value: 0x7F0804FC
			public const int badge_text = 2131231996;

			// aapt resource value: 0x7F0804FD
			public const int bluetoothIcon = 2131231997;

			// aapt resource value: 0x7F0804FE
			public const int bottom_tab_control = 2131231998;

			// aapt resource value: 0x7F0804FF
			public const int btn_action_close_layout = 2131231999;

			// aapt resource value: 0x7F080500
			public const int btnsLayout = 2131232000;

			// aapt resource value: 0x7F080501
			public const int canvas = 2131232001;

			// aapt resource value: 0x7F080502
			public const int CardFragmentLayout = 2131232002;

			// aapt resource value: 0x7F080503
			public const int CardPlaceholder = 2131232003;

			// aapt resource value: 0x7F080504
			public const int CardToolbar = 2131232004;

			// aapt resource value: 0x7F080505
			public const int chartConsistencyLayout = 2131232005;

			// aapt resource value: 0x7F080506
			public const int chartLayout = 2131232006;

			// aapt resource value: 0x7F080507
			public const int chartPanel = 2131232007;

			// aapt resource value: 0x7F080508
			public const int chartPanelLayout = 2131232008;

			// aapt resource value: 0x7F080509
			public const int chkLoglevel = 2131232009;

			// aapt resource value: 0x7F08050A
			public const int chkProxyUrl = 2131232010;

			// aapt resource value: 0x7F08050B
			public const int content_main = 2131232011;

			// aapt resource value: 0x7F08050C
			public const int contentFrame = 2131232012;

			// aapt resource value: 0x7F08050D
			public const int control_action_row_place_holder = 2131232013;

			// aapt resource value: 0x7F08050E
			public const int cow_chart_view_pager = 2131232014;

			// aapt resource value: 0x7F08050F
			public const int cow_list_view = 2131232015;

			// aapt resource value: 0x7F080510
			public const int custAutoCompleteTagSerialNumber = 2131232016;

			// aapt resource value: 0x7F080511
			public const int delete_list_dialog_no_button = 2131232017;

			// aapt resource value: 0x7F080512
			public const int delete_list_dialog_yes_button = 2131232018;

			// aapt resource value: 0x7F080513
			public const int descriptionAutoComplete = 2131232019;

			// aapt resource value: 0x7F080514
			public const int devViewPager = 2131232020;

			// aapt resource value: 0x7F080515
			public const int DialogError_ivClose = 2131232021;

			// aapt resource value: 0x7F080516
			public const int DialogError_LeftImage = 2131232022;

			// aapt resource value: 0x7F080517
			public const int DialogError_tvBody = 2131232023;

			// aapt resource value: 0x7F080518
			public const int DialogError_tvBoldBody = 2131232024;

			// aapt resource value: 0x7F080519
			public const int DialogError_tvTitle = 2131232025;

			public const int dialog_tester_list = 2131244544;

			// aapt resource value: 0x7F08051A
			public const int directIpSettingsIcon = 2131232026;

			// aapt resource value: 0x7F08051B
			public const int divider = 2131232027;

			// aapt resource value: 0x7F08051C
			public const int divider_top = 2131232028;

			// aapt resource value: 0x7F08051D
			public const int drawerLayout = 2131232029;

			// aapt resource value: 0x7F08051E
			public const int dropdown_animal_search_box = 2131232030;

			// aapt resource value: 0x7F08051F
			public const int exportDetails_pager = 2131232031;

			// aapt resource value: 0x7F080520
			public const int favoriteTextView = 2131232032;

			// aapt resource value: 0x7F080521
			public const int filter = 2131232033;

			// aapt resource value: 0x7F080522
			public const int filter_date_end_ctrl = 2131232034;

			// aapt resource value: 0x7F080523
			public const int filter_date_start_ctrl = 2131232035;

			// aapt resource value: 0x7F080524
			public const int FilterDailog_btnApply = 2131232036;

			// aapt resource value: 0x7F080525
			public const int FilterDailog_btnCancel = 2131232037;

			// aapt resource value: 0x7F080526
			public const int filterLoad = 2131232038;

			// aapt resource value: 0x7F080527
			public const int FlyoutView_BtnCancel = 2131232039;

			// aapt resource value: 0x7F080528
			public const int FlyoutView_BtnConfirm = 2131232040;

			// aapt resource value: 0x7F080529
			public const int FlyoutView_IvIcon = 2131232041;

			// aapt resource value: 0x7F08052A
			public const int FlyoutView_TvDescription = 2131232042;

			// aapt resource value: 0x7F08052B
			public const int FlyoutView_TvHeader = 2131232043;

			// aapt resource value: 0x7F08052C
			public const int fragment_confirmation_close_btn = 2131232044;

			// aapt resource value: 0x7F08052D
			public const int fragment_confirmation_close_icon = 2131232045;

			// aapt resource value: 0x7F08052E
			public const int fragment_container_menu = 2131232046;

			// aapt resource value: 0x7F08052F
			public const int header_cancel_image = 2131232047;

			// aapt resource value: 0x7F080530
			public const int ic_cancel = 2131232048;

			// aapt resource value: 0x7F080531
			public const int imageFavorite = 2131232049;

			// aapt resource value: 0x7F080532
			public const int imageList = 2131232050;

			// aapt resource value: 0x7F080533
			public const int imgLogo = 2131232051;

			// aapt resource value: 0x7F080534
			public const int ip_address_host_part_two_edit_text = 2131232052;

			// aapt resource value: 0x7F080535
			public const int ip_address_network_part_one_edit_text = 2131232053;

			// aapt resource value: 0x7F080536
			public const int item_pic = 2131232054;

			// aapt resource value: 0x7F080537
			public const int item_text = 2131232055;

			// aapt resource value: 0x7F080538
			public const int keyText = 2131232056;

			// aapt resource value: 0x7F080539
			public const int kpiControl_extendImage = 2131232057;

			// aapt resource value: 0x7F08053A
			public const int kpiControl_sfLinearGauge = 2131232058;

			// aapt resource value: 0x7F08053B
			public const int kpiList_recyclerView = 2131232059;

			// aapt resource value: 0x7F08053C
			public const int legendLandscapeLayout = 2131232060;

			// aapt resource value: 0x7F08053D
			public const int legendPortraitLayout = 2131232061;

			// aapt resource value: 0x7F08053E
			public const int linear_gauge = 2131232062;

			// aapt resource value: 0x7F08053F
			public const int loginBtn = 2131232063;

			// aapt resource value: 0x7F080540
			public const int main_content = 2131232064;

			// aapt resource value: 0x7F080541
			public const int main_contentView = 2131232065;

			// aapt resource value: 0x7F080542
			public const int main_frame = 2131232066;

			// aapt resource value: 0x7F080543
			public const int MainLayout = 2131232067;

			// aapt resource value: 0x7F080544
			public const int manageSires = 2131232068;

			// aapt resource value: 0x7F080545
			public const int middleSidePanelContainer = 2131232069;

			// aapt resource value: 0x7F080546
			public const int milking_point_pait_input_acte_cow_id = 2131232070;

			// aapt resource value: 0x7F080547
			public const int milkingmenu_list = 2131232071;

			// aapt resource value: 0x7F080548
			public const int moreAction = 2131232072;

			// aapt resource value: 0x7F080549
			public const int moreActions = 2131232073;

			// aapt resource value: 0x7F08054A
			public const int morevert_white_24dp = 2131232074;

			// aapt resource value: 0x7F08054B
			public const int multiple_ranges_gauge = 2131232075;

			// aapt resource value: 0x7F08054C
			public const int my_toast_image = 2131232076;

			// aapt resource value: 0x7F08054D
			public const int mywebview = 2131232077;

			// aapt resource value: 0x7F08054E
			public const int newActionStartDateTimeControl = 2131232078;

			// aapt resource value: 0x7F08054F
			public const int NewtWorkErrorView_CheckWifi = 2131232079;

			// aapt resource value: 0x7F080550
			public const int NewtWorkErrorView_NoInternet = 2131232080;

			// aapt resource value: 0x7F080551
			public const int NfcGifImage = 2131232081;

			// aapt resource value: 0x7F080552
			public const int not_paired_points_recycler = 2131232082;

			// aapt resource value: 0x7F080553
			public const int pager = 2131232083;

			// aapt resource value: 0x7F080554
			public const int paired_points_recycler = 2131232084;

			// aapt resource value: 0x7F080555
			public const int pdfViewer = 2131232085;

			// aapt resource value: 0x7F080556
			public const int placeholderImg = 2131232086;

			// aapt resource value: 0x7F080557
			public const int quickSort = 2131232087;

			// aapt resource value: 0x7F080558
			public const int quicksort_animals_autoCompleteTextView = 2131232088;

			// aapt resource value: 0x7F080559
			public const int repeatesForCheckBox = 2131232089;

			// aapt resource value: 0x7F08055A
			public const int repLists_fba = 2131232090;

			// aapt resource value: 0x7F08055B
			public const int repLists_mask_icon = 2131232091;

			// aapt resource value: 0x7F08055C
			public const int report_action_layout = 2131232092;

			// aapt resource value: 0x7F08055D
			public const int report_list_container = 2131232093;

			// aapt resource value: 0x7F08055E
			public const int reportDetailsLayout = 2131232094;

			// aapt resource value: 0x7F08055F
			public const int Reports_MvxRecyclerView = 2131232095;

			// aapt resource value: 0x7F080560
			public const int repTopNavbar_toolbar = 2131232096;

			// aapt resource value: 0x7F080561
			public const int repTrays_viewPager = 2131232097;

			// aapt resource value: 0x7F080562
			public const int rightmenu_delete = 2131232098;

			// aapt resource value: 0x7F080563
			public const int rightmenu_edit = 2131232099;

			// aapt resource value: 0x7F080564
			public const int scc_mainLayout = 2131232100;

			// aapt resource value: 0x7F080565
			public const int scc_refreshview = 2131232101;

			// aapt resource value: 0x7F080566
			public const int scc_sortControl = 2131232102;

			// aapt resource value: 0x7F080567
			public const int settings = 2131232103;

			// aapt resource value: 0x7F080568
			public const int startDateTimeControl = 2131232104;

			// aapt resource value: 0x7F080569
			public const int StartDateTimePickerControl = 2131232105;

			// aapt resource value: 0x7F08056A
			public const int swipeContainer = 2131232106;

			// aapt resource value: 0x7F08056B
			public const int swipeLayout = 2131232107;

			// aapt resource value: 0x7F08056C
			public const int tabItemDetails = 2131232108;

			// aapt resource value: 0x7F08056D
			public const int tabItemEvents = 2131232109;

			// aapt resource value: 0x7F08056E
			public const int tabItemGraph = 2131232110;

			// aapt resource value: 0x7F08056F
			public const int thirdPartyLayout = 2131232111;

			// aapt resource value: 0x7F080570
			public const int txtCondition = 2131232112;

			// aapt resource value: 0x7F080571
			public const int txtFarmId = 2131232113;

			// aapt resource value: 0x7F080572
			public const int txtId = 2131232114;

			// aapt resource value: 0x7F080573
			public const int txtPassword = 2131232115;

			// aapt resource value: 0x7F080574
			public const int txtSuspended = 2131232116;

			// aapt resource value: 0x7F080575
			public const int txtUserName = 2131232117;

			// aapt resource value: 0x7F080576
			public const int union_fab = 2131232118;

			// aapt resource value: 0x7F080577
			public const int userLayout = 2131232119;

			// aapt resource value: 0x7F080578
			public const int validation_error_container = 2131232120;

			// aapt resource value: 0x7F080579
			public const int validationFarmId = 2131232121;

			// aapt resource value: 0x7F08057A
			public const int validationPassword = 2131232122;

			// aapt resource value: 0x7F08057B
			public const int validationUserName = 2131232123;

			// aapt resource value: 0x7F08057C
			public const int valueImage = 2131232124;

			// aapt resource value: 0x7F08057D
			public const int valueText = 2131232125;

			// aapt resource value: 0x7F08057E
			public const int view_pager = 2131232126;

			// aapt resource value: 0x7F08057F
			public const int viewpager = 2131232127;

			// aapt resource value: 0x7F080580
			public const int weaningComobox = 2131232128;

			// aapt resource value: 0x7F080581
			public const int YesNoDialog_BtnNo = 2131232129;

			// aapt resource value: 0x7F080582
			public const int YesNoDialog_BtnYes = 2131232130;

			// aapt resource value: 0x7F080583
			public const int YesNoDialog_IvCancel = 2131232131;

			static Id()
			{
				global::Android.Runtime.ResourceIdManager.UpdateIdValues();
			}

			private Id()
			{
			}
		}

		public partial class Integer
		{

			public const int abc_config_activityDefaultDur = 2131296256;

			public const int abc_config_activityShortDur = 2131296257;

			public const int app_bar_elevation_anim_duration = 2131296258;

			public const int bottom_sheet_slide_duration = 2131296259;

			public const int cancel_button_image_alpha = 2131296260;

			public const int config_tooltipAnimTime = 2131296261;

			public const int default_circle_indicator_orientation = 2131296262;

			public const int design_snackbar_text_max_lines = 2131296263;

			public const int design_tab_indicator_anim_duration_ms = 2131296264;

			public const int google_play_services_version = 2131296265;

			public const int hide_password_duration = 2131296266;

			public const int mtrl_btn_anim_delay_ms = 2131296267;

			public const int mtrl_btn_anim_duration_ms = 2131296268;

			public const int mtrl_chip_anim_duration = 2131296269;

			public const int mtrl_tab_indicator_anim_duration_ms = 2131296270;

			public const int show_password_duration = 2131296271;

			public const int status_bar_notification_info_maxnum = 2131296272;

			static Integer()
			{
				global::Android.Runtime.ResourceIdManager.UpdateIdValues();
			}

			private Integer()
			{
			}
		}

		public partial class Interpolator
		{

			public const int mtrl_fast_out_linear_in = 2131361792;

			public const int mtrl_fast_out_slow_in = 2131361793;

			public const int mtrl_linear = 2131361794;

			public const int mtrl_linear_out_slow_in = 2131361795;

			static Interpolator()
			{
				global::Android.Runtime.ResourceIdManager.UpdateIdValues();
			}

			private Interpolator()
			{
			}
		}

		public partial class Layout
		{

			public const int abc_action_bar_title_item = 2131427328;

			public const int abc_action_bar_up_container = 2131427329;

			public const int abc_action_menu_item_layout = 2131427330;

			public const int abc_action_menu_layout = 2131427331;

			public const int abc_action_mode_bar = 2131427332;

			public const int abc_action_mode_close_item_material = 2131427333;

			public const int abc_activity_chooser_view = 2131427334;

			public const int abc_activity_chooser_view_list_item = 2131427335;

			public const int abc_alert_dialog_button_bar_material = 2131427336;

			public const int abc_alert_dialog_material = 2131427337;

			public const int abc_alert_dialog_title_material = 2131427338;

			public const int abc_cascading_menu_item_layout = 2131427339;

			public const int abc_dialog_title_material = 2131427340;

			public const int abc_expanded_menu_layout = 2131427341;

			public const int abc_list_menu_item_checkbox = 2131427342;

			public const int abc_list_menu_item_icon = 2131427343;

			public const int abc_list_menu_item_layout = 2131427344;

			public const int abc_list_menu_item_radio = 2131427345;

			public const int abc_popup_menu_header_item_layout = 2131427346;

			public const int abc_popup_menu_item_layout = 2131427347;

			public const int abc_screen_content_include = 2131427348;

			public const int abc_screen_simple = 2131427349;

			public const int abc_screen_simple_overlay_action_mode = 2131427350;

			public const int abc_screen_toolbar = 2131427351;

			public const int abc_search_dropdown_item_icons_2line = 2131427352;

			public const int abc_search_view = 2131427353;

			public const int abc_select_dialog_material = 2131427354;

			public const int abc_tooltip = 2131427355;

			public const int abnormal_milking_cow_item = 2131427356;

			public const int abnormal_milking_item_layout = 2131427357;

			public const int AbortionActionView = 2131427358;

			public const int AbortionSameLactationActionView = 2131427359;

			public const int AboutView = 2131427360;

			public const int action_event_toolbar = 2131427361;

			public const int action_item_template = 2131427362;

			public const int add_animal_item_template = 2131427363;

			public const int add_bull_wrapper_item = 2131427364;

			public const int add_group_item_template = 2131427365;

			public const int AddBullView = 2131427366;

			public const int AddCowStage1View = 2131427367;

			public const int AddCowStage2View = 2131427368;

			public const int AddCowView = 2131427369;

			public const int AddMilkingPointPairView = 2131427370;

			public const int alert_dialog = 2131427371;

			public const int alert_item = 2131427372;

			public const int alert_item_1 = 2131427373;

			public const int AlertToParlorActionView = 2131427374;

			public const int AllMilkingPointsView = 2131427375;

			public const int AnalyticPresenterView = 2131427376;

			public const int animal_id_item_template = 2131427377;

			public const int AnimalListView = 2131427378;

			public const int AnimalsSortingTaskView = 2131427379;

			public const int annotation_view_item = 2131427380;

			public const int annotationlayout = 2131427381;

			public const int AnnotationListView = 2131427382;

			public const int application_plan_item = 2131427383;

			public const int AssignRfIdTagActionView = 2131427384;

			public const int AssignRenrevelTagActionView = 2131427385;

			public const int autocomplete_item = 2131427386;

			public const int BackgroundingStartActionView = 2131427387;

			public const int bf_feedback_screen = 2131427388;

			public const int bookmarkListRow = 2131427389;

			public const int bookmarkToolbar = 2131427390;

			public const int bottomhomelayout = 2131427391;

			public const int BreedingActionView = 2131427392;

			public const int calving_event_footer = 2131427393;

			public const int calving_extra_details = 2131427394;

			public const int CalvingActionView = 2131427395;

			public const int card_toolbar = 2131427396;

			public const int CastrationActionView = 2131427397;

			public const int ChangeGroupActionView = 2131427398;

			public const int ChangeRfIdTagActionView = 2131427399;

			public const int ChangeRenrevelTagActionView = 2131427400;

			public const int chart_event_item_template = 2131427401;

			public const int chart_layout = 2131427402;

			public const int chart_legend = 2131427403;

			public const int chart_legend_item = 2131427404;

			public const int chart_setup_item = 2131427405;

			public const int chart_setup_menu_item = 2131427406;

			public const int chart_type_item = 2131427407;

			public const int ChartConsistencyView = 2131427408;

			public const int ChartEventsToolTipLayout = 2131427409;

			public const int ChartSetupView = 2131427410;

			public const int ChartSteupMenuAlert = 2131427411;

			public const int ChartView = 2131427412;

			public const int circulargauge_layout = 2131427413;

			public const int colorpickerlayout = 2131427414;

			public const int colorwidthselectorlayout = 2131427415;

			public const int content_view = 2131427416;

			public const int cow_card_header = 2131427417;

			public const int cow_details_frameLayout = 2131427418;

			public const int cow_event_default_item = 2131427419;

			public const int cow_event_details_item = 2131427420;

			public const int cow_event_layout = 2131427421;

			public const int CowCardsPresenterView = 2131427422;

			public const int CowCardTabHeader = 2131427423;

			public const int CowCardView = 2131427424;

			public const int CowChartView = 2131427425;

			public const int CowDetailsView = 2131427426;

			public const int CowEventView = 2131427427;

			public const int CreateGroupView = 2131427428;

			public const int CulledListView = 2131427429;

			public const int CullingActionView = 2131427430;

			public const int CustomGroupGraphFilterControl = 2131427431;

			public const int CustomizedImageView = 2131427432;

			public const int CustomizedView = 2131427433;

			public const int CustomSortFilterControl = 2131427434;

			public const int CustomViewByFilterControl = 2131427435;

			public const int dailog_filter = 2131427436;

			public const int dailog_filter_checklist_item = 2131427437;

			public const int dailog_filter_checklist_view = 2131427438;

			public const int dailog_filter_datetime_view = 2131427439;

			public const int dailog_filter_numeric_view = 2131427440;

			public const int dailog_filter_search_view = 2131427441;

			public const int dashboard_report_item = 2131427442;

			public const int dashboard_report_row = 2131427443;

			public const int dashboard_report_Suspend = 2131427444;

			public const int data_sharing_toolbar = 2131427446;

			public const int DashboardView = 2131427445;

			public const int DataSharingLogInView = 2131427447;

			public const int DateTimePickerLayout = 2131427448;

			public const int design_bottom_navigation_item = 2131427449;

			public const int design_bottom_sheet_dialog = 2131427450;

			public const int design_layout_snackbar = 2131427451;

			public const int design_layout_snackbar_include = 2131427452;

			public const int design_layout_tab_icon = 2131427453;

			public const int design_layout_tab_text = 2131427454;

			public const int design_menu_item_action_area = 2131427455;

			public const int design_navigation_item = 2131427456;

			public const int design_navigation_item_header = 2131427457;

			public const int design_navigation_item_separator = 2131427458;

			public const int design_navigation_item_subheader = 2131427459;

			public const int design_navigation_menu = 2131427460;

			public const int design_navigation_menu_item = 2131427461;

			public const int design_text_input_password_icon = 2131427462;

			public const int detail_group_item = 2131427463;

			public const int detail_row_item = 2131427464;

			public const int details_control_item = 2131427465;

			public const int details_section_layout = 2131427466;

			public const int dev_resources_item = 2131438080;

			public const int DevResourcesFontView = 2131427467;

			public const int DevResourcesIconsView = 2131427468;

			public const int DevResourcesView = 2131427469;

			public const int dialog_active_premium_trial = 2131427470;

			public const int dialog_breeding_window = 2131427471;

			public const int dialog_confirmation = 2131427472;

			public const int dialog_error_layout = 2131427473;

			public const int dialogListViewRow = 2131427474;

			public const int DialogTesterRunnerView = 2131427475;

			public const int digitalgauge_layout = 2131427476;

			public const int DirectIpSettingsView = 2131427477;

			public const int DoneToast = 2131427478;

			public const int DoNotBreedActionView = 2131427479;

			public const int drawer_header = 2131427480;

			public const int drawer_item = 2131427481;

			public const int DryOffActionView = 2131427482;

			public const int editannotationlayout = 2131427483;

			public const int EulaView = 2131427484;

			public const int event_action_error_message = 2131427485;

			public const int event_action_header = 2131427486;

			public const int event_action_toolbar = 2131427487;

			public const int EventRangeViewLayout = 2131427488;

			public const int expandable_item = 2131427489;

			public const int ExpectedCalvingChartView = 2131427490;

			public const int ExpectedCalvingView = 2131427491;

			public const int FiltersView = 2131427492;

			public const int FinishingStartActionView = 2131427493;

			public const int flyout_view = 2131427494;

			public const int formfieldButtonLayout = 2131427495;

			public const int group_details_frameLayout = 2131427497;

			public const int group_routine_event_item_template = 2131427498;

			public const int GeneralEventActionView = 2131427496;

			public const int GroupCardView = 2131427499;

			public const int GroupChartView = 2131427500;

			public const int GroupDetailsView = 2131427501;

			public const int GroupListView = 2131427502;

			public const int GroupMembersView = 2131427503;

			public const int GroupRoutineEventsCreateView = 2131427504;

			public const int GroupRoutineEventsListView = 2131427505;

			public const int GroupRoutineNoteView = 2131427506;

			public const int GroupsSortingTaskView = 2131427507;

			public const int HeatActionView = 2131427508;

			public const int item_autocomplete_favorite = 2131427509;

			public const int item_filter = 2131427510;

			public const int item_sort = 2131427511;

			public const int item_spinner = 2131427512;

			public const int item_spinner_parlor = 2131427513;

			public const int item_spinnerdropdown = 2131427514;

			public const int kpi_control_layout = 2131427515;

			public const int kpi_item_layout = 2131427516;

			public const int kpi_milk_in_weight_item = 2131427517;

			public const int KpiBrowserView = 2131427518;

			public const int language_settings_item = 2131427519;

			public const int LanguageSettingsView = 2131427520;

			public const int led_action_toolbar = 2131427521;

			public const int led_animals_report_view = 2131427522;

			public const int led_blink_duration_view = 2131427523;

			public const int led_blinkSelector_radiobutton = 2131427524;

			public const int led_group_report_view = 2131427525;

			public const int led_mini_cow_card_dialog = 2131427526;

			public const int led_reason_report_view = 2131427527;

			public const int led_report_catgory_header = 2131427528;

			public const int led_report_entity_item = 2131427529;

			public const int led_report_item = 2131427530;

			public const int led_task_add_animal = 2131427531;

			public const int led_task_add_group = 2131427532;

			public const int led_task_check_item = 2131433984;

			public const int led_turn_on_action_view = 2131427533;

			public const int led_working_list_item_template = 2131427534;

			public const int led_working_list_main_empty_list = 2131427535;

			public const int led_working_list_main_list = 2131427536;

			public const int LedLightningRepotView = 2131427537;

			public const int LedSettingsView = 2131427538;

			public const int LedWorkingListCreateView = 2131427539;

			public const int LedWorkingListView = 2131427540;

			public const int legend_groupitem_template = 2131427541;

			public const int legend_item_template = 2131427542;

			public const int listViewRow = 2131427543;

			public const int load_dialog = 2131427544;

			public const int LoginView = 2131427545;

			public const int main_settings_item = 2131427546;

			public const int main_settings_toolbar = 2131427547;

			public const int MainSettingsView = 2131427548;

			public const int MainView = 2131427549;

			public const int MainWorkingListView = 2131427550;

			public const int MangeSireListView = 2131427551;

			public const int MenuView = 2131427552;

			public const int MilkedCowView = 2131427553;

			public const int milking_effectiveness_item_layout = 2131427554;

			public const int milking_effectiveness_kpi_layout = 2131427555;

			public const int milking_entrance_id_item_layout = 2131427556;

			public const int milking_gauge_layout = 2131427557;

			public const int milking_kpi_item = 2131427558;

			public const int milking_kpi_row_layout = 2131427559;

			public const int milking_point_effect_header_holder = 2131427560;

			public const int milking_point_effect_item_holder = 2131427561;

			public const int MilkingEffectivenessView = 2131427562;

			public const int MilkingInWeightView = 2131427563;

			public const int MilkingPointView = 2131427564;

			public const int mock_report_item = 2131427565;

			public const int moreoptionslayout = 2131427566;

			public const int mtrl_layout_snackbar = 2131427567;

			public const int mtrl_layout_snackbar_include = 2131427568;

			public const int NegativePregnancyTestActionView = 2131427569;

			public const int NetWorkErrorView = 2131427570;

			public const int non_paired_milking_point_layout = 2131427575;

			public const int note_item_layout = 2131427576;

			public const int NotesListView = 2131427577;

			public const int NewBornActionView = 2131427571;

			public const int NewBornDetailsFrame = 2131427572;

			public const int NewSireView = 2131427573;

			public const int NewSortingTaskView = 2131427574;

			public const int notification_action = 2131427578;

			public const int notification_action_tombstone = 2131427579;

			public const int notification_media_action = 2131427580;

			public const int notification_media_cancel_action = 2131427581;

			public const int notification_template_big_media = 2131427582;

			public const int notification_template_big_media_custom = 2131427583;

			public const int notification_template_big_media_narrow = 2131427584;

			public const int notification_template_big_media_narrow_custom = 2131427585;

			public const int notification_template_custom_big = 2131427586;

			public const int notification_template_icon_group = 2131427587;

			public const int notification_template_lines_media = 2131427588;

			public const int notification_template_media = 2131427589;

			public const int notification_template_media_custom = 2131427590;

			public const int notification_template_part_chronometer = 2131427591;

			public const int notification_template_part_time = 2131427592;

			public const int opacitylayout = 2131427593;

			public const int paired_milking_point_layout = 2131427594;

			public const int PasswordAlertDialog = 2131427595;

			public const int PdfViewerView = 2131427596;

			public const int PositivePregnancyTestActionView = 2131427597;

			public const int PregnancyActionView = 2131427598;

			public const int PsuedoLocalizartionView = 2131427599;

			public const int QuickSortSortingTaskView = 2131427600;

			public const int QuickSortView = 2131427601;

			public const int range_navigator_layout = 2131427602;

			public const int RemoveRfIdTagActionView = 2131427603;

			public const int RemoveRenrevelTagActionView = 2131427604;

			public const int ReplaceTagActionView = 2131427605;

			public const int report_action_item = 2131427606;

			public const int report_cell_image_item = 2131427607;

			public const int report_cell_item = 2131427608;

			public const int report_row_layout = 2131427609;

			public const int report_toolbar = 2131427610;

			public const int reports_browser_group_item = 2131427611;

			public const int reports_browser_row_item = 2131427612;

			public const int reports_browser_row_layout = 2131427613;

			public const int reports_browser_teaser_item = 2131427614;

			public const int ReportsBrowserView = 2131427615;

			public const int ReportSortingTaskView = 2131427616;

			public const int ReportsView = 2131427617;

			public const int routine_notes_add_group = 2131427618;

			public const int search_item_template = 2131427619;

			public const int search_view_adapter_item = 2131427620;

			public const int search_view_item_template = 2131427621;

			public const int search_view_menu_item = 2131427622;

			public const int SearchScreenView = 2131427623;

			public const int searchtoolbar = 2131427624;

			public const int secondary_menu_child_item = 2131427625;

			public const int secondary_menu_parent_item = 2131427626;

			public const int SecondaryMenuView = 2131427627;

			public const int select_dialog_item_material = 2131427628;

			public const int select_dialog_multichoice_material = 2131427629;

			public const int select_dialog_singlechoice_material = 2131427630;

			public const int SettingsView = 2131427631;

			public const int sfcomboBox_layout = 2131427632;

			public const int shapeannotationlayout = 2131427633;

			public const int signaturepadlayout = 2131427634;

			public const int sire_list_item_layout = 2131427635;

			public const int sire_menu_item = 2131427636;

			public const int SortAnimalActionView = 2131427637;

			public const int sorting_reason_item = 2131427638;

			public const int sorting_report_animal_dialog_body = 2131427639;

			public const int sorting_report_animal_dialog_header = 2131427640;

			public const int sorting_report_animal_dialog_layout = 2131427641;

			public const int sorting_report_pen_group_item_template = 2131427642;

			public const int sorting_report_pen_layout = 2131427643;

			public const int sorting_report_toolbar = 2131427644;

			public const int sorting_report_view_by_item = 2131427645;
			public const int sorting_scheduler_shift_item = 2131433472;


			public const int sorting_shift_dialog_layout = 2131427646;

			public const int sorting_shift_dialog_task_item = 2131427647;

			public const int sorting_shift_menu_item = 2131433473;

			public const int sorting_task_add_animal = 2131427648;

			public const int sorting_task_add_group = 2131427649;

			public const int sorting_task_date = 2131427650;

			public const int sorting_task_day_of_week_item_template = 2131427651;

			public const int sorting_task_error_message = 2131427652;

			public const int sorting_task_footer = 2131427653;

			public const int sorting_task_header = 2131427654;

			public const int sorting_task_repeats_every = 2131427655;

			public const int sorting_task_repeats_every_shift_item_template = 2131427656;

			public const int sorting_task_repeats_for = 2131427657;

			public const int sorting_task_report = 2131427658;

			public const int sorting_task_shift = 2131427659;

			public const int sorting_task_sort_by = 2131427660;

			public const int sorting_task_sorting_pen = 2131427661;

			public const int sorting_task_title = 2131427662;

			public const int sorting_task_toolbar = 2131427663;

			public const int SortingReportView = 2131427664;

			public const int SortingSchedulerView = 2131427665;

			public const int SortView = 2131427666;

			public const int splash_screen = 2131427667;

			public const int StartView = 2131427668;

			public const int support_simple_spinner_dropdown_item = 2131427669;

			public const int tester_runner_dialog_item = 2131427670;

			public const int textmarkuplayout = 2131427671;

			public const int thicklines = 2131427672;

			public const int timeline_event_item = 2131437056;

			public const int toolbar = 2131427673;

			public const int toptoolbar = 2131427674;

			public const int undoredosave = 2131427675;

			public const int UnidentifiedAnimalsSortingTaskView = 2131427676;

			public const int UnsortActionView = 2131427677;

			public const int UtilityDialogView = 2131427678;

			public const int vector_resources_template = 2131427679;

			public const int viewmodeoptionslayout = 2131427680;

			public const int wand_action_select_dialog = 2131427681;

			public const int wand_action_select_item_template = 2131427682;

			public const int wand_assign_eid_tag_dialog = 2131427683;

			public const int wand_assign_flex_tag_dialog = 2131427684;

			public const int wand_error_dialog = 2131427685;

			public const int wand_found_in_report_item_template = 2131427686;

			public const int wand_mini_cow_card_dialog = 2131427687;

			public const int wand_result_dialog_toolbar = 2131427688;

			public const int wand_result_item_dialog = 2131427689;

			public const int wand_result_item_template = 2131427690;

			public const int wand_result_summary = 2131427691;

			public const int wand_resume_dialog = 2131427692;

			public const int wand_scanning_dialog = 2131427693;

			public const int wand_sub_toolbar = 2131427694;

			public const int wand_unsupported_action_dialog = 2131427695;

			public const int WandResultReportView = 2131427696;

			public const int WeaningActionView = 2131427697;

			public const int WebPageView = 2131427698;

			public const int WeightingActionView = 2131427699;

			public const int working_list_add_animals_dialog = 2131427700;

			public const int working_list_add_report_dialog = 2131427701;

			public const int working_list_beeps = 2131427702;

			public const int working_list_beeps_for_list = 2131427703;

			public const int working_list_beeps_item_template = 2131427704;

			public const int working_list_delete_dialog = 2131427705;

			public const int working_list_item_item_template = 2131427706;

			public const int working_list_item_template = 2131427707;

			public const int working_list_main_empty_list = 2131427708;

			public const int working_list_main_list = 2131427709;

			public const int working_list_toolbar = 2131427710;

			public const int WorkingListCreateView = 2131427711;

			public const int WorkingListMainView = 2131427712;

			public const int yes_no_dialog = 2131427713;

			// aapt resource value: 0x7F0B0182
			public const int activity_direct_ip = 2131427714;

			// aapt resource value: 0x7F0B0183
			public const int activity_main = 2131427715;

			// aapt resource value: 0x7F0B0184
			public const int add_cow_fragment_view = 2131427716;

			// aapt resource value: 0x7F0B0185
			public const int add_cow_stage_1 = 2131427717;

			// aapt resource value: 0x7F0B0186
			public const int add_cow_stage_2 = 2131427718;

			// aapt resource value: 0x7F0B0187
			public const int add_group_fragment_view = 2131427719;

			// aapt resource value: 0x7F0B0188
			public const int add_milking_point_pair_fragment_view = 2131427720;

			// aapt resource value: 0x7F0B0189
			public const int breeding_window_layout = 2131427721;

			// aapt resource value: 0x7F0B018A
			public const int CardsPresenterPview = 2131427722;

			// aapt resource value: 0x7F0B018B
			public const int cell_milking_effect_reason_header = 2131427723;

			// aapt resource value: 0x7F0B018C
			public const int cell_milking_effect_reason_item = 2131427724;

			// aapt resource value: 0x7F0B018D
			public const int chart_card_layout = 2131427725;

			// aapt resource value: 0x7F0B018E
			public const int chart_card_legend_menu_layout = 2131427726;

			// aapt resource value: 0x7F0B018F
			public const int confirmations_dialog = 2131427727;

			// aapt resource value: 0x7F0B0190
			public const int container_activity = 2131427728;

			// aapt resource value: 0x7F0B0191
			public const int control_abnormal_milking_item = 2131427729;

			// aapt resource value: 0x7F0B0192
			public const int control_cow_sort = 2131427730;

			// aapt resource value: 0x7F0B0193
			public const int control_group_graphs_filters = 2131427731;

			// aapt resource value: 0x7F0B0194
			public const int control_kpi = 2131427732;

			// aapt resource value: 0x7F0B0195
			public const int control_milking_effectiveness_kpi = 2131427733;

			// aapt resource value: 0x7F0B0196
			public const int control_new_born_details = 2131427734;

			// aapt resource value: 0x7F0B0197
			public const int cow_chart_layout = 2131427735;

			// aapt resource value: 0x7F0B0198
			public const int cow_details_layout = 2131427736;

			// aapt resource value: 0x7F0B0199
			public const int CowCardLayout = 2131427737;

			// aapt resource value: 0x7F0B019A
			public const int custom_progress_dialog_progress = 2131427738;

			// aapt resource value: 0x7F0B019B
			public const int done_toast = 2131427739;

			// aapt resource value: 0x7F0B019C
			public const int frag_about = 2131427740;

			// aapt resource value: 0x7F0B019D
			public const int frag_kpi_list = 2131427741;

			// aapt resource value: 0x7F0B019E
			public const int frag_login = 2131427742;

			// aapt resource value: 0x7F0B019F
			public const int fragment_abortion_same_lactation_action = 2131427743;

			// aapt resource value: 0x7F0B01A0
			public const int fragment_alert_to_parlor = 2131427744;

			// aapt resource value: 0x7F0B01A1
			public const int fragment_assign_renrevel = 2131427745;

			// aapt resource value: 0x7F0B01A2
			public const int fragment_assign_rfid = 2131427746;

			// aapt resource value: 0x7F0B01A3
			public const int fragment_change_renrevel = 2131427747;

			// aapt resource value: 0x7F0B01A4
			public const int fragment_change_rfid = 2131427748;

			// aapt resource value: 0x7F0B01A5
			public const int fragment_datasharing_log_in = 2131427749;

			// aapt resource value: 0x7F0B01A6
			public const int fragment_general_event_action = 2131427750;

			// aapt resource value: 0x7F0B01A7
			public const int fragment_heat = 2131427751;

			// aapt resource value: 0x7F0B01A8
			public const int fragment_negative_pregnancy_test = 2131427752;

			// aapt resource value: 0x7F0B01A9
			public const int fragment_new_born_action = 2131427753;

			// aapt resource value: 0x7F0B01AA
			public const int fragment_positive_pregnancy_test = 2131427754;

			// aapt resource value: 0x7F0B01AB
			public const int fragment_quick_sort = 2131427755;

			// aapt resource value: 0x7F0B01AC
			public const int fragment_remove_renrevel = 2131427756;

			// aapt resource value: 0x7F0B01AD
			public const int fragment_remove_rfid = 2131427757;

			// aapt resource value: 0x7F0B01AE
			public const int item_column = 2131427758;

			// aapt resource value: 0x7F0B01AF
			public const int item_column_image = 2131427759;

			// aapt resource value: 0x7F0B01B0
			public const int item_milking_menu_child_tile = 2131427760;

			// aapt resource value: 0x7F0B01B1
			public const int item_milking_menu_parent_tile = 2131427761;

			// aapt resource value: 0x7F0B01B2
			public const int LaunchScreen = 2131427762;

			// aapt resource value: 0x7F0B01B3
			public const int layout_language = 2131427763;

			// aapt resource value: 0x7F0B01B4
			public const int layout_led = 2131427764;

			// aapt resource value: 0x7F0B01B5
			public const int layout_milked_cow = 2131427765;

			// aapt resource value: 0x7F0B01B6
			public const int layout_milking_effectiveness = 2131427766;

			// aapt resource value: 0x7F0B01B7
			public const int layout_milking_in_weight = 2131427767;

			// aapt resource value: 0x7F0B01B8
			public const int layout_milking_menu = 2131427768;

			// aapt resource value: 0x7F0B01B9
			public const int layout_network_error_dialog = 2131427769;

			// aapt resource value: 0x7F0B01BA
			public const int layout_settings = 2131427770;

			// aapt resource value: 0x7F0B01BB
			public const int layout_system_dialog_err = 2131427771;

			// aapt resource value: 0x7F0B01BC
			public const int layout_templatemenu = 2131427772;

			// aapt resource value: 0x7F0B01BD
			public const int M_ActionDecimal = 2131427773;

			// aapt resource value: 0x7F0B01BE
			public const int M_ActionImage = 2131427774;

			// aapt resource value: 0x7F0B01BF
			public const int M_ActionText = 2131427775;

			// aapt resource value: 0x7F0B01C0
			public const int M_AutoCompleteSelection = 2131427776;

			// aapt resource value: 0x7F0B01C1
			public const int M_SearchControl = 2131427777;

			// aapt resource value: 0x7F0B01C2
			public const int MControl_CustomDetails = 2131427778;

			// aapt resource value: 0x7F0B01C3
			public const int MView_ReportList = 2131427779;

			// aapt resource value: 0x7F0B01C4
			public const int report_browser_header_row = 2131427780;

			// aapt resource value: 0x7F0B01C5
			public const int report_browser_row = 2131427781;

			// aapt resource value: 0x7F0B01C6
			public const int report_browser_teaser_row = 2131427782;

			// aapt resource value: 0x7F0B01C7
			public const int search_item = 2131427783;

			// aapt resource value: 0x7F0B01C8
			public const int search_screen_view = 2131427784;

			// aapt resource value: 0x7F0B01C9
			public const int start_view = 2131427785;

			// aapt resource value: 0x7F0B01CA
			public const int view_abortion_action = 2131427786;

			// aapt resource value: 0x7F0B01CB
			public const int view_dailog_filter_date = 2131427787;

			// aapt resource value: 0x7F0B01CC
			public const int view_dailog_filter_list = 2131427788;

			// aapt resource value: 0x7F0B01CD
			public const int view_dailog_filter_number = 2131427789;

			// aapt resource value: 0x7F0B01CE
			public const int view_dailog_filter_text = 2131427790;

			// aapt resource value: 0x7F0B01CF
			public const int view_filter_dailog = 2131427791;

			// aapt resource value: 0x7F0B01D0
			public const int View_FlyoutAlert = 2131427792;

			// aapt resource value: 0x7F0B01D1
			public const int view_manage_sire = 2131427793;

			// aapt resource value: 0x7F0B01D2
			public const int view_new_sire = 2131427794;

			// aapt resource value: 0x7F0B01D3
			public const int view_pdf_viewer = 2131427795;

			// aapt resource value: 0x7F0B01D4
			public const int view_sort_animal_action = 2131427796;

			// aapt resource value: 0x7F0B01D5
			public const int view_unsort_action = 2131427797;

			// aapt resource value: 0x7F0B01D6
			public const int view_weaning_action = 2131427798;

			// aapt resource value: 0x7F0B01D7
			public const int view_web_page = 2131427799;

			// aapt resource value: 0x7F0B01D8
			public const int view_yes_no_dialog = 2131427800;

			// aapt resource value: 0x7F0B01D9
			public const int wand_device_view_layout = 2131427801;

			// aapt resource value: 0x7F0B01DA
			public const int WidgetGraphGroupConsistency = 2131427802;

			// aapt resource value: 0x7F0B01DB
			public const int working_list_add_animals = 2131427803;

			// aapt resource value: 0x7F0B01DC
			public const int working_list_add_reports = 2131427804;

			// aapt resource value: 0x7F0B01DD
			public const int working_list_delete_list_dialog = 2131427805;

			// aapt resource value: 0x7F0B01DE
			public const int working_list_main_view_layout = 2131427806;

			// aapt resource value: 0x7F0B01DF
			public const int frag_dashboard = 2131427807;

			static Layout()
			{
				global::Android.Runtime.ResourceIdManager.UpdateIdValues();
			}

			private Layout()
			{
			}
		}

		public partial class Menu
		{

			public const int MainMenu = 2131492864;

			public const int MoreActionsMenu = 2131492865;

			public const int ReportsMenu = 2131492866;

			// aapt resource value: 0x7F0C0003
			public const int all_terminals_actions_menu = 2131492867;

			// aapt resource value: 0x7F0C0004
			public const int animal_contact_data = 2131492868;

			// aapt resource value: 0x7F0C0005
			public const int common_action_bar = 2131492869;

			// aapt resource value: 0x7F0C0006
			public const int menu_main = 2131492870;

			// aapt resource value: 0x7F0C0007
			public const int QuickSortMoreActionsMenu = 2131492871;

			static Menu()
			{
				global::Android.Runtime.ResourceIdManager.UpdateIdValues();
			}

			private Menu()
			{
			}
		}

		public partial class Style
		{

			// aapt resource value: 0x7F0E0000
			public const int ActivityLoaderStyle = 2131623936;

			// aapt resource value: 0x7F0E0001
			public const int CustomProgressBarDailogFragment = 2131623937;

			// aapt resource value: 0x7F0E0002
			public const int MyTheme_Splash = 2131623938;

			static Style()
			{
				global::Android.Runtime.ResourceIdManager.UpdateIdValues();
			}

			private Style()
			{
			}
		}

		public partial class Styleable
		{

			// aapt resource value: { 0x7F030000 }
			public static int[] CustomImageName = new int[] {
					2130903040};

			// aapt resource value: 0
			public const int CustomImageName_imageName = 0;

			static Styleable()
			{
				global::Android.Runtime.ResourceIdManager.UpdateIdValues();
			}

			private Styleable()
			{
			}
		}
	}
}
#pragma warning restore 1591
