/*
 * Switches the states model to the HELP state when run. It uses only the injected states model,
 * reads no payload and dispatches nothing.
 */
using UnityEngine;
using strange.extensions.command.impl;
using calrabex.model;
using calrabex.service;

namespace calrabex.controller
{
    public class ShowHelpCommand : Command
    {

        #region [SetInOutEvents]

        #endregion

        #region [Inject]

        [Inject]
        public IStatesModel StatesModel { get; set; }

        #endregion


        public override void Execute()
        {
            Debug.Log("ShowHelpCommand::Execute");

            StatesModel.ChangeState(GameStates.HELP);
        }
    }
}
