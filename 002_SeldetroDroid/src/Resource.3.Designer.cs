#pragma warning disable 1591

namespace Seldetro.Droid
{
	public partial class Resource
	{
		public partial class Id
		{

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

			public const int sorting_shift_dialog_layout = 2131427646;

			public const int sorting_shift_dialog_task_item = 2131427647;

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

			static Menu()
			{
				global::Android.Runtime.ResourceIdManager.UpdateIdValues();
			}

			private Menu()
			{
			}
		}
	}
}
#pragma warning restore 1591
