using System;
using System.Text;

/// <summary>
/// Saved coins and scores are kept as Base64 of their decimal text; DecryptionScript reads them back.
/// </summary>
public static class EncryptionScript
{
    public static string EncryptionInt64(long value)
    {
        return Convert.ToBase64String(Encoding.UTF8.GetBytes(value.ToString()));
    }
}
