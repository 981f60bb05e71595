using System;
using System.ServiceModel;
using System.IdentityModel.Selectors;

namespace Cysaren.ServerSentinel.Service.Wcf
{
    public class CustomUserNamePasswordValidator : UserNamePasswordValidator
    {
        public override void Validate(string pUserName, string pPassword)
        {
            // A null or empty user name or password is rejected with ArgumentException before any
            // credentials are compared.
            if (String.IsNullOrEmpty(pUserName)) {
                throw new ArgumentException("The string parameter is null or empty.", 
                    nameof(pUserName));
            }

            if (String.IsNullOrEmpty(pPassword)) {
                throw new ArgumentException("The string parameter is null or empty.",
                    nameof(pPassword));
            }

            // Only two fixed user name and password pairs pass. Any other combination fails with a
            // FaultException.
            if ((pUserName != "test1" || pPassword != "PASSWORD_PLACEHOLDER_1") &&
                (pUserName != "test2" || pPassword != "PASSWORD_PLACEHOLDER_2")) {
                throw new FaultException(
                    "Unknown Username or Incorrect Password");
            }
        }
    }
}
