using System.Globalization;

namespace Cysaren.ServerSentinel
{
   /// <summary>
   /// The update steps that <see cref="CoreDatabaseUpdaterV4.PerformUpdates"/> calls but whose statements are not in
   /// the first commit (their neighbours read their SQL from hidden strings). Each one only logs that it was skipped
   /// and changes nothing, so the steps after it still run.
   /// </summary>
   public partial class CoreDatabaseUpdaterV4
   {
      #region Private

      private const string StepNotWrittenMessage = "Database update step {0} skipped: its statements are not part of this build; the database is left unchanged by it.";

      private static void LogStepNotWritten(string pStepName)
      {
         Log.Warn(string.Format(CultureInfo.InvariantCulture, StepNotWrittenMessage, pStepName));
      }

      #region 4.0

      private void Update400ConvertHttpCredentialDataToHttpCredential()
      {
         LogStepNotWritten(nameof(Update400ConvertHttpCredentialDataToHttpCredential));
      }

      private void Update400ConvertRavenDbDownloadSizeSensorOptionsToMinValueSizeSensorOptions()
      {
         LogStepNotWritten(nameof(Update400ConvertRavenDbDownloadSizeSensorOptionsToMinValueSizeSensorOptions));
      }

      private void Update400ConvertRavenDbDownloadSizeSensorMinSizeUnitToSizeSensorMinSizeUnit()
      {
         LogStepNotWritten(nameof(Update400ConvertRavenDbDownloadSizeSensorMinSizeUnitToSizeSensorMinSizeUnit));
      }

      private void Update400DeduplicateSmtpCredentials()
      {
         LogStepNotWritten(nameof(Update400DeduplicateSmtpCredentials));
      }

      private void Update400ConvertTemplateSmtpCredentialModel()
      {
         LogStepNotWritten(nameof(Update400ConvertTemplateSmtpCredentialModel));
      }

      #endregion

      #region 4.1

      private void Update410DropDeviceDataParentOriginTypeColumn()
      {
         LogStepNotWritten(nameof(Update410DropDeviceDataParentOriginTypeColumn));
      }

      #endregion

      #region 4.2

      private void Update420ConvertJsonSelectorExpressionOperatorWithSpaces()
      {
         LogStepNotWritten(nameof(Update420ConvertJsonSelectorExpressionOperatorWithSpaces));
      }

      #endregion

      #endregion
   }
}
