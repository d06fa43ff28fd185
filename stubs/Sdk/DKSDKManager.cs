// Stand-in for the Duoku platform SDK's Unity manager (DKSDKManager): sign-in and billing are answered here,
// through the callbacks the game registers, as LitJson JSON objects; nothing leaves the machine. Like the SDK's
// Java side (UnitySendMessage), an answer arrives on a later frame, from a persistent object of its own.
// Sign-in succeeds with the account from the settings DUOKU_USER_NAME / DUOKU_USER_ID / DUOKU_SESSION
// (defaults: the machine's user name, that name as id, "session-<id>"). A purchase is answered unpaid; only a
// test's own NextPaymentPaid = true makes the next one paid.
using System;
using System.Collections.Generic;
using LitJson;
using UnityEngine;

public class DKSDKManager
{
    // JSON keys of the answers.
    public const string FUNCTION_STATE_CODE = "function_state_code";
    public const string USER_NAME = "user_name";
    public const string USER_ID = "user_id";
    public const string USER_SESSIONID = "user_sessionid";
    public const string ORDER_ID = "order_id";
    public const string RECEIPT = "receipt";

    // Values of FUNCTION_STATE_CODE.
    public const int LOGIN_STATE_SUCCESS = 1;
    public const int LOGIN_STATE_NEEDLOGIN = 2;
    public const int LOGIN_STATE_CHANGE_USER = 3;
    public const int PAYMENT_STATE_SUCCESS = 11;
    public const int PAYMENT_STATE_FAILED = 12;

    public delegate void StringCallback(string json);

    private static DKSDKManager mInstance = new DKSDKManager();

    public static DKSDKManager Instance
    {
        get { return mInstance; }
    }

    // Set by tests: the state of the next sign-in answer; back to LOGIN_STATE_SUCCESS once it is sent.
    public int NextLoginState = LOGIN_STATE_SUCCESS;
    // Set only by a test's own call: the next purchase is answered paid; back to false once it is sent.
    public bool NextPaymentPaid;

    private StringCallback mLoginCallBack;
    private StringCallback mPaymentCallBack;
    private List<Action> mAnswers = new List<Action>();
    private Receiver mReceiver;

    private class Receiver : MonoBehaviour
    {
        void Update()
        {
            List<Action> answers = new List<Action>(Instance.mAnswers);
            Instance.mAnswers.Clear();
            foreach (Action answer in answers)
            {
                answer();
            }
        }
    }

    public void setCallBackLoginResult(StringCallback callback)
    {
        mLoginCallBack = callback;
    }

    public void setCallBackPaymentResult(StringCallback callback)
    {
        mPaymentCallBack = callback;
    }

    /// <summary>
    /// There is no SDK exit dialog here, so the exit callback is never called.
    /// </summary>
    public void setCallBackExitApp(StringCallback callback)
    {
    }

    public void duokiLogin()
    {
        int state = NextLoginState;
        NextLoginState = LOGIN_STATE_SUCCESS;
        JsonData json = new JsonData();
        json[FUNCTION_STATE_CODE] = state;
        if (state == LOGIN_STATE_SUCCESS)
        {
            string name = Setting("DUOKU_USER_NAME", Environment.UserName);
            string id = Setting("DUOKU_USER_ID", name);
            json[USER_NAME] = name;
            json[USER_ID] = id;
            json[USER_SESSIONID] = Setting("DUOKU_SESSION", "session-" + id);
        }
        Answer("duokiLogin", mLoginCallBack, json);
    }

    public void buyProduct(int price, int ratio, string productName, string orderId, string desc)
    {
        Debug.Log("DKSDKManager.buyProduct " + productName + " (" + desc + ") price=" + price + " ratio=" + ratio
            + " order=" + orderId);
        bool paid = NextPaymentPaid;
        NextPaymentPaid = false;
        JsonData json = new JsonData();
        json[FUNCTION_STATE_CODE] = paid ? PAYMENT_STATE_SUCCESS : PAYMENT_STATE_FAILED;
        json[ORDER_ID] = orderId;
        if (paid)
        {
            json[RECEIPT] = "receipt-" + orderId;
        }
        Answer("buyProduct", mPaymentCallBack, json);
    }

    public void startPaymentVerify()
    {
        Debug.Log("DKSDKManager.startPaymentVerify");
    }

    public void sendVerifyOrderResult(string orderInfo, int result)
    {
        Debug.Log("DKSDKManager.sendVerifyOrderResult " + orderInfo + " result=" + result);
    }

    public void destroy()
    {
        Debug.Log("DKSDKManager.destroy");
    }

    private static string Setting(string name, string defaultValue)
    {
        string value = Environment.GetEnvironmentVariable(name);
        return string.IsNullOrEmpty(value) ? defaultValue : value;
    }

    private void Answer(string call, StringCallback callback, JsonData json)
    {
        string s = json.ToJson();
        Debug.Log("DKSDKManager." + call + " answers " + s);
        // Answers of an app that has ended end with it.
        if (mReceiver == null)
        {
            mAnswers.Clear();
            GameObject go = new GameObject("DKSDKManager");
            GameObject.DontDestroyOnLoad(go);
            mReceiver = go.AddComponent<Receiver>();
        }
        if (callback != null)
        {
            mAnswers.Add(() => callback(s));
        }
    }
}
