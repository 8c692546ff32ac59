/*
 * Tracks the current and previous app state along with a history list. Every change, whether
 * forward or back, is announced with STATE_UPDATED through the context dispatcher.
 */
using System.Collections.Generic;
using UnityEngine;

using strange.extensions.dispatcher.eventdispatcher.api;
using strange.extensions.context.api;


namespace calrabex.model
{
	public class StatesModel : IStatesModel
	{
		private List<GameStates> history;

		public StatesModel()
		{
			history = new List<GameStates>();
		}

		[Inject(ContextKeys.CONTEXT_DISPATCHER)]
		public IEventDispatcher dispatcher
		{
			get;
			set;
		}


		public GameStates PrevState { get; private set; }
		public GameStates CurState { get; private set; }


		public void ChangeState( GameStates newState )
		{
			Debug.Log( "StatesModel:ChangeState " + newState );

			if(newState == CurState)
				return;

			PrevState = CurState;
			CurState = newState;
			history.Add( newState );

			dispatcher.Dispatch( controller.Events.STATE_UPDATED, newState );
		}


		/// <summary>
		/// Removes the newest entry and restores the one before it. For example, history A,B,C
		/// becomes A,B with CurState B and PrevState A. When only one entry remains, PrevState
		/// becomes CLOSE.
		/// </summary>
		public void Back()
		{
			// remove current state
			history.RemoveAt( history.Count - 1 );

			// set prev state
			PrevState = history.Count < 2 ? GameStates.CLOSE : history[history.Count - 2];

			// set last state
			CurState = history[history.Count - 1];

			Debug.Log( "StatesModel:Back " + CurState );

			dispatcher.Dispatch( controller.Events.STATE_UPDATED, CurState );
		}
	}
}
