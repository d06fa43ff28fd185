/*
 * Reads a notice list, a byte count followed by int IDs, and only logs each ID; nothing is stored.
 */
using UnityEngine;
using UNetPkg;

public class INoticeHandler  {

    public static void GetNoticeListListener(int code, byte[] vt)
    {
        if (code != (int)INoticeMessage.GetNoticeList_CO)
        {
            return;
        }
        ByteStreamReader bsr = new ByteStreamReader(vt);
        // The count is a single byte, so at most 255 IDs are read.
        byte count = bsr.ReadByte();
        for (int i = 0; i < count; i++)
        {
            int id = bsr.ReadInt();
            Debug.Log("GetNoticeList : Notice ID = " + id);
        }
        bsr.Dispose();
    }
}
