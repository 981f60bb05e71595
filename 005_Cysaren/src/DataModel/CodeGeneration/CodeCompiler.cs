/*
 * Turns a class description (IClassSpecifier) into a compiled, in-memory sensor-data type at
 * runtime. CompileSensorData drives the whole path: CreateCompileUnit builds a CodeDOM class,
 * calling InitializeClass once per property definition. CreateSensorDataClassCode then renders
 * that class to C# text, and CompileCode compiles the text into an assembly. The resulting
 * assembly is registered in a static cache shared by all callers and stored back on the specifier.
 */
using System;
using System.CodeDom;
using System.CodeDom.Compiler;
using System.Collections.Generic;
using System.ComponentModel;
using System.Globalization;
using System.IO;
using System.Reflection;
using Jam.ComponentModel;
using Jam.Diagnostics.Logging;
using Cysaren.ExtensionMethods;
using Cysaren.ServerSentinel.Sensors;
using Jam.TemplateEngine;
using Microsoft.CSharp;

namespace Cysaren.DataModel.CodeGeneration
{
    public static class CodeCompiler
    {
        private static readonly ILog log = LogManager.GetLogger(typeof (CodeCompiler));

        /// <summary>
        /// One cache for the whole process. Every successful CompileSensorData call registers its
        /// assembly here under the specifier's full type name.
        /// </summary>
        private static readonly CompiledAssemblyCache assemblyCache = new CompiledAssemblyCache();

        private static CompiledAssemblyCache AssemblyCache
        {
            get { return assemblyCache; }
        }

        /// <summary>
        /// Used for every generated property, so each one gets both a getter and a setter.
        /// </summary>
        private static void InitializeClass(IClassSpecifier @class, PropDef prop, out CodeMemberProperty property, out CodeMemberField field)
        {
            InitializeClass(@class, prop, out property, out field, true);
        }

        /// <summary>
        /// Emits a public final property backed by a private field with the same type and an
        /// underscore prefix. For a PropDef named "Speed", the field is "_Speed", the getter
        /// returns this._Speed and the setter assigns value to it.
        /// </summary>
        private static void InitializeClass(IClassSpecifier @class, PropDef prop, out CodeMemberProperty property, out CodeMemberField field, bool hasSet)
        {
            property = new CodeMemberProperty
            {
                Name = prop.Name,
                Type = new CodeTypeReference(prop.Datatype),
                Attributes = MemberAttributes.Public | MemberAttributes.Final,
                HasGet = true,
                HasSet = hasSet
            };
            // The same GeneratedCode declaration object is attached to both the property and its
            // field.
            var attr = new CodeAttributeDeclaration(new CodeTypeReference(typeof (GeneratedCodeAttribute)), new CodeAttributeArgument(new CodePrimitiveExpression("WB")), new CodeAttributeArgument(new CodePrimitiveExpression("1.0")));
            property.CustomAttributes.Add(attr);
            field = new CodeMemberField
            {
                Name = "_" + prop.Name,
                Type = new CodeTypeReference(prop.Datatype),
                Attributes = MemberAttributes.Private
            };
            field.CustomAttributes.Add(attr);
            var thisField = new CodeFieldReferenceExpression(new CodeThisReferenceExpression(), "_" + prop.Name);
            var ret = new CodeMethodReturnStatement(thisField);
            property.GetStatements.Add(ret);
            if (hasSet)
            {
                var assign = new CodeAssignStatement(thisField, new CodeVariableReferenceExpression("value"));
                property.SetStatements.Add(assign);
            }

            // The typeof expression for the class being generated is passed, together with the
            // property name, to the localized attributes when no literal text is supplied.
            CodeExpression type = new CodeTypeOfExpression(@class.TypeName);
            string displayName = @class.DisplayNameOf(prop), description = @class.DescriptionOf(prop);
            // Falls back to the property name when the specifier has no display name. For example,
            // an empty display name for "Speed" yields "Speed" here.
            string editorName = string.IsNullOrEmpty(displayName) ? property.Name : displayName;
            var sourceAttr = new CodeAttributeDeclaration(new CodeTypeReference(typeof (TemplateEngineSourceAttribute)), new CodeAttributeArgument(new CodePrimitiveExpression(editorName)), new CodeAttributeArgument(new CodePrimitiveExpression("")));
            property.CustomAttributes.Add(sourceAttr);
            var iconAttr = new CodeAttributeDeclaration(new CodeTypeReference(typeof (TemplateEngineToolStripIconAttribute)), new CodeAttributeArgument(new CodePrimitiveExpression("")));
            property.CustomAttributes.Add(iconAttr);
            CodeAttributeDeclaration attr2;
            // A non-empty display name is emitted verbatim through DisplayNameAttribute. Otherwise
            // LocalizedDisplayNameAttribute receives the generated type and the property name.
            if (!string.IsNullOrEmpty(displayName))
            {
                attr2 = new CodeAttributeDeclaration(new CodeTypeReference(typeof (DisplayNameAttribute)), new CodeAttributeArgument(new CodePrimitiveExpression(displayName)));
                property.CustomAttributes.Add(attr2);
            }
            else
            {
                attr2 = new CodeAttributeDeclaration(new CodeTypeReference(typeof (LocalizedDisplayNameAttribute)), new CodeAttributeArgument(type), new CodeAttributeArgument(new CodePrimitiveExpression(prop.Name)));
                property.CustomAttributes.Add(attr2);
            }

            // Unlike the display name, only null selects the localized variant. An empty
            // description still emits a DescriptionAttribute with empty text.
            if (description != null)
            {
                var attr3 = new CodeAttributeDeclaration(new CodeTypeReference(typeof (DescriptionAttribute)), new CodeAttributeArgument(new CodePrimitiveExpression(description)));
                property.CustomAttributes.Add(attr3);
            }
            else
            {
                var attr3 = new CodeAttributeDeclaration(new CodeTypeReference(typeof (LocalizedDescriptionAttribute)), new CodeAttributeArgument(type), new CodeAttributeArgument(new CodePrimitiveExpression(prop.Name)));
                property.CustomAttributes.Add(attr3);
            }

            // Every generated property is marked ReadOnly(true) for component-model consumers,
            // even though a setter is emitted and code can still assign it.
            var attr4 = new CodeAttributeDeclaration(new CodeTypeReference(typeof (ReadOnlyAttribute)), new CodeAttributeArgument(new CodePrimitiveExpression(true)));
            property.CustomAttributes.Add(attr4);
        }

