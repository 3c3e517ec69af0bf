/*
 * Declares six event values, numbered 0 to 5 in the order listed.
 */
namespace VELMENEX.DevKit
{
    public enum EventType
    {
        曝光,
        没有广告,
        关闭,
        发放奖励,
        不发奖励,
        结束,
    }
}
