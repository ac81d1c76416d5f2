/*
 * Stand-in for the Facebook sign-in SDK, which is not rebuilt here: Init only records that it ran.
 */
namespace Facebook.Unity
{
    public static class FB
    {
        public static bool IsInitialized { get; private set; }

        public static void Init() => IsInitialized = true;
    }
}