        /// <summary>
        /// Produces one namespace that holds a single class named after the specifier.
        /// </summary>
        private static CodeCompileUnit CreateCompileUnit(IClassSpecifier pClassSpecifier)
        {
            var unit = new CodeCompileUnit();
            var namespace2 = new CodeNamespace(pClassSpecifier.TypeNamespace);
            unit.Namespaces.Add(namespace2);
            namespace2.Imports.Add(new CodeNamespaceImport("System"));
            namespace2.Imports.Add(new CodeNamespaceImport("System.Collections"));
            namespace2.Imports.Add(new CodeNamespaceImport("System.ComponentModel"));
            namespace2.Imports.Add(new CodeNamespaceImport(typeof (TemplateEngineSourceAttribute).Namespace));
            namespace2.Imports.Add(new CodeNamespaceImport(typeof (DescriptionAttribute).Namespace));
            // The base type's namespace is imported, with SensorData used when BaseType is null.
            namespace2.Imports.Add(new CodeNamespaceImport((pClassSpecifier.BaseType ?? typeof (SensorData)).Namespace));
            var declaration = new CodeTypeDeclaration(pClassSpecifier.TypeName);
            namespace2.Types.Add(declaration);
            // When BaseType is null, SensorData is the base. The class also lists
            // ICompilerServiceGenerated among its base types.
            declaration.BaseTypes.Add(pClassSpecifier.BaseType ?? typeof (SensorData));

            declaration.BaseTypes.Add(typeof(ICompilerServiceGenerated));
            var attr = new CodeAttributeDeclaration(new CodeTypeReference(typeof (GeneratedCodeAttribute)), new CodeAttributeArgument(new CodePrimitiveExpression("WB")), new CodeAttributeArgument(new CodePrimitiveExpression("1.0")));
            declaration.CustomAttributes.Add(attr);


            // Fields and properties are added in the order of PropertyDefinitionData. Two
            // definitions with the same name would produce duplicate members, which CompileCode
            // then reports as a compile error.
            foreach (PropDef data in pClassSpecifier.PropertyDefinitionData)
            {
                CodeMemberProperty property;
                CodeMemberField field;
                InitializeClass(pClassSpecifier, data, out property, out field);
                declaration.Members.Add(field);
                declaration.Members.Add(property);
            }
            return unit;
        }

