/*
 * Computes a Base64 HMAC-SHA256 of a string, keyed with that same string's UTF-8 bytes, through
 * PCLCrypto's MAC provider.
 */
using System;
using System.Security.Cryptography;
using System.Text;
using PCLCrypto;

namespace Ixlevan.CMF.Core.Security
{
    public class CryptoService
    {
        private readonly bool _isServiceEnabled = true;

        public CryptoService(bool isServiceEnabled)
        {
            _isServiceEnabled = isServiceEnabled;
        }

        private byte[] ConvertStringToByte(string text)
        {
            return Encoding.UTF8.GetBytes(text);
        }

        public string GenerateSHA256(string input)
        {
            // Key and data are the same bytes, so equal inputs always give equal output; a null
            // input throws inside Encoding.GetBytes.
            byte[] key = ConvertStringToByte(input);
            byte[] data = ConvertStringToByte(input);

            var mac = WinRTCrypto.MacAlgorithmProvider.OpenAlgorithm(MacAlgorithm.HmacSha256);
            var hash = mac.CreateHash(key);

            hash.Append(data);
            // The 32-byte tag becomes a 44-character Base64 string.
            return Convert.ToBase64String(hash.GetValueAndReset());
        }
    }
}
