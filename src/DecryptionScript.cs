using System;
using System.Text;

public static class DecryptionScript
{
    /// <summary>
    /// Reads back what EncryptionScript wrote; a missing PlayerPrefs key reads "", which is 0.
    /// </summary>
    public static long DecryptionToLong(string value)
    {
        string text = Encoding.UTF8.GetString(Convert.FromBase64String(value));
        return text == "" ? 0 : long.Parse(text);
    }

    public static int DecryptionToInt(string value)
    {
        return (int)DecryptionToLong(value);
    }
}
