/*
 * Keeps a one-time flag: the first Init call sets it, and any later call changes nothing.
 */
namespace Cymevio.Database.Shared.Win.Editor
{
    public static class InitParser
    {
        private static bool isInit = false;

        public static void Init()
        {
            if (isInit == false)
            {
                isInit = true;
            }
        }
    }
}
