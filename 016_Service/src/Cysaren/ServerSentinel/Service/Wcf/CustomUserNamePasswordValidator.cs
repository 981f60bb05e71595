/*
 * Checks a user name and password against two accounts held in the service's WCF settings.
 * Validate accepts by returning normally and rejects only by throwing.
 */
using System;
using System.ServiceModel;
using System.IdentityModel.Selectors;
using Cysaren.ServerSentinel.Configuration;

namespace Cysaren.ServerSentinel.Service.Wcf
{
    public class CustomUserNamePasswordValidator : UserNamePasswordValidator
    {
        public override void Validate(string pUserName, string pPassword)
        {
            // A null or empty user name or password is rejected with an ArgumentException before
            // the settings are read, not with the FaultException used for wrong credentials.
            if (String.IsNullOrEmpty(pUserName)) {
                throw new ArgumentException("The string parameter is null or empty.", 
                    nameof(pUserName));
            }

            if (String.IsNullOrEmpty(pPassword)) {
                throw new ArgumentException("The string parameter is null or empty.",
                    nameof(pPassword));
            }

            // The two accounts are settings; an account whose name is not set admits no one.
            var wcfSettings = Settings.Service.WcfSettings;
            // Name and password must both match the same account, so account 1's name with account
            // 2's password is refused.
            if ((pUserName != wcfSettings.UserName1 || pPassword != wcfSettings.Password1) &&
                (pUserName != wcfSettings.UserName2 || pPassword != wcfSettings.Password2)) {
                throw new FaultException(
                    "Unknown Username or Incorrect Password");
            }
        }
    }
}
