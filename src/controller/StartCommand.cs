/*
 * Moves the states model into SEX, the first step of the input wizard, when run. It reads no
 * payload and dispatches no events.
 */
using UnityEngine;
using strange.extensions.command.impl;
using calrabex.model;

namespace calrabex.controller
{
    public class StartCommand : EventCommand
    {

        #region [SetInOutEvents]

        #endregion

        #region [Inject]

        [Inject]
        public IStatesModel StateModel { get; set; }

        #endregion


        public override void Execute()
        {
            Debug.Log("StartCommand::Execute");

            StateModel.ChangeState(GameStates.SEX);
        }
    }
}
