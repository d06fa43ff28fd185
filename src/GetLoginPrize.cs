/*
 * When clicked, requests the login prize through the account API.
 */
using UnityEngine;
using UNetPkg;

public class GetLoginPrize : MonoBehaviour
{
    void OnClick()
    {
        IAccount.GetLoginPrize(IAccountHandler.GetLoginPrize);
    }
}
