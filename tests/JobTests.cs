/*
 * Runs the app end to end, one test per user job. Each test calls Start to load the scene in a
 * fresh data folder under a chosen UI culture. It then feeds the Player text actions ("click",
 * "call", "key", "wait") through Do, Type and Wizard, and reads results back from texts, active
 * objects and PlayerPrefs. Two Start calls in one test share that data folder, which the
 * second-start test relies on. StandInStore.Paid, reset to false for every test, decides whether
 * the upgrade purchase goes through.
 */
using System.Globalization;
using System.IO;
using calrabex.model;
using UnityEngine;
using UnityEngine.Purchasing;
using UnityEngine.UI;
using Xunit;

namespace tests
{
	/// <summary> One test a job, as a user runs it. </summary>
	public class JobTests : AppTest
	{
		/// <summary>
		/// Path prefix of the main screen's result table; each row is read through its valueTF or
		/// labelTF child.
		/// </summary>
		private const string Table = "MainScreenView/mainTable/";

		[Fact]
		public void FirstStartShowsTheStartScreenWithDefaultsInTheDeviceLanguage()
		{
			// A German device culture gives German and metric on first start, as the menu values
			// below show.
			Start("de-DE");

			Assert.True(Shown("StartScreenView"));
			Assert.Equal("Start", Text("StartScreenView/startBtn/Text"));
			Assert.Equal("Deutsch", Text("MenuView/lengBtn/value"));
			Assert.Equal("Metrisch", Text("MenuView/msrmBtn/value"));
			// Male is the preselected sex on a first start.
			Assert.Equal("on", Player.Find(root, "SexInputView/maleToggle").GetComponent<Toggle>().isOn ? "on" : "off");
			// The expected defaults are chained from the male statistics at 178 cm: the default
			// weight feeds the waist threshold, and both feed neck and hip.
			var statistics = new StatisticsDataModel();
			statistics.InitMaleData();
			float weight = statistics.GetWeightThresold("m", 178f).Default;
			float waist = statistics.GetWaistThresold("m", 178f, weight).Default;
			Assert.Equal("178 cm", Text(Table + "height/valueTF"));
			Assert.Equal(weight, Number(Table + "weight/valueTF"));
			Assert.Equal(waist, Number(Table + "waist/valueTF"));
			Assert.Equal(statistics.GetNeckThresold("m", 178f, weight, waist).Default, Number(Table + "neck/valueTF"));
			Assert.Equal(statistics.GetHipThresold("m", 178f, weight, waist).Default, Number(Table + "hip/valueTF"));
			// The drag threshold scales 10 px at 160 dpi to the screen's dpi and is truncated to
			// an int; at 320 dpi it would be 20.
			Assert.Equal((int)(10 * Screen.dpi / 160f), UnityEngine.EventSystems.EventSystem.current.pixelDragThreshold);
		}

		[Fact]
		public void SecondStartRestoresSettingsAndAnswersOnTheMainScreen()
		{
			Start();
			Wizard("185", "90");
			// German and imperial are picked through the menu so that the second start has
			// non-default settings to restore.
			Do("click MenuView/menuBtn", "click MenuView/lengBtn/button", "click MenuView/lengSubmenu/grBtn/button",
				"click MenuView/backBtn", "click MenuView/msrmBtn/button", "click MenuView/mrsmSubmenu/imperialBtn/button",
				"click MenuView/backBtn", "click MenuView/crossBtn");
			string[] rows = { "bmi", "fat", "height", "weight", "waist", "neck", "hip" };
			// The shown values of every row, in order, to compare with what the second Start
			// restores.
			string[] before = System.Array.ConvertAll(rows, row => Text(Table + row + "/valueTF"));

			// Same data folder, so the app comes up on the main screen from the saved state rather
			// than on the start screen.
			Start();

			Assert.True(Shown("MainScreenView"));
			Assert.False(Shown("StartScreenView"));
			Assert.Equal(before, System.Array.ConvertAll(rows, row => Text(Table + row + "/valueTF")));
			Assert.Equal("Deutsch", Text("MenuView/lengBtn/value"));
			Assert.Equal("Imperial", Text("MenuView/msrmBtn/value"));
		}

		[Fact]
		public void TheWizardForAFreeUserEndsOnTheMainScreenWithTheBmi()
		{
			Start();
			Wizard("185", "90");

			Assert.True(Shown("MainScreenView"));
			Assert.Equal("185 cm", Text(Table + "height/valueTF"));
			Assert.Equal("90 kg", Text(Table + "weight/valueTF"));
			// BMI is weight over height in metres squared: 90 / 1.85² ≈ 26.30, compared to 4
			// decimals.
			Assert.Equal(90f / (1.85f * 1.85f), Number(Table + "bmi/valueTF"), 4);
		}

