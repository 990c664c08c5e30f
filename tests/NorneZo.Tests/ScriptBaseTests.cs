using System;
using System.Collections.Generic;
using System.Reflection;
using NorneZo.Scripting;
using Xunit;

namespace NorneZo.Tests
{
    public class ScriptBaseTests
    {
        // Wires a host delegate into a private field of the script base by name, as the host does.
        private static void Wire(PlcScriptBase script, string field, object value)
        {
            typeof(PlcScriptBase).GetMethod("InvokeSetFieldValue", BindingFlags.Instance | BindingFlags.NonPublic)
                .Invoke(script, new object[] { field, value });
        }

        [Fact]
        public void HostDelegatesReachTheScript()
        {
            var script = new PlcScriptBase();
            var log = new List<string>();
            Wire(script, "PlcReadFunc", new Func<PlcData, bool>(d => { d.Value = d.TagId * 2; return true; }));
            Wire(script, "LogAction", new Action<string>(log.Add));

            var data = new PlcData { TagId = 21 };
            Assert.True(script.PlcRead(data));
            Assert.Equal(42, data.Value);
            Assert.False(script.PlcWrite(data));

            script.OutputLog("hello");
            Assert.Equal(new[] { "hello" }, log);
        }
    }
}
