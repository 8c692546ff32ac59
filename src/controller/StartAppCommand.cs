/*
 * Boots the app by setting the screen sleep timeout, entering INIT, loading male and female
 * statistics, restoring or creating the configuration, and finally initializing purchasing.
 * Restoring is done entirely by dispatching update events, so the same handlers serve saved values
 * and first-run defaults. A first run ends in START, while a run with both saved records ends in
 * MAIN.
 */
using UnityEngine;
using strange.extensions.command.impl;
using calrabex.model;
using calrabex.service;
using calrabex.vo;

namespace calrabex.controller
{
    public class StartAppCommand : EventCommand
    {

        #region [SetInOutEvents]

        #endregion

        #region [Inject]

        [Inject]
        public IAppModel AppModel { get; set; }

        [Inject]
        public IUserDataModel UserDataModel { get; set; }

        [Inject]
        public IStatesModel StateModel { get; set; }

        [Inject]
        public IStateService StateService { get; set; }

        [Inject]
        public IPurchaseService PurcshaserService { get; set; }

        [Inject]
        public IStatisticsDataModel StatisticsModel { get; set; }


        #endregion


        public override void Execute()
        {
            Debug.Log("StartAppCommand::Execute");

            Screen.sleepTimeout = 15;

            StateModel.ChangeState(GameStates.INIT);
            InitStatistics();
            SetupConfig();
            SetupPurchaser();
        }

        private void SetupConfig()
        {
            AppData appData;
            UserData userData;
            // The && short-circuits, so user data is only loaded after app data loaded. If either
            // load fails, the whole start is treated as a first run.
            if (StateService.TryLoadAppData(out appData) && StateService.TryLoadUserData(out userData))
            {
                SecondRun(appData, userData);
            }
            else
            {
                FirstRun();
            }
        }

        private void SetupPurchaser()
        {
            PurcshaserService.Init();
            // IsPro is read after Init, and its result goes out as "pro" or "free".
            dispatcher.Dispatch(Events.UPDATE_VERSION, (StateService.IsPro) ? "pro" : "free");
        }

        private void FirstRun()
        {
            SetDefaultAppConfig();
            SetDefaultUserModel();
            StateModel.ChangeState(GameStates.START);
        }

        private void SetDefaultAppConfig()
        {
            dispatcher.Dispatch(Events.UPDATE_LOCAL, GetDeviceLocale());
            dispatcher.Dispatch(Events.UPDATE_MEASUREMENT_SYSTEM, "metric");
        }

        private void SetDefaultUserModel()
        {
            dispatcher.Dispatch(Events.UPDATE_SEX, "m");
        }

        private void SecondRun(AppData appData, UserData userData)
        {
            string locale = appData.locale;
            // A saved but empty locale falls back to the device language, as on a first run.
            if (locale == string.Empty)
            {
                locale = GetDeviceLocale();
            }
            dispatcher.Dispatch(Events.UPDATE_LOCAL, locale);
            dispatcher.Dispatch(Events.UPDATE_MEASUREMENT_SYSTEM, appData.msrtSystem);

            // Sex goes out before the measurements so that any reset tied to a sex change happens
            // before the saved values arrive.
            dispatcher.Dispatch(Events.UPDATE_SEX, userData.sex);
            dispatcher.Dispatch(Events.UPDATE_HEIGHT, userData.height);
            dispatcher.Dispatch(Events.UPDATE_WEIGHT, userData.weight);
            dispatcher.Dispatch(Events.UPDATE_WAIST, userData.waist);
            dispatcher.Dispatch(Events.UPDATE_NECK, userData.neck);
            dispatcher.Dispatch(Events.UPDATE_HIP, userData.hip);

            StateModel.ChangeState(GameStates.MAIN);
        }

        private void InitStatistics()
        {
            StatisticsModel.InitMaleData();
            StatisticsModel.InitFemaleData();
        }

        private string GetDeviceLocale()
        {
            // A German system language maps to "de"; every other language maps to "en".
            return (Application.systemLanguage == SystemLanguage.German) ? "de" : "en";
        }
    }
}
