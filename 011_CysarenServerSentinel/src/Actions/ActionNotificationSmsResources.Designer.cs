namespace Cysaren.ServerSentinel.Actions {
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "15.0.0.0")]
    public class ActionNotificationSmsResources {
        private static global::System.Resources.ResourceManager resourceMan;
        private static global::System.Globalization.CultureInfo resourceCulture;
        internal ActionNotificationSmsResources() {
        }
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        public static global::System.Resources.ResourceManager ResourceManager {
            get {
                if ((ReferenceEquals(resourceMan, null))) {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("Jam.ServerSentinel.Actions.ActionNotificationSmsResources", typeof(ActionNotificationSmsResources).Assembly);
                    resourceMan = temp;
                }
                return resourceMan;
            }
        }
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        public static global::System.Globalization.CultureInfo Culture {
            get {
                return resourceCulture;
            }
            set {
                resourceCulture = value;
            }
        }
        public static string ActionNotificationSmsRecipientsFieldIsMandatory {
            get {
                return ResourceManager.GetString("ActionNotificationSmsRecipientsFieldIsMandatory", resourceCulture);
            }
        }
        public static string CMSERROR_1 {
            get {
                return ResourceManager.GetString("CMSERROR_1", resourceCulture);
            }
        }
        public static string CMSERROR_10 {
            get {
                return ResourceManager.GetString("CMSERROR_10", resourceCulture);
            }
        }
        public static string CMSERROR_111 {
            get {
                return ResourceManager.GetString("CMSERROR_111", resourceCulture);
            }
        }
        public static string CMSERROR_127 {
            get {
                return ResourceManager.GetString("CMSERROR_127", resourceCulture);
            }
        }
        public static string CMSERROR_128 {
            get {
                return ResourceManager.GetString("CMSERROR_128", resourceCulture);
            }
        }
        public static string CMSERROR_129 {
            get {
                return ResourceManager.GetString("CMSERROR_129", resourceCulture);
            }
        }
        public static string CMSERROR_130 {
            get {
                return ResourceManager.GetString("CMSERROR_130", resourceCulture);
            }
        }
        public static string CMSERROR_143 {
            get {
                return ResourceManager.GetString("CMSERROR_143", resourceCulture);
            }
        }
        public static string CMSERROR_144 {
            get {
                return ResourceManager.GetString("CMSERROR_144", resourceCulture);
            }
        }
        public static string CMSERROR_145 {
            get {
                return ResourceManager.GetString("CMSERROR_145", resourceCulture);
            }
        }
        public static string CMSERROR_159 {
            get {
                return ResourceManager.GetString("CMSERROR_159", resourceCulture);
            }
        }
        public static string CMSERROR_160 {
            get {
                return ResourceManager.GetString("CMSERROR_160", resourceCulture);
            }
        }
        public static string CMSERROR_161 {
            get {
                return ResourceManager.GetString("CMSERROR_161", resourceCulture);
            }
        }
        public static string CMSERROR_175 {
            get {
                return ResourceManager.GetString("CMSERROR_175", resourceCulture);
            }
        }
        public static string CMSERROR_176 {
            get {
                return ResourceManager.GetString("CMSERROR_176", resourceCulture);
            }
        }
        public static string CMSERROR_192 {
            get {
                return ResourceManager.GetString("CMSERROR_192", resourceCulture);
            }
        }
        public static string CMSERROR_193 {
            get {
                return ResourceManager.GetString("CMSERROR_193", resourceCulture);
            }
        }
        public static string CMSERROR_194 {
            get {
                return ResourceManager.GetString("CMSERROR_194", resourceCulture);
            }
        }
        public static string CMSERROR_195 {
            get {
                return ResourceManager.GetString("CMSERROR_195", resourceCulture);
            }
        }
        public static string CMSERROR_196 {
            get {
                return ResourceManager.GetString("CMSERROR_196", resourceCulture);
            }
        }
        public static string CMSERROR_197 {
            get {
                return ResourceManager.GetString("CMSERROR_197", resourceCulture);
            }
        }
        public static string CMSERROR_198 {
            get {
                return ResourceManager.GetString("CMSERROR_198", resourceCulture);
            }
        }
        public static string CMSERROR_199 {
            get {
                return ResourceManager.GetString("CMSERROR_199", resourceCulture);
            }
        }
        public static string CMSERROR_208 {
            get {
                return ResourceManager.GetString("CMSERROR_208", resourceCulture);
            }
        }
        public static string CMSERROR_209 {
            get {
                return ResourceManager.GetString("CMSERROR_209", resourceCulture);
            }
        }
        public static string CMSERROR_21 {
            get {
                return ResourceManager.GetString("CMSERROR_21", resourceCulture);
            }
        }
        public static string CMSERROR_210 {
            get {
                return ResourceManager.GetString("CMSERROR_210", resourceCulture);
            }
        }
        public static string CMSERROR_211 {
            get {
                return ResourceManager.GetString("CMSERROR_211", resourceCulture);
            }
        }
        public static string CMSERROR_212 {
            get {
                return ResourceManager.GetString("CMSERROR_212", resourceCulture);
            }
        }
        public static string CMSERROR_213 {
            get {
                return ResourceManager.GetString("CMSERROR_213", resourceCulture);
            }
        }
        public static string CMSERROR_255 {
            get {
                return ResourceManager.GetString("CMSERROR_255", resourceCulture);
            }
        }
        public static string CMSERROR_27 {
            get {
                return ResourceManager.GetString("CMSERROR_27", resourceCulture);
            }
        }
        public static string CMSERROR_28 {
            get {
                return ResourceManager.GetString("CMSERROR_28", resourceCulture);
            }
        }
        public static string CMSERROR_29 {
            get {
                return ResourceManager.GetString("CMSERROR_29", resourceCulture);
            }
        }
        public static string CMSERROR_30 {
            get {
                return ResourceManager.GetString("CMSERROR_30", resourceCulture);
            }
        }
        public static string CMSERROR_300 {
            get {
                return ResourceManager.GetString("CMSERROR_300", resourceCulture);
            }
        }
        public static string CMSERROR_301 {
            get {
                return ResourceManager.GetString("CMSERROR_301", resourceCulture);
            }
        }
        public static string CMSERROR_302 {
            get {
                return ResourceManager.GetString("CMSERROR_302", resourceCulture);
            }
        }
        public static string CMSERROR_303 {
            get {
                return ResourceManager.GetString("CMSERROR_303", resourceCulture);
            }
        }
        public static string CMSERROR_304 {
            get {
                return ResourceManager.GetString("CMSERROR_304", resourceCulture);
            }
        }
        public static string CMSERROR_305 {
            get {
                return ResourceManager.GetString("CMSERROR_305", resourceCulture);
            }
        }
        public static string CMSERROR_310 {
            get {
                return ResourceManager.GetString("CMSERROR_310", resourceCulture);
            }
        }
        public static string CMSERROR_311 {
            get {
                return ResourceManager.GetString("CMSERROR_311", resourceCulture);
            }
        }
        public static string CMSERROR_312 {
            get {
                return ResourceManager.GetString("CMSERROR_312", resourceCulture);
            }
        }
        public static string CMSERROR_313 {
            get {
                return ResourceManager.GetString("CMSERROR_313", resourceCulture);
            }
        }
        public static string CMSERROR_314 {
            get {
                return ResourceManager.GetString("CMSERROR_314", resourceCulture);
            }
        }
        public static string CMSERROR_315 {
            get {
                return ResourceManager.GetString("CMSERROR_315", resourceCulture);
            }
        }
        public static string CMSERROR_316 {
            get {
                return ResourceManager.GetString("CMSERROR_316", resourceCulture);
            }
        }
        public static string CMSERROR_317 {
            get {
                return ResourceManager.GetString("CMSERROR_317", resourceCulture);
            }
        }
        public static string CMSERROR_318 {
            get {
                return ResourceManager.GetString("CMSERROR_318", resourceCulture);
            }
        }
        public static string CMSERROR_320 {
            get {
                return ResourceManager.GetString("CMSERROR_320", resourceCulture);
            }
        }
        public static string CMSERROR_321 {
            get {
                return ResourceManager.GetString("CMSERROR_321", resourceCulture);
            }
        }
        public static string CMSERROR_322 {
            get {
                return ResourceManager.GetString("CMSERROR_322", resourceCulture);
            }
        }
        public static string CMSERROR_330 {
            get {
                return ResourceManager.GetString("CMSERROR_330", resourceCulture);
            }
        }
        public static string CMSERROR_331 {
            get {
                return ResourceManager.GetString("CMSERROR_331", resourceCulture);
            }
        }
        public static string CMSERROR_332 {
            get {
                return ResourceManager.GetString("CMSERROR_332", resourceCulture);
            }
        }
        public static string CMSERROR_340 {
            get {
                return ResourceManager.GetString("CMSERROR_340", resourceCulture);
            }
        }
        public static string CMSERROR_38 {
            get {
                return ResourceManager.GetString("CMSERROR_38", resourceCulture);
            }
        }
        public static string CMSERROR_41 {
            get {
                return ResourceManager.GetString("CMSERROR_41", resourceCulture);
            }
        }
        public static string CMSERROR_42 {
            get {
                return ResourceManager.GetString("CMSERROR_42", resourceCulture);
            }
        }
        public static string CMSERROR_47 {
            get {
                return ResourceManager.GetString("CMSERROR_47", resourceCulture);
            }
        }
        public static string CMSERROR_50 {
            get {
                return ResourceManager.GetString("CMSERROR_50", resourceCulture);
            }
        }
        public static string CMSERROR_500 {
            get {
                return ResourceManager.GetString("CMSERROR_500", resourceCulture);
            }
        }
        public static string CMSERROR_512 {
            get {
                return ResourceManager.GetString("CMSERROR_512", resourceCulture);
            }
        }
        public static string CMSERROR_513 {
            get {
                return ResourceManager.GetString("CMSERROR_513", resourceCulture);
            }
        }
        public static string CMSERROR_514 {
            get {
                return ResourceManager.GetString("CMSERROR_514", resourceCulture);
            }
        }
        public static string CMSERROR_515 {
            get {
                return ResourceManager.GetString("CMSERROR_515", resourceCulture);
            }
        }
        public static string CMSERROR_516 {
            get {
                return ResourceManager.GetString("CMSERROR_516", resourceCulture);
            }
        }
        public static string CMSERROR_517 {
            get {
                return ResourceManager.GetString("CMSERROR_517", resourceCulture);
            }
        }
        public static string CMSERROR_518 {
            get {
                return ResourceManager.GetString("CMSERROR_518", resourceCulture);
            }
        }
        public static string CMSERROR_519 {
            get {
                return ResourceManager.GetString("CMSERROR_519", resourceCulture);
            }
        }
        public static string CMSERROR_520 {
            get {
                return ResourceManager.GetString("CMSERROR_520", resourceCulture);
            }
        }
        public static string CMSERROR_521 {
            get {
                return ResourceManager.GetString("CMSERROR_521", resourceCulture);
            }
        }
        public static string CMSERROR_522 {
            get {
                return ResourceManager.GetString("CMSERROR_522", resourceCulture);
            }
        }
        public static string CMSERROR_532 {
            get {
                return ResourceManager.GetString("CMSERROR_532", resourceCulture);
            }
        }
        public static string CMSERROR_534 {
            get {
                return ResourceManager.GetString("CMSERROR_534", resourceCulture);
            }
        }
        public static string CMSERROR_535 {
            get {
                return ResourceManager.GetString("CMSERROR_535", resourceCulture);
            }
        }
        public static string CMSERROR_538 {
            get {
                return ResourceManager.GetString("CMSERROR_538", resourceCulture);
            }
        }
        public static string CMSERROR_69 {
            get {
                return ResourceManager.GetString("CMSERROR_69", resourceCulture);
            }
        }
        public static string CMSERROR_8 {
            get {
                return ResourceManager.GetString("CMSERROR_8", resourceCulture);
            }
        }
        public static string CMSERROR_81 {
            get {
                return ResourceManager.GetString("CMSERROR_81", resourceCulture);
            }
        }
        public static string CMSERROR_95 {
            get {
                return ResourceManager.GetString("CMSERROR_95", resourceCulture);
            }
        }
        public static string CMSERROR_96 {
            get {
                return ResourceManager.GetString("CMSERROR_96", resourceCulture);
            }
        }
        public static string CMSERROR_97 {
            get {
                return ResourceManager.GetString("CMSERROR_97", resourceCulture);
            }
        }
        public static string CMSERROR_98 {
            get {
                return ResourceManager.GetString("CMSERROR_98", resourceCulture);
            }
        }
        public static string CMSERROR_99 {
            get {
                return ResourceManager.GetString("CMSERROR_99", resourceCulture);
            }
        }
        public static string CMSERROR_UNKNOWN {
            get {
                return ResourceManager.GetString("CMSERROR_UNKNOWN", resourceCulture);
            }
        }
        public static string Exception_FailedToRead {
            get {
                return ResourceManager.GetString("Exception_FailedToRead", resourceCulture);
            }
        }
        public static string Exception_NoRecipients {
            get {
                return ResourceManager.GetString("Exception_NoRecipients", resourceCulture);
            }
        }
        public static string Exception_TimeoutExceeded {
            get {
                return ResourceManager.GetString("Exception_TimeoutExceeded", resourceCulture);
            }
        }
        public static string Exception_UnableToConnect {
            get {
                return ResourceManager.GetString("Exception_UnableToConnect", resourceCulture);
            }
        }
        public static string Exception_UnableToSend {
            get {
                return ResourceManager.GetString("Exception_UnableToSend", resourceCulture);
            }
        }
        public static string Group_SmsSettings {
            get {
                return ResourceManager.GetString("Group_SmsSettings", resourceCulture);
            }
        }
        public static string Hint_RecipientsFieldIsMandatory {
            get {
                return ResourceManager.GetString("Hint_RecipientsFieldIsMandatory", resourceCulture);
            }
        }
        public static string Property_Device_Description {
            get {
                return ResourceManager.GetString("Property_Device_Description", resourceCulture);
            }
        }
        public static string Property_Device_DisplayName {
            get {
                return ResourceManager.GetString("Property_Device_DisplayName", resourceCulture);
            }
        }
        public static string Property_Price_Description {
            get {
                return ResourceManager.GetString("Property_Price_Description", resourceCulture);
            }
        }
        public static string Property_Price_DisplayName {
            get {
                return ResourceManager.GetString("Property_Price_DisplayName", resourceCulture);
            }
        }
        public static string Property_Recipients_Description {
            get {
                return ResourceManager.GetString("Property_Recipients_Description", resourceCulture);
            }
        }
        public static string Property_Recipients_DisplayName {
            get {
                return ResourceManager.GetString("Property_Recipients_DisplayName", resourceCulture);
            }
        }
        public static string Property_Retries_Description {
            get {
                return ResourceManager.GetString("Property_Retries_Description", resourceCulture);
            }
        }
        public static string Property_Retries_DisplayName {
            get {
                return ResourceManager.GetString("Property_Retries_DisplayName", resourceCulture);
            }
        }
        public static string Property_Timeout_Description {
            get {
                return ResourceManager.GetString("Property_Timeout_Description", resourceCulture);
            }
        }
        public static string Property_Timeout_DisplayName {
            get {
                return ResourceManager.GetString("Property_Timeout_DisplayName", resourceCulture);
            }
        }
        public static string String_ExecuteDescription {
            get {
                return ResourceManager.GetString("String_ExecuteDescription", resourceCulture);
            }
        }
        public static string Type_Description {
            get {
                return ResourceManager.GetString("Type_Description", resourceCulture);
            }
        }
        public static string Type_DisplayName {
            get {
                return ResourceManager.GetString("Type_DisplayName", resourceCulture);
            }
        }
        public static System.Drawing.Bitmap Type_Icon_16x {
            get {
                object obj = ResourceManager.GetObject("Type_Icon_16x", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        public static System.Drawing.Bitmap Type_Icon_32x {
            get {
                object obj = ResourceManager.GetObject("Type_Icon_32x", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        public static System.Drawing.Bitmap Type_Icon_48x {
            get {
                object obj = ResourceManager.GetObject("Type_Icon_48x", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        public static string Validation_Device_NotNull {
            get {
                return ResourceManager.GetString("Validation_Device_NotNull", resourceCulture);
            }
        }
        public static string Validation_Recipients_NullOrEmpty {
            get {
                return ResourceManager.GetString("Validation_Recipients_NullOrEmpty", resourceCulture);
            }
        }
    }
}
