/*
 * Records the version string carried by the event, which is "pro" or "free" when sent at startup.
 * A repeat of the current version is ignored. Otherwise the model is updated, the version is
 * persisted through the state service, and VERSION_UPDATED is dispatched.
 */
using System;
using UnityEngine;
using strange.extensions.command.impl;
using calrabex.model;
using calrabex.service;

namespace calrabex.controller
{
    public class UpdateVersionCommand : EventCommand
    {

        #region [SetInOutEvents]

        #endregion

        #region [Inject]

        [Inject]
        public IAppModel AppModel { get; set; }

        [Inject]
        public IStateService StateService { get; set; }

        #endregion


        public override void Execute()
        {
            string version = (string)evt.data;

            if (AppModel.Version == version)
            {
                return;
            }

            AppModel.Version = version;
            StateService.SaveVersion(version);

            dispatcher.Dispatch(Events.VERSION_UPDATED, version);
        }
    }
}
