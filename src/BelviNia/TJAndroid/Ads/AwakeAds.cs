/*
 * Wraps one Java awake-page object. The constructor registers LORVOTEC.OnAwakeResult as its
 * callback, SetTime passes the seconds to Java, and a result that arrives here is only logged.
 */
namespace BelviNia.TJAndroid.Ads
{
    /// <summary>
    /// 唤醒页：自动消失的秒数与结果，结果经 LORVOTEC.OnAwakeResult 回来
    /// </summary>
    public class AwakeAds : BelviNia.Tools.TJLogger
    {
        private UnityEngine.AndroidJavaObject jo;

        public AwakeAds()
        {
            jo = new UnityEngine.AndroidJavaObject("com.tj.awake.Main");
            jo.Call("setCallBack", "LORVOTEC", "OnAwakeResult");
        }

        public void SetTime(int time)
        {
            TJLog("唤醒页 " + time + " 秒后自动消失");
            jo.Call("setTime", time);
        }

        public void OnAwakeResult(string result)
        {
            TJLog("唤醒页结果:" + result);
        }
    }
}
