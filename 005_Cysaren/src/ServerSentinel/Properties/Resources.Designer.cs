namespace Cysaren.ServerSentinel.Properties {
    using System;
    
    
    /// <summary>
    ///   Класс ресурса со строгой типизацией для поиска локализованных строк и т.д.
    /// </summary>
    // Этот класс создан автоматически классом StronglyTypedResourceBuilder
    // с помощью такого средства, как ResGen или Visual Studio.
    // Чтобы добавить или удалить член, измените файл .ResX и снова запустите ResGen
    // с ключом /str или перестройте свой проект VS.
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "15.0.0.0")]
    internal class Resources {
        
        private static global::System.Resources.ResourceManager resourceMan;
        
        private static global::System.Globalization.CultureInfo resourceCulture;
        
        internal Resources() {
        }
        
        /// <summary>
        ///   Возвращает кэшированный экземпляр ResourceManager, использованный этим классом.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("Jam.ServerSentinel.Properties.Resources", typeof(Resources).Assembly);
                    resourceMan = temp;
                }
                return resourceMan;
            }
        }
        
        /// <summary>
        ///   Перезаписывает свойство CurrentUICulture текущего потока для всех
        ///   обращений к ресурсу с помощью этого класса ресурса со строгой типизацией.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Globalization.CultureInfo Culture {
            get {
                return resourceCulture;
            }
            set {
                resourceCulture = value;
            }
        }
        
        /// <summary>
        ///   Поиск локализованного ресурса типа System.Drawing.Bitmap.
        /// </summary>
        internal static System.Drawing.Bitmap checkout {
            get {
                object obj = ResourceManager.GetObject("checkout", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Поиск локализованного ресурса типа System.Drawing.Bitmap.
        /// </summary>
        internal static System.Drawing.Bitmap play {
            get {
                object obj = ResourceManager.GetObject("play", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static string AboutDate {
            get {
                return ResourceManager.GetString("AboutDate", resourceCulture);
            }
        }
        
        internal static string AboutVer {
            get {
                return ResourceManager.GetString("AboutVer", resourceCulture);
            }
        }
        
        internal static string BeaconTypeAgent {
            get {
                return ResourceManager.GetString("BeaconTypeAgent", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Поиск локализованного ресурса типа System.Drawing.Bitmap.
        /// </summary>
        internal static System.Drawing.Bitmap settings_applications {
            get {
                object obj = ResourceManager.GetObject("settings_applications", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Поиск локализованного ресурса типа System.Drawing.Bitmap.
        /// </summary>
        internal static System.Drawing.Bitmap settings_monitor {
            get {
                object obj = ResourceManager.GetObject("settings_monitor", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Поиск локализованного ресурса типа System.Drawing.Bitmap.
        /// </summary>
        internal static System.Drawing.Bitmap settings_network {
            get {
                object obj = ResourceManager.GetObject("settings_network", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static string WarningIntervalTick {
            get {
                return ResourceManager.GetString("WarningIntervalTick", resourceCulture);
            }
        }
        
        internal static string WarningGoogleAppsAddressEmpty {
            get {
                return ResourceManager.GetString("WarningGoogleAppsAddressEmpty", resourceCulture);
            }
        }
        
        internal static string WarningGoogleAppsTokenEmpty {
            get {
                return ResourceManager.GetString("WarningGoogleAppsTokenEmpty", resourceCulture);
            }
        }
        
        internal static string WarningGoogleAppsNameEmpty {
            get {
                return ResourceManager.GetString("WarningGoogleAppsNameEmpty", resourceCulture);
            }
        }
        
        internal static string AlarmMethodGoogleApps0 {
            get {
                return ResourceManager.GetString("AlarmMethodGoogleApps0", resourceCulture);
            }
        }
        
        internal static string AlarmMethodGoogleAppsDesc {
            get {
                return ResourceManager.GetString("AlarmMethodGoogleAppsDesc", resourceCulture);
            }
        }
        
        internal static string AlarmMethodGoogleApps1 {
            get {
                return ResourceManager.GetString("AlarmMethodGoogleApps1", resourceCulture);
            }
        }
        
        internal static string AlarmMethodGoogleAppsDesc1 {
            get {
                return ResourceManager.GetString("AlarmMethodGoogleAppsDesc1", resourceCulture);
            }
        }
        
        internal static string GoogleAppsAddress {
            get {
                return ResourceManager.GetString("GoogleAppsAddress", resourceCulture);
            }
        }
        
        internal static string GoogleAppsAddress_Desc {
            get {
                return ResourceManager.GetString("GoogleAppsAddress_Desc", resourceCulture);
            }
        }
        
        internal static string GoogleAppsToken {
            get {
                return ResourceManager.GetString("GoogleAppsToken", resourceCulture);
            }
        }
        
        internal static string GoogleAppsToken_Desc {
            get {
                return ResourceManager.GetString("GoogleAppsToken_Desc", resourceCulture);
            }
        }
        
        internal static string GoogleAppsInfo {
            get {
                return ResourceManager.GetString("GoogleAppsInfo", resourceCulture);
            }
        }
        
        internal static string GoogleAppsInfo_Desc {
            get {
                return ResourceManager.GetString("GoogleAppsInfo_Desc", resourceCulture);
            }
        }
        
        internal static string EventLogCheckerRegistrationFailed {
            get {
                return ResourceManager.GetString("EventLogCheckerRegistrationFailed", resourceCulture);
            }
        }
        
        internal static string ErrorOneCRACUnregistered {
            get {
                return ResourceManager.GetString("ErrorOneCRACUnregistered", resourceCulture);
            }
        }
        
        internal static string WarningAcResFuncErrorSpecific {
            get {
                return ResourceManager.GetString("WarningAcResFuncErrorSpecific", resourceCulture);
            }
        }
        
        internal static string DBinfoCheckOff {
            get {
                return ResourceManager.GetString("DBinfoCheckOff", resourceCulture);
            }
        }
        
        internal static string ValueAcResClusterList0 {
            get {
                return ResourceManager.GetString("ValueAcResClusterList0", resourceCulture);
            }
        }
        
        internal static string ReportHeaderVCloudWhen {
            get {
                return ResourceManager.GetString("ReportHeaderVCloudWhen", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Поиск локализованного ресурса типа System.Drawing.Bitmap.
        /// </summary>
        internal static System.Drawing.Bitmap GoogleApps_32x32 {
            get {
                object obj = ResourceManager.GetObject("GoogleApps_32x32", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Поиск локализованного ресурса типа System.Drawing.Bitmap.
        /// </summary>
        internal static System.Drawing.Bitmap TaskAgent {
            get {
                object obj = ResourceManager.GetObject("TaskAgent", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Поиск локализованного ресурса типа System.Drawing.Bitmap.
        /// </summary>
        internal static System.Drawing.Bitmap Icon32 {
            get {
                object obj = ResourceManager.GetObject("Icon32", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static string ErrorMssqlCheckTable {
            get {
                return ResourceManager.GetString("ErrorMssqlCheckTable", resourceCulture);
            }
        }
        
        internal static string ErrorMssqlCheckTableCrit {
            get {
                return ResourceManager.GetString("ErrorMssqlCheckTableCrit", resourceCulture);
            }
        }
        
        internal static string ErrorMssqlDbDbBak3 {
            get {
                return ResourceManager.GetString("ErrorMssqlDbDbBak3", resourceCulture);
            }
        }
        
        internal static string ErrorMssqlDbDbBakTimeError {
            get {
                return ResourceManager.GetString("ErrorMssqlDbDbBakTimeError", resourceCulture);
            }
        }
        
        internal static string ErrorMssqlDbDbBakTimeWarning {
            get {
                return ResourceManager.GetString("ErrorMssqlDbDbBakTimeWarning", resourceCulture);
            }
        }
        
        internal static string ErrorMssqlDbStackAlarmTemplate {
            get {
                return ResourceManager.GetString("ErrorMssqlDbStackAlarmTemplate", resourceCulture);
            }
        }
        
        internal static string ErrorMssqlFtndex {
            get {
                return ResourceManager.GetString("ErrorMssqlFtndex", resourceCulture);
            }
        }
        
        internal static string ErrorReserveAndWorkingReleasesMatch {
            get {
                return ResourceManager.GetString("ErrorReserveAndWorkingReleasesMatch", resourceCulture);
            }
        }
        
        internal static string SettingLocked {
            get {
                return ResourceManager.GetString("SettingLocked", resourceCulture);
            }
        }
        
        internal static string SettingLocked0 {
            get {
                return ResourceManager.GetString("SettingLocked0", resourceCulture);
            }
        }
        
        internal static string SettingLocked1 {
            get {
                return ResourceManager.GetString("SettingLocked1", resourceCulture);
            }
        }
        
        internal static string StartMonopoly {
            get {
                return ResourceManager.GetString("StartMonopoly", resourceCulture);
            }
        }
        
        internal static string ErrorMonopolyService {
            get {
                return ResourceManager.GetString("ErrorMonopolyService", resourceCulture);
            }
        }
        
        internal static string One_сAdminName {
            get {
                return ResourceManager.GetString("One_сAdminName", resourceCulture);
            }
        }
        
        internal static string One_сAdminName_Desc {
            get {
                return ResourceManager.GetString("One_сAdminName_Desc", resourceCulture);
            }
        }
        
        internal static string One_сAdminPass {
            get {
                return ResourceManager.GetString("One_сAdminPass", resourceCulture);
            }
        }
        
        internal static string One_сAdminPass_desc {
            get {
                return ResourceManager.GetString("One_сAdminPass_desc", resourceCulture);
            }
        }
        
        internal static string One_сConsoleAdminName {
            get {
                return ResourceManager.GetString("One_сConsoleAdminName", resourceCulture);
            }
        }
        
        internal static string One_сConsoleAdminName_Desc {
            get {
                return ResourceManager.GetString("One_сConsoleAdminName_Desc", resourceCulture);
            }
        }
        
        internal static string One_сConsoleAdminPass {
            get {
                return ResourceManager.GetString("One_сConsoleAdminPass", resourceCulture);
            }
        }
        
        internal static string One_сConsoleAdminPass_Desc {
            get {
                return ResourceManager.GetString("One_сConsoleAdminPass_Desc", resourceCulture);
            }
        }
        
        internal static string ErrorClusterAdminName {
            get {
                return ResourceManager.GetString("ErrorClusterAdminName", resourceCulture);
            }
        }
        
        internal static string ErrorClusterAdminPass {
            get {
                return ResourceManager.GetString("ErrorClusterAdminPass", resourceCulture);
            }
        }
        
        internal static string ErrorAdminPass {
            get {
                return ResourceManager.GetString("ErrorAdminPass", resourceCulture);
            }
        }
        
        internal static string ErrorAdminName {
            get {
                return ResourceManager.GetString("ErrorAdminName", resourceCulture);
            }
        }
        
        internal static string ValueSensorDataRecordMssqlMemSessionList1 {
            get {
                return ResourceManager.GetString("ValueSensorDataRecordMssqlMemSessionList1", resourceCulture);
            }
        }
        
        internal static string ValueSensorDataRecordMssqlMemSessionList0 {
            get {
                return ResourceManager.GetString("ValueSensorDataRecordMssqlMemSessionList0", resourceCulture);
            }
        }
        
        internal static string ValueSensorDataRecordMssqlMemSession {
            get {
                return ResourceManager.GetString("ValueSensorDataRecordMssqlMemSession", resourceCulture);
            }
        }
        
        internal static string AlarmMethodSoundAlert {
            get {
                return ResourceManager.GetString("AlarmMethodSoundAlert", resourceCulture);
            }
        }
        
        internal static string NameApplication {
            get {
                return ResourceManager.GetString("NameApplication", resourceCulture);
            }
        }
        
        internal static string TroubleMssqlMemSessionList2 {
            get {
                return ResourceManager.GetString("TroubleMssqlMemSessionList2", resourceCulture);
            }
        }
        
        internal static string LogicalDisk {
            get {
                return ResourceManager.GetString("LogicalDisk", resourceCulture);
            }
        }
        
        internal static string LogicalDiskHeaderLastChecked {
            get {
                return ResourceManager.GetString("LogicalDiskHeaderLastChecked", resourceCulture);
            }
        }
        
        internal static string ErrorAccess {
            get {
                return ResourceManager.GetString("ErrorAccess", resourceCulture);
            }
        }
        
        internal static string SamplesCreateOccurrence {
            get {
                return ResourceManager.GetString("SamplesCreateOccurrence", resourceCulture);
            }
        }
        
        internal static string TraceIrbisIrbisSensorListChannel0 {
            get {
                return ResourceManager.GetString("TraceIrbisIrbisSensorListChannel0", resourceCulture);
            }
        }
        
        internal static string CheckerLogicalDisk {
            get {
                return ResourceManager.GetString("CheckerLogicalDisk", resourceCulture);
            }
        }
        
        internal static string CheckerLogicalDiskWaitChecking {
            get {
                return ResourceManager.GetString("CheckerLogicalDiskWaitChecking", resourceCulture);
            }
        }
        
        internal static string WarningLogicalDiskTargetEmpty {
            get {
                return ResourceManager.GetString("WarningLogicalDiskTargetEmpty", resourceCulture);
            }
        }
        
        internal static string ErrorLogicalDiskTargetIsFile {
            get {
                return ResourceManager.GetString("ErrorLogicalDiskTargetIsFile", resourceCulture);
            }
        }
        
        internal static string ErrorLogicalDiskTargetIsNA {
            get {
                return ResourceManager.GetString("ErrorLogicalDiskTargetIsNA", resourceCulture);
            }
        }
        
        internal static string ErrorLogicalDiskWarningSearch {
            get {
                return ResourceManager.GetString("ErrorLogicalDiskWarningSearch", resourceCulture);
            }
        }
        
        internal static string ErrorLogicalDiskWarningSearchError {
            get {
                return ResourceManager.GetString("ErrorLogicalDiskWarningSearchError", resourceCulture);
            }
        }
        
        internal static string WarningLogicalDiskTroubleDiskFail {
            get {
                return ResourceManager.GetString("WarningLogicalDiskTroubleDiskFail", resourceCulture);
            }
        }
        
        internal static string WarningLogicalDiskTroubleDiskOk {
            get {
                return ResourceManager.GetString("WarningLogicalDiskTroubleDiskOk", resourceCulture);
            }
        }
        
        internal static string WarningLogicalDiskTroubleExceptions {
            get {
                return ResourceManager.GetString("WarningLogicalDiskTroubleExceptions", resourceCulture);
            }
        }
        
        internal static string ValueAcWarningLogicalDiskNoDiskFound {
            get {
                return ResourceManager.GetString("ValueAcWarningLogicalDiskNoDiskFound", resourceCulture);
            }
        }
        
        internal static string ErrorIIS {
            get {
                return ResourceManager.GetString("ErrorIIS", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Поиск локализованного ресурса типа System.Drawing.Bitmap.
        /// </summary>
        internal static System.Drawing.Bitmap hdd_32x32 {
            get {
                object obj = ResourceManager.GetObject("hdd_32x32", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Поиск локализованного ресурса типа System.Drawing.Bitmap.
        /// </summary>
        internal static System.Drawing.Bitmap network_32 {
            get {
                object obj = ResourceManager.GetObject("network_32", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Поиск локализованного ресурса типа System.Drawing.Bitmap.
        /// </summary>
        internal static System.Drawing.Bitmap jam_sentinel_client_32 {
            get {
                object obj = ResourceManager.GetObject("jam_sentinel_client_32", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Поиск локализованного ресурса типа System.Drawing.Bitmap.
        /// </summary>
        internal static System.Drawing.Bitmap sort_ascending_16x16 {
            get {
                object obj = ResourceManager.GetObject("sort_ascending_16x16", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static string ErrorIISFuncMonitor {
            get {
                return ResourceManager.GetString("ErrorIISFuncMonitor", resourceCulture);
            }
        }
        
        internal static string CheckerAcResPort {
            get {
                return ResourceManager.GetString("CheckerAcResPort", resourceCulture);
            }
        }
        
        internal static string ValueAcRasCurrentState {
            get {
                return ResourceManager.GetString("ValueAcRasCurrentState", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Поиск локализованного ресурса типа System.Drawing.Bitmap.
        /// </summary>
        internal static System.Drawing.Bitmap switchoff {
            get {
                object obj = ResourceManager.GetObject("switchoff", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Поиск локализованного ресурса типа System.Drawing.Bitmap.
        /// </summary>
        internal static System.Drawing.Bitmap report_csv_32x32_001 {
            get {
                object obj = ResourceManager.GetObject("report_csv_32x32_001", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static string CheckerAcRasService {
            get {
                return ResourceManager.GetString("CheckerAcRasService", resourceCulture);
            }
        }
        
        internal static string ValueAcWarningRasCpuHigh1 {
            get {
                return ResourceManager.GetString("ValueAcWarningRasCpuHigh1", resourceCulture);
            }
        }
        
        internal static string WarningAcRasRecoveryStopped {
            get {
                return ResourceManager.GetString("WarningAcRasRecoveryStopped", resourceCulture);
            }
        }
        
        internal static string WarningAcRasResOk {
            get {
                return ResourceManager.GetString("WarningAcRasResOk", resourceCulture);
            }
        }
        
        internal static string AlarmButtonUserTask_Descr1 {
            get {
                return ResourceManager.GetString("AlarmButtonUserTask_Descr1", resourceCulture);
            }
        }
        
        internal static string PhysicalDisk {
            get {
                return ResourceManager.GetString("PhysicalDisk", resourceCulture);
            }
        }
        
        internal static string CheckerPhysicalDiskWaitChecking {
            get {
                return ResourceManager.GetString("CheckerPhysicalDiskWaitChecking", resourceCulture);
            }
        }
        
        internal static string WarningPhysicalDiskTroubleSmartNotAvailable {
            get {
                return ResourceManager.GetString("WarningPhysicalDiskTroubleSmartNotAvailable", resourceCulture);
            }
        }
        
        internal static string TypeTimeBeforeOrAfterEnabledSMART {
            get {
                return ResourceManager.GetString("TypeTimeBeforeOrAfterEnabledSMART", resourceCulture);
            }
        }
        
        internal static string ExceptionTimeoutRecv {
            get {
                return ResourceManager.GetString("ExceptionTimeoutRecv", resourceCulture);
            }
        }
        
        internal static string DecsFromCreateIdeaCheckStatus {
            get {
                return ResourceManager.GetString("DecsFromCreateIdeaCheckStatus", resourceCulture);
            }
        }
        
        internal static string EventLogSourceMssqlService {
            get {
                return ResourceManager.GetString("EventLogSourceMssqlService", resourceCulture);
            }
        }
        
        internal static string ValueComputerUnavAvail {
            get {
                return ResourceManager.GetString("ValueComputerUnavAvail", resourceCulture);
            }
        }
        
        internal static string AlarmCaption {
            get {
                return ResourceManager.GetString("AlarmCaption", resourceCulture);
            }
        }
        
        internal static string ValueDefUnavAvail {
            get {
                return ResourceManager.GetString("ValueDefUnavAvail", resourceCulture);
            }
        }
        
        internal static string ProcessFatalError {
            get {
                return ResourceManager.GetString("ProcessFatalError", resourceCulture);
            }
        }
        
        internal static string Helpinfo {
            get {
                return ResourceManager.GetString("Helpinfo", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Поиск локализованного ресурса типа System.Drawing.Bitmap.
        /// </summary>
        internal static System.Drawing.Bitmap report_pdf_32x32_001 {
            get {
                object obj = ResourceManager.GetObject("report_pdf_32x32_001", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static string Index {
            get {
                return ResourceManager.GetString("Index", resourceCulture);
            }
        }
        
        internal static string WarningMssqlMemSessionList0 {
            get {
                return ResourceManager.GetString("WarningMssqlMemSessionList0", resourceCulture);
            }
        }
        
        internal static string ExceptionSmtpProtocol {
            get {
                return ResourceManager.GetString("ExceptionSmtpProtocol", resourceCulture);
            }
        }
        
        internal static string ValueTypeT {
            get {
                return ResourceManager.GetString("ValueTypeT", resourceCulture);
            }
        }
        
        internal static string WarningIISSiteNameNotFound {
            get {
                return ResourceManager.GetString("WarningIISSiteNameNotFound", resourceCulture);
            }
        }
        
        internal static string GridHeaderEmpty {
            get {
                return ResourceManager.GetString("GridHeaderEmpty", resourceCulture);
            }
        }
        
        internal static string AlarmCaptionWarning {
            get {
                return ResourceManager.GetString("AlarmCaptionWarning", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Поиск локализованного ресурса типа System.Byte[].
        /// </summary>
        internal static byte[] BinaryData {
            get {
                object obj = ResourceManager.GetObject("BinaryData", resourceCulture);
                return ((byte[])(obj));
            }
        }
        
        /// <summary>
        ///   Поиск локализованного ресурса типа System.Byte[].
        /// </summary>
        internal static byte[] BinaryDataExtra {
            get {
                object obj = ResourceManager.GetObject("BinaryDataExtra", resourceCulture);
                return ((byte[])(obj));
            }
        }
        
        internal static string EmailAccount {
            get {
                return ResourceManager.GetString("EmailAccount", resourceCulture);
            }
        }
        
        internal static string EmailAccountFrom {
            get {
                return ResourceManager.GetString("EmailAccountFrom", resourceCulture);
            }
        }
        
        internal static string EmailAccountPass {
            get {
                return ResourceManager.GetString("EmailAccountPass", resourceCulture);
            }
        }
        
        internal static string EmailSmtpHost {
            get {
                return ResourceManager.GetString("EmailSmtpHost", resourceCulture);
            }
        }
        
        internal static string EmailSmtpPort {
            get {
                return ResourceManager.GetString("EmailSmtpPort", resourceCulture);
            }
        }
        
        internal static string SkypeServerAddress {
            get {
                return ResourceManager.GetString("SkypeServerAddress", resourceCulture);
            }
        }
        
        internal static string EmailAccountPassErr {
            get {
                return ResourceManager.GetString("EmailAccountPassErr", resourceCulture);
            }
        }
        
        internal static string EmailExceptionEmailAccount {
            get {
                return ResourceManager.GetString("EmailExceptionEmailAccount", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Поиск локализованного ресурса типа System.Drawing.Bitmap.
        /// </summary>
        internal static System.Drawing.Bitmap report_32x32_002 {
            get {
                object obj = ResourceManager.GetObject("report_32x32_002", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static string EmailExceptionEmailAccountPass {
            get {
                return ResourceManager.GetString("EmailExceptionEmailAccountPass", resourceCulture);
            }
        }
        
        internal static string PlaceholderEmailAccountFrom {
            get {
                return ResourceManager.GetString("PlaceholderEmailAccountFrom", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Поиск локализованного ресурса типа System.Drawing.Icon, похожего на (Иконка).
        /// </summary>
        internal static System.Drawing.Icon Icon {
            get {
                object obj = ResourceManager.GetObject("Icon", resourceCulture);
                return ((System.Drawing.Icon)(obj));
            }
        }
        
        /// <summary>
        ///   Поиск локализованного ресурса типа System.Drawing.Bitmap.
        /// </summary>
        internal static System.Drawing.Bitmap settings_32x32 {
            get {
                object obj = ResourceManager.GetObject("settings_32x32", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static string PlaceholderEmailAccountPass {
            get {
                return ResourceManager.GetString("PlaceholderEmailAccountPass", resourceCulture);
            }
        }
        
        internal static string StorageDataPath {
            get {
                return ResourceManager.GetString("StorageDataPath", resourceCulture);
            }
        }
        
        internal static string Server {
            get {
                return ResourceManager.GetString("Server", resourceCulture);
            }
        }
        
        internal static string ApplicationExit {
            get {
                return ResourceManager.GetString("ApplicationExit", resourceCulture);
            }
        }
        
        internal static string ProcessReport {
            get {
                return ResourceManager.GetString("ProcessReport", resourceCulture);
            }
        }
        
        internal static string ProcessWorkData {
            get {
                return ResourceManager.GetString("ProcessWorkData", resourceCulture);
            }
        }
        
        internal static string WarningFtCheckRootChanged {
            get {
                return ResourceManager.GetString("WarningFtCheckRootChanged", resourceCulture);
            }
        }
        
        internal static string WarningServicelessComputerOneCUnableGetInfoBasesFileAccesError {
            get {
                return ResourceManager.GetString("WarningServicelessComputerOneCUnableGetInfoBasesFileAccesError", resourceCulture);
            }
        }
        
        internal static string WarningServicelessComputerOneCUnableGetInfoBasesFileNotFound {
            get {
                return ResourceManager.GetString("WarningServicelessComputerOneCUnableGetInfoBasesFileNotFound", resourceCulture);
            }
        }
        
        internal static string WarningServicelessComputerOneCUnableGetInfoBasesUnspecifiedException {
            get {
                return ResourceManager.GetString("WarningServicelessComputerOneCUnableGetInfoBasesUnspecifiedException", resourceCulture);
            }
        }
        
        internal static string SettingLockedOken {
            get {
                return ResourceManager.GetString("SettingLockedOken", resourceCulture);
            }
        }
        
        internal static string KeyDescription {
            get {
                return ResourceManager.GetString("KeyDescription", resourceCulture);
            }
        }
        
        internal static string ErrorAcResSessionData {
            get {
                return ResourceManager.GetString("ErrorAcResSessionData", resourceCulture);
            }
        }
        
        internal static string TroubleAcRasServiceStatus01 {
            get {
                return ResourceManager.GetString("TroubleAcRasServiceStatus01", resourceCulture);
            }
        }
        
        internal static string CheckerEventLog {
            get {
                return ResourceManager.GetString("CheckerEventLog", resourceCulture);
            }
        }
        
        internal static string CheckerEventLogWaitCheking {
            get {
                return ResourceManager.GetString("CheckerEventLogWaitCheking", resourceCulture);
            }
        }
        
        internal static string KvalsFromPhysicalDiskTimeTransfersOut {
            get {
                return ResourceManager.GetString("KvalsFromPhysicalDiskTimeTransfersOut", resourceCulture);
            }
        }
        
        internal static string _1CUnavailabilityWarningNotFoundUnavailableServers {
            get {
                return ResourceManager.GetString("_1CUnavailabilityWarningNotFoundUnavailableServers", resourceCulture);
            }
        }
        
        internal static string TextDescribingLocalFolders {
            get {
                return ResourceManager.GetString("TextDescribingLocalFolders", resourceCulture);
            }
        }
        
        internal static string TroubleIISMonitoring {
            get {
                return ResourceManager.GetString("TroubleIISMonitoring", resourceCulture);
            }
        }
        
        internal static string PhysicalDiskAlarmThreshold {
            get {
                return ResourceManager.GetString("PhysicalDiskAlarmThreshold", resourceCulture);
            }
        }
        
        internal static string IdeaTrustNetworkMethodResolutionNetworkFault {
            get {
                return ResourceManager.GetString("IdeaTrustNetworkMethodResolutionNetworkFault", resourceCulture);
            }
        }
        
        internal static string TroubleMssqlXpMethod {
            get {
                return ResourceManager.GetString("TroubleMssqlXpMethod", resourceCulture);
            }
        }
        
        internal static string TimeAcRasServiceStatus1 {
            get {
                return ResourceManager.GetString("TimeAcRasServiceStatus1", resourceCulture);
            }
        }
        
        internal static string ProcessYieldAlertSummary {
            get {
                return ResourceManager.GetString("ProcessYieldAlertSummary", resourceCulture);
            }
        }
        
        internal static string ValueOfflineParameterLong {
            get {
                return ResourceManager.GetString("ValueOfflineParameterLong", resourceCulture);
            }
        }
        
        internal static string CheckerGarbageCollection {
            get {
                return ResourceManager.GetString("CheckerGarbageCollection", resourceCulture);
            }
        }
        
        internal static string ValueAcResCodeProfile79 {
            get {
                return ResourceManager.GetString("ValueAcResCodeProfile79", resourceCulture);
            }
        }
        
        internal static string ValueTypeC {
            get {
                return ResourceManager.GetString("ValueTypeC", resourceCulture);
            }
        }
        
        internal static string ErrorOneCSentinelAgentService {
            get {
                return ResourceManager.GetString("ErrorOneCSentinelAgentService", resourceCulture);
            }
        }
        
        internal static string TroubleApplication {
            get {
                return ResourceManager.GetString("TroubleApplication", resourceCulture);
            }
        }
        
        internal static string TextDescribingLocalDataVersionNum {
            get {
                return ResourceManager.GetString("TextDescribingLocalDataVersionNum", resourceCulture);
            }
        }
        
        internal static string Value0OneCGetTechLogsToOffLine {
            get {
                return ResourceManager.GetString("Value0OneCGetTechLogsToOffLine", resourceCulture);
            }
        }
        
        internal static string Modfield {
            get {
                return ResourceManager.GetString("Modfield", resourceCulture);
            }
        }
        
        internal static string JournalTroubleNetwork {
            get {
                return ResourceManager.GetString("JournalTroubleNetwork", resourceCulture);
            }
        }
        
        internal static string WindowState {
            get {
                return ResourceManager.GetString("WindowState", resourceCulture);
            }
        }
        
        internal static string ErrorMssqlCheckFtnDexSqlString2 {
            get {
                return ResourceManager.GetString("ErrorMssqlCheckFtnDexSqlString2", resourceCulture);
            }
        }
        
        internal static string CheckerIISMonitoring {
            get {
                return ResourceManager.GetString("CheckerIISMonitoring", resourceCulture);
            }
        }
        
        internal static string ErrorMssqlDbDbBak3Info {
            get {
                return ResourceManager.GetString("ErrorMssqlDbDbBak3Info", resourceCulture);
            }
        }
        
        internal static string ExceptionEventLogSource {
            get {
                return ResourceManager.GetString("ExceptionEventLogSource", resourceCulture);
            }
        }
        
        internal static string TroubleMssqlDbDbBakLast {
            get {
                return ResourceManager.GetString("TroubleMssqlDbDbBakLast", resourceCulture);
            }
        }
        
        internal static string _1CTechErrorsWarningNotErrors {
            get {
                return ResourceManager.GetString("_1CTechErrorsWarningNotErrors", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Поиск локализованного ресурса типа System.Drawing.Bitmap.
        /// </summary>
        internal static System.Drawing.Bitmap usagedock {
            get {
                object obj = ResourceManager.GetObject("usagedock", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static string WarningClusterEntity {
            get {
                return ResourceManager.GetString("WarningClusterEntity", resourceCulture);
            }
        }
        
        internal static string ButtonCollectDataToOffLine {
            get {
                return ResourceManager.GetString("ButtonCollectDataToOffLine", resourceCulture);
            }
        }
        
        internal static string INPI {
            get {
                return ResourceManager.GetString("INPI", resourceCulture);
            }
        }
        
        internal static string SortTradingPlatform {
            get {
                return ResourceManager.GetString("SortTradingPlatform", resourceCulture);
            }
        }
        
        internal static string Value0OneCGetTechLogs {
            get {
                return ResourceManager.GetString("Value0OneCGetTechLogs", resourceCulture);
            }
        }
        
        internal static string DescrValue0OneCGetTechLogs {
            get {
                return ResourceManager.GetString("DescrValue0OneCGetTechLogs", resourceCulture);
            }
        }
        
        internal static string ValueAcResCodeProfile68 {
            get {
                return ResourceManager.GetString("ValueAcResCodeProfile68", resourceCulture);
            }
        }
        
        internal static string ValueAcResCodeProfile67 {
            get {
                return ResourceManager.GetString("ValueAcResCodeProfile67", resourceCulture);
            }
        }
        
        internal static string PhysicalDiskAlarmTarget {
            get {
                return ResourceManager.GetString("PhysicalDiskAlarmTarget", resourceCulture);
            }
        }
        
        internal static string ErrorCreateConfigIDeaOledb {
            get {
                return ResourceManager.GetString("ErrorCreateConfigIDeaOledb", resourceCulture);
            }
        }
        
        internal static string WarningSystemProcessorQueueLengthHigh {
            get {
                return ResourceManager.GetString("WarningSystemProcessorQueueLengthHigh", resourceCulture);
            }
        }
        
        internal static string CheckerAcResResNotInstall {
            get {
                return ResourceManager.GetString("CheckerAcResResNotInstall", resourceCulture);
            }
        }
        
        internal static string AlarmIISCaption {
            get {
                return ResourceManager.GetString("AlarmIISCaption", resourceCulture);
            }
        }
        
        internal static string ValueError {
            get {
                return ResourceManager.GetString("ValueError", resourceCulture);
            }
        }
        
        internal static string WarningComputerReportError {
            get {
                return ResourceManager.GetString("WarningComputerReportError", resourceCulture);
            }
        }
        
        internal static string WarningIIS0001 {
            get {
                return ResourceManager.GetString("WarningIIS0001", resourceCulture);
            }
        }
        
        internal static string ErrorCreateMssqlDatabaseInfo {
            get {
                return ResourceManager.GetString("ErrorCreateMssqlDatabaseInfo", resourceCulture);
            }
        }
        
        internal static string ErrorMssqlFtndex1 {
            get {
                return ResourceManager.GetString("ErrorMssqlFtndex1", resourceCulture);
            }
        }
        
        internal static string SocketErrorCommandTimeout {
            get {
                return ResourceManager.GetString("SocketErrorCommandTimeout", resourceCulture);
            }
        }
        
        internal static string SocketErrorEndStoringData {
            get {
                return ResourceManager.GetString("SocketErrorEndStoringData", resourceCulture);
            }
        }
        
        internal static string SocketErrorUnrecognizedCommand {
            get {
                return ResourceManager.GetString("SocketErrorUnrecognizedCommand", resourceCulture);
            }
        }
        
        internal static string AlarmSystemProcessorQueueLengthHigh {
            get {
                return ResourceManager.GetString("AlarmSystemProcessorQueueLengthHigh", resourceCulture);
            }
        }
        
        internal static string ExplanationValue2OneCLock {
            get {
                return ResourceManager.GetString("ExplanationValue2OneCLock", resourceCulture);
            }
        }
        
        internal static string TroubleFsoNotSet {
            get {
                return ResourceManager.GetString("TroubleFsoNotSet", resourceCulture);
            }
        }
        
        internal static string Value0AboutObjectDescriptionLocalXmlFile {
            get {
                return ResourceManager.GetString("Value0AboutObjectDescriptionLocalXmlFile", resourceCulture);
            }
        }
        
        internal static string ExceptionFileReadAccess {
            get {
                return ResourceManager.GetString("ExceptionFileReadAccess", resourceCulture);
            }
        }
        
        internal static string TextTroubleNoConnectIT {
            get {
                return ResourceManager.GetString("TextTroubleNoConnectIT", resourceCulture);
            }
        }
        
        internal static string CheckerComputerUptime {
            get {
                return ResourceManager.GetString("CheckerComputerUptime", resourceCulture);
            }
        }
        
        internal static string ErrorCreateConfigIDeaIvalidExp {
            get {
                return ResourceManager.GetString("ErrorCreateConfigIDeaIvalidExp", resourceCulture);
            }
        }
        
        internal static string ErrorFsoOff {
            get {
                return ResourceManager.GetString("ErrorFsoOff", resourceCulture);
            }
        }
        
        internal static string NetstatProcess {
            get {
                return ResourceManager.GetString("NetstatProcess", resourceCulture);
            }
        }
        
        internal static string NotificationMssqlTime1 {
            get {
                return ResourceManager.GetString("NotificationMssqlTime1", resourceCulture);
            }
        }
        
        internal static string ValueCountProcessMemoryEaterRun {
            get {
                return ResourceManager.GetString("ValueCountProcessMemoryEaterRun", resourceCulture);
            }
        }
        
        internal static string Value0MssqlMemCritically {
            get {
                return ResourceManager.GetString("Value0MssqlMemCritically", resourceCulture);
            }
        }
        
        internal static string ValueAcResCodeProfile23 {
            get {
                return ResourceManager.GetString("ValueAcResCodeProfile23", resourceCulture);
            }
        }
        
        internal static string ErrorBasaWorkErrors {
            get {
                return ResourceManager.GetString("ErrorBasaWorkErrors", resourceCulture);
            }
        }
        
        internal static string ConfigProductNameTemplateFullName {
            get {
                return ResourceManager.GetString("ConfigProductNameTemplateFullName", resourceCulture);
            }
        }
        
        internal static string ErrorCreateConfigIDeaMssql {
            get {
                return ResourceManager.GetString("ErrorCreateConfigIDeaMssql", resourceCulture);
            }
        }
        
        internal static string Value2OneCSession_deny {
            get {
                return ResourceManager.GetString("Value2OneCSession_deny", resourceCulture);
            }
        }
        
        internal static string ValueAcResCodeProfile33 {
            get {
                return ResourceManager.GetString("ValueAcResCodeProfile33", resourceCulture);
            }
        }
        
        internal static string TroubleInvalidImportantSetting {
            get {
                return ResourceManager.GetString("TroubleInvalidImportantSetting", resourceCulture);
            }
        }
        
        internal static string PanelMainHint {
            get {
                return ResourceManager.GetString("PanelMainHint", resourceCulture);
            }
        }
        
        internal static string AlarmButtonUserTask_Descr6 {
            get {
                return ResourceManager.GetString("AlarmButtonUserTask_Descr6", resourceCulture);
            }
        }
        
        internal static string TraceAcResStoragePathNotSet {
            get {
                return ResourceManager.GetString("TraceAcResStoragePathNotSet", resourceCulture);
            }
        }
        
        internal static string DescrValueOne0cGetTechLogTrace {
            get {
                return ResourceManager.GetString("DescrValueOne0cGetTechLogTrace", resourceCulture);
            }
        }
        
        internal static string SettingLocked2 {
            get {
                return ResourceManager.GetString("SettingLocked2", resourceCulture);
            }
        }
        
        internal static string DescrAlertMessage {
            get {
                return ResourceManager.GetString("DescrAlertMessage", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Поиск локализованного ресурса типа System.Drawing.Bitmap.
        /// </summary>
        internal static System.Drawing.Bitmap documents_32 {
            get {
                object obj = ResourceManager.GetObject("documents_32", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static string DescrProvider1 {
            get {
                return ResourceManager.GetString("DescrProvider1", resourceCulture);
            }
        }
        
        internal static string SensorDataRecord1cConfigWithException {
            get {
                return ResourceManager.GetString("SensorDataRecord1cConfigWithException", resourceCulture);
            }
        }
        
        internal static string ErrorIdeaTrustManaged {
            get {
                return ResourceManager.GetString("ErrorIdeaTrustManaged", resourceCulture);
            }
        }
        
        internal static string DecsButtonTaskIdeaSet {
            get {
                return ResourceManager.GetString("DecsButtonTaskIdeaSet", resourceCulture);
            }
        }
        
        internal static string SensorDataRecord0_GismpData {
            get {
                return ResourceManager.GetString("SensorDataRecord0_GismpData", resourceCulture);
            }
        }
        
        internal static string ReportHtmlFileLink {
            get {
                return ResourceManager.GetString("ReportHtmlFileLink", resourceCulture);
            }
        }
        
        internal static string ToolStripTextBoxWhere {
            get {
                return ResourceManager.GetString("ToolStripTextBoxWhere", resourceCulture);
            }
        }
        
        internal static string ClusterDescription {
            get {
                return ResourceManager.GetString("ClusterDescription", resourceCulture);
            }
        }
        
        internal static string ValueAcResCodeProfile27 {
            get {
                return ResourceManager.GetString("ValueAcResCodeProfile27", resourceCulture);
            }
        }
        
        internal static string ErrorAcResCode22 {
            get {
                return ResourceManager.GetString("ErrorAcResCode22", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Поиск локализованного ресурса типа System.Drawing.Bitmap.
        /// </summary>
        internal static System.Drawing.Bitmap exit {
            get {
                object obj = ResourceManager.GetObject("exit", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static string Value1OneCGetTechLogsError1 {
            get {
                return ResourceManager.GetString("Value1OneCGetTechLogsError1", resourceCulture);
            }
        }
        
        internal static string DescrValueOne0cGetTechLogPs {
            get {
                return ResourceManager.GetString("DescrValueOne0cGetTechLogPs", resourceCulture);
            }
        }
        
        internal static string ValueClusterCheckingVirtual {
            get {
                return ResourceManager.GetString("ValueClusterCheckingVirtual", resourceCulture);
            }
        }
        
        internal static string ValueMssqlHistoryForTheQuietPeriod {
            get {
                return ResourceManager.GetString("ValueMssqlHistoryForTheQuietPeriod", resourceCulture);
            }
        }
        
        internal static string ErrorOneCSentinelAgentService1 {
            get {
                return ResourceManager.GetString("ErrorOneCSentinelAgentService1", resourceCulture);
            }
        }
        
        internal static string ProcessError {
            get {
                return ResourceManager.GetString("ProcessError", resourceCulture);
            }
        }
        
        internal static string ExceptionFileNotFound {
            get {
                return ResourceManager.GetString("ExceptionFileNotFound", resourceCulture);
            }
        }
        
        internal static string DescrValueOne0cGetTechLog1 {
            get {
                return ResourceManager.GetString("DescrValueOne0cGetTechLog1", resourceCulture);
            }
        }
        
        internal static string CaptionIcon {
            get {
                return ResourceManager.GetString("CaptionIcon", resourceCulture);
            }
        }
        
        internal static string TroodDiskTransfersTimeHigh {
            get {
                return ResourceManager.GetString("TroodDiskTransfersTimeHigh", resourceCulture);
            }
        }
        
        internal static string EmailExceptionServer {
            get {
                return ResourceManager.GetString("EmailExceptionServer", resourceCulture);
            }
        }
        
        internal static string One_cCoreTradingPlatform {
            get {
                return ResourceManager.GetString("One_cCoreTradingPlatform", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Поиск локализованного ресурса типа System.Drawing.Bitmap.
        /// </summary>
        internal static System.Drawing.Bitmap documents_grid_32 {
            get {
                object obj = ResourceManager.GetObject("documents_grid_32", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static string CheckerProcessesWaitChecking {
            get {
                return ResourceManager.GetString("CheckerProcessesWaitChecking", resourceCulture);
            }
        }
        
        internal static string ValueTypeB {
            get {
                return ResourceManager.GetString("ValueTypeB", resourceCulture);
            }
        }
        
        internal static string TroubleTraceAgent {
            get {
                return ResourceManager.GetString("TroubleTraceAgent", resourceCulture);
            }
        }
        
        internal static string DescrTypeIntellegentAgent {
            get {
                return ResourceManager.GetString("DescrTypeIntellegentAgent", resourceCulture);
            }
        }
        
        internal static string SensorDataRecordGismpData {
            get {
                return ResourceManager.GetString("SensorDataRecordGismpData", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Поиск локализованного ресурса типа System.Drawing.Bitmap.
        /// </summary>
        internal static System.Drawing.Bitmap sys_info_32x32 {
            get {
                object obj = ResourceManager.GetObject("sys_info_32x32", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static string TroonTimeHigh {
            get {
                return ResourceManager.GetString("TroonTimeHigh", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Поиск локализованного ресурса типа System.Drawing.Bitmap.
        /// </summary>
        internal static System.Drawing.Bitmap jam_sentinel_32 {
            get {
                object obj = ResourceManager.GetObject("jam_sentinel_32", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Поиск локализованного ресурса типа System.Drawing.Bitmap.
        /// </summary>
        internal static System.Drawing.Bitmap microsoft_sql_server_32x32_001 {
            get {
                object obj = ResourceManager.GetObject("microsoft_sql_server_32x32_001", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static string SmtpTo {
            get {
                return ResourceManager.GetString("SmtpTo", resourceCulture);
            }
        }
        
        internal static string KvalsFromLogicalDiskFreeSpaceUsedPercent {
            get {
                return ResourceManager.GetString("KvalsFromLogicalDiskFreeSpaceUsedPercent", resourceCulture);
            }
        }
        
        internal static string CheckerMemory {
            get {
                return ResourceManager.GetString("CheckerMemory", resourceCulture);
            }
        }
        
        internal static string ExplanationTroubleNoCluster {
            get {
                return ResourceManager.GetString("ExplanationTroubleNoCluster", resourceCulture);
            }
        }
        
        internal static string DescrTroubleNetwork {
            get {
                return ResourceManager.GetString("DescrTroubleNetwork", resourceCulture);
            }
        }
        
        internal static string AlarmLogicalDiskXmlErrorInZipPeriod {
            get {
                return ResourceManager.GetString("AlarmLogicalDiskXmlErrorInZipPeriod", resourceCulture);
            }
        }
        
        internal static string OneCTechErrorsErrors {
            get {
                return ResourceManager.GetString("OneCTechErrorsErrors", resourceCulture);
            }
        }
        
        internal static string ErrorAcResClientConnDeny1 {
            get {
                return ResourceManager.GetString("ErrorAcResClientConnDeny1", resourceCulture);
            }
        }
        
        internal static string AlarmCaptionInfo {
            get {
                return ResourceManager.GetString("AlarmCaptionInfo", resourceCulture);
            }
        }
        
        internal static string AssemblyTitle {
            get {
                return ResourceManager.GetString("AssemblyTitle", resourceCulture);
            }
        }
        
        internal static string Value1OneCGetTechLogsError2 {
            get {
                return ResourceManager.GetString("Value1OneCGetTechLogsError2", resourceCulture);
            }
        }
        
        internal static string Value1OneCGetTechLogsNotfound {
            get {
                return ResourceManager.GetString("Value1OneCGetTechLogsNotfound", resourceCulture);
            }
        }
        
        internal static string LogicalDiskHeaderLastChanged {
            get {
                return ResourceManager.GetString("LogicalDiskHeaderLastChanged", resourceCulture);
            }
        }
        
        internal static string ValueConfigProductPlatformDriverName {
            get {
                return ResourceManager.GetString("ValueConfigProductPlatformDriverName", resourceCulture);
            }
        }
        
        internal static string One_cAccountingFillDataNotChecked {
            get {
                return ResourceManager.GetString("One_cAccountingFillDataNotChecked", resourceCulture);
            }
        }
        
        internal static string ValueAcResSessionDataPartitions9 {
            get {
                return ResourceManager.GetString("ValueAcResSessionDataPartitions9", resourceCulture);
            }
        }
        
        internal static string ValueTypeA {
            get {
                return ResourceManager.GetString("ValueTypeA", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Поиск локализованного ресурса типа System.Drawing.Bitmap.
        /// </summary>
        internal static System.Drawing.Bitmap mail_32x32_001 {
            get {
                object obj = ResourceManager.GetObject("mail_32x32_001", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static string TabIdeaTaskConfig {
            get {
                return ResourceManager.GetString("TabIdeaTaskConfig", resourceCulture);
            }
        }
        
        internal static string TraceAcResVersionNumInfo {
            get {
                return ResourceManager.GetString("TraceAcResVersionNumInfo", resourceCulture);
            }
        }
        
        internal static string WarningIISUnableToRead {
            get {
                return ResourceManager.GetString("WarningIISUnableToRead", resourceCulture);
            }
        }
        
        internal static string ExceptionComponentRunningDescription {
            get {
                return ResourceManager.GetString("ExceptionComponentRunningDescription", resourceCulture);
            }
        }
        
        internal static string ValueIIsAuthenticationModels {
            get {
                return ResourceManager.GetString("ValueIIsAuthenticationModels", resourceCulture);
            }
        }
        
        internal static string TroodComputerNoReadData {
            get {
                return ResourceManager.GetString("TroodComputerNoReadData", resourceCulture);
            }
        }
        
        internal static string ToolStripTextBoxUpdate {
            get {
                return ResourceManager.GetString("ToolStripTextBoxUpdate", resourceCulture);
            }
        }
        
        internal static string ErrorAcResDriverError {
            get {
                return ResourceManager.GetString("ErrorAcResDriverError", resourceCulture);
            }
        }
        
        internal static string TroublePhysicalDiskFormancePerformedAt {
            get {
                return ResourceManager.GetString("TroublePhysicalDiskFormancePerformedAt", resourceCulture);
            }
        }
        
        internal static string WarningClusterInfoBase {
            get {
                return ResourceManager.GetString("WarningClusterInfoBase", resourceCulture);
            }
        }
        
        internal static string AboutModuleDate {
            get {
                return ResourceManager.GetString("AboutModuleDate", resourceCulture);
            }
        }
        
        internal static string SpoolfBdbOneC {
            get {
                return ResourceManager.GetString("SpoolfBdbOneC", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Поиск локализованного ресурса типа System.Drawing.Bitmap.
        /// </summary>
        internal static System.Drawing.Bitmap database_32x32_002 {
            get {
                object obj = ResourceManager.GetObject("database_32x32_002", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Поиск локализованного ресурса типа System.Drawing.Bitmap.
        /// </summary>
        internal static System.Drawing.Bitmap operationSystem_32x32 {
            get {
                object obj = ResourceManager.GetObject("operationSystem_32x32", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Поиск локализованного ресурса типа System.Drawing.Bitmap.
        /// </summary>
        internal static System.Drawing.Bitmap send_receive_32 {
            get {
                object obj = ResourceManager.GetObject("send_receive_32", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static string SoftwareProductName {
            get {
                return ResourceManager.GetString("SoftwareProductName", resourceCulture);
            }
        }
        
        internal static string ErrorAcResClusterInfo2 {
            get {
                return ResourceManager.GetString("ErrorAcResClusterInfo2", resourceCulture);
            }
        }
        
        internal static string ValueAcResSessionDataDSCS {
            get {
                return ResourceManager.GetString("ValueAcResSessionDataDSCS", resourceCulture);
            }
        }
        
        internal static string ErrorMssqlServiceCodeExitInfoWarning {
            get {
                return ResourceManager.GetString("ErrorMssqlServiceCodeExitInfoWarning", resourceCulture);
            }
        }
        
        internal static string ValueStotServiceWindowsUpdateNotInstal {
            get {
                return ResourceManager.GetString("ValueStotServiceWindowsUpdateNotInstal", resourceCulture);
            }
        }
        
        internal static string DescrIdeaCommand21 {
            get {
                return ResourceManager.GetString("DescrIdeaCommand21", resourceCulture);
            }
        }
        
        internal static string ErrorAcResClientConnDeny {
            get {
                return ResourceManager.GetString("ErrorAcResClientConnDeny", resourceCulture);
            }
        }
        
        internal static string ConfigurationReport {
            get {
                return ResourceManager.GetString("ConfigurationReport", resourceCulture);
            }
        }
        
        internal static string TariffPlan {
            get {
                return ResourceManager.GetString("TariffPlan", resourceCulture);
            }
        }
        
        internal static string ErrorLogicalDiskPerformanceFormancePerformedAt {
            get {
                return ResourceManager.GetString("ErrorLogicalDiskPerformanceFormancePerformedAt", resourceCulture);
            }
        }
        
        internal static string DescField5 {
            get {
                return ResourceManager.GetString("DescField5", resourceCulture);
            }
        }
        
        internal static string LabelRootCause {
            get {
                return ResourceManager.GetString("LabelRootCause", resourceCulture);
            }
        }
        
        internal static string CheckerWaitCheking1 {
            get {
                return ResourceManager.GetString("CheckerWaitCheking1", resourceCulture);
            }
        }
        
        internal static string One_cFormInIgnoreList {
            get {
                return ResourceManager.GetString("One_cFormInIgnoreList", resourceCulture);
            }
        }
        
        internal static string ErrorTimeComputerMustWork {
            get {
                return ResourceManager.GetString("ErrorTimeComputerMustWork", resourceCulture);
            }
        }
        
        internal static string IdeaLayoutConsolePrimitiveLogLogmode {
            get {
                return ResourceManager.GetString("IdeaLayoutConsolePrimitiveLogLogmode", resourceCulture);
            }
        }
        
        internal static string PhysicalDiskAlarmInterval {
            get {
                return ResourceManager.GetString("PhysicalDiskAlarmInterval", resourceCulture);
            }
        }
        
        internal static string DescrTroodDiskPPerfor {
            get {
                return ResourceManager.GetString("DescrTroodDiskPPerfor", resourceCulture);
            }
        }
        
        internal static string TroubleTraceStatDHNPD {
            get {
                return ResourceManager.GetString("TroubleTraceStatDHNPD", resourceCulture);
            }
        }
        
        internal static string WindowStateNormal {
            get {
                return ResourceManager.GetString("WindowStateNormal", resourceCulture);
            }
        }
        
        internal static string ValueAcResCodeProfile28 {
            get {
                return ResourceManager.GetString("ValueAcResCodeProfile28", resourceCulture);
            }
        }
        
        internal static string TextHallCheckSuccess {
            get {
                return ResourceManager.GetString("TextHallCheckSuccess", resourceCulture);
            }
        }
        
        internal static string ErrorMssqlServiceStateCheckState {
            get {
                return ResourceManager.GetString("ErrorMssqlServiceStateCheckState", resourceCulture);
            }
        }
        
        internal static string AlarmWarningIdea {
            get {
                return ResourceManager.GetString("AlarmWarningIdea", resourceCulture);
            }
        }
        
        internal static string ValueProblemReason {
            get {
                return ResourceManager.GetString("ValueProblemReason", resourceCulture);
            }
        }
        
        internal static string AlarmAsForSetStateSecret {
            get {
                return ResourceManager.GetString("AlarmAsForSetStateSecret", resourceCulture);
            }
        }
        
        internal static string ValueIISStatus {
            get {
                return ResourceManager.GetString("ValueIISStatus", resourceCulture);
            }
        }
        
        internal static string ErrorRequestInfoNoResponse {
            get {
                return ResourceManager.GetString("ErrorRequestInfoNoResponse", resourceCulture);
            }
        }
        
        internal static string TitleHallSite {
            get {
                return ResourceManager.GetString("TitleHallSite", resourceCulture);
            }
        }
        
        internal static string Value0ProcessLostAdmin {
            get {
                return ResourceManager.GetString("Value0ProcessLostAdmin", resourceCulture);
            }
        }
        
        internal static string ValueKeyAcResFilesObjectNameCorrect {
            get {
                return ResourceManager.GetString("ValueKeyAcResFilesObjectNameCorrect", resourceCulture);
            }
        }
        
        internal static string DescrValueKvalsFromDiskIoDeviceSampleIntevalHdd {
            get {
                return ResourceManager.GetString("DescrValueKvalsFromDiskIoDeviceSampleIntevalHdd", resourceCulture);
            }
        }
        
        internal static string ErrorMessage {
            get {
                return ResourceManager.GetString("ErrorMessage", resourceCulture);
            }
        }
        
        internal static string Name {
            get {
                return ResourceManager.GetString("Name", resourceCulture);
            }
        }
        
        internal static string ValueDatatypeMonths {
            get {
                return ResourceManager.GetString("ValueDatatypeMonths", resourceCulture);
            }
        }
        
        internal static string TextCheckerIdeaFilesSense {
            get {
                return ResourceManager.GetString("TextCheckerIdeaFilesSense", resourceCulture);
            }
        }
        
        internal static string DescrTroonMemory {
            get {
                return ResourceManager.GetString("DescrTroonMemory", resourceCulture);
            }
        }
        
        internal static string SensorDataRecordPingPacketTime {
            get {
                return ResourceManager.GetString("SensorDataRecordPingPacketTime", resourceCulture);
            }
        }
        
        internal static string ProcessOneCSentinelAgentService {
            get {
                return ResourceManager.GetString("ProcessOneCSentinelAgentService", resourceCulture);
            }
        }
        
        internal static string ExceptionFileAccessFolder {
            get {
                return ResourceManager.GetString("ExceptionFileAccessFolder", resourceCulture);
            }
        }
        
        internal static string TextCheckerPort {
            get {
                return ResourceManager.GetString("TextCheckerPort", resourceCulture);
            }
        }
        
        internal static string DescrIdeaProcess104 {
            get {
                return ResourceManager.GetString("DescrIdeaProcess104", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Поиск локализованного ресурса типа System.Drawing.Bitmap.
        /// </summary>
        internal static System.Drawing.Bitmap database_32x32 {
            get {
                object obj = ResourceManager.GetObject("database_32x32", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static string ToolStripButtonTaskIdeaDataCancel {
            get {
                return ResourceManager.GetString("ToolStripButtonTaskIdeaDataCancel", resourceCulture);
            }
        }
        
        internal static string StatusServiceRunning {
            get {
                return ResourceManager.GetString("StatusServiceRunning", resourceCulture);
            }
        }
        
        internal static string TextTroubleCurrent {
            get {
                return ResourceManager.GetString("TextTroubleCurrent", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Поиск локализованного ресурса типа System.Drawing.Bitmap.
        /// </summary>
        internal static System.Drawing.Bitmap test_32x32 {
            get {
                object obj = ResourceManager.GetObject("test_32x32", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static string Description2cIsRunning {
            get {
                return ResourceManager.GetString("Description2cIsRunning", resourceCulture);
            }
        }
        
        internal static string WarningIISsupportError {
            get {
                return ResourceManager.GetString("WarningIISsupportError", resourceCulture);
            }
        }
        
        internal static string ValueComputerUpTime {
            get {
                return ResourceManager.GetString("ValueComputerUpTime", resourceCulture);
            }
        }
        
        internal static string ErrorHalGetData {
            get {
                return ResourceManager.GetString("ErrorHalGetData", resourceCulture);
            }
        }
        
        internal static string SoftwareProductVersion {
            get {
                return ResourceManager.GetString("SoftwareProductVersion", resourceCulture);
            }
        }
        
        internal static string ValueAcUpsBatteryHealthVariableId {
            get {
                return ResourceManager.GetString("ValueAcUpsBatteryHealthVariableId", resourceCulture);
            }
        }
        
        internal static string PlaceholderIdeasStates {
            get {
                return ResourceManager.GetString("PlaceholderIdeasStates", resourceCulture);
            }
        }
        
        internal static string TextCheckerIdeaBmcKeepAlive {
            get {
                return ResourceManager.GetString("TextCheckerIdeaBmcKeepAlive", resourceCulture);
            }
        }
        
        internal static string NetworkFaultReadMsg {
            get {
                return ResourceManager.GetString("NetworkFaultReadMsg", resourceCulture);
            }
        }
        
        internal static string ValueEventLogEventId {
            get {
                return ResourceManager.GetString("ValueEventLogEventId", resourceCulture);
            }
        }
        
        internal static string IdeaLayoutConsolePrimitiveLogLogmode1 {
            get {
                return ResourceManager.GetString("IdeaLayoutConsolePrimitiveLogLogmode1", resourceCulture);
            }
        }
        
        internal static string DefDescrCheckerPerfmonNamePerfmon {
            get {
                return ResourceManager.GetString("DefDescrCheckerPerfmonNamePerfmon", resourceCulture);
            }
        }
        
        internal static string ExceptionAgentConnectReset {
            get {
                return ResourceManager.GetString("ExceptionAgentConnectReset", resourceCulture);
            }
        }
        
        internal static string ErrorIISMemory0002 {
            get {
                return ResourceManager.GetString("ErrorIISMemory0002", resourceCulture);
            }
        }
        
        internal static string TroubleMssqlServiceServiceQueues {
            get {
                return ResourceManager.GetString("TroubleMssqlServiceServiceQueues", resourceCulture);
            }
        }
        
        internal static string ValueMssqlCreateStatementsPerb {
            get {
                return ResourceManager.GetString("ValueMssqlCreateStatementsPerb", resourceCulture);
            }
        }
        
        internal static string ValueProcessClientForPingEventData {
            get {
                return ResourceManager.GetString("ValueProcessClientForPingEventData", resourceCulture);
            }
        }
        
        internal static string BrouseButtonText {
            get {
                return ResourceManager.GetString("BrouseButtonText", resourceCulture);
            }
        }
        
        internal static string ExceptionAgentConnectResetInfo {
            get {
                return ResourceManager.GetString("ExceptionAgentConnectResetInfo", resourceCulture);
            }
        }
        
        internal static string CheckerItsw {
            get {
                return ResourceManager.GetString("CheckerItsw", resourceCulture);
            }
        }
        
        internal static string ErrorIISMemory0001 {
            get {
                return ResourceManager.GetString("ErrorIISMemory0001", resourceCulture);
            }
        }
        
        internal static string ValueIdeaCheckStatusDataError {
            get {
                return ResourceManager.GetString("ValueIdeaCheckStatusDataError", resourceCulture);
            }
        }
        
        internal static string ExceptionWarningNo_1сschemeC {
            get {
                return ResourceManager.GetString("ExceptionWarningNo_1сschemeC", resourceCulture);
            }
        }
        
        internal static string ToolStripItemAgentReadySuccess {
            get {
                return ResourceManager.GetString("ToolStripItemAgentReadySuccess", resourceCulture);
            }
        }
        
        internal static string LogicalDiskHeaderModificationDate {
            get {
                return ResourceManager.GetString("LogicalDiskHeaderModificationDate", resourceCulture);
            }
        }
        
        internal static string TroodServer1CPerfor {
            get {
                return ResourceManager.GetString("TroodServer1CPerfor", resourceCulture);
            }
        }
        
        internal static string StotServiceWindowsUpdateNotInstal {
            get {
                return ResourceManager.GetString("StotServiceWindowsUpdateNotInstal", resourceCulture);
            }
        }
        
        internal static string ValueServerSmmaQueue {
            get {
                return ResourceManager.GetString("ValueServerSmmaQueue", resourceCulture);
            }
        }
        
        internal static string DescrTroodComputerReportExceptions {
            get {
                return ResourceManager.GetString("DescrTroodComputerReportExceptions", resourceCulture);
            }
        }
        
        internal static string TroonNear {
            get {
                return ResourceManager.GetString("TroonNear", resourceCulture);
            }
        }
        
        internal static string TroodOnePerfor {
            get {
                return ResourceManager.GetString("TroodOnePerfor", resourceCulture);
            }
        }
        
        internal static string ValueAcUpsCounterMlt {
            get {
                return ResourceManager.GetString("ValueAcUpsCounterMlt", resourceCulture);
            }
        }
        
        internal static string ValueTypeHSmartMontoolsRegistration {
            get {
                return ResourceManager.GetString("ValueTypeHSmartMontoolsRegistration", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Поиск локализованного ресурса типа System.Drawing.Bitmap.
        /// </summary>
        internal static System.Drawing.Bitmap server_32x32 {
            get {
                object obj = ResourceManager.GetObject("server_32x32", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static string DescrValueAcResEndpointAct {
            get {
                return ResourceManager.GetString("DescrValueAcResEndpointAct", resourceCulture);
            }
        }
        
        internal static string ValueStotServiceWindowsOk {
            get {
                return ResourceManager.GetString("ValueStotServiceWindowsOk", resourceCulture);
            }
        }
        
        internal static string TroodMssqlDbHisto {
            get {
                return ResourceManager.GetString("TroodMssqlDbHisto", resourceCulture);
            }
        }
        
        internal static string ErrorAcResRoconPwdTimeExp {
            get {
                return ResourceManager.GetString("ErrorAcResRoconPwdTimeExp", resourceCulture);
            }
        }
        
        internal static string TroodMssqlMemCritically {
            get {
                return ResourceManager.GetString("TroodMssqlMemCritically", resourceCulture);
            }
        }
        
        internal static string DescrIdeaCommand16 {
            get {
                return ResourceManager.GetString("DescrIdeaCommand16", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Поиск локализованного ресурса типа System.Drawing.Bitmap.
        /// </summary>
        internal static System.Drawing.Bitmap calendar_32x32 {
            get {
                object obj = ResourceManager.GetObject("calendar_32x32", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Поиск локализованного ресурса типа System.Drawing.Bitmap.
        /// </summary>
        internal static System.Drawing.Bitmap server300 {
            get {
                object obj = ResourceManager.GetObject("server300", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static string ValueTypeScurrentVol {
            get {
                return ResourceManager.GetString("ValueTypeScurrentVol", resourceCulture);
            }
        }
        
        internal static string TroodSystemProcessorQueueLengthData {
            get {
                return ResourceManager.GetString("TroodSystemProcessorQueueLengthData", resourceCulture);
            }
        }
        
        internal static string CheckerMssqlMem {
            get {
                return ResourceManager.GetString("CheckerMssqlMem", resourceCulture);
            }
        }
        
        internal static string _1CUnavailabilityTroublePossibleBugs {
            get {
                return ResourceManager.GetString("_1CUnavailabilityTroublePossibleBugs", resourceCulture);
            }
        }
        
        internal static string ErrorAcResConnNeedReset {
            get {
                return ResourceManager.GetString("ErrorAcResConnNeedReset", resourceCulture);
            }
        }
        
        internal static string WarningClusterRnibNotFound {
            get {
                return ResourceManager.GetString("WarningClusterRnibNotFound", resourceCulture);
            }
        }
        
        internal static string HeaderReportHeaderVcloudDisks {
            get {
                return ResourceManager.GetString("HeaderReportHeaderVcloudDisks", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Поиск локализованного ресурса типа System.Drawing.Bitmap.
        /// </summary>
        internal static System.Drawing.Bitmap hdd_32 {
            get {
                object obj = ResourceManager.GetObject("hdd_32", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static string HeaderAcRecordConnFilteringService {
            get {
                return ResourceManager.GetString("HeaderAcRecordConnFilteringService", resourceCulture);
            }
        }
        
        internal static string ValueAcWarningRasOka {
            get {
                return ResourceManager.GetString("ValueAcWarningRasOka", resourceCulture);
            }
        }
        
        internal static string TextCheckerIdeaScript {
            get {
                return ResourceManager.GetString("TextCheckerIdeaScript", resourceCulture);
            }
        }
        
        internal static string Value0ProcessLostAdmin1 {
            get {
                return ResourceManager.GetString("Value0ProcessLostAdmin1", resourceCulture);
            }
        }
        
        internal static string Value0MssqlDatabaseHtmlCol {
            get {
                return ResourceManager.GetString("Value0MssqlDatabaseHtmlCol", resourceCulture);
            }
        }
        
        internal static string ErrorTraceExists {
            get {
                return ResourceManager.GetString("ErrorTraceExists", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Поиск локализованного ресурса типа System.Drawing.Icon, похожего на (Значок).
        /// </summary>
        internal static System.Drawing.Icon jam_sentinel_client {
            get {
                object obj = ResourceManager.GetObject("jam_sentinel_client", resourceCulture);
                return ((System.Drawing.Icon)(obj));
            }
        }
        
        internal static string ValueIdeaCheckStatusSuccess {
            get {
                return ResourceManager.GetString("ValueIdeaCheckStatusSuccess", resourceCulture);
            }
        }
        
        internal static string DescriptionResolveOneVarsValue {
            get {
                return ResourceManager.GetString("DescriptionResolveOneVarsValue", resourceCulture);
            }
        }
        
        internal static string ErrorIISMemory0003 {
            get {
                return ResourceManager.GetString("ErrorIISMemory0003", resourceCulture);
            }
        }
        
        internal static string ShortSensorData {
            get {
                return ResourceManager.GetString("ShortSensorData", resourceCulture);
            }
        }
        
        internal static string Checker1CElpro {
            get {
                return ResourceManager.GetString("Checker1CElpro", resourceCulture);
            }
        }
        
        internal static string ErrorDateReportIsCorrect {
            get {
                return ResourceManager.GetString("ErrorDateReportIsCorrect", resourceCulture);
            }
        }
        
        internal static string ErrorCreateConfigIDeaSmtp {
            get {
                return ResourceManager.GetString("ErrorCreateConfigIDeaSmtp", resourceCulture);
            }
        }
        
        internal static string StotCheckerServiceTs {
            get {
                return ResourceManager.GetString("StotCheckerServiceTs", resourceCulture);
            }
        }
        
        internal static string InfoBasesAidc {
            get {
                return ResourceManager.GetString("InfoBasesAidc", resourceCulture);
            }
        }
        
        internal static string DescrIdeaDataConnConsoleConfig31 {
            get {
                return ResourceManager.GetString("DescrIdeaDataConnConsoleConfig31", resourceCulture);
            }
        }
        
        internal static string NotificationMssqlTime2 {
            get {
                return ResourceManager.GetString("NotificationMssqlTime2", resourceCulture);
            }
        }
        
        internal static string OneCLogAlarmHasNoFreeSpace1 {
            get {
                return ResourceManager.GetString("OneCLogAlarmHasNoFreeSpace1", resourceCulture);
            }
        }
        
        internal static string OneCJournalHasErrors2 {
            get {
                return ResourceManager.GetString("OneCJournalHasErrors2", resourceCulture);
            }
        }
        
        internal static string ErrorSystemProcessorQueueLengthHigh {
            get {
                return ResourceManager.GetString("ErrorSystemProcessorQueueLengthHigh", resourceCulture);
            }
        }
        
        internal static string ValueAcRasService {
            get {
                return ResourceManager.GetString("ValueAcRasService", resourceCulture);
            }
        }
        
        internal static string DescriptionAgentNameDatas {
            get {
                return ResourceManager.GetString("DescriptionAgentNameDatas", resourceCulture);
            }
        }
        
        internal static string NameCheckerEnterprise {
            get {
                return ResourceManager.GetString("NameCheckerEnterprise", resourceCulture);
            }
        }
        
        internal static string TraceMonitoring {
            get {
                return ResourceManager.GetString("TraceMonitoring", resourceCulture);
            }
        }
        
        internal static string ValueKeyTroubleAcResSecurityCache {
            get {
                return ResourceManager.GetString("ValueKeyTroubleAcResSecurityCache", resourceCulture);
            }
        }
        
        internal static string ValueCountPingMsgRequest {
            get {
                return ResourceManager.GetString("ValueCountPingMsgRequest", resourceCulture);
            }
        }
        
        internal static string DescIdeaVariablesFolderSet1 {
            get {
                return ResourceManager.GetString("DescIdeaVariablesFolderSet1", resourceCulture);
            }
        }
        
        internal static string DecAlarmLogicalDideLowBitrateKvalsFromLogicalDiskCurrentBcktsSec {
            get {
                return ResourceManager.GetString("DecAlarmLogicalDideLowBitrateKvalsFromLogicalDiskCurrentBcktsSec", resourceCulture);
            }
        }
        
        internal static string HelpMemoPlain {
            get {
                return ResourceManager.GetString("HelpMemoPlain", resourceCulture);
            }
        }
        
        internal static string TextFsoDirTitle {
            get {
                return ResourceManager.GetString("TextFsoDirTitle", resourceCulture);
            }
        }
        
        internal static string NotificationTelegramText1 {
            get {
                return ResourceManager.GetString("NotificationTelegramText1", resourceCulture);
            }
        }
        
        internal static string ValueSenseNotfound {
            get {
                return ResourceManager.GetString("ValueSenseNotfound", resourceCulture);
            }
        }
        
        internal static string PrimitiveWriteFileException {
            get {
                return ResourceManager.GetString("PrimitiveWriteFileException", resourceCulture);
            }
        }
        
        internal static string Value0OneCAgentInitializing {
            get {
                return ResourceManager.GetString("Value0OneCAgentInitializing", resourceCulture);
            }
        }
        
        internal static string GroupPhysicalDisk {
            get {
                return ResourceManager.GetString("GroupPhysicalDisk", resourceCulture);
            }
        }
        
        internal static string ValueAcResSessionData00 {
            get {
                return ResourceManager.GetString("ValueAcResSessionData00", resourceCulture);
            }
        }
        
        internal static string ErrorMssqlDbDbFolderBak {
            get {
                return ResourceManager.GetString("ErrorMssqlDbDbFolderBak", resourceCulture);
            }
        }
        
        internal static string TextCheckerIdeaDriverDefrag {
            get {
                return ResourceManager.GetString("TextCheckerIdeaDriverDefrag", resourceCulture);
            }
        }
        
        internal static string ValueAcResCodeProfile47 {
            get {
                return ResourceManager.GetString("ValueAcResCodeProfile47", resourceCulture);
            }
        }
        
        internal static string NameClient {
            get {
                return ResourceManager.GetString("NameClient", resourceCulture);
            }
        }
        
        internal static string Value1OneCGetTechLogsError3 {
            get {
                return ResourceManager.GetString("Value1OneCGetTechLogsError3", resourceCulture);
            }
        }
        
        internal static string _1CTechErrorsTroubleWscriptMissingParams {
            get {
                return ResourceManager.GetString("_1CTechErrorsTroubleWscriptMissingParams", resourceCulture);
            }
        }
        
        internal static string SmtpSource {
            get {
                return ResourceManager.GetString("SmtpSource", resourceCulture);
            }
        }
        
        internal static string ExceptionComponentInstall {
            get {
                return ResourceManager.GetString("ExceptionComponentInstall", resourceCulture);
            }
        }
        
        internal static string DescrAlarmMessage {
            get {
                return ResourceManager.GetString("DescrAlarmMessage", resourceCulture);
            }
        }
        
        internal static string ValueIdeaCheckStatusMonitoringError {
            get {
                return ResourceManager.GetString("ValueIdeaCheckStatusMonitoringError", resourceCulture);
            }
        }
        
        internal static string ValueAcResCodeProfile25 {
            get {
                return ResourceManager.GetString("ValueAcResCodeProfile25", resourceCulture);
            }
        }
        
        internal static string TroonMemorySystemSensitiveMemory {
            get {
                return ResourceManager.GetString("TroonMemorySystemSensitiveMemory", resourceCulture);
            }
        }
        
        internal static string DescrValueAcRemoteHotplugConnectionFilteringVariableId {
            get {
                return ResourceManager.GetString("DescrValueAcRemoteHotplugConnectionFilteringVariableId", resourceCulture);
            }
        }
        
        internal static string ErrorAcResProblemAvailability {
            get {
                return ResourceManager.GetString("ErrorAcResProblemAvailability", resourceCulture);
            }
        }
        
        internal static string SettingLocked3 {
            get {
                return ResourceManager.GetString("SettingLocked3", resourceCulture);
            }
        }
        
        internal static string SettingLocked31 {
            get {
                return ResourceManager.GetString("SettingLocked31", resourceCulture);
            }
        }
        
        internal static string ValueAcResSessionData04 {
            get {
                return ResourceManager.GetString("ValueAcResSessionData04", resourceCulture);
            }
        }
        
        internal static string DescriptionFunctionNameFcResolveTrash {
            get {
                return ResourceManager.GetString("DescriptionFunctionNameFcResolveTrash", resourceCulture);
            }
        }
        
        internal static string TroonMemoryWarning {
            get {
                return ResourceManager.GetString("TroonMemoryWarning", resourceCulture);
            }
        }
        
        internal static string TextReportqEmpty {
            get {
                return ResourceManager.GetString("TextReportqEmpty", resourceCulture);
            }
        }
        
        internal static string ExceptionTransportConnect {
            get {
                return ResourceManager.GetString("ExceptionTransportConnect", resourceCulture);
            }
        }
        
        internal static string JournalTroubleSpammerOff {
            get {
                return ResourceManager.GetString("JournalTroubleSpammerOff", resourceCulture);
            }
        }
        
        internal static string TextResponseErrorTitle {
            get {
                return ResourceManager.GetString("TextResponseErrorTitle", resourceCulture);
            }
        }
        
        internal static string HeaderUpdateOneCInfoBaseUpdateTypeSecurity {
            get {
                return ResourceManager.GetString("HeaderUpdateOneCInfoBaseUpdateTypeSecurity", resourceCulture);
            }
        }
        
        internal static string ValueSensorDataRecordMrpResult {
            get {
                return ResourceManager.GetString("ValueSensorDataRecordMrpResult", resourceCulture);
            }
        }
        
        internal static string AlarmDescribeExpirePeriodMessage {
            get {
                return ResourceManager.GetString("AlarmDescribeExpirePeriodMessage", resourceCulture);
            }
        }
        
        internal static string EndOfStreamException {
            get {
                return ResourceManager.GetString("EndOfStreamException", resourceCulture);
            }
        }
        
        internal static string WarningCheckerIdeaStorage1aError {
            get {
                return ResourceManager.GetString("WarningCheckerIdeaStorage1aError", resourceCulture);
            }
        }
        
        internal static string AlarmServiceCaption1C {
            get {
                return ResourceManager.GetString("AlarmServiceCaption1C", resourceCulture);
            }
        }
        
        internal static string LeadViewCaption {
            get {
                return ResourceManager.GetString("LeadViewCaption", resourceCulture);
            }
        }
        
        internal static string TigerEMsoResetNotDefinded {
            get {
                return ResourceManager.GetString("TigerEMsoResetNotDefinded", resourceCulture);
            }
        }
        
        internal static string One_cValueAcResShieldBalundkStableSystemMete3 {
            get {
                return ResourceManager.GetString("One_cValueAcResShieldBalundkStableSystemMete3", resourceCulture);
            }
        }
        
        internal static string AlarmBalundkStableSystemMet {
            get {
                return ResourceManager.GetString("AlarmBalundkStableSystemMet", resourceCulture);
            }
        }
        
        internal static string ErrorCreateConfigIDeaOdbc {
            get {
                return ResourceManager.GetString("ErrorCreateConfigIDeaOdbc", resourceCulture);
            }
        }
        
        internal static string TextAcTablesSeanceSystemSecured {
            get {
                return ResourceManager.GetString("TextAcTablesSeanceSystemSecured", resourceCulture);
            }
        }
        
        internal static string ErrorEntityLine {
            get {
                return ResourceManager.GetString("ErrorEntityLine", resourceCulture);
            }
        }
        
        internal static string ValueMssqlDbDbBakHisto {
            get {
                return ResourceManager.GetString("ValueMssqlDbDbBakHisto", resourceCulture);
            }
        }
        
        internal static string One_cNotificationTableNamesMssqlCheckTable {
            get {
                return ResourceManager.GetString("One_cNotificationTableNamesMssqlCheckTable", resourceCulture);
            }
        }
        
        internal static string ValueErrorMessageMove {
            get {
                return ResourceManager.GetString("ValueErrorMessageMove", resourceCulture);
            }
        }
        
        internal static string ValueErrorMessageDelayPing {
            get {
                return ResourceManager.GetString("ValueErrorMessageDelayPing", resourceCulture);
            }
        }
        
        internal static string ValueIdeaCheckStatusIdeaAgentNotAvailable {
            get {
                return ResourceManager.GetString("ValueIdeaCheckStatusIdeaAgentNotAvailable", resourceCulture);
            }
        }
        
        internal static string ErrorCreateIIS {
            get {
                return ResourceManager.GetString("ErrorCreateIIS", resourceCulture);
            }
        }
        
        internal static string EmailTroubleNoExist {
            get {
                return ResourceManager.GetString("EmailTroubleNoExist", resourceCulture);
            }
        }
        
        internal static string InfoBasesAcesDeniedError {
            get {
                return ResourceManager.GetString("InfoBasesAcesDeniedError", resourceCulture);
            }
        }
        
        internal static string Value0OnecSentinelBaseSenseNotinstalled {
            get {
                return ResourceManager.GetString("Value0OnecSentinelBaseSenseNotinstalled", resourceCulture);
            }
        }
        
        internal static string One_cSentinelNoAdministratorServicesAccess {
            get {
                return ResourceManager.GetString("One_cSentinelNoAdministratorServicesAccess", resourceCulture);
            }
        }
        
        internal static string ValueAcWindowsDeploy {
            get {
                return ResourceManager.GetString("ValueAcWindowsDeploy", resourceCulture);
            }
        }
        
        internal static string ValueAcResCodeProfile63 {
            get {
                return ResourceManager.GetString("ValueAcResCodeProfile63", resourceCulture);
            }
        }
        
        internal static string ValueMssqlDatabaseInfoBackup {
            get {
                return ResourceManager.GetString("ValueMssqlDatabaseInfoBackup", resourceCulture);
            }
        }
        
        internal static string NameLocalDirStorageDevice {
            get {
                return ResourceManager.GetString("NameLocalDirStorageDevice", resourceCulture);
            }
        }
        
        internal static string ToolStripTextBoxCaption {
            get {
                return ResourceManager.GetString("ToolStripTextBoxCaption", resourceCulture);
            }
        }
        
        internal static string CheckFileAvailability {
            get {
                return ResourceManager.GetString("CheckFileAvailability", resourceCulture);
            }
        }
        
        internal static string TextCheckerIdeaFiles {
            get {
                return ResourceManager.GetString("TextCheckerIdeaFiles", resourceCulture);
            }
        }
        
        internal static string ValueAcResCodeProfile22 {
            get {
                return ResourceManager.GetString("ValueAcResCodeProfile22", resourceCulture);
            }
        }
        
        internal static string ErrorCOMConnection {
            get {
                return ResourceManager.GetString("ErrorCOMConnection", resourceCulture);
            }
        }
        
        internal static string One_cCriticalServicespoolErrorZero {
            get {
                return ResourceManager.GetString("One_cCriticalServicespoolErrorZero", resourceCulture);
            }
        }
        
        internal static string One_cAgentMassOfEventProcessFactor1UnloadReport {
            get {
                return ResourceManager.GetString("One_cAgentMassOfEventProcessFactor1UnloadReport", resourceCulture);
            }
        }
        
        internal static string ReportCreationReportCreationPeriod {
            get {
                return ResourceManager.GetString("ReportCreationReportCreationPeriod", resourceCulture);
            }
        }
        
        internal static string Value {
            get {
                return ResourceManager.GetString("Value", resourceCulture);
            }
        }
        
        internal static string DescrValueAcResCodeProfile29 {
            get {
                return ResourceManager.GetString("DescrValueAcResCodeProfile29", resourceCulture);
            }
        }
        
        internal static string TroonTimeData {
            get {
                return ResourceManager.GetString("TroonTimeData", resourceCulture);
            }
        }
        
        internal static string DescriptionFcMtResolveTrash {
            get {
                return ResourceManager.GetString("DescriptionFcMtResolveTrash", resourceCulture);
            }
        }
        
        internal static string DescrHtmlErrorPageNoDescriptionErrorsInLogMail {
            get {
                return ResourceManager.GetString("DescrHtmlErrorPageNoDescriptionErrorsInLogMail", resourceCulture);
            }
        }
        
        internal static string FileTypeFile {
            get {
                return ResourceManager.GetString("FileTypeFile", resourceCulture);
            }
        }
        
        internal static string DescrValueEventLogSource {
            get {
                return ResourceManager.GetString("DescrValueEventLogSource", resourceCulture);
            }
        }
        
        internal static string Error2 {
            get {
                return ResourceManager.GetString("Error2", resourceCulture);
            }
        }
        
        internal static string IrbisAeEnterprisereResolveStopId {
            get {
                return ResourceManager.GetString("IrbisAeEnterprisereResolveStopId", resourceCulture);
            }
        }
        
        internal static string ValueAcResCodeProfile52 {
            get {
                return ResourceManager.GetString("ValueAcResCodeProfile52", resourceCulture);
            }
        }
        
        internal static string _1CSheetUpdatesUpdatesServersNotSet {
            get {
                return ResourceManager.GetString("_1CSheetUpdatesUpdatesServersNotSet", resourceCulture);
            }
        }
        
        internal static string NameAgentDirGroupProfile {
            get {
                return ResourceManager.GetString("NameAgentDirGroupProfile", resourceCulture);
            }
        }
        
        internal static string ValueNotifycationErrorDrivesFile10000 {
            get {
                return ResourceManager.GetString("ValueNotifycationErrorDrivesFile10000", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized resource of type System.Byte[].
        /// </summary>
        internal static byte[] ise {
            get {
                object obj = ResourceManager.GetObject("ise", resourceCulture);
                return ((byte[])(obj));
            }
        }

        /// <summary>
        ///   Looks up a localized resource of type System.Byte[].
        /// </summary>
        internal static byte[] isf {
            get {
                object obj = ResourceManager.GetObject("isf", resourceCulture);
                return ((byte[])(obj));
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to The application {0} runs the command "{1}" while impersonating another user..
        /// </summary>
        internal static string msg_WcfClientConfigApplicationContextImpersonation {
            get {
                return ResourceManager.GetString("msg_WcfClientConfigApplicationContextImpersonation", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to The process runs as the user {0}..
        /// </summary>
        internal static string msg_WcfClientConfigProcessContext {
            get {
                return ResourceManager.GetString("msg_WcfClientConfigProcessContext", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Command execution.
        /// </summary>
        internal static string msg_WcfClientConfigTitle {
            get {
                return ResourceManager.GetString("msg_WcfClientConfigTitle", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to The command did not finish in time and was stopped..
        /// </summary>
        internal static string msg_CommandActionExpiredSlowFinishCommand {
            get {
                return ResourceManager.GetString("msg_CommandActionExpiredSlowFinishCommand", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to The process could not be started..
        /// </summary>
        internal static string msg_CommandActionProcessFailInvocation {
            get {
                return ResourceManager.GetString("msg_CommandActionProcessFailInvocation", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to The exit code of the process could not be read..
        /// </summary>
        internal static string msg_CommandActionProcessReturnCodeUnreadable {
            get {
                return ResourceManager.GetString("msg_CommandActionProcessReturnCodeUnreadable", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to The local process did not finish in time..
        /// </summary>
        internal static string msg_LocalExecutionProcessExpired {
            get {
                return ResourceManager.GetString("msg_LocalExecutionProcessExpired", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Access denied..
        /// </summary>
        internal static string msg_ExitCodeAccessDenied {
            get {
                return ResourceManager.GetString("msg_ExitCodeAccessDenied", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Out of memory..
        /// </summary>
        internal static string msg_ExitCodeOutOfMemory {
            get {
                return ResourceManager.GetString("msg_ExitCodeOutOfMemory", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to The file does not exist..
        /// </summary>
        internal static string msg_ExitCodeFileDoesNotExist {
            get {
                return ResourceManager.GetString("msg_ExitCodeFileDoesNotExist", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Invalid parameter..
        /// </summary>
        internal static string msg_ExitCodeInvalidParameter {
            get {
                return ResourceManager.GetString("msg_ExitCodeInvalidParameter", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Unknown exit code..
        /// </summary>
        internal static string msg_ExitCodeUnknown {
            get {
                return ResourceManager.GetString("msg_ExitCodeUnknown", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Variables.
        /// </summary>
        internal static string MenuItem_variables {
            get {
                return ResourceManager.GetString("MenuItem_variables", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to User templates.
        /// </summary>
        internal static string TemplateVariableContext_CreateToolStripMenuItems_User_templates {
            get {
                return ResourceManager.GetString("TemplateVariableContext_CreateToolStripMenuItems_User_templates", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to {0}{1}{2}.
        /// </summary>
        internal static string Placeholder_Variable {
            get {
                return ResourceManager.GetString("Placeholder_Variable", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to {0}{1}.{2}{3}.
        /// </summary>
        internal static string Placeholder_ClassProperty {
            get {
                return ResourceManager.GetString("Placeholder_ClassProperty", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to The index is out of range..
        /// </summary>
        internal static string Exception_index_ArgumentIsOutOfRange {
            get {
                return ResourceManager.GetString("Exception_index_ArgumentIsOutOfRange", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to ({0} AND {1}).
        /// </summary>
        internal static string FormatAndExpression {
            get {
                return ResourceManager.GetString("FormatAndExpression", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to {0} ISA "{1}".
        /// </summary>
        internal static string FormatIsTypeCompare {
            get {
                return ResourceManager.GetString("FormatIsTypeCompare", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to ClassDefsOnly cannot be used when a result class type is given..
        /// </summary>
        internal static string MsgCantUseClassDefsIfResultClassTypeIsSpecified {
            get {
                return ResourceManager.GetString("MsgCantUseClassDefsIfResultClassTypeIsSpecified", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Cannot process an expression of type {0}..
        /// </summary>
        internal static string MsgDontKnowHowToProcess {
            get {
                return ResourceManager.GetString("MsgDontKnowHowToProcess", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to {0} {1} {2}.
        /// </summary>
        internal static string FormatComparisonExpr {
            get {
                return ResourceManager.GetString("FormatComparisonExpr", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to {0}{1} {2} {3}.
        /// </summary>
        internal static string FormatFormatPrefix {
            get {
                return ResourceManager.GetString("FormatFormatPrefix", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to ({0} OR {1}).
        /// </summary>
        internal static string FormatOrExpression {
            get {
                return ResourceManager.GetString("FormatOrExpression", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Cannot handle an expression of node type {0}..
        /// </summary>
        internal static string MsgDontKnowHowToHandle {
            get {
                return ResourceManager.GetString("MsgDontKnowHowToHandle", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Cannot process a member expression of type {0}..
        /// </summary>
        internal static string MsgCantProcessMemberPepxressionOfType {
            get {
                return ResourceManager.GetString("MsgCantProcessMemberPepxressionOfType", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to {0} = TRUE.
        /// </summary>
        internal static string FormatBooleanExpression {
            get {
                return ResourceManager.GetString("FormatBooleanExpression", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to {0}{1} = TRUE.
        /// </summary>
        internal static string FormatPrefixedBooleanExpression {
            get {
                return ResourceManager.GetString("FormatPrefixedBooleanExpression", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to {0}{1} ISA "{2}".
        /// </summary>
        internal static string FormatIsTypeExpressionWithPrefix {
            get {
                return ResourceManager.GetString("FormatIsTypeExpressionWithPrefix", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Cannot process a type test on an expression of type {0}..
        /// </summary>
        internal static string MsgCantProcessIsTypeLinqExpression {
            get {
                return ResourceManager.GetString("MsgCantProcessIsTypeLinqExpression", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Cannot process a unary expression of type {0}..
        /// </summary>
        internal static string MsgCantProcessUnaryExpressionOfType {
            get {
                return ResourceManager.GetString("MsgCantProcessUnaryExpressionOfType", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to  = FALSE.
        /// </summary>
        internal static string FormatNotBooleanExpression {
            get {
                return ResourceManager.GetString("FormatNotBooleanExpression", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Cannot process a unary expression of node type {0}..
        /// </summary>
        internal static string MsgDontKnowHowToProcessUnary {
            get {
                return ResourceManager.GetString("MsgDontKnowHowToProcessUnary", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to The scan state of {0} is unknown..
        /// </summary>
        internal static string SpaceObServerScanStateUnknown {
            get {
                return ResourceManager.GetString("SpaceObServerScanStateUnknown", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string.
        /// </summary>
        internal static string iwe {
            get {
                return ResourceManager.GetString("iwe", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string.
        /// </summary>
        internal static string iun {
            get {
                return ResourceManager.GetString("iun", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string.
        /// </summary>
        internal static string iym {
            get {
                return ResourceManager.GetString("iym", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string.
        /// </summary>
        internal static string iwq {
            get {
                return ResourceManager.GetString("iwq", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string.
        /// </summary>
        internal static string iwa {
            get {
                return ResourceManager.GetString("iwa", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string.
        /// </summary>
        internal static string iws {
            get {
                return ResourceManager.GetString("iws", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string.
        /// </summary>
        internal static string ji {
            get {
                return ResourceManager.GetString("ji", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string.
        /// </summary>
        internal static string iwd {
            get {
                return ResourceManager.GetString("iwd", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string.
        /// </summary>
        internal static string iwk {
            get {
                return ResourceManager.GetString("iwk", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string.
        /// </summary>
        internal static string iwb {
            get {
                return ResourceManager.GetString("iwb", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string.
        /// </summary>
        internal static string iwh {
            get {
                return ResourceManager.GetString("iwh", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string.
        /// </summary>
        internal static string iwj {
            get {
                return ResourceManager.GetString("iwj", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string.
        /// </summary>
        internal static string iwu {
            get {
                return ResourceManager.GetString("iwu", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string.
        /// </summary>
        internal static string fl {
            get {
                return ResourceManager.GetString("fl", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string.
        /// </summary>
        internal static string bga {
            get {
                return ResourceManager.GetString("bga", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string.
        /// </summary>
        internal static string iwr {
            get {
                return ResourceManager.GetString("iwr", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string.
        /// </summary>
        internal static string jc {
            get {
                return ResourceManager.GetString("jc", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string.
        /// </summary>
        internal static string jeq {
            get {
                return ResourceManager.GetString("jeq", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string.
        /// </summary>
        internal static string iwg {
            get {
                return ResourceManager.GetString("iwg", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string.
        /// </summary>
        internal static string iwf {
            get {
                return ResourceManager.GetString("iwf", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string.
        /// </summary>
        internal static string iwc {
            get {
                return ResourceManager.GetString("iwc", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to The condition "{0}" (Id {1}) could not be evaluated: {2}.
        /// </summary>
        internal static string ConditionEvaluationFailedConditionMessage {
            get {
                return ResourceManager.GetString("ConditionEvaluationFailedConditionMessage", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to The condition could not be evaluated..
        /// </summary>
        internal static string ConditionEvaluationFailedMessage {
            get {
                return ResourceManager.GetString("ConditionEvaluationFailedMessage", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Default condition.
        /// </summary>
        internal static string Condition_DefaultDescription {
            get {
                return ResourceManager.GetString("Condition_DefaultDescription", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to One or more e-mail recipients are invalid..
        /// </summary>
        internal static string InvalidEmailRecipients {
            get {
                return ResourceManager.GetString("InvalidEmailRecipients", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to The action "{0}" failed: {1}.
        /// </summary>
        internal static string ActionError_0_1 {
            get {
                return ResourceManager.GetString("ActionError_0_1", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to ServerSentinel notification.
        /// </summary>
        internal static string DefaultEmailActionNotification {
            get {
                return ResourceManager.GetString("DefaultEmailActionNotification", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to The mail could not be sent through {0}:{1}..
        /// </summary>
        internal static string NotSendMail_0_Error {
            get {
                return ResourceManager.GetString("NotSendMail_0_Error", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to More information:.
        /// </summary>
        internal static string ErrorMoreInformation {
            get {
                return ResourceManager.GetString("ErrorMoreInformation", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to The SMTP server requires authentication (530). Check the user name and password..
        /// </summary>
        internal static string SmtpServer530_UserCredentials {
            get {
                return ResourceManager.GetString("SmtpServer530_UserCredentials", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Opens the website {0}.
        /// </summary>
        internal static string String_OpenWebsiteExecuteDescription {
            get {
                return ResourceManager.GetString("String_OpenWebsiteExecuteDescription", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Performing the TCP actions..
        /// </summary>
        internal static string ActionTCP_PerformTCPActions_Log__ {
            get {
                return ResourceManager.GetString("ActionTCP_PerformTCPActions_Log__", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to {0}The action "{1}" runs regardless of the sensor result..
        /// </summary>
        internal static string ActionConditionRegardlessNoCriterionMetTemplate {
            get {
                return ResourceManager.GetString("ActionConditionRegardlessNoCriterionMetTemplate", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to {0}The action "{1}" runs when no criterion is met the given number of consecutive times..
        /// </summary>
        internal static string ActionConditionConsecutiveTimesNoCriterionMetTemplate {
            get {
                return ResourceManager.GetString("ActionConditionConsecutiveTimesNoCriterionMetTemplate", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Runs {0} {1} on this computer.
        /// </summary>
        internal static string ActionExecute_LocalExecutionDescription {
            get {
                return ResourceManager.GetString("ActionExecute_LocalExecutionDescription", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Runs {0} {1} on {2}.
        /// </summary>
        internal static string ActionExecute_RemoteExecutionDescription {
            get {
                return ResourceManager.GetString("ActionExecute_RemoteExecutionDescription", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Sends the message "{0}" to {1}.
        /// </summary>
        internal static string ActionNotificationNetSend_ActionDescription {
            get {
                return ResourceManager.GetString("ActionNotificationNetSend_ActionDescription", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string.
        /// </summary>
        internal static string itb {
            get {
                return ResourceManager.GetString("itb", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized resource of type System.Drawing.Bitmap.
        /// </summary>
        internal static System.Drawing.Bitmap ioz {
            get {
                object obj = ResourceManager.GetObject("ioz", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        /// <summary>
        ///   Looks up a localized resource of type System.Drawing.Bitmap.
        /// </summary>
        internal static System.Drawing.Bitmap irw {
            get {
                object obj = ResourceManager.GetObject("irw", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to The sensor type has no parameterless constructor..
        /// </summary>
        internal static string NoParameterlessConstructor {
            get {
                return ResourceManager.GetString("NoParameterlessConstructor", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Constructor not found.
        /// </summary>
        internal static string ConstructorNotFoundCaption {
            get {
                return ResourceManager.GetString("ConstructorNotFoundCaption", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to The check failed: {0}.
        /// </summary>
        internal static string CheckPerformedFail {
            get {
                return ResourceManager.GetString("CheckPerformedFail", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Are you sure you want to delete the selected test results?.
        /// </summary>
        internal static string AreYouSureYouWantToDeleteSelectedTestResults {
            get {
                return ResourceManager.GetString("AreYouSureYouWantToDeleteSelectedTestResults", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Confirm deletion.
        /// </summary>
        internal static string ConfirmDeletionCaption {
            get {
                return ResourceManager.GetString("ConfirmDeletionCaption", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Are you sure you want to delete the condition "{0}"?.
        /// </summary>
        internal static string AreYouSureYouWantToDeleteTheCondition {
            get {
                return ResourceManager.GetString("AreYouSureYouWantToDeleteTheCondition", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to The help file does not exist..
        /// </summary>
        internal static string ExpectedTheHelpFileNotExists {
            get {
                return ResourceManager.GetString("ExpectedTheHelpFileNotExists", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Help file not found.
        /// </summary>
        internal static string HelpFileNotFound {
            get {
                return ResourceManager.GetString("HelpFileNotFound", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Set status to warning.
        /// </summary>
        internal static string ActionSetStatusWarningAction_Name {
            get {
                return ResourceManager.GetString("ActionSetStatusWarningAction_Name", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Set status to error.
        /// </summary>
        internal static string ActionSetStatusErrorAction_Name {
            get {
                return ResourceManager.GetString("ActionSetStatusErrorAction_Name", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Disk space.
        /// </summary>
        internal static string Configuration_DefaultConfiguration_DiskSensor_Name {
            get {
                return ResourceManager.GetString("Configuration_DefaultConfiguration_DiskSensor_Name", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Sends an e-mail when a disk is nearly full..
        /// </summary>
        internal static string DefaultConfiguration_MailFullDiskDescription {
            get {
                return ResourceManager.GetString("DefaultConfiguration_MailFullDiskDescription", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Mail: sensor not OK.
        /// </summary>
        internal static string Configuration_DefaultConfiguration_SensorProcessNotOK {
            get {
                return ResourceManager.GetString("Configuration_DefaultConfiguration_SensorProcessNotOK", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to ServerSentinel: disk space warning.
        /// </summary>
        internal static string DefaultConfiguration_SizeWarning_Subject {
            get {
                return ResourceManager.GetString("DefaultConfiguration_SizeWarning_Subject", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Sensor group: {0}.
        /// </summary>
        internal static string DefaultConfiguration_MessageTitle {
            get {
                return ResourceManager.GetString("DefaultConfiguration_MessageTitle", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to The free space of a monitored disk has fallen below the limit..
        /// </summary>
        internal static string DefaultConfiguration_SizeWarning_Body1 {
            get {
                return ResourceManager.GetString("DefaultConfiguration_SizeWarning_Body1", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Please free some space on the disk..
        /// </summary>
        internal static string DefaultConfiguration_SizeWarning_Body2 {
            get {
                return ResourceManager.GetString("DefaultConfiguration_SizeWarning_Body2", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to This message was sent by ServerSentinel..
        /// </summary>
        internal static string DefaultConfiguration_SizeWarning_Body3 {
            get {
                return ResourceManager.GetString("DefaultConfiguration_SizeWarning_Body3", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Sends an e-mail..
        /// </summary>
        internal static string DefaultConfiguration_Email_Description {
            get {
                return ResourceManager.GetString("DefaultConfiguration_Email_Description", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to E-mail.
        /// </summary>
        internal static string Configuration_DefaultConfiguration_DefaultMailName {
            get {
                return ResourceManager.GetString("Configuration_DefaultConfiguration_DefaultMailName", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized resource of type System.Drawing.Bitmap.
        /// </summary>
        internal static System.Drawing.Bitmap bullet_yellow_32 {
            get {
                object obj = ResourceManager.GetObject("bullet_yellow_32", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        /// <summary>
        ///   Looks up a localized resource of type System.Drawing.Bitmap.
        /// </summary>
        internal static System.Drawing.Bitmap cb_off_32 {
            get {
                object obj = ResourceManager.GetObject("cb_off_32", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        /// <summary>
        ///   Looks up a localized resource of type System.Drawing.Bitmap.
        /// </summary>
        internal static System.Drawing.Bitmap cb_32 {
            get {
                object obj = ResourceManager.GetObject("cb_32", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Please fill in all required fields..
        /// </summary>
        internal static string AllRequiredFieldsAreMissing {
            get {
                return ResourceManager.GetString("AllRequiredFieldsAreMissing", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to E-mail settings.
        /// </summary>
        internal static string EmailValidationCaption {
            get {
                return ResourceManager.GetString("EmailValidationCaption", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to The recipient e-mail address is invalid..
        /// </summary>
        internal static string InvalidRecipientEmailAddress {
            get {
                return ResourceManager.GetString("InvalidRecipientEmailAddress", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to ServerSentinel test mail.
        /// </summary>
        internal static string MailReportSubjectOutput {
            get {
                return ResourceManager.GetString("MailReportSubjectOutput", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to The test mail was sent successfully..
        /// </summary>
        internal static string TestMailSentSuccessfully {
            get {
                return ResourceManager.GetString("TestMailSentSuccessfully", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to ServerSentinel.
        /// </summary>
        internal static string VfmUserInterfaceNameSString {
            get {
                return ResourceManager.GetString("VfmUserInterfaceNameSString", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Sending the test mail failed..
        /// </summary>
        internal static string SendingTestMailFailed {
            get {
                return ResourceManager.GetString("SendingTestMailFailed", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Error.
        /// </summary>
        internal static string WaiErrorDialogCaption {
            get {
                return ResourceManager.GetString("WaiErrorDialogCaption", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to There is no recipient to check..
        /// </summary>
        internal static string NoRecipientToCheckText {
            get {
                return ResourceManager.GetString("NoRecipientToCheckText", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to No recipient.
        /// </summary>
        internal static string NoRecipientToCheckTitle {
            get {
                return ResourceManager.GetString("NoRecipientToCheckTitle", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized resource of type System.Drawing.Bitmap.
        /// </summary>
        internal static System.Drawing.Bitmap Text_16x16_16 {
            get {
                object obj = ResourceManager.GetObject("Text_16x16_16", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to (nothing).
        /// </summary>
        internal static string Nothing {
            get {
                return ResourceManager.GetString("Nothing", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to {0} ({1}) requires a condition..
        /// </summary>
        internal static string String_Arg0OfArg1RequiredFor {
            get {
                return ResourceManager.GetString("String_Arg0OfArg1RequiredFor", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to (not set).
        /// </summary>
        internal static string NotSet {
            get {
                return ResourceManager.GetString("NotSet", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Default condition of {0} ({1}).
        /// </summary>
        internal static string DefaultConditionDescription {
            get {
                return ResourceManager.GetString("DefaultConditionDescription", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to sizebar.exe.
        /// </summary>
        internal static string SizebarFilename {
            get {
                return ResourceManager.GetString("SizebarFilename", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string.
        /// </summary>
        internal static string iof {
            get {
                return ResourceManager.GetString("iof", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string.
        /// </summary>
        internal static string fsx {
            get {
                return ResourceManager.GetString("fsx", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string.
        /// </summary>
        internal static string jgj {
            get {
                return ResourceManager.GetString("jgj", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string.
        /// </summary>
        internal static string jgk {
            get {
                return ResourceManager.GetString("jgk", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string.
        /// </summary>
        internal static string irc {
            get {
                return ResourceManager.GetString("irc", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to (default domain).
        /// </summary>
        internal static string Domain_Default {
            get {
                return ResourceManager.GetString("Domain_Default", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to The remote host is not a valid domain name or IP address..
        /// </summary>
        internal static string NetworkAuthenticateSensor_RemoteHost_InvalidDomainName {
            get {
                return ResourceManager.GetString("NetworkAuthenticateSensor_RemoteHost_InvalidDomainName", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to The base check method was called for sensor "{0}" (Id {1}, type {2})..
        /// </summary>
        internal static string Log_BaseCheckMethodCalled {
            get {
                return ResourceManager.GetString("Log_BaseCheckMethodCalled", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to (invalid).
        /// </summary>
        internal static string ErrorMessageInvalidX {
            get {
                return ResourceManager.GetString("ErrorMessageInvalidX", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Path: {0}, size limit: {1}.
        /// </summary>
        internal static string SizeSensor_Information {
            get {
                return ResourceManager.GetString("SizeSensor_Information", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to (not available).
        /// </summary>
        internal static string NotAvailable {
            get {
                return ResourceManager.GetString("NotAvailable", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string.
        /// </summary>
        internal static string iuv {
            get {
                return ResourceManager.GetString("iuv", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to (unspecified).
        /// </summary>
        internal static string Unspecified {
            get {
                return ResourceManager.GetString("Unspecified", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to The path {0} was not found..
        /// </summary>
        internal static string PathNotFound {
            get {
                return ResourceManager.GetString("PathNotFound", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to (not specified).
        /// </summary>
        internal static string TextNotSpecified {
            get {
                return ResourceManager.GetString("TextNotSpecified", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to (none).
        /// </summary>
        internal static string DefaultNull {
            get {
                return ResourceManager.GetString("DefaultNull", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Default condition of {0} ({1}).
        /// </summary>
        internal static string Sensor_DefaultCondition_Description {
            get {
                return ResourceManager.GetString("Sensor_DefaultCondition_Description", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to The type {0} has no parameterless constructor..
        /// </summary>
        internal static string Z0091_NoCtor {
            get {
                return ResourceManager.GetString("Z0091_NoCtor", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to The argument must not be null..
        /// </summary>
        internal static string Z0083_InvalidArg {
            get {
                return ResourceManager.GetString("Z0083_InvalidArg", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to The argument must not be null..
        /// </summary>
        internal static string Z0084_InvalidArg {
            get {
                return ResourceManager.GetString("Z0084_InvalidArg", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to The argument must not be null..
        /// </summary>
        internal static string Z0085_InvalidArg {
            get {
                return ResourceManager.GetString("Z0085_InvalidArg", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Cannot convert {0} to {1}..
        /// </summary>
        internal static string Z0083_InvalidCast {
            get {
                return ResourceManager.GetString("Z0083_InvalidCast", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to The parameter must not be null..
        /// </summary>
        internal static string Z0083_InvalidParam {
            get {
                return ResourceManager.GetString("Z0083_InvalidParam", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Cannot read the property {0} of {1}..
        /// </summary>
        internal static string Z0099_CantReadFromProp {
            get {
                return ResourceManager.GetString("Z0099_CantReadFromProp", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Cannot find the property {0} on {1}..
        /// </summary>
        internal static string Z0100_CantFindPropOnObj {
            get {
                return ResourceManager.GetString("Z0100_CantFindPropOnObj", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Cannot find the property {0} on {1}..
        /// </summary>
        internal static string Z0106_CantFindPropOnObj {
            get {
                return ResourceManager.GetString("Z0106_CantFindPropOnObj", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Cannot read the property {0} of {1}..
        /// </summary>
        internal static string Z0098_CantReadFromProp {
            get {
                return ResourceManager.GetString("Z0098_CantReadFromProp", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Cannot read the property {0} of {1}..
        /// </summary>
        internal static string Z0097_CantReadFromProp {
            get {
                return ResourceManager.GetString("Z0097_CantReadFromProp", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Cannot read the property {0} of {1}..
        /// </summary>
        internal static string Z0101_CantReadFromProp {
            get {
                return ResourceManager.GetString("Z0101_CantReadFromProp", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Hint.
        /// </summary>
        internal static string ApplicationStatus_HintCaption {
            get {
                return ResourceManager.GetString("ApplicationStatus_HintCaption", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to The database file {2} is larger than {1} MB. Please reduce the amount of stored data.  {0}.
        /// </summary>
        internal static string DatabaseSettingsViewModel_CheckDatabaseMaximumSize {
            get {
                return ResourceManager.GetString("DatabaseSettingsViewModel_CheckDatabaseMaximumSize", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Choose "Remind me later" to see this message again later..
        /// </summary>
        internal static string RemindMeLater_Caption_Hint {
            get {
                return ResourceManager.GetString("RemindMeLater_Caption_Hint", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Do not show this message again.
        /// </summary>
        internal static string DatabaseSettingsViewModel_CheckDatabaseMaximumSizeDoNotAskAgain {
            get {
                return ResourceManager.GetString("DatabaseSettingsViewModel_CheckDatabaseMaximumSizeDoNotAskAgain", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Close.
        /// </summary>
        internal static string ButtonClose {
            get {
                return ResourceManager.GetString("ButtonClose", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to The sensor has signalled..
        /// </summary>
        internal static string SensorUserControl_ToolTip_Signaled {
            get {
                return ResourceManager.GetString("SensorUserControl_ToolTip_Signaled", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Throttled: the value changed..
        /// </summary>
        internal static string SensorUserControl_ToolTip_ThrottleValueChange {
            get {
                return ResourceManager.GetString("SensorUserControl_ToolTip_ThrottleValueChange", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Test template parameters.
        /// </summary>
        internal static string _questionActionTestTemplateParametersText_ {
            get {
                return ResourceManager.GetString("_questionActionTestTemplateParametersText_", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to The parameters used to test the template..
        /// </summary>
        internal static string _questionActionTestTemplateParametersDescription {
            get {
                return ResourceManager.GetString("_questionActionTestTemplateParametersDescription", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Computer.
        /// </summary>
        internal static string _questionNetSendComputerText_ {
            get {
                return ResourceManager.GetString("_questionNetSendComputerText_", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to The computer the message is sent to..
        /// </summary>
        internal static string _questionNetSendComputerDescription_ {
            get {
                return ResourceManager.GetString("_questionNetSendComputerDescription_", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized resource of type System.Drawing.Bitmap.
        /// </summary>
        internal static System.Drawing.Bitmap jcd {
            get {
                object obj = ResourceManager.GetObject("jcd", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        /// <summary>
        ///   Looks up a localized string.
        /// </summary>
        internal static string iyd {
            get {
                return ResourceManager.GetString("iyd", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string.
        /// </summary>
        internal static string irj {
            get {
                return ResourceManager.GetString("irj", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to (no exception).
        /// </summary>
        internal static string DEBUG_NO_EXCEPTION_CALL {
            get {
                return ResourceManager.GetString("DEBUG_NO_EXCEPTION_CALL", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to {0}: {1}.
        /// </summary>
        internal static string SENSOR_DATA_STATUS_TEXT {
            get {
                return ResourceManager.GetString("SENSOR_DATA_STATUS_TEXT", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to (no sensor data).
        /// </summary>
        internal static string DEBUG_SENSOR_DATA_MISSING {
            get {
                return ResourceManager.GetString("DEBUG_SENSOR_DATA_MISSING", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to (invalid value).
        /// </summary>
        internal static string INVALID_VALUE_STRING {
            get {
                return ResourceManager.GetString("INVALID_VALUE_STRING", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to (unknown).
        /// </summary>
        internal static string UNKNOWN_VALUE_STRING {
            get {
                return ResourceManager.GetString("UNKNOWN_VALUE_STRING", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Default.
        /// </summary>
        internal static string Default_Sentinel {
            get {
                return ResourceManager.GetString("Default_Sentinel", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Microsoft SQL Server.
        /// </summary>
        internal static string ConfigurationMSSQL {
            get {
                return ResourceManager.GetString("ConfigurationMSSQL", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to MySQL.
        /// </summary>
        internal static string ConfigurationMySQL {
            get {
                return ResourceManager.GetString("ConfigurationMySQL", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Firebird.
        /// </summary>
        internal static string FirebirdConfiguration {
            get {
                return ResourceManager.GetString("FirebirdConfiguration", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to The configuration file {0} could not be created: {1}.
        /// </summary>
        internal static string ConfigurationCanNotCreatePath {
            get {
                return ResourceManager.GetString("ConfigurationCanNotCreatePath", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Configuration.
        /// </summary>
        internal static string ConfigurationCanNotCreatePathCaption {
            get {
                return ResourceManager.GetString("ConfigurationCanNotCreatePathCaption", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to The configuration could not be read..
        /// </summary>
        internal static string ConfigurationErrorRead {
            get {
                return ResourceManager.GetString("ConfigurationErrorRead", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to The configuration file is invalid..
        /// </summary>
        internal static string ConfigurationFileInvalid {
            get {
                return ResourceManager.GetString("ConfigurationFileInvalid", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to SQLite.
        /// </summary>
        internal static string ConfigurationSqLite {
            get {
                return ResourceManager.GetString("ConfigurationSqLite", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to No check.
        /// </summary>
        internal static string SensorCheckIntervalNoCheck {
            get {
                return ResourceManager.GetString("SensorCheckIntervalNoCheck", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to {0} d {1} h {2} min {3} s.
        /// </summary>
        internal static string SensorCheckIntervalDHMSFormat {
            get {
                return ResourceManager.GetString("SensorCheckIntervalDHMSFormat", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to {0} h {1} min {2} s.
        /// </summary>
        internal static string SensorCheckIntervalHMSFormat {
            get {
                return ResourceManager.GetString("SensorCheckIntervalHMSFormat", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to {0} min {1} s.
        /// </summary>
        internal static string SensorCheckIntervalMSFormat {
            get {
                return ResourceManager.GetString("SensorCheckIntervalMSFormat", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to {0} s.
        /// </summary>
        internal static string SensorCheckIntervalSFormat {
            get {
                return ResourceManager.GetString("SensorCheckIntervalSFormat", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to {0} ms.
        /// </summary>
        internal static string SensorCheckIntervalMSECFormat {
            get {
                return ResourceManager.GetString("SensorCheckIntervalMSECFormat", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string.
        /// </summary>
        internal static string irl {
            get {
                return ResourceManager.GetString("irl", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string.
        /// </summary>
        internal static string jcr {
            get {
                return ResourceManager.GetString("jcr", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to The mail server of {0} could not be found (DNS MX lookup failed)..
        /// </summary>
        internal static string SendMailService_DnsMxLookupFailedEmail {
            get {
                return ResourceManager.GetString("SendMailService_DnsMxLookupFailedEmail", resourceCulture);
            }
        }
    }
}
