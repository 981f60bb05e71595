/*
 * Exception for failed code generation that can carry the CompilerResults of the failed compile,
 * so callers can inspect its errors. The field survives serialization: GetObjectData stores it
 * under the key "CompilerResults" and the protected constructor reads it back under the same key,
 * so both strings must stay equal.
 */
using System;
using System.CodeDom.Compiler;
using System.Runtime.Serialization;

namespace Cysaren.DataModel.CodeGeneration
{
    [Serializable]
    public class CodeGenerationException : Exception
    {
        private readonly CompilerResults _compilerResults;
        public CompilerResults CompilerResults
        {
            get { return _compilerResults; }
        }

        public CodeGenerationException()
        {
        }

        public CodeGenerationException(string pMessage, Exception pException) : base(pMessage, pException)
        {
        }

        public CodeGenerationException(string pMessage)
            : base(pMessage)
        {
        }

        protected CodeGenerationException(SerializationInfo pInfo, StreamingContext pContext) : base(pInfo, pContext)
        {
            // A stored value of another type ends up null through the as cast.
            if (pInfo != null)
                _compilerResults = pInfo.GetValue("CompilerResults", typeof(CompilerResults)) as CompilerResults;
        }

        public CodeGenerationException(string pMessage, CompilerResults pResults) : base(pMessage)
        {
            _compilerResults = pResults;
        }

        public override void GetObjectData(SerializationInfo pInfo, StreamingContext pContext)
        {
            base.GetObjectData(pInfo, pContext);
            pInfo.AddValue("CompilerResults", _compilerResults);
        }
    }
}
