namespace Cysaren.UI.TaskDialogs
{
	[System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "4.0.0.0")]
	public class TaskDialogResources
	{
        static System.Resources.ResourceManager resourceMan;
        static System.Globalization.CultureInfo resourceCulture;
        
		internal TaskDialogResources() { }
		[System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public static System.Resources.ResourceManager ResourceManager
        {
            get
            {
                if((object.ReferenceEquals(resourceMan, null)))
                {
                    resourceMan = new System.Resources.ResourceManager("Jam.UI.TaskDialogs.TaskDialogResources", typeof(TaskDialogResources).Assembly);
                }
                return resourceMan;
            }
        }
        
		[System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public static System.Globalization.CultureInfo Culture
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
        
        public static string Button_Content_Cancel
        {
            get
            {
                return ResourceManager.GetString("Button_Content_Cancel", resourceCulture);
            }
        }
        
        public static string Button_Content_No
        {
            get
            {
                return ResourceManager.GetString("Button_Content_No", resourceCulture);
            }
        }
        
        public static string Button_Content_Ok
        {
            get
            {
                return ResourceManager.GetString("Button_Content_Ok", resourceCulture);
            }
        }
        
        public static string Button_Content_Yes
        {
            get
            {
                return ResourceManager.GetString("Button_Content_Yes", resourceCulture);
            }
        }
        
        public static System.Drawing.Bitmap Error
        {
            get
            {
                object obj = ResourceManager.GetObject("Error", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        public static System.Drawing.Bitmap Information
        {
            get
            {
                object obj = ResourceManager.GetObject("Information", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        public static System.Drawing.Bitmap Question
        {
            get
            {
                object obj = ResourceManager.GetObject("Question", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        public static System.Drawing.Bitmap Warning
        {
            get
            {
                object obj = ResourceManager.GetObject("Warning", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
    }
}
