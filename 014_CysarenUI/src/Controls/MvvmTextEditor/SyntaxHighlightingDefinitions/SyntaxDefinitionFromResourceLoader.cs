/*
 * Loads an AvalonEdit highlighting definition from an XSHD resource embedded in this assembly,
 * returning null when the resource is absent.
 */
using System.IO;
using System.Xml;
using ICSharpCode.AvalonEdit.Highlighting;
using ICSharpCode.AvalonEdit.Highlighting.Xshd;

namespace Cysaren.UI.Controls.MvvmTextEditor.SyntaxHighlightingDefinitions
{
    public static class SyntaxDefinitionFromResourceLoader
    {
        public static IHighlightingDefinition LoadHighlightingDefinition(string pResourceName)
        {
            var aType = typeof(SyntaxDefinitionFromResourceLoader);
            // The name is resolved relative to this class's namespace, so "CSharp.xshd" becomes
            // "Cysaren.UI.Controls.MvvmTextEditor.SyntaxHighlightingDefinitions.CSharp.xshd".
            var resourceName = aType.Namespace + "." + pResourceName;
            using (Stream s = aType.Assembly.GetManifestResourceStream(resourceName))
            {
                // A missing resource yields null instead of an exception, so callers must check
                // the result.
                if (s == null)
                    return null;
                using (var reader = new XmlTextReader(s))
                {
                    // The shared HighlightingManager resolves references to rule sets in other
                    // registered definitions.
                    return HighlightingLoader.Load(reader, HighlightingManager.Instance);
                }
            }
        }
    }
}
