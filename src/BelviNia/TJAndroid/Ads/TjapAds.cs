namespace BelviNia.TJAndroid.Ads
{
    /// <summary>
    /// Tjap：初始化结果以日志经 LORVOTEC.OnRecieveLog 回来
    /// </summary>
    public class TjapAds : AdsBase
    {
        public override void Init(string[] key)
        {
            if (key.Length == 0 || key[0] == null)
            {
                TJLogError("初始化错误");
                return;
            }
            jo = new UnityEngine.AndroidJavaObject("com.tjap.Main");
            jo.Call("setLogCallBack", "LORVOTEC", "OnRecieveLog");
            jo.Call("init", key[0]);
        }

        public override void InitSuccess()
        {
            TJLog("Tjap 初始化成功");
            hasInit = true;
        }

        public override void InitFail()
        {
            TJLogError("Tjap 初始化失败");
            hasInit = false;
        }
    }
}
