using System.Security;
using QuariNex.Platform.OperationalManagement;
using Xunit;
using Resources = QuariNex.Platform.Localization.Properties.Resources;

namespace QuariNex.Tests.Platform
{
    public class OperationalManagementTests
    {
        [Fact]
        public void ErrorCodeHoldsOriginAndValueAndPassesToTheWrapper()
        {
            var inner = new ResourceAccessLayerException(new System.Exception("db down"));
            Assert.Equal((int)ExceptionErrorCodes.ResourceFatalError, inner.ErrorCode);
            Assert.Equal(2, inner.ErrorOrigin);
            Assert.Equal(0xFFFFFF, inner.ErrorValue);

            var outer = new BusinessLayerException("failed", inner);
            Assert.Equal(inner.ErrorCode, outer.ErrorCode);

            outer.ErrorOrigin = 3;
            Assert.Equal(0xFFFFFF, outer.ErrorValue);
            outer.ErrorValue = 1;
            Assert.Equal((int)ExceptionErrorCodes.BusinessSessionExists, outer.ErrorCode);
        }

        [Fact]
        public void LicenceRequestIsRefusedWithTheNotInstalledMessage()
        {
            string message;
            Assert.False(License.Request("QuariNex", "Estimating", out message));
            Assert.Equal(string.Format(Resources.License_ERR_NotInstalled, "Estimating"), message);
            Assert.False(License.Exists("QuariNex", License.Version));
        }

        [Fact]
        public void EncryptedStringDecryptsWithTheSameEntropyOnly()
        {
            byte[] entropy = { 1, 2, 3 };
            string encrypted = EncryptionHelper.EncryptString(EncryptionHelper.ToSecureString("s3cret"), entropy);

            Assert.NotEqual("s3cret", encrypted);
            Assert.Equal("s3cret", EncryptionHelper.ToString(EncryptionHelper.DecryptString(encrypted, entropy)));
            Assert.Equal(0, EncryptionHelper.DecryptString(encrypted, new byte[] { 9 }).Length);
        }
    }
}
