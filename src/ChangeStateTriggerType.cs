/*
 * Lists two ways a state change can start: a click or an event callback.
 */
using UnityEngine;

public enum ChangeStateTriggerType
{
    Click,
    EventCallBack,
}
