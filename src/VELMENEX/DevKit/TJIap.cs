/*
 * Holds a purchase hook: a KBI module whose Purchase does nothing unless overridden, taking a
 * Param that starts with a new Product and CallbackInfo already made.
 */
namespace VELMENEX.DevKit
{
    public static class TJIap
    {
        public class Api : KBI<Api>
        {
            public virtual void Purchase(Param param)
            {
            }
        }

        public class Product
        {
            public float price;
            public string name;
            public string description;
        }

        public class Param
        {
            public Product product = new Product();
            public CallbackInfo cbi = new CallbackInfo();
        }
    }
}
