using UnityEngine;

public static class AspectRatio
{
    /// <summary>
    /// Screen.width : Screen.height in lowest terms; 1080x2220 gives (18, 37).
    /// </summary>
    public static Vector2 GetAspectRatio()
    {
        int gcd = GreatestCommonDivisor(Screen.width, Screen.height);
        return new Vector2(Screen.width / gcd, Screen.height / gcd);
    }

    static int GreatestCommonDivisor(int a, int b)
    {
        return b == 0 ? a : GreatestCommonDivisor(b, a % b);
    }
}
