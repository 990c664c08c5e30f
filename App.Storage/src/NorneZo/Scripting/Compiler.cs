/*
 * Compiles C# source into an in-memory assembly and creates a script object from it. Compile
 * builds the references from the PlcScriptBase assembly plus any given paths, and keeps the
 * results that Errors exposes. CreateScriptInstance then loads the type PlcScript.PlcScript from
 * that assembly, so it needs a successful Compile call first.
 */
using System;
using System.CodeDom.Compiler;
using System.Collections.Generic;
using Microsoft.CSharp;


namespace NorneZo.Scripting
{
    /// <summary>
    /// Class for script compilation to an in-memory assembly. This is a part of a script engine.
    /// </summary>
    class Compiler : MarshalByRefObject
    {
        #region Fields

        CSharpCodeProvider cscp;
        CompilerResults _results;

        #endregion

        #region Properties

        public CompilerErrorCollection Errors
        {
            get
            {
                // This is null until Compile has run.
                if (null == _results)
                    return null;
                return _results.Errors;
            }
        }

        #endregion

        #region Methods

        public bool Compile(string sourceCode, string[] externalAssemblies)
        {
            CompilerParameters ps = new CompilerParameters();
            // The assembly that defines PlcScriptBase is always referenced, so scripts can use
            // that base type.
            ps.ReferencedAssemblies.Add(typeof(PlcScriptBase).Assembly.Location);

            if (externalAssemblies != null)
            {
                foreach (var ea in externalAssemblies)
                    ps.ReferencedAssemblies.Add(ea);
            }

            Dictionary<string, string> ops = new Dictionary<string, string>();
            ops.Add("CompilerVersion", "v4.0");

            cscp = new CSharpCodeProvider(ops);

            ps.GenerateInMemory = true;
            ps.IncludeDebugInformation = false;
            ps.GenerateExecutable = false;
            _results = cscp.CompileAssemblyFromSource(ps, sourceCode);
            // The collection also holds warnings, so a warning alone makes this return false.
            if (_results.Errors.Count > 0)
                return false;

            return true;
        }

        public PlcScriptBase CreateScriptInstance()
        {
            var type = _results.CompiledAssembly.GetType("PlcScript.PlcScript");
            // The type needs a public parameterless constructor and must derive from PlcScriptBase
            // for the cast.
            return (PlcScriptBase)type.GetConstructor(Type.EmptyTypes).Invoke(null);
        }

        #endregion
    }
}
