/*
 * Update progress stages, numbered from 0 at begin to 5 at end, with -1 for error and 6 when
 * nothing changed.
 */
using UnityEngine;

public enum UpdateProgressDefine
{
    UpdateProgressMessage_PROGRESS_ERROR = -1,
    UpdateProgressMessage_PROGRESS_BEGIN = 0,
    UpdateProgressMessage_PROGRESS_CHECK = 1,
    UpdateProgressMessage_PROGRESS_CHECKING = 2,
    UpdateProgressMessage_PROGRESS_UPDATING = 3,
    UpdateProgressMessage_PROGRESS_UNZIP = 4,
    UpdateProgressMessage_PROGRESS_END = 5,
    UpdateProgressMessage_PROGRESS_WITHOUT_CHANGE = 6,
}
