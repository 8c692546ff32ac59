/*
 * Handles a back input by calling Back on the injected states model. It reads no event payload and
 * has no other side effect.
 */
using UnityEngine;
using strange.extensions.command.impl;
using calrabex.model;
using calrabex.service;
using calrabex.vo;

namespace calrabex.controller
{
    public class BackInputCommand : Command
    {

        #region [SetInOutEvents]

        #endregion

        #region [Inject]

        [Inject]
        public IStatesModel StatesModel { get; set; }

        #endregion


        public override void Execute()
        {
            Debug.Log("BackInputCommand::Execute");

            StatesModel.Back();
        }
    }
}
