/*
 * Drives the app menu: a menu button opens a panel of items, and two of those items slide in
 * submenus for language and measurement system. A cross button sends a back event, and a back
 * button returns from a submenu to the panel. Clicks are not acted on here but dispatched as the
 * string events below; the calls coming back in (OnStateChanged, UpdateLang, UpdateMsrm,
 * UpdateVersion) set what is shown. The panel opens only in the MENU state, where Escape also
 * works as back.
 */
using UnityEngine;
using UnityEngine.UI;
using calrabex.helper;

namespace calrabex.view.ui.menu
{
	public class MenuView : BaseUIView
	{
		[SerializeField]
		private RectTransform menuContainer;
		
		[SerializeField]
		private RectTransform mainMenu;

		[Header("Buttons")]
		[SerializeField]
		private Button menuBtn;
		
		[SerializeField]
		private Button crossBtn;

		[SerializeField] 
		private Button backBtn;
		
		[Header("Menu")]
		[SerializeField]
		private MenuItemView lengBtn;

		[SerializeField]
		private MenuItemView msrmBtn;
		
		[SerializeField]
		private MenuItemView upgradeBtn;
		
		[SerializeField]
		protected GameObject upgradeGfx;
		
		[SerializeField]
		private MenuItemView aboutBtn;

		[Header("Submenu")]
		[SerializeField]
		private SubmenuLengView lengSubmenu;
		
		[SerializeField]
		private SubmenuMsrmView mrsmSubmenu;

		public const string ON_MENU_BTN_CLICK_EVENT = "on_menu_btn_click_event";

		public const string ON_BACK_BTN_CLICK_EVENT = "on_back_btn_click_event";

		public const string ON_SELECT_ENG_EVENT = "on_select_eng_event";
		public const string ON_SELECT_GR_EVENT = "on_select_gr_event";
		public const string ON_SELECT_METRIC_EVENT = "on_select_metric_event";

		public const string ON_SELECT_IMPERIAL_EVENT = "on_select_imperial_event";

		public const string ON_UPGRADE_BTN_CLICK_EVENT = "on_upgrade_btn_click_event";
		public const string ON_ABOUT_BTN_CLICK_EVENT = "on_about_btn_click_event";


		/// <summary>
		/// Last system passed to UpdateMsrm, kept so UpdateLang can redo the system label in the
		/// new language.
		/// </summary>
		private string msrmSystem;

		/// <summary>
		/// Last state from OnStateChanged; Update handles Escape only while it is MENU.
		/// </summary>
		private GameStates curState;

		
		public override void Init()
		{
			base.Init();
			
			menuBtn.onClick.AddListener(OnMenuBtnClick);

			crossBtn.onClick.AddListener(OnCrossBtnClick);

			backBtn.onClick.AddListener(OnBackBtnClick);


			lengBtn.OnClick += OnSwitchLanguage;

			msrmBtn.OnClick += OnSwitchMsrm;

			upgradeBtn.OnClick += OnUpgradeToPro;

			aboutBtn.OnClick += OnAbout;


			lengSubmenu.Init();

			lengSubmenu.OnSelectEng += OnSelectEng;

			lengSubmenu.OnSelectGr += OnSelectGr;


			mrsmSubmenu.Init();

			mrsmSubmenu.OnSelectMetric += OnSelectMetric;

			mrsmSubmenu.OnSelectImperial += OnSelectImperial;
		}

		public override void Localize()
		{
			base.Localize();
			
			lengSubmenu.Localize();

			mrsmSubmenu.Localize();
		}


		public void UpdateMsrm(string system)
		{
			msrmSystem = system;
			
			// Any value other than "metric" is shown as imperial.
			if (msrmSystem == "metric")
			{
				msrmBtn.Value.text = Localizator.GetByKey("metricLbl");

				mrsmSubmenu.SelectMetric();
			}
			else
			{
				msrmBtn.Value.text = Localizator.GetByKey("imperialLbl");

				mrsmSubmenu.SelectImperial();
			}
		}

		public void UpdateVersion(string value)
		{
			// The upgrade item and its graphic are shown only for the "free" version value.
			upgradeBtn.gameObject.SetActive(value == "free");
			
			upgradeGfx.SetActive(value == "free");
		}

		public void UpdateLang(string local)
		{
			// Any locale other than "en" is shown as German.
			if (local == "en")
			{
				lengBtn.Value.text = Localizator.GetByKey("englishLbl");

				lengSubmenu.SelectEng();
			}
			else
			{
				lengBtn.Value.text = Localizator.GetByKey("germanLbl");

				lengSubmenu.SelectGr();
			}
			
			// The system label is read through Localizator, so it is redone in the new language.
			UpdateMsrm(msrmSystem);
		}