        /// <summary>
        /// Renders the compile unit as C# source with tab indentation, braces on their own lines
        /// and blank lines between members.
        /// </summary>
        private static string CreateSensorDataClassCode(IClassSpecifier pClassSpecifier)
        {
            var options = new CodeGeneratorOptions
            {
                BlankLinesBetweenMembers = true
            };
            CodeCompileUnit compileUnit = CreateCompileUnit(pClassSpecifier);
            options.IndentString = "\t";
            options.BracingStyle = "C";
            using (var writer = new StringWriter(CultureInfo.CurrentCulture))
            {
                try
                {
                    using (var provider = new CSharpCodeProvider())
                        provider.GenerateCodeFromCompileUnit(compileUnit, writer, options);
                    writer.Flush();
                }
                finally
                {
                    writer.Close();
                }
                // The text is read from the writer's underlying StringBuilder after the
                // try/finally has flushed and closed the writer.
                return writer.GetStringBuilder().ToString();
            }
        }

        /// <summary>
        /// Compiles the source into an in-memory library without debug information. The references
        /// must cover every type the generated code uses: System, SensorData's assembly, the
        /// localization attributes' assembly, System.Numerics and the actual base type's assembly.
        /// </summary>
        private static Assembly CompileCode(string pCode, IClassSpecifier cs)
        {
            var parameters = new CompilerParameters
            {
                IncludeDebugInformation = false,
                GenerateExecutable = false,
                GenerateInMemory = true
            };
            var providerOptions = new Dictionary<string, string>();
            // Asks the CodeDOM provider for the v4.0 C# compiler.
            providerOptions.Add("CompilerVersion", "v4.0");
            parameters.ReferencedAssemblies.Add("System.dll");
            parameters.ReferencedAssemblies.Add(typeof (SensorData).Assembly.Location);
            parameters.ReferencedAssemblies.Add(typeof (LocalizedDisplayNameAttribute).Assembly.Location);
            parameters.ReferencedAssemblies.Add(typeof (System.Numerics.BigInteger).Assembly.Location);
            parameters.ReferencedAssemblies.Add((cs.BaseType ?? typeof (SensorData)).Assembly.Location);
            CompilerResults results;
            using (var provider = new CSharpCodeProvider(providerOptions))
                results = provider.CompileAssemblyFromSource(parameters, new [] {pCode});
            // Any compiler error logs each message and then throws CodeGenerationException
            // carrying the results, so the caller never receives an assembly from a failed build.
            if (!results.Errors.IsEmpty())
            {
                log.Error("Some errors found in CompileSensorData", null);
                foreach (CompilerError err in results.Errors)
                {
                    log.Error(err.ToString(), null);
                }
                throw new CodeGenerationException("Cannot compile sensor data of type", results);
            }
            return results.CompiledAssembly;
        }

        /// <summary>
        /// The public entry point. A new assembly is compiled on every call, so repeated calls for
        /// one specifier produce separate assemblies.
        /// </summary>
        public static Assembly CompileSensorData(IClassSpecifier pClassSpecifier)
        {
            Assembly dataAssembly;
            string code = CreateSensorDataClassCode(pClassSpecifier);
            // The full generated source is logged at debug level before compiling, which helps to
            // trace compile errors back to the text.
            log.DebugFormat("Source:{0}{1}", Environment.NewLine, code);
            dataAssembly = CompileCode(code, pClassSpecifier);
            // A null assembly is only logged and returned. In that case nothing is cached and the
            // specifier is left unchanged.
            if (dataAssembly == null)
            {
                log.ErrorFormat("Problems compiling assembly '{0}'", pClassSpecifier.TypeName);
                return null;
            }
            AssemblyCache.Register(pClassSpecifier.TypeNameFull, dataAssembly);
            // The specifier keeps a reference to its compiled assembly, alongside the cache entry
            // that was just registered.
            pClassSpecifier.Assembly = dataAssembly;
            return dataAssembly;
        }
    }
}
