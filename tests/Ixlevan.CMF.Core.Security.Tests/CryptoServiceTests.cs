using System;
using Ixlevan.CMF.Core.Security;
using Xunit;

namespace Ixlevan.CMF.Core.Security.Tests
{
    public class CryptoServiceTests
    {
        /// <summary>
        /// Expected values are HMAC-SHA256 computed outside this code (Python's hmac module), the
        /// input's UTF-8 bytes as both key and data.
        /// </summary>
        [Theory]
        [InlineData("Ixlevan", "Ws+yJXq+q90uBu3EbYNV7rlbdWWHgPSM0gD3ewYXoOA=")]
        [InlineData("héllo wörld", "Htpdr/bvfIHJbJ03UNox6HplR667sCK1G9JoHp9Lj/I=")]
        public void GenerateSHA256_GivesBase64HmacOfInputKeyedByItself(string input, string expected)
        {
            var hash = new CryptoService(true).GenerateSHA256(input);

            Assert.Equal(expected, hash);
            Assert.Equal(44, hash.Length);
        }

        [Fact]
        public void GenerateSHA256_NullInput_Throws()
        {
            Assert.Throws<ArgumentNullException>(() => new CryptoService(true).GenerateSHA256(null));
        }
    }
}
