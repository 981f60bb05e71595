/*
 * Generates C# source for a wrapper class around one WMI class. The class schema is loaded through
 * ManagementClass, turned into a CodeDOM graph, rendered by CSharpCodeProvider and written to a
 * file. The graph holds one namespace containing one type, which derives from WmiWrapperEventBase
 * or WmiWrapperBase and has a two-argument constructor, a getter property per WMI property and a
 * method per WMI method. Each generated method body is built by helpers that append statements in
 * sequence, and later statements refer by name to what earlier helpers declare: the
 * "inParam"-prefixed parameters, the Session parameter, and the _methodParameters and
 * _methodResult locals.
 */
namespace Cysaren.ServerSentinel.Management {
    using System;
    using System.CodeDom;
    using System.CodeDom.Compiler;
    using System.Collections.Generic;
    using System.Collections.ObjectModel;
    using System.Diagnostics.CodeAnalysis;
    using System.Globalization;
    using System.IO;
    using System.Linq;
    using System.Management;
    using System.Runtime.CompilerServices;
    using System.Text;
    using Cysaren.ExtensionMethods;
    using Microsoft.CSharp;

    /// <summary>
    /// Holds no state; each helper receives the WMI schema object it reads and the CodeDOM node it
    /// fills, so calls to GenerateClass do not affect one another.
    /// </summary>
    public static class WmiWrapperClassGenerator {
        /// <summary>
        /// Reads class pClass from the WMI namespace pNamespace and writes the rendered source to
        /// pFilePath, replacing any existing file at that path.
        /// </summary>
        public static void GenerateClass(string pFilePath, string pNamespace, string pClass) {
            // Amended qualifiers, the localizable ones such as descriptions, are not fetched; the
            // generator reads only the "singleton", "key" and "static" qualifiers.
            ObjectGetOptions _objectGetOptions = new ObjectGetOptions { UseAmendedQualifiers = false };

            using (ManagementClass inputClass = new ManagementClass(pNamespace, pClass, _objectGetOptions)) { 
                CodeCompileUnit compileUnit = _generateCodeFromManagementObject(inputClass);

                using (CSharpCodeProvider provider = new CSharpCodeProvider()) {
                    // BracingStyle "C" puts each brace on its own line; with VerbatimOrder false
                    // the provider groups members by kind instead of keeping the order in which
                    // they were added.
                    CodeGeneratorOptions options = new CodeGeneratorOptions {
                        //Styling

                        //(spacing between gen'd members: property getters and setters)
                        BlankLinesBetweenMembers = true,

                        //(brace on new line)
                        BracingStyle = "C",

                        //(indent w/4 spaces)
                        IndentString = "    ",

                        VerbatimOrder = false
                    };

                    StringBuilder fileContent = new StringBuilder();

                    // The invariant culture keeps the rendered text independent of the machine's
                    // regional settings.
                    using (StringWriter writer = new StringWriter(fileContent, CultureInfo.InvariantCulture)) {
                        provider.GenerateCodeFromCompileUnit(compileUnit, writer, options);
                    }

                    // A plain substring replacement over the whole rendered text rather than a
                    // token edit, so every occurrence of the word is removed wherever it appears.
                    fileContent.Replace("private", "");
                    fileContent.Replace("public", "");

                    using (StreamWriter fileWriter = new StreamWriter(pFilePath)) {
                        fileWriter.Write(fileContent.ToString());
                    }
                }
            }
        }

        /// <summary>
        /// Builds the full CodeDOM tree for one class; properties are added before methods, each in
        /// the order the WMI collections enumerate them.
        /// </summary>
        private static CodeCompileUnit _generateCodeFromManagementObject(ManagementClass i) {
            CodeCompileUnit _compileUnit = new CodeCompileUnit();
            CodeNamespace _namespace = _createNamespace(i);
            CodeTypeDeclaration _typeDeclaration = _createTypeDeclaration(i);

            _addAttributes(_typeDeclaration, i);

            CodeConstructor _constructor = _createDefaultConstructor();

            // Both region directives sit on the type declaration's own start and end directive
            // lists, so the emitted #region/#endregion pair encloses the whole class declaration.
            CodeRegionDirective _codeRegionDirective = new CodeRegionDirective(CodeRegionMode.Start, "ManagementClass Properties");

            _typeDeclaration.StartDirectives.Add(_codeRegionDirective);

            CodeRegionDirective _endPropertyRegionDirective = new CodeRegionDirective(CodeRegionMode.End, "ManagementClass Properties");

            _typeDeclaration.EndDirectives.Add(_endPropertyRegionDirective);
            _typeDeclaration.Members.Add(_constructor);

            i.Properties
             .OfType<PropertyData>()
             .Select(_createProperty)
             .ForEach(e => _typeDeclaration.Members.Add(e));

            // The type declaration is passed along so that generated method bodies can use the
            // class name as the generic type argument of the session call.
            i.Methods
             .OfType<MethodData>()
             .Select(m => _createMethod(m, _typeDeclaration))
             .ForEach(e => _typeDeclaration.Members.Add(e));

            _namespace.Types.Add(_typeDeclaration);
            _compileUnit.Namespaces.Add(_namespace);

            return _compileUnit;
        }

