/*
 * Holds a public channel string on a Manager type derived from KBI.
 */
namespace VELMENEX.DevKit
{
    public static class APP
    {
        public class Manager : KBI<Manager>
        {
            public string channel;
        }
    }
}
