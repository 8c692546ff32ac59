/*
 * Applies a new measurement system the same way the user locale command applies a locale. An equal
 * value is a no-op; otherwise the model is updated, SaveAppData runs, and
 * MEASUREMENT_SYSTEM_UPDATED carries the new value.
 */
using UnityEngine;
using strange.extensions.command.impl;
using strange.extensions.injector;
using calrabex.model;
using calrabex.service;

namespace calrabex.controller
{
    public class UpdateMsrmSystemCommand : UpdateAppDataCommand
    {
        public override void Execute()
        {
            Debug.Log("UpdateMsrmSystemCommand::Execute");
            base.Execute();

            if (AppModel.MsrtSystem == data)
            {
                return;
            }

            AppModel.MsrtSystem = data;
            SaveAppData();
            dispatcher.Dispatch(Events.MEASUREMENT_SYSTEM_UPDATED, data);
        }
    }
}
