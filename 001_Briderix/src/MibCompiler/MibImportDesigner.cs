/*
 * Adds a design-time verb that finds the development environment's automation object through
 * reflection. It reads the active document's full name and uses its extension and folder to preset
 * the language and output path of a MIB compiler dialog. Files the dialog reports as generated can
 * then be copied into the project that holds that document. Every environment call is late-bound
 * through InvokeMember.
 */
using System;
using System.Windows.Forms;
using System.ComponentModel.Design;
using System.Reflection;

namespace MibCompiler {
   /// <summary>
   /// Adds a designer verb which imports MIB files and can add the generated Mib source
   /// file to the project of the active document.
   /// </summary>
   class MibImportDesigner : DesignerBase {

      [System.Security.SecuritySafeCritical]
      public override void Initialize(System.ComponentModel.IComponent component) {
         DesignerVerb verb;
         verb = new DesignerVerb(
            "Import MIB Files",
            new EventHandler(this.OnVerb1)
            );
         // When the user picks this verb, OnVerb1 runs.
         Verbs.Add(verb);
         base.Initialize (component);
      }

      private void OnVerb1(object from, EventArgs args){
         if (this.Component == null){
            return;
         }

         // The automation assembly's full name is taken from the assemblies already loaded in the
         // domain. If none starts with "EnvDTE,", the name stays empty and only the type name is
         // left for the lookup.
         Assembly[] loadedAssemblies = AppDomain.CurrentDomain.GetAssemblies();
         string envAssembly = string.Empty;
         foreach (Assembly assembly in loadedAssemblies) {
            if (assembly.FullName.StartsWith("EnvDTE,")) {
               envAssembly = assembly.FullName;
               break;
            }
         }

         string typeName = "EnvDTE.DTE, " + envAssembly;
         Type dteType = Type.GetType(typeName);

         if (dteType == null) {
            throw new ApplicationException("Unable to GetType for '" + typeName + "'. Please use the included Mib Treeview sample to compile the Mib code file instead.");
         }

         // The automation service is requested from the component's site. When the host does not
         // supply it, the verb does nothing.
         object service = this.Component.Site.GetService(dteType);
         if (service != null) {
            MibCompilerForm optionForm = new MibCompilerForm();
            BindingFlags bindingFlags = BindingFlags.DeclaredOnly | BindingFlags.Instance | BindingFlags.Public | BindingFlags.GetProperty;
            object objectFromType = dteType.InvokeMember("ActiveDocument", bindingFlags, null, service, null);
            string objValue = (string)objectFromType.GetType().InvokeMember("FullName", BindingFlags.GetProperty, null, objectFromType, null);
            // For example, "src\Form1.cs" has ".cs" after its last dot, so CSharp is chosen, and
            // its folder "src\" gives an initial output of "src\Mib.cs". Any extension other than
            // ".cs" or ".vb" shows an error and returns before the dialog opens.
            int sepIndex = objValue.LastIndexOf('.');
            string ext = objValue.Substring(sepIndex);
            if (ext.CompareTo(".cs") == 0) {
               optionForm.OutputLanguage = Briderix.Snmp.Language.CSharp;
            } else if (ext.CompareTo(".vb") == 0) {
               optionForm.OutputLanguage = Briderix.Snmp.Language.VisualBasic;
            } else {
               MessageBox.Show("Unable to determine Language from current file: " + objValue, "Error");
               return;
            }
            // With no backslash there is no folder, so the output file name is used on its own.
            sepIndex = objValue.LastIndexOf('\\');
            string path;
            if (sepIndex != -1) {
               path = objValue.Substring(0, sepIndex + 1);
            } else {
               path = string.Empty;
            }
            if (optionForm.OutputLanguage == Briderix.Snmp.Language.CSharp) {
               optionForm.InitialOutputDirectory = path + "Mib.cs";
            } else {
               optionForm.InitialOutputDirectory = path + "Mib.vb";
            }
            optionForm.ShowDialog();

            
            // generatedFiles is read only after ShowDialog has returned.
            if (optionForm.generatedFiles.Count > 0) {
               if (MessageBox.Show("Add this new source file to your project?", "Add Source File", MessageBoxButtons.YesNo) == DialogResult.Yes) {
                  try {
                     // The code walks from ActiveDocument to ProjectItem, then ContainingProject,
                     // then ProjectItems, and copies in each generated file. A failure at any step
                     // is shown to the user, using the inner exception's message when reflection
                     // wrapped it.
                     object projectItem = objectFromType.GetType().InvokeMember("ProjectItem", BindingFlags.GetProperty, null, objectFromType, null);
                     object containingProject = projectItem.GetType().InvokeMember("ContainingProject", BindingFlags.GetProperty, null, projectItem, null);
                     object projectItems = containingProject.GetType().InvokeMember("ProjectItems", BindingFlags.GetProperty, null, containingProject, null);
                     foreach (string file in optionForm.generatedFiles) {
                        projectItems.GetType().InvokeMember("AddFromFileCopy", BindingFlags.InvokeMethod, null, projectItems, new object[]{file});
                     } 
                  } catch (Exception e) {
                     MessageBox.Show((e.InnerException ?? e).Message, "Error Adding File(s) to Project");
                  }
               }
            }
         }
      }
   }
}
