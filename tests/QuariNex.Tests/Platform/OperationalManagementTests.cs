/*
 * Checks three operational helpers: StringLogger keeping plain messages apart from errors, Logger
 * writing an exception through System.Diagnostics.Trace under its category and severity, and
 * EncryptionHelper round-tripping a SecureString with caller-supplied entropy.
 */
using System.Security;
using QuariNex.Platform.OperationalManagement;
using Xunit;

namespace QuariNex.Tests.Platform
{
    public class OperationalManagementTests
    {
        [Fact]
        public void StringLoggerWritesTheMessage()
        {
            var logger = new StringLogger();
            logger.Write("disk full");
            // Without a severity the message goes to LoggingMessage; with Error it goes to
            // ErrorMessage.
            logger.Write("db down", StringLogger.Severity.Error);

            Assert.Contains("disk full", logger.LoggingMessage);
            Assert.Contains("db down", logger.ErrorMessage);
        }

        [Fact]
        public void ExceptionIsLoggedUnderItsCategoryAndSeverity()
        {
            var output = new System.IO.StringWriter();
            var listener = new System.Diagnostics.TextWriterTraceListener(output);
            // The listener is attached only around the single Write, so the captured text holds
            // this entry; the expected line shows the layout severity, bracketed category display
            // name, then the message.
            System.Diagnostics.Trace.Listeners.Add(listener);
            Logger.Write(new System.Exception("disk full"), Logger.Category.PresentationLayer, Logger.Severity.Warning);
            System.Diagnostics.Trace.Listeners.Remove(listener);

            Assert.Contains("Warning [Presentation Layer] disk full", output.ToString());
        }

        [Fact]
        public void EncryptedStringDecryptsWithTheSameEntropyOnly()
        {
            byte[] entropy = { 1, 2, 3 };
            string encrypted = EncryptionHelper.EncryptString(EncryptionHelper.ToSecureString("s3cret"), entropy);

            Assert.NotEqual("s3cret", encrypted);
            Assert.Equal("s3cret", EncryptionHelper.ToString(EncryptionHelper.DecryptString(encrypted, entropy)));
            // Decrypting with different entropy does not throw; it yields an empty SecureString.
            Assert.Equal(0, EncryptionHelper.DecryptString(encrypted, new byte[] { 9 }).Length);
        }
    }
}
