/*
 * Applies a locale chosen by the user, and an unchanged locale does nothing. Otherwise the model
 * is updated first, because SaveAppData reads it, then the locale is saved and announced with
 * LOCAL_UPDATED.
 */
using UnityEngine;
using strange.extensions.command.impl;
using strange.extensions.injector;
using calrabex.model;
using calrabex.service;

namespace calrabex.controller
{
    public class UpdateLocaleByUserCommand : UpdateAppDataCommand
    {
        public override void Execute()
        {
            Debug.Log("UpdateLocaleByUserCommand::Execute");
            base.Execute();

            if (AppModel.Locale == data)
            {
                return;
            }

            AppModel.Locale = data;
            SaveAppData();
            dispatcher.Dispatch(Events.LOCAL_UPDATED, data);
        }
    }
}
