/*
 * Decodes mailbox messages and prize claims. The listener adds UpdateMessageList entries from a
 * short count of records and sets the new-message flag; the prize handler returns the claimed
 * item, if any, as the EndWait payload; the read handler reports state 1 as success.
 */
using UnityEngine;
using System;
using UNetPkg;

public class IMessageCenterHandler {

    public static void GetMessageListener(int code,  byte[] vt)
    {
        // Returns unless the code is GetMessageList_CO.
        if (code != (int)IMSGMessage.GetMessageList_CO)
        {
            return;
        }
        bool hasNewMessage = false;
        ByteStreamReader bsr = new ByteStreamReader(vt);
        short messageCount = bsr.ReadShort();
        for (int i = 0; i < messageCount; i++)
        {
            MessageData tmpMessageData = new MessageData();
            tmpMessageData.id = bsr.ReadInt();
            tmpMessageData.title = bsr.ReadUTF8WithLength();
            // A prize byte of 1 means the message has prizes, and only then is the prize list read
            // further down.
            tmpMessageData.hasPrize = bsr.ReadByte() == 1;
            tmpMessageData.text = bsr.ReadUTF8WithLength();
            tmpMessageData.time = GameDefine.DT_1970.AddMilliseconds(bsr.ReadLong());
            // The unread byte is inverted: 0 means new.
            tmpMessageData.isNew = bsr.ReadByte() == 0;

            if (tmpMessageData.isNew)
            {
                hasNewMessage = true;
            }

            //公告
            tmpMessageData.isNotice = !tmpMessageData.hasPrize;
            // Messages without prizes count as notices, and every message starts active.
            tmpMessageData.isActive = true;

            if (tmpMessageData.hasPrize)
            {
                // Each prize entry is an int ID and an int count, kept in parallel arrays.
                short prizeCount = bsr.ReadShort();
                tmpMessageData.prizeID = new int[prizeCount];
                tmpMessageData.prizeNum = new int[prizeCount];
                for(int prizeIndex = 0; prizeIndex < prizeCount;++prizeIndex)
                {
                    tmpMessageData.prizeID[prizeIndex] = bsr.ReadInt();
                    tmpMessageData.prizeNum[prizeIndex] = bsr.ReadInt();
                }
                
            }
            UpdateMessageList.AddItem(tmpMessageData);
        }

        // The flag is assigned rather than only set, so a push with no unread messages clears it.
        GameRunTimeEnv.Instance.MessageHasNewMessage = hasNewMessage;

    }

    

    //领取奖励
    public static void GetMessagePrizeHandler(byte[] vt)
    {
        ByteStreamReader bsr = new ByteStreamReader(vt);
        byte state = bsr.ReadByte();
        // A second byte of 1 means an item follows.
        bool hasItem = bsr.ReadByte() == 1;
        object result=null;
        if (hasItem)
        {
            SAItem tmpitem=  new SAItem();
            tmpitem.id = bsr.ReadInt();
            short skillnum = bsr.ReadShort();
            tmpitem.skillId = new int[skillnum];
            tmpitem.skilllv = new byte[skillnum];
            tmpitem.skillValue = new double[skillnum];
            for (int skillCount = 0; skillCount < skillnum; skillCount++)
            {
                tmpitem.skillId[skillCount] = bsr.ReadInt();
                tmpitem.skilllv[skillCount] = bsr.ReadByte();
                tmpitem.skillValue[skillCount] = bsr.ReadDouble();
            }
            // The item becomes the payload; without one the payload is null, even on success.
            result =  tmpitem;
        }
        
        bsr.Dispose();
        NetWaitingUI.Instance.EndWait(state == 1, result);
        Debug.Log("MessagePrize got:"+(state==1));
    }

    //读取消息回调
    public static void ReadMessageHandler(byte[] vt)
    {
        ByteStreamReader bsr = new ByteStreamReader(vt);
        byte state = bsr.ReadByte();
        bsr.Dispose();
        // State 1 means the message was marked read.
        NetWaitingUI.Instance.EndWait(state == 1, state);
        Debug.Log("MessagePrize read:" + (state == 1));
    }


    public static void UpdateMessageCenterHandler(byte[] vt)
    {
    }
}
