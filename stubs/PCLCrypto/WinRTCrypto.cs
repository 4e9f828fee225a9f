// Stand-in for PCLCrypto: the MAC calls the project makes (WinRTCrypto.MacAlgorithmProvider,
// OpenAlgorithm, CreateHash, Append, GetValueAndReset), handing on to System.Security.Cryptography.
using System.Security.Cryptography;

namespace PCLCrypto
{
    public enum MacAlgorithm
    {
        HmacSha256
    }

    public static class WinRTCrypto
    {
        public static MacAlgorithmProviderFactory MacAlgorithmProvider { get; } = new MacAlgorithmProviderFactory();
    }

    public class MacAlgorithmProviderFactory
    {
        /// <summary>
        /// The algorithm argument is ignored, so this stub always gives HMAC-SHA256, where
        /// PCLCrypto opens the algorithm it is given.
        /// </summary>
        public MacAlgorithmProvider OpenAlgorithm(MacAlgorithm algorithm)
        {
            return new MacAlgorithmProvider();
        }
    }

    public class MacAlgorithmProvider
    {
        public CryptographicHash CreateHash(byte[] keyMaterial)
        {
            return new CryptographicHash(IncrementalHash.CreateHMAC(HashAlgorithmName.SHA256, keyMaterial));
        }
    }

    public class CryptographicHash
    {
        private readonly IncrementalHash hash;

        public CryptographicHash(IncrementalHash hash)
        {
            this.hash = hash;
        }

        public void Append(byte[] data)
        {
            this.hash.AppendData(data);
        }

        public byte[] GetValueAndReset()
        {
            return this.hash.GetHashAndReset();
        }
    }
}