        private static CodeNamespace _createNamespace(ManagementClass i) {
            // Strips "root\cimv2" from the WMI namespace, so classes in root\cimv2 land directly
            // in Cysaren.System.Management, and deeper paths are appended after it.
            string _namespacePath = i.SystemProperties["__NAMESPACE"].Value.ToString().Replace("root\\cimv2", "");
            string _namespaceName = _namespacePath;

            _namespaceName = _namespaceName.Substring(_namespaceName.IndexOf("", StringComparison.OrdinalIgnoreCase));

            // String.Replace here is ordinal and case-sensitive, so only the exact lower-case
            // "root\cimv2" is stripped; for a class in root\cimv2 the remainder is empty and the
            // namespace is just "Cysaren.System.Management".
            return new CodeNamespace("Cysaren.System.Management" + _namespaceName);
        }

        /// <summary>
        /// The generated type takes the WMI class name unchanged and is declared public before
        /// rendering.
        /// </summary>
        private static CodeTypeDeclaration _createTypeDeclaration(ManagementClass i) {
            CodeTypeDeclaration _typeDeclaration = new CodeTypeDeclaration {
                Attributes = MemberAttributes.Public,

                Name = i.ClassPath.ClassName
            };

            // __DERIVATION lists the class's ancestors, so a match anywhere in the chain picks the
            // event base. LINQ Contains on the string array compares exactly and case-sensitively:
            // an ancestor list such as {"X", "__Event", "__SystemClass"} selects
            // WmiWrapperEventBase, and every class without "__Event" gets WmiWrapperBase.
            if (((string[])i.SystemProperties["__DERIVATION"].Value).Contains("__Event")) {
                _typeDeclaration.BaseTypes.Add(typeof(WmiWrapperEventBase));
            } else {
                _typeDeclaration.BaseTypes.Add(typeof(WmiWrapperBase));
            }

            return _typeDeclaration;
        }

        /// <summary>
        /// Marks the generated type as compiler-generated and records its WMI namespace path as a
        /// NamespaceAttribute argument. It also adds SingletonAttribute when the WMI class carries
        /// the singleton qualifier.
        /// </summary>
        private static void _addAttributes(CodeTypeDeclaration i, ManagementClass x) {
            CodeAttributeDeclaration _namespaceAttribute;

            CodeAttributeDeclaration _genAttributes = new CodeAttributeDeclaration(
                new CodeTypeReference(typeof(CompilerGeneratedAttribute)));

            i.CustomAttributes.Add(_genAttributes);

            _namespaceAttribute = new CodeAttributeDeclaration(
                new CodeTypeReference(typeof (NamespaceAttribute)),
                new CodeAttributeArgument(new CodePrimitiveExpression(x.ClassPath.NamespacePath)));

            i.CustomAttributes.Add(_namespaceAttribute);

            if (x.Qualifiers.Contains("singleton")) {
                CodeAttributeDeclaration _sincletonAttribute = new CodeAttributeDeclaration(
                    new CodeTypeReference(typeof(SingletonAttribute)));

                i.CustomAttributes.Add(_sincletonAttribute);
            }
        }

        /// <summary>
        /// Emits a constructor (ManagementBaseObject obj, WmiSession session) : base(obj, session);
        /// the generated class compiles only if its chosen base type has a constructor accepting
        /// those two arguments in that order.
        /// </summary>
        private static CodeConstructor _createDefaultConstructor() {
            CodeConstructor _constructor = new CodeConstructor { Attributes = MemberAttributes.Public };

            _constructor.Parameters.Add(new CodeParameterDeclarationExpression(typeof(ManagementBaseObject), "obj"));
            _constructor.Parameters.Add(new CodeParameterDeclarationExpression(typeof(WmiSession), "session"));
            _constructor.BaseConstructorArgs.Add(new CodeArgumentReferenceExpression("obj"));
            _constructor.BaseConstructorArgs.Add(new CodeArgumentReferenceExpression("session"));

            return _constructor;
        }

