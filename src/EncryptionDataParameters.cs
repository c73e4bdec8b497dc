/// <summary>
/// Byte keys 0, 1 and 2 for the encryption mode and two secrets, followed by the mode values.
/// </summary>
public static class EncryptionDataParameters
{
    public const byte Mode = 0;
    public const byte Secret1 = 1;
    public const byte Secret2 = 2;
}

public enum EncryptionMode
{
    PayloadEncryption = 0,
    DatagramEncryption = 10
}
