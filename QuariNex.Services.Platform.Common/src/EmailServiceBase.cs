/*
 * Sends plain mail through System.Net.Mail.SmtpClient, using settings that a subclass supplies in
 * InitSMTPSettings, which the constructor calls. Send reports the outcome as a bool. It traces the
 * message and returns false for an inactive service or for any failure while building or sending
 * the mail.
 */
using System;
using System.Diagnostics;
using System.Net;
using System.Net.Mail;

using QuariNex.Services.Platform.Core;
using QuariNex.Platform.OperationalManagement;

namespace QuariNex.Services.Platform.Common
{
    public abstract class EmailServiceBase : IEmailService
    {
        #region Attributes
        protected bool _isActive;
        protected int _smtpTimeout;
        protected int _smtpPort;
        protected bool _enableSSL;
        protected string _fromAddr = string.Empty;
        protected string _smtpHost = string.Empty;
        protected string _username = string.Empty;
        protected string _password = string.Empty;
        #endregion

        /// <summary>
        /// InitSMTPSettings runs from this base constructor, before any derived constructor body.
        /// Fields a subclass sets in its own constructor are therefore not yet assigned when it
        /// runs.
        /// </summary>
        public EmailServiceBase()
        {
            InitSMTPSettings();
        }

        protected abstract void InitSMTPSettings();

        public bool Send(string[] toAddrs, string subject, string content)
        {
            try
            {
                if (!_isActive)
                {
                    // Thrown into the surrounding catch, so callers still only see false.
                    ServiceLayerException exception = new ServiceLayerException("Email service is not active!");
                    ((ExceptionBase)exception).ErrorCode = (int)ExceptionErrorCodes.GeneralEmailServiceNotActive;
                    throw exception;
                }

                MailMessage message = new MailMessage();
                // Every address goes into To. A null array or a malformed address throws, and Send
                // returns false.
                foreach (string toAddr in toAddrs)
                {
                    message.To.Add(toAddr);
                }
                message.Body = content;
                message.Subject = subject;
                message.From = new MailAddress(_fromAddr);

                using (SmtpClient client = new SmtpClient())
                {
                    // A zero timeout or port, or an empty host, leaves SmtpClient's own defaults
                    // in place, which it can take from application configuration.
                    if (_smtpTimeout != 0)
                    {
                        client.Timeout = _smtpTimeout;
                    }
                    if (!string.IsNullOrEmpty(_smtpHost))
                    {
                        client.Host = _smtpHost;
                    }
                    if (_smtpPort != 0)
                    {
                        client.Port = _smtpPort;
                    }
                    client.EnableSsl = _enableSSL;
                    // Explicit credentials are set only when a user name is present; otherwise the
                    // client's default credential setting is left alone.
                    if (!string.IsNullOrEmpty(_username))
                    {
                        client.UseDefaultCredentials = false;
                        client.Credentials = new NetworkCredential(_username, _password);
                    }

                    client.Send(message);
                }
                message.Dispose();
            }
            catch (Exception ex)
            {
                Trace.WriteLine(string.Format("Send email failed: {0}", ex.Message));
                return false;
            }

            return true;
        }

        public bool IsSMTPHostDefined()
        {
            return !string.IsNullOrEmpty(_smtpHost);
        }
    }
}
