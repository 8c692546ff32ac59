/*
 * Sends the states model to SEX, the same wizard step StartCommand uses. It ignores the event
 * payload and dispatches nothing.
 */
using UnityEngine;
using strange.extensions.command.impl;
using calrabex.model;

namespace calrabex.controller
{
    public class StartEditCommand : EventCommand
    {

        #region [SetInOutEvents]

        #endregion

        #region [Inject]

        [Inject]
        public IStatesModel StateModel { get; set; }

        #endregion


        public override void Execute()
        {
            Debug.Log("StartEditCommand::Execute");

            StateModel.ChangeState(GameStates.SEX);
        }
    }
}
