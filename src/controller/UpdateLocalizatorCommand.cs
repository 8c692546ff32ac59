/*
 * Reconfigures the Localizator with the locale string from the event payload. Only then does it
 * dispatch UPDATE_TRANSLATIONS, so any refresh triggered by that event runs after the new locale
 * is set up.
 */
using UnityEngine;
using strange.extensions.command.impl;
using strange.extensions.injector;
using calrabex.model;
using calrabex.service;
using calrabex.helper;

namespace calrabex.controller
{
    public class UpdateLocalizatorCommand : EventCommand
    {
        #region [Inject]

        [Inject]
        public IAppModel AppModel { get; set; }

        #endregion


        public override void Execute()
        {
            Debug.Log("UpdateLocalizatorCommand::Execute " + evt.data);
            string locale = evt.data.ToString();
            Localizator.Setup(locale);

            dispatcher.Dispatch(Events.UPDATE_TRANSLATIONS);
        }
    }
}