		[Fact]
		public void UpgradeIsRefusedUnpaidAndOpensWaistNeckAndHipWhenPaid()
		{
			Start();
			Do("click StartScreenView/startBtn", "click SexInputView/continueBtn", "click HeightInputView/upgradeBtn");
			// StandInStore.Paid is still false, so the purchase fails, the upgrade screen stays
			// and the saved version stays "free".
			Do("click UpgradeScreenView/upgradeBtn");

			Assert.True(Shown("UpgradeScreenView"));
			Assert.Equal("free", PlayerPrefs.GetString("pro"));

			// Once payment goes through, the same button saves "pro", returns to the height screen
			// and hides its upgrade button.
			StandInStore.Paid = true;
			Do("click UpgradeScreenView/upgradeBtn");

			Assert.Equal("pro", PlayerPrefs.GetString("pro"));
			Assert.True(Shown("HeightInputView"));
			Assert.False(Shown("HeightInputView/upgradeBtn"));
			// A pro user gets waist, neck and hip screens after weight, where a free user goes
			// straight to the main screen.
			Do("click HeightInputView/continueBtn", "click WeightInputView/continueBtn");
			Assert.True(Shown("WaistInputView"));
			Do("click WaistInputView/continueBtn", "click NeckInputView/continueBtn");
			Assert.True(Shown("HipInputView"));
			Assert.StartsWith("BMI: ", Text("HipInputView/inputText"));
			Do("click HipInputView/continueBtn");
			Assert.True(Shown("MainScreenView"));
			// Fat from the default measures only has to be plausible here; RuleTests checks the
			// formulas exactly.
			Assert.InRange(Number(Table + "fat/valueTF"), 5f, 40f);
		}

		[Fact]
		public void BackAndEscapeStepBackThroughTheStates()
		{
			Start();
			Do("click StartScreenView/startBtn", "click SexInputView/continueBtn", "click HeightInputView/continueBtn");
			Assert.True(Shown("WeightInputView"));

			// Escape steps back one state, from weight to height, like the back buttons.
			Do("key Escape");
			Assert.True(Shown("HeightInputView"));
			Do("click HeightInputView/backBtn");
			Assert.True(Shown("SexInputView"));
			Assert.False(Shown("HeightInputView"));
		}

		[Fact]
		public void TheMenuSwitchesLanguageAndUnitsAndSavesThem()
		{
			Start();
			Wizard("178", "80");
			Do("click MenuView/menuBtn", "click MenuView/lengBtn/button", "click MenuView/lengSubmenu/grBtn/button", "key Escape");

			Assert.Equal("Größe", Text(Table + "height/labelTF"));
			// The German culture formats the BMI with a decimal comma.
			Assert.Contains(",", Text(Table + "bmi/valueTF"));
			Assert.Equal("de", PlayerPrefs.GetString("local"));

			Do("click MenuView/msrmBtn/button", "click MenuView/mrsmSubmenu/imperialBtn/button", "key Escape", "key Escape");

			// 178 cm is 70.08 in, shown as 5 ft and 10,08 in with the German comma; 80 kg is 80 /
			// 0.45359237 ≈ 176.37 lb.
			Assert.Equal("5'10,08", Text(Table + "height/valueTF"));
			Assert.Equal((80f / 0.45359237f).ToString(CultureInfo.CurrentCulture) + " lb", Text(Table + "weight/valueTF"));
			Assert.Equal("imperial", PlayerPrefs.GetString("msrmSystem"));
			Assert.True(Shown("MainScreenView"));
		}

