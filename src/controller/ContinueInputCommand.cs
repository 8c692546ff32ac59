/*
 * Advances the input wizard one step on a continue input, choosing the next state from the current
 * one. The order is sex, height and weight, then straight to main, or through waist, neck and hip
 * first when the state service reports the pro version. Each handled step first dispatches
 * SAVE_STATE and only then changes state.
 */
using UnityEngine;
using strange.extensions.command.impl;
using calrabex.model;
using calrabex.service;
using calrabex.vo;

namespace calrabex.controller
{
    public class ContinueInputCommand : EventCommand
    {

        #region [SetInOutEvents]

        #endregion

        #region [Inject]

        [Inject]
        public IAppModel AppModel { get; set; }

        [Inject]
        public IStatesModel StatesModel { get; set; }

        [Inject]
        public IStateService StateService { get; set; }

        #endregion


        public override void Execute()
        {
            Debug.Log("ContinueInputCommand::Execute");

            // Any state not listed, including MAIN, falls through with no save and no state
            // change.
            switch (StatesModel.CurState)
            {
                // The save request goes out while the model still reports the step being left.
                case GameStates.SEX:
                    dispatcher.Dispatch(Events.SAVE_STATE);
                    StatesModel.ChangeState(GameStates.HEIGHT);
                    break;
                case GameStates.HEIGHT:
                    dispatcher.Dispatch(Events.SAVE_STATE);
                    StatesModel.ChangeState(GameStates.WEIGHT);
                    break;
                case GameStates.WEIGHT:
                    dispatcher.Dispatch(Events.SAVE_STATE);
                    // Only pro users get the three extra measurement steps; free users leave the
                    // wizard right after weight.
                    if (StateService.IsPro)
                    {
                        StatesModel.ChangeState(GameStates.WAIST);
                    }
                    else
                    {
                        StatesModel.ChangeState(GameStates.MAIN);
                    }
                    break;
                case GameStates.WAIST:
                    dispatcher.Dispatch(Events.SAVE_STATE);
                    StatesModel.ChangeState(GameStates.NECK);
                    break;
                case GameStates.NECK:
                    dispatcher.Dispatch(Events.SAVE_STATE);
                    StatesModel.ChangeState(GameStates.HIP);
                    break;
                case GameStates.HIP:
                    dispatcher.Dispatch(Events.SAVE_STATE);
                    StatesModel.ChangeState(GameStates.MAIN);
                    break;
            }
        }
    }
}
