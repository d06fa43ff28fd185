/*
 * Dialog button sets: retry with cancel, or retry alone.
 */
using UnityEngine;

public enum WIN_TYPE
{
    WIN_TYPE_RETRY_CANCEL,
    WIN_TYPE_RETRY,
}