		[Fact]
		public void TheMainScreenProjectsATargetSplitsEditsAndTogglesTheWireframe()
		{
			Start();
			Wizard("185", "90");
			Transform panel = Player.Find(root, "MainScreenView/inputArea").transform;
			float closed = panel.localPosition.y;
			// While the table panel is closed, a click on the screen leaves the input panel where
			// it was.
			Do("call MainScreenView OnPointerClick");
			Assert.Equal(closed, panel.localPosition.y);

			Do("call MainScreenView OnTableToggleBtnClick");
			// With the panel open, typing 5 and clicking away projects a target of 85 kg, 5 below
			// 90, with BMI 85 / 1.85² ≈ 24.84.
			Type("click MainScreenView/numInput/metricStepper/InputField", "5");
			Do("call MainScreenView OnPointerClick");
			Assert.Equal("85 kg", Text("MainScreenView/splitTable/weight/valuePosTF"));
			Assert.Equal(85f / (1.85f * 1.85f), Number("MainScreenView/splitTable/bmi/valuePosTF"), 4);
			// The toggle closes the panel again, back to its closed position.
			Do("call MainScreenView OnTableToggleBtnClick");
			Assert.Equal(closed, panel.localPosition.y);

			Do("click MainScreenView/splitBtn");
			Assert.True(Shown("MainScreenView/splitTable"));
			Assert.False(Shown("MainScreenView/mainTable"));
			Do("click MainScreenView/singleBtn");
			Assert.True(Shown("MainScreenView/mainTable"));

			Do("click MainScreenView/wireframeBtn");
			Assert.True(Player.Find(root, "HumanView/wireframe").activeSelf);
			Assert.False(Player.Find(root, "HumanView/solid").activeSelf);

			Do("click MainScreenView/editBtn");
			Assert.True(Shown("SexInputView"));
		}

		[Fact]
		public void TheModelAreaShowsOnTheMainScreenWithTheChosenSexAndSplits()
		{
			Start();
			// Clicking the preselected male toggle turns it off, which shows the female model; the
			// model area stays hidden during the wizard.
			Do("click StartScreenView/startBtn", "click SexInputView/maleToggle");
			Assert.False(Shown("ModelsRenderView"));
			Assert.True(Player.Find(root, "HumanView/female").activeSelf);
			Assert.False(Player.Find(root, "HumanView/male").activeSelf);

			Do("click SexInputView/continueBtn", "click HeightInputView/continueBtn", "click WeightInputView/continueBtn");
			Assert.True(Shown("ModelsRenderView/singleArea"));
			Do("click MainScreenView/splitBtn");
			Assert.False(Shown("ModelsRenderView/singleArea"));
			Assert.True(Shown("ModelsRenderView/splitArea"));
		}

		[Fact]
		public void HelpAndAboutOpenAndCloseWithTheirScrollPosition()
		{
			Start();
			Do("click StartScreenView/startBtn", "click SexInputView/continueBtn", "call HeightInputView OnHelpClick");
			Assert.True(Shown("HelpScreenView"));
			Assert.Equal("Help", Text("HelpScreenView/title"));
			Do("key Escape");
			Assert.True(Shown("HeightInputView"));

			Do("click MenuView/menuBtn", "click MenuView/aboutBtn/button");
			ScrollRect scroll = Player.Find(root, "AboutScreenView/scrollRect").GetComponent<ScrollRect>();
			Assert.True(Shown("AboutScreenView"));
			// Opened from the menu, the about text starts at the top (1); opened from the upgrade
			// screen it starts at the bottom (0).
			Assert.Equal(1f, scroll.verticalNormalizedPosition);
			Do("click AboutScreenView/closeBtn", "click MenuView/crossBtn");

			Do("click HeightInputView/upgradeBtn", "call UpgradeScreenView GoToAbout");
			Assert.True(Shown("AboutScreenView"));
			// The same ScrollRect found above is read again, so this is the position set by the
			// second opening.
			Assert.Equal(0f, scroll.verticalNormalizedPosition);
			Do("key Escape");
			Assert.True(Shown("HeightInputView"));
		}

		[Fact]
		public void ShareWritesAPng()
		{
			Start();
			Wizard("178", "80");
			string file = Path.Combine(Application.temporaryCachePath, "shared_img.png");
			// The file is deleted first so that reading it proves the share wrote it anew.
			File.Delete(file);

			Do("click MainScreenView/shareBtn");

			byte[] png = File.ReadAllBytes(file);
			// The first four bytes of the PNG signature: 0x89 followed by "PNG".
			Assert.Equal(new byte[] { 0x89, (byte)'P', (byte)'N', (byte)'G' }, png[..4]);
			Assert.True(Shown("MainScreenView/shareBtn"));
		}

		[Fact]
		public void TheSplashShowsAtStartAndHides()
		{
			// The scene is loaded without Start so no frame runs and the splash is still visible;
			// one frame hides it.
			CultureInfo.CurrentUICulture = new CultureInfo("en-US");
			root = example.Scene.Load();
			Assert.True(Shown("SplashScreenView"));

			PlayerLoop.Frame();
			Assert.False(Shown("SplashScreenView"));
		}
	}
}
