/*
 * Puts the states model into the MENU state. Nothing else is read or changed, and no event is
 * dispatched by this command.
 */
using UnityEngine;
using strange.extensions.command.impl;
using calrabex.model;
using calrabex.service;

namespace calrabex.controller
{
    public class ShowMenuCommand : Command
    {

        #region [SetInOutEvents]

        #endregion

        #region [Inject]

        [Inject]
        public IStatesModel StatesModel { get; set; }

        #endregion


        public override void Execute()
        {
            Debug.Log("ShowMenuCommand::Execute");

            StatesModel.ChangeState(GameStates.MENU);
        }
    }
}
