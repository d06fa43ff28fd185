// Stand-in for Unity's Android Java bridge (UnityEngine.AndroidJavaClass, AndroidJavaObject), only as
// Utils.GetFileFromApkAsset uses it: UnityPlayer.currentActivity gives an object standing for the activity, and
// the game's asset helper GetFile(name, activity) returns the bytes of that file from the assets folder shipped
// beside the programs (AppContext.BaseDirectory/assets), or null when there is no such file.
using System;
using System.IO;

namespace UnityEngine
{
    public class AndroidJavaObject : IDisposable
    {
        private string mClassName;

        internal AndroidJavaObject(string className)
        {
            mClassName = className;
        }

        public FieldType GetStatic<FieldType>(string fieldName)
        {
            if (mClassName == "com.unity3d.player.UnityPlayer" && fieldName == "currentActivity")
            {
                return (FieldType)(object)new AndroidJavaObject("com.unity3d.player.UnityPlayerActivity");
            }
            throw new InvalidOperationException("no static field " + mClassName + "." + fieldName);
        }

        public ReturnType CallStatic<ReturnType>(string methodName, params object[] args)
        {
            // The only static method the game calls is its asset helper's GetFile(name, activity).
            if (methodName == "GetFile" && args.Length == 2 && args[1] is AndroidJavaObject)
            {
                string path = Path.Combine(AppContext.BaseDirectory, "assets", (string)args[0]);
                return (ReturnType)(object)(File.Exists(path) ? File.ReadAllBytes(path) : null);
            }
            throw new InvalidOperationException("no static method " + mClassName + "." + methodName);
        }

        public void Dispose()
        {
        }
    }

    public class AndroidJavaClass : AndroidJavaObject
    {
        public AndroidJavaClass(string className) : base(className)
        {
        }
    }
}
