/*
 * Fills the SMTP settings of the email service base from the email profile, which is read through
 * a new profile model.
 */
using QuariNex.Services.Platform.Client.Logic.BusinessProxies;
using QuariNex.Services.Platform.Common;

namespace QuariNex.Services.Platform.Client.Logic.EmailService
{
    internal class EmailService : EmailServiceBase
    {
        protected override void InitSMTPSettings()
        {
            var profile = new EmailProfile(new Models.ProfileModel());
            this._smtpHost = profile.SMTPServer;
            this._fromAddr = profile.SendEmailFrom;
            this._username = profile.UserName;
            this._password = profile.Password;
            this._enableSSL = profile.UseSSL;
            this._isActive = profile.IsActive;
            // Timeout and port arrive as strings; each base field is overwritten only when its
            // string parses as an integer, otherwise its earlier value stays.
            int result;
            if (int.TryParse(profile.SMTPTimeOut, out result))
            {
                this._smtpTimeout = result;
            }
            int output;
            if (int.TryParse(profile.Port, out output))
            {
                this._smtpPort = output;
            }
        }
    }
}
