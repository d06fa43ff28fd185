/*
 * Parses binary rank list responses into DataManager and chains the requests in pairs. The game
 * score handler of each scope clears its list, reads the entries, then requests the fever list for
 * the same scope with the matching handler. The fever handler ends the network wait with success.
 * Each entry is an int id, a length-prefixed UTF-8 name and an int value, so read order must match
 * the server's layout.
 */
using System;
using UnityEngine;
using LitJson;
using Ionic.Zlib;

using UNetPkg;
using StateGame;

public class IRankListHandler
{
    /// <summary>
    /// The world response has two sections, each led by a short count, both appended to the same
    /// list.
    /// </summary>
    public static void GetWorldScoreRankListHandler(Byte[] vt)
    {
        DataManager ins = DataManager.Instance;
        ins.ClearWorldRankGameScoreList();
        ByteStreamReader bsr = new ByteStreamReader(vt);
        short curCount = bsr.ReadShort();
        for (int i = 0; i < curCount; i++)
        {
            RankGameScore r = new RankGameScore();
            r.id = bsr.ReadInt();
            r.name = bsr.ReadUTF8WithLength();
            r.score = bsr.ReadInt();
            // Entries in the first section are ranked by their order in the stream, starting at 1.
            r.rank = i + 1;
            ins.Add2WorldRankGameScoreList(r);
            Debug.Log("GameScoreWorldRankList " + r.ToString());
        }
        // The second section carries an explicit rank after each score, read from the stream
        // instead of derived.
        curCount = bsr.ReadShort();
        for (int i = 0; i < curCount; i++)
        {
            RankGameScore r = new RankGameScore();
            r.id = bsr.ReadInt();
            r.name = bsr.ReadUTF8WithLength();
            r.score = bsr.ReadInt();
            r.rank = bsr.ReadInt();
            ins.Add2WorldRankGameScoreList(r);
            Debug.Log("GameScoreWorldRankList " + r.ToString());
        }
        bsr.Dispose();

        // The fever list is requested only after the score list is stored, so both arrive in
        // sequence.
        IRankList.GetWorldFeverRankList(GetWorldFeverRankListHandler);
    }

    /// <summary>
    /// Same two-section layout as the world score handler, with a fever value in place of the
    /// score.
    /// </summary>
    public static void GetWorldFeverRankListHandler(Byte[] vt)
    {
        DataManager ins = DataManager.Instance;
        ins.ClearWorldRankFeverList();
        ByteStreamReader bsr = new ByteStreamReader(vt);
        short curCount = bsr.ReadShort();
        for (int i = 0; i < curCount; i++)
        {
            RankFever r = new RankFever();
            r.id = bsr.ReadInt();
            r.name = bsr.ReadUTF8WithLength();
            r.fever = bsr.ReadInt();
            r.rank = i + 1;
            ins.Add2WorldRankFeverList(r);
            Debug.Log("FeverWorldRankList " + r.ToString());
        }
        curCount = bsr.ReadShort();
        for (int i = 0; i < curCount; i++)
        {
            RankFever r = new RankFever();
            r.id = bsr.ReadInt();
            r.name = bsr.ReadUTF8WithLength();
            r.fever = bsr.ReadInt();
            r.rank = bsr.ReadInt();
            ins.Add2WorldRankFeverList(r);
            Debug.Log("FeverWorldRankList " + r.ToString());
        }
        bsr.Dispose();

        // Ends the network wait with success after the second request of the world pair.
        NetWaitingUI.Instance.EndWait(true);
    }

    /// <summary>
    /// The friend response has a single section, ranked by stream order.
    /// </summary>
    public static void GetFriendScoreRankListHandler(Byte[] vt)
    {
        DataManager ins = DataManager.Instance;
        // The friend list is cleared first, so a repeated request replaces the friend entries
        // instead of appending to them.
        ins.ClearFriendRankGameScoreList();
        ByteStreamReader bsr = new ByteStreamReader(vt);
        short curCount = bsr.ReadShort();
        for (int i = 0; i < curCount; i++)
        {
            RankGameScore r = new RankGameScore();
            r.id = bsr.ReadInt();
            r.name = bsr.ReadUTF8WithLength();
            r.score = bsr.ReadInt();
            r.rank = i + 1;
            ins.Add2FriendRankGameScoreList(r);
            Debug.Log("GameScoreFriendRankList " + r.ToString());
        }
        bsr.Dispose();

        IRankList.GetFriendFeverRankList(GetFriendFeverRankListHandler);
    }

    /// <summary>
    /// Single section like the friend score list; this is the last request of the friend pair.
    /// </summary>
    public static void GetFriendFeverRankListHandler(Byte[] vt)
    {
        DataManager ins = DataManager.Instance;
        ins.ClearFriendRankFeverList();
        ByteStreamReader bsr = new ByteStreamReader(vt);
        short curCount = bsr.ReadShort();
        for (int i = 0; i < curCount; i++)
        {
            RankFever r = new RankFever();
            r.id = bsr.ReadInt();
            r.name = bsr.ReadUTF8WithLength();
            r.fever = bsr.ReadInt();
            r.rank = i + 1;
            ins.Add2FriendRankFeverList(r);
            Debug.Log("FeverFriendRankList " + r.ToString());
        }
        bsr.Dispose();

        NetWaitingUI.Instance.EndWait(true);
    }
}
