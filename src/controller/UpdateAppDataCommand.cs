/*
 * Serves as the base for commands that change an app setting. Execute stores the event payload as
 * a string in data, and SaveAppData writes the model's current measurement system and locale
 * through the state service.
 */
using strange.extensions.command.impl;
using strange.extensions.injector;
using calrabex.model;
using UnityEngine;
using calrabex.service;

namespace calrabex.controller
{
    public class UpdateAppDataCommand : EventCommand
    {
        /// <summary>
        /// Filled by Execute; subclasses call base.Execute before reading it.
        /// </summary>
        protected string data;

        #region [Inject]

        [Inject]
        public IAppModel AppModel { get; set; }

        [Inject]
        public IStateService StateService { get; set; }

        #endregion


        public override void Execute()
        {
            Debug.Log("UpdateAppDataCommand::Execute " + evt.data);
            data = evt.data.ToString();
        }

        protected void SaveAppData()
        {
            AppData appData = new AppData();
            appData.msrtSystem = AppModel.MsrtSystem;
            appData.locale = AppModel.Locale;
            StateService.SaveAppData(appData);
        }
    }
}
