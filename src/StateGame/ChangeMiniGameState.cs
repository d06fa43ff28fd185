/*
 * Switches MiniGameData to the configured state, either on click or when EventCallBack is invoked,
 * depending on TriggerType.
 */
using UnityEngine;

namespace StateGame
{
	public class ChangeMiniGameState : MonoBehaviour
	{
		public ChangeStateTriggerType TriggerType;
		public GameState MiniGameState;
		
		/// <summary>
		/// Called by the UI on click; ignored unless the trigger type is Click.
		/// </summary>
		void OnClick ()
        {
			if(TriggerType == ChangeStateTriggerType.Click)
            {
				MiniGameData.Instance.State = MiniGameState;
			}
		}
		
		/// <summary>
		/// Public so it can be hooked to an event; ignored unless the trigger type is
		/// EventCallBack.
		/// </summary>
		public void EventCallBack ()
        {
			if(TriggerType == ChangeStateTriggerType.EventCallBack)
            {
				MiniGameData.Instance.State = MiniGameState;
			}
		}
	}
}
