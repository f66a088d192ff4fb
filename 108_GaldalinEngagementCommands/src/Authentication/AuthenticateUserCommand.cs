/*
 * Authenticates a user name and password against either a local or a central SQL server, chosen by
 * comparing the user's staff records on both. Database access is steered through the static
 * DataContext properties SingletonSqlComputerName and SingletonIsCentral. Every method here that
 * sets them resets them to null and false in a finally block, so they hold a value only during
 * that call. The overload taking two server names picks a server and passes it to the overload
 * taking one server name and a flag, which sets DataContext and runs the dialog-showing
 * two-argument overload. InvokeNoUi authenticates the same way but shows no dialogs and starts no
 * password change.
 */
using Galdalin.CommonLibrary;
using Galdalin.CommonLibrary.Infrastructure;
using Galdalin.CommonLibrary.Tracing;
using Galdalin.Engagement.BL;
using Galdalin.Engagement.BL.Entities;
using Galdalin.Engagement.BL.Features.Authentication;
using Galdalin.Engagement.BL.Features.PasswordRules;
using Galdalin.Engagement.Data;
using Galdalin.Engagement.UI.Authentication;
using Galdalin.Engagement.UI.PasswordRules;

namespace Galdalin.Engagement.Commands.Authentication;

public static class AuthenticateUserCommand
{
   /// <summary>
   /// Sets no server itself, so DataContext must already name one; the overloads below set it
   /// before calling this.
   /// </summary>
   public static bool Invoke(string userName, string password)
   {
      bool retVal;
      IBlPasswordRulesFactory blPasswordRulesFactory = new BlPasswordRulesFactory();
      IUiPasswordRulesFactory uiPasswordRulesFactory = new UiPasswordRulesFactory(blPasswordRulesFactory);
      IAuthenticator authenticator = blPasswordRulesFactory.GetAuthenticator();
      IAuthenticationResultsTranslator authenticationResultsTranslator = uiPasswordRulesFactory.GetAuthenticationResultsTranslator();
      AuthenticationRequest authenticationRequest = new AuthenticationRequest { UserId = userName, Password = password };
      AuthenticationResult authenticationResult = authenticator.Authenticate(authenticationRequest);

      // Pass returns true, both failure kinds show an error and return false, and the three
      // change-request kinds force a password change whose outcome decides the login.
      switch (authenticationResult.Value)
      {
         case PasswordRuleResultValue.Pass:
            retVal = true;
            break;
         case PasswordRuleResultValue.Fail:
         case PasswordRuleResultValue.FailIncorrectCaseOnly:
            // The translator's result is cast to string, so that cast must succeed for both
            // failure kinds.
            AppMessageBox.ShowError((string)authenticationResultsTranslator.Translate(authenticationResult), "Invalid Login Credentials");
            retVal = false;
            break;
         case PasswordRuleResultValue.PassRequestChangeExpired:
         case PasswordRuleResultValue.PassRequestChangeMustChange:
         case PasswordRuleResultValue.PassRequestChangeNewRuleset:
            // The translated reason becomes the message handed to ChangePasswordCommand, and login
            // succeeds only if that change reports success.
            string translatedMessage = (string)authenticationResultsTranslator.Translate(authenticationResult);

            // No matter whether the reason was expired, initial or lock,
            // the same password change is forced.
            if (ChangePasswordCommand.Invoke(userName, translatedMessage))
            {
               retVal = true;
            }
            else
            {
               retVal = false;
            }
            break;
         // Any other result value denies the login without showing a message.
         default:
            retVal = false;
            break;
      }

      return retVal;
   }

   /// <summary>
   /// The finally clears DataContext even if authentication throws, so no later call inherits this
   /// server.
   /// </summary>
   public static bool Invoke(string sqlComputerName, bool isCentral, string userName, string password)
   {
      bool retVal;

      try
      {
         DataContext.SingletonSqlComputerName = sqlComputerName;
         DataContext.SingletonIsCentral = isCentral;

         retVal = Invoke(userName, password);
      }
      finally
      {
         DataContext.SingletonIsCentral = false;
         DataContext.SingletonSqlComputerName = null;
      }

      return retVal;
   }
   
   public static bool Invoke(string sqlLocalComputerName, string sqlCentralComputerName, string userName, string password)
   {
      bool retVal;

      // The helper sets and clears DataContext once per server while it reads staff records, and
      // it does this before either server is used here.
      bool authenticateAgainstCentral = ShouldAuthenticateAgainstCentral(sqlLocalComputerName, sqlCentralComputerName, userName);
      GaldalinTrace.WriteLine("----- authenticateAgainstCentral: " + authenticateAgainstCentral);
      
      if (authenticateAgainstCentral)
      {
         retVal = Invoke(sqlCentralComputerName, true, userName, password);
      }
      else
      {
         retVal = Invoke(sqlLocalComputerName, false, userName, password);
      }

      return retVal;
   }
   
