/*
 * Opens the about screen and tells listeners where its scroll view should start.
 */
using UnityEngine;
using strange.extensions.command.impl;
using calrabex.model;

namespace calrabex.controller
{
    public class ShowAboutCommand : EventCommand
    {

        #region [SetInOutEvents]

        #endregion

        #region [Inject]

        [Inject]
        public IStatesModel StatesModel { get; set; }

        #endregion


        public override void Execute()
        {
            Debug.Log("ShowAboutCommand::Execute");

            float normalizedScroll = 1f;

            // Coming from the upgrade screen, that state is left with Back first and the scroll
            // goes to 0; from anywhere else it stays at 1.
            if (StatesModel.CurState == GameStates.UPGRADE)
            {
                normalizedScroll = 0.0f;
                StatesModel.Back();
            }

            StatesModel.ChangeState(GameStates.ABOUT);

            dispatcher.Dispatch(Events.UPDATE_SCROLL_ABOUT_POSITION, normalizedScroll);
        }
    }
}
