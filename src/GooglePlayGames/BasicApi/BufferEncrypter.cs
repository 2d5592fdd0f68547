namespace GooglePlayGames.BasicApi
{
    /// <summary>
    /// Defines a method for encrypting and decrypting buffers in saved games.
    /// </summary><param name="encrypt">If set to <c>true</c>, encrypt. Otherwise, decrypt.</param>
    /// <param name="data">The data to be decrypted or encrypted.</param>
    /// <returns>The encrypted or decrypted data as a byte array.</returns>
    public delegate byte[] BufferEncrypter(bool encrypt, byte[] data);
}