   /// <summary>
   /// Unlike the dialog overload, the three change-request results count as success here, since no
   /// password change can be forced without UI.
   /// </summary>
   public static bool InvokeNoUi(string sqlComputerName, bool isCentral, string userName, string password)
   {
      bool retVal;
      try
      {
         DataContext.SingletonSqlComputerName = sqlComputerName;
         DataContext.SingletonIsCentral = isCentral;

         IBlPasswordRulesFactory blPasswordRulesFactory = new BlPasswordRulesFactory();
         IAuthenticator authenticator = blPasswordRulesFactory.GetAuthenticator();
         AuthenticationRequest authenticationRequest = new AuthenticationRequest { UserId = userName, Password = password };
         AuthenticationResult authenticationResult = authenticator.Authenticate(authenticationRequest);
         switch (authenticationResult.Value)
         {
            case PasswordRuleResultValue.Pass:
            case PasswordRuleResultValue.PassRequestChangeExpired:
            case PasswordRuleResultValue.PassRequestChangeMustChange:
            case PasswordRuleResultValue.PassRequestChangeNewRuleset:
               retVal = true;
               break;
            case PasswordRuleResultValue.Fail:
            case PasswordRuleResultValue.FailIncorrectCaseOnly:
               retVal = false;
               break;
            default:
               retVal = false;
               break;
         }
      }
      finally
      {
         DataContext.SingletonIsCentral = false;
         DataContext.SingletonSqlComputerName = null;
      }

      return retVal;
   }
   
   /// <summary>
   /// Returns true for central and false for local; a user missing from the local server, or from
   /// both, goes to central, and one missing only from central goes to local.
   /// </summary>
   private static bool ShouldAuthenticateAgainstCentral(string sqlLocalComputerName, string sqlCentralComputerName, string userName)
   {
      bool retVal;

      IStaffEntity staffLocal = GetStaff(sqlLocalComputerName, false, userName);
      IStaffEntity staffCentral = GetStaff(sqlCentralComputerName, true, userName);

      if (staffLocal is null && staffCentral is null)
      {
         // No Staff members found on either DB. Authenticate against the Central DB.
         retVal = true;
      }
      else if (staffLocal is null)
      {
         // No local Staff member found. Authenticate against the Central DB.
         retVal = true;
      }
      else if (staffCentral is null)
      {
         // No central Staff member found. Authenticate against the Local DB.
         retVal = false;
      }
      else
      {
         // With no password on either side, a local record changed later wins outright; on a tie
         // or a newer central record the code falls through, and the no-local-password branch then
         // picks central.
         if (staffLocal.PasswordHistory.HasNoPassword && staffCentral.PasswordHistory.HasNoPassword)
         {
            if (staffLocal.LastChangedDate.ToUniversalTime() > staffCentral.LastChangedDate.ToUniversalTime())
            {
               // The user was changed more recently locally. Authenticate against the Local DB.
               return false;
            }
         }

         if (staffLocal.PasswordHistory.HasNoPassword)
         {
            // No local password. Authenticate against the Central DB.
            retVal = true;
         }
         else if (staffCentral.PasswordHistory.HasNoPassword)
         {
            // No central password. Authenticate against the Local DB.
            retVal = false;
         }
         else
         {
            // Equal creation times go to central, for example when both passwords were created at
            // the same instant.
            if (staffLocal.PasswordHistory.CurrentPassword.DateCreated.ToUniversalTime() > staffCentral.PasswordHistory.CurrentPassword.DateCreated.ToUniversalTime())
            {
               // Local password is more recent. Authenticate against the Local DB.
               retVal = false;
            }
            else
            {
               // Central password is at least as recent. Authenticate against the Central DB.
               retVal = true;
            }
         }
      }

      return retVal;
   }
   
   /// <summary>
   /// A null or empty server name returns null without touching DataContext, so an unknown server
   /// counts as having no staff record for this user.
   /// </summary>
   private static IStaffEntity GetStaff(string sqlComputerName, bool isCentral, string userName)
   {
      IStaffEntity retVal;
      if (string.IsNullOrEmpty(sqlComputerName))
      {
         // The server wasn't found.
         retVal = null;
      }
      else
      {
         try
         {
            DataContext.SingletonSqlComputerName = sqlComputerName;
            DataContext.SingletonIsCentral = isCentral;

            // Context.Instance is obtained while DataContext names this server, and the context is
            // disposed before DataContext is cleared.
            using (BL.IContext context = Context.Instance)
            {
               retVal = context.GetStaffByUserId(userName);
            }
         }
         finally
         {
            DataContext.SingletonIsCentral = false;
            DataContext.SingletonSqlComputerName = null;
         }
      }

      return retVal;
   }
}
