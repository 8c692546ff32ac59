/*
 * Tests the rules below the jobs directly. Model and command classes are built by hand with their
 * properties set, including a Recorder dispatcher that keeps the last data of each Events value;
 * they are executed and the recorded events are checked. A private method is reached by
 * reflection. The field-editing and range tests instead drive the player like JobTests, and the
 * StateService test saves and loads in the test's own data folder.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Reflection;
using calrabex;
using calrabex.controller;
using calrabex.controller.userData;
using calrabex.helper;
using calrabex.model;
using calrabex.service;
using calrabex.view.ui;
using calrabex.view.ui.screens.main;
using calrabex.vo;
using strange.extensions.dispatcher.eventdispatcher.impl;
using UnityEngine;
using Xunit;

namespace tests
{
	/// <summary> The rules, branches and error paths that the jobs rest on. </summary>
	public class RuleTests : AppTest
	{
		/// <summary> A context dispatcher that keeps the last data of each event. </summary>
		private static EventDispatcher Recorder(Dictionary<Events, object> seen)
		{
			var dispatcher = new EventDispatcher();
			// One listener for each Events value, so every dispatch overwrites the entry for its
			// type; an event that is never dispatched leaves no key, which lets the tests assert
			// that nothing was sent.
			foreach (Events type in Enum.GetValues<Events>())
			{
				dispatcher.AddListener(type, evt => seen[(Events)evt.type] = evt.data);
			}
			return dispatcher;
		}

		[Fact]
		public void ThresholdsTrimTheEndsAndTakeTheMedian()
		{
			// CreateThresholds is private, so it is reached by reflection and called on a fresh
			// model with an int array.
			MethodInfo create = typeof(StatisticsDataModel).GetMethod("CreateThresholds", BindingFlags.Instance | BindingFlags.NonPublic);
			ThresholdVO Create(int[] data) => (ThresholdVO)create.Invoke(new StatisticsDataModel(), new object[] { data });
			int[] even = new int[200];
			for (int i = 0; i < even.Length; i++)
			{
				even[i] = i * 10;
			}

			// The results are a tenth of the data: for the 200 entries 0–1990 the range starts at
			// the third value and ends at the third from last (2 to 197), and the even count's
			// median is the mean of the middle pair, (99 + 100) / 2 = 99.5.
			ThresholdVO trimmed = Create(even);
			Assert.Equal((2f, 197f, 99.5f), (trimmed.Min, trimmed.Max, trimmed.Default));
			// Three entries keep their ends, 70 and 73, with the middle value 71 as median; two
			// entries give their mean, 70.5.
			ThresholdVO odd = Create(new[] { 700, 710, 730 });
			Assert.Equal((70f, 73f, 71f), (odd.Min, odd.Max, odd.Default));
			Assert.Equal(70.5f, Create(new[] { 700, 710 }).Default);
			// An empty array fails inside with IndexOutOfRangeException, which the reflected call
			// wraps in TargetInvocationException.
			var empty = Assert.Throws<TargetInvocationException>(() => Create(new int[0]));
			Assert.IsType<IndexOutOfRangeException>(empty.InnerException);
		}

		[Fact]
		public void AnEntryWithoutStatisticsKeepsTheValueAndLogs()
		{
			var statistics = new StatisticsDataModel();
			statistics.InitMaleData();
			// 195 cm at 45 kg has no entry in the male statistics, so the command finds no data.
			var user = new UserDataModel { Sex = "m", Height = 195f, Weight = 45f, Waist = 80f };
			var seen = new Dictionary<Events, object>();
			var output = new StringWriter();
			TextWriter console = Console.Out;
			// Console output is captured to check the log line, and the original writer is put
			// back right after Execute.
			Console.SetOut(output);

			new UpdateWaistThresholdsCommand { UserDataModel = user, StatisticsDataModel = statistics, dispatcher = Recorder(seen) }.Execute();

			Console.SetOut(console);
			// Nothing is dispatched and the entered waist is left as it was.
			Assert.Empty(seen);
			Assert.Equal(80f, user.Waist);
			Assert.Contains("UpdateWaistThresholdsCommand::Execute no data in StatisticsDataModel", output.ToString());
		}

		[Theory]
		[InlineData("m", 180f, 80f, 90f, 38f, 100f)]
		[InlineData("w", 165f, 65f, 78f, 33f, 102f)]
		public void FatFollowsTheFormulasOfEachSexAndTheFatToLoseReachesTheTarget(string sex, float height, float weight, float waist, float neck, float hip)
		{
			var user = new UserDataModel { Sex = sex, Height = height, Weight = weight, Waist = waist, Neck = neck, Hip = hip };
			var seen = new Dictionary<Events, object>();

			new UpdateFatCommand { UserDataModel = user, dispatcher = Recorder(seen) }.Execute();

			bool male = sex == "m";
			// The expected fat is the mean of two estimates: a log10 body-density formula (male
			// waist − neck, female waist + hip − neck) and a waist-over-weight formula
			// (74.11·waist − 4464 or 3482).
			double circumference = male ? Math.Log10(waist - neck) : Math.Log10(waist + hip - neck);
			double body = 495 / ((male ? 1.0324 : 1.29579) - (male ? 0.19077 : 0.35004) * circumference + (male ? 0.15456 : 0.221) * Math.Log10(height)) - 450;
			double siri = (74.11 * waist - (male ? 4464 : 3482)) / weight - 8.2;
			// Male row: density 1.0324 − 0.19077·log10(52) + 0.15456·log10(180) ≈ 1.0536 gives 495
			// / 1.0536 − 450 ≈ 19.82; the second estimate is (6669.9 − 4464) / 80 − 8.2 ≈ 19.37;
			// fat ≈ 19.59 and its range |19.37 − 19.59|·1.2 ≈ 0.26.
			double fat = (body + siri) / 2;
			Assert.Equal(fat, (float)seen[Events.FAT_UPDATED], 3);
			Assert.Equal(Math.Abs(siri - fat) * 1.2, (float)seen[Events.FAT_RANGE_UPDATED], 3);
			double target = male ? 0.08 : 0.16;
			// Fat mass to lose until the rest is the target share (8 % male, 16 % female); male
			// row: (15.68 − 6.4) / 0.92 ≈ 10.08 kg, with a tolerance of 0.01 below and 0.15 above.
			double toLose = (fat / 100 * weight - target * weight) / (1 - target);
			Assert.InRange(((ThresholdVO)seen[Events.FAT_THRESHOLD_UPDATED]).Max, toLose - 0.01, toLose + 0.15);

			seen.Clear();
			// With hip at zero the command dispatches nothing, for the male row too, whose
			// formulas above do not use hip.
			user.Hip = 0f;
			new UpdateFatCommand { UserDataModel = user, dispatcher = Recorder(seen) }.Execute();
			Assert.Empty(seen);
		}

		[Fact]
		public void ThePossibleValuesFollowTheFatLost()
		{
			var statistics = new StatisticsDataModel();
			statistics.InitMaleData();
			var user = new UserDataModel { Sex = "m", Height = 180f, Weight = 100f, Fat = 25f };
			var seen = new Dictionary<Events, object>();

			// The event carries 18.5 kg of fat lost: 100 kg at 25 % holds 25 kg of fat, so 81.5 kg
			// remain, 6.5 kg of it fat.
			new UpdateFatPossibleCommand { UserDataModel = user, StatisticsModel = statistics, dispatcher = Recorder(seen), evt = new TmEvent(Events.UPDATED_FAT_POSSIBLE, 18.5f) }.Execute();

			Assert.Equal(81.5f, (float)seen[Events.POSSIBLE_WEIGHT_UPDATED], 3);
			// 81.5 / 1.8² ≈ 25.15.
			Assert.Equal(81.5f / (1.8f * 1.8f), (float)seen[Events.POSSIBLE_BMI_UPDATED], 3);
			Assert.Equal(8f, (float)seen[Events.POSSIBLE_FAT_UPDATED]);
			// The expected waist inverts the male waist-over-weight formula with the unrounded
			// share 6.5 / 81.5·100 ≈ 7.98 %, while the fat event itself is asserted as exactly 8.
			float fat = 6.5f / 81.5f * 100f;
			Assert.Equal(((fat + 8.2f) * 81.5f + 4464f) / 74.11f, (float)seen[Events.POSSIBLE_WAIST_UPDATED], 3);
		}

		[Fact]
		public void BackReturnsToThePreviousStateAndClosesAtTheStart()
		{
			var seen = new Dictionary<Events, object>();
			var states = new StatesModel { dispatcher = Recorder(seen) };
			states.ChangeState(GameStates.INIT);
			states.ChangeState(GameStates.START);
			states.ChangeState(GameStates.SEX);
			states.ChangeState(GameStates.HEIGHT);

			// Back restores the previous state and takes the one before it as the new previous:
			// from HEIGHT to SEX with START behind it, and it dispatches the new state.
			states.Back();
			Assert.Equal((GameStates.SEX, GameStates.START), (states.CurState, states.PrevState));
			Assert.Equal(GameStates.SEX, seen[Events.STATE_UPDATED]);
			states.Back();
			Assert.Equal((GameStates.START, GameStates.INIT), (states.CurState, states.PrevState));
			// From INIT, the first state, the previous state becomes CLOSE.
			states.Back();
			Assert.Equal((GameStates.INIT, GameStates.CLOSE), (states.CurState, states.PrevState));
		}

		[Fact]
		public void ColoursBlendBetweenKeysAndHoldPastTheLast()
		{
			var bmi = new BMIColorStrategy();
			Color blend = bmi.GetColor(20f);
			// BMI 20 lies between the keys 18.5 and 25: k = 1.5 / 6.5 ≈ 0.231, so red is 0.322 +
			// 0.105·0.231 ≈ 0.346.
			float k = (20f - 18.5f) / (25f - 18.5f);
			Assert.Equal(0.322f + (0.427f - 0.322f) * k, blend.r, 4);
			// Past the last key the last colour is held.
			Assert.Equal(new Color(0.867f, 0.498f, 0.424f), bmi.GetColor(45f));
			Assert.Equal(Color.blue, new FatMailColorStrategy().GetColor(9f));
			// For the female strategy, 30.5 gives the midpoint of green and yellow.
			Assert.Equal(Color.Lerp(Color.green, Color.yellow, 0.5f), new FatFemailColorStrategy().GetColor(30.5f));
		}

		[Fact]
		public void MeasurementsConvertAndParseInTheCurrentCulture()
		{
			// 178 cm is 70.08 in: 5 whole feet and 10.08 inches, as the imperial table shows it;
			// back the other way, 5 ft 10 in is 70·2.54 = 177.8 cm.
			Assert.Equal(5f, 178f.LengthToFoot());
			Assert.Equal(10.08f, 178f.LengthToInch(100f));
			Assert.Equal(177.8f, MeasurementExtension.LengthToMetricSystem(5f, 10f), 3);
			Assert.Equal(80f, 80f.WeightToImperialSystem().WeightToMetricSystem(), 4);
			// 80 kg ≈ 176.37 lb, and the round trip returns 80 to 4 decimals.
			Assert.Equal(176.37f, 80f.WeightToImperialSystem(), 2);

			// Under German the comma is the decimal separator for parsing and formatting, and text
			// that is not a number throws FormatException.
			CultureInfo.CurrentCulture = new CultureInfo("de");
			Assert.Equal(80.5f, "80,5".ToFloat());
			Assert.Equal("80,5", 80.5f.ToLocaleString("0.#"));
			Assert.Throws<FormatException>(() => "kg".ToFloat());
		}

		[Fact]
		public void TheFieldsEditAtTheCaretAndTheSteppersRefuseWrongCharacters()
		{
			Start("de-DE");
			Do("click StartScreenView/startBtn", "click SexInputView/continueBtn", "click HeightInputView/continueBtn");
			// In German the point key enters a comma, and the second separator is refused, so
			// "80.5." becomes "80,5".
			Type(Weight, "80.5.");
			Assert.Equal("80,5", Text("WeightInputView/numInput/metricStepper/InputField"));
			// The remove button deletes the character before the caret, leaving "80,".
			Do("click WeightInputView/numInput/metricStepper/InputField/removeBtn");
			Assert.Equal("80,", Text("WeightInputView/numInput/metricStepper/InputField"));
			var field = Player.Find(root, "WeightInputView/numInput/metricStepper/InputField").GetComponent<InputFieldWithoutKeyboard>();
			(field.selectionAnchorPosition, field.selectionFocusPosition) = (0, 2);
			// With "80" selected, the first key replaces the selection and the next is inserted
			// after it, giving "75,".
			Do("wait 0.1", "call WeightInputView/numpad OnKeyClick 7", "call WeightInputView/numpad OnKeyClick 5");
			Assert.Equal("75,", field.text);
			(field.selectionAnchorPosition, field.selectionFocusPosition) = (0, 1);
			// With only the first character selected, remove deletes the selection and 8 takes its
			// place, giving "85,".
			Do("wait 0.1", "click WeightInputView/numInput/metricStepper/InputField/removeBtn", "call WeightInputView/numpad OnKeyClick 8");
			Assert.Equal("85,", field.text);
			// Leaving the field drops the trailing comma, so "85" is shown.
			Do("call WeightInputView OnPointerClick");
			Assert.Equal("85", Text("WeightInputView/numInput/metricStepper/InputField"));

			Do("key Escape", "click MenuView/menuBtn", "click MenuView/msrmBtn/button", "click MenuView/mrsmSubmenu/imperialBtn/button",
				"click MenuView/backBtn", "click MenuView/crossBtn");
			// The feet field refuses a decimal separator, so "6." stays "6".
			Type("click HeightInputView/numInput/imperialStepper/InputField", "6.");
			Assert.Equal("6", Text("HeightInputView/numInput/imperialStepper/InputField"));
			Type("click HeightInputView/numInput/imperialStepper/inputField_inch", "1");
			Do("call HeightInputView OnPointerClick");
			// 6 ft 1 in is 73·2.54 = 185.42 cm, and the table shows the inches with two digits,
			// 6'01.
			Assert.Equal(185.42f, MeasurementExtension.LengthToMetricSystem(6f, 1f), 2);
			Assert.Equal("6'01", Text("MainScreenView/mainTable/height/valueTF"));
			// An emptied inch field counts as zero inches, so the height becomes 6'00.
			Type("click HeightInputView/numInput/imperialStepper/inputField_inch", string.Empty);
			Do("click HeightInputView/numInput/imperialStepper/inputField_inch/removeBtn", "call HeightInputView OnPointerClick");
			Assert.Equal("6'00", Text("MainScreenView/mainTable/height/valueTF"));
		}

		[Fact]
		public void AnEntryOutsideTheRangeIsHeldInItAndAnEmptyOneIsKept()
		{
			Start();
			Do("click StartScreenView/startBtn", "click SexInputView/continueBtn");
			// 250 cm is above the range and is held at 200 once the field loses focus.
			Type(Height, "250");
			Do("call HeightInputView OnPointerClick");
			Assert.Equal("200", Text("HeightInputView/numInput/metricStepper/InputField"));

			Type(Height, string.Empty);
			// An emptied field keeps the last value, 200, in the field and in the table.
			Do("click HeightInputView/numInput/metricStepper/InputField/removeBtn", "call HeightInputView OnPointerClick");
			Assert.Equal("200", Text("HeightInputView/numInput/metricStepper/InputField"));
			Assert.Equal("200 cm", Text("MainScreenView/mainTable/height/valueTF"));
		}

		[Fact]
		public void TheStateServiceSavesAndLoadsSettingsAndAnswers()
		{
			// The folder is fresh, so neither load finds anything.
			var service = new StateService();
			Assert.False(service.TryLoadAppData(out AppData _));
			Assert.False(service.TryLoadUserData(out UserData _));

			service.SaveValues(new AppData { locale = "de", msrtSystem = "imperial" }, new UserData { sex = "w", height = 164f, weight = 60.5f, waist = 75f, neck = 32f, hip = 98f });
			service.SaveVersion("pro");

			// A second instance loads what the first saved, so the values are not only held by the
			// first.
			var loaded = new StateService();
			Assert.True(loaded.TryLoadAppData(out AppData app));
			Assert.True(loaded.TryLoadUserData(out UserData user));
			Assert.Equal(("de", "imperial"), (app.locale, app.msrtSystem));
			Assert.Equal(("w", 164f, 60.5f, 75f, 32f, 98f), (user.sex, user.height, user.weight, user.waist, user.neck, user.hip));
			// The saved version "pro" makes IsPro true.
			Assert.True(loaded.IsPro);
		}
	}
}
