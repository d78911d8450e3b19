/*
 * Creates a user ID from 4 bytes of the cryptographic random generator, read as a 32-bit unsigned
 * integer. It draws again whenever the result is 0, so 0 is never returned.
 */
using System;
using System.Security.Cryptography;

/// <summary>
/// ユーザーID用の0でない乱数を作る
/// </summary>
public class IDFactory
{
    private RandomNumberGenerator generator = RandomNumberGenerator.Create();

    public uint CreateID()
    {
        byte[] bytes = new byte[4];
        uint id = 0;
        while (id == 0)
        {
            generator.GetBytes(bytes);
            id = BitConverter.ToUInt32(bytes, 0);
        }
        return id;
    }
}
