namespace Cysaren.ServerSentinel.GUI.Editors.Conditions
{
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "15.0.0.0")]
    public class Resources {
        
        private static global::System.Resources.ResourceManager resourceMan;
        
        private static global::System.Globalization.CultureInfo resourceCulture;
        
        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal Resources() {
        }
        
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        public static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("Jam.ServerSentinel.GUI.Editors.Conditions.Resources", typeof(Resources).Assembly);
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
        

        public static string Action_Button_Create_ToolTip {
            get {
                return ResourceManager.GetString("Action_Button_Create_ToolTip", resourceCulture);
            }
        }

        public static string Action_Button_Delete_ToolTip {
            get {
                return ResourceManager.GetString("Action_Button_Delete_ToolTip", resourceCulture);
            }
        }

        public static string Action_Button_Edit_ToolTip {
            get {
                return ResourceManager.GetString("Action_Button_Edit_ToolTip", resourceCulture);
            }
        }

        public static string Action_NullText {
            get {
                return ResourceManager.GetString("Action_NullText", resourceCulture);
            }
        }

        public static string Condition_Add_Label {
            get {
                return ResourceManager.GetString("Condition_Add_Label", resourceCulture);
            }
        }

        public static string Condition_AddComplex_Title {
            get {
                return ResourceManager.GetString("Condition_AddComplex_Title", resourceCulture);
            }
        }

        public static string Condition_AddComplex_ToolTip {
            get {
                return ResourceManager.GetString("Condition_AddComplex_ToolTip", resourceCulture);
            }
        }

        public static string Condition_AddSimple_Title {
            get {
                return ResourceManager.GetString("Condition_AddSimple_Title", resourceCulture);
            }
        }

        public static string Condition_AddSimple_ToolTip {
            get {
                return ResourceManager.GetString("Condition_AddSimple_ToolTip", resourceCulture);
            }
        }

        public static string Condition_AddTrue_Title {
            get {
                return ResourceManager.GetString("Condition_AddTrue_Title", resourceCulture);
            }
        }

        public static string Condition_AddTrue_ToolTip {
            get {
                return ResourceManager.GetString("Condition_AddTrue_ToolTip", resourceCulture);
            }
        }

        public static string Condition_Button_AddAction_ToolTip {
            get {
                return ResourceManager.GetString("Condition_Button_AddAction_ToolTip", resourceCulture);
            }
        }

        public static string Condition_Button_Configure_ToolTip {
            get {
                return ResourceManager.GetString("Condition_Button_Configure_ToolTip", resourceCulture);
            }
        }

        public static string Condition_Button_Delete_ToolTip {
            get {
                return ResourceManager.GetString("Condition_Button_Delete_ToolTip", resourceCulture);
            }
        }

        public static string Condition_ExecuteAlways {
            get {
                return ResourceManager.GetString("Condition_ExecuteAlways", resourceCulture);
            }
        }

        public static string Condition_Header_Complex {
            get {
                return ResourceManager.GetString("Condition_Header_Complex", resourceCulture);
            }
        }

        public static string Condition_Header_ExecuteAlways {
            get {
                return ResourceManager.GetString("Condition_Header_ExecuteAlways", resourceCulture);
            }
        }

        public static string Condition_IfText {
            get {
                return ResourceManager.GetString("Condition_IfText", resourceCulture);
            }
        }

        public static string Condition_Name_NullText {
            get {
                return ResourceManager.GetString("Condition_Name_NullText", resourceCulture);
            }
        }

        public static string Condition_Name_ToolTip {
            get {
                return ResourceManager.GetString("Condition_Name_ToolTip", resourceCulture);
            }
        }

        public static string Condition_ThenText {
            get {
                return ResourceManager.GetString("Condition_ThenText", resourceCulture);
            }
        }

        public static string Conditions_Header {
            get {
                return ResourceManager.GetString("Conditions_Header", resourceCulture);
            }
        }

        public static string Criterion_Button_Delete_ToolTip {
            get {
                return ResourceManager.GetString("Criterion_Button_Delete_ToolTip", resourceCulture);
            }
        }

        public static string CriterionGroup_Button_AddCriterion_ToolTip {
            get {
                return ResourceManager.GetString("CriterionGroup_Button_AddCriterion_ToolTip", resourceCulture);
            }
        }

        public static string CriterionGroup_Button_AddGroup_ToolTip {
            get {
                return ResourceManager.GetString("CriterionGroup_Button_AddGroup_ToolTip", resourceCulture);
            }
        }

        public static string CriterionGroup_Button_Delete_ToolTip {
            get {
                return ResourceManager.GetString("CriterionGroup_Button_Delete_ToolTip", resourceCulture);
            }
        }

        public static string EmptyInput_Empty {
            get {
                return ResourceManager.GetString("EmptyInput_Empty", resourceCulture);
            }
        }

        public static string EmptyInput_PleaseEnter {
            get {
                return ResourceManager.GetString("EmptyInput_PleaseEnter", resourceCulture);
            }
        }

        public static string EmptyInput_PleaseSelect {
            get {
                return ResourceManager.GetString("EmptyInput_PleaseSelect", resourceCulture);
            }
        }

        public static string ErrorCaption {
            get {
                return ResourceManager.GetString("ErrorCaption", resourceCulture);
            }
        }

        public static string PropertyNotFound {
            get {
                return ResourceManager.GetString("PropertyNotFound", resourceCulture);
            }
        }
    }
}
