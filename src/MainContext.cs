/*
 * Sets up the app's dependency-injection container. It maps each model and service interface to
 * one shared implementation, ties each dispatched event to the command class that runs when it
 * fires, and pairs each view type with its mediator. The StrangeIoC context calls mapBindings
 * during startup, before it fires ContextEvent.START, so the start command finds every binding
 * already in place. Views, commands and mediators then share state only through the injected
 * singletons and the context dispatcher.
 */
using UnityEngine;
using strange.extensions.context.impl;
using calrabex.model;
using calrabex.view.ui;
using calrabex.view.ui.screens;
using calrabex.view.ui.screens.main;
using calrabex.view;
using calrabex.service;
using calrabex.controller;
using calrabex.view.ui.menu;
using calrabex.controller.userData;

namespace calrabex
{
	/// <summary>
	/// Root context. It is built with the MonoBehaviour that hosts it, and that object becomes the
	/// context view.
	/// </summary>
	public class MainContext : MVCSContext
	{
		public MainContext(MonoBehaviour view) : base(view)
		{

		}


		/// <summary>
		/// Every type that is injected, run as a command or mediated has to be registered here. An
		/// interface with no binding here can't be resolved where it is injected.
		/// </summary>
		protected override void mapBindings()
		{
			// ToSingleton makes every injection point share one instance, so values one command
			// writes are what every mediator and later command reads.
			injectionBinder.Bind<IAppModel>().To<AppModel>().ToSingleton();
			injectionBinder.Bind<IUserDataModel>().To<UserDataModel>().ToSingleton();
			injectionBinder.Bind<IStatesModel>().To<StatesModel>().ToSingleton();
			injectionBinder.Bind<IStatisticsDataModel>().To<StatisticsDataModel>().ToSingleton();

			injectionBinder.Bind<IStateService>().To<StateService>().ToSingleton();
			injectionBinder.Bind<IPurchaseService>().To<PurcshaserService>().ToSingleton();

			// Once drops this binding after its first dispatch, so the app start command runs only
			// once. Events.START below is a separate event that can fire again.
			commandBinder.Bind( ContextEvent.START ).To<StartAppCommand>().Once();
			// A new command instance is created on each dispatch of its event and keeps no state
			// between runs. Lasting data belongs in the singleton models above.
			commandBinder.Bind( Events.START ).To<StartCommand>();
			commandBinder.Bind( Events.LOCAL_UPDATED ).To<UpdateLocalizatorCommand>();
			commandBinder.Bind( Events.SHOW_HELP ).To<ShowHelpCommand>();
			commandBinder.Bind( Events.SHOW_MENU ).To<ShowMenuCommand>();
			commandBinder.Bind( Events.SHOW_ABOUT ).To<ShowAboutCommand>();
			commandBinder.Bind( Events.SHOW_UPGRADE ).To<ShowUpgradeCommand>();
			commandBinder.Bind( Events.UPDATE_LOCAL_BY_USER ).To<UpdateLocaleByUserCommand>();
			commandBinder.Bind( Events.UPDATE_LOCAL ).To<UpdateLocaleCommand>();
			commandBinder.Bind( Events.UPDATE_VERSION ).To<UpdateVersionCommand>();
			commandBinder.Bind( Events.UPDATE_MEASUREMENT_SYSTEM ).To<UpdateMsrmSystemCommand>();

			// One command per measurement input. The threshold updates below are bound to their
			// own separate events.
			commandBinder.Bind( Events.UPDATE_SEX ).To<UpdateSexCommand>();
			commandBinder.Bind( Events.UPDATE_HEIGHT ).To<UpdateHeightCommand>();
			commandBinder.Bind( Events.UPDATE_WEIGHT ).To<UpdateWeightCommand>();
			commandBinder.Bind( Events.UPDATE_WAIST ).To<UpdateWaistCommand>();
			commandBinder.Bind( Events.UPDATE_NECK ).To<UpdateNeckCommand>();
			commandBinder.Bind( Events.UPDATE_HIP ).To<UpdateHipCommand>();
			commandBinder.Bind( Events.UPDATE_BMI ).To<UpdateBmiCommand>();
			commandBinder.Bind( Events.UPDATE_FAT ).To<UpdateFatCommand>();
			commandBinder.Bind( Events.UPDATED_FAT_POSSIBLE ).To<UpdateFatPossibleCommand>();

			commandBinder.Bind( Events.UPDATE_HEIGHT_THRESHOLD ).To<UpdateHeightThresholdsCommand>();
			commandBinder.Bind( Events.UPDATE_WEIGHT_THRESHOLD ).To<UpdateWeightThresholdsCommand>();
			commandBinder.Bind( Events.UPDATE_WAIST_THRESHOLD ).To<UpdateWaistThresholdsCommand>();
			commandBinder.Bind( Events.UPDATE_NECK_THRESHOLD ).To<UpdateNeckThresholdsCommand>();
			commandBinder.Bind( Events.UPDATE_HIP_THRESHOLD ).To<UpdateHipThresholdsCommand>();

			commandBinder.Bind( Events.BACK_INPUT ).To<BackInputCommand>();
			commandBinder.Bind( Events.CONTINUE_INPUT ).To<ContinueInputCommand>();
			commandBinder.Bind( Events.START_EDIT ).To<StartEditCommand>();
			commandBinder.Bind( Events.SAVE_STATE ).To<SaveStateCommand>();

			// A mediator is created and attached when a view of the bound type registers with the
			// context, and it goes away with that view.
			mediationBinder.Bind<MenuView>().To<MenuMediator>();
			mediationBinder.Bind<TitleView>().To<TitleMediator>();
			mediationBinder.Bind<SplashScreenView>().To<SplashScreenMediator>();
			mediationBinder.Bind<HelpScreenView>().To<HelpScreenMediator>();
			mediationBinder.Bind<AboutScreenView>().To<AboutScreenMediator>();
			mediationBinder.Bind<UpgradeScreenView>().To<UpgradeScreenMediator>();
			mediationBinder.Bind<ModelsRenderView>().To<ModelsRenderMediator>();
			mediationBinder.Bind<StartScreenView>().To<StartScreenMediator>();
			mediationBinder.Bind<SexInputView>().To<SexInputMediator>();
			mediationBinder.Bind<HeightInputView>().To<HeightInputMediator>();
			mediationBinder.Bind<WeightInputView>().To<WeightInputMediator>();
			mediationBinder.Bind<WaistInputView>().To<WaistInputMediator>();
			mediationBinder.Bind<NeckInputView>().To<NeckInputMediator>();
			mediationBinder.Bind<HipInputView>().To<HipInputMediator>();
			mediationBinder.Bind<MainScreenView>().To<MainScreenMediator>();
			mediationBinder.Bind<HumanView>().To<HumanMediator>();
			mediationBinder.Bind<CloseAppPopupView>().To<CloseAppPopupMediator>();
			mediationBinder.Bind<OverUIMouseControllerView>().To<OverUIMouseControllerMediator>();
		}
	}
}