        [SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "System.String.Format(System.String,System.Object)", Justification = "Reviewed. Suppression is OK here."), 
        SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "System.Type.MakeGenericType(System.Type[])", Justification = "Reviewed. Suppression is OK here.")]
        private static CodeMemberProperty _createProperty(PropertyData i) {
            Type _systemType = i.GetSystemType();

            CodeTypeReference _typeReference = new CodeTypeReference(_systemType);

            // Arrays other than byte[] are declared as IEnumerable<T> of their element type. For
            // example, a string[] property is declared as IEnumerable<String>, while a byte[]
            // property and every non-array keep their system type.
            if (_systemType.IsArray && _systemType.GetElementType() != typeof(byte)) {
                _typeReference = new CodeTypeReference(typeof(IEnumerable<>).MakeGenericType(_systemType.GetElementType()));
            }

            CodeMemberProperty _property = new CodeMemberProperty {
                Attributes = MemberAttributes.Public | MemberAttributes.Final,
                HasGet = true,
                Name = i.Name,
                Type = _typeReference
            };

            // byte[] stays a raw array, so the generated property carries a CA1819 suppression for
            // returning an array.
            if (_systemType.IsArray) {
                if (_systemType.GetElementType() == typeof(byte)) {
                    CodeTypeReference _suppressMessageType = new CodeTypeReference(typeof(SuppressMessageAttribute));

                    CodeAttributeDeclaration _suppressMessage = new CodeAttributeDeclaration(
                        _suppressMessageType,
                        new CodeAttributeArgument(new CodePrimitiveExpression("Microsoft.Design")),
                        new CodeAttributeArgument(new CodePrimitiveExpression("CA1819")),
                        new CodeAttributeArgument("Justification", new CodePrimitiveExpression("Property returns an array to support the WMI object model with no additional overhead.")));

                    _property.CustomAttributes.Add(_suppressMessage);
                }
            }

            // The generated getter calls this.GetPropertyValue with the WMI property name as a
            // literal, so the C# property and the WMI lookup share that name.
            CodeMethodInvokeExpression _getPropertyValue = new CodeMethodInvokeExpression(
                new CodeThisReferenceExpression(),
                "GetPropertyValue",
                new CodePrimitiveExpression(i.Name));

            // The cast targets the full system type, so for array properties it yields T[] before
            // any wrapping.
            CodeCastExpression _castExpression = new CodeCastExpression(_systemType, _getPropertyValue);

            CodeMethodReturnStatement _nonArrayReturnStatement = new CodeMethodReturnStatement(_castExpression);

            // For non-byte arrays the return becomes new
            // ReadOnlyCollection<T>((T[])this.GetPropertyValue("Name")), matching the
            // IEnumerable<T> declared above. If the property value is null, the ReadOnlyCollection
            // constructor throws ArgumentNullException.
            if (_systemType.IsArray) {
                if (_systemType.GetElementType() != typeof(byte)) {
                    CodeTypeReference _readOnlyCollectionTypeReference = new CodeTypeReference(
                        typeof(ReadOnlyCollection<>).FullName,
                        new CodeTypeReference(_systemType.GetElementType()));

                    CodeObjectCreateExpression _objectCreateExpression = new CodeObjectCreateExpression(
                        _readOnlyCollectionTypeReference,
                        _castExpression);

                    _nonArrayReturnStatement = new CodeMethodReturnStatement(_objectCreateExpression);
                }
            }

            _property.GetStatements.Add(_nonArrayReturnStatement);

            // Properties that carry the WMI key qualifier get KeyAttribute.
            if (i.Qualifiers.Contains("key")) {
                CodeAttributeDeclaration _keyAttribute = new CodeAttributeDeclaration(new CodeTypeReference(typeof(KeyAttribute)));

                _property.CustomAttributes.Add(_keyAttribute);
            }

            return _property;
        }

        /// <summary>
        /// The helper order matters. The first three set custom attributes, modifiers, return type
        /// and parameter list. The last three append body statements in run order: build the input
        /// dictionary, invoke through the session, then copy out values and return ReturnValue.
        /// </summary>
        private static CodeMemberMethod _createMethod(MethodData i, CodeTypeDeclaration x) {
            CodeMemberMethod _method = new CodeMemberMethod { Name = i.Name };

            _addMethodAttributes(_method, i);
            _setMethodReturn(_method, i);
            _addMethodParameters(_method, i);

            CodeExpression _inputParameters = _setVariableForMethodInParameters(_method, i);
            CodeVariableReferenceExpression _invokeResult = _invokeMethod(_method, i, x, _inputParameters);

            _handleMethodOutParameters(_method, i, _invokeResult);

            return _method;
        }

        [SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "System.Type.MakeGenericType(System.Type[])", Justification = "Reviewed. Suppression is OK here.")]
        private static void _addMethodAttributes(CodeMemberMethod i, MethodData x) {
            if (i.Name.StartsWith("Create", StringComparison.OrdinalIgnoreCase)) {
                // The CA1062 suppression is added only for instance methods whose names start with
                // "Create" in any case, take no inputs and have at most one output property. For
                // example, an instance method CreateSnapshot with only a ReturnValue output gets
                // it, while the same method marked static does not.
                if (x.InParameters == null && (x.OutParameters == null || x.OutParameters.Properties.Count == 1)) {
                    if (!x.Qualifiers.Contains("static")) {
                        CodeTypeReference _suppressMessageType = new CodeTypeReference(typeof (SuppressMessageAttribute));

                        CodeAttributeDeclaration _suppressMessage = new CodeAttributeDeclaration(_suppressMessageType,
                            new CodeAttributeArgument(new CodePrimitiveExpression("Microsoft.Design")),
                            new CodeAttributeArgument(new CodePrimitiveExpression("CA1062:Validate arguments of public methods")),
                            new CodeAttributeArgument("Justification", new CodePrimitiveExpression("Reviewed. Suppression is OK here.")));

                        i.CustomAttributes.Add(_suppressMessage);
                    }
                }
            }

            // CA1021 suppressions are considered only when the output holds more than one
            // property, meaning values besides ReturnValue that become out parameters; each
            // suppression's MessageId is the loop index followed by "#".
            if (x.OutParameters != null) {
                if (x.OutParameters.Properties.Count > 1) {
                    int _inParamCount = 0;

                    if (x.InParameters != null) {
                        _inParamCount = x.InParameters.Properties.Count;
                    }

                    int _outparamCount = x.OutParameters.Properties.Count - 1;

                    for (int _idx = _inParamCount; _idx < _outparamCount; _idx++) {
                        CodeTypeReference _suppressMessageType = new CodeTypeReference(typeof (SuppressMessageAttribute));

                        CodeAttributeDeclaration _suppressMessage = new CodeAttributeDeclaration(_suppressMessageType,
                            new CodeAttributeArgument(new CodePrimitiveExpression("Microsoft.Design")),
                            new CodeAttributeArgument(new CodePrimitiveExpression("CA1021")),
                            new CodeAttributeArgument("MessageId", new CodePrimitiveExpression(string.Concat(_idx, "#"))),
                            new CodeAttributeArgument("Justification", new CodePrimitiveExpression("Actually supports out parameter.")));

                        i.CustomAttributes.Add(_suppressMessage);
                    }
                }
            }
        }

        /// <summary>
        /// Builds the parameter list in a fixed order: the Session parameter for static methods,
        /// then each WMI input, then each WMI output other than ReturnValue as an out parameter.
        /// </summary>
        private static void _addMethodParameters(CodeMemberMethod i, MethodData x) {
            if (x.Qualifiers.Contains("static"))
            {
                // The name "Session" must stay in step with the variable reference that
                // _invokeMethod emits for static calls.
                CodeParameterDeclarationExpression _hasSession = new CodeParameterDeclarationExpression(typeof(WmiSession), "Session");

                i.Parameters.Add(_hasSession);
            }

            if (x.InParameters != null) {
                foreach (PropertyData _inParam in x.InParameters.Properties) {
                    // Each parameter name is "inParam" plus the WMI name, so input "Path" becomes
                    // inParamPath, and outputs use the same prefix.
                    // _setVariableForMethodInParameters and _handleMethodOutParameters rebuild
                    // these names, so the prefix must change everywhere or nowhere.
                    CodeParameterDeclarationExpression _declaration = new CodeParameterDeclarationExpression(_inParam.GetSystemType(), "inParam" + _inParam.Name);

                    i.Parameters.Add(_declaration);
                }
            }

            if (x.OutParameters != null) {
                if (x.OutParameters.Properties.Count > 1) {
                    // ReturnValue is skipped case-insensitively because it becomes the method's
                    // return type, not a parameter.
                    IEnumerable<PropertyData> _outParams = x.OutParameters.Properties.Cast<PropertyData>().Where(p => !p.Name.Equals("ReturnValue", StringComparison.OrdinalIgnoreCase));

                    foreach (PropertyData _outParam in _outParams.ToList()) {
                        CodeParameterDeclarationExpression _declaration = new CodeParameterDeclarationExpression(_outParam.GetSystemType(), "inParam" + _outParam.Name);

                        // FieldDirection.Out renders the out modifier, which forces the
                        // assignments emitted later in _handleMethodOutParameters.
                        _declaration.Direction = FieldDirection.Out;

                        i.Parameters.Add(_declaration);
                    }
                }
            }
        }

        /// <summary>
        /// Sets modifiers and return type. Assigning Attributes replaces any earlier modifier
        /// flags, and the static qualifier adds Static on top.
        /// </summary>
        private static void _setMethodReturn(CodeMemberMethod i, MethodData x) {
            CodeMemberMethod _method = i;

            int _memberAttributes = (int)(MemberAttributes.Final | MemberAttributes.Public);

            _method.Attributes = (MemberAttributes)_memberAttributes;

            if (x.Qualifiers.Contains("static")) {
                i.Attributes |= MemberAttributes.Static;
            }

            // With no output parameters the return type stays at CodeMemberMethod's default, void;
            // otherwise it is the system type of the ReturnValue output.
            if (x.OutParameters != null) {
                PropertyData _outParam = x.OutParameters.Properties["ReturnValue"];
                _method.ReturnType = new CodeTypeReference(_outParam.GetSystemType());
            }
        }

        [SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "System.Collections.Generic.IDictionary`2<System.String,System.Object>", Justification = "Reviewed. Suppression is OK here.")]
        private static CodeExpression _setVariableForMethodInParameters(CodeMemberMethod i, MethodData x) {
            // Without inputs, the invoke call receives a null literal instead of a dictionary.
            CodeExpression _variableReference = new CodePrimitiveExpression(null);

            if (x.InParameters != null) {
                CodeTypeReference _parameterVariableType = new CodeTypeReference(typeof(IDictionary<string, object>));

                CodeObjectCreateExpression _parameterVariableValue = new CodeObjectCreateExpression(
                    typeof(Dictionary<string, object>));

                CodeVariableDeclarationStatement _parameterVariable = new CodeVariableDeclarationStatement(
                    _parameterVariableType,
                    "_methodParameters",
                    _parameterVariableValue);

                i.Statements.Add(_parameterVariable);

                _variableReference = new CodeVariableReferenceExpression(_parameterVariable.Name);

                CodeMethodReferenceExpression _addMethodReference = new CodeMethodReferenceExpression(
                    _variableReference,
                    "Add");

                // Each key is the WMI input name and each value is the matching generated
                // parameter, so the session call receives inputs keyed by their WMI names.
                foreach (PropertyData _param in x.InParameters.Properties) {
                    CodePrimitiveExpression _arg1 = new CodePrimitiveExpression(_param.Name);
                    CodeVariableReferenceExpression _arg2 = new CodeVariableReferenceExpression("inParam" + _param.Name);
                    CodeMethodInvokeExpression _invokeAdd = new CodeMethodInvokeExpression(_addMethodReference,
                        _arg1, _arg2);

                    i.Statements.Add(_invokeAdd);
                }
                // An empty snippet statement renders as a blank line separating the dictionary
                // setup from the call.
                i.Statements.Add(new CodeSnippetStatement());
            }
            return _variableReference;
        }

        [SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "1", Justification = "Reviewed. Suppression is OK here."), 
        SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "2", Justification = "Reviewed. Suppression is OK here.")]
        private static CodeVariableReferenceExpression _invokeMethod(CodeMemberMethod i, MethodData x, CodeTypeDeclaration y, CodeExpression z) {
            CodeMethodInvokeExpression _invokeExpression;

            // Static methods call Session.NewStaticObject<ClassName>("Method", args) on the
            // Session parameter added by _addMethodParameters, because there is no instance to
            // pass.
            if (x.Qualifiers.Contains("static")) {
                CodeVariableReferenceExpression _sessionReference = new CodeVariableReferenceExpression("Session");

                CodeMethodReferenceExpression _staticNewSessionMethodReference = new CodeMethodReferenceExpression(
                    _sessionReference,
                    "NewStaticObject",
                    new CodeTypeReference(y.Name));

                _invokeExpression = new CodeMethodInvokeExpression(
                    _staticNewSessionMethodReference,
                    new CodePrimitiveExpression(x.Name),
                    z);
            } else {
                // Instance methods call this.Session.NewObject<ClassName>(this, "Method", args),
                // which needs a Session member reachable through this on the generated class or
                // its base.
                CodePropertyReferenceExpression _sessionReference = new CodePropertyReferenceExpression(
                    new CodeThisReferenceExpression(),
                    "Session");

                CodeMethodReferenceExpression _newSessionMethodReference = new CodeMethodReferenceExpression(
                    _sessionReference,
                    "NewObject",
                    new CodeTypeReference(y.Name));

                _invokeExpression = new CodeMethodInvokeExpression(
                    _newSessionMethodReference,
                    new CodeThisReferenceExpression(),
                    new CodePrimitiveExpression(x.Name),
                    z);
            }

            CodeVariableDeclarationStatement _methodResult = new CodeVariableDeclarationStatement(
                typeof(IDictionary<string, object>),
                "_methodResult",
                _invokeExpression);

            i.Statements.Add(_methodResult);

            return new CodeVariableReferenceExpression(_methodResult.Name);
        }

        [SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "System.Collections.Generic.IDictionary`2<System.String,System.Object>", Justification = "Reviewed. Suppression is OK here.")]
        private static void _handleMethodOutParameters(CodeMemberMethod i, MethodData x, CodeVariableReferenceExpression y) {
            // A blank line separating the call from the result handling; it is emitted even when
            // the method returns nothing.
            i.Statements.Add(new CodeSnippetStatement());

            // Without outputs the method is void, so _methodResult is declared but nothing is read
            // from it.
            if (x.OutParameters == null) {
                return;
            }

            int _outParamCount = x.OutParameters.Properties.Count;

            if (_outParamCount > 1) {
                IEnumerable<PropertyData> _outParams = x.OutParameters.Properties.Cast<PropertyData>().Where(p => !p.Name.Equals("ReturnValue", StringComparison.OrdinalIgnoreCase));

                // Uses the same ReturnValue filter as _addMethodParameters, so each out parameter
                // declared there gets exactly one assignment here, in the same order.
                using (List<PropertyData>.Enumerator _outParam = _outParams.ToList().GetEnumerator()) {
                    while (_outParam.MoveNext()) {
                        PropertyData _property = _outParam.Current;

                        CodeIndexerExpression _outParamIndexer = new CodeIndexerExpression(y,
                            new CodePrimitiveExpression(_property.Name));

                        CodeCastExpression _castExpression = new CodeCastExpression(_property.GetSystemType(), _outParamIndexer);

                        CodeVariableReferenceExpression _variableReference = new CodeVariableReferenceExpression("inParam" + _property.Name);

                        // Each out parameter is assigned as inParamName =
                        // (T)_methodResult["Name"]. These assignments must precede the return
                        // statement because C# requires every out parameter to be definitely
                        // assigned before the method returns.
                        CodeAssignStatement _assignStatement = new CodeAssignStatement(_variableReference, _castExpression);

                        i.Statements.Add(_assignStatement);
                    }
                }
                i.Statements.Add(new CodeSnippetStatement());
            }

            // Ends the body with return (T)_methodResult["ReturnValue"], where T is the same
            // system type _setMethodReturn used for the return type.
            CodeIndexerExpression _retnValueIndexerExpression = new CodeIndexerExpression(y,
                new CodePrimitiveExpression("ReturnValue"));

            CodeCastExpression _retnValueCastExpression = new CodeCastExpression(
                x.OutParameters.Properties["ReturnValue"].GetSystemType(),
                _retnValueIndexerExpression);

            CodeMethodReturnStatement _methodReturn = new CodeMethodReturnStatement(_retnValueCastExpression);

            i.Statements.Add(_methodReturn);
        }
    }
}
