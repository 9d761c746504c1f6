namespace QuariNex.Services.Platform.Core
{
    /// <summary>
    /// Service for sending email to the specified address
    /// </summary>
    public interface IEmailService
    {
        /// <summary>
        /// Sends the specified email.
        /// </summary>
        /// <param name="toAddrs">To address.</param>
        /// <param name="subject">The subject.</param>
        /// <param name="content">The content.</param>
        /// <returns>succeed or failure</returns>
        bool Send(string[] toAddrs, string subject, string content);

        /// <summary>
        /// Determines whether [is SMTP host defined].
        /// </summary>
        bool IsSMTPHostDefined();
    }
}
