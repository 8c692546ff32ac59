/*
 * Rebroadcasts the event payload as a string with LOCAL_UPDATED. Unlike the user-driven locale
 * command, it writes nothing to the app model and saves nothing.
 */
using UnityEngine;
using strange.extensions.command.impl;
using strange.extensions.injector;
using calrabex.model;
using calrabex.service;

namespace calrabex.controller
{
    public class UpdateLocaleCommand : EventCommand
    {
        #region [Inject]

        [Inject]
        public IAppModel AppModel { get; set; }

        #endregion


        public override void Execute()
        {
            Debug.Log("UpdateLocalCommand::Execute " + evt.data);
            string locale = evt.data.ToString();

            dispatcher.Dispatch(Events.LOCAL_UPDATED, locale);
        }
    }
}
