/*
 * Persists the current app settings and user measurements. It copies them from the models into
 * fresh AppData and UserData objects and hands both to the state service in one SaveValues call.
 */
using UnityEngine;
using strange.extensions.command.impl;
using calrabex.model;
using calrabex.service;
using calrabex.vo;

namespace calrabex.controller
{
    public class SaveStateCommand : Command
    {

        #region [SetInOutEvents]

        #endregion

        #region [Inject]

        [Inject]
        public IAppModel AppModel { get; set; }

        [Inject]
        public IUserDataModel UserDataModel { get; set; }

        [Inject]
        public IStateService StateService { get; set; }

        #endregion


        public override void Execute()
        {
            Debug.Log("SaveStateCommand::Execute");

            AppData appData = new AppData();
            appData.msrtSystem = AppModel.MsrtSystem;
            appData.locale = AppModel.Locale;

            // Sex, height, weight, waist, hip and neck are copied; the fat value held by the user
            // model is not part of the saved snapshot.
            UserData userData = new UserData();
            userData.sex = UserDataModel.Sex;
            userData.height = UserDataModel.Height;
            userData.weight = UserDataModel.Weight;
            userData.waist = UserDataModel.Waist;
            userData.hip = UserDataModel.Hip;
            userData.neck = UserDataModel.Neck;

            StateService.SaveValues(appData, userData);
        }
    }
}
