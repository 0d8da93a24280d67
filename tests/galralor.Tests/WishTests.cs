/*
 * Checks identity-number validation, the CustomEncrypt round trip and how BuildRemoteUrl joins
 * paths onto the server and service URLs.
 */
using Wish.IO;
using Wish.Utility;
using Xunit;

namespace galralor.Tests
{
    public class WishTests
    {
        [Fact]
        public void CheckCardIdAcceptsValidNumbersOnly()
        {
            // Both an upper-case and a lower-case trailing X pass, while a changed last character
            // or a 17-character number fails.
            Assert.True(Procedure.CheckCardId("11010519491231002X"));
            Assert.True(Procedure.CheckCardId("11010519491231002x"));
            Assert.False(Procedure.CheckCardId("110105194912310021"));
            Assert.False(Procedure.CheckCardId("11010519491231002"));
        }

        [Fact]
        public void CustomEncryptRoundTrips()
        {
            string text = "测试大学 School";
            string encoded = HttpClientUtils.CustomEncrypt(text);
            // The output is lowercase hex only, and decrypting restores the Chinese text as well.
            Assert.Matches("^[0-9a-f]+$", encoded);
            Assert.Equal(text, HttpClientUtils.CustomDecrypt(encoded));
        }

        [Fact]
        public void BuildRemoteUrlJoinsRootAndServiceUrls()
        {
            // The statics are saved here and restored in finally, so the later tests see the
            // original URLs.
            string server = HttpClientUtils.gServerUrl, service = HttpClientUtils.gServiceUrl;
            try
            {
                HttpClientUtils.gServerUrl = "http://127.0.0.1:1/";
                // With true, the path joins onto the server root with exactly one slash, whether
                // or not either side already has one.
                Assert.Equal("http://127.0.0.1:1/a/b.zip", HttpClientUtils.BuildRemoteUrl("/a/b.zip", true));
                Assert.Equal("http://127.0.0.1:1/a/b.zip", HttpClientUtils.BuildRemoteUrl("a/b.zip", true));
                HttpClientUtils.gServerUrl = "http://127.0.0.1:1";
                Assert.Equal("http://127.0.0.1:1/a/b.zip", HttpClientUtils.BuildRemoteUrl("/a/b.zip", true));
                Assert.Equal("http://127.0.0.1:1/a/b.zip", HttpClientUtils.BuildRemoteUrl("a/b.zip", true));
                HttpClientUtils.gServiceUrl = "http://127.0.0.1:1/ClientService.ashx";
                // Without the flag, the query is appended to the service URL.
                Assert.Equal("http://127.0.0.1:1/ClientService.ashx?action=x", HttpClientUtils.BuildRemoteUrl("?action=x"));
            }
            finally
            {
                HttpClientUtils.gServerUrl = server;
                HttpClientUtils.gServiceUrl = service;
            }
        }
    }
}
