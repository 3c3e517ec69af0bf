/// <summary>
/// 分享平台
/// </summary>
public enum Platform
{
    QQ,
    QZONE,
    WEIXIN,
    WEIXIN_CIRCLE,
    SINA,
}
