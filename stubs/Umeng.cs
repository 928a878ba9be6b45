// Stand-in for the Umeng analytics SDK: it reports nothing and prints each call instead.
using System;

namespace Umeng
{
    public class Analytics
    {
        public static void PageEnd(string page) => Console.WriteLine("umeng: PageEnd " + page);
    }

    public class GA : Analytics
    {
        public static void StartLevel(string level) => Console.WriteLine("umeng: StartLevel " + level);
    }
}
