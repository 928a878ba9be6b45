// Stand-in for the banner-ad plug-in: it shows no ads and prints each call instead.
public class AdsInit
{
    public static void CloseBanner() => System.Console.WriteLine("ads: CloseBanner");
}