		public void OnStateChanged(GameStates newState)
		{
			curState = newState;
			
			// Every listed state closes the panel and keeps the view shown, MENU opens the panel,
			// and any other state hides the whole view.
			switch (newState)
			{
				case GameStates.HELP:
				case GameStates.ABOUT:
				case GameStates.UPGRADE:
					HideMenu();

					Show();
					break;
				case GameStates.START:
					HideMenu();

					Show();
					break;
				case GameStates.SEX:
					HideMenu();

					Show();
					break;
				case GameStates.HEIGHT:
					HideMenu();

					Show();
					break;
				case GameStates.WEIGHT:
					HideMenu();

					Show();
					break;
				case GameStates.WAIST:
					HideMenu();

					Show();
					break;
				case GameStates.NECK:
					HideMenu();

					Show();
					break;
				case GameStates.HIP:
					HideMenu();

					Show();
					break;
				case GameStates.MAIN:
					HideMenu();

					Show();
					break;
				case GameStates.MENU:
					ShowMenu();

					break;
				default:
					Hide();
					break;
			}
		}


		protected override void SetupLocalization()
		{
			// Only the titles are marked; the language and system items' value labels are set in
			// UpdateLang and UpdateMsrm.
			MarkForLocalization(lengBtn.Title);

			MarkForLocalization(msrmBtn.Title);
			
			MarkForLocalization(upgradeBtn.Title);
			
			MarkForLocalization(aboutBtn.Title);
		}


		protected void Update()
		{
			if (curState != GameStates.MENU)
			{
				return;
			}

			// Back btn
			if (Input.GetKeyDown(KeyCode.Escape))
			{
				// Escape in a submenu returns to the main panel; on the main panel it dispatches
				// the same back event as the cross button.
				if (lengSubmenu.IsVisible() || mrsmSubmenu.IsVisible())
				{
					ShowMenu();
				}
				else
				{
					OnCrossBtnClick();
				}
			}
		}


		/// <summary>
		/// Opening the panel also slides out any open submenu and shows the cross instead of the
		/// menu and back buttons.
		/// </summary>
		private void ShowMenu()
		{
			menuBtn.gameObject.SetActive(false);

			crossBtn.gameObject.SetActive(true);

			backBtn.gameObject.SetActive(false);

			menuContainer.gameObject.SetActive(true);

			lengSubmenu.HideWhithAnimation();

			mrsmSubmenu.HideWhithAnimation();

			menuBtn.gameObject.SetActive(false);

			crossBtn.gameObject.SetActive(true);
		}

		/// <summary>
		/// Closing hides the submenus at once, without the slide, and leaves only the menu button
		/// of the three.
		/// </summary>
		private void HideMenu()
		{
			menuBtn.gameObject.SetActive(true);

			crossBtn.gameObject.SetActive(false);

			menuContainer.gameObject.SetActive(false);
			
			
			lengSubmenu.Hide();

			mrsmSubmenu.Hide();
			
			menuBtn.gameObject.SetActive(true);

			crossBtn.gameObject.SetActive(false);

			backBtn.gameObject.SetActive(false);
		}

		/// <summary>
		/// Slides the language submenu in over the panel; only the back button stays visible, and
		/// it returns to the panel through ShowMenu.
		/// </summary>
		private void ShowLengMenu()
		{
			crossBtn.gameObject.SetActive(false);

			backBtn.gameObject.SetActive(true);

			lengSubmenu.ShowWhithAnimation();


			menuBtn.gameObject.SetActive(false);

			crossBtn.gameObject.SetActive(false);

			backBtn.gameObject.SetActive(true);
		}

		/// <summary>
		/// Same as ShowLengMenu, for the measurement submenu.
		/// </summary>
		private void ShowMsrmMenu()
		{
			crossBtn.gameObject.SetActive(false);

			backBtn.gameObject.SetActive(true);

			mrsmSubmenu.ShowWhithAnimation();


			menuBtn.gameObject.SetActive(false);

			crossBtn.gameObject.SetActive(false);

			backBtn.gameObject.SetActive(true);
		}


		/// <summary>
		/// These handlers only dispatch; what follows is left to the listeners of the events.
		/// </summary>
		private void OnMenuBtnClick()
		{
			dispatcher.Dispatch(ON_MENU_BTN_CLICK_EVENT);
		}

		private void OnCrossBtnClick()
		{
			dispatcher.Dispatch(ON_BACK_BTN_CLICK_EVENT);
		}

		private void OnBackBtnClick()
		{
			ShowMenu();
		}


		private void OnSwitchLanguage()
		{
			ShowLengMenu();
		}

		private void OnSelectEng()
		{
			dispatcher.Dispatch(ON_SELECT_ENG_EVENT);
		}

		private void OnSelectGr()
		{
			dispatcher.Dispatch(ON_SELECT_GR_EVENT);
		}


		private void OnSwitchMsrm()
		{
			ShowMsrmMenu();
		}

		private void OnSelectMetric()
		{
			dispatcher.Dispatch(ON_SELECT_METRIC_EVENT);
		}

		private void OnSelectImperial()
		{
			dispatcher.Dispatch(ON_SELECT_IMPERIAL_EVENT);
		}

		private void OnUpgradeToPro()
		{
			// The panel is closed locally right after the event is dispatched.
			dispatcher.Dispatch(ON_UPGRADE_BTN_CLICK_EVENT);

			HideMenu();
		}

		private void OnAbout()
		{
			dispatcher.Dispatch(ON_ABOUT_BTN_CLICK_EVENT);

			HideMenu();
		}
	}
}
