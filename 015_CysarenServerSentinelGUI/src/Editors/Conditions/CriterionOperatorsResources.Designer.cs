namespace Cysaren.ServerSentinel.GUI.Editors.Conditions
{
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "15.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    internal class CriterionOperatorsResources
    {

        private static global::System.Resources.ResourceManager resourceMan;

        private static global::System.Globalization.CultureInfo resourceCulture;

        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal CriterionOperatorsResources()
        {
        }

        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Resources.ResourceManager ResourceManager
        {
            get
            {
                if ((resourceMan == null))
                {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("Jam.ServerSentinel.GUI.Editors.Conditions.CriterionOperatorsResources", typeof(CriterionOperatorsResources).Assembly);
                    resourceMan = temp;
                }
                return resourceMan;
            }
        }

        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Globalization.CultureInfo Culture
        {
            get
            {
                return resourceCulture;
            }
            set
            {
                resourceCulture = value;
            }
        }

        internal static string Contains_DisplayName
        {
            get
            {
                return ResourceManager.GetString("Contains_DisplayName", resourceCulture);
            }
        }

        internal static System.Drawing.Bitmap Contains_Icon_16x
        {
            get
            {
                object obj = ResourceManager.GetObject("Contains_Icon_16x", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static string DoesApply_DisplayName
        {
            get
            {
                return ResourceManager.GetString("DoesApply_DisplayName", resourceCulture);
            }
        }

        internal static System.Drawing.Bitmap DoesApply_Icon_16x
        {
            get
            {
                object obj = ResourceManager.GetObject("DoesApply_Icon_16x", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static string DoesNotApply_DisplayName
        {
            get
            {
                return ResourceManager.GetString("DoesNotApply_DisplayName", resourceCulture);
            }
        }

        internal static System.Drawing.Bitmap DoesNotApply_Icon_16x
        {
            get
            {
                object obj = ResourceManager.GetObject("DoesNotApply_Icon_16x", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static string EndsWith_DisplayName
        {
            get
            {
                return ResourceManager.GetString("EndsWith_DisplayName", resourceCulture);
            }
        }

        internal static System.Drawing.Bitmap EndsWith_Icon_16x
        {
            get
            {
                object obj = ResourceManager.GetObject("EndsWith_Icon_16x", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static string Equality_DisplayName
        {
            get
            {
                return ResourceManager.GetString("Equality_DisplayName", resourceCulture);
            }
        }

        internal static System.Drawing.Bitmap Equality_Icon_16x
        {
            get
            {
                object obj = ResourceManager.GetObject("Equality_Icon_16x", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static string GreaterThan_DisplayName
        {
            get
            {
                return ResourceManager.GetString("GreaterThan_DisplayName", resourceCulture);
            }
        }

        internal static System.Drawing.Bitmap GreaterThan_Icon_16x
        {
            get
            {
                object obj = ResourceManager.GetObject("GreaterThan_Icon_16x", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static string GreaterThanOrEqual_DisplayName
        {
            get
            {
                return ResourceManager.GetString("GreaterThanOrEqual_DisplayName", resourceCulture);
            }
        }

        internal static System.Drawing.Bitmap GreaterThanOrEqual_Icon_16x
        {
            get
            {
                object obj = ResourceManager.GetObject("GreaterThanOrEqual_Icon_16x", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static string HasChanged_DisplayName
        {
            get
            {
                return ResourceManager.GetString("HasChanged_DisplayName", resourceCulture);
            }
        }

        internal static System.Drawing.Bitmap HasChanged_Icon_16x
        {
            get
            {
                object obj = ResourceManager.GetObject("HasChanged_Icon_16x", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static string HasNotChanged_DisplayName
        {
            get
            {
                return ResourceManager.GetString("HasNotChanged_DisplayName", resourceCulture);
            }
        }

        internal static System.Drawing.Bitmap HasNotChanged_Icon_16x
        {
            get
            {
                object obj = ResourceManager.GetObject("HasNotChanged_Icon_16x", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static string Inequality_DisplayName
        {
            get
            {
                return ResourceManager.GetString("Inequality_DisplayName", resourceCulture);
            }
        }

        internal static System.Drawing.Bitmap Inequality_Icon_16x
        {
            get
            {
                object obj = ResourceManager.GetObject("Inequality_Icon_16x", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static string IsOlder_DisplayName
        {
            get
            {
                return ResourceManager.GetString("IsOlder_DisplayName", resourceCulture);
            }
        }

        internal static System.Drawing.Bitmap IsOlder_Icon_16x
        {
            get
            {
                object obj = ResourceManager.GetObject("IsOlder_Icon_16x", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static string IsYounger_DisplayName
        {
            get
            {
                return ResourceManager.GetString("IsYounger_DisplayName", resourceCulture);
            }
        }

        internal static System.Drawing.Bitmap IsYounger_Icon_16x
        {
            get
            {
                object obj = ResourceManager.GetObject("IsYounger_Icon_16x", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static string LessThan_DisplayName
        {
            get
            {
                return ResourceManager.GetString("LessThan_DisplayName", resourceCulture);
            }
        }

        internal static System.Drawing.Bitmap LessThan_Icon_16x
        {
            get
            {
                object obj = ResourceManager.GetObject("LessThan_Icon_16x", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static string LessThanOrEqual_DisplayName
        {
            get
            {
                return ResourceManager.GetString("LessThanOrEqual_DisplayName", resourceCulture);
            }
        }

        internal static System.Drawing.Bitmap LessThanOrEqual_Icon_16x
        {
            get
            {
                object obj = ResourceManager.GetObject("LessThanOrEqual_Icon_16x", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static string Like_DisplayName
        {
            get
            {
                return ResourceManager.GetString("Like_DisplayName", resourceCulture);
            }
        }

        internal static System.Drawing.Bitmap Like_Icon_16x
        {
            get
            {
                object obj = ResourceManager.GetObject("Like_Icon_16x", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static string NotContains_DisplayName
        {
            get
            {
                return ResourceManager.GetString("NotContains_DisplayName", resourceCulture);
            }
        }

        internal static System.Drawing.Bitmap NotContains_Icon_16x
        {
            get
            {
                object obj = ResourceManager.GetObject("NotContains_Icon_16x", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static string NotLike_DisplayName
        {
            get
            {
                return ResourceManager.GetString("NotLike_DisplayName", resourceCulture);
            }
        }

        internal static System.Drawing.Bitmap NotLike_Icon_16x
        {
            get
            {
                object obj = ResourceManager.GetObject("NotLike_Icon_16x", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static string StartsWith_DisplayName
        {
            get
            {
                return ResourceManager.GetString("StartsWith_DisplayName", resourceCulture);
            }
        }

        internal static System.Drawing.Bitmap StartsWith_Icon_16x
        {
            get
            {
                object obj = ResourceManager.GetObject("StartsWith_Icon_16x", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
    }
}
